/*
 * Runs at scene start: stores this device's id under "devideId" if nothing is stored yet, then
 * starts a GameSparks login whose callback saves the player, syncs leaders, checks the version and
 * saves the match, and asks the screen fader for the next level.
 */
using UnityEngine;

public class FaderCaller : MonoBehaviour
{
    private void Awake()
    {
        SettingUp();
        InitGameSpark();

        // Runs right away and does not wait for the login callbacks above to finish.
        ScreenFaderSingleton.Instance.FadeAndLoadNextLevel();
        
    }

    private void InitGameSpark()
    {
        GameSparksManager.Instance.PlayerAuthentication(() =>
        {
            GameSparksManager.Instance.SavePlayer(() =>
            {
                if (LeaderManager.Instance != null)
                {
                    LeaderManager.Instance.SyncAllLeader();
                }
            }, null);
            
            GameSparksManager.Instance.CheckUpdateVersion();
            GameSparksManager.Instance.SaveMatch(null, null);
            
        });
    }
    
    private void SettingUp()
    {
        string myDeviceId = DeviceUniqueIdentifier.Id;
        
        if (ZPlayerPrefs.GetString("devideId") == "")
        {
            ZPlayerPrefs.SetString("devideId",myDeviceId);
            ZPlayerPrefs.Save();
        }
        

    }
}
