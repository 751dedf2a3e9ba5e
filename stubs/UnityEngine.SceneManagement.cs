// Stand-in for Unity's scene manager, which can't run here: scenes load at the next frame, see
// Engine.cs.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { buildIndex = Engine.sceneIndex, name = Engine.scenes[Engine.sceneIndex].name };
        }
    }
}
