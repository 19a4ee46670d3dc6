/*
 * Keeps one banner and one interstitial alive across scenes. Awake initializes the ads SDK and
 * creates both; the banner is loaded but hidden until ShowBanner, and the interstitial is
 * recreated whenever its readiness is checked while it is unloaded. Both show calls do nothing
 * once the stored "soTienNapCard" value is above zero.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : Singleton<AdMobManager>
{
	BannerView bannerView;
	InterstitialAd interstitial;
	AdRequest requestInterstitial;

	void Awake () {
		DontDestroyOnLoad (this);
		MobileAds.Initialize ("YOUR_ADMOB_APP_ID");
		InitAdmob ();
	}

	void RequestBanner() // Tạo banner
	{
		string id = "YOUR_ADMOB_BANNER_UNIT_ID";
		bannerView = new BannerView(id, AdSize.SmartBanner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder()
			.TagForChildDirectedTreatment (false)
			.Build();
		bannerView.LoadAd (request);
		// Loaded hidden so a later ShowBanner can display it without a new request.
		bannerView.Hide ();
	}

	void RequestInterstitial() // Tạo interstitial
	{
		string id = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
		interstitial = new InterstitialAd (id);
		requestInterstitial = new AdRequest.Builder ()
			.Build ();
		interstitial.LoadAd (requestInterstitial);
	}

	public void LoadInterstitial(){
		// An interstitial is single-use, so a new one is made and loaded.
		RequestInterstitial ();
	}

	public void ShowBanner() {
		if (ZPlayerPrefs.GetLong ("soTienNapCard") > 0) {
			return;
		}

		// Creates the banner on demand if it does not exist yet.
		if (bannerView == null) {
			RequestBanner ();
		}
		bannerView.Show();
	}

	public void ShowInterstitial() {
		if (ZPlayerPrefs.GetLong ("soTienNapCard") > 0) {
			return;
		}

		if (IsLoadInterstitial ()) {
			interstitial.Show ();
		}
	}

	public void HideBanner(){
		if (bannerView == null) {
			RequestBanner ();
		}
		bannerView.Hide();
	}

	public bool IsLoadInterstitial () {
		// Starts loading a new interstitial when not loaded; the result reflects only the current state.
		if (interstitial != null && !interstitial.IsLoaded ()) {
			LoadInterstitial ();
		}

		return interstitial.IsLoaded();
	}

	public bool IsInit(){
		return interstitial != null && bannerView != null;
	}

	public void InitAdmob(){
		// Once both ads exist, repeated calls make no new requests.
		if (IsInit ()) {
			return;
		}

		RequestBanner ();
		RequestInterstitial ();
	}
}
