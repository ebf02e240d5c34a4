// Stand-in for the Chartboost plug-in (the ad network is not reached): caching makes an
// interstitial ready, showing prints one line and uses it up.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        /// <summary>Forgets the cached ads, as a new start of the app does.</summary>
        public static void Clear() { cached.Clear(); }

        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }

        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            Engine.Print("[ads] chartboost interstitial " + location + (cached.Remove(location) ? " shown" : " not ready"));
        }

        public static void showRewardedVideo(CBLocation location) { Engine.Print("[ads] chartboost rewarded video " + location); }
    }
}
