/*
 * Wraps the GameSparks client: it signs the player in with an account derived from the device
 * identifier, registers that account when the server does not recognise it, posts player and match
 * data as log events, checks a server-side version and reads leaderboards. Each request is sent
 * asynchronously, and its outcome is reported only through optional callbacks. Some methods check
 * GS.Available or GS.Authenticated and, when not ready, subscribe to the matching GS event and
 * call themselves again once it fires. Every successful sign-in or registration stores the
 * returned user id in the shared static myId and in PlayerPrefs under "myId", and the MyRank
 * leaderboard relies on that id.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameSparks.Core;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;
using GameSparks.Api;
using System;
using System.Text;

public class GameSparksManager : Singleton<GameSparksManager>
{
    private bool isSaving;
    /// <summary>
    /// Most recent log lines, trimmed by HandleLog so that it holds at most 31 entries.
    /// </summary>
    Queue<string> myLogQueue = new Queue<string>();
    /// <summary>
    /// Text of myLogQueue joined newest first, rebuilt after every log line.
    /// </summary>
    string myLog = "";
    /// <summary>
    /// User id of the signed-in player, shared by every instance; it starts empty and is
    /// overwritten by each successful authentication or registration response.
    /// </summary>
    static string myId = "";
    public void Init()
    {
        // Keeps this component's GameObject across scene loads.
        DontDestroyOnLoad(this);
    }
    /// <summary>
    /// Runs action now if the client is available; otherwise registers a one-shot handler that
    /// removes itself on the next GameSparksAvailable event and calls this method again, so
    /// availability is rechecked and the wait repeats if it is still false.
    /// </summary>
    public void WaitAvailableAction(Action action)
    {
        if (GS.Available)
        {
            action();
        }
        else
        {
            // Declared as null first because the lambda refers to itself in order to unsubscribe.
            Action<bool> handler = null;
            handler = (available) =>
            {
                GS.GameSparksAvailable -= handler;
                WaitAvailableAction(action);
            };
            GS.GameSparksAvailable += handler;
        }
    }
    public void WaitAuthenticationAction(Action action)
    {
        if (GS.Authenticated)
        {
            action();
        }
        else
        {
            Action<string> handler = null;
            // Unlike the availability wait, this handler stays subscribed through authentication
            // events that leave GS.Authenticated false, and detaches only once it is true.
            handler = (authentication) =>
            {
                if (GS.Authenticated)
                {
                    GS.GameSparksAuthenticated -= handler;
                    WaitAuthenticationAction(action);
                }
            };
            GS.GameSparksAuthenticated += handler;
        }
    }
    /// <summary>
    /// Signs in with the device identifier as user name. An UNRECOGNISED error registers the same
    /// identifier with display name "-" and then signs in again, passing success along; LOCKED
    /// shows a notice; any other error calls nothing. On success, success runs before myId is
    /// updated, so GetMySparksId inside it still returns the previous id.
    /// </summary>
    public void PlayerAuthentication(Action success = null, bool ReAuthentication = false)
    {
        // Password is RC4 applied to the Base64 of the UTF-8 identifier, keyed with the identifier
        // plus "!", and returned as Base64; registration derives it the same way so the two match.
        new AuthenticationRequest()
            .SetUserName(DeviceUniqueIdentifier.Id)
            .SetPassword(RC4Encrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(DeviceUniqueIdentifier.Id)), DeviceUniqueIdentifier.Id + "!", true))
            .Send((response) =>
            {
                HandleLog("PlayerAuthentication.JSON:" + response.JSONString);
                HandleLog("PlayerAuthentication.HasErrors:" + response.HasErrors.ToString());
                HandleLog("PlayerAuthentication.UserId:" + response.UserId);

                if (response.HasErrors)
                {
                    var errorNoti = response.Errors.GetString("DETAILS");
                    switch (errorNoti)
                    {
                        case "UNRECOGNISED":
                            RegisterPlayer(DeviceUniqueIdentifier.Id, "-", success);
                            break;
                        case "LOCKED":
                            NotiBoard.OpenNoti("Cảnh báo", "Đăng nhập sai liên tục!", null);
                            break;
                    }
                }
                else
                {
                    if (success != null)
                        success();

                    myId = response.UserId;
                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }

            });
    }

    /// <summary>
    /// Registers the device identifier with display name "-" and the same derived password as
    /// PlayerAuthentication; on success it stores the new user id, and it does not sign in
    /// afterwards.
    /// </summary>
    void RegisterPlayer()
    {
        new RegistrationRequest()
            .SetDisplayName("-")
            .SetUserName(DeviceUniqueIdentifier.Id)
            .SetPassword(RC4Encrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(DeviceUniqueIdentifier.Id)), DeviceUniqueIdentifier.Id + "!", true))

            .Send((response) =>
            {

                HandleLog("RegisterPlayer.JSON:" + response.JSONString);
                HandleLog("RegisterPlayer.HasErrors:" + response.HasErrors.ToString());
                HandleLog("RegisterPlayer.UserId:" + response.UserId);

                if (!response.HasErrors)
                {
                    myId = response.UserId;

                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }
            });
    }

    /// <summary>
    /// Registers userName with a password derived the same way as at sign-in, then calls
    /// PlayerAuthentication(userName, done) whether or not registration failed, so a name that is
    /// already registered still gets signed in. myId is set from the registration response after
    /// the sign-in request has gone out, and the sign-in response overwrites it later if that
    /// succeeds.
    /// </summary>
    void RegisterPlayer(string userName, string displayName, Action done)
    {
        new RegistrationRequest()
            .SetDisplayName(displayName)
            .SetUserName(userName)
            .SetPassword(RC4Encrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(userName)), userName + "!", true))

            .Send((response) =>
            {

                HandleLog("RegisterPlayer.JSON:" + response.JSONString);
                HandleLog("RegisterPlayer.HasErrors:" + response.HasErrors.ToString());
                HandleLog("RegisterPlayer.UserId:" + response.UserId);

                PlayerAuthentication(userName, done);

                if (!response.HasErrors)
                {
                    myId = response.UserId;

                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }
            });
    }
    /// <summary>
    /// Signs userName in with the derived password. done is called as soon as any response arrives,
    /// errors included, and before myId is updated.
    /// </summary>
    public void PlayerAuthentication(string userName, Action done)
    {
        new AuthenticationRequest()
            .SetUserName(userName)
            .SetPassword(RC4Encrypt(Convert.ToBase64String(Encoding.UTF8.GetBytes(userName)), userName + "!", true))
            .Send((response) =>
            {
                HandleLog("PlayerAuthentication.JSON:" + response.JSONString);
                HandleLog("PlayerAuthentication.HasErrors:" + response.HasErrors.ToString());
                HandleLog("PlayerAuthentication.UserId:" + response.UserId);

                done();

                if (!response.HasErrors)
                {
                    myId = response.UserId;

                    Debug.Log("Change my id: " + myId);
                    PlayerPrefs.SetString("myId", myId);
                    PlayerPrefs.Save();
                }

            });
    }

    /// <summary>
    /// Posts a SAVE_PLAYER event carrying xu, name and avatarId as the XU, NAME and AVATAR_ID
    /// string attributes, with newlines stripped from the name. The result is only logged, and it
    /// clears isSaving.
    /// </summary>
    public void SavePlayer(string name, long xu, int avatarId)
    {
        var request = new LogEventRequest();
        request.SetEventKey("SAVE_PLAYER");
        request.SetEventAttribute("XU", xu.ToString());
        request.SetEventAttribute("NAME", name.Replace("\n", ""));
        request.SetEventAttribute("AVATAR_ID", avatarId.ToString());

        request.Send((response) =>
        {
            isSaving = false;
            if (!response.HasErrors)
            {
                Debug.Log("Score Posted Successfully...");
            }
            else
            {
                Debug.Log("Error Posting Score...");
            }
        });
    }

    /// <summary>
    /// Uploads each match stored as a JSON array under the PlayerPrefs key "savedMatchs", one
    /// save_match event per element, and returns at once if the stored value is not an array.
    /// success or failed runs once per match, so it can be called several times. count tracks
    /// outstanding responses; when the last one arrives, the array minus the accepted matches is
    /// written back, so rejected matches stay for a later call. Example: three stored and one
    /// rejected leaves a one-element array.
    /// </summary>
    public void SaveMatch(Action success = null, Action failed = null)
    {
        var SavedMatch = new JSONObject(PlayerPrefs.GetString("savedMatchs"));
        if (!SavedMatch.IsArray)
            return;

        int count = SavedMatch.list.Count;

        foreach (var json in SavedMatch.list)
        {
            var request = new LogEventRequest();
            request.SetEventKey("save_match");
            request.SetEventAttribute("match", new GSRequestData(json.ToString()));

            request.Send((response) =>
            {
                if (!response.HasErrors)
                {
                    Debug.Log("Save Match Successfully...");

                    if (success != null)
                        success();

                    // Removing the accepted match here keeps it out of the array written back once
                    // count reaches zero.
                    SavedMatch.list.Remove(json);
                    count--;
                    Debug.Log("Saved json: " + json.ToString());
                    if (count <= 0)
                    {
                        PlayerPrefs.SetString("savedMatchs", SavedMatch.ToString());
                        PlayerPrefs.Save();
                    }
                }
                else
                {
                    Debug.Log("Error Posting Score...");
                    if (failed != null)
                        failed();
                    count--;
                    if (count <= 0)
                    {
                        PlayerPrefs.SetString("savedMatchs", SavedMatch.ToString());
                        PlayerPrefs.Save();
                    }
                }
            });
        }
    }

    /// <summary>
    /// Signs in anonymously by device when the client is available and not yet signed in. If the
    /// client is not available, it waits for the next GameSparksAvailable event and retries; if the
    /// player is already signed in, it does nothing.
    /// </summary>
    void DeviceAuthentication()
    {
        if (GS.Available && !GS.Authenticated)
        {
            new DeviceAuthenticationRequest()
                .Send((response) =>
                {
                    HandleLog("DeviceAuthenticationRequest.JSON:" + response.JSONString);
                    HandleLog("DeviceAuthenticationRequest.HasErrors:" + response.HasErrors.ToString());
                    HandleLog("DeviceAuthenticationRequest.UserId:" + response.UserId);

                    if (!response.HasErrors)
                    {
                        myId = response.UserId;

                        Debug.Log("Change my id: " + myId);
                        PlayerPrefs.SetString("myId", myId);
                        PlayerPrefs.Save();
                    }

                });
            // Returning here stops the branch below from also subscribing a retry, because
            // GS.Authenticated is still false right after sending.
            return;
        }

        if (!GS.Authenticated)
        {
            Action<bool> handler = null;
            handler = (available) =>
            {
                GS.GameSparksAvailable -= handler;
                DeviceAuthentication();
            };
            GS.GameSparksAvailable += handler;
        }
    }

    /// <summary>
    /// Defers the append to the main thread through the GameSparks platform, so myLogQueue and
    /// myLog are changed only there.
    /// </summary>
    void HandleLog(string logString)
    {
        GS.GSPlatform.ExecuteOnMainThread(() =>
        {
            HandleLog(logString, null, LogType.Log);
        });
    }

    /// <summary>
    /// Drops the oldest line once more than 30 are held, then appends, so the queue peaks at 31.
    /// myLog is rebuilt by prepending each line from oldest to newest, so the newest ends up first:
    /// lines a then b give "b\n\na\n\n".
    /// </summary>
    void HandleLog(string logString, string stackTrace, LogType logType)
    {
        if (myLogQueue.Count > 30) { myLogQueue.Dequeue(); }
        myLogQueue.Enqueue(logString);

        myLog = "";
        foreach (string line in myLogQueue.ToArray())
        {
            myLog = line + "\n\n" + myLog;
        }
    }

    /// <summary>
    /// Posts the same SAVE_PLAYER event as the other overload, but reads XU, NAME and AVATAR_ID
    /// from the ZPlayerPrefs keys chipPlayer, playerName and nameAvatar, and reports the result
    /// through the callbacks.
    /// </summary>
    public void SavePlayer(Action actionSuccess = null, Action actionFailed = null)
    {
        var request = new LogEventRequest();
        request.SetEventKey("SAVE_PLAYER");
        request.SetEventAttribute("XU", ZPlayerPrefs.GetLong("chipPlayer").ToString());
        request.SetEventAttribute("NAME", ZPlayerPrefs.GetString("playerName").Replace("\n", ""));
        request.SetEventAttribute("AVATAR_ID", ZPlayerPrefs.GetInt("nameAvatar").ToString());

        request.Send((response) =>
        {
            if (!response.HasErrors)
            {
                if (actionSuccess != null)
                    actionSuccess();
            }
            else
            {
                Debug.Log("Error Posting Score..." + response.Errors.ToString());
                if (actionFailed != null)
                    actionFailed();
            }

        });
    }

    /// <summary>
    /// Sends UPDATE_VERSION and stores nowVersion and newFeatures from the script data in
    /// PlayerPrefs. actionSuccess runs for any error-free response, even when the values were not
    /// stored.
    /// </summary>
    public void CheckUpdateVersion(Action actionSuccess = null, Action actionFailed = null)
    {
        new LogEventRequest()
            .SetEventKey("UPDATE_VERSION")
            .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        try
                        {
                            var nowVersion = response.ScriptData.GetString("nowVersion");
                            var newFeatures = response.ScriptData.GetString("newFeatures");

                            //Check Version Format
                            Version testVersion = new Version(nowVersion);

                            // Reached only if System.Version accepted nowVersion; null, or text
                            // without two to four numeric parts such as "1" or "abc", throws and
                            // skips these writes, while "1.2.3" passes.
                            PlayerPrefs.SetString("nowVersion", nowVersion);
                            PlayerPrefs.SetString("newFeatures", newFeatures);
                            PlayerPrefs.Save();
                            Debug.Log("Now Version: " + nowVersion);
                        }
                        catch (Exception ex)
                        {
                            Debug.Log("Error format version: " + ex);
                        }
                        if (actionSuccess != null)
                            actionSuccess();
                    }
                    else
                    {
                        Debug.Log("Error Posting Score..." + response.Errors);
                        if (actionFailed != null)
                            actionFailed();
                    }

                });
    }

    /// <summary>
    /// Sends the fix_game event and reports the outcome through the callbacks; the response data is
    /// not read.
    /// </summary>
    public void SpecialVersion(Action actionSuccess = null, Action actionFailed = null)
    {
        new LogEventRequest()
            .SetEventKey("fix_game")
            .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        try
                        {
                            Debug.Log("Special Complete");
                        }
                        catch (Exception ex)
                        {
                            Debug.Log("Error format version: " + ex);
                        }
                        if (actionSuccess != null)
                            actionSuccess();
                    }
                    else
                    {
                        Debug.Log("Error Posting Score..." + response.Errors);
                        if (actionFailed != null)
                            actionFailed();
                    }
                });
    }

    /// <summary>
    /// Loads up to 100 entries from the LEADERBOARD short code and passes them to actionSuccess as
    /// a SortedDictionary together with typeLeader. Top keys entries by absolute rank; MyRank keys
    /// them by position within the player's block of 100 ranks. When not signed in, the call waits
    /// until GameSparksAuthenticated reports a signed-in player and then repeats with the same
    /// arguments. An empty result calls neither callback.
    /// </summary>
    public void SyncLeader(TypeLeader typeLeader, Action<SortedDictionary<int, LeaderBoard>, TypeLeader> actionSuccess = null, Action actionFailed = null)
    {
        switch (typeLeader)
        {
            case TypeLeader.Top:
                if (GS.Authenticated)
                {
                    new LeaderboardDataRequest()
                    .SetLeaderboardShortCode("LEADERBOARD")
                        .SetEntryCount(100)
                        .Send((response) =>
                        {
                            if (!response.HasErrors)
                            {
                                var topLeader = new SortedDictionary<int, LeaderBoard>();
                                foreach (var data in response.Data)
                                {
                                    // Entries that share a rank overwrite each other, so the last
                                    // one with that rank wins.
                                    var rank = (int)data.Rank.Value;
                                    topLeader[rank] = new LeaderBoard();
                                    topLeader[rank].DisplayName = data.JSONData["NAME"].ToString();
                                    topLeader[rank].ChipPlayer = data.GetNumberValue("XU").Value;
                                    topLeader[rank].AvatarID = (int)data.GetNumberValue("AVATAR_ID").Value;
                                    topLeader[rank].Rank = rank;
                                    topLeader[rank].UserId = data.UserId;
                                }
                                if (actionSuccess != null && topLeader.Count > 0)
                                {
                                    actionSuccess(topLeader, typeLeader);
                                }
                            }
                            else
                            {
                                Debug.Log("Error Retrieving Leaderboard Data..." + response.Errors);
                                if (actionFailed != null)
                                    actionFailed();
                            }
                        });
                }
                else
                {
                    // Same self-removing authentication wait as WaitAuthenticationAction, retrying
                    // this whole call.
                    Action<string> handler = null;
                    handler = (authetication) =>
                    {
                        if (GS.Authenticated)
                        {
                            GS.GameSparksAuthenticated -= handler;
                            SyncLeader(typeLeader, actionSuccess, actionFailed);
                        }
                    };
                    GS.GameSparksAuthenticated += handler;
                }
                break;
            case TypeLeader.MyRank:
                if (GS.Authenticated)
                {
                    new AroundMeLeaderboardRequest()
                        .SetLeaderboardShortCode("LEADERBOARD")
                        .SetEntryCount(100)
                        .Send((response) =>
                        {
                            if (!response.HasErrors)
                            {
                                // Stays 0 when no entry matches myId, for example before any
                                // sign-in has stored an id, which gives fromRank 1 below.
                                int rankPlayer = 0;
                                int numberPlayer = 0;
                                foreach (var data in response.Data)
                                {
                                    if (data.UserId == myId)
                                    {
                                        rankPlayer = (int)data.Rank.Value;
                                    }
                                    numberPlayer++;
                                }
                                // Integer division snaps the player's rank to the first rank of
                                // its hundred: 250 gives (249 / 100) * 100 + 1 = 201, and 100
                                // gives 1. toRank spans at most 99 more: with 100 entries it is
                                // 300, with 40 entries 241.
                                int fromRank = ((rankPlayer - 1) / 100 * 100) + 1;
                                int toRank = fromRank + ((numberPlayer > 99) ? 99 : numberPlayer);
                                var topLeader = new SortedDictionary<int, LeaderBoard>();
                                foreach (var data in response.Data)
                                {
                                    var rank = (int)data.Rank.Value;
                                    if (rank >= fromRank && rank <= toRank)
                                    {
                                        // Keys restart at 1 within the block, so rank 250 with
                                        // fromRank 201 is stored under 50; Rank keeps the absolute
                                        // value.
                                        topLeader[rank - fromRank + 1] = new LeaderBoard();
                                        topLeader[rank - fromRank + 1].DisplayName = data.JSONData["NAME"].ToString();
                                        topLeader[rank - fromRank + 1].ChipPlayer = data.GetNumberValue("XU").Value;
                                        topLeader[rank - fromRank + 1].AvatarID = (int)data.GetNumberValue("AVATAR_ID").Value;
                                        topLeader[rank - fromRank + 1].Rank = rank;
                                        topLeader[rank - fromRank + 1].UserId = data.UserId;
                                    }
                                }
                                if (actionSuccess != null && topLeader.Count > 0)
                                {
                                    actionSuccess(topLeader, typeLeader);
                                }
                            }
                            else
                            {
                                Debug.Log("Error Retrieving Leaderboard Data..." + response.Errors);
                                if (actionFailed != null)
                                    actionFailed();
                            }
                        });
                }
                else
                {
                    Action<string> handler = null;
                    handler = (authetication) =>
                    {
                        if (GS.Authenticated)
                        {
                            GS.GameSparksAuthenticated -= handler;
                            SyncLeader(typeLeader, actionSuccess, actionFailed);
                        }
                    };
                    GS.GameSparksAuthenticated += handler;
                }
                break;
        }
    }
    /// <summary>
    /// Sends the thuong_tet event and calls actionSuccess only when the script data has a result
    /// field equal to "success"; an error-free response with any other result calls neither
    /// callback.
    /// </summary>
    public void ThuongTet(Action actionSuccess = null, Action actionFailed = null)
    {
        new LogEventRequest()
            .SetEventKey("thuong_tet")
            .Send((response) =>
            {
                if (!response.HasErrors)
                {
                    var json = new JSONObject(response.ScriptData.JSON);
                    if (json.GetField("result").str == "success" && actionSuccess != null)
                    {
                        actionSuccess();
                    }
                }
                else
                {
                    if (actionFailed != null)
                        actionFailed();
                }
            });
    }

    /// <summary>
    /// Applies the RC4 stream cipher to the UTF-8 bytes of value, keyed with the UTF-8 bytes of
    /// keyS, and returns the result as Base64 or as UTF-8 text. keyS must be non-empty because the
    /// key index takes i modulo its length; every caller here appends "!", so the key has at least
    /// one byte.
    /// </summary>
    string RC4Encrypt(string value, string keyS, bool base64)
    {
        byte[] key = Encoding.UTF8.GetBytes(keyS);
        byte[] text = Encoding.UTF8.GetBytes(value);

        int[] s = new int[256];
        int[] k = new int[256];

        for (int i = 0; i < 256; i++)
        {
            s[i] = i;
            // The key repeats to fill 256 slots: a 3-byte key gives k = key[0], key[1], key[2],
            // key[0] and so on.
            k[i] = key[i % key.GetLength(0)];
        }
        int j = 0;

        // Key scheduling: each slot swaps with one chosen from the running sum of state and key
        // bytes, which leaves s a permutation of 0 to 255.
        for (int i = 0; i < 256; i++)
        {
            j = (j + s[i] + k[i]) % 256;
            int temp = s[i];
            s[i] = s[j];
            s[j] = temp;
        }

        int n = 0, m = 0;

        // Keystream: n steps through the state, m moves on by s[n], the two entries swap, and the
        // byte at s[n] + s[m] is XORed into the text. Running the same key over the output again
        // restores the input.
        for (int i = 0; i < text.GetLength(0); i++)
        {
            n = (n + 1) % 256;
            m = (m + s[n]) % 256;
            int temp = s[n];
            s[n] = s[m];
            s[m] = temp;
            int t = (s[n] + s[m]) % 256;

            text[i] = (byte)(text[i] ^ s[t]);
        }
        if (base64)
            return Convert.ToBase64String(text);
        else
            return System.Text.Encoding.UTF8.GetString(text);
    }



    /// <summary>
    /// Returns the shared id from the last successful sign-in or registration in this session; it
    /// is empty until one completes, because the PlayerPrefs copy is not read back here.
    /// </summary>
    public static string GetMySparksId()
    {
        return myId;
    }
}
