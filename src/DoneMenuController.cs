using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Done screen showing the finished coloring; ShareController shares the texture of regions.
/// </summary>
public class DoneMenuController : MonoBehaviour {
    public Image regions;
    private Texture2D texture;

    /// <summary>
    /// The screen is enabled only after the coloring was written to disk, so the file read here is
    /// the one just saved. The texture stays readable, because sharing encodes it again.
    /// </summary>
    private void OnEnable() {
        string path = Singleton<AppManager>.Inst.AppState.CurrentPage.IconSavePath;
        if (!File.Exists(path)) {
            return;
        }
        if (texture != null) {
            Destroy(texture);
        }
        // LoadImage resizes the texture to the file, so the starting size does not matter.
        texture = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        if (texture.LoadImage(File.ReadAllBytes(path))) {
            regions.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        }
    }
}
