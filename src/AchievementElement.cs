/*
 * Fills and refreshes one achievement tile from a current/max pair. The fraction current/max
 * drives the counter text, bar fill, icon alpha and Gradient offset, and the achieved flag
 * overrides the last two and swaps the locks for completion marks. Set also assigns title,
 * description and icon, while UpdateObject redoes only the progress part, so Set must run first
 * for the texts to be filled.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Achievement tile whose progress bar, icon alpha and gradient follow current/max; achieved
/// marks it as completed.
/// </summary>
public class AchievementElement : MonoBehaviour {

	public Text Ten;
	public Text Description;
	public Text ProcessValue;

	public Image Detail;
	public Image ProcessBar;
	public Image Icon;
	public Image Lock;
	public Image DongDau;
	public Image Complete;
	public Image ProcessLock;

	public void Set(string title, string description, int current, int max, Sprite icon, bool achieved){
		Ten.text = title;
		Description.text = description;
		ProcessValue.text = current + "/" + max;
		ProcessBar.fillAmount = (float)current / max;
		Icon.sprite = icon;
		// Alpha runs from 100/255 at no progress to 1 at full; for 3/6 it is (100 + 77.5) / 255,
		// about 0.70.
		Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, (100 + 155 * (float)current / max) / 255);
		// Offset goes from 1 at zero progress to -1 at full; for 3/6 it is 1 - 1 = 0.
		Icon.gameObject.GetComponent<UnityEngine.UI.Gradient> ().Offset = 1 - (float)current / max * 2;
		// The padlock shows only before any progress on an unachieved tile.
		Lock.gameObject.SetActive (current <= 0 && !achieved);
		ProcessLock.gameObject.SetActive (!achieved);
		DongDau.gameObject.SetActive (achieved);
		Complete.gameObject.SetActive (achieved);
		if (achieved) {
			// Fires the detail toggle's listeners as if it were switched on, then hides the detail
			// image.
			Detail.GetComponent<Toggle> ().onValueChanged.Invoke (true);
			Detail.gameObject.SetActive (false);
			Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, 1);
			Icon.gameObject.GetComponent<UnityEngine.UI.Gradient> ().Offset = -1;
		}
	}

	public void UpdateObject(int current, int max, bool achieved){
		ProcessValue.text = current + "/" + max;
		ProcessBar.fillAmount = (float)current / max;
		Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, (100 + 155 * (float)current / max) / 255);
		Icon.gameObject.GetComponent<UnityEngine.UI.Gradient> ().Offset = 1 - (float)current / max * 2;
		Lock.gameObject.SetActive (current <= 0 && !achieved);
		ProcessLock.gameObject.SetActive (!achieved);
		DongDau.gameObject.SetActive (achieved);
		Complete.gameObject.SetActive (achieved);
		if (achieved) {
			Detail.GetComponent<Toggle> ().onValueChanged.Invoke (true);
			Detail.gameObject.SetActive (false);
			Icon.color = new Color(Icon.color.r, Icon.color.g, Icon.color.b, 1);
			Icon.gameObject.GetComponent<UnityEngine.UI.Gradient> ().Offset = -1;
		}
	}

	public void PlayAnimation(string name){
		gameObject.GetComponent<Animation> ().Play (name);
		// Only animations whose name contains "Dis" remove the tile, five seconds after starting.
		if (name.Contains ("Dis")) {
			Destroy (gameObject, 5);
		}
	}
}
