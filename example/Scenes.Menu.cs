/*
 * Builds scene 1: the canvases, music, the hidden popups and their opening buttons, Lily's guide,
 * and the three first-run popups chained language, name, avatar. It registers the slide and choose
 * commands and the play-mode status line for the create-table popup. Lily's tour list is built
 * from canvas paths, so the objects it names must exist by then. The leaderboard, achievement and
 * chips builders run last, because each looks up objects created here.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace BigTwo.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Their bodies are in the leaderboard, achievements and chips parts of this class.
        /// </summary>
        static partial void MenuLeaderboard(Transform canvas);
        static partial void MenuAchievements(Transform canvas);
        static partial void MenuChips(Transform canvas);

        /// <summary>Scene 1, "MenuStart": the menu, its popups and Lily the guide.</summary>
        private static void Menu()
        {
            Transform canvas = Canvases();
            Obj("Music").AddComponent<AudioSource>();
            Obj("ExitGame").AddComponent<ExitGame>();
            // Created hidden here so that MakeMoney, the create-table popup and MenuChips can all
            // reach the same object.
            GameObject themXu = Obj("PopupThemXu", canvas, false);

            GuideMenuStart lily = Obj("Guide", canvas).AddComponent<GuideMenuStart>();
            // Tapping Lily advances her guide.
            lily.objGuide = Button("Lily", lily.transform, lily.NextState).gameObject;
            Button("LilyBody", lily.objGuide.transform, lily.SexyAction);
            lily.objChat = Obj("LilyChat", lily.transform);
            lily.objChat.AddComponent<Animator>();
            lily.objText = Label("LilySays", lily.objChat.transform).gameObject;

            MenuStart menu = Obj("MenuStart", canvas).AddComponent<MenuStart>();
            menu.TitleBarText = Label("TitleBar", canvas);
            menu.MakeMoneyIconText = Label("MakeMoneyIcon", Button("MakeMoney", canvas, () => themXu.SetActive(true)).transform);
            menu.LeaderboardIconText = Label("LeaderboardIcon", canvas);
            menu.AchievementText = Label("AchievementIcon", canvas);
            Text chips = Label("Chips", canvas);
            // The label is handed to its own updater.
            chips.gameObject.AddComponent<UpdateLabelMakeMoney>().moneyLabel = chips;
            Label("Version", canvas).gameObject.AddComponent<VersionGet>();

            // The first run: language, then name, then avatar.
            FirstRun firstRun = Obj("FirstRun", canvas).AddComponent<FirstRun>();
            firstRun.PopupLanguage = Obj("PopupLanguage", canvas, false);
            InputLanguage language = firstRun.PopupLanguage.AddComponent<InputLanguage>();
            language.English = Button("English", language.transform, () => language.Select("english"));
            language.VietNam = Button("VietNam", language.transform, () => language.Select("vietnamese"));

            InputName name = Obj("PopupName", canvas, false).AddComponent<InputName>();
            // The language popup is also reached from Settings, and Next still leads on to the
            // name popup from there.
            Button("LanguageNext", language.transform, () => { language.gameObject.SetActive(false); name.gameObject.SetActive(true); });
            name.WelcomeText = Label("Welcome", name.transform);
            name.inputName = Add<InputField>("Name", name.transform);
            name.InputFieldText = Label("NamePlaceholder", name.inputName.transform);
            name.NoteText = Label("NameNote", name.transform);
            name.ButtonText = Label("NameNextLabel", Button("NameNext", name.transform, name.SavePlayerName).transform);

            SelectAvatarManager avatars = Obj("PopupAvatar", canvas, false).AddComponent<SelectAvatarManager>();
            // Tells the name popup which popup to open next.
            name.ChonAvatar = avatars.gameObject;
            avatars.Title = Label("AvatarTitle", avatars.transform);
            avatars.contentElement = Obj("Avatars", avatars.transform);
            avatars.avatarElement = Resources.Load<GameObject>("Prefab/AvatarElement");
            // The check mark is an existing object handed to the avatar manager.
            avatars.borderAvatarElement = Label("Border", avatars.transform, "✔").gameObject;
            Button start = Button("AvatarStart", avatars.transform, avatars.SaveAvatar);
            // Listeners run in the order they were added, so the avatar is saved before Lily's
            // tour starts.
            start.onClick.AddListener(lily.StartGuide);
            avatars.Button = Label("AvatarStartLabel", start.transform);

            // Settings.
            SettingPopup setting = Obj("PopupSetting", canvas, false).AddComponent<SettingPopup>();
            menu.SettingIconText = Label("SettingIcon", Button("Setting", canvas, () => setting.gameObject.SetActive(true)).transform);
            setting.TitleText = Label("SettingTitle", setting.transform);
            Transform sound = Obj("AmThanh", setting.transform).transform;
            setting.SoundText = Label("SoundLabel", sound);
            AudioToggle soundToggle = Add<AudioToggle>("Sound", sound);
            // Host's toggle command sets isOn, which reaches ToggleAudio through this listener.
            soundToggle.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(soundToggle.ToggleAudio);
            Transform voice = Obj("GiongNoi", setting.transform).transform;
            setting.VoiceText = Label("VoiceLabel", voice);
            AudioToggle voiceToggle = Add<AudioToggle>("Voice", voice);
            // The voice toggle has its own handler, ToggleVoice.
            voiceToggle.gameObject.AddComponent<Toggle>().onValueChanged.AddListener(voiceToggle.ToggleVoice);
            // Settings closes before the language popup opens, so only one of them is showing.
            setting.LanguageText = Label("LanguageLabel", Button("Language", setting.transform, () => { setting.gameObject.SetActive(false); language.gameObject.SetActive(true); }).transform);
            setting.ReportText = Label("ReportLabel", Button("Report", setting.transform, setting.OpenReport).transform);
            Button("CloseSetting", setting.transform, () => setting.gameObject.SetActive(false));

            // Create a table.
            PopupTaoBan table = Obj("PopupTaoBan", canvas, false).AddComponent<PopupTaoBan>();
            // Opening the table also tells Lily, which the tour's table steps rely on.
            Button("CreateTable", canvas, () => { table.gameObject.SetActive(true); lily.OnOffPlayPopup(); });
            table.PopupThemXu = themXu;
            table.PopupTitle = Label("TableTitle", table.transform);
            table.CapDoTitle = Label("LevelTitle", table.transform);
            table.CapDoText = Label("Level", table.transform);
            table.MucCuocTitle = Label("BetTitle", table.transform);
            table.SliderMucCuoc = Add<Slider>("MucCuoc", table.transform);
            table.MucCuocText = Label("Bet", table.SliderMucCuoc.transform);
            table.KieuChoiTitle = Label("TypeTitle", table.transform);
            table.KieuChoiDropDown = Add<Dropdown>("KieuChoi", table.transform);
            table.PlayText = Label("PlayLabel", Button("Play", table.transform, table.LoadPlayScene).transform);
            Button("CloseTable", table.transform, () => table.gameObject.SetActive(false));
            // Expects text like "MucCuoc 3": Substring(8) drops "MucCuoc " and leaves "3". The
            // slider has no listener here, so UpdateMucCuoc is called by hand; the command does
            // nothing while the table popup is closed.
            Commands["slide"] = arg => { if (arg.StartsWith("MucCuoc ") && table.gameObject.activeInHierarchy) { table.SliderMucCuoc.value = float.Parse(arg.Substring(8)); table.UpdateMucCuoc(); } };
            // Example: with options A and B and value 1, the line reads "KieuChoi: A | [B]".
            StatusLines.Add(() => table.gameObject.activeInHierarchy
                ? new[] { "KieuChoi: " + string.Join(" | ", table.KieuChoiDropDown.options.Select((o, i) => i == table.KieuChoiDropDown.value ? "[" + o + "]" : o)) }
                : new string[0]);

            // Tapping the n-th avatar, and choosing in the play-mode dropdown.
            Commands["choose"] = arg =>
            {
                // Expects text like "Avatar 2" or "KieuChoi 1"; the number must parse.
                string[] words = arg.Split(' ');
                int n = int.Parse(words[1]);
                if (words[0] == "Avatar" && avatars.gameObject.activeInHierarchy)
                    avatars.contentElement.transform.GetChild(n).GetComponent<SelectAvatarElement>().SelectAvatar();
                if (words[0] == "KieuChoi" && table.gameObject.activeInHierarchy)
                {
                    table.KieuChoiDropDown.value = n;
                    // Setting value alone does not apply the mode here, so UpdateKieuChoi is
                    // called with the same index.
                    table.UpdateKieuChoi(n);
                }
            };

            // More games.
            MyAdsApp ads = Obj("PopupMoreGames", canvas, false).AddComponent<MyAdsApp>();
            Button("MoreGames", canvas, () => ads.gameObject.SetActive(true));
            // Each button passes OpenApp its own key.
            ads.TienLenText = Label("TienLenLabel", Button("TienLen", ads.transform, () => ads.OpenApp("BigTwo")).transform);
            ads.PhomText = Label("PhomLabel", Button("Phom", ads.transform, () => ads.OpenApp("phom")).transform);
            ads.MauBinhText = Label("MauBinhLabel", Button("MauBinh", ads.transform, () => ads.OpenApp("binh")).transform);
            ads.KlondikeText = Label("KlondikeLabel", Button("Klondike", ads.transform, () => ads.OpenApp("klondike")).transform);
            Button("Developer", ads.transform, ads.OpenDeveloperStore);
            Button("CloseMoreGames", ads.transform, () => ads.gameObject.SetActive(false));

            // Lily's tour: each step names one of these places; each has a touch area and a hand.
            lily.listTouch = new[] { "CreateTable", "PopupTaoBan/MucCuoc", "PopupTaoBan/KieuChoi", "PopupTaoBan/Play", "PopupTaoBan/CloseTable", "MakeMoney", "LeaderboardIcon", "AchievementIcon", "Setting", "Chips", "MoreGames", "Guide/Lily" }
                .Select(path => canvas.Find(path).gameObject).ToArray();
            foreach (GameObject touch in lily.listTouch)
            {
                // Each tour target gets a touch area and a hidden pointing hand labelled with its
                // name.
                touch.AddComponent<BoxCollider2D>();
                Label("hand", touch.transform, "☝ " + touch.name).gameObject.SetActive(false);
            }
            lily.listTexts = new[]
            {
                "Tap Create table to open a table.",
                "Here you set up your table. Tap me to go on.",
                "Slide to choose your stake.",
                "Pick the way to play.",
                "Close this and let's look around.",
                "Earn more chips here.",
                "See who is the richest.",
                "Your achievements and medals.",
                "Sound, voice, language, name and avatar.",
                "Your chips.",
                "More of our games.",
                "Tap me any time to chat. Have fun!"
            };

            // These look up objects built above (the icons and PopupThemXu), so they must come
            // after them.
            MenuLeaderboard(canvas);
            MenuAchievements(canvas);
            MenuChips(canvas);
        }
    }
}
