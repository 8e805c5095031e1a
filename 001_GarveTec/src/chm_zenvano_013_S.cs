/*
 * Configures this demo lab scene when it starts: the camera view and background, the scene and
 * title names, a prompt message, and the mouse state. CXSY reloads the same scene, after clearing
 * links and resetting Lab3D, by using the name stored in Start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class chm_zenvano_013_S : MonoBehaviour
{
    int istate;
    public GameObject buttonCXSY;

    private void Start()
    {
        // These "1" fields are assigned before initCamrea is called with slot argument 1, so they
        // must stay ahead of that call.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.29f, -0.61f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.22f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find(LocalizationManager.getStringByKey("w9f72ce51")).GetComponent<Camera>(), 1);
        // CXSY reloads whatever this holds, so it must match this scene's name.
        Lab3D.currentSceneName = "chm_zenvano_013_S";
        Lab3D.currentSceneTitleName = "演示：查默尔效应";
        Lab3D.currentSceneNotesName = LocalizationManager.getStringByKey("w37a644d1");
        Lab3D.titleNamePY = "查默尔效应";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        _MessageTiShi_S._instance.ShowMessage(LocalizationManager.getStringByKey("sEP14W0DH-j1ukgD"), "（小车在拉力的作用下由初速为0做匀加速直线运动。若由于某种原因，拉力突然消失，小车将做什么运动？※点击红色方框，可以得到答案。）");
        Lab3D.mouseState = 0;
    }
    void Update()
    {
    }

    public void CXSY()
    {
        // Links are removed and Lab3D is reset before loading, so the reloaded scene starts
        // without the previous state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
