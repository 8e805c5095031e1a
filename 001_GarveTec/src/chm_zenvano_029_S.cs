/*
 * Sets up the scene: the camera pose and background, the title strings and a button position. For
 * the object matching gmeGuangKouPing, it resets the menu states and adds 20 ml of the named entry
 * to its container. CXSY restarts the experiment by clearing links, calling Lab3D.Init1 and
 * reloading this same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class chm_zenvano_029_S : MonoBehaviour
{
    //*变量区域切记勿动*//
    public GameObject gmeGuangKouPing;
    public GameObject zhiTiao;
    LabObjectChem labGuangKouPing;

    public GameObject buttonCXSY;

    private void Start()
    {
        // Camera values are stored in slot 1 before initCamrea reads them for slot 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.18f, -0.41f);

        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.15f, 0);

        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);

        Lab3D.labScene.initCamrea(GameObject.Find("CameraPerson/Head/CameraMainChemistry").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_zenvano_029_S";
        //用于显示场景名*//
        Lab3D.currentSceneTitleName = "天平称量";
        Lab3D.currentSceneNotesName = "CHMGAO029S";
        Lab3D.titleNamePY = "化学观察数据曲线";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // The object is matched by GameObject reference, so the menu reset and the 20 ml addition
        // happen once for each matching entry.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeGuangKouPing)
            {
                //*重置场景菜单树*//
                for (int i = 0; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }

                // 重置实验数据
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP_By_ml("CuSO4CONSO4", 20f);
            }
        }
        Lab3D.mouseState = 0;
    }

    void Update()
    {
    }

    /// <summary>
    /// Lab3D's members are reached statically and outlive the scene load. For that reason, links
    /// are cleared and Init1 runs before the reload.
    /// </summary>
    public void CXSY()
    {
        //*初始化变量切记勿动*//
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_029_S");
    }
}
