/*
 * Sets up and runs one chemistry lab scene. Start configures the camera and scene text, then walks
 * Lab3D.labObjs, matching each entry against the inspector-assigned GameObjects to fill the
 * containers with reagents and bind beakers A to E by index into the parallel arrays labShaoBei
 * and psFennerelDian. Each frame, Update caps beaker C's temperature and drives the beaker
 * particle systems. LateUpdate then steps the scripted reactions, recolors the liquids and
 * corrects the particle positions. Start must run before these per-frame methods, because they
 * dereference labShaoBei_C and both arrays. The per-frame methods share timer, recordColor,
 * colorFeCl, showTiShi and isHaveJT.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_007_S : MonoBehaviour
{
	public GameObject gmeShaoBei_A;

	public GameObject gmeShaoBei_B;

	public GameObject gmeShaoBei_C;

	public GameObject gmeShaoBei_D;

	public GameObject gmeShaoBei_E;

	public GameObject gmeShiJiPing;

	public GameObject gmeBoLiBangYL;

	private LabObjectChem labShaoBei_A;

	private LabObjectChem labShaoBei_B;

	private LabObjectChem labShaoBei_C;

	private LabObjectChem labShaoBei_D;

	private LabObjectChem labShaoBei_E;

	private LabObjectChem labBoLiBangYL;

	private LabObjectChem labShiJiPing;

	/// <summary>
	/// Index i here and in psFennerelDian refers to the same beaker, and the per-frame loops run to
	/// labShaoBei.Length, so psFennerelDian must be at least that long.
	/// </summary>
	private LabObjectChem[] labShaoBei;

	private ParticleSystem[] psFennerelDian;

	/// <summary>
	/// Set true by changeColorForJT when a liquid's NaOH concentration falls in its display window;
	/// nothing here sets it back to false.
	/// </summary>
	public bool isHaveJT;

	public Text GuanDeng;

	private GameObject pointLight;

	private LabObjectChem labLvZhi;

	/// <summary>
	/// Start colour for the Lerp in changeJTForChem; it is copied from the liquid surface material
	/// only while recordColor is true, and that flag is then cleared.
	/// </summary>
	private Color colorFeCl;

	private bool recordColor;

	private bool showTiShi;

	/// <summary>
	/// Seconds spent above 100 degrees while NaOH concentration exceeds 0.007; once over 10 it lets
	/// the NaOH-to-H2SiO3 conversion run whatever the concentration.
	/// </summary>
	private float timer;

	public GameObject buttonCXSY;

	public GameObject buttonGD;

	private bool isGuoLvForNiTu;

	private void Start()
	{
		// These camera slot 1 values must be assigned before initCamrea is called with slot 1.
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.23f, -0.54f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.17f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		buttonGD.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 40f);
		Lab3D.currentSceneName = "Test_chemScene_033";
		Lab3D.currentSceneTitleName = "碳酸钠-联合制碱法";
		Lab3D.currentSceneNotesName = "材料仪器：铁架台，分液漏斗，烧瓶，U型干燥管，量筒，A，B试剂瓶，洹石灰石，浓盐酸，20%的NaOH溶液，加热器等。\n实验步骤：\n1在分液漏斗中加入20%的NaOH溶液10mL，在烧瓶中加入石灰石0.5g\n2滴入浓盐酸，将产生的气体收集在量筒中，当量筒中的NaOH（氢氧化钠）溶液无法继续吸收时\n3.用加热器将A溶液加热至沸，将排出的CO2（二氧化碳）气体通入B溶液（足量）中，20min\n步骤（3）完成后，小心取出B试剂瓶，加热浓缩，冷却结晶，过滤，洗涤即可得到Na2CO3（碳酸钠）晶体。\n实验结束\n";
		Lab3D.titleNamePY = "生成碳酸钠\n";
		// The branches are tested in order and the first match wins. An object whose name starts
		// with "ItemCaoZuo" therefore takes that branch even if it is also one of the later
		// assigned objects.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == gmeShaoBei_A)
			{
				// Disables every menu entry from index 2 upward and leaves the first two usable.
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShaoBei_A = (labObject as LabObjectChem);
				labShaoBei_A.chemContainer.AddYP_By_ml("CO2", 25f);
				labShaoBei_A.chemContainer.fanYingSpeed *= 0.3f;
				labShaoBei_A.chemContainer.AddYP("浓H2SO4", 0.003f);
				labShaoBei_A.chemContainer.AddYP("Na2SiO3", 0.3f);
				labShaoBei[0] = labShaoBei_A;
				// Assumes labShaoBei and psFennerelDian already hold at least five slots; indices 0 to
				// 4 map to beakers A to E, and every beaker object must have a child named
				// "psChengDian" with a ParticleSystem.
				psFennerelDian[0] = Lab3D.GetChildGameObjectByName(labShaoBei[0].gmeObj, "psChengDian").GetComponent<ParticleSystem>();
				labShaoBei_A.labRongQi.speedXiShuQD = 5f;
			}
			else if (labObject.gmeObj == gmeShaoBei_B)
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShaoBei_B = (labObject as LabObjectChem);
				labShaoBei_B.chemContainer.AddYP_By_g("Na2CO3･10H2O", 5f);
				labShaoBei_B.chemContainer.AddYP_By_ml("CO2", 25f);
				labShaoBei_B.chemContainer.fanYingSpeed *= 0.3f;
				labShaoBei[1] = labShaoBei_B;
				psFennerelDian[1] = Lab3D.GetChildGameObjectByName(labShaoBei[1].gmeObj, "psChengDian").GetComponent<ParticleSystem>();
				labShaoBei_B.labRongQi.speedXiShuQD = 5f;
			}
			else if (labObject.gmeObj == gmeShaoBei_C)
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShaoBei_C = (labObject as LabObjectChem);
				labShaoBei_C.chemContainer.AddYP_By_ml("CO2", 25f);
				labShaoBei_C.chemContainer.fanYingSpeed *= 0.3f;
				// With automatic reactions off, beaker C only runs the reaction explicitly added
				// to fcs on the next line.
				labShaoBei_C.chemContainer.isAutoFanYing = false;
				labShaoBei_C.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("")]);
				labShaoBei[2] = labShaoBei_C;
				psFennerelDian[2] = Lab3D.GetChildGameObjectByName(labShaoBei[2].gmeObj, "psChengDian").GetComponent<ParticleSystem>();
				labShaoBei_C.labRongQi.speedXiShuQD = 5f;
			}
			else if (labObject.gmeObj == gmeShaoBei_D)
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShaoBei_D = (labObject as LabObjectChem);
				labShaoBei[3] = labShaoBei_D;
				psFennerelDian[3] = Lab3D.GetChildGameObjectByName(labShaoBei[3].gmeObj, "psChengDian").GetComponent<ParticleSystem>();
				labShaoBei_D.labRongQi.speedXiShuQD = 5f;
			}
			else if (labObject.gmeObj == gmeShaoBei_E)
			{
				for (int i = 2; i < labObject.labMenu.iCount; i++)
				{
					labObject.labMenu.iMenuState[i] = -1;
				}
				labShaoBei_E = (labObject as LabObjectChem);
				labShaoBei[4] = labShaoBei_E;
				psFennerelDian[4] = Lab3D.GetChildGameObjectByName(labShaoBei[4].gmeObj, "psChengDian").GetComponent<ParticleSystem>();
				labShaoBei_E.labRongQi.speedXiShuQD = 5f;
			}
			else if (labObject.gmeObj == gmeShiJiPing)
			{
				labShiJiPing = (labObject as LabObjectChem);
				labShiJiPing.chemContainer.AddYP_By_g("CO2", 40f);
				labShiJiPing.chemContainer.AddYP_By_g("Na2CO3･10H2O", 36.72f);
				labShiJiPing.chemContainer.isDissolving = true;
			}
			else if (labObject.gmeObj.name.StartsWith("ItemCaoZuo"))
			{
				// Operation items get a zeroed first data slot and no menu.
				labObject.intDates[0] = 0;
				labObject.isMenuEnable = false;
			}
			else if (labObject.gmeObj == gmeBoLiBangYL)
			{
				labBoLiBangYL = (labObject as LabObjectChem);
			}
			else if (labObject.name.StartsWith("boli"))
			{
				labLvZhi = (labObject as LabObjectChem);
			}
		}
		pointLight = GameObject.Find("PointLight");
		// Resets the global mouse state so the scene starts with no pending interaction.
		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage("提示", "请勿进行未完成的实验操作，防止出现实验异常");
	}

	private void Update()
	{
		// The cap lets changeJTForChem's timer still see temperatures above 100, because values
		// between 100 and 101 pass its wendu > 100 test.
		if (labShaoBei_C.chemContainer.wendu > 101f)
		{
			labShaoBei_C.chemContainer.wendu = 101f;
		}
		niTuColor();
	}

	private void LateUpdate()
	{
		// Reactions are stepped before recoloring, so changeColorForJT reads this frame's NaOH
		// amounts.
		changeJTForChem();
		changeColorForJT();
		for (int i = 0; i < labShaoBei.Length; i++)
		{
			LabRongQi.PSXiuZheng(psFennerelDian[i], labShaoBei[i], psFennerelDian[i].transform.localPosition, 2);
		}
	}

	public void CXSY()
	{
		// Clears links and global lab state before reloading the scene named in Start, so the next
		// load starts from scratch.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}

	public void GuanDengDown()
	{
		// Toggles the point light, and the label text follows the new state.
		if (pointLight.activeSelf)
		{
			GuanDeng.text = "照明灭";
			pointLight.SetActive(false);
		}
		else
		{
			GuanDeng.text = "照明开";
			pointLight.SetActive(true);
		}
	}

	private void changeColorForJT()
	{
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			LabObjectChem labObjectChem = labObj as LabObjectChem;
			if (labObjectChem == null)
			{
				continue;
			}
			// Skipping containers with no liquid also keeps GetMiDu from dividing by a zero volume
			// here.
			if (!(labObjectChem.chemContainer.liquidV > 0f))
			{
				continue;
			}
			if (labObjectChem.name.StartsWith("three"))
			{
				continue;
			}
			int naohIndex = labObjectChem.chemContainer.GetYPIndex("NaOH");
			float miDu = GetMiDu(labObjectChem.chemContainer, "NaOH");
			Material material = Lab3D.GetChildGameObjectByName(labObjectChem.gmeObj, "daiyanse_mian").GetComponent<MeshRenderer>().material;
			// For example, 0.2 mass units of NaOH in 10 volume units gives 0.02, which is inside
			// the window (0.007, 0.04), so the liquid becomes the fixed dark red.
			if (naohIndex != -1 && miDu > 0.007f && miDu < 0.04f)
			{
				isHaveJT = true;
				LabRongQi labRongQi = labObjectChem.labRongQi;
				Color color = new Color(0.36078432f, 0.03137255f, 0.03137255f, 0.627451f);
				material.color = color;
				labRongQi.liquidColor = color;
			}
			if (labObjectChem.chemContainer.GetYPIndex("H2SiO3") == -1)
			{
				continue;
			}
			Lab3D.GetChildGameObjectByName(labObjectChem.gmeObj, "empty3").GetComponent<Renderer>().material.SetColor("_EmisColor", new Color(0.39215687f, 0.19607843f, 0.19607843f, 0.1764706f));
		}
	}

	/// <summary>
	/// Returns the mass of the first reagent whose symbol matches, divided by the liquid volume, or
	/// 0 if no symbol matches.
	/// </summary>
	private float GetMiDu(ChemContainer chem, string YpName)
	{
		float result = 0f;
		for (int i = 0; i < chem.yp.Count; i++)
		{
			if (chem.yp[i].symbol == YpName)
			{
				result = chem.yp_zhiliang[i] / chem.liquidV;
				break;
			}
		}
		return result;
	}

	private void changeJTForChem()
	{
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			LabObjectChem labObjectChem = labObj as LabObjectChem;
			if (labObjectChem == null)
			{
				continue;
			}
			int na2co3Index = labObjectChem.chemContainer.GetYPIndex("Na2CO3･10H2O");
			float miDu = GetMiDu(labObjectChem.chemContainer, "Na2CO3･10H2O");
			int h2sio3Index = labObjectChem.chemContainer.GetYPIndex("H2SiO3");
			int na2sio3Index = labObjectChem.chemContainer.GetYPIndex("Na2SiO3");
			int naohIndex = labObjectChem.chemContainer.GetYPIndex("NaOH");
			// Each frame, moves 0.5% per second of the NaOH moles into H2SiO3. For example, 2 mol
			// at deltaTime 0.02 adds 0.0002 mol and removes the same. The index is read again
			// because AddYP may create the entry.
			if (naohIndex != -1 && (GetMiDu(labObjectChem.chemContainer, "NaOH") > 0.04f || timer > 10f) && labObjectChem.chemContainer.yp_mol[naohIndex] > 0f)
			{
				labObjectChem.chemContainer.AddYP("H2SiO3", labObjectChem.chemContainer.yp_mol[naohIndex] * 0.005f * Time.deltaTime);
				h2sio3Index = labObjectChem.chemContainer.GetYPIndex("H2SiO3");
				// The precipitate counter is set to the whole H2SiO3 amount, not incremented.
				labObjectChem.chemContainer.chendian_mol_add[h2sio3Index] = labObjectChem.chemContainer.yp_mol[h2sio3Index];
				labObjectChem.chemContainer.yp_mol[naohIndex] -= labObjectChem.chemContainer.yp_mol[naohIndex] * 0.005f * Time.deltaTime;
			}
			// The steps below apply only to containers at 90 degrees or more that hold the
			// hydrate.
			if (!(labObjectChem.chemContainer.wendu >= 90f) || na2co3Index == -1)
			{
				continue;
			}
			// The hydrate concentration must lie in the range (1E-25, 0.1].
			if (miDu > 0.1f || !(miDu > 1E-25f))
			{
				continue;
			}
			// Once H2SiO3 exists, 0.1% of the hydrate moves to H2SiO3 each frame and processing of
			// this container stops. The rate is not scaled by deltaTime, so it depends on frame
			// rate.
			if (h2sio3Index != -1)
			{
				labObjectChem.chemContainer.AddYP("H2SiO3", labObjectChem.chemContainer.yp_mol[na2co3Index] * 0.001f);
				labObjectChem.chemContainer.yp_mol[na2co3Index] -= labObjectChem.chemContainer.yp_mol[na2co3Index] * 0.001f;
				continue;
			}
			// Without H2SiO3, 0.2% of the hydrate moles per frame are added as NaOH and the same
			// share is removed below.
			labObjectChem.chemContainer.AddYP("NaOH", labObjectChem.chemContainer.yp_mol[na2co3Index] * 0.002f);
			Material material = Lab3D.GetChildGameObjectByName(labObjectChem.gmeObj, "daiyanse_mian").GetComponent<MeshRenderer>().material;
			if (recordColor)
			{
				colorFeCl = material.color;
				recordColor = false;
			}
			labObjectChem.chemContainer.yp_mol[na2co3Index] -= labObjectChem.chemContainer.yp_mol[na2co3Index] * 0.002f;
			if (naohIndex != -1)
			{
				if (GetMiDu(labObjectChem.chemContainer, "NaOH") > 0.005f)
				{
					LabRongQi labRongQi = labObjectChem.labRongQi;
					// The Lerp factor is (c - 0.005) / 0.002. At c = 0.006 it is 0.5, halfway to
					// dark red. Color.Lerp clamps the factor, so any c of 0.007 or more gives the
					// full red.
					Color color = Color.Lerp(colorFeCl, new Color(0.36078432f, 0.03137255f, 0.03137255f, 0.627451f), (GetMiDu(labObjectChem.chemContainer, "NaOH") - 0.005f) / 0.002f);
					material.color = color;
					labRongQi.liquidColor = color;
				}
				else
				{
					material.color = colorFeCl;
				}
			}
			// Residual Na2SiO3 below 1E-05 mol is zeroed.
			if (na2sio3Index != -1 && labObjectChem.chemContainer.yp_mol[na2sio3Index] < 1E-05f)
			{
				labObjectChem.chemContainer.yp_mol[na2sio3Index] = 0f;
			}
			if (!(GetMiDu(labObjectChem.chemContainer, "NaOH") > 0.007f))
			{
				continue;
			}
			if (showTiShi)
			{
				_MessageTiShi_S._instance.ShowMessage("", "");
				showTiShi = false;
			}
			// The timer only accumulates across consecutive frames above 100 degrees and resets
			// whenever the temperature is at or below 100.
			if (labObjectChem.chemContainer.wendu > 100f)
			{
				timer += Time.deltaTime;
			}
			else
			{
				timer = 0f;
			}
		}
	}

	private void niTuColor()
	{
		// A beaker's particles play only while it holds 浓H2SO4 and a positive amount of Na2SiO3.
		for (int i = 0; i < labShaoBei.Length; i++)
		{
			int yPIndex = labShaoBei[i].chemContainer.GetYPIndex("Na2SiO3");
			if (labShaoBei[i].chemContainer.GetYPIndex("浓H2SO4") != -1 && yPIndex != -1 && labShaoBei[i].chemContainer.yp_mol[yPIndex] > 0f)
			{
				if (!psFennerelDian[i].isPlaying)
				{
					psFennerelDian[i].Play();
				}
				float ypmol = labShaoBei[i].chemContainer.yp_mol[yPIndex] / labShaoBei[i].chemContainer.liquidV;
				// Multiplying the Color scales all four channels, so alpha is ypmol * 10000 *
				// 0.0039 = ypmol * 39. For example, 0.01 mol per volume gives an alpha of 0.39.
				psFennerelDian[i].startColor = new Color(23f, 14f, 4f, ypmol * 10000f) * 0.0039f;
				if (labShaoBei[i].chemContainer.GetYPIndex("浓H2SO4") == -1)
				{
					isHaveJT = true;
				}
			}
			else if (psFennerelDian[i].isPlaying)
			{
				psFennerelDian[i].Stop();
				psFennerelDian[i].Clear();
			}
		}
	}

	/// <summary>
	/// Casts a ray 0.5 units straight down from the rod's pour point onto the LabObj layer. If it
	/// hits a chemistry object other than the rod itself, it moves Fe3C into labLvZhi's container
	/// at a rate of 0.5 * deltaTime * speedXiShuQD.
	/// </summary>
	private void GuoLvForNiTu()
	{
		if (!(labBoLiBangYL.labRongQi.solidV > 0f))
		{
			return;
		}
		isGuoLvForNiTu = true;
		Ray ray = new Ray(labBoLiBangYL.gmeObj.transform.TransformPoint(labBoLiBangYL.labRongQi.qingDaoPoint), Vector3.down);
		RaycastHit hitInfo;
		// 1 << layer turns the layer index into a single-layer mask.
		if (Physics.Raycast(ray, out hitInfo, 0.5f, 1 << LayerMask.NameToLayer("LabObj")))
		{
			GameObject rootGameObjectFormChild = Lab3D.GetRootGameObjectFormChild(hitInfo.transform.gameObject, 1);
			if (rootGameObjectFormChild.name != labBoLiBangYL.name)
			{
				LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(rootGameObjectFormChild) as LabObjectChem;
				if (labObjectChem != null)
				{
					LabRongQi.SendYaoPin("Fe3C", labBoLiBangYL.chemContainer, labLvZhi.chemContainer, 0.5f * Time.deltaTime * labBoLiBangYL.labRongQi.speedXiShuQD);
				}
			}
		}
	}
}
