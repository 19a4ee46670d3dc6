// Stand-in for the GameSparks SDK: GS, GSData, the requests and responses the game sends and reads.
// GSServer (GSServer.cs) answers each request at once; the callback runs on a later frame, as the SDK's does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using GameSparks.Core;
using GameSparks.Api.Responses;

namespace GameSparks
{
    public interface IGameSparksTimer
    {
        void Initialize(int interval, Action callback);
        void Trigger();
        void Stop();
    }
}

namespace GameSparks.Core
{
    public interface IGSPlatform
    {
        void ExecuteOnMainThread(Action action);
    }

    internal class GSPlatformHost : MonoBehaviour, IGSPlatform
    {
        private Queue<Action> pending = new Queue<Action>();
        internal string signedIn;

        public void ExecuteOnMainThread(Action action)
        {
            pending.Enqueue(action);
            Invoke("RunPending", 0f);
        }

        private void RunPending()
        {
            while (pending.Count > 0)
                pending.Dequeue()();
        }
    }

    public static class GS
    {
        private static GSPlatformHost host;
        public static Action<bool> GameSparksAvailable;
        public static Action<string> GameSparksAuthenticated;

        public static bool Available
        {
            // Only the offline flag decides here, while the SDK's GS.Available reports whether its
            // connection to the GameSparks service is open.
            get { return !WWW.Offline; }
        }

        public static bool Authenticated
        {
            get { return GSServer.SignedIn != null; }
        }

        public static IGSPlatform GSPlatform
        {
            get
            {
                if (host == null || host.gameObject == null)
                {
                    GameObject go = new GameObject();
                    go.name = "GameSparks";
                    host = go.AddComponent<GSPlatformHost>();
                    UnityEngine.Object.DontDestroyOnLoad(go);
                }
                return host;
            }
        }
    }

    public class GSData
    {
        internal JsonObject node;

        internal GSData(JsonObject node)
        {
            this.node = node;
        }

        public string JSON
        {
            get { return node.ToJsonString(); }
        }

        public string GetString(string name)
        {
            JsonNode value = node[name];
            return value == null ? null : value.ToString();
        }

        public override string ToString()
        {
            return JSON;
        }
    }

    public class GSRequestData : GSData
    {
        public GSRequestData(string json) : base(JsonNode.Parse(json).AsObject())
        {
        }
    }

    public class GSEnumerable<T>
    {
        private IEnumerable<T> items;

        internal GSEnumerable(IEnumerable<T> items)
        {
            this.items = items;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class GSTypedResponse
    {
        internal JsonObject json;

        public string JSONString
        {
            get { return json.ToJsonString(); }
        }

        public bool HasErrors
        {
            get { return json["error"] != null; }
        }

        public GSData Errors
        {
            get { return Part("error"); }
        }

        public GSData ScriptData
        {
            get { return Part("scriptData"); }
        }

        private GSData Part(string name)
        {
            JsonObject part = json[name] as JsonObject;
            return part == null ? null : new GSData(part);
        }
    }

    public class GSTypedRequest<RequestType, ResponseType> where ResponseType : GSTypedResponse, new()
    {
        protected JsonObject request = new JsonObject();

        protected GSTypedRequest(string type)
        {
            request["@class"] = type;
        }

        protected RequestType Set(string key, JsonNode value)
        {
            request[key] = value;
            return (RequestType)(object)this;
        }

        public void Send(Action<ResponseType> callback)
        {
            ResponseType response = new ResponseType { json = GSServer.Answer(request) };
            GS.GSPlatform.ExecuteOnMainThread(() => callback(response));
        }
    }
}

namespace GameSparks.Api.Requests
{
    public class AuthenticationRequest : GSTypedRequest<AuthenticationRequest, AuthenticationResponse>
    {
        public AuthenticationRequest() : base(".AuthenticationRequest")
        {
        }

        public AuthenticationRequest SetUserName(string userName) { return Set("userName", userName); }
        public AuthenticationRequest SetPassword(string password) { return Set("password", password); }
    }

    public class RegistrationRequest : GSTypedRequest<RegistrationRequest, RegistrationResponse>
    {
        public RegistrationRequest() : base(".RegistrationRequest")
        {
        }

        public RegistrationRequest SetUserName(string userName) { return Set("userName", userName); }
        public RegistrationRequest SetPassword(string password) { return Set("password", password); }
        public RegistrationRequest SetDisplayName(string displayName) { return Set("displayName", displayName); }
    }

    /// <summary>
    /// Has no setters and is always refused by GSServer, while the SDK's request takes a device id
    /// and OS and signs that device's player in.
    /// </summary>
    public class DeviceAuthenticationRequest : GSTypedRequest<DeviceAuthenticationRequest, AuthenticationResponse>
    {
        public DeviceAuthenticationRequest() : base(".DeviceAuthenticationRequest")
        {
        }
    }

    public class LogEventRequest : GSTypedRequest<LogEventRequest, LogEventResponse>
    {
        public LogEventRequest() : base(".LogEventRequest")
        {
        }

        public LogEventRequest SetEventKey(string eventKey) { return Set("eventKey", eventKey); }
        public LogEventRequest SetEventAttribute(string name, string value) { return Set(name, value); }
        public LogEventRequest SetEventAttribute(string name, GSData value) { return Set(name, value.node.DeepClone()); }
    }

    public class LeaderboardDataRequest : GSTypedRequest<LeaderboardDataRequest, LeaderboardDataResponse>
    {
        public LeaderboardDataRequest() : base(".LeaderboardDataRequest")
        {
        }

        public LeaderboardDataRequest SetLeaderboardShortCode(string shortCode) { return Set("leaderboardShortCode", shortCode); }
        public LeaderboardDataRequest SetEntryCount(long entryCount) { return Set("entryCount", entryCount); }
    }

    public class AroundMeLeaderboardRequest : GSTypedRequest<AroundMeLeaderboardRequest, AroundMeLeaderboardResponse>
    {
        public AroundMeLeaderboardRequest() : base(".AroundMeLeaderboardRequest")
        {
        }

        public AroundMeLeaderboardRequest SetLeaderboardShortCode(string shortCode) { return Set("leaderboardShortCode", shortCode); }
        public AroundMeLeaderboardRequest SetEntryCount(long entryCount) { return Set("entryCount", entryCount); }
    }
}

namespace GameSparks.Api.Responses
{
    public class AuthenticationResponse : GSTypedResponse
    {
        public string UserId
        {
            get { return (string)json["userId"]; }
        }
    }

    public class RegistrationResponse : AuthenticationResponse
    {
    }

    public class LogEventResponse : GSTypedResponse
    {
    }

    public class LeaderboardDataResponse : GSTypedResponse
    {
        public GSEnumerable<LeaderboardData> Data
        {
            get { return new GSEnumerable<LeaderboardData>(json["data"].AsArray().Select(entry => new LeaderboardData(entry.AsObject())).ToList()); }
        }
    }

    public class AroundMeLeaderboardResponse : LeaderboardDataResponse
    {
    }

    public class LeaderboardData
    {
        private JsonObject entry;

        internal LeaderboardData(JsonObject entry)
        {
            this.entry = entry;
        }

        public long? Rank
        {
            get { return (long?)entry["rank"]; }
        }

        public string UserId
        {
            get { return (string)entry["userId"]; }
        }

        public JsonObject JSONData
        {
            get { return entry; }
        }

        public long? GetNumberValue(string name)
        {
            return (long?)entry[name];
        }
    }
}
