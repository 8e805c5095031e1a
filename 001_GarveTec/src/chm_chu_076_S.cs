/*
 * Runs a two-stage chemistry lab scene. Start sets camera slot 1 and the scene names, matches each
 * entry of the static Lab3D.labObjs list to the Inspector references, loads the matched containers
 * with named amounts, and retags every object whose name starts with "100ML". NextStep removes
 * first-stage objects, activates the second-stage apparatus, and captures labYanBo. Update does
 * nothing until that capture, so it depends on NextStep having run. CXSY resets the shared Lab3D
 * state and reloads the scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_chu_076_S : MonoBehaviour {

	/// <summary>
	/// Assigned in the Inspector. Start and NextStep find the matching lab objects by comparing
	/// each gmeObj reference against these fields.
	/// </summary>
	public GameObject gmeHCl,gmeH2SO4,gmeNaOH,gmeCaOH2,gmeCuSO4,gmeShiRui,gmeFenTai,gmeShui,gmeGuangKouPing;
	LabObjectChem labHCl,labH2SO4,labNaOH,labCaOH2,labCuSO4,labShiRui,labFenTai,labShui,labGuangKouPing;
	
	public GameObject[] gmeShiGuan;
	public GameObject gmeShiGuanZhiJia;
	public GameObject gmeYanBo;
	LabObjectChem labYanBo;
	
	public GameObject[] gmeDingZi;
	public GameObject gmeYaoChi;
	public GameObject gmeJiuJingDeng;
	public GameObject gmeSanJiaoJia;
	public Text message;
	public GameObject nextButton;
	float timeForJiShi = 0;
	

	void Start () {
        
		// Slot 1 fields are assigned before initCamrea is called with index 1.
		Lab3D.labScene.initCameraPosition1 = new Vector3 (0, 0.13f,-0.65f );
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = "EnglishLessonPlan1";
		Lab3D.currentSceneTitleName = "EnglishLessonPlan1";
		Lab3D.currentSceneNotesName = "EnglishLessonPlan1";
		Lab3D.titleNamePY = "05单元金属的化学性质第1课时认识金属";

		// The else-if chain lets an object match at most one reference. The name-prefix check
		// below runs separately for every object.
		foreach (LabObject labOj in Lab3D.labObjs)
		{
			if(labOj.gmeObj == gmeHCl)
			{
				labHCl = labOj as LabObjectChem;
				labHCl.chemContainer.AddYP("titeliang", 2.5f);
				labHCl.chemContainer.AddYP("titeliang", 1f);
				labHCl.chemContainer.isHydrogenion = true;
			}
			else if(labOj.gmeObj == gmeH2SO4)
			{
				labH2SO4= labOj as LabObjectChem;
				labH2SO4.chemContainer.AddYP("titeliang", 2.5f);
				labH2SO4.chemContainer.AddYP("pot_shouti", 1f);
			}
			else if(labOj.gmeObj == gmeNaOH)
			{
				labNaOH=labOj as LabObjectChem;
				labNaOH.chemContainer.AddYP("titeliang", 2.5f);
				labNaOH.chemContainer.AddYP("pot_shouti", 0.48f);
				labNaOH.chemContainer.isHydrogenion = true;
			}
			else if(labOj.gmeObj == gmeCaOH2)
			{
				labCaOH2 = labOj as LabObjectChem;
				labCaOH2.chemContainer.AddYP("titeliang", 2.5f);
				labCaOH2.chemContainer.AddYP("titeliang", 0.21f);
			}
			else if(labOj.gmeObj == gmeCuSO4)
			{
				labCuSO4=labOj as LabObjectChem;
				labCuSO4.chemContainer.AddYP("titeliang", 2.5f);
				labCuSO4.chemContainer.AddYP("titeliang", 0.06f);
			}
			else if(labOj.gmeObj == gmeShiRui)
			{
				labShiRui=labOj as LabObjectChem;
				labShiRui.chemContainer.AddYP("titeliang", 2.5f);
				labShiRui.chemContainer.AddYP("titeliang", 0.2f);
			}
			else if(labOj.gmeObj == gmeFenTai)
			{
				labFenTai=labOj as LabObjectChem;
				labFenTai.chemContainer.AddYP("titeliang", 2.5f);
				labFenTai.chemContainer.AddYP("ye_xuanfuye", 0.2f);
			}
			else if(labOj.gmeObj == gmeGuangKouPing)
			{
				labGuangKouPing=labOj as LabObjectChem;
				labGuangKouPing.chemContainer.AddYP("bolibei", 1.5f);
			}
			else if(labOj.gmeObj == gmeShui)
			{
				labShui=labOj as LabObjectChem;
				labShui.chemContainer.AddYP("titeliang", 2.5f);
			}

			if(labOj.gmeObj.name.StartsWith("100ML"))
			{
				labOj.gmeObj.tag = "LabRongQi";
				// Starting at 2 leaves menu entries 0 and 1 unchanged and zeroes every later
				// entry. A menu of length 2 or less is left untouched.
				int k = 2;
				while (k < labOj.labMenu.iMenuState.Length) {
					labOj.labMenu.iMenuState[k] = 0;
					k ++;
				}
				LabObjectChem labRongQiChem = labOj as LabObjectChem;
				// Multiplies the existing coefficient, so each run of Start scales it to 5% of its
				// current value.
				labRongQiChem.labRongQi.speedXiShuQD *= 0.05f;
			}
		}
	}

	void Update()
	{
		// labYanBo stays null until NextStep assigns it, so nothing here runs during the first
		// stage.
		if (labYanBo != null
		    && labYanBo.chemContainer.wendu >= 100 
		    && labYanBo.chemContainer.liquidV>0) {
			// The checks below treat -1 as "substance absent".
			int iYanBo = labYanBo.chemContainer.GetYPIndex("earthpitch");
			int iCaOH2 = labYanBo.chemContainer.GetYPIndex("liandanhuataiyinquan");
			int iFenTai= labYanBo.chemContainer.GetYPIndex("titeliang");

			if (iCaOH2 != -1 && iYanBo != -1) {
				// Scaling by Time.deltaTime makes the total 0.001 per second whatever the frame
				// rate. At 60 fps each frame adds about 0.0000167.
				labYanBo.chemContainer.AddYP("xian_xue_juanhuasolid", 0.001f*Time.deltaTime);
			}
			if (iCaOH2 != -1 && iFenTai != -1) {
				labYanBo.chemContainer.AddYP("wendu", 0.0005f*Time.deltaTime);
			}
		}
	}
	


	public void NextStep()
	{
		int currentI = 0;
		while (currentI < Lab3D.labObjs.Count) {
			
			// Deleting an entry shifts later entries down one place. The decrement makes the
			// following increment revisit the same index.
			if(Lab3D.labObjs[currentI].name.StartsWith("烧杯(2)"))
			{
				Lab3D.DeleteLabObject(Lab3D.labObjs[currentI].name);
				currentI--;
			}
			else if(Lab3D.labObjs[currentI].gmeObj.name.StartsWith("100ML"))
			{
				// Restores the "LabObject" tag that Start replaced with "LabRongQi".
				Lab3D.labObjs[currentI].gmeObj.tag = "LabObject";
			}
			
			currentI++;
		}
		gmeGuangKouPing.SetActive(true);
		gmeShiGuanZhiJia.SetActive(true);
		currentI = 0;
		while (currentI < gmeShiGuan.Length) {
			gmeShiGuan[currentI].SetActive(true);
			currentI++;
		}
		currentI = 0;
		while (currentI < gmeDingZi.Length) {
			gmeDingZi[currentI].SetActive(true);
			currentI++;
		}
		gmeSanJiaoJia.SetActive(true);
		gmeYanBo.SetActive(true);
		gmeJiuJingDeng.SetActive(true);
		gmeYaoChi.SetActive(true);

        // Called only after every SetActive(true) above.
        Lab3D.UpdatePlayerAndPlayerControl();

		foreach (LabObject labOj in Lab3D.labObjs)
		{
			if(labOj.name.StartsWith("100ML (11,09,06)"))
			{
				LabObjectChem labChem = labOj as LabObjectChem;
				labChem.chemContainer.isHydrogenion = true;
				// Indices run from 3 to iCount-1 and skip 5 and 6. Entries 0–2, 5 and 6 keep their
				// state.
				int i = 3;
				while (i < labChem.labMenu.iCount) {
					if(i != 5 && i != 6)
						labChem.labMenu.iMenuState[i] = 0;
					i ++;
				}
			}
			else if(labOj.gmeObj == gmeYanBo)
			{
				labYanBo = labOj as LabObjectChem;
				labYanBo.chemContainer.isDissolving = true;
				labYanBo.isMenuEnable = false;
			}
			else if(labOj.gmeObj == gmeGuangKouPing)
			{
				labGuangKouPing = labOj as LabObjectChem;

				// Adds to this container again on top of the amount Start already added.
				labGuangKouPing.chemContainer.AddYP("bolibei", 1.5f);
				
				labGuangKouPing.isMenuEnable = false;
			}
		}
		// GameObject.Find only finds active objects by exact name, so only those are destroyed
		// here.
		DestroyImmediate(GameObject.Find("烧杯(2)"));
		DestroyImmediate(GameObject.Find("100ml (2)"));

		// Hiding the button keeps the user from triggering NextStep a second time from the UI.
		nextButton.SetActive(false);
		message.transform.parent.parent.gameObject.SetActive(false);	
    }

    public void CXSY()
    {
        // Lab3D's static fields survive a scene load, so links and initial state are cleared
        // before the reload.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("EnglishLessonPlan1");
    }
}
