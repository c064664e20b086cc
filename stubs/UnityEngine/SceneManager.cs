// Stand-in for the Unity engine: scene loading over the scenes the host registers, and the Networking namespace.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}

namespace UnityEngine.Networking
{
    public static class NetworkingPlaceholder { }
}
