/*
 * Fills a grid with one button per page of the current category and sizes the scrolling content to
 * fit. Show resets the scroll, sets the title, starts ReloadImages and disables the navigation
 * drawer for ordinary categories. Hide re-enables the drawer and shrinks the grid to zero scale.
 * Loading runs as a coroutine that adds one button per wait of timeOutBetweenLoads behind the
 * loading screen. Cell size follows the canvas aspect ratio.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
[ExecuteInEditMode]
public class SubCategoryMenuController : Singleton<SubCategoryMenuController>
{
    #region

    float cellSize;

    // Scale related stuff
    [SerializeField]
    RectTransform parent;
    const float defaultRatio = 0.5625f;
    float ratio;

    [SerializeField]
    float basicCellSize = 892f;
    #endregion

    [SerializeField]
    GameObject buttonPrefab;

    List<GameObject> imagesList = new List<GameObject>();

    [SerializeField]
    RectTransform contentWindow;

    [SerializeField]
    FastScrollRect scrollRect;

    GridLayoutGroup gridLayout;

    int listLength;

    float currentPos;
    float step;

    [SerializeField]
    float timeOutBetweenLoads = 0.2f;

    void UpdateScale()
    {
        if (parent == null)
        {
            parent = gameObject.GetComponentInParent<Canvas>().GetComponent<RectTransform>();
        }

        // Scales cells by defaultRatio over the canvas width/height: a 1080x1920 canvas (0.5625)
        // gives a ratio of 1 and 892-unit cells, and a 1536x2048 canvas (0.75) gives 0.75 and
        // 669-unit cells.
        ratio = defaultRatio / (parent.rect.width / parent.rect.height);

        gridLayout.cellSize = new Vector2(ratio * basicCellSize, ratio * basicCellSize);

    }


    // Use this for initialization
    void Start()
    {
        gridLayout = GetComponent<GridLayoutGroup>();

        UpdateScale();
    }



    void UpdateContentVisibility()
    {
        if (imagesList.Count == 0)
        {
            return;
        }

        // step is each item's share of the normalized scroll range, so with 5 images it is 0.25.
        step = 1f / (imagesList.Count - 1);

        if (Mathf.Abs(currentPos - (scrollRect.verticalNormalizedPosition / step)) > step)
        {
            for (int i = 0; i < imagesList.Count; i++)
            {
                // Items within two steps of currentPos get their content enabled and the rest
                // disabled. The index is mirrored because a normalized vertical position of 1 is
                // the top of the list, while imagesList starts at the top.
                if (Mathf.Abs(currentPos - (step * i)) <= 2 * step)
                {
                    imagesList[imagesList.Count - 1 - i].GetComponent<PageSelectButtonController>().Content.SetActive(true);
                }
                else
                {
                    imagesList[imagesList.Count - 1 - i].GetComponent<PageSelectButtonController>().Content.SetActive(false);
                }
            }

            // currentPos changes only after a refresh, so small scrolls leave the active contents
            // as they are.
            currentPos = scrollRect.verticalNormalizedPosition;
        }
    }

    public void UpdateTitle()
    {
        if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.NewImagesCategory)
        {
            Singleton<MainMenuController>.Inst.SetTitle("New!");
        }
        else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.DailyFreeCategory)
        {
            Singleton<MainMenuController>.Inst.SetTitle("Daily Free");
        }
        else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.MyWorksCategory)
        {
            Singleton<MainMenuController>.Inst.SetTitle("My Works");
        }
        else if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.GalleryCategory)
        {
            Singleton<MainMenuController>.Inst.SetTitle("Gallery");
        }
    }

    public void Show()
    {
        // ExecuteInEditMode lets this component run in the editor, where Show does nothing.
        if (!Application.isPlaying)
        {
            return;
        }

        UpdateTitle();

        scrollRect.StopMovement();
        scrollRect.normalizedPosition = new Vector2(.5f, 1);

        ReloadImages();

        if (Singleton<AppManager>.Inst.AppState.CurrentCategory != Singleton<AppManager>.Inst.AppState.NewImagesCategory &&
            Singleton<AppManager>.Inst.AppState.CurrentCategory != Singleton<AppManager>.Inst.AppState.DailyFreeCategory &&
            Singleton<AppManager>.Inst.AppState.CurrentCategory != Singleton<AppManager>.Inst.AppState.GalleryCategory &&
            Singleton<AppManager>.Inst.AppState.CurrentCategory != Singleton<AppManager>.Inst.AppState.MyWorksCategory)
        {
            Singleton<NavigationDrawer>.Inst.navDrawer.enabled = false;
        }

        if (Singleton<AppManager>.Inst.AppState.CurrentCategory == Singleton<AppManager>.Inst.AppState.DailyFreeCategory)
        {
            // The daily free popup opens only if its first-opening flag is set, the unlock time
            // has passed and a popup instance exists.
            if (Singleton<AppManager>.Inst.DailyFreePopUpFirstOpeningStatus)
            {
                if (Singleton<AppManager>.Inst.DailyFreeUnlockTime < DateTime.Now)
                {
                    if (Singleton<DailyFreePopUpController>.Inst != null)
                    {
                        Singleton<DailyFreePopUpController>.Inst.Show(false);
                        return;
                    }
                }
            }
        }
    }

    public void ReloadImages()
    {
        // Stopping any running load first keeps an old coroutine from adding buttons to the list
        // this one clears.
        StopAllCoroutines();
        StartCoroutine(DoLoadImages());
    }

    IEnumerator DoLoadImages()
    {
        Singleton<LoadingScreen>.Inst.Show();

        listLength = 0;

        transform.localScale = Vector3.one;

        foreach (GameObject go in imagesList)
        {
            // DestroyImmediate removes the old buttons now rather than at the end of the frame, so
            // they are gone before new buttons are added.
            DestroyImmediate(go);
        }

        imagesList.Clear();

        if (Singleton<AppManager>.Inst.AppState.CurrentCategory != null)
        {
            foreach (PaintCraft.Canvas.Configs.ColoringPageConfig pc in Singleton<AppManager>.Inst.AppState.CurrentCategory.PageConfigList)
            {
                if (!pc.PageIsUnlocked && pc.PageIsDailyFree) continue;

                GameObject go = Instantiate(buttonPrefab, transform);
                go.GetComponent<PageSelectButtonController>().LoadPageInfo(pc);
                go.transform.localScale = Vector3.one;
                imagesList.Add(go);

                listLength++;

                yield return new WaitForSeconds(timeOutBetweenLoads);
            }
        }

        UpdateContentSize();

        Singleton<LoadingScreen>.Inst.Hide();

    }

    public void Hide()
    {
        // Zero scale hides the grid without deactivating it, so a running load coroutine keeps
        // going.
        transform.localScale = Vector3.zero;

        Singleton<NavigationDrawer>.Inst.navDrawer.enabled = true;
    }

    void UpdateContentSize()
    {
        // Counts one button per row, so the height is listLength times cell height plus spacing,
        // plus top and bottom padding: 10 buttons with 892-unit cells, spacing 20 and padding of
        // 50 each give 10 × 912 + 100 = 9220.
        contentWindow.sizeDelta = new Vector2(contentWindow.sizeDelta.x, listLength * (gridLayout.cellSize.y + gridLayout.spacing.y) + gridLayout.padding.top + gridLayout.padding.bottom);
    }
}
