/*
 * Sets up a Unity chemistry lab scene and runs a stirring interaction in it. Start sets the shared
 * Lab3D camera and scene labels, then walks Lab3D.labObjs, matching each object to an assigned
 * GameObject or a name prefix to preload reagents and adjust menus. Update watches gmeBoLiBang:
 * while it moves inside gmeShaoBei's liquid, it feeds precipitate into the "CH3COOH (0.01 mol/L)"
 * entry each frame, and three seconds after stirring stops it starts reversing that. Update reads
 * labShaoBei, so it relies on Start having matched gmeShaoBei. CXSY resets Lab3D and reloads the
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_077_S : MonoBehaviour
{
	public GameObject gmeShiRui, gmeFenTai, gmeJiuJing, gmeShui, gmeHCl, gmeNaOH, gmeTuRang, gmeShaoBei;
	private LabObjectChem labShiRui, labFenTai, labJiuJing, labShui, labHCl, labNaOH, labTuRang, labShaoBei;
	public GameObject gmeBoLiBang;
	public Text messageBox;
	
	/// <summary>
	/// Mouse position from the previous frame, compared with the current one to detect movement.
	/// </summary>
	private float oldMouseX, oldMouseY;
	/// <summary>
	/// Zero while stirring or before any stirring, otherwise the Time.time at which stirring
	/// stopped; the release check needs it nonzero.
	/// </summary>
	private float timeForJiaoBan;
	private bool isJiaoBan;
	private LabObjectChem odlLabObj;
	/// <summary>
	/// Largest all_guti_tiji seen in the beaker while stirring; the release step restores yp_mol
	/// only while the current solid volume has not grown past it.
	/// </summary>
	private float zhiLiang_tuRan;

	void Start ()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
		Lab3D.labScene.initfieldOfView1 = 60;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
		Lab3D.labScene.initCamrea(GameObject.Find ("_Cameras_/CameraRoot").GetComponent<Camera> (), 1);

		Lab3D.currentSceneName = ("Chem_Chu_077");
		Lab3D.currentSceneTitleName = ("高中化学经典实验验证温度对沉淀反应速率的影响");
		Lab3D.currentSceneNotesName = ("检测");
		Lab3D.titleNamePY = ("gaozhonghuaxuejingdianshiyanyanzhengwenduduichendianfanyingsulvdeyingxiang");
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;

		foreach(LabObject labObj in Lab3D.labObjs)//遍历所有实验器材组LabObject
		{
			int i;
			if (labObj.gmeObj == gmeShiRui)
			{
				labShiRui = labObj as LabObjectChem;
				labShiRui.chemContainer.AddYP("4.3e-2mol/L BaCl2", 2);
				labShiRui.chemContainer.AddYP("HANGSHUI (0.01 mol/L)", 0.1f);
				// Starting at 2 leaves menu entries 0 and 1 untouched and sets every later entry
				// to 0.
				for (i = 2; i < labShiRui.labMenu.iCount; i++)
					labShiRui.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeFenTai)
			{
				labFenTai = labObj as LabObjectChem;
				labFenTai.chemContainer.AddYP("4.3e-2mol/L BaCl2", 2);
				labFenTai.chemContainer.AddYP("NA2SO3 (0.01 mol/L)", 0.1f);
				for (i = 2; i < labFenTai.labMenu.iCount; i++)
					labFenTai.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeJiuJing)
			{
				labJiuJing = labObj as LabObjectChem;
				labJiuJing.chemContainer.AddYP("NaCl (0.01 mol/L)", 1.5f);
				for (i = 2; i < labJiuJing.labMenu.iCount; i++)
					labJiuJing.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeShui)
			{
				labShui = labObj as LabObjectChem;
				labShui.chemContainer.AddYP("4.3e-2mol/L BaCl2", 2);
				for (i = 2; i < labShui.labMenu.iCount; i++)
					labShui.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeHCl)
			{
				labHCl = labObj as LabObjectChem;
				labHCl.chemContainer.AddYP("4.3e-2mol/L BaCl2", 2);
				labHCl.chemContainer.AddYP("HCl (0.01mol/L)", 0.3f);
				for (i = 2; i < labHCl.labMenu.iCount; i++)
					labHCl.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeNaOH)
			{
				labNaOH = labObj as LabObjectChem;
				labNaOH.chemContainer.AddYP("4.3e-2mol/L BaCl2", 2);
				labNaOH.chemContainer.AddYP("NA2CO3 (0.01mol/L)", 0.2f);
				for (i = 2; i < labNaOH.labMenu.iCount; i++)
					labNaOH.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj == gmeTuRang)
			{
				labTuRang = labObj as LabObjectChem;
				labTuRang.chemContainer.AddYP("CH3COOH (0.01 mol/L)", 0.2f);
				labTuRang.isMenuEnable = false;
			}
			//烧杯
			else if (labObj.gmeObj == gmeShaoBei)
			{
				labShaoBei = labObj as LabObjectChem;
				labShaoBei.chemContainer.AddYP("HANGSHUI (0.01 mol/L)", 0.0001f);
				labShaoBei.isMenuEnable = false;
			}
			else if (labObj.gmeObj.name.StartsWith("SHIRUI"))
			{
				LabObjectChem labChem = labObj as LabObjectChem;
				labChem.chemContainer.isHydrogenion = true;
				labChem.isMenuEnable = false;
			}
			else if (labObj.gmeObj.name.StartsWith("FenTai"))
			{
				LabObjectChem labChem = labObj as LabObjectChem;
				// Each object whose name starts with FenTai gets its speedXiShuQD scaled by 5.
				labChem.labRongQi.speedXiShuQD *= 5;
				for (i = 2; i < labChem.labMenu.iMenuState.Length; i++)
					labChem.labMenu.iMenuState[i] = 0;
			}
			else if (labObj.gmeObj.name.StartsWith("JIUJING"))
			{
				for (i = 2; i < labObj.labMenu.iMenuState.Length; i++)
					labObj.labMenu.iMenuState[i] = 0;
			}
		}

		Lab3D.mouseState = 0;

	}

	void Update ()
	{
		LabObjectChem lp = null;
		int indexFanYingWu, isFanYingWu;
		
		if(gmeBoLiBang.layer == LayerMask.NameToLayer("BoLiBang") && Lab3D.mouseState == 1)
		{
			// A move counts once either axis changes by more than 0.1, e.g. X going from 0.50 to
			// 0.65 (0.15) counts, while 0.05 falls to the stop branch.
			if(Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f)
			{
				lp = LabRongQi.WorldPositionInWitchRongQiInWater(gmeBoLiBang.transform.position);
				if(lp != null && lp.gmeObj == gmeShaoBei)
				{
					if(zhiLiang_tuRan < lp.chemContainer.all_guti_tiji)
						zhiLiang_tuRan = lp.chemContainer.all_guti_tiji;
					isFanYingWu = lp.chemContainer.GetYPIndex("CH3COOH (0.01 mol/L)");
					if(isFanYingWu >= 0)
					{
						// Assigned rather than added, so each stirring frame sets the same 0.00002
						// while yp_mol drops by 0.00002.
						lp.chemContainer.chendian_mol_add[isFanYingWu] = 0.00002f;
						isJiaoBan = true;
						timeForJiaoBan = 0;
						lp.chemContainer.yp_mol[isFanYingWu] -= 0.00002f;
					}
				}
				else if(isJiaoBan == true)
				{
					// Leaving the beaker, a still mouse, or a released or re-layered rod all
					// record the stop time the same way, starting the three-second timer.
					timeForJiaoBan = Time.time;
					isJiaoBan = false;
				}
			}
			else if(isJiaoBan == true)
			{
				timeForJiaoBan = Time.time;
				isJiaoBan = false;
			}
		}
		else if(isJiaoBan == true)
		{
			timeForJiaoBan = Time.time;
			isJiaoBan = false;
		}
		
		//停止搅拌3秒后，沉淀重新析出
		if(isJiaoBan == false && timeForJiaoBan != 0 && Time.time - timeForJiaoBan > 3)
		{
			indexFanYingWu = labShaoBei.chemContainer.GetYPIndex("CH3COOH (0.01 mol/L)");
			if(indexFanYingWu >= 0)
			{
				labShaoBei.chemContainer.chendian_mol_reduce[indexFanYingWu] = 0.00002f;
				if(zhiLiang_tuRan >= labShaoBei.chemContainer.all_guti_tiji)
					labShaoBei.chemContainer.yp_mol[indexFanYingWu] += 0.00002f;
			}
		}
		
		// Saved last so the next frame compares against this frame's position.
		oldMouseX = Lab3D.mouseX;
		oldMouseY = Lab3D.mouseY;
	}

	public void CXSY()
	{
		// Lab3D is cleared and reinitialised before the scene named in Start is loaded again.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		
		SceneManager.LoadScene("Chem_Chu_077");
	}
}
