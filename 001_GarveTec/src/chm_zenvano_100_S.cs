/*
 * Sets up and guides a chemistry lab scene. Start sets the camera and scene name, then pairs each
 * Inspector-assigned GameObject with its wrapper in Lab3D.labObjs, fills the containers with
 * reagents and turns off most of their menus. Update watches those containers and moves state from
 * 0 to 1 to 2, showing a hint message at each step. CXSY resets Lab3D and reloads the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_100_S : MonoBehaviour
{
	/// <summary>
	/// Assigned in the Inspector; Start matches these by reference against each LabObject's gmeObj.
	/// </summary>
	public GameObject gmeShaoPing;
	public GameObject gmeLouDou;
	public GameObject gmeShiGuan1;
	public GameObject gmeShiGuan2;
	public GameObject gmeShiGuan3;
	public GameObject gmeRongQiTest;

	public GameObject gmeDaoGuan1;
	public GameObject gmeDaoGuan2;
	public GameObject gmeTieJiaTai1;
	public GameObject gmeTieJiaTai2;

	/// <summary>
	/// Filled in Start. Update reads labShaoPing, labShiGuan2 and labShiGuan3 every frame, so their
	/// objects must be in Lab3D.labObjs.
	/// </summary>
	LabObjectChem labShaoPing;
	LabObjectChem labLouDou;
	LabObjectChem labShiGuan1;
	LabObjectChem labShiGuan2;
	LabObjectChem labShiGuan3;
	LabObjectChem labRongQiTest;

	LabObject labTieJiaTai1;
	LabObject labTieJiaTai2;

	bool isFirstUpdate;
	float timer;
	/// <summary>
	/// Progress through the hints: 0 before the first message, 1 after it, 2 after the second.
	/// </summary>
	int state;
	public GameObject buttonCXSY;
	void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.39f, -0.76f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.3f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find("").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "chm_zenvano_100_S";
		Lab3D.currentSceneTitleName = "";
		Lab3D.currentSceneNotesName = "";
		Lab3D.titleNamePY = "";
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		// Each object is checked against the fields in turn, and an object that matches none is
		// left unchanged.
		foreach (LabObject obj in Lab3D.labObjs)
		{
			if (obj.gmeObj == gmeShaoPing)
			{
				// The `as` cast gives null if the matched object is not a LabObjectChem.
				labShaoPing = obj as LabObjectChem;
				labShaoPing.chemContainer.AddYP_By_g("BaCl₂", 20);
				LabRongQi.ToStandardAPGasDX(labShaoPing.chemContainer);
				labShaoPing.isMenuEnable = false;
			}
			else if (obj.gmeObj == gmeLouDou)
			{
				labLouDou = obj as LabObjectChem;
				labLouDou.chemContainer.AddYP_By_ml("H₂O", 50);
			}
			else if (obj.gmeObj == gmeShiGuan1)
			{
				labShiGuan1 = obj as LabObjectChem;
				labShiGuan1.chemContainer.AddYP_By_ml("H₂O", 40);
				labShiGuan1.chemContainer.AddYP("Na₂SO₄", 0.05f);
				labShiGuan1.isMenuEnable = false;
			}
			else if (obj.gmeObj == gmeShiGuan2)
			{
				labShiGuan2 = obj as LabObjectChem;
				labShiGuan2.chemContainer.AddYP_By_ml("H₂O", 10);
				labShiGuan2.chemContainer.AddYP("HCl", 0.002f);
				labShiGuan2.chemContainer.AddYP("NaOH", 0.006f);
				labShiGuan2.isMenuEnable = false;
			}
			else if (obj.gmeObj == gmeShiGuan3)
			{
				labShiGuan3 = obj as LabObjectChem;
				labShiGuan3.chemContainer.AddYP_By_ml("H₂O", 10);
				labShiGuan3.chemContainer.AddYP("硫酸铜标准溶液", 0.005f);
				labShiGuan3.isMenuEnable = false;
			}
			else if (obj.gmeObj == gmeRongQiTest)
			{
				labRongQiTest = obj as LabObjectChem;
			}
			//支架
			else if (obj.gmeObj == gmeTieJiaTai1)
			{
				labTieJiaTai1 = obj;
				labTieJiaTai1.intDates[2] = 0;
			}
			else if (obj.gmeObj == gmeTieJiaTai2)
			{
				labTieJiaTai2 = obj;
				labTieJiaTai2.intDates[2] = 0;
			}
		}
		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage("", "");
	}
	/// <summary>
	/// Lab3D is reset and its links are removed before the reload, so Start sets up the reagents
	/// again.
	/// </summary>
	public void CXSY()
	{
		Lab3D.Init1();
		Lab3D.RemoveAllLinkeds();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
	void Update()
	{
		// While the flag is set, frame time adds up. After more than 0.2 s the two tubes and the
		// funnel get fixed heights, keeping their x and z, and the flag is cleared.
		if (isFirstUpdate)
		{
			timer += Time.deltaTime;
			if (timer > 0.2f)
			{
				gmeDaoGuan1.transform.position = new Vector3(gmeDaoGuan1.transform.position.x, 0.195f, gmeDaoGuan1.transform.position.z);
				gmeDaoGuan2.transform.position = new Vector3(gmeDaoGuan2.transform.position.x, 0.238f, gmeDaoGuan2.transform.position.z);
				gmeLouDou.transform.position = new Vector3(gmeLouDou.transform.position.x, 0.155f, gmeLouDou.transform.position.z);
				isFirstUpdate = false;
			}
		}
		// First hint: it appears once the flask's container holds the gas entry checked here.
		if (labShaoPing.chemContainer.GetYPIndex("剩余气体") != -1 && state == 0)
		{
			_MessageTiShi_S._instance.ShowMessage("B及容器2内的液体颜色变浅", "在D中加入氯化钡后反应生成白色沉淀，平衡HSO₄-⇌H⁺＋SO₄²⁻及水的电离平衡都向右移动，氢离子浓度增大，平衡气体分压减小");
			state = 1;
		}
		// Second hint: it appears when tube 2 has no HCl left, but only after the first hint.
		if (labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex("HCl")] <= 0 && state == 1)
		{
			_MessageTiShi_S._instance.ShowMessage("容器1颜色为蓝色", "根据导出的数据，盐酸并不能完全中和至pH值为4，无法得到饱和溶液，带入后测得的前后n(SO₂)的差值不够，不足以近似看做硫酸铜溶液中铜离子的量");
			state = 2;
		}
		// Third hint: it appears when tube 3's standard solution is used up while state is 2.
		if (labShiGuan3.chemContainer.yp_mol[labShiGuan3.chemContainer.GetYPIndex("硫酸铜标准溶液")] <= 0 && state == 2)
		{
			_MessageTiShi_S._instance.ShowMessage("气球和橡胶管变大", "因为生成了氢气，烧杯中产生了大量气体，所以导致体积变大");
		}
	}
}
