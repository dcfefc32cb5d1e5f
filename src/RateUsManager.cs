using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class RateUsManager : Singleton<RateUsManager> {
	[SerializeField]
	private GameObject rateUsPopUpPrefab;
	[SerializeField]
	private GameObject canvas;
	private RateUsPopUpController rateUsPopUp;

	private void Awake(){
		rateUsPopUp = Instantiate (rateUsPopUpPrefab, canvas.transform).GetComponent<RateUsPopUpController> ();
		rateUsPopUp.GetComponent<RectTransform> ().localScale = Vector3.one;
		rateUsPopUp.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		rateUsPopUp.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
	}

	void Start(){
		ProcessRateUsAppearing ();
	}

	public static bool SupportsNativeReview(){
		bool supportsNativeReview = false;
		#if UNITY_IPHONE
		supportsNativeReview = NativeReviewRequest.ReviewSupported;
		#endif
		return supportsNativeReview;
	}

	public void ShowRateUsPopUp(){
		if (Application.platform == RuntimePlatform.IPhonePlayer && SupportsNativeReview ()) {
			NativeReviewRequest.RequestReview ();
			Singleton<PlayerPrefsManager>.Inst.SaveRateUsStatus (2);
			Singleton<PlayerPrefsManager>.Inst.SaveNextRateUsTime (DateTime.UtcNow.AddSeconds (Singleton<AppManager>.Inst.AppState.RateUsNativeReviewTimeoutInSec));
		} else {
			rateUsPopUp.Show ();
		}
	}

	private void ProcessRateUsAppearing(){
		if (SceneManager.GetActiveScene ().name == Singleton<SceneManagerCA>.Inst.MainMenuSceneName) {
			if (Singleton<PlayerPrefsManager>.Inst.LoadNumberOfRuns () == 1) {
				Singleton<PlayerPrefsManager>.Inst.SaveRateUsStatus (0);
				Singleton<PlayerPrefsManager>.Inst.SaveNextRateUsTime (DateTime.UtcNow.AddSeconds (Singleton<AppManager>.Inst.AppState.RateUsFirstAppearingTimeoutInSec));
				Singleton<PlayerPrefsManager>.Inst.SaveNumberOfRunsNextRateUs (Singleton<AppManager>.Inst.AppState.RateUsNumberOfRunsBetweenShow);
			}

			bool numberOfRunsCondition = Singleton<PlayerPrefsManager>.Inst.LoadNumberOfRuns () > Singleton<PlayerPrefsManager>.Inst.LoadNumberOfRunsNextRateUs ();
			bool timeCondition = DateTime.UtcNow > Singleton<PlayerPrefsManager>.Inst.LoadNextRateUsTime ();
			switch(Singleton<PlayerPrefsManager>.Inst.LoadRateUsStatus ()){
			case 0:
				if (numberOfRunsCondition || timeCondition) {
					ShowRateUsPopUp ();
				}
				break;
				
			case 1:
				if (timeCondition) {
					ShowRateUsPopUp ();
				}
				break;

			case 2:
				if (timeCondition) {
					ShowRateUsPopUp ();
				}
				break;
			}
		}
	}
}
