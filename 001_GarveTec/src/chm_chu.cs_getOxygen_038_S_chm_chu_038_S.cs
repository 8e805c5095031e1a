/*
 * Sets up and runs one chemistry lab scene. Start fills two gas jars with water, loads the two
 * spray bottles with their substances, tints four materials and finds or creates a text hint
 * label. Update raycasts under the mouse and shows that label for five seconds when a matching
 * glass part is hit. CXSY reloads the scene, and two helpers compute gas amounts from a
 * ChemContainer.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_chu_038_S : MonoBehaviour
{
	public GameObject gmeXiaoPenPing1, gmeXiaoPenPing2, gmeJiQiPing1, gmeJiQiPing2, gmeNieZi038;
	private GameObject point, GmeBoLiPian;
	private LabObjectChem LabXiaoPenPing1, LabXiaoPenPing2, LabJiQiPing1, LabJiQiPing2;
	private LabObject LabNieZi038;

	public Material matHuaBan1;
	public Material matHuaBan2, matHuaBan3, matHuaBan4;

	private GameObject Tishi;
	public GameObject Canvas;
	private float fAppearTime;
	private bool isStartCount;

	private void Start ()
	{
		//实验说明
		Lab3D.currentSceneNotesName = "NeiRong/chmZenvanoZhong/chmKaoChaShiYanChuTan";

		//场景说明
		Lab3D.currentSceneName = "chu-en/chmZenvanoZhong/chmKaoChaShiYanChuTan";
		Lab3D.currentSceneTitleName = "化学-中学-考察实验";

		//主题名称
		Lab3D.titleNamePY = "chemZhongXue_KaoChaShiYan_15_ChuTan";

		//初始化时摄像机的位置
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0f, 0.13f, -0.65f);
		//指定摄像机朝向
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0f, 0.10f, 0f);
		//设置鼠标远离摄像机时视角大小
		Lab3D.labScene.initfieldOfView1 = 60;
		//设置初始时的背景颜色
		Lab3D.labScene.backGroundColor1 = new Color (80f / 255f, 80f / 255f, 80f / 255f, 1);
		//初始化摄像机相关参数
		Lab3D.labScene.initCamrea (GameObject.Find ("Main Camera").GetComponent <Camera> (), 1);

		//初始化Lab内容
		foreach (var a in Lab3D.labObjs) {
			if (a.gmeObj == gmeJiQiPing1) {//集气瓶1			
				LabJiQiPing1 = a as LabObjectChem;

				// Clearing first means the jar holds only the 0.025 of water added next, whatever
				// it started with.
				LabJiQiPing1.chemContainer.ClearYP ();
				LabJiQiPing1.chemContainer.AddYP ("H2O", 0.025f);

				//隐藏拖动红点
				LabJiQiPing1.labMenu.iMenuState [0] = -1;//场景标记：隐藏拖动红点
				LabJiQiPing1.labMenu.iMenuState [1] = -1;//场景标记：隐藏 气体在水中含量
				LabJiQiPing1.labMenu.iMenuState [2] = -1;//场景标记：隐藏 pH值标度
				LabJiQiPing1.labMenu.iMenuState [3] = -1;//场景标记：隐藏 KMnO4
			}
			if (a.gmeObj == gmeXiaoPenPing1) {//小喷瓶1	
				LabXiaoPenPing1 = a as LabObjectChem;
				LabXiaoPenPing1.chemContainer.AddYP ("Na2CO3", 10);
			}
			if (a.gmeObj == gmeJiQiPing2) {//集气瓶2	
				
				LabJiQiPing2 = a as LabObjectChem;

				LabJiQiPing2.chemContainer.ClearYP ();
				LabJiQiPing2.chemContainer.AddYP ("H2O", 0.025f);

				//隐藏拖动红点
				LabJiQiPing2.labMenu.iMenuState [0] = -1;//场景标记：隐藏拖动红点
				LabJiQiPing2.labMenu.iMenuState [1] = -1;//场景标记：隐藏 气体在水中含量
				LabJiQiPing2.labMenu.iMenuState [2] = -1;//场景标记：隐藏 pH值标度
				LabJiQiPing2.labMenu.iMenuState [3] = -1;//场景标记：隐藏 KMnO4
			}
			if (a.gmeObj == gmeXiaoPenPing2) {//小喷瓶2		
				LabXiaoPenPing2 = a as LabObjectChem;
				LabXiaoPenPing2.chemContainer.AddYP ("Na2CO3", 10);
				LabXiaoPenPing2.chemContainer.AddYP ("PingTengPian", 2f);
			}
			if (a.gmeObj == gmeNieZi038) {//镊子038	
				LabNieZi038 = a;
			}
		}

		// All four materials get the same color.
		matHuaBan1.color = new Color (79f / 255f, 3f / 255f, 66f / 255f);
		matHuaBan2.color = new Color (79f / 255f, 3f / 255f, 66f / 255f);
		matHuaBan3.color = new Color (79f / 255f, 3f / 255f, 66f / 255f);
		matHuaBan4.color = new Color (79f / 255f, 3f / 255f, 66f / 255f);

		//显示文字提示		
		Tishi = Lab3D.GetChildGameObjectStartsWith (Canvas, "LabInstructionsUI_Chem");
		// The label is reused if a child of Canvas already has the name prefix; otherwise it is
		// loaded from Resources and renamed so later lookups find it.
		if (Tishi == null) {
			Tishi = Instantiate (Resources.Load ("LabInstructionsUI_Chem"), new Vector3 (0f, 38.9f, 0), Quaternion.identity) as GameObject;
			Tishi.GetComponent <RectTransform> ().anchoredPosition = new Vector3 (0f, 38.9f, 0);
			Tishi.name = "LabInstructionsUI_Chem";

			// Assigning parent keeps the world position, so local z is reset to 0 afterwards to
			// keep the label on its parent's plane.
			Tishi.transform.parent = GameObject.Find ("Dengheng_ZC_Flask").transform;
			Tishi.transform.localScale = new Vector3 (1f, 1f, 1f);
			Tishi.transform.localPosition = new Vector3 (Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0f);
			Tishi.GetComponent <Text> ().text = "";
		}
		isStartCount = false;
	}

	private void Update ()
	{
		//显示文字提示
		if (!Lab3D.isMouseSelected && Lab3D.mouseState == 1) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) {
				if(hit.collider.gameObject.name.StartsWith("GlassBoMeb0")) {	
					// The hint shows only while the tweezers have no child named CollidersFather,
					// and only for a root object whose name starts with GlassBoMeb0.
					if (Lab3D.GetChildGameObjectByName (gmeNieZi038, "CollidersFather") == null) {
						//这一句是对于离心试管写的
						if (hit.collider.gameObject.transform.parent == null) {
							if (!Tishi.activeInHierarchy)
								Tishi.SetActive (true);
							Tishi.GetComponent <Text> ().text = "structCharacter['m']+C+2.5(7f/(1f-17/30f)-structCharacter['F']/(1f-17/30f)-structCharacter['O']/(1f-17/30f))*7997119934814827/8796093022208-(structCharacter['h'])*275/10000+11;";
							// fAppearTime is not reset here, so hovering again does not extend the
							// five seconds that are already counting.
							isStartCount = true;
						}
					}
				}
			}
		}

		if (isStartCount) {
			fAppearTime += Time.deltaTime;
			// For example, at 60 frames per second the label hides after about 300 frames, and the
			// timer returns to 0.
			if (fAppearTime >= 5) {
				isStartCount = false;
				Tishi.SetActive (false);
				fAppearTime = 0;
			}
		}
	}

	public void CXSY ()
	{	
		// Unity applies LoadScene in the next frame, so Init1 runs while the current scene is
		// still loaded.
		SceneManager.LoadScene ("chu-en/chmZenvanoZhong/chmKaoChaShiYanChuTan");
		Lab3D.Init1 ();
	}

	private float CO2Gas (ChemContainer chemContainer)
	{
		// For example, if fMaxV equals standardV*0.001 and wenduK equals standardT, fAll is 1 and
		// the result is 0.00031.
		float fAll = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
		return fAll * 0.00031f;
	}

	private float QiTitiji (ChemContainer ChemContainer, string symbol)
	{
		float fTiJi = 0f;
		// If the symbol appears more than once, the last match wins; if it is absent, fTiJi stays
		// 0.
		for (int i = 0; i < ChemContainer.yp.Count; i++) {
			if (ChemContainer.yp [i].symbol == symbol) {
				fTiJi = ChemContainer.yp_tiji [i];
			}
		}
		// If all_qiti_tiji is 0, this float division returns NaN or infinity rather than throwing.
		return fTiJi / ChemContainer.all_qiti_tiji;
	}
}
