/*
 * Sets up and drives one chemistry experiment scene. Start frames camera view 1 with a gray
 * background, records the scene name and places the reset button. It then walks Lab3D.labObjs,
 * matching each entry against the GameObjects assigned in the inspector to cache its LabObjectChem
 * and preload reagents into the three flasks and their lids. Update relies on the two tube
 * references cached there and raises the result message while either tube holds 过氧化氢 with
 * isZhenDang set. CXSY resets links and Lab3D state, then reloads this same scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class chm_zenvano_051_S : MonoBehaviour
{

    #region 游戏对象和实验对象
    /// <summary>
    /// 试管
    /// </summary>
    public GameObject gmeShiGuan1;

    /// <summary>
    /// 试管
    /// </summary>
    public GameObject gmeShiGuan2;

    /// <summary>
    /// 平底烧瓶（左）
    /// </summary>
    public GameObject gmeShiJiPing1;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    public GameObject gmeShiJiPingDiGuan1;

    /// <summary>
    /// 平底烧瓶（中）
    /// </summary>
    public GameObject gmeShiJiPing2;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    public GameObject gmeShiJiPingDiGuan2;

    /// <summary>
    /// 平底烧瓶（右）
    /// </summary>
    public GameObject gmeShiJiPing3;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    public GameObject gmeShiJiPingDiGuan3;

    /// <summary>
    /// 试管
    /// </summary>
    LabObjectChem labShiGuan1;

    /// <summary>
    /// 试管
    /// </summary>
    LabObjectChem labShiGuan2;

    /// <summary>
    /// 平底烧瓶（左）
    /// </summary>
    LabObjectChem labShiJiPing1;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    LabObjectChem labShiJiPingDiGuan1;

    /// <summary>
    /// 平底烧瓶（中）
    /// </summary>
    LabObjectChem labShiJiPing2;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    LabObjectChem labShiJiPingDiGuan2;

    /// <summary>
    /// 平底烧瓶（右）
    /// </summary>
    LabObjectChem labShiJiPing3;

    /// <summary>
    /// 平底烧瓶底盖
    /// </summary>
    LabObjectChem labShiJiPingDiGuan3;

    /// <summary>
    /// 重新生成按钮
    /// </summary>
    public GameObject buttonCXSY;

    #endregion

    void Start()
    {
        //注册3D实验场景初始化位置改动 （1台子正式）
        {
            Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.21f, -0.47f);
            Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.19f, 0f);
            Lab3D.labScene.initfieldOfView1 = 60f;

            //场景启动时加载
            {
                Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255.0f, 80.0f / 255.0f, 80.0f / 255.0f);
            }

            // The fields above are set before this call, which receives the camera found under the
            // name Camera and the view number 1.
            Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
        }


		// CXSY reloads the scene by this same name.
		Lab3D.currentSceneName = "chm_zenvano_051_S_3C";
		Lab3D.currentSceneTitleName = "";
		Lab3D.currentSceneNotesName = "";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        //设置二氧化碳铁粉实验使用
        {
        Lab3D.titleNamePY = "第5单元_补全实验图_S_3C";

        }

		foreach (LabObject labObj in Lab3D.labObjs)
		{
			// Matching is by GameObject reference. Entries that match no field are left as they
			// are, and a field whose object is absent keeps a null cached reference.
			if (labObj.gmeObj == gmeShiJiPing1) //平底烧瓶（左）
            {
                labShiJiPing1 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPing1.chemContainer.AddYP("过氧化氢",0.1f);
				labShiJiPing1.chemContainer.AddYP("二氧化碳",2);
				labShiJiPing1.labRongQi.speedXiShuQD = 10f;

				// Menu entries from index 2 up to iCount - 1 are set to -1, leaving entries 0 and
				// 1 as they were; with iCount 5 this changes entries 2, 3 and 4.
				for (int i = 2; i < labObj.labMenu.iCount; i++)
				{
					labObj.labMenu.iMenuState[i] = -1;
				}
            }

            else if (labObj.gmeObj == gmeShiJiPingDiGuan1) //平底烧瓶底盖
            {
                labShiJiPingDiGuan1 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPingDiGuan1.chemContainer.AddYP("过氧化氢",0.01f);
				// Lids take this reagent through the _By_ml variant, while the left and middle
				// flasks add the same amount through AddYP.
				labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("二氧化碳",2);
            }
			else if (labObj.gmeObj == gmeShiGuan1) //试管
            {
                labShiGuan1 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiJiPing2) //平底烧瓶（中）
            {
                labShiJiPing2 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPing2.chemContainer.AddYP("",0.1f);
				labShiJiPing2.chemContainer.AddYP("二氧化碳",2);
				labShiJiPing2.labRongQi.speedXiShuQD = 10f;

				for (int i = 2; i < labObj.labMenu.iCount; i++)
				{
					labObj.labMenu.iMenuState[i] = -1;
				}
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan2) //平底烧瓶底盖
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPingDiGuan2.chemContainer.AddYP("",0.01f);
				labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("二氧化碳",2);
            }
            else if (labObj.gmeObj == gmeShiGuan2) //试管
            {
                labShiGuan2 = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShiJiPing3) //平底烧瓶（右）
            {
                labShiJiPing3 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPing3.chemContainer.AddYP_By_ml("氧气",50);
				labShiJiPing3.labRongQi.speedXiShuQD = 10f;

				for (int i = 2; i < labObj.labMenu.iCount; i++)
				{
					labObj.labMenu.iMenuState[i] = -1;
				}
            }
            else if (labObj.gmeObj == gmeShiJiPingDiGuan3) //平底烧瓶底盖
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;

				//实际值设置
				labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("氧气",2);
            }


        }

        //系统检测
		_MessageTiShi_S._instance.ShowMessage ("欢迎进入拓展实验~", "系统检测");

        // Mouse state is reset to 0 only after all objects are configured.
        Lab3D.mouseState = 0;
    }

    void Update()
    {
        //实验结束提示
        if ((labShiGuan1.chemContainer.GetYPIndex("过氧化氢") != -1 && labShiGuan1.labRongQi.isZhenDang)
            || (labShiGuan2.chemContainer.GetYPIndex("过氧化氢") != -1 && labShiGuan2.labRongQi.isZhenDang))
        {
            _MessageTiShi_S._instance.ShowMessage ("平底烧瓶中的过氧化氢全部反应，试管中已没有反应物。①反应仪器的连接方式是否保证了装置气密性良好。②实验过程中没有反应物加入，若再加入反应物也不会产生气体。③可以观察到滤纸片上出现红棕色固体。", "实验结果");
        }
    }


    public void CXSY()
    {
        // Links are removed and Lab3D.Init1 runs before the load, so the state shared through
        // Lab3D is reset before the reloaded scene's Start repeats the setup.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene("chm_zenvano_051_S_3C");
    }
}
