/*
 * Works out which medals the player holds and shows them as buttons in a content panel. Awake
 * readies the device-keyed preference store, collects medals from coin and play-time thresholds
 * plus any already flagged as awarded, then starts a coroutine. For each unseen medal the
 * coroutine shows a congratulation notice and waits for it to close before adding the icon. Only
 * after all icons are placed is the panel shown and click handlers attached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BigTwo;
using BigTwo.NgonNgu;
using CodeStage.AntiCheat.ObscuredTypes;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class HuanChuong : MonoBehaviour {
	List<MedalType> _listHuanChuong = new List<MedalType>();
	Dictionary<GameObject, MedalType> _listMedalObject = new Dictionary<GameObject, MedalType>();
	public GameObject MedalContent;
	bool initAction;
	/// <summary>
	/// PrefsInit runs first so the store is initialized with the device id before KiemTraHuanChuong
	/// reads coins and flags from it.
	/// </summary>
	void Awake(){
		//Lấy unicID của thiết bị
		DeviceUniqueIdentifier.PrefsInit();
		//Kiểm tra xem có bao nhiêu danh hiệu
		KiemTraHuanChuong();
		StartCoroutine(TraoHuanChuong());
	}

	IEnumerator TraoHuanChuong(){
		MedalContent.SetActive(false);
		for (int i = 0; i < _listHuanChuong.Count; i++) {
			var rank = _listHuanChuong[i];
			//Mở medal lên một ô mới
			//Kiem tra co phai moi khong
			var isNew = ZPlayerPrefs.GetInt(rank.ToString()) == 0;
			if(isNew){
				NotiBoard.OpenNoti(ZPlayerPrefs.GetString("playerName")+ " " + NgonNguFactory.Instance.ReceivedMedal + " \n<b>" + MedalTypeName(rank) + "</b>\n "+ NgonNguFactory.Instance.ReceivedMedalReason + " " + MedalTypeRequirement(rank), NgonNguFactory.Instance.Congratulation, () => {
					isNew = false;
					ZPlayerPrefs.SetInt(rank.ToString(),1);
					ZPlayerPrefs.Save();
				});	
			}

			// For a medal already seen, isNew is false and this passes at once; otherwise the loop
			// waits here until the callback flips the captured local.
			yield return new WaitUntil(() => (!isNew));


			GameObject medal = Instantiate(
				Resources.Load<GameObject>("Prefab/Medal")
			);
			medal.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Medals/"+MedalTypeSpriteName(rank));
			medal.transform.SetParent(MedalContent.transform, false);
			// Each new icon goes before the earlier ones, so the panel shows the medals in reverse
			// list order.
			medal.transform.SetAsFirstSibling();
			_listMedalObject.Add(medal, rank);
		}
		MedalContent.SetActive(true);
		SetClickMedals();
	}

	void KiemTraHuanChuong(){
		var xu = ZPlayerPrefs.GetLong("chipPlayer");
		// The thresholds add up: 5,000,000,000,000 coins passes the first two checks and adds both
		// lower medals.
		if(xu > 100000000000)
			_listHuanChuong.Add(MedalType.ConBacHangBet);
		if(xu > 1000000000000)
			_listHuanChuong.Add(MedalType.ConBacHangBa);
		if(xu > 10000000000000)
			_listHuanChuong.Add(MedalType.ConBacHangNhi);
		if(xu > 100000000000000)
			_listHuanChuong.Add(MedalType.ConBacHangNhat);

		var timeWatch = ZPlayerPrefs.GetFloat("timeWatchVideo");
		var timePlayer = ZPlayerPrefs.GetFloat("timePlayer");
		if(timePlayer > 86400 && timeWatch > 500){// 1 ngày và 500 video
			_listHuanChuong.Add(MedalType.BacDauBoiTinhHangNhi);
		}

		if(timePlayer > 432000 && timeWatch > 5000){// 5 ngày và 5000 video
			_listHuanChuong.Add(MedalType.BacDauBoiTinhHangNhat);
		}
			

		// Adds medals flagged as awarded earlier, even if their threshold no longer holds, and
		// skips those already listed so none appears twice.
		foreach(var e in Enum.GetValues(typeof(MedalType))){
			if(ZPlayerPrefs.GetInt(e.ToString()) == 1 && !_listHuanChuong.Contains((MedalType)e)){
				_listHuanChuong.Add((MedalType)e);
			}
		}
	}

	void SetClickMedals(){
		// initAction stops listeners from being added twice. Listeners attach only while the panel
		// is active, which TraoHuanChuong ensures just before calling this.
		if(!initAction && MedalContent.activeSelf){
			foreach(KeyValuePair<GameObject, MedalType> _each in _listMedalObject){
				_each.Key.GetComponent<Button>().onClick.AddListener(() => ShowThongTin(_each.Value));
			}
			initAction = true;
		}
	}

	void ShowThongTin(MedalType medal){
		NotiBoard.OpenNoti("<b>" + MedalTypeName(medal)  + "</b> " + MedalTypeInfo(medal) + "\n" + NgonNguFactory.Instance.Requirement + ": " + MedalTypeRequirement(medal) + " <b>\n(" + NgonNguFactory.Instance.Awarded + ")</b>", NgonNguFactory.Instance.Medal);
	}

	string MedalTypeSpriteName(MedalType m){
		switch (m) {
		case MedalType.ConBacHangBet:
			return "conbacbet";
		case MedalType.ConBacHangBa:
			return "conbac3";
		case MedalType.ConBacHangNhi:
			return "conbac2";
		case MedalType.ConBacHangNhat:
			return "conbac1";
		case MedalType.BacDauBoiTinhHangNhi:
			return "bacdauboitinh2";
		case MedalType.BacDauBoiTinhHangNhat:
			return "bacdauboitinh1";
		default:
			return "";
		}
	}
	string MedalTypeName(MedalType m){
		return NgonNguFactory.Instance.MedalName((int)m);
	}
	string MedalTypeInfo(MedalType m){
		return NgonNguFactory.Instance.MedalInfos((int)m);
	}
	string MedalTypeRequirement(MedalType m){
		return NgonNguFactory.Instance.MedalRequirement((int)m);
	}
}
