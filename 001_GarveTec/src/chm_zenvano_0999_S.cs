/*
 * Builds a gas-dissolving lab scene on top of the shared static Lab3D state. Awake sets a global
 * environment value, and Start then sets camera defaults, scene names and the mouse state. Start
 * scans Lab3D.labObjs and binds each LabObjectChem whose gmeObj matches an inspector-assigned
 * GameObject. It then seeds that object's chemContainer and adjusts its flags or menu. CXSY clears
 * links, reinitializes Lab3D and reloads the scene named in Start.
 */
using UnityEngine;
using System;

public class chm_zenvano_0999_S : MonoBehaviour {


	public GameObject gmeShiGuan_1;
	public GameObject gmeShiGuan_2;
	public GameObject gmeShiGuan_3;
	public GameObject gmeShiGuan_4;
	public GameObject gmeShiGuan_5;
	public GameObject gmeShiGuan_6;

	public GameObject gmeShui;
	public GameObject gmeFenTai;

	LabObjectChem labShiGuan_1;
	LabObjectChem labShiGuan_2;
	LabObjectChem labShiGuan_3;
	LabObjectChem labShiGuan_4;
	LabObjectChem labShiGuan_5;
	LabObjectChem labShiGuan_6;

	LabObjectChem labShui;
	LabObjectChem labFenTai;

	int state;


	/// <summary>
	/// Unity calls Awake before any Start, so this value is set before Start methods run.
	/// </summary>
	void Awake(){
		Lab3D.environmentQiTi = "2";
	}

	void Start () {
		Lab3D.labScene.backGroundColor1 = new Color(80/255f, 80/255f, 80/255f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.11f, 0);
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f,-0.5f);
		// The four camera values are assigned before initCamrea is called with index 1.
		Lab3D.labScene.initCamrea (GameObject.Find ("camera").GetComponent<Camera> (), 1);
		Lab3D.currentSceneName = "f_chm_zenvano_0999_S";
		Lab3D.currentSceneNotesName = "[高中]气体的溶解";
		Lab3D.currentSceneTitleName = "气体的溶解";
		Lab3D.mouseState = 0;
		Lab3D.titleNamePY = "qt_rjxs_sy_pz";

		// Entries are matched by reference, and the else-if chain binds each entry to at most one
		// field. A field whose GameObject is not in labObjs stays null, and the calls below it
		// then fail.
		foreach(LabObject labObj in Lab3D.labObjs)
		{
			if(labObj.gmeObj == gmeShiGuan_1)
			{
				labShiGuan_1 = labObj as LabObjectChem;
			}
			else if(labObj.gmeObj == gmeShiGuan_2)
			{
				labShiGuan_2 = labObj as LabObjectChem;
				labShiGuan_2.chemContainer.AddYP("Cl2", 0.04f);
				labShiGuan_2.chemContainer.isDissolving = true;
				// The speed is multiplied, not assigned, so it scales the existing value: for
				// example 0.5 becomes 1.5.
				labShiGuan_2.chemContainer.rongJieSpeed *= 3;
			}
			else if(labObj.gmeObj == gmeShiGuan_3)
			{
				labShiGuan_3 = labObj as LabObjectChem;
				labShiGuan_3.chemContainer.AddYP("GAS_B", 0.04f);
				labShiGuan_3.chemContainer.isDissolving = true;
				labShiGuan_3.chemContainer.rongJieSpeed *= 3;
			}
			else if(labObj.gmeObj == gmeShiGuan_4)
			{
				labShiGuan_4 = labObj as LabObjectChem;
				labShiGuan_4.chemContainer.AddYP("Cl2", 0.012f);
				labShiGuan_4.chemContainer.isDissolving = true;
				labShiGuan_4.chemContainer.rongJieSpeed *= 3;
			}
			else if(labObj.gmeObj == gmeShiGuan_5)
			{
				labShiGuan_5 = labObj as LabObjectChem;
				labShiGuan_5.chemContainer.AddYP("GAS_B", 0.013f);
				labShiGuan_5.chemContainer.isDissolving = true;
				labShiGuan_5.chemContainer.rongJieSpeed *= 3;
			}
			else if(labObj.gmeObj == gmeShiGuan_6)
			{
				labShiGuan_6 = labObj as LabObjectChem;
				labShiGuan_6.chemContainer.AddYP("SO2", 0.01f);
				labShiGuan_6.chemContainer.AddYP("O3", 0.6f);
				labShiGuan_6.chemContainer.AddYP("NH3", 1e-5f);
			}
			else if(labObj.gmeObj == gmeShui)
			{
				// The loop starts at index 2, so entries 0 and 1 keep their state, and nothing
				// changes when iCount is 2 or less.
				for(int i = 2; i < labObj.labMenu.iCount; i ++)
					labObj.labMenu.iMenuState[i] = 0;
				labShui = labObj as LabObjectChem;
				labShui.chemContainer.AddYP("O3", 2f);
				labShui.labRongQi.speedXiShuQD = 1f;
			}
			else if(labObj.gmeObj == gmeFenTai)
			{
				for(int i = 2; i < labObj.labMenu.iCount; i ++)
					labObj.labMenu.iMenuState[i] = 0;
				labFenTai = labObj as LabObjectChem;
				labFenTai.chemContainer.AddYP("O3", 1.5f);
				labFenTai.chemContainer.AddYP("NH3", 0.1f);
			}
			else if(labObj.gmeObj.name.StartsWith("OBJ_PREFIX"))
			{
				// This requires intDates to have at least three elements.
				labObj.intDates[2] = 0;
			}
		}


		_MessageTiShi_S._instance.ShowMessage ("teaching_instructions1", "气体的溶解_实验步骤");//显示实验步骤

	}
	
	void Update () {
		

	}



	public void CXSY()
	{
		// Links are removed and Lab3D is reset before the reload, and Single mode replaces every
		// loaded scene.
		Lab3D.RemoveAllLinkeds ();
		Lab3D.Init1 ();
		UnityEngine.SceneManagement.SceneManager.LoadScene  (Lab3D.currentSceneName, UnityEngine.SceneManagement.LoadSceneMode.Single);
	}

}
