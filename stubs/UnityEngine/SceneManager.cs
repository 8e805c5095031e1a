// Stand-in for the engine's scene loading: scenes themselves are not shipped, so loading a scene
// records it as the active one and clears every object that DontDestroyOnLoad did not keep. As in
// the engine, a load takes effect at the start of the next frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
        /// <summary>
        /// Ignored here: setting it false does not hold the load back, while Unity then stops at
        /// 0.9 progress with isDone false.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        public event Action<AsyncOperation> completed;
        internal void Complete() { isDone = true; completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal int handle;
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
        public static bool operator ==(Scene a, Scene b) { return a.handle == b.handle; }
        public static bool operator !=(Scene a, Scene b) { return a.handle != b.handle; }
        public override bool Equals(object other) { return other is Scene s && s.handle == handle; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        static Scene active = new Scene { handle = 1, name = "", buildIndex = 0 };
        static int nextHandle = 2;
        static readonly List<(string name, int index, LoadSceneMode mode, AsyncOperation op)> pending = new List<(string, int, LoadSceneMode, AsyncOperation)>();

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(sceneName, -1, mode); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(null, sceneBuildIndex, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Queue(sceneName, -1, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(sceneName, -1, mode); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Queue(null, sceneBuildIndex, LoadSceneMode.Single); }

        /// <summary>
        /// Any name or index is queued, unlike Unity, which logs an error for a scene missing from
        /// the build.
        /// </summary>
        static AsyncOperation Queue(string name, int index, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            pending.Add((name, index, mode, op));
            return op;
        }

        /// <summary>Carries out the loads queued during the last frame, in the order they were asked for.</summary>
        internal static void ProcessPendingLoads()
        {
            var loads = pending.ToList();
            pending.Clear();
            foreach (var load in loads)
            {
                if (load.mode == LoadSceneMode.Single)
                    foreach (GameObject go in GameObject.All.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList())
                        Object.DestroyImmediate(go);
                string name = load.name ?? ("Scene " + load.index);
                // Additive loads become the active scene too, unlike Unity, which leaves the
                // active scene unchanged for them.
                active = new Scene { handle = nextHandle++, name = name, buildIndex = load.index };
                Time.LevelLoaded();
                Debug.Log("Loaded scene " + name);
                load.op.Complete();
                sceneLoaded?.Invoke(active, load.mode);
            }
        }
    }
}
