// Stand-in for the AdColony Unity SDK: zones configure and fill at once, a shown ad plays to its end; callbacks come on the next frame of the player loop, as the SDK's do.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AdColony
{
    public class AppOptions
    {
        public string UserId;
        public AdOrientationType AdOrientation;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public static class Ads
    {
        public static event Action<List<string>> OnConfigurationCompleted;
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<string> OnRequestInterstitialFailedWithZone;
        public static event Action<InterstitialAd> OnOpened;
        public static event Action<InterstitialAd> OnClosed;
        public static event Action<InterstitialAd> OnExpiring;
        public static event Action<string, bool, string, int> OnRewardGranted;

        /// <summary>
        /// Set by a test: ad requests then fail with no fill.
        /// </summary>
        public static bool NoFill;

        public static void Configure(string appId, AppOptions appOptions, params string[] zoneIds)
        {
            List<string> zones = new List<string>(zoneIds);
            Engine.Schedule(0, () => OnConfigurationCompleted?.Invoke(zones));
        }

        public static void RequestInterstitialAd(string zoneId, AdOptions adOptions = null)
        {
            if (NoFill)
            {
                Engine.Schedule(0, () => OnRequestInterstitialFailedWithZone?.Invoke(zoneId));
                return;
            }
            InterstitialAd ad = new InterstitialAd { ZoneId = zoneId };
            Engine.Schedule(0, () => OnRequestInterstitial?.Invoke(ad));
        }

        public static void ShowAd(InterstitialAd ad)
        {
            Engine.Schedule(0, () =>
            {
                OnOpened?.Invoke(ad);
                OnRewardGranted?.Invoke(ad.ZoneId, true, "Reward", 1);
                OnClosed?.Invoke(ad);
            });
        }
    }
}
