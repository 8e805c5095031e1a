// Stand-in for the engine's Application, Screen, Cursor, QualitySettings, RenderSettings and
// PlayerPrefs: settings kept in memory, no window.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }
    public enum CursorMode { Auto, ForceSoftware }

    public static class Application
    {
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string productName { get; set; } = "GarveTec";
        public static int targetFrameRate { get; set; } = -1;
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Always the Linux player, whatever the host; Unity reports the platform it actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isQuitting { get; private set; }
        /// <summary>
        /// Only sets isQuitting and logs, and frames go on running, where Unity would close the
        /// player.
        /// </summary>
        public static void Quit() { isQuitting = true; Debug.Log("Application.Quit"); }
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static void ExternalCall(string functionName, params object[] args) { }
    }

    public struct Resolution
    {
        public int width;
        public int height;
        public int refreshRate;
        public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1600;
        public static int height { get; private set; } = 900;
        public static bool fullScreen { get; set; }
        public static Resolution[] resolutions { get { return new[] { new Resolution { width = 1600, height = 900, refreshRate = 60 }, new Resolution { width = 1920, height = 1080, refreshRate = 60 } }; } }
        /// <summary>
        /// Takes effect at once; Unity applies a resolution change only after the current frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width; Screen.height = height; fullScreen = fullscreen;
            Debug.Log("Screen.SetResolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static Texture2D current { get; private set; }
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { current = texture; }
    }

    public static class QualitySettings
    {
        public static int antiAliasing { get; set; }
        public static bool realtimeReflectionProbes { get; set; }
        public static int qualityLevel { get; private set; }
        public static void SetQualityLevel(int index) { qualityLevel = index; }
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static float reflectionIntensity { get; set; } = 1f;
        public static int reflectionBounces { get; set; } = 1;
        public static Color ambientLight { get; set; }
        public static float ambientIntensity { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only: Save writes nothing and every key is lost when the process ends,
        /// unlike Unity, which stores them on disk.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
    }

    // The displays attached: one, the screen; Activate only marks it active.
    public class Display
    {
        public static Display[] displays { get; } = { new Display() };
        public bool active { get; private set; }
        public int renderingWidth { get { return Screen.width; } }
        public int renderingHeight { get { return Screen.height; } }
        public void Activate() { active = true; }
    }
}
