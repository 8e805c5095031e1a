/*
 * Sets up a chemistry lab scene and keeps two test tubes reacting while they are shaken. Start
 * writes the background, camera, restart-button position and scene names into the shared Lab3D
 * state. It then walks Lab3D.labObjs, matches each entry to one of the inspector references and
 * caches it. Bottles and droppers get their reagents at this point. Update reads only the cached
 * test tubes and sets their reaction speed every frame. CXSY clears links, resets Lab3D and
 * reloads the scene named in Lab3D.currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_101_S : MonoBehaviour
{
    #region obj
    /// <summary>
    /// Start finds each object's lab wrapper by comparing these references with LabObject.gmeObj.
    /// </summary>
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeLiangTong1;
    public GameObject gmeLiangTong2;

    /// <summary>
    /// Only the two test-tube wrappers are used after Start, by Update.
    /// </summary>
    LabObjectChem labShiGuan1;
    LabObjectChem labShiGuan2;
    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    LabObjectChem labLiangTong1;
    LabObjectChem labLiangTong2;
    #endregion
    #region 按钮
    public GameObject buttonCXSY;
    #endregion

    #region main
    void Start()
    {
        #region 设置场景颜色
        // Each channel is 80/255, about 0.31, so the background is a mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initfieldOfView1 = 60f;

        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.03f, 0.21f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.03f, 0.19f, 0f);

        // Index 1 matches the "1"-suffixed values set just above.
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        #endregion
        #region 设置标题
        Lab3D.titleNamePY = "愙氒市劤";

        // CXSY reloads by this name, so it has to equal this scene's real name.
        Lab3D.currentSceneName = "chm_zenvano_101_S";
        Lab3D.currentSceneNotesName = "chm_zenvano_101_S_Notes";
        Lab3D.currentSceneTitleName = "chm_zenvano_101_S_Title";

        #endregion

        #region 设置ChemContainer
        // The continue statements stop further checks once an item matches, and items matching no
        // reference are left as they are.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = item as LabObjectChem;
                continue;
            }
            if (item.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = item as LabObjectChem;
                continue;
            }
            if (item.gmeObj == gmeShiJiPing1)
            {
                // Menu entries from index 2 up to iCount-1 get state -1, while entries 0 and 1
                // stay unchanged. With an iCount of 2 or less the loop does nothing.
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiJiPing1 = item as LabObjectChem;
                labShiJiPing1.labRongQi.speedXiShuQD = 1;

                // The bottle gets 50 and its dropper gets 2, both through AddYP_By_ml.
                labShiJiPing1.chemContainer.AddYP_By_ml("氢氧化钠溶液", 50);
                continue;
            }
            if (item.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = item as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("氢氧化钠溶液", 2);
                continue;
            }
            if (item.gmeObj == gmeShiJiPing2)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.labRongQi.speedXiShuQD = 1;

                // Here AddYP is used instead of AddYP_By_ml. The dropper's water and reagent
                // amounts are one tenth of the bottle's: 0.01 against 0.1.
                labShiJiPing2.chemContainer.AddYP("水", 0.1f);
                labShiJiPing2.chemContainer.AddYP("试剂", 0.1f);
                labShiJiPing2.chemContainer.AddYP("氯化铜溶液", 2);
                continue;
            }
            if (item.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP("水", 0.01f);
                labShiJiPingDiGuan2.chemContainer.AddYP("试剂", 0.01f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("氯化铜溶液", 2);
                continue;
            }
            if (item.gmeObj == gmeShiJiPing3)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.labRongQi.speedXiShuQD = 1;

                labShiJiPing3.chemContainer.AddYP_By_ml("稀硫酸", 50);
                continue;
            }
            if (item.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = item as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("稀硫酸", 2);
                continue;
            }
            if (item.gmeObj == gmeLiangTong1)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong1 = item as LabObjectChem;
                continue;
            }
            if (item.gmeObj == gmeLiangTong2)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = item as LabObjectChem;
                continue;
            }
        }
        #endregion
        #region 初始化视角
        Lab3D.mouseState = 0;
        #endregion
    }
    void Update()
    {
        #region 检查试管
        // Running every frame lets the speed follow shaking as soon as isZhenDang changes.
        CheckShiGuan(labShiGuan1);
        CheckShiGuan(labShiGuan2);
        #endregion
    }
    void CheckShiGuan(LabObjectChem lab)
    {
        #region 检查试管
        // A shaken tube reacts at 1 and an unshaken one at 0.01, which is a hundredth of the
        // speed.
        if (lab.labRongQi.isZhenDang)
        {
            lab.chemContainer.fanYingSpeed = 1;
        }
        else
        {
            lab.chemContainer.fanYingSpeed = 0.01f;
        }
        #endregion
    }
    #endregion
    #region 共用接口
    public void CXSY()
    {
        // The order is: clear links, reset with Init1, then reload. Reloading runs Start again,
        // and Start refills every reagent.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion
}
