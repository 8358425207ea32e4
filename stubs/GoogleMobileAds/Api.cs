// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), not the plug-in itself: no ad
// is fetched or shown. A load ends on the engine's next frame: with an ad unit id it succeeds,
// without one it fails through OnAdFailedToLoad. Showing a loaded ad raises its events at once and
// leaves it unloaded. A destroyed interstitial never loads again.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
    }

    public enum AdPosition
    {
        Top,
        Bottom,
    }

    public class AdSize
    {
        public static AdSize Banner { get; } = new AdSize();
    }

    /// <summary>
    /// One ad unit's load state.
    /// </summary>
    public abstract class Ad
    {
        protected string adUnitId;
        protected bool loaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected void Load(string id, Action done = null)
        {
            loaded = false;
            AdEvents.Later(() =>
            {
                loaded = !string.IsNullOrEmpty(id);
                if (!loaded)
                {
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
                }
                done?.Invoke();
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }
    }

    public class InterstitialAd : Ad
    {
        public event EventHandler<EventArgs> OnAdClosed;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request)
        {
            if (!destroyed)
            {
                Load(adUnitId);
            }
        }

        public void Show()
        {
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }

    /// <summary>
    /// A banner keeps whether it is loaded and shown; a loaded banner shows.
    /// </summary>
    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public bool IsShown { get; private set; }

        public void LoadAd(AdRequest request)
        {
            Load(adUnitId, () => IsShown = loaded);
        }

        public void Show()
        {
            IsShown = loaded;
        }

        public void Hide()
        {
            IsShown = false;
        }
    }

    /// <summary>
    /// One shared instance; showing a loaded video raises started, rewarded and closed.
    /// </summary>
    public class RewardBasedVideoAd : Ad
    {
        public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Load(adUnitId);
        }

        public void Show()
        {
            loaded = false;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Runs the plug-in's callbacks in the engine's next frame, as the plug-in does on the main thread.
    /// </summary>
    internal class AdEvents : MonoBehaviour
    {
        private static AdEvents main;
        private List<Action> queue = new List<Action>();

        internal static void Later(Action action)
        {
            if (!main)
            {
                main = new GameObject("AdEvents").AddComponent<AdEvents>();
                DontDestroyOnLoad(main);
            }
            main.queue.Add(action);
        }

        void Update()
        {
            Action[] due = queue.ToArray();
            queue.Clear();
            foreach (Action action in due)
            {
                action();
            }
        }
    }
}
