// Stand-in for the ad service used by AD.cs: rewarded videos and interstitials. A request loads
// the ad at once (there is no network here); showing a rewarded video plays it through to the
// reward and closes it, after which the app requests the next one.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
            Debug.Log("Ad: service started for app id '" + appId + "'");
        }
    }

    public class AdRequest
    {
        internal readonly bool childDirected;

        private AdRequest(bool childDirected)
        {
            this.childDirected = childDirected;
        }

        public class Builder
        {
            private bool childDirected;

            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                childDirected = tagForChildDirectedTreatment;
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest(childDirected);
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>The one shared rewarded video.</summary>
    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable CS0067 // nobody taps an ad here, so the app is never left
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore CS0067

        private bool loaded;

        private RewardBasedVideoAd() { }

        /// <summary>
        /// Loads at once and raises OnAdLoaded before returning; in the real plugin the load
        /// finishes later over the network and can fail when no ad is available.
        /// </summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            if (request == null)
            {
                Raise(OnAdFailedToLoad, new AdFailedToLoadEventArgs { Message = "no ad request" });
                return;
            }
            loaded = true;
            Debug.Log("Ad: rewarded video loaded (unit '" + adUnitId + "'" + (request.childDirected ? ", child-directed)" : ")"));
            Raise(OnAdLoaded, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        /// <summary>The video is used up before the handlers run, so a request from them loads the next one.</summary>
        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("Ad: no rewarded video loaded to show");
                return;
            }
            // Each show here runs through to the reward and the close within this call; on a
            // device the viewer may close early without a reward, and the events come later.
            loaded = false;
            Debug.Log("Ad: rewarded video shown");
            Raise(OnAdOpening, EventArgs.Empty);
            Raise(OnAdStarted, EventArgs.Empty);
            Debug.Log("Ad: rewarded video watched to the end, reward given");
            Raise(OnAdRewarded, EventArgs.Empty);
            Debug.Log("Ad: rewarded video closed");
            Raise(OnAdClosed, EventArgs.Empty);
        }

        private void Raise<T>(EventHandler<T> handler, T args)
        {
            if (handler != null)
            {
                handler(this, args);
            }
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (destroyed || request == null)
            {
                Debug.Log("Ad: interstitial not loaded");
                return;
            }
            loaded = true;
            Debug.Log("Ad: interstitial loaded (unit '" + adUnitId + "'" + (request.childDirected ? ", child-directed)" : ")"));
        }

        public bool IsLoaded()
        {
            return loaded && !destroyed;
        }

        /// <summary>
        /// Only logs; a real interstitial covers the screen.
        /// </summary>
        public void Show()
        {
            if (!IsLoaded())
            {
                Debug.Log("Ad: no interstitial loaded to show");
                return;
            }
            loaded = false;
            Debug.Log("Ad: interstitial shown");
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
