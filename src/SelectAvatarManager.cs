/*
 * Drives the avatar picker. On enable it registers itself as the instance, sets localized labels
 * and fills the grid with one element per avatar sprite. SetAvatar records the tapped sprite's
 * name, dims that icon, restores the previous one and moves the border onto it. SaveAvatar stores
 * the sprite's index and hides the panel; on a first run it also shows the starting-coins notice,
 * whose callback pays the coins and clears the first-run flags.
 */
using BigTwo.NgonNgu;
using CodeStage.AntiCheat.ObscuredTypes;
using Config;
using UnityEngine;
using UnityEngine.UI;

public class SelectAvatarManager : MonoBehaviour {
    public Text Title;
    public Text Button;

    public GameObject contentElement;
    public GameObject avatarElement;
    public GameObject borderAvatarElement;

    GameObject lastAvatarElement;
    string nameAvatar = string.Empty;
    Parameters _parameter = new Parameters();

    private static SelectAvatarManager _instance;

    public static SelectAvatarManager Instance {
        get {
            // Falls back to a scene search when OnEnable has not set the field yet, and returns
            // null with an error log when no instance exists.
            if (_instance == null) {
                _instance = FindObjectOfType<SelectAvatarManager>();

                if (_instance == null) {
                    Debug.LogError("Try to get SelectAvatarManager Instance but it don't have!");
                    return null;
                }
            }

            return _instance;
        }
    }

    void OnEnable() {
        _instance = this;

        Title.text = NgonNguFactory.Instance.SelectAvatar;
        Button.text = NgonNguFactory.Instance.Start;

        // Set value for list avatar
        Sprite[] sprites = AvatarSprites.GetSprites();

        foreach (Sprite sprite in sprites) {
            GameObject _avatarElement = Instantiate(avatarElement, contentElement.transform, false);
            _avatarElement.GetComponent<Image>().sprite = sprite;
            _avatarElement.transform.localScale = Vector3.one;
            if (lastAvatarElement == null) {
                // Seeds the previous selection with the first element, so SetAvatar has an icon to
                // restore on the first tap.
                lastAvatarElement = _avatarElement;
            }
        }

        borderAvatarElement.SetActive(false);
    }

    public void SetAvatar(GameObject avatarElement) {
        nameAvatar = avatarElement.GetComponent<Image>().sprite.name;

        // Set alpha: the last icon is restored first, so an icon tapped again stays dimmed
        lastAvatarElement.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        avatarElement.GetComponent<Image>().color = new Color32(255, 255, 255, 150);

        // Set border
        borderAvatarElement.transform.localPosition = avatarElement.transform.localPosition;
        lastAvatarElement = avatarElement;
        borderAvatarElement.SetActive(true);
    }

    public void SaveAvatar() {
        if (!string.IsNullOrEmpty(nameAvatar)) {
            // Save avatar
            Sprite[] sprites = AvatarSprites.GetSprites();
            for (int i = 0; i < sprites.Length; i++) {
                if (sprites[i].name == nameAvatar) {
                    // Stores the position in the sprite array rather than the name; a name that
                    // matches no sprite stores nothing.
                    ZPlayerPrefs.SetInt("nameAvatar", i);
                    ZPlayerPrefs.Save();
                    break;
                }
            }

            gameObject.SetActive(false);
            if (Switcher.Get("first_run")) {
                NotiBoard.OpenNoti(NgonNguFactory.Instance.FirstPlay + " " + _parameter.FirstSalary + " " + NgonNguFactory.Instance.Currency, NgonNguFactory.Instance.Congratulation, () => {
                    // SetLong replaces any existing coin balance rather than adding to it, and
                    // first_run is cleared only when the notice is closed.
                    ZPlayerPrefs.SetLong("chipPlayer", _parameter.FirstSalary);
                    ZPlayerPrefs.SetInt("first_run", 1);
                    Switcher.Set("first_run", false);
                    Switcher.Save();
                    ZPlayerPrefs.Save();
                });
            }
        } else {
            NotiBoard.FadeText(NgonNguFactory.Instance.PleaseSelectAvatar);
        }
    }
}
