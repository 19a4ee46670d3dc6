using UnityEngine;
using UnityEngine.UI;

public class VersionGet : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs a Text component on this GameObject; otherwise GetComponent returns null and this
		// line throws.
		this.GetComponent<Text>().text = "version " + Application.version;
	}
}
