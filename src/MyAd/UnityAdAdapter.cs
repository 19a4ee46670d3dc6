/*
 * Drives Unity Ads through the shared ad interfaces as a MonoBehaviour, which it needs in order to
 * run its polling coroutine. CreateAd, and both Create methods that call it, add the
 * "rewardedVideo" and "video" placements, initialise the SDK and start a coroutine. That coroutine
 * polls readiness every half second for about ten seconds, then raises OnAdLoaded or
 * OnAdFailedToLoad. isInit turns true only when some placement is found ready. PlayAd shows the
 * first ready placement and reports the show result through the reward, skip and limited events.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Advertisements;
namespace MyAd
{
    class UnityAdAdapter : MonoBehaviour, IAdNetwork, IInterstitialAdNetwork, IRewardAdNetwork
    {
        enum GameId { BigTwoOffline, BigTwoofflinenew};
        static string gameId="YOUR_UNITY_ADS_GAME_ID";
        /// <summary>
        /// Total polling budget, in seconds, that LoadAdCoroutine counts down from.
        /// </summary>
        static float timeInit = 10;
        bool isInit;
        public UnityAdAdapter()
        {
            
        }

        public event EventHandler<EventArgs> OnAdClosed = delegate { };
        public event EventHandler<EventArgs> OnAdFailedToLoad = delegate { };
        public event EventHandler<EventArgs> OnAdLeavingApplication = delegate { };
        public event EventHandler<EventArgs> OnAdLoaded = delegate { };
        public event EventHandler<EventArgs> OnAdOpening = delegate { };
        public event EventHandler<EventArgs> OnAdRewarded = delegate { };
        public event EventHandler<EventArgs> OnAdStarted = delegate { };
        public event EventHandler<EventArgs> OnAdSkipping = delegate { };
        public event EventHandler<EventArgs> OnAdLimited = delegate { };


        /// <summary>
        /// Each CreateAd call appends both names again, so repeated calls leave duplicates. Lookups
        /// stop at the first ready entry, so list order sets preference, with rewarded first.
        /// </summary>
        List<string> placementIds = new List<string>();
        public void CreateAd()
        {
            placementIds.Add("rewardedVideo");
            placementIds.Add("video");
            LoadAd();
        }

        public void CreateInterstitialAd()
        {
            CreateAd();
        }

        public void CreateRewardAd()
        {
            CreateAd();
            
        }

        public bool IsLoaded()
        {
            bool isLoaded = false;
            foreach (var item in placementIds)
            {
                if(Advertisement.IsReady(item))
                {
                    isInit = true;
                    isLoaded = true;
                    break;
                }
            }
            

            return isLoaded;
        }

        public bool IsInit()
        {
            return isInit;
        }

        /// <summary>
        /// adUnitId is ignored, and each call re-initialises the SDK and starts another polling
        /// coroutine.
        /// </summary>
        public void LoadAd(string adUnitId = "")
        {
            Init();
            StartCoroutine(LoadAdCoroutine());
        }

        public void PlayAd()
        {
            ShowRewardedAd();
        }

        public void Init()
        {
            gameId = "YOUR_UNITY_ADS_GAME_ID";
            Advertisement.Initialize(gameId, false);
        }

        /// <summary>
        /// If no placement is ready, nothing is shown and the callback never runs, so no event is
        /// raised.
        /// </summary>
        public void ShowRewardedAd()
        {
            ShowOptions options = new ShowOptions {
                resultCallback = HandleShowResult
            };
            foreach (var item in placementIds)
            {
                if (Advertisement.IsReady(item))
                {
                    Advertisement.Show(item, options);
                    break;
                }
            }

        }

        IEnumerator LoadAdCoroutine()
        {
            float timeWatch = timeInit;
            float timeWait = 0.5f;
            while (!IsLoaded())
            {
                // Each pass subtracts the half-second wait plus the frame time. With a 0.02 s
                // frame, each pass removes 0.52, and 10 − 0.52 × 20 = −0.4, so failure fires on
                // the 20th check after 19 waits.
                timeWatch -= Time.deltaTime+timeWait;
                if (timeWatch < 0)
                {
                    OnAdFailedToLoad(this, System.EventArgs.Empty);
                    yield break;
                }
                yield return new WaitForSeconds(timeWait);
            }
            

            OnAdLoaded(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Only a Finished result raises OnAdRewarded. A Failed show is reported through
        /// OnAdLimited, not OnAdFailedToLoad, and any other result raises nothing.
        /// </summary>
        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    OnAdRewarded(this, System.EventArgs.Empty);
                    break;
                case ShowResult.Skipped:
                    OnAdSkipping(this, System.EventArgs.Empty);
                    break;
                case ShowResult.Failed:
                    OnAdLimited(this, System.EventArgs.Empty);
                    break;
            }
        }
    }
}
