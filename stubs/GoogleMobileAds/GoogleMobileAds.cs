// Stand-in for the Google Mobile Ads (AdMob) Unity plugin: ads load at once; a banner records whether it is shown, an interstitial counts its shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public static class MobileAds
    {
        /// <summary>
        /// Does nothing here, whereas the plugin starts the SDK.
        /// </summary>
        public static void Initialize(string appId)
        {
        }
    }

    public class BannerView
    {
        public bool IsShown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
        }

        public void Show()
        {
            IsShown = true;
        }

        public void Hide()
        {
            IsShown = false;
        }
    }

    public class InterstitialAd
    {
        public int ShowCount;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Marks the ad ready at once and never fails, whereas the plugin loads it over the network
        /// and may report a load failure.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (loaded)
            {
                ShowCount++;
                loaded = false;
            }
        }
    }
}
