/*
 * Drives the menu scene through Host text commands (click, type, choose, slide, toggle, key) and
 * checks the printed output, stored ZPlayerPrefs and visible components. Player runs the
 * first-start flow once and restarts, so most tests begin at the regular menu as Bob with 1000
 * chips. Restart followed by Start models closing and reopening the program, which is how
 * behaviour across sessions is checked. Engine.Exceptions is asserted empty where a flow must run
 * without errors.
 */
using System;
using System.Linq;
using BigTwo.Example;
using BigTwo.NgonNgu;
using CodeStage.AntiCheat.ObscuredTypes;
using Config;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace BigTwo.Tests
{
    public class MenuTests
    {
        private static NgonNguFactory Say { get { return NgonNguFactory.Instance; } }

        private static string Run(Host host, params string[] lines)
        {
            // Each line's output is joined in order, so one assertion can look across several
            // steps.
            return string.Concat(lines.Select(host.Execute));
        }

        /// <summary>The first run in English as Bob, then a new start of the program.</summary>
        private static Host Player(Fresh game, int matches = 0)
        {
            // All three first-start steps and the first-chips popup must pass before the regular
            // menu appears.
            Run(game.Start(), "click English", "click LanguageNext", "type Name Bob", "click NameNext", "choose Avatar 3", "click AvatarStart", "click ButtonOk");
            // The match count is stored and saved before Restart so the next session reads it; the
            // rating and update prompts depend on it.
            ZPlayerPrefs.SetInt("matchesPlayed", matches);
            PlayerPrefs.Save();
            game.Restart();
            return game.Start();
        }

        [Fact]
        public void FirstRunAsksLanguageNameAndAvatarThenGivesTheFirstChips()
        {
            using (var game = new Fresh())
            {
                Host host = game.Start();
                Assert.Contains("[English]", host.Output());
                host.Execute("click English");
                Assert.Equal("english", ZPlayerPrefs.GetString("language"));
                Assert.Contains("Welcome!", host.Execute("click LanguageNext"));
                // NameNext with no name typed is refused with the NameNotBlank message.
                Assert.Contains(Say.NameNotBlank, host.Execute("click NameNext"));
                Run(host, "type Name Bob", "click NameNext");
                Assert.Equal("Bob", ZPlayerPrefs.GetString("playerName"));

                SelectAvatarManager avatars = Host.Visible<SelectAvatarManager>("PopupAvatar");
                Assert.Equal(81, avatars.contentElement.transform.childCount);
                Assert.Contains(Say.PleaseSelectAvatar, host.Execute("click AvatarStart"));
                host.Execute("choose Avatar 7");
                // The chosen avatar is marked by a lowered alpha on its image.
                Assert.True(avatars.contentElement.transform.GetChild(7).GetComponent<Image>().color.a < 1);
                // The popup prints its lines joined by ' / ', followed by the chips granted. Chips
                // stay 0 until ButtonOk is clicked.
                Assert.Contains(Say.FirstPlay.Replace("\n", " / ") + " 1000", host.Execute("click AvatarStart"));
                Assert.Equal(7, ZPlayerPrefs.GetInt("nameAvatar"));
                Assert.Equal(0, ZPlayerPrefs.GetLong("chipPlayer"));
                host.Execute("click ButtonOk");
                Assert.Equal((long)new Parameters().FirstSalary, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Empty(Engine.Exceptions);

                game.Restart();
                string shown = game.Start().Output();
                // On the second start the language step is skipped and Bob is greeted back,
                // keeping the 1000 chips.
                Assert.DoesNotContain("[English]", shown);
                Assert.Contains(Say.Chao + " Bob! " + Say.WelcomeBack, shown);
                Assert.Equal(1000, ZPlayerPrefs.GetLong("chipPlayer"));
            }
        }

        [Fact]
        public void TheMenuShowsItsLabelsInTheLanguageAndPlaysTheMusicOfTheHour()
        {
            using (var game = new Fresh())
            {
                string shown = Player(game).Output();
                Assert.Contains("TitleBar: Big 2 Club", shown);
                Assert.Contains("Version: version " + Application.version, shown);
                // The chip label groups thousands with a dot. Changing chipPlayer and reading the
                // label shows it follows the stored value without a restart.
                Assert.Contains("Chips: 1.000", shown);
                ZPlayerPrefs.SetLong("chipPlayer", 2500);
                Assert.Equal("2.500", Host.Visible<Text>("Chips").text);

                AudioSource music = Host.Visible<AudioSource>("Music");
                Assert.True(music.isPlaying && music.loop);
                // The clip depends on the hour: one track before noon, the other from noon on.
                Assert.Equal(DateTime.Now.Hour < 12 ? "catchy-comedy-jazz" : "grenadier-jazz", music.clip.name);
            }
        }

        [Fact]
        public void LilyChatsTeasesAndGuidesStepByStep()
        {
            using (var game = new Fresh())
            {
                Host host = game.Start();
                // No language is clicked here, so the default one is used, and Lily's first
                // greeting names Bob.
                Run(host, "click LanguageNext", "type Name Bob", "click NameNext", "choose Avatar 0", "click AvatarStart", "click ButtonOk");
                GuideMenuStart lily = UnityEngine.Object.FindObjectOfType<GuideMenuStart>();
                Assert.Equal(Say.XinChao + " Bob! " + Say.FirstMeeting, lily.objText.GetComponent<Text>().text);

                // Each guide step shows the next text in listTexts and switches on its touch
                // target: the first enables target 0's collider and hand pointer. CreateTable and
                // LilyBody then advance to steps 1 and 2.
                Assert.Contains(lily.listTexts[0], host.Execute("click Lily"));
                Assert.True(lily.listTouch[0].GetComponent<BoxCollider2D>().enabled && lily.listTouch[0].transform.Find("hand").gameObject.activeSelf);
                Assert.Contains(lily.listTexts[1], host.Execute("click CreateTable"));
                Assert.Contains(lily.listTexts[2], host.Execute("click LilyBody"));
                Assert.True(lily.listTouch[1].transform.Find("hand").gameObject.activeSelf);
                // The remaining steps advance by clicking Lily. At the end target 11 is active
                // while target 5 has been switched off again.
                for (int step = 3; step < lily.listTexts.Length; step++) Assert.Contains(lily.listTexts[step], host.Execute("click Lily"));
                Assert.True(lily.listTouch[11].GetComponent<BoxCollider2D>().enabled);
                Assert.False(lily.listTouch[5].GetComponent<BoxCollider2D>().enabled);

                game.Restart();
                host = game.Start();
                lily = UnityEngine.Object.FindObjectOfType<GuideMenuStart>();
                // Once the guide has run, a later session's first Lily click hides the chat and
                // the second shows one GuideChat line. LilyBody answers with one of the two
                // LilySexy lines.
                host.Execute("click Lily");
                Assert.False(lily.objChat.activeSelf);
                host.Execute("click Lily");
                Assert.Contains(lily.objText.GetComponent<Text>().text, Enumerable.Range(0, NgonNguFactory.GuideChatCount).Select(Say.GuideChat));
                host.Execute("click LilyBody");
                Assert.Contains(lily.objText.GetComponent<Text>().text, new[] { Say.LilySexy(0), Say.LilySexy(1) });
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ANewerServerVersionOffersTheStoreAndCancelWaitsThirtyMatches()
        {
            using (var game = new Fresh())
            {
                // The server version and feature text come from these variables, and finally
                // clears them so other tests see no update.
                Environment.SetEnvironmentVariable("GAMESPARKS_VERSION", "9.0");
                Environment.SetEnvironmentVariable("GAMESPARKS_NEW_FEATURES", "More tables");
                try
                {
                    Host host = Player(game);
                    Assert.Contains(Say.UpdateAvailable + " / More tables", host.Output());
                    // Accepting opens the store page for Application.identifier, and the offer
                    // still appears on the next start.
                    Assert.Contains("opens market://details?id=" + Application.identifier, host.Execute("click ButtonYes"));

                    game.Restart();
                    host = game.Start();
                    Assert.Contains(Say.UpdateAvailable, host.Output());
                    // Declining hides the offer across restarts while matchesPlayed is 30 or less;
                    // at 31 it shows again.
                    host.Execute("click ButtonNo");
                    game.Restart();
                    Assert.DoesNotContain(Say.UpdateAvailable, game.Start().Output());
                    ZPlayerPrefs.SetInt("matchesPlayed", 30);
                    game.Restart();
                    Assert.DoesNotContain(Say.UpdateAvailable, game.Start().Output());
                    ZPlayerPrefs.SetInt("matchesPlayed", 31);
                    game.Restart();
                    Assert.Contains(Say.UpdateAvailable, game.Start().Output());
                    Assert.Empty(Engine.Exceptions);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("GAMESPARKS_VERSION", null);
                    Environment.SetEnvironmentVariable("GAMESPARKS_NEW_FEATURES", null);
                }
            }
        }

        [Fact]
        public void SettingsSwitchSoundAndVoiceAndOpenTheReportLink()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game);
                Assert.Contains("SoundLabel: Sound", host.Execute("click Setting"));
                host.Execute("toggle Sound off");
                Assert.False(Switcher.Get("sound"));
                Assert.Equal(0, AudioListener.volume);
                host.Execute("toggle Sound on");
                Assert.Equal(1, AudioListener.volume);
                host.Execute("toggle Voice off");
                Assert.False(Switcher.Get("giong_noi"));
                Assert.Contains("opens " + Say.ReportLink, host.Execute("click Report"));
            }
        }

        [Theory]
        [InlineData("ButtonYes")]
        [InlineData("ButtonNo")]
        [InlineData("ButtonLater")]
        public void AfterEnoughMatchesLeavingAsksForARatingFirstAndEndsOnTheExitQuestion(string answer)
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, Const.SoVanBaiChoiDeReview);
                // Exactly SoVanBaiChoiDeReview matches is enough for Escape to ask for a rating
                // first.
                Assert.Contains(Say.RateUsRequire, host.Execute("key Escape"));
                string shown = host.Execute("click " + answer);
                // Only ButtonYes opens the store. ButtonNo first leads to a feedback question,
                // declined again, and every answer ends on the exit question.
                Assert.Equal(answer == "ButtonYes", shown.Contains("opens market://details?id=" + Application.identifier));
                if (answer == "ButtonNo")
                {
                    Assert.Contains(Say.FeedbackRequire, shown);
                    shown = host.Execute("click ButtonNo");
                }
                Assert.Contains(Say.ExitGame, shown);
                host.Execute("click ButtonNo");
                // After declining to exit, a second Escape asks for the rating again only when
                // Later was chosen; Yes and No go straight to the exit question.
                Assert.Contains(answer == "ButtonLater" ? Say.RateUsRequire : Say.ExitGame, host.Execute("key Escape"));
                if (answer == "ButtonLater") host.Execute("click ButtonLater");
                Assert.Contains("(the game quits)", host.Execute("click ButtonYes"));
            }
        }

        [Fact]
        public void BeforeEnoughMatchesLeavingAsksOnlyToExit()
        {
            using (var game = new Fresh())
            {
                // One match short of SoVanBaiChoiDeReview, Escape skips the rating.
                string shown = Player(game, Const.SoVanBaiChoiDeReview - 1).Execute("key Escape");
                Assert.Contains(Say.ExitGame, shown);
                Assert.DoesNotContain(Say.RateUsRequire, shown);
            }
        }

        [Fact]
        public void CreatingATableSavesTheStakeAndPlaysWhenTheChipsReachIt()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game);
                string shown = host.Execute("click CreateTable");
                Assert.Contains("Level: " + Say.Level(0), shown);
                // The selected mode is printed in brackets, and with 1000 chips the level is 0.
                Assert.Contains("KieuChoi: [" + Say.KieuChoiName(0) + "] | " + Say.KieuChoiName(1) + " | " + Say.KieuChoiName(2), shown);

                host.Execute("choose KieuChoi 2");
                Assert.Equal(2, ZPlayerPrefs.GetInt("kieuChoi"));
                ObscuredLong[] stakes = LevelManager.GetMoneyBet(1000, KieuChoi.NhatAnTat);
                // The slider moves from 2 down to 0, so the last stake saved is index 0, the
                // largest. Each position stores both its index and its stake.
                for (int i = 2; i >= 0; i--)
                {
                    Assert.Contains("Bet: " + stakes[i].ToString("N0", Const.CultureXu), host.Execute("slide MucCuoc " + i));
                    Assert.Equal(i, ZPlayerPrefs.GetInt("mucCuocValue"));
                    Assert.Equal((long)stakes[i], ZPlayerPrefs.GetLong("moneyBet"));
                }

                // 1000 chips do not cover stake 0, so Play is refused and ButtonOk opens the
                // add-chips popup.
                Assert.True(stakes[0] > 1000);
                Assert.Contains(Say.DontEnoughChip, host.Execute("click Play"));
                host.Execute("click ButtonOk");
                Assert.NotNull(GameObject.Find("PopupThemXu"));

                // Stake 2 equals the 1000 chips held exactly, which is enough to play.
                host.Execute("slide MucCuoc 2");
                Assert.Equal(1000, (long)stakes[2]);
                Assert.Empty(Engine.Exceptions);
                // The seed is set just before Play so the deal checked below repeats.
                UnityEngine.Random.InitState(14);
                string table = host.Execute("click Play");
                Assert.Equal("Play", SceneManager.GetActiveScene().name);
                Assert.Equal(Say.Bet + ": " + Util.MoneyToString(1000), UnityEngine.Object.FindObjectOfType<GetParameterTopRight>().bet.text);
                Assert.Contains("Type: " + Say.Type + ": " + Say.KieuChoiName(2), table);
                // First win all: each loser pays the bet, however many cards he holds (Noah 10).
                shown = host.Execute("toggle Auto on");
                Assert.Contains("Noah holds 4♦ 4♣ 4♥ 5♠ 6♠ 7♣ 9♣ 9♠ A♦ A♠", shown);
                foreach (string loser in new[] { "Noah", "Sophia", "Ava" })
                    Assert.Contains(loser + ": -1,000", shown);
            }
        }

        [Fact]
        public void MoreGamesNamesEachGameAndOpensItsStoreLink()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game);
                // Each of the five buttons prints an 'opens' line for its link.
                Assert.Contains("TienLenLabel: " + Say.TienLen, host.Execute("click MoreGames"));
                foreach (string button in new[] { "TienLen", "Phom", "MauBinh", "Klondike", "Developer" })
                    Assert.Contains("opens ", host.Execute("click " + button));
            }
        }
    }
}
