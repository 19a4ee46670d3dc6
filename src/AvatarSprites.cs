/*
 * Lazily loads 81 avatar sprites from Resources into a static array indexed by group and number.
 * The array is built on the first GetSprites or GetSprite call, through the singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class AvatarSprites : Singleton<AvatarSprites>
{
	private static Sprite[] _avatarsSprites;

	public static Sprite[] GetSprites()
    {
        if (_avatarsSprites == null)
        {
			Instance.LoadSprite();
		}
        return _avatarsSprites;
    }

	public static Sprite GetSprite(int index)
    {
        if (_avatarsSprites == null)
        {
			Instance.LoadSprite();
		}
        return _avatarsSprites[index];
    }

    void LoadSprite()
    {
        // 81 slots: nine name groups of nine sprites each.
        _avatarsSprites = new Sprite[81];
		Dictionary<string, Sprite> spriteMap = new Dictionary<string, Sprite> ();
		foreach (var sprite in Resources.LoadAll<Sprite>("Sprites/Characters_FULL")) {
			// Sprites are keyed by name, and a repeated name keeps the last one loaded; a missing
			// expected name throws when the array is filled.
			spriteMap [sprite.name] = sprite;
		}

		for (int iter = 0; iter < _avatarsSprites.Length; ++iter)
		{
			string name = SpriteNameFromIndex(iter);
			_avatarsSprites[iter] = spriteMap[name];
		}
    }

    static string SpriteNameFromIndex( int i )
    {
		// Index 20 gives group 20 / 9 = 2 and number 20 % 9 = 2, so the name is "trungcap2".
		int flat = i % 9;
		int type = i / 9;
		string spriteName = "";
		switch (type) {
		case 0:
			spriteName = "tapchoi" + flat;
			break;
		case 1:
			spriteName = "socap" + flat;
			break;
		case 2:
			spriteName = "trungcap" + flat;
			break;
		case 3:
			spriteName = "laolang" + flat;
			break;
		case 4:
			spriteName = "chuyennghiep" + flat;
			break;
		case 5:
			spriteName = "caothu" + flat;
			break;
		case 6:
			spriteName = "sieucaothu" + flat;
			break;
		case 7:
			spriteName = "thanbai" + flat;
			break;
		case 8:
			spriteName = "vuabacbip" + flat;
			break;
		// LoadSprite never reaches this case, because its largest index, 80, yields group 8.
		default:
			spriteName = "vuabacbip" + flat;
			break;
		}
		return spriteName;
    }
}
