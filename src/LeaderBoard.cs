/*
 * Holds one leaderboard row's data and pushes each change straight into that row's UI object.
 * Every property setter stores a value only when it differs from the current one, then calls
 * OnLeaderChange with the field's name as a string. OnLeaderChange passes to RefreshRow only while
 * MyObject is bound. RefreshRow finds named child objects and rewrites the matching text or
 * sprite. LeaderEventArgs carries the rank at the time of the change, that field name and the
 * leaderboard type.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Config;
using BigTwo.NgonNgu;

public class LeaderBoard
{
    private int avatarID;
    private long rank;
    private long chipPlayer;

    private string displayName;
    private string userId;
    private string fbId;

    private Sprite avatar;

    /// <summary>
    /// Values set while this is null are stored but not drawn. Setters skip unchanged values, so
    /// assigning the same value again after binding draws nothing.
    /// </summary>
    public GameObject MyObject;
    /// <summary>
    /// Copied into every LeaderEventArgs this row creates.
    /// </summary>
    public TypeLeader type = TypeLeader.Top;

    public int AvatarID
    {
        get
        {
            return avatarID;
        }
        set
        {
            // The equality guard means an unchanged value never triggers a redraw.
            if (avatarID != value)
            {
                avatarID = value;
                OnLeaderChange(new LeaderEventArgs(rank, "avatarID", type));
            }
        }
    }

    public long ChipPlayer
    {
        get
        {
            return chipPlayer;
        }
        set
        {
            if (chipPlayer != value)
            {
                chipPlayer = value;
                OnLeaderChange(new LeaderEventArgs(rank, "chipPlayer", type));
            }
        }
    }

    public string DisplayName
    {
        get
        {
            return displayName;
        }
        set
        {
            if (displayName != value)
            {
                displayName = value;
                OnLeaderChange(new LeaderEventArgs(rank, "displayName", type));
            }
        }
    }

    public string UserId
    {
        get
        {
            return userId;
        }
        set
        {
            if (userId != value)
            {
                userId = value;
                OnLeaderChange(new LeaderEventArgs(rank, "userId", type));
            }
        }
    }

    public Sprite Avatar
    {
        get
        {
            return avatar;
        }
        set
        {
            if (avatar != value)
            {
                avatar = value;
                OnLeaderChange(new LeaderEventArgs(rank, "avatar", type));
            }
        }
    }

    public long Rank
    {
        get
        {
            return rank;
        }
        set
        {
            if (rank != value)
            {
                rank = value;
                // The field is updated first, so the event carries the new rank.
                OnLeaderChange(new LeaderEventArgs(rank, "rank", type));
            }
        }
    }

    public event EventHandler<LeaderEventArgs> Change;

    public LeaderBoard()
    {
        // -1 marks chips and rank as unset. Setting either to -1 later raises nothing, because the
        // value is unchanged.
        chipPlayer = -1;
        rank = -1;
        displayName = "";
        userId = "";
        fbId = "";
        avatar = null;
        MyObject = null;
    }

    ///<summary>
    /// Virtual method to notify registered handlers
    /// of a change in the leader board
    ///</summary>
    protected virtual void OnLeaderChange(LeaderEventArgs e)
    {
        // With no UI row bound, changes only update the fields.
        if (MyObject == null)
            return;
        RefreshRow(this, e);
    }
    private void RefreshRow(object sender, LeaderEventArgs e) //Handling my change
    {
        // Narrowed to int for display. A rank above int.MaxValue would wrap.
        int currentRank = (int)e.Rank;
        string changeType = e.ChangeType;
        switch (changeType)
        {
            // A chip change also rewrites the name line, because that line ends with the level
            // name LevelManager derives from the chips. The chip text uses "N0", so 1234567 gets
            // the current culture's group separators.
            case "chipPlayer":
                Text textXu = MyObject.transform.Find("TextXu").GetComponent<Text>();
                textXu.text = ChipPlayer.ToString("N0");
                Text textTen1 = MyObject.transform.Find("TextTen").GetComponent<Text>();
                textTen1.text = DisplayName + " - " + LevelManager.MoneyToLevelName(ChipPlayer);
                break;
            case "displayName":
                Text textTen2 = MyObject.transform.Find("TextTen").GetComponent<Text>();
                textTen2.text = DisplayName + " - " + LevelManager.MoneyToLevelName(ChipPlayer);
                break;
            case "rank":
                // MyRank is optional and a missing child is skipped. TextXu, TextTen and Avatar
                // are dereferenced without a null check.
                Transform rank = MyObject.transform.Find("MyRank");
                if (rank != null)
                    rank.GetComponent<Text>().text = currentRank.ToString();
                break;
            case "avatar":
                Image avatar = MyObject.transform.Find("Avatar").GetComponent<Image>();
                avatar.sprite = Avatar;
                break;
            // These known keys have nothing to redraw.
            case "avatarID":
                break;
            case "userId":
                break;
            case "fbId":
                break;
            // Any other change name is only logged.
            default:
                Debug.Log("Hanlder change leader failed with type: " + changeType);
                break;
        }
    }
}

/// <summary>
/// Event data for a leaderboard row change. ChangeType holds the field name string that RefreshRow
/// switches on.
/// </summary>
public class LeaderEventArgs : EventArgs
{
    public LeaderEventArgs(long rank, string changeType, TypeLeader leaderType)
    {
        Rank = rank;
        ChangeType = changeType;
        LeaderType = leaderType;
    }
    ///<summary>
    /// Specify the type of change
    ///</summary>
    public String ChangeType { get; set; }

    ///<summary>
    /// Current rank of leader board
    ///</summary>
    public long Rank { get; set; }

    public TypeLeader LeaderType { get; set; }
}
