/*
 * Sets up one lab scene when it starts. It records the scene's names in Lab3D, sets the camera and
 * restart button, then walks Lab3D.labObjs to find the lab objects that match the GameObjects
 * assigned in the Inspector, locks some of their menu entries and fills their containers. The
 * tube's reaction speed is cut at start, and Update restores it once that tube's labRongQi reports
 * isZhenDang. CXSY reloads the scene from scratch.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class chm_zenvano_104_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    LabObjectChem labShiGuan1;
    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;

    public GameObject buttonCXSY;
    void Start()
    {
        // currentSceneName is also the name CXSY reloads, so it must match this scene's name.
        Lab3D.currentSceneName = "lab3d_chm_zenvano_104";//_re_SceneName
        Lab3D.currentSceneNotesName = "_sy104";//_re_SceneName
        Lab3D.currentSceneTitleName = "浓硫酸试验";//_re_SceneName

        Lab3D.titleNamePY = "浓硫酸试验";//_re_PartTitle

        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.19f, 0.0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.21f, -0.47f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.initCamrea(GameObject.Find("CameraLook").GetComponent<Camera>(),1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0.0f);

        // Each lab object is compared by reference to the assigned GameObjects. Update reads
        // labShiGuan1 every frame, so an object matching gmeShiGuan1 must be in Lab3D.labObjs.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiGuan1)
            {
                // Sets every menu state to -1 except index 2, which keeps its value.
                for (int i = 0; i < a.labMenu.iCount; i++)
                {
                    if (i == 2)
                        continue;
                    a.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1 = a as LabObjectChem;
                // Scales the current speed rather than setting it: 1.0 becomes 0.1. Update later
                // sets it to a fixed 1.0.
                labShiGuan1.chemContainer.fanYingSpeed *= 0.1f;
            }
            else if (a.gmeObj == gmeShiJiPing1)
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                    a.labMenu.iMenuState[i] = -1;
                labShiJiPing1 = a as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("水", 50.0f);
                labShiJiPing1.chemContainer.AddYP("氯化钠", 0.2f);
                labShiJiPing1.chemContainer.AddYP("硝酸钾", 0.8f);
                labShiJiPing1.labRongQi.speedXiShuQD = 5.0f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = a as LabObjectChem;
                // The dropper holds the bottle's solution at the same ratio. 0.2 per 50 ml is
                // 0.004 per ml, so 2 ml gets 0.008, and 0.8 per 50 ml gives 0.032.
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("水", 2.0f);
                labShiJiPingDiGuan1.chemContainer.AddYP("氯化钠", 0.008f);
                labShiJiPingDiGuan1.chemContainer.AddYP("硝酸钾", 0.032f);
            }
            else if (a.gmeObj == gmeShiJiPing2)
            {
                for (int i = 2; i < a.labMenu.iCount; i++)
                    a.labMenu.iMenuState[i] = -1;
                labShiJiPing2 = a as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("浓硫酸", 50.0f);
                labShiJiPing2.labRongQi.speedXiShuQD = 5.0f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = a as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("浓硫酸", 2.0f);
            }
        }

        Lab3D.mouseState = 0;
    }

    void Update()
    {
        // Nothing lowers the speed again, so once isZhenDang has been true the tube keeps 1.0.
        if (labShiGuan1.labRongQi.isZhenDang)
        {
            labShiGuan1.chemContainer.fanYingSpeed = 1.0f;
 
        }
    }
    public void CXSY()
    {
        // Lab3D's fields are static and survive LoadScene, so links are cleared and Lab3D
        // re-initialised before the reload.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
