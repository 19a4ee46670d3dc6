/*
 * Drives the make-money popup, the dealer mini-game, rewarded videos, the in-app store and the
 * post-match video offer through text commands to a Host, then reads the results from
 * ZPlayerPrefs. Player runs the first-start flow as Bob, then writes chips with a matching level
 * and restarts, so each test begins at the menu with a known balance. Table starts the Play scene
 * directly with a seeded deal, a 500 bet and 20,000 chips. Win plays one match on that table
 * automatically and answers the double offer.
 */
using System.Collections.Generic;
using System.Linq;
using BigTwo;
using BigTwo.Example;
using BigTwo.NgonNgu;
using Config;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace BigTwo.Tests
{
    public class ChipsTests
    {
        /// <summary>
        /// Shortcut to the current language's texts, so expected strings follow whichever language
        /// the test picked.
        /// </summary>
        private static NgonNguFactory Say { get { return NgonNguFactory.Instance; } }
        /// <summary>
        /// Swipe directions in dealing order; index i % 4 gives the seat for the i-th card.
        /// </summary>
        private static readonly string[] Seats = { "down-left", "right", "up", "left" };

        private static string Run(Host host, params string[] lines)
        {
            // Runs the commands in order and joins their outputs, so one Contains can match text
            // shown by any of them.
            return string.Concat(lines.Select(host.Execute));
        }

        /// <summary>The first run as Bob in the language, then a new start with the given chips.</summary>
        private static Host Player(Fresh game, long chips, string language = "English")
        {
            Run(game.Start(), "click " + language, "click LanguageNext", "type Name Bob", "click NameNext", "choose Avatar 3", "click AvatarStart", "click ButtonOk");
            ZPlayerPrefs.SetLong("chipPlayer", chips);
            // The saved level is kept consistent with the chips, so only a later change of chips
            // can show a level change.
            PlayerPrefs.SetInt("level", LevelManager.MoneyToLevel(chips));
            // Saving before Restart puts the values on disk for the next start to read.
            PlayerPrefs.Save();
            game.Restart();
            return game.Start();
        }

        [Fact]
        public void ThePopupShowsBalanceAndRewardsInTheLanguageWithTheBannerWhileOpen()
        {
            using (var game = new Fresh())
            {
                // 100,000 chips is level 2: dealing pays 4,500, a video 9,000.
                Host host = Player(game, 100000, "VietNam");
                string shown = host.Execute("click MakeMoney");
                // Vietnamese formatting groups thousands with dots.
                Assert.Contains("ThemXuChips: 100.000", shown);
                Assert.Contains("DealerLabel: " + Say.Dealer, shown);
                Assert.Contains("DealerReward: +4.500", shown);
                Assert.Contains("WatchVideoLabel: " + Say.WatchVideo, shown);
                Assert.Contains("VideoReward: +9.000", shown);
                Assert.Contains("banner ad: shown", shown);
                Assert.Contains("banner ad: hidden", host.Execute("click CloseThemXu"));

                // With 30,000 recorded in soTienNapCard, the popup opens without the banner.
                ZPlayerPrefs.SetLong("soTienNapCard", 30000);
                Assert.DoesNotContain("banner ad: shown", host.Execute("click MakeMoney"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void DealingFiftyTwoCardsPaysTheDealerSalaryThenAsksAgain()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, 1000);
                // Opening the dealer starts a deck of 52, and the first card goes down-left.
                Assert.Contains("DealCardsLeft: 52", Run(host, "click MakeMoney", "click Dealer"));
                Assert.Contains("DealCardsLeft: 51", host.Execute("swipe down-left"));
                string shown = "";
                // Cards 1 to 51 follow the seats right, up, left, down-left. The 52nd card pays
                // 900 and asks whether to deal again, taking 1,000 chips to 1,900.
                for (int i = 1; i < 52; i++) shown = host.Execute("swipe " + Seats[i % 4]);
                Assert.Equal(1900, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Contains(Say.WasRewarded + ": 900 " + Say.Currency + " / " + Say.AgainQuestion, shown);

                // Yes restarts at down-left with a full deck. Another 52 cards pay 900 more, 2,800
                // in all, and No closes the dealer back to its button.
                Assert.Contains("the hand swipes down-left", host.Execute("click ButtonYes"));
                for (int i = 0; i < 52; i++) host.Execute("swipe " + Seats[i % 4]);
                Assert.Equal(2800, ZPlayerPrefs.GetLong("chipPlayer"));
                host.Execute("click ButtonNo");
                Assert.Null(Host.Visible<WaiterDiv>("ChiaBai"));
                Assert.NotNull(Host.Visible<Button>("Dealer"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ADragAwayFromTheSeatDealsNothing()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, 1000);
                Run(host, "click MakeMoney", "click Dealer", "swipe down-left");
                // After the down-left card only right is accepted: a wrong seat or a diagonal
                // deals nothing, so the count stays at 51 until the right swipe makes it 50.
                Assert.DoesNotContain("DealCardsLeft", Run(host, "swipe up-right", "swipe up", "swipe down-right", "swipe left"));
                Assert.Contains("DealCardsLeft: 50", host.Execute("swipe right"));
            }
        }

        [Fact]
        public void AWatchedVideoPaysTheVideoSalaryAndShowsALevelChange()
        {
            using (var game = new Fresh())
            {
                // At 25,000 chips the video pays 1,800 and timeWatchVideo becomes 1; the OK then
                // shows the level-up.
                Host host = Player(game, 25000);
                host.Execute("click MakeMoney");
                string shown = host.Execute("click WatchVideo");
                Assert.Contains(Say.Watched + " / " + Say.WasRewarded + " 1.800 " + Say.Currency, shown);
                Assert.Contains("ThemXuChips: 26.800", shown);
                Assert.Equal(26800, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Equal(1, ZPlayerPrefs.GetFloat("timeWatchVideo"));
                Assert.Contains(Say.LevelUp, host.Execute("click ButtonOk"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ABoardOpenedWhenTheLoadingNoticeIsClosedStaysOnScreen()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, 1000);
                // The close callback opens a new board, which must stay visible after the loading
                // notice itself closes.
                NotiBoard.OpenLoading(Say.Loading, () => NotiBoard.OpenNoti(Say.PleaseRetry));
                Assert.Contains(Say.PleaseRetry, host.Execute("click ButtonClose"));
            }
        }

        [Fact]
        public void WithNoAdLoadedTheLoadingNoticeWaitsUntilAnAdLoadsOrItIsClosed()
        {
            using (var game = new Fresh())
            {
                Player(game, 1000);
                // Restarting after Player lets the start below run with both ad networks reporting
                // no fill from the beginning.
                game.Restart();
                AdColony.Ads.NoFill = Advertisement.NoFill = true;
                try
                {
                    Host host = game.Start();
                    host.Execute("click MakeMoney");
                    // The wait gives up after about 15 seconds of retries.
                    Assert.Contains(Say.PleaseRetry, host.Execute("click WatchVideo"));
                    Assert.Equal(1000, ZPlayerPrefs.GetLong("chipPlayer"));

                    // A second request shows Loading. Closing it cancels the wait, so no retry
                    // notice appears even 20 seconds later and nothing is paid.
                    Host.Visible<VideoPlatform>("WatchVideo").PlayVideoAd();
                    Engine.RunFor(3);
                    Assert.Contains(Say.Loading, host.Output());
                    host.Execute("click ButtonClose");
                    Assert.DoesNotContain(Say.PleaseRetry, host.Execute("wait 20"));
                    Assert.Equal(1000, ZPlayerPrefs.GetLong("chipPlayer"));

                    // On the third request the fill arrives during the wait, and within a second
                    // the video counts as watched and pays 1,800.
                    Host.Visible<VideoPlatform>("WatchVideo").PlayVideoAd();
                    Engine.RunFor(3);
                    AdColony.Ads.NoFill = Advertisement.NoFill = false;
                    Assert.Contains(Say.Watched, host.Execute("wait 1"));
                    Assert.Equal(2800, ZPlayerPrefs.GetLong("chipPlayer"));
                    Assert.Empty(Engine.Exceptions);
                }
                finally
                {
                    // Restores the Unity Advertisement flag even when an assert fails.
                    Advertisement.NoFill = false;
                }
            }
        }

        [Fact]
        public void TheUnityNetworkReportsItsLoadedAdAndAnUnknownNameFallsBackWithItsEvents()
        {
            using (new Fresh())
            {
                var seen = new List<string>();
                var unity = new MyAd.MyAdNetwork("Unity");
                var fallback = new MyAd.MyAdNetwork("AdColony");
                unity.OnAdLoaded += (s, e) => seen.Add("Unity loaded");
                fallback.OnAdClosed += (s, e) => seen.Add("fallback closed");
                unity.CreateAd();
                fallback.CreateAd();
                Engine.RunUntilIdle();
                fallback.PlayAd();
                Engine.RunUntilIdle();

                // Only these two events fire, in this order: the Unity network's load, then the
                // other network's close after PlayAd.
                Assert.Equal(new[] { "Unity loaded", "fallback closed" }, seen);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void ThePriceListAsksTheStoreWhichAnswersUnpaidAndACompletedPurchasePays()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, 1000);
                string shown = Run(host, "click MakeMoney", "click Purchase");
                Assert.Contains("Chips1: +30.000 " + Say.Currency, shown);
                Assert.Contains("Price6: " + Say.Price6, shown);
                // With no store answering, a pack click shows the unavailable message and pays
                // nothing.
                Assert.Contains(Say.PurchasingUnavailable, host.Execute("click Pack2"));
                Assert.Equal(1000, ZPlayerPrefs.GetLong("chipPlayer"));

                // A completed purchase of product "20k" pays 100,000 chips and leaves
                // soTienNapCard at 100,000.
                Host.Visible<CardChargeManager>("NapCardBody").PurchaseComplete(new Product("20k"));
                Assert.Contains(Say.WasRewarded + " 100.000 " + Say.Currency, host.Execute("wait 0"));
                Assert.Equal(101000, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Equal(100000, ZPlayerPrefs.GetLong("soTienNapCard"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void EachPurchaseFailureShowsItsMessage()
        {
            using (var game = new Fresh())
            {
                Host host = Player(game, 1000);
                Run(host, "click MakeMoney", "click Purchase");
                IAPButton pack = Host.Visible<IAPButton>("Pack1");
                // Each reason has its message under the same name.
                foreach (PurchaseFailureReason reason in System.Enum.GetValues(typeof(PurchaseFailureReason)))
                {
                    pack.onPurchaseFailed.Invoke(new Product(pack.productId), reason);
                    // Invoking the button's failure event simulates each store failure. A missing
                    // property of the enum's name makes GetProperty return null, and GetValue then
                    // throws.
                    Assert.Contains("Message: " + Say.GetType().GetProperty(reason.ToString()).GetValue(Say), host.Execute("wait 0"));
                }
                Assert.Equal(1000, ZPlayerPrefs.GetLong("chipPlayer"));
            }
        }

        /// <summary>A table as the create-table popup leaves it; the seed makes the deal repeatable (3: Tim wins, 4107: a dragon beats him at the deal).</summary>
        private static Host Table(Fresh game, int seed)
        {
            ZPlayerPrefs.SetLong("chipPlayer", 20000);
            ZPlayerPrefs.SetLong("moneyBet", 500);
            ZPlayerPrefs.SetInt("kieuChoi", (int)KieuChoi.DemLa);
            ZPlayerPrefs.SetString("playerName", "Tim");
            ZPlayerPrefs.SetInt("NguoiChoiDauTien", -1);
            // The seed goes in before the start so that the deal in the Play scene repeats.
            Random.InitState(seed);
            return game.Start("Play");
        }

        /// <summary>Tim's change of chips after a won match whose offer to double always shows, taken or skipped through Lily.</summary>
        private static long Win(string answer)
        {
            // Each call uses its own Fresh, so both answers start from the same seeded match and
            // 20,000 chips.
            using (var game = new Fresh())
            {
                Host host = Table(game, 3);
                Host.Visible<VideoPromoteManager>("Table").probalityDouble = 99;
                string shown = host.Execute("toggle Auto on");
                Assert.Contains("VideoOfferText: " + Say.DoubleReward, shown);
                Assert.Contains("LilySays: " + Say.SkipLily, shown);
                // The win is not yet paid while the offer is open; the answer decides what is
                // added.
                Assert.Equal(20000, ZPlayerPrefs.GetLong("chipPlayer"));
                host.Execute(answer);
                Assert.Null(Host.Visible<Button>("VideoOffer(Clone)"));
                Assert.Empty(Engine.Exceptions);
                return ZPlayerPrefs.GetLong("chipPlayer") - 20000;
            }
        }

        [Fact]
        public void AfterAWinTheTakenOfferDoublesTheWinAndASkippedOneKeepsIt()
        {
            long kept = Win("click Lily");
            Assert.True(kept > 0);
            // Same seed, same win: the taken offer must give exactly twice what the skipped one
            // kept.
            Assert.Equal(2 * kept, Win("click VideoOffer(Clone)"));
        }

        [Fact]
        public void AMoneyVideoAtTheTableAfterASkippedOfferPaysOnlyTheVideo()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 3);
                Host.Visible<VideoPromoteManager>("Table").probalityDouble = 99;
                Run(host, "toggle Auto on", "click Lily");
                long chips = ZPlayerPrefs.GetLong("chipPlayer");
                // A bet one chip above the balance is stored before PlayAgain. The chips must then
                // rise by the video salary alone, with nothing added from the skipped offer.
                ZPlayerPrefs.SetLong("moneyBet", chips + 1);
                long salary = new Parameters().VideoSalary;
                string shown = Run(host, "click PlayAgain", "click ButtonOk", "click WatchVideo");
                Assert.Contains(Say.Watched, shown);
                Assert.Equal(chips + salary, ZPlayerPrefs.GetLong("chipPlayer"));
            }
        }

        [Fact]
        public void AfterALossTheTakenOfferWaivesTheLossAndARunOutFillKeepsIt()
        {
            using (var game = new Fresh())
            {
                Host host = Table(game, 4107);
                // Seed 4107 loses, so the offer reads Exempt; taking it leaves the 20,000
                // untouched and counts one watch.
                Assert.Contains("VideoOfferText: " + Say.Exempt, host.Output());
                host.Execute("click VideoOffer(Clone)");
                Assert.Equal(20000, ZPlayerPrefs.GetLong("chipPlayer"));
                Assert.Equal(1, ZPlayerPrefs.GetFloat("timeWatchVideo"));
                Assert.NotNull(Host.Visible<Button>("PlayAgain"));

                // A second run of the same loss, with the offer left unanswered.
                game.Restart();
                host = Table(game, 4107);
                Assert.NotNull(Host.Visible<Button>("VideoOffer(Clone)"));
                // The fill lasts 1 / speedShow seconds after a half-second appearance.
                host.Execute("wait 6");
                Assert.Null(Host.Visible<Button>("VideoOffer(Clone)"));
                // Once the offer runs out the loss is paid, and timeWatchVideo keeps the 1 from
                // the first run.
                Assert.True(ZPlayerPrefs.GetLong("chipPlayer") < 20000);
                Assert.Equal(1, ZPlayerPrefs.GetFloat("timeWatchVideo"));
                Assert.Empty(Engine.Exceptions);
            }
        }
    }
}
