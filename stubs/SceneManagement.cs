/*
 * Stand-in for Unity's scene manager (UnityEngine.SceneManagement). Loading a scene runs the builder
 * that the start registered under its name (Engine.RegisterScene) and wakes its objects; unloading it
 * destroys them. New objects go to the active scene.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Additive
    }

    public class Scene
    {
        public string name;
        public int buildIndex;

        internal List<GameObject> Roots()
        {
            return Engine.objects.Where(o => o.transform.parent == null && o.scene == this).ToList();
        }
    }

    public static class SceneManager
    {
        internal static List<Scene> loaded = new List<Scene>();
        internal static Scene active;

        public static int sceneCount
        {
            get { return loaded.Count; }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }

        /// <summary>
        /// This stub always sets the scene and returns true, unlike Unity, which returns false for
        /// a scene that is not loaded.
        /// </summary>
        public static bool SetActiveScene(Scene scene)
        {
            active = scene;
            return true;
        }

        public static Scene GetSceneAt(int index)
        {
            return loaded[index];
        }

        /// <summary>
        /// The scene is built and woken before this returns, unlike Unity, which loads it over
        /// later frames.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            Scene scene = new Scene { name = sceneName, buildIndex = Engine.sceneNames.IndexOf(sceneName) };
            loaded.Add(scene);
            if (active == null)
                active = scene;
            Engine.building = scene;
            Engine.sceneBuilders[scene.buildIndex]();
            Engine.building = null;
            Engine.Print("== " + sceneName + " loaded");
            foreach (GameObject root in scene.Roots())
                Engine.Wake(root);
            return new AsyncOperation();
        }

        public static AsyncOperation UnloadSceneAsync(int sceneBuildIndex)
        {
            Scene scene = loaded.First(s => s.buildIndex == sceneBuildIndex);
            foreach (GameObject root in scene.Roots())
                Engine.DestroyNow(root);
            loaded.Remove(scene);
            if (active == scene)
                active = loaded[0];
            Engine.Print("== " + scene.name + " unloaded");
            return new AsyncOperation();
        }
    }
}
