/*
 * Internal contract pairing CreateRewardAd with an OnAdRewarded event; IAdNetwork inherits both.
 */
using System;

namespace MyAd {
    internal interface IRewardAdNetwork {
        event EventHandler<EventArgs> OnAdRewarded;
        void CreateRewardAd();
    }
}
