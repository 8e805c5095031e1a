/*
 * Sets up one lab scene when it starts and can reload it on request. Start writes the camera
 * position, look-at point, field of view and background color into the shared Lab3D.labScene, then
 * initializes the main camera and records the scene name and titles in static Lab3D fields. It
 * then walks Lab3D.labObjs, matching each object's gmeObj against the GameObjects assigned in the
 * inspector. Matched objects are cached as LabObjectChem, given preset reagents and speedXiShuQD
 * values, or have menu entries turned off. CXSY reloads the scene stored in
 * Lab3D.currentSceneName, so Start must have run first.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_085_S : MonoBehaviour {

    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPing4;
    public GameObject gmeMg;
    public GameObject gmeMg2;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong2;
    public GameObject gmeLiangTong;
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPing4;
    LabObjectChem labMg;
    LabObjectChem labMg2;
    LabObjectChem labShiGuan;
    LabObjectChem labShiGuan2;
    LabObjectChem labLiangTong2;
    LabObjectChem labLiangTong;

    int state = 0;
    public GameObject buttonCXSY;

    // Use this for initialization
    void Start()
    {
        //初始化摄像机和视角: lookAt和ambientColor：和场景有关的环境变量
        //初始化摄像机方法 开始
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.2f, -0.65f);
        // All the camera values are assigned before the initCamrea call that follows them.
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.18f, 0);
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255, 80f / 255, 80f / 255, 1);
        Lab3D.labScene.initfieldOfView1 = 60;
        //初始化摄像机方法 结束
        Lab3D.labScene.initCamrea (GameObject.Find ("Main Camera").GetComponent<Camera>(),1);

        // CXSY reloads the scene by this name, so it must match this scene's name in the build.
        Lab3D.currentSceneName = "SCENE_NAME_085";

        //在实验场景里面，实验名称，改名字到实验描述
        Lab3D.currentSceneNotesName = "高锰酸钾与浓盐酸反应实验描述预览";
        Lab3D.currentSceneTitleName = "高锰酸钾与浓盐酸反应实验预览";
        Lab3D.titleNamePY = "ZenvanoMengSuanKaiYuNongYanSuanFanYing";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // The branches form one else-if chain, so each object is handled by at most one branch,
        // and the first branch whose GameObject matches wins.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == this.gmeShiJiPing)
            {
                labShiJiPing = item as LabObjectChem;
                // The amounts keep one fixed ratio: 0.05 / 50 ml = 0.001 per ml here. The smaller
                // container gets 0.002 / 2 ml, which is the same 0.001 per ml, so both hold the
                // same mixture.
                labShiJiPing.chemContainer.AddYP_By_ml("H2SO4", 50);
                labShiJiPing.chemContainer.AddYP("SOLUTE_A", 0.05f);
                // The large containers get speedXiShuQD 1, while the two LiangTong objects get 5.
                labShiJiPing.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == this.gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = item as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("H2SO4", 2);
                labShiJiPingDiGuan.chemContainer.AddYP("SOLUTE_A", 0.002f);
            }
            else if (item.gmeObj == this.gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("H2SO4", 50);
                labShiJiPing2.chemContainer.AddYP("SOLUTE_B", 0.05f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == this.gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("H2SO4", 2);
                labShiJiPingDiGuan2.chemContainer.AddYP("SOLUTE_B", 0.002f);
            }
            else if (item.gmeObj == this.gmeShiJiPing3)
            {
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("H2SO4", 50);
                labShiJiPing3.chemContainer.AddYP("SOLUTE_A", 0.05f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == this.gmeShiJiPing4)
            {
                labShiJiPing4 = item as LabObjectChem;
                labShiJiPing4.chemContainer.AddYP_By_ml("H2SO4", 50);
                labShiJiPing4.chemContainer.AddYP("SOLUTE_B", 0.05f);
                labShiJiPing4.labRongQi.speedXiShuQD = 1;
            }
            else if (item.gmeObj == this.gmeMg)
            {
                labMg = item as LabObjectChem;
            }
            else if (item.gmeObj == this.gmeMg2)
            {
                labMg2 = item as LabObjectChem;
            }
            else if (item.gmeObj == this.gmeShiGuan)
            {
                // Every entry from index 0 to iCount − 1 is set to -1, so all of this object's
                // menu states are overwritten.
                for (var i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = item as LabObjectChem;
            }
            else if (item.gmeObj == this.gmeShiGuan2)
            {
                for (var i = 0; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = item as LabObjectChem;
            }
            else if (item.gmeObj == this.gmeLiangTong2)
            {
                // The loop starts at index 2, so the first two menu entries keep their states and
                // only the rest become -1. If iCount is 2 or less, nothing changes.
                for (var i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = item as LabObjectChem;
                labLiangTong2.labRongQi.speedXiShuQD = 5;
            }
            else if (item.gmeObj == this.gmeLiangTong)
            {
                for (var i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = item as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = 5;
            }
            else if (item.gmeObj.name.StartsWith("NAME_PREFIX"))
            {
                item.isMenuEnable = false;
            }
        }

        //设置鼠标操作摄像机是否启用
        Lab3D.mouseState = 0;
    }
    void LateUpdate()
    {
    }
    /// <summary>
    /// Clears the user's links, calls Lab3D.Init1, then loads the scene again by name. Start then
    /// runs again on the fresh scene and refills every container from scratch.
    /// </summary>
    public void CXSY()  
    {
		//清除用户连线
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);

    }
}
