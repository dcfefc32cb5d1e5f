/*
 * Reports first-run interactions to analytics and keeps a saved premium-popup split-test group.
 * Start loads the tracked flag, reuses or redraws the group and creates a session id, so it must
 * run before any send. Each SendFirstRunInteraction call posts a numbered event until first-run
 * tracking is set. That happens on quit or focus loss once at least one event has gone out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AnalyticsManager : Singleton<AnalyticsManager>
{
    bool firstRunTracked;
    int actionNumber;
    string sessionId;
    int premiumPopupVersion;
    bool premiumIsSecond;
    public bool PremiumIsSecond
    {
        get { return premiumIsSecond; }
    }

    void Start ()
    {
        firstRunTracked = Singleton<PlayerPrefsManager>.Inst.LoadFirstRunActionsTracked();
        premiumPopupVersion = Singleton<PlayerPrefsManager>.Inst.LoadPremiumPopupVersion();
        // The saved group is reused only while the saved version equals the current split-test
        // version; a new version forces a fresh draw.
        if (premiumPopupVersion == Singleton<AppManager>.Inst.AppState.premiumPopupSplitTestVersion)
        {
            premiumIsSecond = Singleton<PlayerPrefsManager>.Inst.LoadPremiumIsSecond();
        }
        else
        {
            // Integer Range excludes 100, giving 0 to 99, so a percent of 30 puts 30 of 100
            // outcomes in the second group.
            premiumIsSecond = UnityEngine.Random.Range(0, 100) < Singleton<AppManager>.Inst.AppState.SecondPremiumPopupShowingPercent;
            Singleton<PlayerPrefsManager>.Inst.SavePremiumIsSecond(premiumIsSecond);
            Singleton<PlayerPrefsManager>.Inst.SavePremiumPopupVersion(Singleton<AppManager>.Inst.AppState.premiumPopupSplitTestVersion);
        }
        actionNumber = 1;
        sessionId = Guid.NewGuid().ToString();
    }

    void OnApplicationQuit()
    {
        if (!firstRunTracked)
        {
            // Numbering starts at 1, so a value above 1 means at least one event was sent.
            if (actionNumber > 1)
            {
                FirstRunTracked = true;
            }
        }
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            if (!firstRunTracked)
            {
                if (actionNumber > 1)
                {
                    FirstRunTracked = true;
                }
            }
        }
    }


    public bool FirstRunTracked
    {
        get { return firstRunTracked; }
        set 
		{ 
			// Assigning false does nothing, so the flag only ever moves to true and is saved once.
			if ((value == true) && (!firstRunTracked))
            {
                Singleton<PlayerPrefsManager>.Inst.SaveFirstRunActionsTracked(true);
                firstRunTracked = true;
            }
        }
    }

    public void SendFirstRunInteraction (string action, string details)
    {
        if (!firstRunTracked)
		{
            string eventName = "first_interaction";
            Dictionary<string, object> analyticsParams = new Dictionary<string, object>();
            analyticsParams.Add("session_id", sessionId);
            analyticsParams.Add("action_number", actionNumber);
            analyticsParams.Add("action", action);
            analyticsParams.Add("details", details);
            AnalyticsWrapper.CustomEvent(eventName, analyticsParams);
            actionNumber++;
        }
    }
}
