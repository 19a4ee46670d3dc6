/*
 * Wraps the AdColony SDK behind the shared ad interfaces using two zones: slot 0 of zoneIds is
 * requested as a plain interstitial, and slot 1 as a rewarded interstitial with the SDK popups
 * turned off. CreateAd must run first, since it configures the SDK and attaches handlers to the
 * SDK's static events. Only when configuration reports at least one zone does the adapter mark
 * itself initialised and request both zones. The Ads dictionary is the shared state: an entry
 * holds a ready ad for its zone, and opening, closing, expiry or a failed request reset it to null
 * so IsLoaded and PlayAd skip it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MyAd
{
    class AdcolonyAdapter : IAdNetwork, IInterstitialAdNetwork, IRewardAdNetwork
    {
        bool isInit;
        /// <summary>
        /// Keyed by zone id. A missing key and a null value both mean there is no ready ad for that
        /// zone, and LoadAd treats the two cases the same.
        /// </summary>
        Dictionary<string, AdColony.InterstitialAd> Ads=new Dictionary<string, AdColony.InterstitialAd>();
        string[] zoneIds = new string[] { "YOUR_ADCOLONY_ZONE_ID_1", "YOUR_ADCOLONY_ZONE_ID_2" };
        string appId = "YOUR_ADCOLONY_APP_ID";
        public AdcolonyAdapter()
        {

        }
        public void CreateAd()
        {
            Config();
            RegisterForAdsCallbacks();
        }
        /// <summary>
        /// Overwrites the zone ids and app id from the field initialisers before configuring, so
        /// after CreateAd these are the values in use. The device identifier becomes the AdColony
        /// user id.
        /// </summary>
        void Config()
        {
            zoneIds = new string[] { "YOUR_ADCOLONY_INTERSTITIAL_ZONE_ID", "YOUR_ADCOLONY_REWARDED_ZONE_ID" };
            appId = "YOUR_ADCOLONY_APP_ID";
            AdColony.AppOptions appOptions = new AdColony.AppOptions();
            appOptions.UserId = DeviceUniqueIdentifier.Id;
            appOptions.AdOrientation = AdColony.AdOrientationType.AdColonyOrientationAll;
            AdColony.Ads.Configure(appId, appOptions, zoneIds);
        }

        void RegisterForAdsCallbacks()
        {


            AdColony.Ads.OnRequestInterstitial += delegate (AdColony.InterstitialAd ad)
            {
                Ads[ad.ZoneId] = ad;
                Debug.Log("Adcocnoly request complete: " + ad.ZoneId);
            };


            // On expiry a fresh request goes out for the same zone and the stale ad is dropped.
            // The replacement is stored later, when OnRequestInterstitial fires.
            AdColony.Ads.OnExpiring += delegate (AdColony.InterstitialAd ad)
            {
                AdColony.Ads.RequestInterstitialAd(ad.ZoneId);
                Ads[ad.ZoneId] = null;
                Debug.Log("Adcocnoly ad expiring: " + ad.ZoneId);
            };


            AdColony.Ads.OnRewardGranted += delegate (string zoneId, bool success, string name, int amount)
            {
                OnAdRewarded(this, EventArgs.Empty);
                Debug.Log("Adcocnoly rewarded");
            };


            // Cleared on open so that an ad already showing is neither reported as loaded nor
            // picked again by PlayAd.
            AdColony.Ads.OnOpened += delegate (AdColony.InterstitialAd ad)
            {
                Ads[ad.ZoneId] = null;
                OnAdStarted(this, EventArgs.Empty);
                Debug.Log("Adcocnoly openad: " + ad.ZoneId);
            };


            AdColony.Ads.OnClosed += delegate (AdColony.InterstitialAd ad)
            {
                Ads[ad.ZoneId] = null;
                // Refills every empty zone, including the one just closed, so the next PlayAd has
                // something to show.
                LoadAd();
                if (zoneIds[0] == ad.ZoneId)
                {
                    OnAdRewarded(this, EventArgs.Empty);
                }
                
                OnAdClosed(this, EventArgs.Empty);
                Debug.Log("Adcocnoly closead: " + ad.ZoneId);
            };

            AdColony.Ads.OnRequestInterstitialFailedWithZone += delegate (string zoneId)
            {
                Ads[zoneId] = null;
                Debug.Log("Adcocnoly request failed: " + zoneId);
            };



            // A null or empty zone list makes it configure again, so isInit stays false and
            // nothing is requested until a configuration returns zones.
            AdColony.Ads.OnConfigurationCompleted += (zones) =>
            {
                if (zones == null || zones.Count <= 0)
                {
                    Config();
                }
                else
                {
                    isInit = true;
                    LoadAd();
                    Debug.Log("Adcocnoly config complete!");
                }
            };
        }

        public void CreateInterstitialAd()
        {
            Debug.Log("Create Interstitial: " + zoneIds[0]);
            AdColony.Ads.RequestInterstitialAd(zoneIds[0]);
        }

        public void CreateRewardAd()
        {
            AdColony.AdOptions adOptions = new AdColony.AdOptions();
            adOptions.ShowPrePopup = false;
            adOptions.ShowPostPopup = false;
            AdColony.Ads.RequestInterstitialAd(zoneIds[1], adOptions);
            Debug.Log("Create Interstitial: " + zoneIds[1]);
        }

        public bool IsLoaded()
        {
            foreach (var item in Ads)
            {
                if (item.Value != null)
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsInit()
        {
            return isInit;
        }

        /// <summary>
        /// A non-empty adUnitId requests just that zone and returns. With the default empty string,
        /// both zones are checked and only the empty ones are requested, rewarded first, so a zone
        /// that already holds an ad is not requested again.
        /// </summary>
        public void LoadAd(string adUnitId = "")
        {
            if (adUnitId != "")
            {
                AdColony.Ads.RequestInterstitialAd(adUnitId);
                return;
            }
            if (!Ads.ContainsKey(zoneIds[1])|| Ads[zoneIds[1]] == null)
            {
                CreateRewardAd();
            }
            if (!Ads.ContainsKey(zoneIds[0]) || Ads[zoneIds[0]] == null)
            {
                CreateInterstitialAd();
            }
            
            
        }

        /// <summary>
        /// Shows the first non-null ad the dictionary enumerates and does nothing if none is ready.
        /// It does not choose between the interstitial and the rewarded zone.
        /// </summary>
        public void PlayAd()
        {
            foreach (var item in Ads)
            {
                if (item.Value != null)
                {
                    AdColony.Ads.ShowAd(item.Value);
                    return;
                }
            }
        }



        /// <summary>
        /// Each event starts with an empty delegate, so raising it with no subscribers does not
        /// throw.
        /// </summary>
        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdStarted = delegate { };
        public event EventHandler<EventArgs> OnAdSkipping = delegate { };
        public event EventHandler<EventArgs> OnAdLimited = delegate { };

       
    }
}
