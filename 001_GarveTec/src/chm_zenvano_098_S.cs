/*
 * Sets up a chemistry lab scene and then watches three beakers each frame. Start configures the
 * camera and scene metadata, binds the inspector GameObjects to their entries in Lab3D.labObjs,
 * and limits the menus of several objects. It then seeds the containers with reagents and slows
 * dissolving in the beakers. Update runs CheckShaoBei on each beaker, which shows or hides the
 * reaction, moves the glass rod, drives the precipitate particles, and steps one shared state
 * field through the prompts. CXSY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_098_S : MonoBehaviour {
	public GameObject gmeGuangKouPing;
	public GameObject gmeLiangTong;
	public GameObject gmeShiJiPing1;
	public GameObject gmeShiJiPingDiGuan1;
	public GameObject gmeShaoBei1;
	public GameObject gmeShaoBei2;
	public GameObject gmeShaoBei3;
	public GameObject gmeBoLiBang;

	/// <summary>
	/// Filled in Start by matching gmeObj against the fields above; Start dereferences several of
	/// them, so each one needs a matching entry in Lab3D.labObjs.
	/// </summary>
	LabObjectChem labGuangKouPing;
	LabObjectChem labLiangTong;
	LabObjectChem labShiJiPing1;
	LabObjectChem labShiJiPingDiGuan1;
	LabObjectChem labShaoBei1;
	LabObjectChem labShaoBei2;
	LabObjectChem labShaoBei3;
	// Use this for initialization
	void Start () {
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.08f,0.31f,-0.76f);
		Lab3D.labScene.initLookAtPosition1 =new Vector3(-0.08f,0.24f,0f) ;
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 =new Color(0.3137255f,0.3137255f,0.3137255f,1f);
		Lab3D.labScene.initCamrea (GameObject.Find ("chm_sh_sKXM_det").gameObject.GetComponent<Camera>(),1);
		Lab3D.currentSceneName = SceneManager.GetActiveScene ().name;
		Lab3D.currentSceneTitleName = "气体在水中的溶解";
		Lab3D.currentSceneNotesName = "chimingao/chm_g097_2";
		Lab3D.titleNamePY = "羊";

		// Entries whose gmeObj matches none of the fields are skipped.
		foreach (LabObject tmpObj in Lab3D.labObjs) {
			
			if(tmpObj.gmeObj==gmeGuangKouPing){
				
				labGuangKouPing=tmpObj as LabObjectChem;
			}else if (tmpObj.gmeObj==gmeLiangTong) {
				labLiangTong=tmpObj as LabObjectChem;
				// Sets menu entries from index 2 up to iCount-1 to -1, so only the first two stay
				// as they were; with iCount of 2 or less, nothing changes.
				for (int i=2; i<tmpObj.labMenu.iCount; i++) {					
					tmpObj.labMenu.iMenuState[i]=-1;
				}
				
			}else if (tmpObj.gmeObj==gmeShiJiPing1) {
				labShiJiPing1=tmpObj as LabObjectChem;
				for (int i=2; i<tmpObj.labMenu.iCount; i++) {					
					tmpObj.labMenu.iMenuState[i]=-1;
				}
				
			}else if (tmpObj.gmeObj==gmeShiJiPingDiGuan1) {
				labShiJiPingDiGuan1=tmpObj as LabObjectChem;
				
			}else if (tmpObj.gmeObj==gmeShaoBei1) {
				labShaoBei1=tmpObj as LabObjectChem;	
				for (int i=2; i<tmpObj.labMenu.iCount; i++) {					
					tmpObj.labMenu.iMenuState[i]=-1;
				}
				
			}else if (tmpObj.gmeObj==gmeShaoBei2) {
				labShaoBei2=tmpObj as LabObjectChem;	
				for (int i=2; i<tmpObj.labMenu.iCount; i++) {					
					tmpObj.labMenu.iMenuState[i]=-1;
				}
				
			}else if (tmpObj.gmeObj==gmeShaoBei3) {
				labShaoBei3=tmpObj as LabObjectChem;
				for (int i=2; i<tmpObj.labMenu.iCount; i++) {					
					tmpObj.labMenu.iMenuState[i]=-1;
				}
				
			}
		}
		// Initial reagents are 2 ml into the dropper, 1 g CO2 plus 30 g GuTi into the wide-mouth
		// bottle, and 60 ml into the reagent bottle.
		labShiJiPingDiGuan1.chemContainer.AddYP_By_ml ("chm_zenvano_098_S/Solution_Ba(OH)2_c",2);
		labGuangKouPing.chemContainer.AddYP_By_g ("chm_zenvano_098_S/CO2",1);
		labGuangKouPing.chemContainer.AddYP_By_g ("chm_zenvano_098_S/GuTi",30);
		// Each beaker starts at a tenth of its configured speed; CheckShaoBei later replaces
		// rongJieSpeed with fixed values.
		labShaoBei1.chemContainer.isDissolving = true;
		labShaoBei1.chemContainer.rongJieSpeed *= 0.1f;
		labShaoBei2.chemContainer.isDissolving = true;
		labShaoBei2.chemContainer.rongJieSpeed *= 0.1f;
		labShaoBei3.chemContainer.isDissolving = true;
		labShaoBei3.chemContainer.rongJieSpeed *= 0.1f;

		labShiJiPing1.chemContainer.AddYP_By_ml ("chm_zenvano_098_S/Solution_Ba(OH)2_c",60);
		labGuangKouPing.isMenuEnable = false;

		_MessageTiShi_S._instance.ShowMessage ("规范操作", "用广口瓶收集满CO2气体操作不规范");
		Lab3D.mouseState = 0;

	}
	
	// Update is called once per frame
	void Update () {
		CheckShaoBei (labShaoBei1);
		CheckShaoBei(labShaoBei2);
		CheckShaoBei (labShaoBei3);
	}
	/// <summary>
	/// Shared by all three beakers, so each message appears once per scene, whichever beaker
	/// reaches it first: 0 before the prompt, 1 after it, 2 after completion.
	/// </summary>
	int state=0;
	/// <summary>
	/// Does nothing unless the beaker holds both GuTi and the Ba(OH)2 solution, because GetYPIndex
	/// gives -1 for an absent reagent.
	/// </summary>
	void CheckShaoBei(LabObjectChem lab)
	{
		int ypIndex_GuTi = lab.chemContainer.GetYPIndex ("chm_zenvano_098_S/GuTi");
		int ypIndex_CO2 =lab.chemContainer.GetYPIndex ("chm_zenvano_098_S/CO2");
		int ypIndex_Ba = lab.chemContainer.GetYPIndex ("chm_zenvano_098_S/Solution_Ba(OH)2_c");
		GameObject solidReaction=Lab3D.GetChildGameObjectByName (lab.gmeObj, "Yuanji_DiGuan_H2O");
		if (ypIndex_GuTi == -1 || ypIndex_Ba == -1) {
			return;
		}
		if (ypIndex_CO2 != -1) {
			if (lab.chemContainer.yp_mol[ypIndex_CO2]>0) {
				// The reaction object appears only while CO2 and GuTi remain, the beaker is above
				// 30 and it is not tilted.
				if (lab.chemContainer.yp_mol[ypIndex_GuTi]>0 && lab.chemContainer.wendu>30f) {
					if (!lab.labRongQi.isQingDao) {
						solidReaction.SetActive (true);
						gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 1000, gmeBoLiBang.transform.position.z);
						lab.chemContainer.rongJieSpeed = 0.001f;
					}
				} else {
					solidReaction.SetActive (false);
					// Only a rod parked at y=1000 passes the y > 10 test, so this puts the rod
					// back just once after each park.
					if (gmeBoLiBang.transform.position.y > 10) {
						gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 0.002f, gmeBoLiBang.transform.position.z);
					}
					lab .chemContainer.rongJieSpeed=0.0001f;
					// The prompt fires the first time any beaker has used up its GuTi while above
					// 30, and it moves state to 1.
					if (lab.chemContainer.wendu>30f && state == 0) {
						_MessageTiShi_S._instance.ShowMessage ("规范操作", "向溶液中滴加足量Ba(OH)2溶液");
						state = 1;
					}
				}
			} else if (solidReaction.activeSelf) {
				solidReaction.SetActive (false);
				if (gmeBoLiBang.transform.position.y > 10) {
					gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 0.002f, gmeBoLiBang.transform.position.z);
				}
			}
		} else {
			// With no CO2 left, the precipitate particles follow the reagent amounts.
			ParticleSystem particleSystem =Lab3D.GetChildGameObjectByName (lab.gmeObj,"ParticleSystem_jidi").GetComponent<ParticleSystem>() ;
			if (lab.chemContainer.yp_mol[ypIndex_Ba]<=0.0001f) {
				if (particleSystem.particleCount > 0) {
					lab .chemContainer.chendian_mol_reduce[ypIndex_GuTi]=0.02f;
				}
			} else if (particleSystem.particleCount < 5000f*(lab.chemContainer.yp_mol[ypIndex_GuTi]/0.0079f)) {
				lab .chemContainer.chendian_mol_add[ypIndex_GuTi]=0.00002f;
			} else if (state == 1 && lab.chemContainer.wendu<=20f) {
				_MessageTiShi_S._instance.ShowMessage ("提示", "实验完成");
				state = 2;
			}
		}
	}
	/// <summary>
	/// Start runs again after the reload and seeds the reagents afresh.
	/// </summary>
	public void CXSY()
	{
		Lab3D.RemoveAllLinkeds ();
		
		Lab3D.Init1 ();
		
		UnityEngine.SceneManagement.SceneManager.LoadScene (Lab3D.currentSceneName);
	}
}
