/*
 * Thumbnail button for one coloring page. LoadPageInfo stores the page and draws its outline icon,
 * updates the VIP badge, and, when a saved image file exists, loads the user's coloring from disk
 * into the regions image. A click opens the page if it is not VIP, VIP is enabled, or the page was
 * unlocked before. Otherwise the page still becomes CurrentPage, and a rewarded unlock popup opens
 * if a video is loaded, or the premium popup if not.
 */
using System.IO;
using PaintCraft.Canvas.Configs;
using UnityEngine;
using UnityEngine.UI;

public class PageSelectButtonController : MonoBehaviour
{
     ColoringPageConfig pageToSelect;
     
     [SerializeField]
     private Image regions;

     [SerializeField]
     private Image outline;
     
     [SerializeField]
     private GameObject signVIP;

     [SerializeField]
     private Button button;

    [SerializeField]
    private GameObject content;

     Texture2D tex;
     Material mat;

     public GameObject Content
     {
       get { return content; }
     }

     void Start()
     {
          button.onClick.AddListener (OnButtonClick);
     }

     private void OnButtonClick()
     {
          Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("image_opened", pageToSelect.Name);
          AnalyticsWrapper.CustomEvent ("image_picked", new System.Collections.Generic.Dictionary <string, object>{
               {"image", pageToSelect.Name},
               {"image_category", Singleton<AppManager>.Inst.AppState.CurrentCategory.Name}
          });

          if (!pageToSelect.PageIsVIP || Singleton<AppManager>.Inst.AppState.IsVIPEnabled ||
               Singleton<PlayerPrefsManager>.Inst.LoadUnlockedImageStatus (pageToSelect.Name))
          {
               Singleton<AppManager> .Inst.AppState.CurrentPage = pageToSelect;
               // Every opened page is marked unlocked, free pages included, so later taps pass the
               // unlock check directly.
               Singleton<PlayerPrefsManager>.Inst .UnlockImage (Singleton<AppManager>.Inst.AppState.CurrentPage.Name);
               Singleton<LoadingScreen>.Inst.Show ();

               Singleton<SceneManagerCA>.Inst .LoadColoringPage ();
          }
          else
          {
               Singleton<AppManager> .Inst.AppState.CurrentPage = pageToSelect;

               if (Singleton<AD>.Inst.IsVideoLoaded)
               {
                    Singleton<UnlockArtboardPopUpController>.Inst.Show(Sprite.Create (
                         pageToSelect.IconTexture,
                         new Rect (0, 0, pageToSelect.IconTexture.width, pageToSelect.IconTexture.height),
                         new Vector2 (0.5f, 0.5f), 200), this);
               } else
               {
                    Singleton<PremiumPopUpController>.Inst.Show();
               }
          }
     }

     /// <summary>
     /// Can only hide the badge; nothing in this method makes it active.
     /// </summary>
     public void UpdateVipSign()
     {
          if (!pageToSelect.PageIsVIP || Singleton<AppManager>.Inst.AppState.IsVIPEnabled
               || Singleton<PlayerPrefsManager>.Inst.LoadUnlockedImageStatus(pageToSelect.Name))
          {
               signVIP.SetActive(false);
          }
     }

    public void UpdatePageInfo()
    {
        // The GameObject is named by UniqueId, while analytics and unlock status use Name.
        gameObject.name = pageToSelect.UniqueId;
        UpdateVipSign();        
        outline.sprite = Sprite.Create (
            pageToSelect.IconTexture, 
            new Rect (0, 0, pageToSelect.IconTexture.width, pageToSelect.IconTexture.height), 
            new Vector2 (0.5f, 0.5f), 200);

        outline.enabled = true;

        // A reused button drops the earlier page's coloring and frees its texture.
        if (tex != null)
        {
            Destroy (regions.sprite);
            regions.sprite = null;
            Destroy (tex);
        }

        if (File.Exists (pageToSelect.IconSavePath) && pageToSelect.Name != null)
        {
            // 256 by 256 is used only when the page has no icon texture; LoadImage resizes the
            // texture to the decoded file's own size anyway.
            int texW = 256;
            int texH = 256;

            if (pageToSelect.IconTexture != null)
            {
                texW = pageToSelect.IconTexture.width;
                texH = pageToSelect.IconTexture.height;
            }

            tex = new Texture2D (texW, texH, TextureFormat.ARGB32, false);

            // When decoding fails, regions gets no new sprite, but tex is still kept and is
            // destroyed on the next call.
            if (tex.LoadImage ( File.ReadAllBytes (pageToSelect.IconSavePath) ))
            {
                // Passing true for makeNoLongerReadable uploads the texture and drops its CPU
                // copy, so its pixels cannot be read back afterwards.
                tex.Apply(false, true);
                // No pixels-per-unit argument is given, so Unity's default of 100 applies, unlike
                // the 200 used for the outline.
                regions.sprite = Sprite.Create (tex, new Rect (0, 0, tex.width, tex.height), new Vector2 (0.5f, 0.5f));
            }
        }
    }
     
     public void LoadPageInfo(ColoringPageConfig pc)
     {
          pageToSelect = pc;
          UpdatePageInfo ();
     }
     
     void OnDisable()
     {
          // Releases the page's textures whenever the button is disabled, so pageToSelect must be
          // set by then.
          pageToSelect.CleanTextures ();
     }
}
