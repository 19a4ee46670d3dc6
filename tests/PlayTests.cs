/*
 * Plays matches at the table scene through Host commands and checks the printed hands, plays, chat
 * lines and chip changes. Table stores chips, a 500 stake, the mode, Tim's name and avatar, then
 * seeds Unity's random generator and starts the Play scene directly; each test's seed fixes the
 * deal its assertions rely on. Hand and Faces convert between the printed 'hand:' line and card
 * numbers, and Chips builds an expected payment line. Field reads private fields up the type chain
 * so a test can inspect the table's computer players.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BigTwo.Example;
using BigTwo.NgonNgu;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BigTwo.Tests
{
    // The table (scene 2) as the create-table popup leaves it; a seed makes the deal repeatable.
    // Cards read rank then suit (♦ ♣ ♥ ♠, low to high); Tim is seat 0, the opponents seats 1 to 3.
    public class PlayTests
    {
        /// <summary>
        /// The index in this array is the rank, so a card is rank * 4 + suit, with 3 at rank 0 and
        /// 2 at rank 12.
        /// </summary>
        private static readonly string[] Ranks = "3 4 5 6 7 8 9 10 J Q K A 2".Split(' ');

        private static NgonNguFactory Say { get { return NgonNguFactory.Instance; } }

        private static Host Table(Fresh game, int seed, KieuChoi mode = KieuChoi.DemLa, long chips = 20000)
        {
            ZPlayerPrefs.SetLong("chipPlayer", chips);
            ZPlayerPrefs.SetLong("moneyBet", 500);
            ZPlayerPrefs.SetInt("kieuChoi", (int)mode);
            ZPlayerPrefs.SetString("playerName", "Tim");
            ZPlayerPrefs.SetInt("nameAvatar", 3);
            ZPlayerPrefs.SetInt("NguoiChoiDauTien", -1);
            // The seed is set last, right before Start, so no other random draw comes between it
            // and the deal.
            UnityEngine.Random.InitState(seed);
            return game.Start("Play");
        }

        private static string Run(Host host, params string[] lines)
        {
            return string.Concat(lines.Select(host.Execute));
        }

        /// <summary>With the table paused, the auto player takes Tim's turn; then play goes on to his next.</summary>
        private static string AutoTurn(Host host)
        {
            return Run(host, "click Pause", "toggle Auto on", "toggle Auto off", "click Pause");
        }

        private static string Chips(string seat, long change)
        {
            // N0 groups thousands in the current culture, and a plus sign is added only for gains.
            // For example 8447 becomes 'Tim: +8,447' where the separator is a comma, and zero gets
            // no sign.
            return seat + ": " + (change > 0 ? "+" : "") + change.ToString("N0");
        }

        private static List<int> Hand(string shown)
        {
            // The last hand line is taken because the output may show the hand several times, and
            // '^' marks a raised card. For example Q♦ is rank 9, suit 0, giving 36, and 10♥ gives
            // 7 * 4 + 2 = 30.
            string line = shown.Split('\n').Last(l => l.StartsWith("hand: "));
            return line.Substring(6).Replace("^", "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
                .Select(f => Array.IndexOf(Ranks, f.Substring(0, f.Length - 1)) * 4 + "♦♣♥♠".IndexOf(f[f.Length - 1])).ToList();
        }

        private static object Field(object o, string name)
        {
            // GetField on a derived type does not return private fields declared in its base
            // classes, so the loop walks BaseType until one declares the name.
            for (Type t = o.GetType(); ; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(o);
            }
        }

        private static string Faces(IEnumerable<int> cards)
        {
            // This is the inverse of Hand, so card 36 prints as Q♦.
            return "hand: " + string.Join(" ", cards.Select(c => Ranks[c / 4] + "♦♣♥♠"[c % 4]));
        }

        [Fact]
        public void AMatchIsDealtPlayedOutAndPaidAsTinhXuCountsAndTheChipsAreSaved()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 14);
                string shown = host.Output();
                // Thirteen sorted cards that include card 0, the 3♦, mean Tim opens, and nothing
                // is played before Auto is on.
                Assert.Equal(13, Hand(shown).Count);
                Assert.Equal(Hand(shown).OrderBy(c => c).ToList(), Hand(shown));
                Assert.Contains(0, Hand(shown));
                Assert.DoesNotContain(" plays ", shown);

                shown = host.Execute("toggle Auto on");
                // Counting cards: a loser pays a bet a card, two with ten or more, at most his chips
                // (Toàn: 10 cards, 20 bets, but only 4,947 chips); the first takes it all.
                Assert.Contains("#1 Tim plays 3♦", shown);
                Assert.Contains("Tim: FlareWin " + Say.Nhat.ToUpper(), shown);
                Assert.Contains("Toàn: FlareLose " + Say.VeBet.ToUpper(), shown);
                // Tim's 8447 is 4947 + 2000 + 1500: Huyền pays for 4 cards and Ngọc for 3 at 500
                // each.
                foreach (string paid in new[] { Chips("Toàn", -4947), Chips("Huyền", -2000), Chips("Ngọc", -1500), Chips("Tim", 8447) })
                    Assert.Contains(paid, shown);
                // 20000 + 8447 = 28447 crosses the level 1 threshold of 26750, hence the LevelUp
                // message.
                Assert.Equal(28447, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.True(ZPlayerPrefs.GetFloat("timePlayer") > 0);
                // The saved record lists the changes in seat order, Tim first.
                Assert.Contains("\"moneyChange\":[8447,-4947,-2000,-1500]", PlayerPrefs.GetString("savedMatchs"));
                Assert.Contains(Say.LevelUp, shown);
                Assert.Contains("an ad is shown", shown);
                Assert.Contains("[PlayAgain]", shown);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TappedCardsRiseAndHitRefusesWhatTheRulesForbid()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 73);
                // 'card n' counts from 1 in the shown hand, and each tap toggles that card. 3♠
                // alone is refused for leaving out the lowest card, then 3♦ with 4♠ is refused as
                // no valid kind. Lowering 4♠ and raising 3♠ leaves the pair, since refused hits
                // keep the raised cards.
                Assert.Contains(Say.FadeText_ChonQuanBai, host.Execute("click Hit"));
                Assert.Contains(Say.SmallestCard, Run(host, "card 2", "click Hit"));
                Assert.Contains(Say.InvalidCard, Run(host, "card 2", "card 1", "card 3", "click Hit"));
                Assert.Contains("hand: ^3♦ ^3♠ 4♠", Run(host, "card 3", "card 2"));
                string shown = host.Execute("click Hit");
                Assert.Contains("#1 Tim plays 3♦ 3♠", shown);
                Assert.Contains("Nguyên plays 9♦ 9♥", shown);

                // Card 5 alone cannot beat the pair on the table, and the second tap lowers it
                // again.
                Assert.Contains(Say.BiggerCard, Run(host, "card 5", "click Hit", "card 5"));
                // The queen of diamonds alone cannot answer a pair: QuetBai raises her partner too.
                Assert.Contains("^Q♦ ^Q♠", host.Execute("card 7"));
                Assert.Contains("Tim plays Q♦ Q♠", host.Execute("click Hit"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TheFullHouseTimHitsIsRankedByItsThree()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 25079);
                Assert.Contains("Khánh plays 4♣ 4♠ 6♣ 6♥ 6♠", host.Output());
                // Fives over twos do not beat sixes over fours; twos over fives do.
                Assert.Contains("hand: ^5♦ ^5♣ ^5♥ 6♦ 7♠ 10♥ Q♣ Q♥ K♥ A♦ ^2♦ 2♣ ^2♥", Run(host, "card 1", "card 12", "card 3"));
                Assert.Contains(Say.BiggerCard, host.Execute("click Hit"));
                // Toggling cards 3 and 12 changes the raised set to three twos over a pair of
                // fives, which beats the sixes.
                Assert.Contains("Tim plays 5♦ 5♣ 2♦ 2♣ 2♥", Run(host, "card 3", "card 12", "click Hit"));
            }
        }

        [Fact]
        public void PassingIsRefusedWhileLeadingAndOtherwiseShownInTheChat()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 14);
                Assert.DoesNotContain("[Pass]", host.Output());
                // Called directly while Tim leads, the pass is refused, and the message shows once
                // the table advances with 'wait 0'.
                UnityEngine.Object.FindObjectOfType<RealPlay>().NguoiChoiChoQua();
                Assert.Contains(Say.KhongDuocChoQua, host.Execute("wait 0"));

                // After Tim plays, the table goes round, and on his next turn he no longer leads,
                // so Pass is offered.
                Assert.Contains("[Pass]", Run(host, "card 1", "card 2", "click Hit"));
                Assert.Contains("Tim: " + Say.BoLuot, host.Execute("click Pass"));
            }
        }

        [Fact]
        public void SortAutoPauseFastForwardAndEnd()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 14, KieuChoi.TruyenThong);
                List<int> hand = Hand(host.Output());
                // Sort switches to the GameRules.XepBai order, and a second click restores the
                // dealt order.
                Assert.Contains(Faces(GameRules.XepBai(hand)), host.Execute("click Sort"));
                Assert.Contains(Faces(hand), host.Execute("click Sort"));

                // Paused, the auto player plays Tim's turn and the table holds when it ends.
                string shown = Run(host, "click Pause", "toggle Auto on");
                Assert.Contains("#1 Tim plays 3♦", shown);
                Assert.DoesNotContain("#2", shown);
                shown = Run(host, "toggle Auto off", "click Pause");
                Assert.Contains("#2 ", shown);
                Assert.Contains("turn: Tim", shown);

                // Turn by turn until Tim has finished first or second: the rest may be hurried.
                for (int turn = 0; !shown.Contains("[FastForward]"); turn++)
                {
                    // Twenty turns bound the loop, so a table that never offers FastForward fails
                    // instead of looping.
                    Assert.True(turn < 20);
                    shown = Run(host, "click Pause", "toggle Auto on");
                    if (!shown.Contains("[FastForward]")) Run(host, "toggle Auto off", "click Pause");
                }
                Assert.Contains("[End]", host.Execute("click FastForward"));
                host.Execute("click End");
                // Time.time is read after End so only the rest of the ending is timed.
                float start = Time.time;
                Assert.Contains("[PlayAgain]", host.Execute("click Pause"));
                // Without waits the rest takes little more than the 3.4 s the end shows itself.
                Assert.True(Time.time - start < 5);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ADragonAtTheDealWinsAtOnceAndEveryOtherSeatPaysThirteenBets()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 4107);
                string shown = host.Output();
                Assert.Contains("Mai: " + Say.SanhRong, shown);
                Assert.Contains("Mai: FlareWin " + Say.AnTrang.ToUpper(), shown);
                // The dragon ends the match at the deal, before any card is played.
                Assert.DoesNotContain(" plays ", shown);

                // Tim lost: the video offer to waive the loss shows; tapping Lily declines it.
                Assert.Contains("[VideoOffer(Clone)]", shown);
                shown = host.Execute("click Lily");
                // Ngọc had only 2,188 chips; the dragon takes what the three paid.
                foreach (string paid in new[] { Chips("Tim", -6500), Chips("Nguyên", -6500), Chips("Ngọc", -2188), Chips("Mai", 15188) })
                    Assert.Contains(paid, shown);
                // Each seat owes 13 bets of 500, or 6500, and Ngọc pays only 2188. Mai gains 6500
                // + 6500 + 2188 = 15188, and Tim keeps 20000 - 6500 = 13500.
                Assert.Equal(13500, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void AFourOfAKindOverAFlushToppedByATwoChopsItAtTheEndOfTheRound()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 35782, KieuChoi.TruyenThong);
                // Five auto turns bring the table to Mai's flush topped by 2♦, which the sixth
                // shows.
                for (int turn = 0; turn < 5; turn++)
                    AutoTurn(host);
                Assert.Contains("Mai plays 4♦ 7♦ J♦ A♦ 2♦", AutoTurn(host));
                // After one tap and Hit, Tim answers with four eights and 6♣.
                string shown = Run(host, "card 1", "click Hit");
                Assert.Contains("Tim plays 6♣ 8♦ 8♣ 8♥ 8♠", shown);
                // The chopped hand holds a two, so each of its five cards (all below 50) costs a bet.
                Assert.Contains(Chips("Tim", 2500), shown);
                Assert.Contains(Chips("Mai", -2500), shown);
                // Five cards at 500 make 2500, taking Tim from 20000 to 22500.
                Assert.Equal(22500, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void LilyShownAgainRunsOnlyTheLatestAction()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 3);
                var pressed = new List<string>();
                // Two guides are shown in a row, and one click on Lily runs only the second's
                // action.
                GuidePlay.Instance.ShowGuide("one", () => pressed.Add("one"));
                GuidePlay.Instance.ShowGuide("two", () => pressed.Add("two"));
                host.Execute("click Lily");
                Assert.Equal(new[] { "two" }, pressed);
            }
        }

        [Fact]
        public void PlayAgainKeepsTheOpponentsAndReplacesOneWhoCannotCoverTheStake()
        {
            using (var game = new Fresh())
            {
                ZPlayerPrefs.SetLong("soTienNapCard", 10000);
                Host host = Table(game, 14, KieuChoi.DemLa, 10000);
                string shown = host.Execute("toggle Auto on");
                Assert.Contains(Chips("Toàn", -4947), shown);
                // With the same seed and 20000 chips an ad was shown; here none is.
                Assert.DoesNotContain("an ad is shown", shown);

                shown = host.Execute("click PlayAgain");
                // Toàn has lost his 4947 chips, so he is named and replaced, while seats 2 and 3
                // keep Huyền and Ngọc.
                Assert.Contains("Toàn " + Say.Lose + ", ", shown);
                Assert.Contains(Say.Replace, shown);
                Assert.Equal(new[] { "Huyền", "Ngọc" }, new[] { "Name2", "Name3" }.Select(n => Host.Visible<UnityEngine.UI.Text>(n).text));
                // 10000 + 8447 = 18447.
                Assert.Equal(18447, ZPlayerPrefs.GetLong("chipPlayer"));
            }
        }

        [Fact]
        public void PlayAgainWithoutTheStakeOffersTheAddChipsPopup()
        {
            using (var game = new Fresh())
            {
                // Seed 4107 deals Mai the dragon, and Tim's 6500 loss is cut to his 3000, leaving
                // him at 0 and unable to cover the stake.
                Host host = Table(game, 4107, KieuChoi.DemLa, 3000);
                host.Execute("click Lily");
                Assert.Equal(0, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Contains(Say.DontEnoughChip, host.Execute("click PlayAgain"));
                host.Execute("click ButtonOk");
                Assert.NotNull(Host.Visible<PopupThemXu>("PopupThemXu"));
            }
        }

        [Fact]
        public void BackAndEscapeAskBeforeReturningToTheMenu()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 3);
                // Escape and Back ask the same question: No keeps the table, and Yes loads
                // MenuStart.
                Assert.Contains(Say.BackToMenu, host.Execute("key Escape"));
                host.Execute("click ButtonNo");
                Assert.Contains(Say.BackToMenu + "?", host.Execute("click Back"));
                host.Execute("click ButtonYes");
                Assert.Equal("MenuStart", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void AFaderPlacedInTheTableSceneGoesWithItAndTheMenuStillOpensTheTable()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 3);
                // The fader is created while the table scene is active. Leaving and reopening the
                // table through the menu must still work.
                new GameObject("ScreenFader").AddComponent<ScreenFaderSingleton>();
                Run(host, "key Escape", "click ButtonYes");
                Assert.Equal("MenuStart", SceneManager.GetActiveScene().name);
                Run(host, "click CreateTable", "click Play");
                Assert.Equal("Play", SceneManager.GetActiveScene().name);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void AnOpponentWithTheLowestCardOpensAtOnceAndOpponentsReactAndSpeakWhileVoiceIsOn()
        {
            using (var game = new Fresh())
            {
                // The menu is started first, then Table loads the Play scene in the same game.
                game.Start();
                Host host = Table(game, 19);
                // Seed 19 gives Toàn the 3♦, so he opens before Tim can act.
                Assert.StartsWith("#1 Toàn plays 3♦", host.Output().Split('\n').First(l => l.StartsWith("#")));
                // Every computer player, Tim's auto player too, has taken note of that play.
                object table = Field(UnityEngine.Object.FindObjectOfType<RealPlay>(), "_enviroment");
                // Every computer player's list of played hands must hold that opening play, read
                // by reflection.
                foreach (AITheHeMoi ai in (List<AITheHeMoi>)Field(table, "_danhSachAI"))
                    Assert.Contains((List<HitCard>)Field(ai, "_danhSachBaiDaDanh"), h => h.ListCard.Contains(0));
                string shown = host.Execute("toggle Auto on");
                Assert.Contains(" shows ", shown);
                Assert.Contains("voice: ", shown);

                // With voice off, the same seed plays out again without any voice line.
                Switcher.Set("giong_noi", false);
                Assert.DoesNotContain("voice: ", Table(game, 19).Execute("toggle Auto on"));
            }
        }
    }
}
