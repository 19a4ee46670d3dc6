/*
 * Table creation popup: fills localized labels, restores the saved play type and bet position, and
 * keeps the chosen bet in ZPlayerPrefs. Changing the type or bet recomputes the bet list from the
 * player's chips. The play button loads the game only if the chips cover the bet; otherwise it
 * offers the add-coins popup.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using NgonNgu = BigTwo.NgonNgu;

public class PopupTaoBan : MonoBehaviour
{
    public Text PopupTitle;
    public Text CapDoTitle;
    public Text CapDoText;
    public Text MucCuocTitle;
    public Text MucCuocText;
    public Text KieuChoiTitle;
    public Text PlayText;
    public Slider SliderMucCuoc;
    public Dropdown KieuChoiDropDown;
    public GameObject PopupThemXu;

    private void OnEnable()
    {
        PopupTitle.text = NgonNgu.NgonNguFactory.Instance.CreateTable;
        CapDoTitle.text = NgonNgu.NgonNguFactory.Instance.LevelLabel;
        CapDoText.text = Config.LevelManager.MoneyToLevelName(ZPlayerPrefs.GetLong("chipPlayer"));
        KieuChoiTitle.text = NgonNgu.NgonNguFactory.Instance.Type;
        PlayText.text = NgonNgu.NgonNguFactory.Instance.Play;
        //Setup dropdown text
        KieuChoiDropDown.ClearOptions();
        // Three play types, listed in the order of the indices saved under kieuChoi.
        KieuChoiDropDown.AddOptions(new System.Collections.Generic.List<string>() { NgonNgu.NgonNguFactory.Instance.KieuChoiName(0), NgonNgu.NgonNguFactory.Instance.KieuChoiName(1), NgonNgu.NgonNguFactory.Instance.KieuChoiName(2) });
        KieuChoiDropDown.value = ZPlayerPrefs.GetInt("kieuChoi");
        MucCuocTitle.text = NgonNgu.NgonNguFactory.Instance.Bet;
        SliderMucCuoc.value = ZPlayerPrefs.GetInt("mucCuocValue");
        // Runs last so the bet text and the saved moneyBet match the restored type and slider.
        UpdateKieuChoi(ZPlayerPrefs.GetInt("kieuChoi"));
    }

    public void UpdateMucCuoc()
    {
        // The slider value is used as an index into the bet list, so its range must stay within
        // that list's length.
        int i = (int)SliderMucCuoc.value;
        ObscuredLong[] MucCuocArray = Config.LevelManager.GetMoneyBet(ZPlayerPrefs.GetLong("chipPlayer"), (BigTwo.KieuChoi)ZPlayerPrefs.GetInt("kieuChoi"));
        // "N0" gives grouped digits with no decimals, using the separators of Const.CultureXu.
        MucCuocText.text = MucCuocArray[i].ToString("N0", Const.CultureXu);
        ZPlayerPrefs.SetLong("moneyBet", MucCuocArray[i]);
        ZPlayerPrefs.SetInt("mucCuocValue", i);
        ZPlayerPrefs.Save();
    }

    public void UpdateKieuChoi(int kc)
    {
        // Saved before UpdateMucCuoc, because that method reads the type back from ZPlayerPrefs.
        ZPlayerPrefs.SetInt("kieuChoi", kc);
        ZPlayerPrefs.Save();
        UpdateMucCuoc();
    }

    public void LoadPlayScene()
    {
        // Equal chips and bet are enough: 500 chips with a 500 bet gives 0, so the game loads.
        if (ZPlayerPrefs.GetLong("chipPlayer") - ZPlayerPrefs.GetLong("moneyBet") >= 0)
        {
            GameObject.Find("Canvas").SetActive(false);
            PlayerPrefs.SetString("capDoVanBai", Config.LevelManager.MoneyToLevelName(ZPlayerPrefs.GetLong("chipPlayer")));
            PlayerPrefs.SetString("kieuChoi", "");
            Singleton<ScreenFaderSingleton>.Instance.FadeAndLoadNextLevel();
        }
        else
        {
            // Uses the short overload, so the board has an "Ok" button and the localized
            // notification title.
            NotiBoard.OpenNoti(NgonNgu.NgonNguFactory.Instance.DontEnoughChip, () =>
            {
                PopupThemXu.SetActive(true);
            });
        }
    }
}
