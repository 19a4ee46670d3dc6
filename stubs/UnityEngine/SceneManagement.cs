// Stand-in for UnityEngine.SceneManagement: the scenes the host registers with Engine.AddScene, by
// build index and name; a load happens at the end of the frame, as in Unity.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.ActiveScene, name = Engine.ActiveScene < 0 ? "" : Engine.Scenes[Engine.ActiveScene].name };
        }

        public static void LoadScene(int sceneBuildIndex) { Engine.LoadScene(sceneBuildIndex); }

        public static void LoadScene(string sceneName) { Engine.LoadScene(Engine.SceneIndex(sceneName)); }
    }
}
