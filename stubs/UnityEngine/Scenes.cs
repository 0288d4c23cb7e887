// Stand-in for UnityEngine.SceneManagement: LoadScene runs the builder that the host registered
// under that name (see Engine.RegisterScene), after destroying what was not kept on load.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.SceneName };
        }
    }
}
