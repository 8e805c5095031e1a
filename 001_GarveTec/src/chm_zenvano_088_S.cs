/*
 * Sets up one Unity lab scene: it places the camera, sets the scene's name and title strings, and
 * links each inspector-assigned GameObject to its matching entry in Lab3D.labObjs. Reagents go
 * into the containers at Start. One second later, TianChongYP replaces what labYaSuoQiPing holds.
 * CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class chm_zenvano_088_S : MonoBehaviour {

	public GameObject gmeShiJiPing;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiGuan;
	public GameObject gmeShiGuan2;
	public GameObject gmeShiGuan3;
	public GameObject gmeShaoBei;
	public GameObject gmeYaSuoQiPing;
	public GameObject gmeXiKouPing;

	LabObjectChem labShiJiPing;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPing3;
	LabObjectChem labShiGuan;
	LabObjectChem labShiGuan2;
	LabObjectChem labShiGuan3;
	LabObjectChem labShaoBei;
	LabObjectChem labYaSuoQiPing;
	LabObjectChem labXiKouPing;

	Material material_ShiGuan1;
	Material material_ShiGuan2;
	Material material_ShiGuan3;
	Material material_ShaoBei;

	int state;

	void Start () {
		// The camera sits at (0, 0.21, -0.53) and looks at (0, 0.18, 0), so it is 0.53 units in
		// front of the target and 0.03 above it.
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0f, 0.21f, -0.53f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3 (0f, 0.18f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color (0.3137255f, 0.3137255f, 0.3137255f, 1f);
		// GameObject.Find returns null when no object is named "_CamBase", and the GetComponent
		// call on it would then throw.
		Lab3D.labScene.initCamrea (GameObject.Find ("_CamBase").GetComponent<Camera> (), 1);
		Lab3D.currentSceneName = "chm_zenvano_088_S";
		Lab3D.currentSceneTitleName = "气体的制备和性质探究";
		Lab3D.currentSceneNotesName = "氮气的制备、性质的探究";
		Lab3D.titleNamePY = "《氮气的制备、性质的探究》";
		// Matching is by GameObject reference. A field with no matching entry stays null, and the
		// `as` cast gives null for an entry that is not a LabObjectChem, so the member access
		// after it would throw.
		foreach(LabObject i in Lab3D.labObjs)
		{
			if (i.gmeObj == gmeShaoBei) {
				labShaoBei = i as LabObjectChem;
				labShaoBei.isMenuEnable = false;
				labShaoBei.chemContainer.isHydrogenion = true;
			}
			else if (i.gmeObj == gmeShiJiPing) {
				labShiJiPing = i as LabObjectChem;
				labShiJiPing.chemContainer.AddYP_By_ml("H2O", 50f);
				labShiJiPing.chemContainer.AddYP ("SiO2", 0.05f);
			}
			else if (i.gmeObj == gmeShiGuan) {
				labShiGuan = i as LabObjectChem;
				labShiGuan.isMenuEnable = false;
			}
			else if (i.gmeObj == gmeShiGuan2) {
				labShiGuan2 = i as LabObjectChem;
				labShiGuan2.isMenuEnable = false;
			}
			else if (i.gmeObj == gmeShiGuan3) {
				labShiGuan3 = i as LabObjectChem;
				labShiGuan3.isMenuEnable = false;
			}
			else if (i.gmeObj == gmeShiJiPing2) {
				labShiJiPing2 = i as LabObjectChem;
				labShiJiPing2.chemContainer.AddYP_By_ml ("H2O", 50f);
				labShiJiPing2.chemContainer.AddYP ("NH4Cl", 0.05f);
			}
			else if (i.gmeObj == gmeShiJiPing3) {
				labShiJiPing3 = i as LabObjectChem;
				labShiJiPing3.chemContainer.AddYP_By_ml ("H2O", 50f);
				labShiJiPing3.chemContainer.AddYP ("Ca(OH)2", 0.05f);
			}
			else if (i.gmeObj == gmeYaSuoQiPing) {
				labYaSuoQiPing = i as LabObjectChem;
				labYaSuoQiPing.isMenuEnable = false;
			}
			else if (i.gmeObj == gmeXiKouPing) {
				labXiKouPing= i as LabObjectChem;
				labXiKouPing.chemContainer.AddYP_By_ml ("H2O", 100f);
			}
		}
		// Invoke finds the method by its name string, so renaming TianChongYP stops this call
		// without any compile error.
		Invoke ("TianChongYP", 1f);
		_MessageTiShi_S._instance.ShowMessage ("提示", "请根据实验装置，熟悉各个仪器的使用方法");
		Lab3D.mouseState = 0;
	}

	void TianChongYP()
	{
		// Clearing first means the container ends up holding exactly 1 SO2, whatever was in it
		// before.
		labYaSuoQiPing.chemContainer.ClearYP ();
		labYaSuoQiPing.chemContainer.AddYP ("SO2", 1f);
	}

	void LateUpdate () {
		
	}


	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds ();
		// The scene is reloaded by the name that Start stored, which is this scene's own name.
		Lab3D.Init1 ();
		SceneManager.LoadScene (Lab3D.currentSceneName);

	}

	void CheckFeCl3(LabObjectChem labObjectChem,Material material)
	{
	}
}
