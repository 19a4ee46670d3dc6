/*
 * Hands this avatar's own object to the shared avatar manager on selection.
 */
using UnityEngine;

public class SelectAvatarElement : MonoBehaviour {
	public void SelectAvatar(){
		SelectAvatarManager.Instance.SetAvatar (gameObject);
	}
}
