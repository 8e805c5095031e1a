/*
 * Runs a lab exercise with four filled bottles, three reagent bottles and four test tubes,
 * tracking progress in a small state machine. Start writes scene and camera settings to the static
 * Lab3D, matches each inspector object to its LabObjectChem in Lab3D.labObjs, and then loads
 * bottle contents, disables some menus and marks the tubes as dissolving. Each frame Update calls
 * CheckShiGuan on the tubes. While it runs, CheckShiGuan sets four reagent flags that are never
 * cleared. The state goes from 0 (fill the tubes) to 1 (add reagents) to 2, and one prompt is
 * shown at each step. CXSY restarts everything by reloading the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
public class chm_zenvano_132_S : MonoBehaviour
{
	public GameObject gmeGuangKouPing1;
	public GameObject gmeGuangKouPing2;
	public GameObject gmeGuangKouPing3;
	public GameObject gmeGuangKouPing4;
	public GameObject gmeShiJiPing1;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiGuan1;
	public GameObject gmeShiGuan2;
	public GameObject gmeShiGuan3;
	public GameObject gmeShiGuan4;


	LabObjectChem labGuangKouPing1;
	LabObjectChem labGuangKouPing2;
	LabObjectChem labGuangKouPing3;
	LabObjectChem labGuangKouPing4;
	LabObjectChem labShiJiPing1;
	LabObjectChem labShiJiPing2;
	LabObjectChem labShiJiPing3;
	LabObjectChem labShiGuan1;
	LabObjectChem labShiGuan2;
	LabObjectChem labShiGuan3;
	LabObjectChem labShiGuan4;

	bool isHaveNaCl;
	bool isHaveBaCl2;
	bool isHaveNa2CO3;
	bool isHaveCuSO4;

    /// <summary>
    /// Goes 0 → 1 → 2; Update has no branch for 2, so once it gets there no more checks or messages
    /// occur.
    /// </summary>
    int state = 0;
	void Start()
	{
		Lab3D.currentSceneName = "1009";

		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);

		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera_S").GetComponent<Camera>(), 1);

		Lab3D.currentSceneNotesName = "chm_129_yuan_que_li";
		Lab3D.currentSceneTitleName = "ti_chm_zenvano_100";
		Lab3D.mouseState = 0;

		Lab3D.titleNamePY = "29_高考复习_100";
	
		// Each wrapper is found by comparing references; any inspector object that is missing from
		// labObjs leaves its field null, and Update then dereferences that field.
		foreach (LabObject item in Lab3D.labObjs)
		{
			if (item.gmeObj == gmeGuangKouPing1)
			{
				labGuangKouPing1 = item as LabObjectChem;
				labGuangKouPing1.isMenuEnable = false;
				labGuangKouPing1.chemContainer.AddYP("nacl_ye", 0.8f);
			}
			else if (item.gmeObj == gmeGuangKouPing2)
			{
				labGuangKouPing2 = item as LabObjectChem;
				labGuangKouPing2.chemContainer.AddYP("baoheshiyebacl2", 0.4f);
			}
			else if (item.gmeObj == gmeGuangKouPing3)
			{
				labGuangKouPing3 = item as LabObjectChem;
				labGuangKouPing3.chemContainer.AddYP("baoheshiyena2co3", 0.5f);
			}
			else if (item.gmeObj == gmeGuangKouPing4)
			{
				labGuangKouPing4 = item as LabObjectChem;
				labGuangKouPing4.chemContainer.AddYP("baoheshiyecuso4", 0.5f);
			}
			else if (item.gmeObj == gmeShiJiPing1)
			{
				labShiJiPing1 = item as LabObjectChem;
				
				labShiJiPing1.chemContainer.AddYP_By_ml("nhs", 50); 
				// The three reagent bottles each hold 50 ml of "nhs"; the second and third also
				// get 0.05 of another solution first.
				labShiJiPing1.labRongQi.speedXiShuQD = 1;
			}
			else if (item.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = item as LabObjectChem;

				labShiJiPing2.chemContainer.AddYP("baoheshiyenaoh", 0.05f); 
				
				labShiJiPing2.chemContainer.AddYP_By_ml("nhs", 50); 
				labShiJiPing2.labRongQi.speedXiShuQD = 1;
			}
			else if (item.gmeObj == gmeShiJiPing3)
			{
				labShiJiPing3 = item as LabObjectChem;

				labShiJiPing3.chemContainer.AddYP("xigengsuan", 0.05f);
				
				labShiJiPing3.chemContainer.AddYP_By_ml("nhs", 50); 
				labShiJiPing3.labRongQi.speedXiShuQD = 1;
			}
			else if (item.gmeObj == gmeShiGuan1)
			{
				labShiGuan1 = item as LabObjectChem;
				
				labShiGuan1.isMenuEnable = false;
				 
				// Every tube gets the same setup; the four wide-mouth bottles are what fill them.
				labShiGuan1.chemContainer.isDissolving = true; 
			}
			else if (item.gmeObj == gmeShiGuan2)
			{
				labShiGuan2 = item as LabObjectChem;

				labShiGuan2.isMenuEnable = false;
				 
				labShiGuan2.chemContainer.isDissolving = true; 
			}
			else if (item.gmeObj == gmeShiGuan3)
			{
				labShiGuan3 = item as LabObjectChem;

				labShiGuan3.isMenuEnable = false;
				 
				labShiGuan3.chemContainer.isDissolving = true; 
			}
			else if (item.gmeObj == gmeShiGuan4)
			{
				labShiGuan4 = item as LabObjectChem;

				labShiGuan4.isMenuEnable = false;
				
				labShiGuan4.chemContainer.isDissolving = true; 
			}
		}
		 
		if (true)
		{
			_MessageTiShi_S._instance.ShowMessage("提示","请在试管口塞上橡胶塞，以便检验生成的气体。");
		}
	}

	void Update()
	{
		if (state == 0)
		{
			// The && chain stops at the first empty tube, so on that frame any tubes after it are
			// not scanned for reagents.
			if (CheckShiGuan(labShiGuan1) && CheckShiGuan(labShiGuan2) && CheckShiGuan(labShiGuan3) && CheckShiGuan(labShiGuan4))
			{
				// These flags only build up over time, so they can come from different tubes on
				// different frames. Example: tube1 holds nacl_ye on one frame, and later the other
				// reagents show up; the test passes even if nacl_ye is no longer present.
				if (isHaveBaCl2 && isHaveCuSO4 && isHaveNa2CO3 && isHaveNaCl)
				{
					state = 1;
					_MessageTiShi_S._instance.ShowMessage("提示","请按正确步骤依次滴加药液。");
				}
			}
		}
		else if (state == 1)
		{
			// A single tube with qi_pao_molB > 0 is enough to move to state 2.
			if (labShiGuan1.chemContainer.qi_pao_molB > 0 || labShiGuan2.chemContainer.qi_pao_molB > 0 || labShiGuan3.chemContainer.qi_pao_molB > 0 || labShiGuan4.chemContainer.qi_pao_molB > 0)
			{
				state = 2;
				_MessageTiShi_S._instance.ShowMessage("提示","试管中均产生气体，说明滴加顺序正确。");
			}
		}
	}

	/// <summary>
	/// Two jobs at once: it records which of the four solutions this tube contains by setting the
	/// shared flags, and it reports whether the tube holds any liquid.
	/// </summary>
	bool CheckShiGuan(LabObjectChem labObjectChem)
	{
		// GetYPIndex gives -1 when the tube does not contain that solution, so any other value
		// means it is there.
		if (labObjectChem.chemContainer.GetYPIndex("nacl_ye") != -1)
		{
			isHaveNaCl = true;
		}
		if (labObjectChem.chemContainer.GetYPIndex("baoheshiyebacl2") != -1)
		{
			isHaveBaCl2 = true;
		}
		if (labObjectChem.chemContainer.GetYPIndex("baoheshiyena2co3") != -1)
		{
			isHaveNa2CO3 = true;
		}
		if (labObjectChem.chemContainer.GetYPIndex("baoheshiyecuso4") != -1)
		{
			isHaveCuSO4 = true;
		}
		// Only this return value affects the && chain in Update; the flags above are set even when
		// the tube holds no liquid.
		return labObjectChem.labRongQi.liquidV > 0;
	}


	//重新实验
	public void CXSY()
	{
		Resources.UnloadUnusedAssets();

		Lab3D.RemoveAllLinkeds();

		Lab3D.Init1();

		// The scene name set in Start is loaded again, so Start runs once more and every flag and
		// state starts over from its default.
		UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
