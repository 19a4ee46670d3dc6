/*
 * Fills three labels each time the object is enabled: the current bet, the level name derived from
 * the player's coin count, and the play type name, so the values refresh on every activation.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Config;
using UnityEngine.UI;
using BigTwo.NgonNgu;

public class GetParameterTopRight : MonoBehaviour {
	public Text bet;
	public Text level;
	public Text type;

	void OnEnable(){
		bet.text = NgonNguFactory.Instance.Bet + ": " + Util.MoneyToString(ZPlayerPrefs.GetLong("moneyBet"));
		level.text = NgonNguFactory.Instance.LevelLabel + ": "+Config.LevelManager.MoneyToLevelName(ZPlayerPrefs.GetLong("chipPlayer"));
		
		type.text = NgonNguFactory.Instance.Type + ": "+ NgonNguFactory.Instance.KieuChoiName(ZPlayerPrefs.GetInt("kieuChoi"));

	}
}
