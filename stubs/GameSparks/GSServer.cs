// Stand-in for the GameSparks game server: accounts, the leaderboard entries and the saved matches are kept in one
// JSON file, at the path in the environment variable GAMESPARKS_DATA (default gamesparks.json in
// Application.persistentDataPath). UPDATE_VERSION answers GAMESPARKS_VERSION and GAMESPARKS_NEW_FEATURES; another event
// answers the scriptData the file holds for it under "events". With the device offline (WWW.Offline) every request fails.
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;

namespace GameSparks.Core
{
    internal static class GSServer
    {
        /// <summary>The signed-in player's id, kept by the SDK's object: a new start of the program has no session.</summary>
        internal static string SignedIn
        {
            get { return ((GSPlatformHost)GS.GSPlatform).signedIn; }
            set { ((GSPlatformHost)GS.GSPlatform).signedIn = value; }
        }

        internal static JsonObject Answer(JsonObject request)
        {
            // The whole file is read here and written back below on every request, even one that
            // fails, where the SDK sends each request over the network to the GameSparks service
            // and keeps no local store.
            string path = Path.GetFullPath(Environment.GetEnvironmentVariable("GAMESPARKS_DATA") ?? Path.Combine(Application.persistentDataPath, "gamesparks.json"));
            JsonObject data = File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)).AsObject() : new JsonObject();
            JsonObject players = Table(data, "players");
            string type = (string)request["@class"];
            JsonObject answer = new JsonObject { ["@class"] = type.Replace("Request", "Response") };
            if (WWW.Offline)
                answer["error"] = new JsonObject { ["error"] = "timeout" };
            else if (type == ".AuthenticationRequest")
            {
                string id = players.Where(p => (string)p.Value["userName"] == (string)request["userName"] && (string)p.Value["password"] == (string)request["password"]).Select(p => p.Key).FirstOrDefault();
                if (id == null)
                    answer["error"] = new JsonObject { ["DETAILS"] = "UNRECOGNISED" };
                else
                    SignIn(id, answer);
            }
            else if (type == ".RegistrationRequest")
            {
                if (players.Any(p => (string)p.Value["userName"] == (string)request["userName"]))
                {
                    answer["error"] = new JsonObject { ["USERNAME"] = "TAKEN" };
                }
                else
                {
                    string id = Guid.NewGuid().ToString("N").Substring(0, 24);
                    players[id] = new JsonObject { ["userName"] = (string)request["userName"], ["password"] = (string)request["password"], ["displayName"] = (string)request["displayName"] };
                    SignIn(id, answer);
                }
            }
            else if (type == ".DeviceAuthenticationRequest")
                answer["error"] = new JsonObject { ["deviceId"] = "REQUIRED" };
            else if (SignedIn == null)
                answer["error"] = new JsonObject { ["authentication"] = "NOTAUTHORIZED" };
            else if (type == ".LogEventRequest")
                LogEvent(data, request, answer);
            else
                Board(data, request, answer, type == ".AroundMeLeaderboardRequest");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, data.ToJsonString());
            return answer;
        }

        private static void SignIn(string id, JsonObject answer)
        {
            SignedIn = id;
            answer["userId"] = id;
            GS.GSPlatform.ExecuteOnMainThread(() =>
            {
                if (GS.GameSparksAuthenticated != null)
                    GS.GameSparksAuthenticated(id);
            });
        }

        private static void LogEvent(JsonObject data, JsonObject request, JsonObject answer)
        {
            string eventKey = (string)request["eventKey"];
            string version = Environment.GetEnvironmentVariable("GAMESPARKS_VERSION");
            // Event keys are answered by fixed branches here, while GameSparks runs the game's
            // Cloud Code script for a logged event.
            if (eventKey == "SAVE_PLAYER")
                Table(Table(data, "leaderboards"), "LEADERBOARD")[SignedIn] = new JsonObject { ["userId"] = SignedIn, ["NAME"] = (string)request["NAME"], ["XU"] = long.Parse((string)request["XU"]), ["AVATAR_ID"] = long.Parse((string)request["AVATAR_ID"]) };
            else if (eventKey == "save_match")
                (data["matches"] ?? (data["matches"] = new JsonArray())).AsArray().Add(new JsonObject { ["userId"] = SignedIn, ["match"] = request["match"].DeepClone() });
            else if (eventKey == "UPDATE_VERSION" && version != null)
                answer["scriptData"] = new JsonObject { ["nowVersion"] = version, ["newFeatures"] = Environment.GetEnvironmentVariable("GAMESPARKS_NEW_FEATURES") ?? "" };
            else if (data["events"]?[eventKey] is JsonObject held)
                answer["scriptData"] = held.DeepClone();
            else
                answer["error"] = new JsonObject { ["eventKey"] = "NOT_FOUND" };
        }

        private static void Board(JsonObject data, JsonObject request, JsonObject answer, bool aroundMe)
        {
            JsonObject board = Table(data, "leaderboards")[(string)request["leaderboardShortCode"]] as JsonObject;
            if (board == null)
            {
                answer["error"] = new JsonObject { ["leaderboardShortCode"] = "INVALID" };
                return;
            }
            var entries = board.Select(e => e.Value.DeepClone().AsObject()).OrderByDescending(e => (long)e["XU"]).ToList();
            for (int rank = 1; rank <= entries.Count; rank++)
                entries[rank - 1]["rank"] = (long)rank;
            int count = (int)(long)request["entryCount"];
            int start = 0;
            if (aroundMe)
            {
                // entryCount places on each side of the player: the game cuts the page of 100 holding the player out of it.
                int me = entries.FindIndex(e => (string)e["userId"] == SignedIn);
                start = Math.Max(0, me - count);
                count = me < 0 ? 0 : me - start + count + 1;
            }
            answer["data"] = new JsonArray(entries.Skip(start).Take(count).ToArray<JsonNode>());
        }

        private static JsonObject Table(JsonObject parent, string name)
        {
            return (parent[name] ?? (parent[name] = new JsonObject())).AsObject();
        }
    }
}
