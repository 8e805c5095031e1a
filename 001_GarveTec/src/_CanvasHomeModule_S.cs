/*
 * Home-screen menu controller: each of five menu entries has a panel, icon, title and subtitle,
 * and matching Enter/Exit handlers switch them between a highlighted and a resting look. Other
 * handlers set the static fields on Chm_Chu_Labs and Lab3D and then load a scene, quit the
 * application, or start an external process. The values for scene names, lab model and process
 * path come from ABTOOL.Setting.nTEYUIVN.wPmPkia with a fixed key. No handler is called inside the
 * class.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _CanvasHomeModule_S : MonoBehaviour
{
    /// <summary>
    /// Background panels, one per entry. Their RGB stays fixed; only alpha is switched between 1
    /// (shown) and 0 (hidden).
    /// </summary>
    public GameObject gmePanelTongBu;
    public GameObject gmePanelLiXue;
    public GameObject gmePanelDianXue;
    public GameObject gmePanelGuangXue;
    public GameObject gmePanelQiCaiGui;

    /// <summary>
    /// Icons: white when highlighted, 0.75 grey when resting.
    /// </summary>
    public GameObject gmeImageTongBu;
    public GameObject gmeImageLiXue;
    public GameObject gmeImageDianXue;
    public GameObject gmeImageGuangXue;
    public GameObject gmeImageQiCaiGui;

    /// <summary>
    /// Titles: white when highlighted, 0.6156863 grey (157/255) when resting.
    /// </summary>
    public GameObject gmeTextTongBu;
    public GameObject gmeTextLiXue;
    public GameObject gmeTextDianXue;
    public GameObject gmeTextGuangXue;
    public GameObject gmeTextQiCaiGui;

    /// <summary>
    /// Subtitles: white when highlighted, 0.7960784 grey (203/255) when resting, a little lighter
    /// than the resting title.
    /// </summary>
    public GameObject gmeSubTongBu;
    public GameObject gmeSubLiXue;
    public GameObject gmeSubDianXue;
    public GameObject gmeSubGuangXue;
    public GameObject gmeSubQiCaiGui;

    public GameObject gmeTextTitle;
    public GameObject gmeTextJuDao;

    void Start()
    {
        // Caps rendering at 120 frames per second for the whole application, not just this scene.
        Application.targetFrameRate = 120;
    }

    void Update()
    {

    }

    public void OnPanelDiscovery()
    {
        // Both names are cleared so nothing from an earlier lab visit is left in these statics
        // when the Laboratory scene reads them.
        Chm_Chu_Labs.currentScene = string.Empty;
        Lab3D.currentSceneNotesName = string.Empty;
        Lab3D.Init();
        // The flag and model are set after Lab3D.Init(), so these are the values in place when the
        // scene loads. This path sets the flag to false; OnPanelTongBuDown sets it to true.
        Lab3D.isCanvasHomeTongBu = false;
        Lab3D.LabModel = ABTOOL.Setting.nTEYUIVN.wPmPkia("PdotEaB4");
        SceneManager.LoadScene("Laboratory");
    }

    public void OnPanelTongBuDown()
    {
        // The returned string is used as the scene name a few lines down, so it must match a scene
        // in the build settings. Unlike OnPanelDiscovery, currentSceneNotesName is not cleared
        // here.
        Chm_Chu_Labs.currentScene = ABTOOL.Setting.nTEYUIVN.wPmPkia("RQmZ2ASq");
        Lab3D.Init();
        Lab3D.isCanvasHomeTongBu = true;
        Lab3D.LabModel = ABTOOL.Setting.nTEYUIVN.wPmPkia("vx1PSoFP");
        SceneManager.LoadScene(Chm_Chu_Labs.currentScene);
    }
    public void OnPanelTongBuEnter()
    {
        // Enter and Exit must stay mirror images: Exit restores every property that Enter changes.
        // Setting panel alpha to 1 shows the dark backdrop (0.1882353 ≈ 48/255 per channel) behind
        // the entry.
        gmePanelTongBu.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 1);
        gmeImageTongBu.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        gmeTextTongBu.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        gmeSubTongBu.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void OnPanelTongBuExit()
    {
        gmeImageTongBu.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f, 1);
        // Only alpha drops to 0, so the panel turns invisible but stays active.
        gmePanelTongBu.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0f);
        gmeTextTongBu.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f, 1);
        gmeSubTongBu.GetComponent<Text>().color = new Color(0.7960784f, 0.7960784f, 0.7960784f, 1);
    }
    public void OnPanelLiXueEnter()
    {
        gmePanelLiXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 1);
        gmeImageLiXue.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        gmeTextLiXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        gmeSubLiXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void OnPanelLiXueExit()
    {
        gmeImageLiXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f, 1);
        gmePanelLiXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0f);
        gmeTextLiXue.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f, 1);
        gmeSubLiXue.GetComponent<Text>().color = new Color(0.7960784f, 0.7960784f, 0.7960784f, 1);
    }
    public void OnPanelDianXueEnter()
    {
        gmePanelDianXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 1);
        gmeImageDianXue.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        gmeTextDianXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        gmeSubDianXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void OnPanelDianXueExit()
    {
        gmeImageDianXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f, 1);
        gmePanelDianXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0f);
        gmeTextDianXue.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f, 1);
        gmeSubDianXue.GetComponent<Text>().color = new Color(0.7960784f, 0.7960784f, 0.7960784f, 1);
    }
    public void OnPanelGuangXueEnter()
    {
        gmePanelGuangXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 1);
        gmeImageGuangXue.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        gmeTextGuangXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        gmeSubGuangXue.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void OnPanelGuangXueExit()
    {
        gmeImageGuangXue.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f, 1);
        gmePanelGuangXue.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0f);
        gmeTextGuangXue.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f, 1);
        gmeSubGuangXue.GetComponent<Text>().color = new Color(0.7960784f, 0.7960784f, 0.7960784f, 1);
    }
    public void OnPanelQiCaiGuiEnter()
    {
        gmePanelQiCaiGui.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 1);
        gmeImageQiCaiGui.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1);
        gmeTextQiCaiGui.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
        gmeSubQiCaiGui.GetComponent<Text>().color = new Color(1f, 1f, 1f, 1);
    }

    public void OnPanelQiCaiGuiExit()
    {
        gmeImageQiCaiGui.GetComponent<Image>().color = new Color(0.75f, 0.75f, 0.75f, 1);
        gmePanelQiCaiGui.GetComponent<Image>().color = new Color(0.1882353f, 0.1882353f, 0.1882353f, 0f);
        gmeTextQiCaiGui.GetComponent<Text>().color = new Color(0.6156863f, 0.6156863f, 0.6156863f, 1);
        gmeSubQiCaiGui.GetComponent<Text>().color = new Color(0.7960784f, 0.7960784f, 0.7960784f, 1);
    }
    public void OnClose()
    {
        // Application.Quit has no effect in the Unity editor; it closes only a built player.
        Application.Quit();
    }
    public void OnFenZiMoXingDown()
    {
        // Starts the external program named by the returned string. Any exception thrown by
        // Process.Start is not caught here.
        Process.Start(ABTOOL.Setting.nTEYUIVN.wPmPkia("FCZkFy6P"));
    }
}
