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

	System.EventHandler<PrefsEventArgs> _onChange;

	void Awake(){
		// Any ZPlayerPrefs change refreshes the label, even changes to unrelated keys.
		ZPlayerPrefs.Change += _onChange = (s, e) => {
			UpdateMoneyLabel ();
		};
	}

	void OnDestroy(){
		ZPlayerPrefs.Change -= _onChange;
	}

	void OnEnable () {
		moneyLabel.text = ZPlayerPrefs.GetLong ("chipPlayer").ToString ("N0", Const.CultureXu);
	}
		
	void UpdateMoneyLabel(){
		// The handler is removed when this object is destroyed; the null check covers a missing
		// label.
		if (moneyLabel != null) {
			moneyLabel.text = ZPlayerPrefs.GetLong ("chipPlayer").ToString ("N0", Const.CultureXu);
		}
	}
}
