/*
 * Fills up to four player seats with avatar, name and formatted coin count, and hides the unused
 * seats.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerAvatars : MonoBehaviour
{
    private static string[] _namesText = Names.TiengViet;
    public GameObject[] PlayerObjs;
    public Image[] AvatarImages;
    public Text[] NameTexts;
    public Text[] XuTexts;

    private static Sprite[] _avatarsSprites;

    public void Awake()
    {
        // The sprites sit in a static field, so the array from the latest Awake is shared by every
        // instance.
        _avatarsSprites = AvatarSprites.GetSprites();
    }

    public void SetupPlayerAvatar(List<ThongTinNguoiChoi> players)
    {
        for (int i = 0; i < players.Count; i++)
        {
            // IdAvt indexes the sprite array directly, so an out-of-range avatar id throws. The
            // seat arrays need at least players.Count entries.
            AvatarImages[i].sprite = _avatarsSprites[players[i].IdAvt];
            NameTexts[i].text = players[i].Ten;
            XuTexts[i].text = Util.MoneyToString(players[i].SoXu);
        }

        // This loop starts at players.Count. With 2 players, seats 2 and 3 are hidden; with 4 or
        // more, none are.
        for (int i = players.Count; i < 4; i++)
        {
            PlayerObjs[i].SetActive(false);
        }
    }
}
