/*
 * Picks the first scene at launch. Awake collects the scene names flagged as demos and loads the
 * one named by the first command-line argument. Start falls back to Lab_Start otherwise.
 */
using System.Collections.Generic;
using UnityEngine;

public class BeforeStart : MonoBehaviour
{
    /// <summary>
    /// Filled once in Awake from the strUnityNO entries whose isDemo flag is set. Start and
    /// LoadLabScence accept only names in this list.
    /// </summary>
    private List<string> yanShiName = new List<string>();

	// Use this for initialization
	void Awake ()
    {
        Screen.SetResolution(1600, 900, false);
        Chm_Chu_Labs.init();

        for (int i = 0; i < Chm_Chu_Labs.labCount; i++)
        {
            if (Chm_Chu_Labs.isDemo[i])
            {
                yanShiName.Add(Chm_Chu_Labs.strUnityNO[i]);
            }
        }

        // Element 0 is the executable path, so arguments[1] is the first user argument.
        string[] arguments = System.Environment.GetCommandLineArgs();
        if (arguments.Length > 1)
        {
            LoadLabScence(arguments[1]);
        }
    }

    void Start ()
    {
        // Start runs after Awake, so the start scene is loaded only when no demo scene was
        // requested from the command line.
        string[] arguments = System.Environment.GetCommandLineArgs();
        if (arguments.Length > 1 && yanShiName.Contains(arguments[1]))
            return;
        UnityEngine.SceneManagement.SceneManager.LoadScene("Lab_Start");
    }

    public void LoadLabScence(string sceneName)
    {
        UnityEngine.SceneManagement.Scene scene = UnityEngine.SceneManagement.SceneManager.GetActiveScene();
        if (scene.name == sceneName)
            return;

        // This reset also runs for a name that is not in yanShiName, and in that case no scene is
        // loaded afterwards.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        for (int i = 0; i < yanShiName.Count; i++)
        {
            if (sceneName == yanShiName[i])
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName);
        }
    }
}
