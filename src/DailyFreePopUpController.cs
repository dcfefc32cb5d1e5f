using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class DailyFreePopUpController : Singleton<DailyFreePopUpController>
{
    [SerializeField]
    Transform scaleObject;
    [SerializeField]
    Image background;
    [SerializeField]
    Image imagePreview;
    [SerializeField]
    GameObject watchADGameobject;
    [SerializeField]
    GameObject getImageNowGameobject;
    [SerializeField]
    float scaleSpeed = 3f;

    PaintCraft.Canvas.Configs.ColoringPageConfig dailyFreeImage;

    float scaleTarget;
    bool active;
    Color initialColor;

    void Awake()
    {
        initialColor = background.color;
        background.color = new Color(background.color.r, background.color.g, background.color.b, 0f);
        background.raycastTarget = false;
        scaleObject.localScale = Vector3.zero;
        scaleObject.gameObject.SetActive(false);
        background.gameObject.SetActive(false);
    }

    public void Show(bool noAD = false)
    {
        StartCoroutine(DoShow(noAD));
    }

    IEnumerator DoShow(bool noAD = false)
    {
        if (Singleton<AppManager>.Inst.AppState.CurrentPopUp != AppStateConfig.PopUp.None)
        {
            yield break;
        }

        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.DailyFree;

        if (GetDailyFreeImage() == null)
        {
            Debug.Log("No daily images!");
#if !UNITY_EDITOR
            UTNotifications.Manager.Instance.Initialize(true);
#endif
            Singleton<NotificationManager>.Inst.CancelDailyFreeRepeatingNotification();
            yield return null;

            Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;

            yield break;
        }

        Singleton<AppManager>.Inst.DailyFreePopUpFirstOpeningStatus = true;
		Singleton<AppManager>.Inst.ColoringPageWasOpenedSinceInstall = true;

        Singleton<AppManager>.Inst.AppState.NeedToShowDailyFree = false;

        dailyFreeImage = GetDailyFreeImage();

        if (dailyFreeImage == null)
        {
            Debug.Log("No daily free images to unlock!");
            yield return null;
            Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
            yield break;
        }

        Singleton<AnalyticsManager>.Inst.SendFirstRunInteraction("daily_free_popup_opened", string.Empty);
        Singleton<LoadingScreen>.Inst.Show();
        yield return null;

        scaleObject.gameObject.SetActive(true);
        background.gameObject.SetActive(true);

        if (Singleton<AppManager>.Inst.AppState.IsVIPEnabled || !Singleton<AD>.Inst.IsVideoLoaded || noAD)
        {
            watchADGameobject.SetActive(false);
            getImageNowGameobject.SetActive(true);
            UnlockImage();

            if (Singleton<AppManager>.Inst.AppState.DailyFreeCategory.PageConfigList.Count == 0)
                UpdateDailyFreeCategory();

        }
        else
        {
            watchADGameobject.SetActive(true);
            getImageNowGameobject.SetActive(false);
        }

        active = true;

        imagePreview.sprite = Sprite.Create(dailyFreeImage.IconTexture, new Rect(0f, 0f, dailyFreeImage.IconTexture.width, dailyFreeImage.IconTexture.height), new Vector2(.5f, .5f), 200f);

        yield return null;

        Scale(1f, initialColor.a, true);
        background.raycastTarget = true;

        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.DailyFree;
        Singleton<LoadingScreen>.Inst.Hide();       
    }

    public void UnlockImage()
    {
        Singleton<AppManager>.Inst.AppState.NeedToShowDailyFree = true;
        Singleton<PlayerPrefsManager>.Inst.UnlockImage(dailyFreeImage.Name);
        Singleton<PlayerPrefsManager>.Inst.SaveTime("UnlockDailyFree", Singleton<NotificationManager>.Inst.GetLocalStartNotificationTimeNow().AddSeconds(Singleton<AppManager>.Inst.AppState.DailyFreeTimeoutInSec));
        Singleton<AppManager>.Inst.DailyFreeUnlockTime = Singleton<NotificationManager>.Inst.GetLocalStartNotificationTimeNow().AddSeconds(Singleton<AppManager>.Inst.AppState.DailyFreeTimeoutInSec);

#if !UNITY_EDITOR
        UTNotifications.Manager.Instance.Initialize(true);
#endif
        Singleton<NotificationManager>.Inst.ScheduleDailyFreeRepeatingNotification();
    }

    public void Hide()
    {
        active = false;
        Scale(0f, 0f, false);
        Singleton<AppManager>.Inst.AppState.CurrentPopUp = AppStateConfig.PopUp.None;
    }

    void Scale(float scaleTarget, float shadeTarget, bool up)
    {
        StopAllCoroutines();

        StartCoroutine(DoScale(scaleObject, scaleTarget, shadeTarget, scaleSpeed, up));
    }

    IEnumerator DoScale(Transform scaleObject, float scaleTarget, float shadeTarget, float scaleSpeed, bool up)
    {
        float startScale = scaleObject.localScale.x;
        float startShade = background.color.a;

        float startTime = Time.time;
        float t = Time.time;

        while (scaleObject.localScale.x != scaleTarget)
        {
            float scale = Mathf.Lerp(startScale, scaleTarget, (t - startTime) * scaleSpeed);
            float shade = Mathf.Lerp(startShade, shadeTarget, (t - startTime) * scaleSpeed);
            scaleObject.localScale = new Vector3(scale, scale, scale);
            background.color = new Color(background.color.r, background.color.g, background.color.b, shade);
            t = Time.time;
            yield return null;
        }

        if (!up)
        {
            background.raycastTarget = false;
            scaleObject.gameObject.SetActive(false);
            background.gameObject.SetActive(false);
            if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.DailyFreeCategory)
            {
                UpdateDailyFreeCategory();
                Singleton<SubCategoryMenuController>.Inst.ReloadImages();
            }
        }
    }

    public void OpenDailyFreeCategory()
    {
        if (Singleton<CategoryMenuController>.Inst != null)
        {
            if (Singleton<AppManager>.Inst.AppState.CurrentCategory != Singleton<AppManager>.Inst.AppState.DailyFreeCategory)
            {
                Singleton<AppManager>.Inst.AppState.CurrentCategory = Singleton<AppManager>.Inst.AppState.DailyFreeCategory;
                Singleton<CategoryMenuController>.Inst.Hide();
                Singleton<EmptyWorksController>.Inst.Hide();
                Singleton<SubCategoryMenuController>.Inst.Show();
                Singleton<NavigationDrawer>.Inst.UpdateHighlight(Singleton<AppManager>.Inst.AppState.DailyFreeCategory);
            }

            Hide();
        }
    }

    // DATA

    PaintCraft.Canvas.Configs.ColoringPageConfig GetDailyFreeImage()
    {
        List<PaintCraft.Canvas.Configs.ColoringPageConfig> dailyFreeImages = new List<PaintCraft.Canvas.Configs.ColoringPageConfig>();
        foreach (ImageCategoryConfig category in Singleton<AppManager>.Inst.CurrentColoringBookConfig.ImageCategoryList)
        {
            foreach (PaintCraft.Canvas.Configs.ColoringPageConfig image in category.PageConfigList)
            {
                if (image.PageIsDailyFree && !image.PageIsUnlocked)
                {
                    dailyFreeImages.Add(image);
                }
            }
        }

        if (dailyFreeImages.Count > 0)
        {
            return dailyFreeImages[0];
        }

        return null;
    }

    public static void UpdateDailyFreeCategory()
    {
        Singleton<AppManager>.Inst.AppState.DailyFreeCategory.PageConfigList.Clear();
        foreach (ImageCategoryConfig category in Singleton<AppManager>.Inst.CurrentColoringBookConfig.ImageCategoryList)
        {
            foreach (PaintCraft.Canvas.Configs.ColoringPageConfig image in category.PageConfigList)
            {
                if (image.PageIsDailyFree && image.PageIsUnlocked && !Singleton<AppManager>.Inst.AppState.DailyFreeCategory.PageConfigList.Contains(image))
                {
                    Singleton<AppManager>.Inst.AppState.DailyFreeCategory.PageConfigList.Add(image);
                }
            }
        }

        Singleton<AppManager>.Inst.AppState.DailyFreeCategory.PageConfigList.Sort(delegate (PaintCraft.Canvas.Configs.ColoringPageConfig y, PaintCraft.Canvas.Configs.ColoringPageConfig x)
        {
            return Singleton<PlayerPrefsManager>.Inst.LoadImageUnlockIndex(x.Name).CompareTo(Singleton<PlayerPrefsManager>.Inst.LoadImageUnlockIndex(y.Name));
        });
    }
}
