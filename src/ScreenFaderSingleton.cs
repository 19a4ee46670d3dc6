using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the fader prefab, when there is one, then loads a scene by build index relative to the
/// active one.
/// </summary>
public class ScreenFaderSingleton : Singleton<ScreenFaderSingleton>
{
    public void FadeAndLoadNextLevel()
    {
        FadeAndLoad(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void FadeAndLoadPreviousLevel()
    {
        FadeAndLoad(SceneManager.GetActiveScene().buildIndex - 1);
    }

    public void FadeAndReloadLevel()
    {
        FadeAndLoad(SceneManager.GetActiveScene().buildIndex);
    }

    public void FadeAndQuitApplication()
    {
        Application.Quit();
    }

    private void FadeAndLoad(int buildIndex)
    {
        if (TemporaryGameVars.screenFaderPrefab != null)
        {
            Instantiate(TemporaryGameVars.screenFaderPrefab);
        }
        SceneManager.LoadScene(buildIndex);
    }
}
