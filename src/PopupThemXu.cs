/*
 * Shows the coin-earning popup. On enable it refreshes the balance, payout amounts and localized
 * labels, resets to the main panel and shows the ad banner, which is hidden again on disable.
 * SetText is public so the reward flow can refresh the balance in an open popup.
 */
using UnityEngine;
using UnityEngine.UI;


public class PopupThemXu : MonoBehaviour {
	Config.Parameters _parameter = new Config.Parameters ();

	public Text TitleText;
	public Text XuPlayer;
	public Text ChiaBaiXu;
	public Text XemVideoXu;
	public Text GiftXu;
	public Text DealerLabelText;
	public Text WatchVideoLabelText;
	public Text PurchaseLabelText;

	public GameObject ButtonNapCard;
	public GameObject NapCardBody;
	public GameObject MainBody;
	public GameObject Top;
	public GameObject ChiaBai;

	public void OnEnable(){
		SetText ();

		// Each opening starts from the main panel, with the card-purchase parts and the dealing
		// panel hidden.
		ButtonNapCard.SetActive (false);
		NapCardBody.SetActive (false);
		ChiaBai.SetActive (false);
		MainBody.SetActive (true);
		Top.SetActive (true);

		ShowAdmobBanner ();
	}

	public void SetText(){
		ChiaBaiXu.text = "+" + _parameter.DealerSalary.ToString("N0", Const.CultureXu);
		XemVideoXu.text = "+" + _parameter.VideoSalary.ToString("N0", Const.CultureXu);
		// The balance is read from the same "chipPlayer" value that the rewards add to.
		XuPlayer.text = ZPlayerPrefs.GetLong("chipPlayer").ToString("N0", Const.CultureXu);
		DealerLabelText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.Dealer;
		WatchVideoLabelText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.WatchVideo;
		PurchaseLabelText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.Purchase;
		TitleText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.MakeMoney.ToUpper();
	}

	#region Admob
	public void OnDisable(){
		DisableAdmobBanner ();
	}

	public void ShowAdmobBanner(){
		// Skips the banner when no ads manager instance exists; AdMobManager also skips it while
		// "soTienNapCard" is above zero.
		if (AdMobManager.Instance != null)
		{
			AdMobManager.Instance.ShowBanner();
		}
	}
	#endregion
	public void DisableAdmobBanner(){
		if (AdMobManager.Instance != null)
		{
			AdMobManager.Instance.HideBanner();
		}
	}
}
