using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps a coin label in sync with the stored "chipPlayer" value.
/// </summary>
public class UpdateLabelMakeMoney : MonoBehaviour {
	Config.Parameters _parameter = new Config.Parameters ();

	public Text moneyLabel;

	public GameObject napCard;

	public GuideMenuStart guide;

	void Awake(){
		// Any ZPlayerPrefs change refreshes the label, even changes to unrelated keys.
		ZPlayerPrefs.Change += (s, e) => {
			UpdateMoneyLabel ();
			return;
		};
	}

	void OnEnable () {
		moneyLabel.text = ZPlayerPrefs.GetLong ("chipPlayer").ToString ("N0", Const.CultureXu);
	}
		
	void UpdateMoneyLabel(){
		// The handler is never removed, so it can still fire after this object is destroyed; the
		// null check covers that case.
		if (moneyLabel != null) {
			moneyLabel.text = ZPlayerPrefs.GetLong ("chipPlayer").ToString ("N0", Const.CultureXu);
		}
	}
}
