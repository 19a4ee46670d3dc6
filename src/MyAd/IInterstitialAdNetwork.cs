/*
 * Internal interface with one parameterless method, CreateInterstitialAd, which IAdNetwork
 * inherits.
 */
namespace MyAd {
    internal interface IInterstitialAdNetwork {
        void CreateInterstitialAd();
    }
}
