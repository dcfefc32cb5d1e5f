/*
 * In Awake, creates one 2048 by 2048 RGBA32 texture without mipmaps and one render texture without
 * a depth buffer, and exposes both read-only.
 */
using UnityEngine;

public class TmpObjects : Singleton<TmpObjects> {
    private Texture2D resultTexture;
    private RenderTexture rt;

    public Texture2D ResultTexture
    {
        get
        {
            return resultTexture;
        }
    }

    public RenderTexture RT
    {
        get
        {
            return rt;
        }
    }

    /// <summary>
    /// Until this runs, both properties return null.
    /// </summary>
    private void Awake()
    {
        resultTexture = new Texture2D(2048, 2048, TextureFormat.RGBA32, false);

        resultTexture.filterMode = FilterMode.Bilinear;
        rt = new RenderTexture(2048, 2048, 0);
    }
}
