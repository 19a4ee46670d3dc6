/*
 * Checks the leaderboard screen, player and match uploads, and the queuing of requests before
 * sign-in. The server is kept in one gamesparks.json file under the Fresh directory, which Server
 * reads and Write replaces. Player restarts the game as a given device with its own data folder,
 * so two players can share that file within one test. xUnit makes a new instance for each test and
 * calls Dispose after it, which turns the network back on and clears the device id.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using BigTwo.Example;
using UnityEngine;
using Xunit;

namespace BigTwo.Tests
{
    public class LeaderboardTests : IDisposable
    {
        public void Dispose()
        {
            WWW.Offline = false;
            Environment.SetEnvironmentVariable("BIGTWO_DEVICE_ID", null);
        }

        /// <summary>Starts the game on the device named, with its own saved data, on the one server of the test.</summary>
        private static Host Player(Fresh game, string device, string name, long chips)
        {
            game.Restart();
            Environment.SetEnvironmentVariable("BIGTWO_DEVICE_ID", device);
            // Each device gets its own data folder under game.Dir, while GAMESPARKS_DATA points
            // every device at the same server file.
            Environment.SetEnvironmentVariable("BIGTWO_DATA", Path.Combine(game.Dir, device));
            Environment.SetEnvironmentVariable("GAMESPARKS_DATA", Path.Combine(game.Dir, "gamesparks.json"));
            ZPlayerPrefs.SetString("playerName", name);
            ZPlayerPrefs.SetLong("chipPlayer", chips);
            PlayerPrefs.Save();
            return game.Start();
        }

        private static JsonObject Server(Fresh game)
        {
            return JsonNode.Parse(File.ReadAllText(Path.Combine(game.Dir, "gamesparks.json"))).AsObject();
        }

        private static void Write(Fresh game, JsonObject data)
        {
            File.WriteAllText(Path.Combine(game.Dir, "gamesparks.json"), data.ToJsonString());
        }

        [Fact]
        public void TheBoardShowsBothPlayersInChipOrderWithTheOwnRowMarkedAndFollowsAChange()
        {
            using (var game = new Fresh())
            {
                // Ann's run puts her 3,000 chips on the shared server before Bob starts with
                // 1,000.
                Player(game, "ann", "Ann", 3000).Execute("click LeaderboardIcon");
                Host bob = Player(game, "bob", "Bob", 1000);

                string shown = bob.Execute("click LeaderboardIcon");
                // Ann ranks above Bob. Only Bob's own rows carry "(you)", and MyRank shows him at
                // #2 within the range 0-2.
                Assert.Matches(@"Top #1 Ann - .*, avatar \S+\r?\n", shown);
                Assert.Matches(@"Top #2 Bob - .* \(you\)", shown);
                Assert.Matches(@"MyRank #2 Bob - .* \(you\)", shown);
                Assert.Contains("MyRankRange: (0-2)", shown);

                // Raising Bob's chips to 5,000 reorders the open board without another click, and
                // the cached Top1 pref holds his new row.
                ZPlayerPrefs.SetLong("chipPlayer", 5000);
                Engine.RunUntilIdle();
                shown = bob.Output();
                Assert.Matches(@"Top #1 Bob - .* \(you\)", shown);
                Assert.Matches(@"Top #2 Ann - .*, avatar \S+\r?\n", shown);
                Assert.Contains(":5000:Bob:", PlayerPrefs.GetString("Top1"));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void TheSplashUploadsTheSavedMatchesAndRemovesThem()
        {
            using (var game = new Fresh())
            {
                game.Start();
                // Two matches are saved locally while the game runs; the next start uploads both
                // in the order saved and empties savedMatchs.
                foreach (string type in new[] { "first", "second" })
                {
                    var match = new MatchSaver();
                    match.SetType(type);
                    match.Save();
                }

                game.Restart();
                game.Start();

                Assert.Empty(new JSONObject(PlayerPrefs.GetString("savedMatchs")).list);
                Assert.Equal(new[] { "first", "second" }, Server(game)["matches"].AsArray().Select(m => (string)m["match"]["type"]));
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void SavePlayerStoresTheGivenValuesAndSpecialVersionAnswersOnlyWhatTheServerHolds()
        {
            using (var game = new Fresh())
            {
                game.Start();
                var answers = new List<bool>();
                // SavePlayer writes the name, chips and avatar under this device's id on the
                // board.
                GameSparksManager.Instance.SavePlayer("Zed", 777, 5);
                GameSparksManager.Instance.SpecialVersion(() => answers.Add(true), () => answers.Add(false));
                Engine.RunUntilIdle();

                JsonNode entry = Server(game)["leaderboards"]["LEADERBOARD"][GameSparksManager.GetMySparksId()];
                Assert.Equal(("Zed", 777L, 5L), ((string)entry["NAME"], (long)entry["XU"], (long)entry["AVATAR_ID"]));

                // SpecialVersion calls its first callback only once a fix_game event is on the
                // server; before that it calls the second, giving false and then true.
                JsonObject data = Server(game);
                data["events"] = new JsonObject { ["fix_game"] = new JsonObject() };
                Write(game, data);
                GameSparksManager.Instance.SpecialVersion(() => answers.Add(true), () => answers.Add(false));
                Engine.RunUntilIdle();

                Assert.Equal(new[] { false, true }, answers);
            }
        }

        [Fact]
        public void AUserUnknownToTheBoardGetsTheTopBoardButNoRowAroundIt()
        {
            using (var game = new Fresh())
            {
                game.Start();
                JsonObject data = Server(game);
                // The board now holds only another user, so this device's id is missing from it.
                data["leaderboards"]["LEADERBOARD"] = new JsonObject { ["someone"] = new JsonObject { ["userId"] = "someone", ["NAME"] = "Ann", ["XU"] = 3000, ["AVATAR_ID"] = 2 } };
                Write(game, data);

                var boards = new Dictionary<TypeLeader, SortedDictionary<int, LeaderBoard>>();
                bool failed = false;
                foreach (TypeLeader type in new[] { TypeLeader.Top, TypeLeader.MyRank })
                    GameSparksManager.Instance.SyncLeader(type, (board, t) => boards[t] = board, () => failed = true);
                Engine.RunUntilIdle();

                Assert.Equal("Ann", boards[TypeLeader.Top].Single().Value.DisplayName);
                // MyRank then calls neither callback: it gives no entry and reports no failure.
                Assert.False(boards.ContainsKey(TypeLeader.MyRank));
                Assert.False(failed);
            }
        }

        [Fact]
        public void EachSyncAndWaiterAskedBeforeSignInRunsOnceWhenItCompletes()
        {
            using (var game = new Fresh())
            {
                game.Start();
                // The restart leaves the new session unsigned, so the syncs and the waiter below
                // are queued.
                game.Restart();
                var ran = new List<string>();
                foreach (TypeLeader type in new[] { TypeLeader.Top, TypeLeader.MyRank })
                    GameSparksManager.Instance.SyncLeader(type, (board, t) => ran.Add(t.ToString()), () => ran.Add("failed"));
                GameSparksManager.Instance.WaitAuthenticationAction(() => ran.Add("waiter"));

                GameSparksManager.Instance.PlayerAuthentication();
                Engine.RunUntilIdle();
                // A second sign-in must not run them again, and the waiter runs before both syncs.
                GameSparksManager.Instance.PlayerAuthentication();
                Engine.RunUntilIdle();

                Assert.Equal(new[] { "waiter", "Top", "MyRank" }, ran);
            }
        }

        [Fact]
        public void AFailedSyncKeepsTheCachedBoard()
        {
            using (var game = new Fresh())
            {
                Player(game, "ann", "Ann", 3000).Execute("click LeaderboardIcon");
                // Offline from the start, the board still shows Ann's cached rows and no offline
                // text.
                WWW.Offline = true;
                game.Restart();

                // Starting without Player keeps Ann's device variables, so her saved data and
                // cached board come back.
                string shown = game.Start().Execute("click LeaderboardIcon");

                Assert.Matches(@"Top #1 Ann - .* \(you\)", shown);
                Assert.DoesNotContain("Offline:", shown);
                Assert.Empty(Engine.Exceptions);
            }
        }

        [Fact]
        public void AFailedUploadKeepsTheMatch()
        {
            using (var game = new Fresh())
            {
                game.Start();
                var match = new MatchSaver();
                match.SetType("first");
                match.Save();
                int failed = 0;

                WWW.Offline = true;
                // With the network off, the upload calls its failure callback once and keeps the
                // match stored, leaving no matches on the server.
                GameSparksManager.Instance.SaveMatch(null, () => failed++);
                Engine.RunUntilIdle();

                Assert.Equal(1, failed);
                Assert.Single(new JSONObject(PlayerPrefs.GetString("savedMatchs")).list);
                Assert.Null(Server(game)["matches"]);
            }
        }
    }
}
