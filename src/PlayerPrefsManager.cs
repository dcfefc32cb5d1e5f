/*
 * Stores app-wide flags, counters and timestamps between launches in Unity's PlayerPrefs. Premium
 * status, image unlock indices and the next rate-us time go through ZPlayerPrefs instead. Awake
 * initializes ZPlayerPrefs with a fixed string and the device's unique identifier. Each setter
 * writes its key and saves at once, and each loader returns a default when the key is absent.
 * Booleans are stored as the ints 1 and 0.
 */
using UnityEngine;
using System;

public class PlayerPrefsManager : Singleton<PlayerPrefsManager> {
	public PlayerPrefsManager () { }

	/// <summary>
	/// ZPlayerPrefs is set up here, so the ZPlayerPrefs-based loaders and savers below depend on
	/// this component having woken first.
	/// </summary>
	private void Awake () {
		ZPlayerPrefs.Initialize ("PREFS_PASSWORD_PLACEHOLDER", SystemInfo.deviceUniqueIdentifier);
	}

	public string LoadAppFirstInstalledVersion () {
		return PlayerPrefs.GetString ("AppFirstInstalledVersion", string.Empty);
	}

	public void SaveAppFirstInstalledVersion (string appFirstInstalledVersion) {
		PlayerPrefs.SetString ("AppFirstInstalledVersion", appFirstInstalledVersion);
		PlayerPrefs.Save ();
	}

	public int LoadNumberOfRuns () {
		return PlayerPrefs.GetInt ("NumberOfRuns", 0);
	}

	public void SaveNumberOfRuns (int numberOfRuns) {
		PlayerPrefs.SetInt ("NumberOfRuns", numberOfRuns);
		PlayerPrefs.Save ();
	}

	public int LoadRateUsStatus () {
		return PlayerPrefs.GetInt ("RateUsStatus", 0);
	}

	public void SaveRateUsStatus (int status) {
		PlayerPrefs.SetInt ("RateUsStatus", status);
		PlayerPrefs.Save ();
	}

	public int LoadNumberOfRunsNextRateUs () {
		return PlayerPrefs.GetInt ("NumberOfRunsNextRateUs", 0);
	}

	public void SaveNumberOfRunsNextRateUs (int numberOfRuns) {
		PlayerPrefs.SetInt ("NumberOfRunsNextRateUs", numberOfRuns);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Only a stored 1 reads as true, so a missing key falls back to 0 and reads as false.
	/// </summary>
	public bool LoadFirstRunActionsTracked () {
		return PlayerPrefs.GetInt ("FirstAction", 0) == 1;
	}

	public void SaveFirstRunActionsTracked (bool made) {
		PlayerPrefs.SetInt ("FirstAction", made ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public bool LoadPremiumIsSecond () {
		return PlayerPrefs.GetInt ("PremiumIsSecond", 0) == 1;
	}

	public void SavePremiumIsSecond (bool made) {
		PlayerPrefs.SetInt ("PremiumIsSecond", made ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public int LoadPremiumPopupVersion () {
		return PlayerPrefs.GetInt ("PremiumPopupVersion", 0);
	}

	public void SavePremiumPopupVersion (int premiumPopupVersion) {
		PlayerPrefs.SetInt ("PremiumPopupVersion", premiumPopupVersion);
		PlayerPrefs.Save ();
	}

	public bool LoadBasicNotificationsSetup () {
		return PlayerPrefs.GetInt ("BasicNotificationsSetup", 0) == 1;
	}

	public void SaveBasicNotificationsSetup (bool made) {
		PlayerPrefs.SetInt ("BasicNotificationsSetup", made ? 1 : 0);
		PlayerPrefs.Save ();
	}

	public bool LoadColoringPageFirstOpeningStatus () {
		return PlayerPrefs.GetInt ("ColoringPageFirstOpeningStatus", 0) == 1;
	}

	/// <summary>
	/// This only ever sets the flag to 1. Nothing in this class clears it, so
	/// LoadColoringPageFirstOpeningStatus stays true once this has run.
	/// </summary>
	public void SaveColoringPageWasOpened () {
		PlayerPrefs.SetInt ("ColoringPageFirstOpeningStatus", 1);
		PlayerPrefs.Save ();
	}

	public bool LoadDailyFreePopUpFirstOpeningStatus () {
		return PlayerPrefs.GetInt ("DailyFreePopUpFirstOpeningStatus", 0) == 1;
	}

	public void SaveDailyFreePopUpFirstOpeningStatus () {
		PlayerPrefs.SetInt ("DailyFreePopUpFirstOpeningStatus", 1);
		PlayerPrefs.Save ();
	}

	public bool LoadPremiumStatus () {
		return ZPlayerPrefs.GetInt ("PremiumStatus", 0, true) == 1 ? true : false;
	}

	public void SavePremiumStatus (bool status) {
		ZPlayerPrefs.SetInt ("PremiumStatus", status ? 1 : 0);
		ZPlayerPrefs.Save ();
	}

	/// <summary>
	/// Gives the page the next number in a shared unlock sequence. Both writes read
	/// CurrentUnlockIndex before it changes: with a counter of 3, the page is stored as 4 and the
	/// counter becomes 4. The first unlock therefore gets 1.
	/// </summary>
	public void UnlockImage (string pageName) {
		ZPlayerPrefs.SetInt (pageName + "UnlockIndex", LoadCurrentUnlockIndex () + 1);
		ZPlayerPrefs.SetInt ("CurrentUnlockIndex", LoadCurrentUnlockIndex () + 1);
		ZPlayerPrefs.Save ();
	}

	public int LoadCurrentUnlockIndex () {
		return ZPlayerPrefs.GetInt ("CurrentUnlockIndex", 0, true);
	}

	/// <summary>
	/// Any nonzero index counts as unlocked. Pages never passed to UnlockImage read the default 0
	/// and stay locked.
	/// </summary>
	public bool LoadUnlockedImageStatus (string pageName) {
		return ZPlayerPrefs.GetInt (pageName + "UnlockIndex", 0, true) == 0 ? false : true;
	}

	public int LoadImageUnlockIndex (string pageName) {
		return ZPlayerPrefs.GetInt (pageName + "UnlockIndex", 0, true);
	}

	/// <summary>
	/// Splits the time into six int keys, each named by a suffix on the action. Milliseconds and
	/// DateTimeKind are not stored, so LoadTime returns a value truncated to whole seconds with
	/// Unspecified kind.
	/// </summary>
	public void SaveTime (string action, DateTime time) {
		PlayerPrefs.SetInt (action + "S", time.Second);
		PlayerPrefs.SetInt (action + "M", time.Minute);
		PlayerPrefs.SetInt (action + "H", time.Hour);
		PlayerPrefs.SetInt (action + "D", time.Day);
		PlayerPrefs.SetInt (action + "MM", time.Month);
		PlayerPrefs.SetInt (action + "Y", time.Year);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Rebuilds the DateTime from the six keys written by SaveTime. Each missing key falls back to
	/// its own fixed default, so an action never saved yields a fixed early time.
	/// </summary>
	public DateTime LoadTime (string action) {
		return new DateTime (PlayerPrefs.GetInt (action + "Y", 2016), PlayerPrefs.GetInt (action + "MM", 1), PlayerPrefs.GetInt (action + "D", 1),
													PlayerPrefs.GetInt (action + "H", 1), PlayerPrefs.GetInt (action + "M", 1), PlayerPrefs.GetInt (action + "S", 1));
	}

	/// <summary>
	/// Same key layout as SaveTime with the fixed prefix NextRateUsTime, but written through
	/// ZPlayerPrefs. LoadNextRateUsTime reads it back with the same fallbacks.
	/// </summary>
	public void SaveNextRateUsTime (DateTime time) {
		ZPlayerPrefs.SetInt ("NextRateUsTimeS", time.Second);
		ZPlayerPrefs.SetInt ("NextRateUsTimeM", time.Minute);
		ZPlayerPrefs.SetInt ("NextRateUsTimeH", time.Hour);
		ZPlayerPrefs.SetInt ("NextRateUsTimeD", time.Day);
		ZPlayerPrefs.SetInt ("NextRateUsTimeMM", time.Month);
		ZPlayerPrefs.SetInt ("NextRateUsTimeY", time.Year);
		ZPlayerPrefs.Save ();
	}

	public DateTime LoadNextRateUsTime () {
		return new DateTime (ZPlayerPrefs.GetInt ("NextRateUsTimeY", 2016, true), ZPlayerPrefs.GetInt ("NextRateUsTimeMM", 1, true), ZPlayerPrefs.GetInt ("NextRateUsTimeD", 1, true),
				                                                 ZPlayerPrefs.GetInt ("NextRateUsTimeH", 1, true), ZPlayerPrefs.GetInt ("NextRateUsTimeM", 1, true), ZPlayerPrefs.GetInt ("NextRateUsTimeS", 1, true));
	}
}
