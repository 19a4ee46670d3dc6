/*
 * Starts the game on a fresh install, drives it through a Host with text commands, and checks the
 * active scene, the saved prefs, the account file and the engine's recorded exceptions. Restart
 * ends the program but keeps the saved data, so a second Start shows what carries over between
 * launches.
 */
using System.Globalization;
using System.IO;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace BigTwo.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Reads the players object from gamesparks.json in the test's temporary folder; its entry
        /// count is the number of accounts stored.
        /// </summary>
        private static JsonObject Accounts(Fresh game)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(game.Dir, "gamesparks.json")))["players"].AsObject();
        }

        [Fact]
        public void TheSplashSignsThePlayerInAndFadesIntoTheMenuAndALaterStartKeepsTheAccount()
        {
            using (var game = new Fresh())
            {
                string shown = game.Start().Output();

                Assert.Equal("MenuStart", SceneManager.GetActiveScene().name);
                Assert.Contains("[VietNam]", shown);
                Assert.Equal(SystemInfo.deviceUniqueIdentifier, ZPlayerPrefs.GetString("devideId"));
                Assert.Single(Accounts(game));
                Assert.Empty(Engine.Exceptions);

                // Prefs must be saved before Restart, or the second start would not see the device
                // id and would make a second account.
                PlayerPrefs.Save();
                game.Restart();
                game.Start();

                Assert.Single(Accounts(game));
                Assert.Equal("MenuStart", SceneManager.GetActiveScene().name);
            }
        }

        [Fact]
        public void AVietnamesePlayerOnADayFirstDeviceStartsAgainWithoutAnError()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // The vi-VN culture writes dates day first; the finally block restores the old culture
            // so later tests are unaffected.
            CultureInfo.CurrentCulture = new CultureInfo("vi-VN");
            try
            {
                using (var game = new Fresh())
                {
                    var host = game.Start();
                    foreach (string line in new[] { "click VietNam", "click LanguageNext", "type Name An", "click NameNext", "choose Avatar 0", "click AvatarStart", "click ButtonOk" })
                        host.Execute(line);
                    // Sets this saved value to 2 so the second start takes that path; afterwards
                    // it is expected to be -1.
                    ZPlayerPrefs.SetInt("NguoiChoiDauTien", 2);
                    PlayerPrefs.Save();
                    game.Restart();
                    game.Start();

                    Assert.Empty(Engine.Exceptions);
                    Assert.Equal(-1, ZPlayerPrefs.GetInt("NguoiChoiDauTien"));
                }
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void EscapeOnTheMenuAsksAndYesQuits()
        {
            using (var game = new Fresh())
            {
                var host = game.Start();

                // Escape on the menu should open a prompt that offers ButtonYes.
                Assert.Contains("[ButtonYes]", host.Execute("key Escape"));
                Assert.Contains("(the game quits)", host.Execute("click ButtonYes"));
            }
        }
    }
}
