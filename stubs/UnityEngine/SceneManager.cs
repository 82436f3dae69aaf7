// Stand-in for the Unity engine's scene manager: the example adds the scenes in build order, and a
// load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return Runner.scenes.Count; }
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Runner.scenes[Runner.active].name };
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Runner.pending = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            Runner.pending = Runner.scenes.FindIndex(s => s.name == sceneName);
        }
    }
}
