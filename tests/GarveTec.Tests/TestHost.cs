using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene graph for the process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the program's behaviours as the Player does and records what they log.</summary>
public sealed class TestHost : System.IDisposable
{
    public readonly List<string> Log = new List<string>();

    public TestHost()
    {
        // A fresh scene: every object left by an earlier test is cleared, as a scene load does.
        SceneManager.LoadScene("Test");
        Scheduler.RunFrame();
        Debug.logged += OnLog;
    }

    void OnLog(string text, LogType type) { Log.Add(text); }

    public static T Spawn<T>(string name = null) where T : MonoBehaviour
    {
        return new GameObject(name ?? typeof(T).Name, typeof(T)).GetComponent<T>();
    }

    /// <summary>Scene object names come through the hidden-strings stand-in, which answers with the key.</summary>
    public static string S(int key) { return JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(key); }

    /// <summary>A child object as its prefab holds it, at a local position under its parent.</summary>
    public static GameObject Child(GameObject parent, string name, Vector3 localPosition = default(Vector3))
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        go.transform.localPosition = localPosition;
        return go;
    }

    public static GameObject Child(GameObject parent, int key, Vector3 localPosition) { return Child(parent, S(key), localPosition); }

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++) Scheduler.RunFrame();
    }

    /// <summary>Forms a precipitate of the type B list in the container and plays one frame of the lab.</summary>
    public void FormTypeBPrecipitate(LabObjectChem lab)
    {
        ChemYP solid = new ChemYP { symbol = S(71202), wutai = S(24120), i_wutai = ChemCommon.WUTAI_GUTI, fenziliang = 143f, midu = 5f };
        lab.chemContainer.AddYP(solid, 0.001f);
        lab.chemContainer.chendian_mol_add[lab.chemContainer.yp.IndexOf(solid)] = 5e-5f;
        Lab3D.iPlayStation = 1;
        try { Frames(1); }
        finally { Lab3D.iPlayStation = 0; }
    }

    public void Dispose() { Debug.logged -= OnLog; }
}
