/*
 * Sets up one chemistry scene and then watches it each frame. Start configures the camera and
 * scene names, binds each entry in Lab3D.labObjs to the matching public GameObject field, limits
 * its menu items and fills the reagent containers. Update moves labLiangTong when it sits low
 * inside a horizontal window around gmeShiGuanZhiJia, and shows a prompt while labShiGuan holds
 * more than 10 of H2O. CXSY clears links, runs Lab3D.Init1 and reloads the current scene. Update
 * depends on Start having bound labLiangTong and labShiGuan to LabObjectChem objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class chm_zenvano_020_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeLiangTong;
    public GameObject gmeShiJiPingNH3H2O;
    public GameObject gmeShiJiPingDiGuanNH3H2O;
    public GameObject gmeShiGuanZhiJia;
    public GameObject gmeShiJiPingAl2SO43;
    public GameObject gmeShiJiPingDiGuanAl2SO43;
    /// <summary>
    /// Copied into labRongQi.speedXiShuQD of labLiangTong, labShiJiPingNH3H2O and
    /// labShiJiPingAl2SO43 during Start.
    /// </summary>
    public float speedQD;
    LabObjectChem labShiGuan;
    LabObjectChem labLiangTong;
    LabObjectChem labShiJiPingNH3H2O;
    LabObjectChem labShiJiPingDiGuanNH3H2O;
    LabObjectChem labShiJiPingAl2SO43;
    LabObjectChem labShiJiPingDiGuanAl2SO43;

    public GameObject buttonCXSY;
    float time;

    private void Start()
    {
        // The four settings ending in 1 are filled in before initCamrea is called with index 1 on
        // the camera found under the name Cam.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.19f, -0.42f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.17f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Cam").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "化学_高中_020";
        Lab3D.currentSceneTitleName = "化学实验_高中_020";
        Lab3D.currentSceneNotesName = "化学_高中_023";
        Lab3D.titleNamePY = "进行氨气和硫酸铝溶液的喷泉实验";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Objects are matched by reference against the six fields, and an object matching none is
        // left unchanged. Each as cast yields null if the object is not a LabObjectChem.
        foreach (LabObject labObject1 in Lab3D.labObjs)
        {
            if (labObject1.gmeObj == gmeShiGuan)
            {
                for (int i = 0; i < labObject1.labMenu.iCount; i++)
                {
                    // Every menu item except indices 4 and 10 is set to -1. With an iCount of 12,
                    // items 0 to 3, 5 to 9 and 11 change.
                    if (i != 10 && i != 4)
                    {
                        labObject1.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan = labObject1 as LabObjectChem;
            }
            else if (labObject1.gmeObj == gmeLiangTong)
            {
                // Items 0 to 2 keep their state, and each item from index 3 to iCount-1 becomes
                // -1.
                for (int i = 3; i < labObject1.labMenu.iCount; i++)
                {
                    labObject1.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = labObject1 as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = speedQD;
            }
            else if (labObject1.gmeObj == gmeShiJiPingNH3H2O)
            {
                // All menu items are set to 0.
                for (int i = 0; i < labObject1.labMenu.iCount; i++)
                {
                    labObject1.labMenu.iMenuState[i] = 0;
                }
                labShiJiPingNH3H2O = labObject1 as LabObjectChem;
                labShiJiPingNH3H2O.chemContainer.AddYP("NH3·H2O", 1.5f);
                labShiJiPingNH3H2O.labRongQi.speedXiShuQD = speedQD;
            }
            else if (labObject1.gmeObj == gmeShiJiPingDiGuanNH3H2O)
            {
                labShiJiPingDiGuanNH3H2O = labObject1 as LabObjectChem;
                labShiJiPingDiGuanNH3H2O.chemContainer.AddYP_By_ml("NH3·H2O", 2f);
            }
            else if (labObject1.gmeObj == gmeShiJiPingAl2SO43)
            {
                for (int i = 0; i < labObject1.labMenu.iCount; i++)
                {
                    labObject1.labMenu.iMenuState[i] = 0;
                }
                labShiJiPingAl2SO43 = labObject1 as LabObjectChem;
                labShiJiPingAl2SO43.chemContainer.AddYP("Al2(SO4)3", 0.025f);
                labShiJiPingAl2SO43.chemContainer.AddYP_By_ml("H2O", 50f);
                labShiJiPingAl2SO43.labRongQi.speedXiShuQD = speedQD;
            }
            else if (labObject1.gmeObj == gmeShiJiPingDiGuanAl2SO43)
            {
                labShiJiPingDiGuanAl2SO43 = labObject1 as LabObjectChem;
                labShiJiPingDiGuanAl2SO43.chemContainer.AddYP("Al2(SO4)3", 0.00125f);
                labShiJiPingDiGuanAl2SO43.chemContainer.AddYP_By_ml("H2O", 2.5f);
            }
        }

        _MessageTiShi_S._instance.ShowMessage("演示实验1","需要注入NH3·H2O约1/3标记.倒入Al2(SO4)3,全部打开试管口的塞子，则油滴沉入试管底部");

        Lab3D.mouseState = 0;
    }

    private void Update()
    {
        // Both vectors read labLiangTong's position, so the height test is made on the same object
        // that gets moved.
        Vector3 posShiGuanKouWeiZhi = labLiangTong.gmeObj.transform.position;
        Vector3 posLiangTong = labLiangTong.gmeObj.transform.position;
        // The window reaches 0.2 times the x scale of gmeShiGuanZhiJia on each side of its centre,
        // and both bounds are strict.
        float beginBiaoZhunZhiX = gmeShiGuanZhiJia.transform.position.x - gmeShiGuanZhiJia.transform.localScale.x * 0.2f;
        float endBiaoZhunZhiX = gmeShiGuanZhiJia.transform.position.x + gmeShiGuanZhiJia.transform.localScale.x * 0.2f;
        if (posLiangTong.x < endBiaoZhunZhiX)
        {
            if (posLiangTong.x > beginBiaoZhunZhiX)
            {
                // With gmeShiGuanZhiJia at x 0, y 0 and a scale of 1, the window is -0.2 to 0.2
                // and the threshold is 0.095. An object at (0.1, 0.05) moves to (0.12, 0.24). An
                // object far enough below the threshold can stay below it after one step, so the
                // move repeats on later frames.
                float biaoZhunZhiY = gmeShiGuanZhiJia.transform.position.y + gmeShiGuanZhiJia.transform.localScale.y * 0.19f / 2f;
                if (posShiGuanKouWeiZhi.y < biaoZhunZhiY)
                {
                    labLiangTong.gmeObj.transform.position = new Vector3(labLiangTong.gmeObj.transform.position.x + 0.02f, labLiangTong.gmeObj.transform.position.y + gmeShiGuanZhiJia.transform.localScale.y * 0.19f, labLiangTong.gmeObj.transform.position.z);
                }
            }
        }

        // yp and yp_tiji are read with the same index, so they are kept as parallel lists. The
        // prompt is shown again on every frame while any H2O entry stays above 10.
        for (int i = 0; i < labShiGuan.chemContainer.yp.Count; i++)
        {
            if (labShiGuan.chemContainer.yp[i].symbol == "H2O")
            {
                if (labShiGuan.chemContainer.yp_tiji[i] > 10f)
                {
                    _MessageTiShi_S._instance.ShowMessage("演示实验1", "试验开始.油要使油滴沉入试管底部.可以将烧杯稍微向左移动");
                }
            }
        }
    }

    public void CXSY()
    {
        // Links are removed and Lab3D is re-initialised before the scene named in currentSceneName
        // is loaded again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
