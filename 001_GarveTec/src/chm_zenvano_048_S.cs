/*
 * Sets up the camera, background and scene names for this lab scene when it starts, and CXSY
 * restarts it by clearing links, reinitialising Lab3D and reloading the same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_048_S : MonoBehaviour
{
    private int istate;
    public GameObject buttonCXSY;
    public chm_zenvano_048_S() { }

    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.17f, -0.62f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.15f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "LABJD_046";
        Lab3D.currentSceneTitleName = "LABJD_046_Title";
        Lab3D.currentSceneNotesName = "LABJD_046_Notes";
        Lab3D.titleNamePY = "jd_046_jdBt";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        _MessageTiShi_S._instance.ShowMessage("jdcxsyTS", "jd_046_jdCxsyTT");
        // The scene starts with mouseState 0, a state the scissors' pick-up check does not act on.
        Lab3D.mouseState = 0;
    }

    public void CXSY()
    {
        // Links are cleared and Lab3D is reinitialised before the reload, and currentSceneName,
        // set in Start, names this same scene.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
