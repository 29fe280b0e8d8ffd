// Stand-in for the Unity engine, written from what src/ calls: scene loading. Scene files are not
// written; the example sets the builder that makes a scene's objects.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Host: makes the objects of the scene it is given by name.
        public static Action<string> builder;

        // Every GameObject not kept by DontDestroyOnLoad leaves, the builder makes the new scene's
        // objects, then their Awake runs.
        public static void LoadScene(string sceneName)
        {
            GameObject.scene.Where(g => !g.kept).ToList().ForEach(Object.Destroy);
            int first = GameObject.scene.Count;
            builder(sceneName);
            GameObject.scene.Skip(first).ToList().ForEach(g => g.Awake());
        }
    }
}
