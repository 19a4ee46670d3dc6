/*
 * Static helpers for random level-matched opponents, Facebook picture paths, immediate-mode GUI
 * drawing, avatar images cached as files, a connectivity probe and short money text. An opponent's
 * name index is also its avatar id (IdAvt), which RandomNguoiChoiMoi checks to avoid repeating a
 * seated player.
 */
using Config;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Util : ScriptableObject
{
    /// <summary>
    /// Computed once, when the class is first accessed.
    /// </summary>
    public static string pathCache = Path.Combine(Application.temporaryCachePath, "AvatarFB");
    /// <summary>
    /// begin is inclusive and end exclusive. The loop runs until the value differs from diff, so a
    /// range whose only value is diff, such as (3, 4, 3), never returns.
    /// </summary>
    public static int RandomKhac(int begin, int end, int diff)
    {
        int rand = 0;
        do
        {
            rand = UnityEngine.Random.Range(begin, end);
        } while (rand == diff);

        return rand;
    }

    /// <summary>
    /// Draws SoNguoiChoi distinct indices in [Level*9, Level*9+9), for example 18..26 at level 2. A
    /// collision redraws the index and repeats the pass until it finds none. More than nine players
    /// would never finish.
    /// </summary>
    public static List<ThongTinNguoiChoi> RandomNguoiChoi(ThongSoVanBai _thongSoVanBai)
    {
        int[] names = new int[_thongSoVanBai.SoNguoiChoi];
        List<ThongTinNguoiChoi> _playerInfos = new List<ThongTinNguoiChoi>();
        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i ++)
        {
            names[i] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9,  (_thongSoVanBai.Level + 1) * 9);
            bool same = true;
            do
            {
                same = true;
                for (int j = 0; j < i; j++)
                {
                    if (names[i] == names[j])
                    {
                        names[i] = UnityEngine.Random.Range(_thongSoVanBai.Level * 9, (_thongSoVanBai.Level + 1) * 9);
                        same = false;
                    }
                }
            } while (!same);
        }

        for (int i = 0; i < _thongSoVanBai.SoNguoiChoi; i ++)
        {
            // Indices past NameCount are redrawn from the last nine names.
            if (names[i] >= BigTwo.NgonNgu.NgonNguFactory.NameCount)
            {
                names[i] = UnityEngine.Random.Range(BigTwo.NgonNgu.NgonNguFactory.NameCount - 9, BigTwo.NgonNgu.NgonNguFactory.NameCount);
            }
            _playerInfos.Add(new ThongTinNguoiChoi(LevelManager.RandomMoneyAtLevel(_thongSoVanBai.Level), BigTwo.NgonNgu.NgonNguFactory.Instance.Name(names[i]), names[i]));
        }

        return _playerInfos;
    }

    /// <summary>
    /// Draws an index in the level range that matches no current player's IdAvt. It redraws and
    /// rechecks the whole list after each collision.
    /// </summary>
    public static ThongTinNguoiChoi RandomNguoiChoiMoi(int indexP, List<ThongTinNguoiChoi> _playerInfos, int level)
    {
        int first = UnityEngine.Random.Range(level * 9, (level + 1) * 9);
        bool same = true;
        do
        {
            same = true;
            for (int j = 0; j < _playerInfos.Count; j++)
            {
                if (first == _playerInfos[j].IdAvt)
                {
                    first = UnityEngine.Random.Range(level * 9, (level + 1) * 9);
                    same = false;
                }
            }
        } while (!same);

        // Indices past NameCount are redrawn from the last nine names.
        if (first >= BigTwo.NgonNgu.NgonNguFactory.NameCount)
        {
            first = UnityEngine.Random.Range(BigTwo.NgonNgu.NgonNguFactory.NameCount - 9, BigTwo.NgonNgu.NgonNguFactory.NameCount);
        }

        return new ThongTinNguoiChoi(LevelManager.RandomMoneyAtLevel(level), BigTwo.NgonNgu.NgonNguFactory.Instance.Name(first), first);
    }

    /// <summary>
    /// Builds a relative picture path, and each null argument is left out. For example, ("123",
    /// 128, 128) gives "/123/picture?g&amp;width=128&amp;height=128", and with no options the
    /// result is "/123/picture".
    /// </summary>
    public static string GetPictureURL(string facebookID, int? width = null, int? height = null, string type = null)
    {
        var url = string.Format("/{0}/picture", facebookID);
        var query = width != null ? ("&width=" + width.ToString()) : "";
        query += height != null ? ("&height=" + height.ToString()) : "";
        query += type != null ? ("&type=" + type) : "";
        if (query != "") url = string.Format("{0}?g{1}", url, query);
        return url;
    }

    /// <summary>
    /// Expects a non-empty list whose entries are Dictionary&lt;string, object&gt; with string "id"
    /// and "first_name" values. Other shapes throw on the casts.
    /// </summary>
    public static Dictionary<string, string> RandomFriend(List<object> friends)
    {
        Dictionary<string, object> entry = (Dictionary<string, object>)(friends[UnityEngine.Random.Range(0, friends.Count)]);
        return new Dictionary<string, string>
        {
            {   "id" ,(string)entry["id"] },
            {   "first_name" , (string)entry["first_name"]}
        };
    }

    /// <summary>
    /// Draws at pixel size times scale: a 64x32 texture at scale 2 fills a 128x64 rect. It uses
    /// GUI, so it only works inside OnGUI.
    /// </summary>
    public static void DrawActualSizeTexture(Vector2 pos, Texture texture, float scale = 1){
        GUI.DrawTexture(new Rect(pos.x , pos.y, texture.width * scale , texture.height * scale), texture);
    }

    /// <summary>
    /// The rect is the full screen size starting at pos, so the text is not clipped by a small
    /// rect.
    /// </summary>
    public static void DrawSimpleText(Vector2 pos, GUIStyle style, string text){
        GUI.Label(new Rect (pos.x,pos.y, Screen.width, Screen.height), text, style);
    }

    /// <summary>
    /// Returns null when the file is absent, and LoadAvatarSprite treats that as having no avatar.
    /// </summary>
    public static Texture2D LoadSpriteFromFile(string path, string fileName)
    {
        Texture2D tex2d = null;
        byte[] fileData;
        string pathFile = Path.Combine(path, fileName);

        if (File.Exists(pathFile))     
        {
            fileData = File.ReadAllBytes(pathFile);
            tex2d = new Texture2D(128, 128);            // Create new "empty" texture
            tex2d.LoadImage(fileData);           // Load the imagedata into the texture (size is set automatically)
        }
        return tex2d;
    }

    public static Sprite LoadAvatarSprite(string pathCache, string fileName)
    {
        Texture2D tex = LoadSpriteFromFile(pathCache, fileName);
        if (tex == null)
        {
            // Falls back to the bundled placeholder sprite.
            return Resources.Load<Sprite>("Sprites/Avatar/NoneAvatar");
        }

        // The sprite always takes the 128x128 region at the texture's lower-left corner, with the
        // pivot at that corner, whatever size the loaded image is.
        return Sprite.Create(tex, new Rect(0f, 0f, 128f, 128f), new Vector2(0, 0));
    }

    /// <summary>
    /// Creates the folder if needed. FileMode.Create overwrites an existing file with the PNG
    /// bytes.
    /// </summary>
    public static void SaveTextureToFile(string path, Texture2D texture, string fileName)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
        byte[] bytes = texture.EncodeToPNG();
        FileStream fl = File.Open(Path.Combine( path, fileName), FileMode.Create);
        BinaryWriter bw = new BinaryWriter(fl);
        bw.Write(bytes);
        fl.Close();
    }

    public static bool CheckExistFile(string pathFile)
    {
        // Check if file is exist.

        if (File.Exists(pathFile))
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    /// <summary>
    /// Deletes only files directly inside the folder; subfolders stay. A missing folder does
    /// nothing.
    /// </summary>
    public static void DeleteAllFileInFolder(string pathFolder)
    {
        if (!Directory.Exists(pathFolder))
        {
            return;
        }

        DirectoryInfo dir = new DirectoryInfo(pathFolder);

        foreach (FileInfo fi in dir.GetFiles())
        {
            fi.Delete();
        }
    }

    /// <summary>
    /// Same as DeleteAllFileInFolder, but only for files matching *.png.
    /// </summary>
    public static void DeleteAllPngInFolder(string pathFolder)
    {
        if (!Directory.Exists(pathFolder))
        {
            return;
        }

        DirectoryInfo dir = new DirectoryInfo(pathFolder);

        foreach (FileInfo fi in dir.GetFiles("*.png"))
        {
            fi.Delete();
        }

    }

    public static void RemoveFile(string pathFile)
    {
        if (!File.Exists(pathFile))
        {
            return;
        }

        File.Delete(pathFile);

    }

    /// <summary>
    /// A coroutine, so it must be run with StartCoroutine. It reports true only when the request
    /// finished without an error.
    /// </summary>
    public static IEnumerator checkInternetConnection(Action<bool> action)
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            action(false);
        }
        else
        {
            action(true);
        }
    }

    /// <summary>
    /// Truncates rather than rounds. 2,500,000,000 becomes "2" plus TyShort, and 350,000,000
    /// becomes "350" plus TrieuShort. Amounts under 100,000,000 are printed in full with group
    /// separators.
    /// </summary>
    public static string MoneyToString(float money)
    {
        if (((int)(money / 1000000000)) > 0)
        {
            return ((int)(money / 1000000000)).ToString("N0") + BigTwo.NgonNgu.NgonNguFactory.Instance.TyShort;
        }
        else if (((int)(money / 100000000)) > 0)
        {
            return ((int)(money) / 1000000).ToString("N0") + BigTwo.NgonNgu.NgonNguFactory.Instance.TrieuShort;
        }
        else
        {
            return money.ToString("N0");
        }
    }
}
