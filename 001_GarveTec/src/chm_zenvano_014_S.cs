/*
 * Sets up a chemistry lab scene and reacts once to a specific reagent reaching the beaker. Start
 * configures the shared Lab3D camera and scene names, finds the three lab objects in Lab3D.labObjs
 * by their GameObject references, fills their containers and shows the first hint. Update checks
 * the beaker's contents each frame until an entry named "iv_03" appears, then sets isHaveFenTai
 * and shows a second hint. From then on, LateUpdate tints the beaker liquid by pH. CXSY clears
 * links, re-initialises Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class chm_zenvano_014_S : MonoBehaviour
{

	//士兵瓶的引用
	public GameObject gmeShiJiPing;
	//士兵瓶底盖的引用
	public GameObject gmeShiJiPingDiGuan;
	//烧杯的引用
	public GameObject gmeShaoBei;

	//士兵瓶Lab 的引用
	private LabObjectChem labShiJiPing;
	//士兵瓶底盖的Lab 的引用
	private LabObjectChem labShiJiPingDiGuan;
	//烧杯的Lab 的引用
	private LabObjectChem labShaoBei;

	//烧杯中是否已加入指示剂的标志位  加入后液体颜色随ph变化
	private bool isHaveFenTai;

	//液体的材质引用  可以改变颜色
	private Material liquidMat;

	//一些游戏的UI
	public GameObject buttonCXSY;

	private void Start()
	{
		//------------------------------------  ----------------------------------------------------------
		//-------------------------------------进入游戏的初始化-------------------------------------------

		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f);
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.15f, -0.35f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.13f, -0.0f);
		// The four camera values are assigned to Lab3D.labScene before this call passes it the
		// scene's camera.
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		Lab3D.titleNamePY = "化学实验";
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
		Lab3D.currentSceneTitleName = "无机化学实验";
		Lab3D.currentSceneName = "about_chem_body";
		Lab3D.currentSceneNotesName = "chm_zenvano";
		//------------------------------------  ----------------------------------------------------------


		//------------------------------------  ----------------------------------------------------------
		//-------------------------------------解析试剂架上的试剂瓶-------------------------------------------
		//遍历实验室物品Lab
		foreach (LabObject obj in Lab3D.labObjs)
		{
			// 如果Lab对象是指定物体
			if (obj.gmeObj == gmeShiJiPingDiGuan)
			{
				// Objects are matched by GameObject reference, so the inspector fields must point
				// at the same objects Lab3D registered.
				labShiJiPingDiGuan = obj as LabObjectChem;
				labShiJiPingDiGuan.chemContainer.AddYP("Ba", 0.01f);
				labShiJiPingDiGuan.chemContainer.AddYP("H2O", 0.15f);
			}
			else if (obj.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = obj as LabObjectChem;
				labShiJiPing.chemContainer.AddYP("Ba", 2f);
				labShiJiPing.chemContainer.AddYP("H2O", 3f);
				// The default menu is turned off for the bottle and the beaker but left on for the
				// lid.
				labShiJiPing.isMenuEnable = false;//取消默认的菜单
			}
			else if (obj.gmeObj == gmeShaoBei)
			{
				labShaoBei = obj as LabObjectChem;
				labShaoBei.isMenuEnable = false;//取消默认的菜单
				labShaoBei.chemContainer.AddYP("H2O", 4f);
				//取得对象的Render  更改颜色
				liquidMat = Lab3D.GetChildGameObjectByName(gmeShaoBei, "液体").GetComponent<MeshRenderer>().material;
			}
		}
		//------------------------------------  ----------------------------------------------------------




		//------------------------------------  ----------------------------------------------------------
		//-------------------------------------初始化实验室环境-------------------------------------------
		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage("操作提示", "在红框区域中拖动士兵瓶底盖到水槽处,随后拖动士兵瓶可以进行搅拌");
		//------------------------------------  ----------------------------------------------------------
	}




	private void LateUpdate()
	{
		if (isHaveFenTai)
        {
			// Color.Lerp clamps t to 0..1, so pH 7 or lower gives the first colour and pH 10 or
			// higher the second; at pH 8.5, t is 0.5 and the colour is the midpoint.
			liquidMat.color = Color.Lerp(new Color(180 / 255f, 198 / 255f, 204 / 255f, 0.1960784f),  new Color(150 / 255f, 0 / 255f, 115 / 255f, 140/255f) , (labShaoBei.chemContainer.GetPH() - 7) / 3);
		}
	}





	private void Update()
	{
		//已经加入过指示剂则不再检查
		if (isHaveFenTai)
		{
			// The flag never resets here, so the second hint below is shown at most once per scene
			// load.
			return;
		}
		// 遍历烧杯中的药品是否有指示剂
		for (int i = 0; i < labShaoBei.chemContainer.yp.Count; i++)
		{
			if (labShaoBei.chemContainer.yp[i].name == "iv_03")
			{
				isHaveFenTai = true;

				_MessageTiShi_S._instance.ShowMessage("操作提示", "点击底盖上袍纸  然后放入烧杯会发生反应");
			}
		}
	}



	// 重试实验按钮
	public void CXSY()
	{
		// Links are cleared and Lab3D re-initialised before the scene reloads, so object positions
		// start fresh.
		Lab3D.RemoveAllLinkeds();
		//初始化Lab3D类  重新设置物品位置  
		Lab3D.Init1();
		SceneManager.LoadScene("about_chem_body");
	}


}
