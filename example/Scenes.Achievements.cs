/*
 * Builds the menu's achievement popup and medal row, and adds two status lines that describe them.
 * The popup starts hidden; the achievement icon created earlier by Menu opens it and
 * CloseAchievement hides it. While it is open, each row under ContentScroll is printed through
 * Row. The medal line lists the sprite names of the images under Medals.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// The menu's achievement list, opened from its icon, and the medal row. AchievementNoti needs
        /// no object here: it is the persistent singleton GameManager creates at the first new achievement.
        /// </summary>
        static partial void MenuAchievements(Transform canvas)
        {
            // The popup starts hidden, so its rows reach the host only after the icon is tapped.
            PopupAchievement popup = Obj("PopupAchievement", canvas, false).AddComponent<PopupAchievement>();
            popup.ContentScroll = Obj("Content", popup.transform);
            // AchievementIcon is the label Menu creates before it calls this method; Find would
            // come back empty without it.
            canvas.Find("AchievementIcon").gameObject.AddComponent<Button>().onClick.AddListener(() => popup.gameObject.SetActive(true));
            Button("CloseAchievement", popup.transform, () => popup.gameObject.SetActive(false));
            // Rows are numbered from 1 in child order, and only while the popup is visible.
            StatusLines.Add(() => popup.gameObject.activeInHierarchy
                ? popup.ContentScroll.transform.Cast<Transform>().Select((t, i) => Row(i + 1, t.GetComponent<AchievementElement>()))
                : new string[0]);

            HuanChuong medals = Obj("HuanChuong", canvas).AddComponent<HuanChuong>();
            medals.MedalContent = Obj("Medals", canvas);
            // The medal line appears only when the row is visible and holds at least one medal.
            StatusLines.Add(() => medals.MedalContent.activeInHierarchy && medals.MedalContent.transform.childCount > 0
                ? new[] { "Medals: " + string.Join(", ", medals.MedalContent.transform.Cast<Transform>().Select(t => t.GetComponent<Image>().sprite.name)) }
                : new string[0]);
        }

        /// <summary>
        /// Example: n = 2 gives "2. " followed by the row's Ten text, its description in brackets
        /// and its progress text, with " done" appended only when the Complete object is itself
        /// active.
        /// </summary>
        private static string Row(int n, AchievementElement row)
        {
            return n + ". " + row.Ten.text + " (" + row.Description.text + ") " + row.ProcessValue.text + (row.Complete.gameObject.activeSelf ? " done" : "");
        }
    }
}
