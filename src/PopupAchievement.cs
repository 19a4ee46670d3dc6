/*
 * Builds one progress row per achievement once, then refreshes progress and order each time the
 * popup is enabled. Rows are kept by achievement id. Achieved rows move to the top in turn, and
 * rows with zero progress go to the bottom. While creating rows, it also unlocks, without
 * notification, any achievement whose progress already meets its target.
 */
using System.Collections.Generic;
using BigTwo;
using BigTwo.NgonNgu;
using UnityEngine;

public class PopupAchievement : MonoBehaviour
{
    public GameObject ContentScroll;

    private Dictionary<int, AchievementElement> _listAchievementElement = new Dictionary<int, AchievementElement>();

    public void Awake()
    {
        CreateObject();
    }

    private void OnEnable()
    {
        UpdateObject();
    }

    private void CreateObject()
    {
        GameObject prefab = Resources.Load<GameObject>("Prefab/AchievementElement");
        // Sprite names must parse as integers, or int.Parse throws. A later sprite with the same
        // number replaces an earlier one.
        Sprite[] sprites = Resources.LoadAll<Sprite>("Sprites/ThanhTich");
        Dictionary<int, Sprite> spritesDict = new Dictionary<int, Sprite>();
        foreach (var item in sprites)
        {
            spritesDict[int.Parse(item.name)] = item;
        }

        int idx = 0;
        foreach (var id in GameIds.Achievements.ListSorting)
        {
            var go = Instantiate(prefab, ContentScroll.transform, false);
            var ae = go.GetComponent<AchievementElement>();
            _listAchievementElement.Add(id, ae);

            double current = GameManager.Instance.GetCurrent(id);
            // Ids are 1-based: ListRequire holds the target for id n at index n-1.
            int target = GameIds.Achievements.ListRequire[id - 1];
            bool hasAchieved = GameManager.Instance.HadAch(id);
            if (current >= target && !hasAchieved)
            {
                GameManager.Instance.UnlockAchievementWithoutNoti(id);
                hasAchieved = GameManager.Instance.HadAch(id);
            }
            // Shown progress is clamped: current 12.7 with target 10 shows 10, and 3.9 shows 3.
            // This throws if no sprite matches GetSpriteIndex(id).
            ae.Set(NgonNguFactory.Instance.Achievement(id), NgonNguFactory.Instance.AchievementDescription(id), current < target ? (int)current : target, target, spritesDict[GetSpriteIndex(id)], hasAchieved);

            //Hidden achievement
            if (current == 0)
            {
                go.transform.SetAsLastSibling();
            }

            if (hasAchieved)
            {
                // idx counts achieved rows, so they fill positions 0, 1, 2 in loop order above the
                // rest. An achieved row with zero progress is sent last and then pulled back up.
                go.transform.SetSiblingIndex(idx++);
            }

            go.SetActive(true);
        }
    }

    private void UpdateObject()
    {
        int idx = 0;
        foreach (var item in _listAchievementElement)
        {
            double current = GameManager.Instance.GetCurrent(item.Key);
            int target = GameIds.Achievements.ListRequire[item.Key - 1];
            bool hadAchieved = GameManager.Instance.HadAch(item.Key);

            // Unlike creation, this only reads HadAch and does not unlock anything.
            item.Value.UpdateObject(current < target ? (int)current : target, target, hadAchieved);

            //Hidden achievement
            if (current == 0)
            {
                item.Value.transform.SetAsLastSibling();
            }

            if (hadAchieved)
            {
                item.Value.transform.SetSiblingIndex(idx++);
            }
        }
    }

    private int GetSpriteIndex(int id)
    {
        // Ids 7 to 13 share sprite 7; every other id uses the sprite with its own number.
        if (id >= 7 && id < 14) return 7;
        return id;
    }
}
