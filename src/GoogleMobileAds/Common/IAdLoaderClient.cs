/*
 * Client contract: LoadAd takes a request, and events report failure or a loaded custom template
 * ad.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(GoogleMobileAds.Api.AdRequest request);
    }
}
