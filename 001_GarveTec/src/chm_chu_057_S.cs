/*
 * Sets up a Lab3D scene (camera, title, notes) and fills five lab objects with liquids. Each frame
 * it watches the two ShiGuan objects and fades one of their children. Start first links each
 * LabObject in Lab3D.labObjs to the GameObject fields set in the Inspector, and Update and
 * WaterFlush then rely on those links. WaterFlush counts how many times a tube's liquid has
 * dropped to zero. Each count makes a child mesh more transparent. CSXY calls Lab3D.Init1 and then
 * loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_chu_057_S : MonoBehaviour {

	public GameObject gmeShiGuanZhiJia;
	public GameObject gmeShiGuan1;
	public GameObject gmeShiGuan2;

	public GameObject gmeShaoBei1;
	public GameObject gmeShaoBei2;
	public GameObject gmeShaoBei3;

	LabObjectChem labShiGuan1;
	LabObjectChem labShiGuan2;

	LabObjectChem labShaoBei1;
	LabObjectChem labShaoBei2;
	LabObjectChem labShaoBei3;
	LabObject labShiGuanZhiJia;

	int iWaterFlush;
	bool bCount;
	// Use this for initialization
	void Start () {
        Lab3D.currentSceneName = "chm_chu_057_S";
		Lab3D.currentSceneTitleName = "探究质量守恒定律";
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105796);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105882);

		Lab3D.execExperimentNotes = true;

		Lab3D.labScene.backGroundColor1 = new Color (0.3137255f, 0.3137255f, 0.3137255f, 1f);

		Lab3D.labScene.initfieldOfView1 = 60f;

		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f,0.1f,0.0f);


		Lab3D.labScene.initCameraPosition1 = new Vector3(0f,0.13f,-0.65f);

		Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera> (), 1);

		// Objects are matched by reference. All five LabObjectChem fields must be found and must
		// really be LabObjectChem, or the AddYP_By_ml calls below hit null.
		foreach (LabObject 	labobj in Lab3D.labObjs) {

			if (labobj.gmeObj == gmeShaoBei1) {
				labShaoBei1 = labobj as LabObjectChem;
			} else if (labobj.gmeObj == gmeShaoBei2) {
				labShaoBei2 = labobj as LabObjectChem;
			} else if (labobj.gmeObj == gmeShaoBei3) {
				labShaoBei3 = labobj as LabObjectChem;
			} else if (labobj.gmeObj == gmeShiGuanZhiJia) {
				labShiGuanZhiJia = labobj;
			} else if (labobj.gmeObj == gmeShiGuan1) {
				labShiGuan1 = labobj as LabObjectChem;
			} else if (labobj.gmeObj == gmeShiGuan2) {
				labShiGuan2 = labobj as LabObjectChem;
			}
		}
		// The three ShaoBei get 60 ml each and the two ShiGuan get 5 ml each. The ShiGuan liquid
		// uses key 29556, the same key WaterFlush measures.
		labShaoBei1.chemContainer.AddYP_By_ml (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(99960), 60f);
		labShaoBei2.chemContainer.AddYP_By_ml (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105706), 60f);
		labShaoBei3.chemContainer.AddYP_By_ml (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 60f);
		labShiGuan1.chemContainer.AddYP_By_ml (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 5f);
		labShiGuan2.chemContainer.AddYP_By_ml (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 5f);
		labShaoBei1.labMenu.iMenuState [0] = -1;
		labShaoBei2.labMenu.iMenuState [0] = -1;
		labShaoBei3.labMenu.iMenuState [0] = -1;
		labShaoBei1.labMenu.iMenuState [1] = -1;
		labShaoBei2.labMenu.iMenuState [1] = -1;
		labShaoBei3.labMenu.iMenuState [1] = -1;
		labShaoBei1.labMenu.iMenuState [2] = -1;
		labShaoBei2.labMenu.iMenuState [2] = -1;
		labShaoBei3.labMenu.iMenuState [2] = -1;
		// iWaterFlush is the divisor for the alpha, so it starts at 1 to give the full 0.47058824
		// and never reaches zero.
		iWaterFlush = 1;
		gmeShiGuan1.GetComponent<_ShiGuan_S057> ().isNeedLayer = true;
		gmeShiGuan2.GetComponent<_ShiGuan_S057> ().isNeedLayer = true;
	}

	// Update is called once per frame
	void Update () {

		// At most one tube is processed per frame. ShiGuan2 is checked only when ShiGuan1 is not
		// isRuHua.
		if (gmeShiGuan1.GetComponent<_ShiGuan_S057> ().isRuHua) {
			WaterFlush (labShiGuan1);
		} else if (gmeShiGuan2.GetComponent<_ShiGuan_S057> ().isRuHua) {
			WaterFlush (labShiGuan2);
		}
	}

	/// <summary>
	/// bCount latches so each emptying counts once. Example: the volume reaches 0, so bCount
	/// becomes true and iWaterFlush goes from 1 to 2. The tube is refilled above 0, so bCount
	/// clears. It empties again and iWaterFlush becomes 3. Both tubes share bCount and iWaterFlush.
	/// </summary>
	void WaterFlush(LabObjectChem labobj){
		if (labobj.chemContainer.yp_tiji [labobj.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))] == 0) {
			if (bCount == false) {
				bCount = true;
                iWaterFlush += 1;
			}
		} else if (labobj.chemContainer.yp_tiji [labobj.chemContainer.GetYPIndex (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))] > 0){
			if (bCount) {
				bCount = false; 
			} 		 
		}
			 
		// This runs every call, not only on change. With iWaterFlush at 2 the alpha is about
		// 0.235, and at 3 it is about 0.157.
		Lab3D.GetChildGameObjectByName (labobj.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer> ().material.color = new Color (0.99215686f, 0.9764706f, 0.8980392f, 0.47058824f/ iWaterFlush);
	}

	public void CSXY(){ 
		Lab3D.Init1 ();
		// Lab3D.Init1 runs first, while this scene is still loaded.
		SceneManager.LoadScene( JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105750));
	}
}
