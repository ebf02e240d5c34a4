// Stand-in for the Google Mobile Ads plug-in (the ad network is not reached): a request loads by
// the next frame, showing prints one line and uses the ad up.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class CustomNativeEventArgs : EventArgs { }

    public class BannerView
    {
        readonly string adUnitId;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
        }

        public void LoadAd(AdRequest request) { Engine.Print("[ads] banner " + adUnitId + " loaded"); }
        public void Show() { Engine.Print("[ads] banner shown"); }
        public void Hide() { Engine.Print("[ads] banner hidden"); }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request)
        {
            // Loading never fails in this stub: the ad is always ready on the next frame, while
            // the real plug-in fetches it over the network and may raise a failure event instead.
            Engine.Later(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("[ads] interstitial " + adUnitId + " shown");
        }

        public void Destroy() { loaded = false; }
    }
}
