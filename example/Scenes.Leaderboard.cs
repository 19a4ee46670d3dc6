/*
 * Builds the menu's leaderboard popup, which starts hidden, with two boards: the rows around the
 * player and the top rows. Each board is a ScrollRect holding a grid of three rows made from the
 * Rank prefab. The grids are stored in arrays indexed by the board type. The status line prints
 * every active row of every active grid through RankRow, prefixed with the grid's name.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.Example
{
    public static partial class Scenes
    {
        /// <summary>The menu's leaderboard, opened from its icon: the around-me and top boards side by side.</summary>
        static partial void MenuLeaderboard(Transform canvas)
        {
            LeaderManager leader = Obj("PopupLeaderboard", canvas, false).AddComponent<LeaderManager>();
            // LeaderboardIcon is the label Menu creates before it calls this method.
            canvas.Find("LeaderboardIcon").gameObject.AddComponent<Button>().onClick.AddListener(() => leader.gameObject.SetActive(true));
            Button("CloseLeaderboard", leader.transform, () => leader.gameObject.SetActive(false));
            leader.TitleText = Label("LeaderboardTitle", leader.transform);
            leader.connectRequirement = Obj("ConnectRequirement", leader.transform);
            leader.OfflineText = Label("Offline", leader.connectRequirement.transform);
            leader.MyRankText = Label("MyRankTitle", leader.transform);
            leader.myRankRange = Label("MyRankRange", leader.transform);
            leader.TopText = Label("TopTitle", leader.transform);
            // Both arrays have two slots indexed by (int)type, so MyRank and Top must convert to 0
            // and 1.
            leader.listRankScroll = new ScrollRect[2];
            leader.contentGrid = new GameObject[2];
            foreach (TypeLeader type in new[] { TypeLeader.MyRank, TypeLeader.Top })
            {
                ScrollRect scroll = Add<ScrollRect>("Scroll" + type, leader.transform);
                // The grid is named after its type, which becomes the prefix of its status lines,
                // and starts hidden.
                GameObject grid = Obj(type.ToString(), scroll.transform, false);
                for (int j = 1; j <= 3; j++)
                    Object.Instantiate(Resources.Load<GameObject>("Prefab/Rank"), grid.transform).name = "Rank" + j;
                leader.listRankScroll[(int)type] = scroll;
                leader.contentGrid[(int)type] = grid;
            }
            // Rows switched off are skipped, so a board with fewer results prints fewer lines.
            StatusLines.Add(() => leader.contentGrid.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.transform.Cast<Transform>().Where(row => row.gameObject.activeSelf).Select(row => g.name + " " + RankRow(row))));
        }

        private static string RankRow(Transform row)
        {
            // The rank, name and chips texts are read from the row's children of those names; a
            // missing child makes Find come back empty.
            string[] texts = new[] { "MyRank", "TextTen", "TextXu" }.Select(name => row.Find(name).GetComponent<Text>().text).ToArray();
            // The player's own row is the one whose colour equals Const.MauDoXepHang; it gets "
            // (you)".
            bool mine = row.GetComponent<Image>().color.Equals(Const.MauDoXepHang);
            // A row without an avatar sprite prints an empty avatar name.
            return "#" + texts[0] + " " + texts[1] + ", " + texts[2] + " chips, avatar " + row.Find("Avatar").GetComponent<Image>().sprite?.name + (mine ? " (you)" : "");
        }
    }
}
