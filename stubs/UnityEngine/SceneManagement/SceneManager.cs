// Stand-in for Unity's SceneManagement (not available here): no scene files exist, so there is one scene, the running one.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = "Main" };
    }
}
