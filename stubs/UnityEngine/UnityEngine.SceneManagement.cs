// Stand-in for Unity's scene manager (UnityEngine.SceneManagement), which can't be had here:
// a load prints the scene that would load and records it; the world stays as it is.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        static Scene activeScene;

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(new Scene { buildIndex = sceneBuildIndex });
        }

        public static void LoadScene(string sceneName)
        {
            Load(new Scene { name = sceneName, buildIndex = -1 });
        }

        static void Load(Scene scene)
        {
            activeScene = scene;
            Console.WriteLine("Loading scene " + (scene.name ?? scene.buildIndex.ToString()));
        }
    }
}
