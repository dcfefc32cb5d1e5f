/*
 * On Awake, creates the daily free popup from its prefab under the given canvas.
 */
using UnityEngine;

public class DailyFreeManager : Singleton<DailyFreeManager>
{
    [SerializeField] GameObject dailyFreePopUpPrefab;
    [SerializeField] GameObject canvas;

    DailyFreePopUpController dailyFreePopUp;

    void Awake()
    {
        dailyFreePopUp = Instantiate(dailyFreePopUpPrefab, canvas.transform).GetComponent<DailyFreePopUpController>();
        // Unit scale and zero offsets size the popup exactly to its anchor rectangle.
        dailyFreePopUp.GetComponent<RectTransform>().localScale = Vector3.one;
        dailyFreePopUp.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        dailyFreePopUp.GetComponent<RectTransform>().offsetMax = Vector2.zero;
    }
}
