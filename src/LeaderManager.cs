/*
 * Shows two leaderboards, one per TypeLeader value, each in its own scroll list. Cached
 * PlayerPrefs data is shown first, then data from GameSparksManager. Awake subscribes to
 * ZPlayerPrefs.Change, builds 101 row objects per list and loads the cached ranks. It then has
 * GameSparksManager save the player and, afterwards, sync both boards, and every later
 * ZPlayerPrefs change repeats that save-then-sync. Fresh results pass through LoadNew, which
 * writes them to PlayerPrefs before updating rows. The player's row is tinted Const.MauDoXepHang,
 * and its position becomes a scroll value that MoveScroll2MyRank applies after 0.7 seconds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;


public class LeaderManager : MonoBehaviour
{
    public static LeaderManager Instance
    {
        get
        {
            return FindObjectOfType<LeaderManager>();
        }
    }

    #region vars
    public Text myRankRange;

    public Text TitleText;
    public Text MyRankText;
    public Text TopText;
    public Text OfflineText;
    private void SetText()
    {
        TitleText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.Leaderboard.ToUpper();
        MyRankText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.MyRank;
        TopText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.TopRank;
        OfflineText.text = BigTwo.NgonNgu.NgonNguFactory.Instance.MustHaveConnect;
    }
    /// <summary>
    /// Per list, the row currently tinted as the player's own. It is kept so its tint can be reset
    /// to white when the player's row changes.
    /// </summary>
    private GameObject[] myRankObj = new GameObject[2];
    
    /// <summary>
    /// Indexed by (int)TypeLeader. Each dictionary maps a 1-based rank to its row data.
    /// </summary>
    private Dictionary<int, LeaderBoard>[] leaders = new Dictionary<int, LeaderBoard>[2];
    public ScrollRect[] listRankScroll;

    /// <summary>
    /// Per list, the fraction of rows above the player's row, 0 meaning the top.
    /// </summary>
    private float[] _valueToMyRank = new float[2];

    public GameObject connectRequirement;

    /// <summary>
    /// Per list, the row object for rank r sits at index r - 1.
    /// </summary>
    private GameObject[][] rankObject = new GameObject[2][];

    public GameObject[] contentGrid;
    #endregion

    #region Unity Handle
    void Awake()
    {
        AddLeaderHanlder();
        LoadRankObjects();
        LoadFirst(TypeLeader.Top);
        LoadFirst(TypeLeader.MyRank);
        // The sync is passed as SavePlayer's callback, so it starts only after the save reports
        // back.
        Singleton<GameSparksManager>.Instance.SavePlayer(() => SyncAllLeader());
    }

    void OnEnable()
    {
        
        // Invoked by name with a 0.7 second delay, so the list opens at its previous position and
        // then jumps.
        Invoke("MoveScroll2MyRank", 0.7f);
        SetText();
    }
    #endregion

    #region Load Controllior
    void LoadRankObjects()
    {
        for (int i = 0; i < 2; i++)
        {
            rankObject[i] = new GameObject[101];
            // Rows 1–3 are existing children named Rank1 to Rank3, which must exist under each
            // contentGrid. Rows 4–101 are new instances of the Prefab/Rank resource.
            for (int j = 1; j <= 3; j++)
            {
                rankObject[i][j - 1] = contentGrid[i].transform.Find("Rank" + j).gameObject;
                rankObject[i][j - 1].SetActive(false);
            }

            for (int j = 4; j <= 101; j++)
            {
                GameObject obj = (GameObject)Resources.Load("Prefab/Rank");
                rankObject[i][j - 1] = Instantiate(obj);
                rankObject[i][j - 1].transform.SetParent(contentGrid[i].transform, false);
                rankObject[i][j - 1].SetActive(false);
            }
        }
    }

    void LoadFirst(TypeLeader typeLeader)
    {
        int PositionList = (int)typeLeader;
        leaders[PositionList] = new Dictionary<int, LeaderBoard>();
        string type = typeLeader.ToString();
        // This is the count written by SavePlayerPrefs. It is 0 when nothing was cached, which
        // leaves connectRequirement as it is and shows no rows.
        int count = PlayerPrefs.GetInt("leaders" + type + "Count");
        if (count > 0)
        {
            connectRequirement.SetActive(false);
            contentGrid[PositionList].SetActive(true);
        }
        if (typeLeader == TypeLeader.MyRank)
        {
            // The range defaults to 0 and 100. A failed TryParse sets its out value to 0, so tail
            // is reset to 100 explicitly.
            long head = 0, tail = 100;
            long.TryParse(PlayerPrefs.GetString("leadersMyRankHead"), out head);
            if (!long.TryParse(PlayerPrefs.GetString("leadersMyRankTail"), out tail)) tail = 100;
            myRankRange.text = "(" + head + "-" + tail + ")";
        }
        string myId = PlayerPrefs.GetString("myId");
        for (int i = 1; i <= count; i++)
        {
            leaders[PositionList][i] = new LeaderBoard();
            leaders[PositionList][i].MyObject = rankObject[PositionList][i - 1];
            leaders[PositionList][i].MyObject.SetActive(true);
            leaders[PositionList][i].type = typeLeader;
            leaders[PositionList][i].Rank = i;
            // A cached row has the form "avatar:chips:name:userId" and is stored under the type
            // name plus the rank, for example "Top3".
            string temp = PlayerPrefs.GetString(type + i);
            if (temp == "") break;
            
            string[] arr = temp.Split(':');
            if (arr != null && arr.Length >= 4)
            {
                leaders[PositionList][i].AvatarID = Convert.ToInt16(arr[0]);
                leaders[PositionList][i].ChipPlayer = (long)Convert.ToDouble(arr[1]);
                // The name is rebuilt from the middle fields, so a name containing colons
                // survives. For example, "5:1200:a:b:u1" gives name "a:b" and userId "u1".
                leaders[PositionList][i].DisplayName = string.Join(":", arr, 2, arr.Length - 3);
                leaders[PositionList][i].UserId = arr[arr.Length - 1];
            }
            leaders[PositionList][i].Avatar = AvatarSprites.GetSprite(leaders[PositionList][i].AvatarID);
            if (myId == leaders[PositionList][i].UserId)
            {
                if (myRankObj[PositionList] != null)
                    myRankObj[PositionList].GetComponent<Image>().color = Color.white;
                myRankObj[PositionList] = leaders[PositionList][i].MyObject;
                Image img = myRankObj[PositionList].GetComponent<Image>();
                if (img == null)
                    img = myRankObj[PositionList].AddComponent<Image>();
                img.color = Const.MauDoXepHang;
                // Example: the player at rank 26 of 101 cached rows gives 25/101, about 0.25,
                // which later becomes scroll position 0.75.
                _valueToMyRank[PositionList] = ((float)(i - 1)) / count;
            }
        }
    }

    void LoadNew(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader)
    {
        // Saving happens before the try block, so the cache is updated even if building rows
        // throws. Such exceptions are caught and discarded.
        SavePlayerPrefs(tempLeaders, typeLeader);
        try
        {
            int PositionList = (int)typeLeader;
            connectRequirement.SetActive(false);
            contentGrid[PositionList].SetActive(true);
            if (leaders[PositionList] == null)
                leaders[PositionList] = new Dictionary<int, LeaderBoard>();

            LoadRanks(tempLeaders, typeLeader);
        }
        catch (Exception) { }
    }

    void LoadRanks(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader)
    {
        int PositionList = (int)typeLeader;
        int oldCount = leaders[PositionList].Count;
        // Rows past the new count are hidden and removed first. Shrinking from 50 entries to 30
        // removes ranks 31–50.
        for (int rank = tempLeaders.Count + 1; rank <= oldCount; rank++)
        {
            if (leaders[PositionList].ContainsKey(rank))
            {
                leaders[PositionList][rank].MyObject.SetActive(false);
                leaders[PositionList].Remove(rank);
            }
        }

        foreach (var item in tempLeaders)
        {
            int rank = item.Key;
            LeaderBoard value = item.Value;
            if (!leaders[PositionList].ContainsKey(rank))
            {
                leaders[PositionList][rank] = new LeaderBoard();
                // The keys of tempLeaders index the 101 row slots directly, so they must run from
                // 1 to at most 101.
                leaders[PositionList][rank].MyObject = rankObject[PositionList][rank - 1];
                leaders[PositionList][rank].MyObject.SetActive(true);
                leaders[PositionList][rank].type = typeLeader;
            }

            leaders[PositionList][rank].Rank = rank;
            leaders[PositionList][rank].DisplayName = value.DisplayName;
            leaders[PositionList][rank].AvatarID = value.AvatarID;
            leaders[PositionList][rank].ChipPlayer = value.ChipPlayer;
            leaders[PositionList][rank].UserId = value.UserId;
            leaders[PositionList][rank].Avatar = AvatarSprites.GetSprite(leaders[PositionList][rank].AvatarID);
            string userId = PlayerPrefs.GetString("myId");

            // A match on either the live id from GameSparksManager or the cached "myId" marks this
            // row as the player's.
            if (GameSparksManager.GetMySparksId() == value.UserId || userId == value.UserId)
            {
                if (myRankObj[PositionList] != null)
                    myRankObj[PositionList].GetComponent<Image>().color = Color.white;
                myRankObj[PositionList] = leaders[PositionList][rank].MyObject;
                Image img = myRankObj[PositionList].GetComponent<Image>();
                if (img == null)
                    img = myRankObj[PositionList].AddComponent<Image>();
                img.color = Const.MauDoXepHang;
                _valueToMyRank[PositionList] = ((float)(rank - 1)) / tempLeaders.Count;
            }
        }
        for (int rank = tempLeaders.Count + 1; rank < 101; rank++)
            rankObject[PositionList][rank - 1].SetActive(false);
        Invoke("MoveScroll2MyRank", 0.7f);
    }

    void SavePlayerPrefs(SortedDictionary<int, LeaderBoard> tempLeaders, TypeLeader typeLeader)
    {
        // The two bounds start at opposite extremes so the first entry sets both. They come from
        // each entry's Rank, not from the dictionary key.
        long minRank = long.MaxValue;
        long maxRank = 0;
        string key = typeLeader.ToString();

        foreach(var item in tempLeaders)
        {
            if (item.Value.Rank > maxRank) maxRank = item.Value.Rank;
            if (item.Value.Rank < minRank) minRank = item.Value.Rank;
            int rank = item.Key;
            string temp = item.Value.AvatarID.ToString();
            temp += ":" + item.Value.ChipPlayer.ToString();
            temp += ":" + item.Value.DisplayName;
            temp += ":" + item.Value.UserId;
            PlayerPrefs.SetString(key + rank, temp);
        }

        if (typeLeader == TypeLeader.MyRank)
        {
            // The shown range starts one below the lowest rank. Ranks 41–60 display "(40-60)" and
            // are cached as head 40 and tail 60.
            myRankRange.text = "(" + (minRank - 1) + "-" + maxRank + ")";
            PlayerPrefs.SetString("leadersMyRankHead", (minRank - 1).ToString());
            PlayerPrefs.SetString("leadersMyRankTail", maxRank.ToString());
        }
        PlayerPrefs.SetInt("leaders" + key + "Count", tempLeaders.Count);
        PlayerPrefs.Save();
    }

    public void SyncAllLeader()
    {
        foreach (TypeLeader item in Enum.GetValues(typeof(TypeLeader)))
        {
            if (leaders[(int)item] == null)
                leaders[(int)item] = new Dictionary<int, LeaderBoard>();
            Debug.Log("Type: " + item + ":" + leaders[(int)item]);
            // Each result comes back with its own TypeLeader, so the two boards update
            // independently. The failure callback does nothing.
            Singleton<GameSparksManager>.Instance.SyncLeader(item, (obj, type) => LoadNew(obj, type), () => { });
        }
    }
    #endregion

    #region Hanlder Controllior
    private void PlayerInfoChanged(object sender, PrefsEventArgs e)
    {
        Singleton<GameSparksManager>.Instance.SavePlayer(() => SyncAllLeader());
    }

    public void MoveScroll2MyRank()
    {
        for (int i = 0; i < 2; i++)
        {
            // A normalized position of 1 is the top of a ScrollRect, so the stored fraction is
            // subtracted from 1.
            listRankScroll[i].verticalNormalizedPosition = 1.0f - _valueToMyRank[i];
        }
    }

    void AddLeaderHanlder()
    {
        ZPlayerPrefs.Change += PlayerInfoChanged;
    }

    public void RemoveLeaderHanlder()
    {
        ZPlayerPrefs.Change -= PlayerInfoChanged;
    }

    void OnDestroy()
    {
        // Unsubscribing here stops ZPlayerPrefs.Change from calling into a destroyed manager.
        RemoveLeaderHanlder();
    }
    #endregion
}
