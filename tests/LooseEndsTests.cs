/*
 * Covers helpers outside the main flows. These are the hand kinds Check.checkValid returns,
 * UnityTimer callbacks driven by TimerController.Update, and the Util functions for picture URLs,
 * random picks, money strings, avatar files, cache-folder cleanup and GUI drawing. It also covers
 * the two card-naming schemes in CaldeLix.Card and GameRules. The timer tests sleep on the real
 * clock, and the Util test switches culture and language, putting the culture back in a finally
 * block.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using BigTwo.NgonNgu;
using GameSparks.Platforms;
using UnityEngine;
using Xunit;

namespace BigTwo.Tests
{
    public class LooseEndsTests
    {
        [Fact]
        public void CheckValidNamesEachTienLenHand()
        {
            var check = new Check();
            // Cards read rank c / 4 and suit c % 4, so 4 and 5 share a rank while 4 and 8 are
            // neighbouring ranks. The list and its length are passed together as checkValid takes
            // them.
            int Kind(params int[] cards) { return check.checkValid(new ArrayList(cards), cards.Length); }

            Assert.Equal(1, Kind(7));
            Assert.Equal((int)KieuBai.THU, Kind(4, 5));
            Assert.Equal((int)KieuBai.THU, Kind(48, 49));
            Assert.Equal((int)KieuBai.KHONGHOP, Kind(4, 8));
            Assert.Equal((int)KieuBai.BA, Kind(8, 9, 10));
            Assert.Equal((int)KieuBai.TU, Kind(12, 13, 14, 15));
            // Three and five consecutive single ranks, and three and four consecutive pairs, give
            // the numeric kinds 5, 7, 15 and 16.
            Assert.Equal(5, Kind(0, 4, 8));
            Assert.Equal(7, Kind(0, 4, 8, 12, 16));
            Assert.Equal(15, Kind(0, 1, 4, 5, 8, 9));
            Assert.Equal(16, Kind(0, 1, 4, 5, 8, 9, 12, 13));
            // Ranks 10, 11 and 12 are consecutive, yet the run is refused because it ends on rank
            // 12. The next case, 0,4,12, fails for the gap at rank 2.
            Assert.Equal((int)KieuBai.KHONGHOP, Kind(40, 44, 48));
            Assert.Equal((int)KieuBai.KHONGHOP, Kind(0, 4, 12));
        }

        [Fact]
        public void UnityTimerFiresOncePerUpdateCarriesTheRestAndStops()
        {
            var controller = new TimerController();
            var timer = new UnityTimer();
            int fired = 0;
            timer.SetController(controller);
            timer.Initialize(400000, () => fired++); // 40 ms
            controller.Initialize();

            // The first Update comes before the period has passed, so nothing fires. After 100 ms,
            // over twice the period, one Update still fires only once. The next Update, with no
            // wait, fires again on the time carried over.
            controller.Update();
            Assert.Equal(0, fired);
            Thread.Sleep(100);
            controller.Update();
            Assert.Equal(1, fired);
            controller.Update();
            Assert.Equal(2, fired);
            timer.Stop();
            Thread.Sleep(100);
            controller.Update();
            Assert.Equal(2, fired);
        }

        [Fact]
        public void ATimerStoppedByItsOwnCallbackLetsTheNextTimerRun()
        {
            var controller = new TimerController();
            var first = new UnityTimer();
            var second = new UnityTimer();
            int fired = 0;
            first.SetController(controller);
            second.SetController(controller);
            // Both timers have a zero period, and the first one's callback is its own Stop. The
            // single Update must still reach the second timer and fire it once.
            first.Initialize(0, first.Stop);
            second.Initialize(0, () => fired++);
            controller.Initialize();
            Thread.Sleep(10);

            controller.Update();
            Assert.Equal(1, fired);
        }

        [Fact]
        public void UtilHelpersWorkThroughTheStandIns()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Invariant culture fixes the thousands separator expected for 12345.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                using (new Fresh())
                {
                    Assert.Equal("/123/picture", Util.GetPictureURL("123"));
                    Assert.Equal("/123/picture?g&width=50&height=50", Util.GetPictureURL("123", 50, 50));
                    Assert.Equal("/123/picture?g&type=large", Util.GetPictureURL("123", type: "large"));

                    var friend = new Dictionary<string, object> { { "id", "7" }, { "first_name", "An" }, { "last_name", "Le" } };
                    Assert.Equal(new Dictionary<string, string> { { "id", "7" }, { "first_name", "An" } }, Util.RandomFriend(new List<object> { friend }));

                    UnityEngine.Random.InitState(1);
                    // With seed 1, a hundred draws from 0 to 3 excluding 1 only ever give 0 and 2.
                    // This shows the upper bound is left out along with the excluded value.
                    Assert.Equal(new[] { 0, 2 }, Enumerable.Range(0, 100).Select(_ => Util.RandomKhac(0, 3, 1)).Distinct().OrderBy(x => x));

                    // 2.5 billion shows as 2, with the fraction cut off. ResetNgonNgu is called
                    // after the stored language changes so the English suffixes take effect.
                    Assert.Equal("2Tỷ", Util.MoneyToString(2500000000f));
                    ZPlayerPrefs.SetString("language", "english");
                    NgonNguFactory.ResetNgonNgu();
                    Assert.Equal("2Bi", Util.MoneyToString(2500000000f));
                    Assert.Equal("250Mi", Util.MoneyToString(250000000f));
                    Assert.Equal("12,345", Util.MoneyToString(12345f));

                    var big = new Texture2D(128, 128);
                    big.LoadImage(new byte[] { 1, 2, 3, 4, 5 });
                    var small = new Texture2D(128, 128);
                    small.LoadImage(new byte[] { 9, 8 });
                    Util.SaveTextureToFile(Util.pathCache, big, "a.png");
                    // The second save under the same name replaces the first, so loading gives
                    // back the two-byte image.
                    Util.SaveTextureToFile(Util.pathCache, small, "a.png");
                    Assert.Equal(new byte[] { 9, 8 }, Util.LoadAvatarSprite(Util.pathCache, "a.png").texture.EncodeToPNG());
                    // A missing file yields a sprite named NoneAvatar.
                    Assert.Equal("NoneAvatar", Util.LoadAvatarSprite(Util.pathCache, "none.png").name);

                    File.WriteAllText(Path.Combine(Util.pathCache, "b.txt"), "b");
                    File.WriteAllText(Path.Combine(Util.pathCache, "c.txt"), "c");
                    Directory.CreateDirectory(Path.Combine(Util.pathCache, "sub"));
                    // Only a.png goes here. DeleteAllFileInFolder later removes every file but
                    // still leaves the subfolder.
                    Util.DeleteAllPngInFolder(Util.pathCache);
                    Assert.Equal(new[] { "b.txt", "c.txt" }, Directory.GetFiles(Util.pathCache).Select(Path.GetFileName).OrderBy(n => n));
                    Util.RemoveFile(Path.Combine(Util.pathCache, "c.txt"));
                    Assert.False(Util.CheckExistFile(Path.Combine(Util.pathCache, "c.txt")));
                    Util.DeleteAllFileInFolder(Util.pathCache);
                    Assert.Empty(Directory.GetFiles(Util.pathCache));
                    Assert.True(Directory.Exists(Path.Combine(Util.pathCache, "sub")));

                    GUI.Drawn.Clear();
                    // Scale 2 doubles 128x64 to 256x128, and GUI.Drawn records each draw call as a
                    // line of text.
                    Util.DrawActualSizeTexture(new Vector2(10, 20), new Texture2D(128, 64) { name = "avatar" }, 2);
                    Util.DrawSimpleText(new Vector2(5, 6), new GUIStyle(), "hi");
                    Assert.Equal(new[] { "texture avatar 256x128 at 10,20", "label hi at 5,6" }, GUI.Drawn);
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void CardAndHandNamesFollowTheirComments()
        {
            // These read rank c / 4 counted from A, with suit c % 4 in the order bich, chuong, ro,
            // co. GameRules below counts ranks from 3 and orders suits ro, chuong, co, bich.
            Assert.Equal("Q chuong", CaldeLix.Card.GetName(45));
            Assert.Equal("A bich", CaldeLix.Card.GetName(0));
            Assert.Equal("10 ro", CaldeLix.Card.GetName(38));
            Assert.Equal("K co", CaldeLix.Card.GetName(51));

            Assert.Equal("2 bich", GameRules.GetName(51));
            Assert.Equal("3 ro", GameRules.GetName(0));
            Assert.Equal("J chuong", GameRules.GetName(33));
            Assert.Equal("A co", GameRules.GetName(46));
            // A hand's name gives its kind and the highest card in its list: 46 for the pair, 16
            // for the straight flush and 31 for the full house, even though its three are the 3s.
            Assert.Equal("Kieu:  Doi - A co", GameRules.GetName(new HitCard(2, 0, new List<int> { 44, 46 })));
            Assert.Equal("Kieu:  Thung pha sanh - 7 ro", GameRules.GetName(new HitCard(9, 0, new List<int> { 0, 4, 8, 12, 16 })));
            Assert.Equal("Kieu:  Cu Lu - 10 bich", GameRules.GetName(new HitCard(7, 0, new List<int> { 0, 1, 2, 28, 31 })));
        }
    }
}
