/*
 * Runs at startup and branches between a first launch and a returning one. On a first run it
 * resets the player level, shows the language popup and records the app version. Otherwise it
 * welcomes the player back, compares the running version with the stored one to offer an update,
 * and then tries to grant a holiday coin bonus. Both paths end by checking the ad video manager
 * and setting NguoiChoiDauTien to -1.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Config;
using UnityEngine;
using UnityEngine.UI;
using BigTwo;
using BigTwo.NgonNgu;

public class FirstRun : MonoBehaviour {
	public GameObject PopupLanguage;
	public GameObject effectTet;

	Parameters _parameter = new Parameters();
    void Start () {
		//Reset Nạp card
		Switcher.Set("nap_card", false);
		// The result is discarded; the call only evaluates GameManager.Instance before later code
		// reads from it.
		GameManager.Instance.ToString();
		if(Switcher.Get("first_run")){
			//Bien cho choi dau tien
			ZPlayerPrefs.SetInt("levelPlayer",0);
			ZPlayerPrefs.Save();

            PopupLanguage.SetActive(true);
			PlayerPrefs.SetString("nowVersion",Application.version);
			PlayerPrefs.Save();
		} else {
			//Đưa ra thông báo quay trở lại
			GuideGame.Instance.WelcomeBack();
			//Kiểm tra cập nhật phiên bản
			try {
				System.Version nowVersion = new System.Version(Application.version);
				System.Version lastVersion = new System.Version(PlayerPrefs.GetString("nowVersion"));
				string newFeatures = PlayerPrefs.GetString("newFeatures");

				// The prompt appears when the running version is lower than the stored one:
				// running 1.2 with 1.3 stored gives CompareTo -1. If the inner condition below
				// fails, no bonus check runs on this launch.
				if (nowVersion.CompareTo(lastVersion) == -1) { //Bản Hot Update mới hơn
					// After a cancel, the prompt stays hidden until games played exceed the count
					// at cancel time plus 30; cancelling at 12 games brings it back at 43.
					if(!Switcher.Get("cancelUpdate") || GameManager.Instance.SoVanDaChoi > PlayerPrefs.GetInt("soVanUpdate")){
						NotiBoard.OpenNotiChoosen(NgonNguFactory.Instance.UpdateAvailable+"\n"+newFeatures, "Ok", NgonNguFactory.Instance.Cancel, NgonNguFactory.Instance.Later,NgonNguFactory.Instance.Notification, 
						() => {
							Application.OpenURL ("market://details?id="+Application.identifier);
							NhanThuongTet();
						}, 
							() => {
							Switcher.Set("cancelUpdate", true);
							PlayerPrefs.SetInt("soVanUpdate",GameManager.Instance.SoVanDaChoi + 30);
							PlayerPrefs.Save();
							NhanThuongTet();
						}, () => {
							NhanThuongTet();
						});
					}
				} else { 
					NhanThuongTet();
				}
			} catch (Exception e) {
				NhanThuongTet();
				Debug.Log ("Error format version: " + e.ToString ());
			}
		}
		Singleton<AdVideoManager>.Instance.IsReady();

		ZPlayerPrefs.SetInt("NguoiChoiDauTien", -1);
		ZPlayerPrefs.Save();
    }

	void NhanThuongTet(){
		if (ZPlayerPrefs.GetString("language") != "vietnamese")
			return;
		// The bonus is offered only to the Vietnamese language setting and only before the fixed
		// cutoff; the cutoff is read month-first whatever the device culture.
		if(DateTime.Compare(DateTime.Parse("03/30/2018 00:00:00 AM", System.Globalization.CultureInfo.InvariantCulture), DateTime.Now) == 1){
			// Coins are added locally only inside the first callback passed to ThuongTet; null is
			// passed for the second.
			Singleton<GameSparksManager>.Instance.ThuongTet(
				() =>{
					NotiBoard.OpenNoti("Hãy truy cập game hằng ngày để nhận lì xì tết Mậu Tuất 2018 nhé.\n"
						+ "Hôm nay bạn nhận được lì xì: " + _parameter.ThuongTetSalary + " Xu", "Chúc mừng năm mới", () => {
							
						});
					ZPlayerPrefs.SetLong("chipPlayer", ZPlayerPrefs.GetLong("chipPlayer") + _parameter.ThuongTetSalary);
                    ZPlayerPrefs.Save();
					Instantiate(effectTet);
				}, null);
			
		}
	}
}
