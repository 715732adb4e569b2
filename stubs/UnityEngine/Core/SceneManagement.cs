// Stand-in for UnityEngine.SceneManagement: Scene, LoadSceneMode, SceneManager (the host loads scenes).
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        readonly string sceneName;
        readonly int index;

        internal Scene(string name, int buildIndex)
        {
            sceneName = name;
            index = buildIndex;
        }

        public string name => sceneName;

        public int buildIndex => sceneName == null ? -1 : index;

        public bool IsValid() => sceneName != null;

        public override string ToString() => sceneName ?? "";
    }

    public static class SceneManager
    {
        /// <summary>Raised by the host after a scene's objects have had Awake and OnEnable.</summary>
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static void SetLoaded(Scene scene)
        {
            sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            sceneLoaded = null;
        }
    }
}
