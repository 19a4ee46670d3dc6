/*
 * Internal contract that merges the interstitial and reward contracts and adds eight lifecycle
 * events along with create, load, readiness and play methods. IsLoaded and IsInit give the
 * readiness checks a caller can make before PlayAd.
 */
using System;

namespace MyAd {
    internal interface IAdNetwork : IInterstitialAdNetwork, IRewardAdNetwork {

        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<EventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdStarted;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;
        event EventHandler<EventArgs> OnAdSkipping;
        event EventHandler<EventArgs> OnAdLimited;

        void CreateAd();
        /// <summary>
        /// The empty-string default is filled in at each call site, so callers that omit adUnitId
        /// pass an empty string.
        /// </summary>
        void LoadAd(string adUnitId = "");
        bool IsLoaded();
        bool IsInit();
        void PlayAd();
    }
}
