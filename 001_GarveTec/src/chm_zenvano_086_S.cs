/*
 * Prepares a second lab scene at startup and can reload it. Start sets the camera values,
 * Lab3D.environmentQiTi and the background, initializes the main camera, and records the scene
 * name and titles. It then scans Lab3D.labObjs and fills the four matched containers by mass. It
 * also turns off the menus of the two ShiGuan objects. CXSY resets the links and Lab3D state and
 * reloads the recorded scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_086_S : MonoBehaviour {

    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiGuan1;
    LabObjectChem labShiGuan2;

    public GameObject buttonCXSY;

    // Use this for initialization
    void Start()
    {
        //初始化摄像机和视角: lookAt和ambientColor：和场景有关的环境变量
        //初始化摄像机方法 开始
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.2f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.19f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // This is a static Lab3D field, so the value stays in place across scene loads until other
        // code changes it.
        Lab3D.environmentQiTi = "JING";
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 1);
        //初始化摄像机方法 结束
        Lab3D.labScene.initCamrea (GameObject.Find ("Main Camera").GetComponent<Camera>(),1);

        Lab3D.currentSceneName = "SCENE_NAME_086";

        //在实验场景里面，实验名称，改名字到实验描述
        Lab3D.currentSceneTitleName = "铜与浓硫酸反应实验预览";
        Lab3D.currentSceneNotesName = "铜与浓硫酸反应实验描述预览";
        Lab3D.titleNamePY = "TongYuNongLiuSuanFanYing";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        foreach (LabObject item in Lab3D.labObjs)
        {
			if (item.gmeObj == this.gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                // Amounts here are added by grams, not milliliters. The ratio is 0.05 / 50 g =
                // 0.001 per g, and the smaller container matches it with 0.002 / 2 g.
                labShiJiPing.chemContainer.AddYP_By_g ("H2SO4", 50);
                labShiJiPing.chemContainer.AddYP ("SOLUTE_C", 0.05f);
            }
            else if (item.gmeObj == this.gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = item as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_g ("H2SO4", 2);
                labShiJiPingDiGuan.chemContainer.AddYP ("SOLUTE_C", 0.002f);
            }
            else if (item.gmeObj == this.gmeShiGuan1)
            {
                labShiGuan1 = item as LabObjectChem;
                // Each ShiGuan gets 0.001 per 10 g, which is 0.0001 per g. That is one tenth of
                // the concentration in the larger containers.
                labShiGuan1.chemContainer.AddYP_By_g ("H2SO4", 10);
                labShiGuan1.chemContainer.AddYP ("SOLUTE_B", 0.001f);
                // With the menu disabled, the user cannot operate this tube through the menu.
                labShiGuan1.isMenuEnable = false;
            }
            else if (item.gmeObj == this.gmeShiGuan2)
            {
                labShiGuan2 = item as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_g ("H2SO4", 10);
                labShiGuan2.chemContainer.AddYP ("SOLUTE_D", 0.001f);
                labShiGuan2.isMenuEnable = false;
            }
        }

    //设置鼠标操作摄像机是否启用
    Lab3D.mouseState = 0;
    }

    /// <summary>
    /// This runs the same reset-and-reload sequence as before, so Start runs again and the
    /// containers are refilled.
    /// </summary>
    public void CXSY()  
    {
            Lab3D.RemoveAllLinkeds();
            Lab3D.Init1();
            SceneManager.LoadScene(Lab3D.currentSceneName);

 
    }
}
