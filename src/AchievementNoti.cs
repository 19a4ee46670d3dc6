/*
 * Loads achievement icons keyed by their numeric sprite names, queues an auto-save after each
 * ZPlayerPrefs change, and shows an achievement popup built from a prefab under the overlay
 * canvas.
 */
using BigTwo; 
using BigTwo.NgonNgu;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AchievementNoti : Singleton<AchievementNoti>
{
    private void Awake()
    {
        _sprites = Resources.LoadAll<Sprite>("Sprites/ThanhTich");      
        foreach (var item in _sprites)
        {
            // Each sprite name must parse as an integer or int.Parse throws.
            name2Sprite[int.Parse(item.name)] = item;
        }
        ZPlayerPrefs.Change += (a, b) =>
        {
            // Each change queues its own delayed save.
            Invoke(nameof(SaveGame), Const.ThoiGianSaveGame);
        };

    }
    private void SaveGame()
    {
        GameManager.Instance.AutoSave();
    }
    private Sprite[] _sprites;

    Dictionary<int, Sprite> name2Sprite = new Dictionary<int, Sprite>();

    public void ShowNewAch(int id)
    {
        GameObject canvasOverLay = GameObject.Find("CanvasOverLay");
        GameObject prefab = Resources.Load<GameObject>("Prefab/AchievementElementNoti");

        GameObject noti = Instantiate(prefab, canvasOverLay.transform, true);
        noti.SetActive(false);
        noti.transform.localScale = new Vector3(1f, 1f, 1f);
        AchievementElement component = noti.GetComponent<AchievementElement>();
        var current = GameManager.Instance.GetCurrent(id);
        // Achievement ids start at 1, so id 1 reads element 0.
        int reach = GameIds.Achievements.ListRequire[id - 1];
        // Progress is capped at the requirement: current 12 with reach 10 shows 10.
        component.Set(
            NgonNguFactory.Instance.Achievement(id), 
            NgonNguFactory.Instance.AchievementDescription(id),
            current < reach ? (int)current : reach,
            reach, name2Sprite[GetSpriteIndex(id)], true);
        noti.SetActive(true);
    }
    private int GetSpriteIndex(int id)
    {
        // Ids 7 through 13 share icon 7; for example, id 9 maps to 7.
        if(id >= 7 && id < 14)
        {
            return 7;
        }
        return id;
    }
  
}
