/*
 * Sets up one lab scene and then watches it each frame. Start sets the camera and scene titles,
 * matches the shared Lab3D.labObjs list to the inspector GameObjects, and fills the gmeShiJiPing
 * containers and gmeGuangKouPing. Each frame, Update keeps boLis on their anchors, snaps diGuans
 * near gmeBoLi, and runs CheckBoLi. CheckBoLi reveals a bianHaos marker and gives gmeBoLi a
 * quarter turn when a labBoLis container holds a matching pair of substances. After the substance
 * put in gmeShiJiPing8 reaches labBoLi, the children under gmePutGame shrink and, while labBoLi is
 * linked, a trace substance is fed to every labBoLis container and to labBiaoMianMin. CXSY reloads
 * the scene.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using JLSGUbWRWlHBPFk832;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_119_S : MonoBehaviour
{
	public GameObject gmeBiaoMianMin;
	private LabObjectChem labBiaoMianMin;
	public GameObject gmeBoLi;
	private LabObjectChem labBoLi;
	public List<GameObject> boLis;
	public List<Transform> pos;
	public List<GameObject> bianHaos;
	public List<Material> materialsBianHaos;
	/// <summary>
	/// Filled in boLis order, so index i here lines up with bianHaos[i], isRotateds[i] and
	/// materialsBianHaos choices in CheckBoLi; a boLis entry with no matching lab object shifts
	/// every later index.
	/// </summary>
	private List<LabObjectChem> labBoLis = new List<LabObjectChem>();
	/// <summary>
	/// Sized to boLis.Count in Start; Update reads entries 0 to 3, so at least four boLis are
	/// needed.
	/// </summary>
	private bool[] isRotateds;
	public GameObject gmeShiJiPing1;
	public GameObject gmeShiJiPing2;
	public GameObject gmeShiJiPing3;
	public GameObject gmeShiJiPing4;
	public GameObject gmeShiJiPing5;
	public GameObject gmeShiJiPing6;
	public GameObject gmeShiJiPing7;
	public GameObject gmeShiJiPing8;
	public GameObject gmeGuangKouPing;
	private LabObjectChem labShiJiPing1;
	private LabObjectChem labShiJiPing2;
	private LabObjectChem labShiJiPing3;
	private LabObjectChem labShiJiPing4;
	private LabObjectChem labShiJiPing5;
	private LabObjectChem labShiJiPing6;
	private LabObjectChem labShiJiPing7;
	private LabObjectChem labShiJiPing8;
	private LabObjectChem labGuangKouPing;
	private List<LabObjectChem> diGuans = new List<LabObjectChem>();
	private GameObject gmePutGame;

	/// <summary>
	/// Stays -1 until the gmeShiJiPing8 substance is found in labBoLi's container; after that it is
	/// never reset.
	/// </summary>
	private int index_HCl = -1;

	/// <summary>
	/// 0 until the first four boLis have each been rotated once, then 1, so the second message is
	/// shown only once.
	/// </summary>
	private int state;

	private void Awake()
	{
		// Runs in Awake so the environment value is already set before any Start runs.
		Lab3D.environmentQiTi = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
	}

	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.31372549f, 0.31372549f, 0.31372549f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147824);
		Lab3D.currentSceneTitleName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147850);
		Lab3D.currentSceneNotesName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147882);
		Lab3D.titleNamePY = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147968);
		// The else-if chain gives each lab object at most one role, but the name-prefix test below
		// is separate, so an object can also join diGuans.
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeBiaoMianMin)
			{
				labBiaoMianMin = (labObj as LabObjectChem);
				labBiaoMianMin.isMenuEnable = false;
			}
			else if (labObj.gmeObj == gmeShiJiPing1)
			{
				labShiJiPing1 = (labObj as LabObjectChem);
				labShiJiPing1.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120668), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing2)
			{
				labShiJiPing2 = (labObj as LabObjectChem);
				labShiJiPing2.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120714), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing3)
			{
				labShiJiPing3 = (labObj as LabObjectChem);
				labShiJiPing3.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing3.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(129890), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing4)
			{
				labShiJiPing4 = (labObj as LabObjectChem);
				labShiJiPing4.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing4.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.005f);
				labShiJiPing4.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62056), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing5)
			{
				labShiJiPing5 = (labObj as LabObjectChem);
				labShiJiPing5.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing5.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing6)
			{
				labShiJiPing6 = (labObj as LabObjectChem);
				labShiJiPing6.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing6.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36794), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing7)
			{
				labShiJiPing7 = (labObj as LabObjectChem);
				labShiJiPing7.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				labShiJiPing7.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(115458), 0.005f);
			}
			else if (labObj.gmeObj == gmeShiJiPing8)
			{
				labShiJiPing8 = (labObj as LabObjectChem);
				labShiJiPing8.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
				// Unlike the 0.005 doses in the other bottles, this one gets 0.6 of the substance
				// that Update and LimitDiGuanPos search for.
				labShiJiPing8.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.6f);
			}
			else if (labObj.gmeObj == gmeGuangKouPing)
			{
				labGuangKouPing = (labObj as LabObjectChem);
				labGuangKouPing.isMenuEnable = false;
				labGuangKouPing.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86568), 20f);
			}
			else if (labObj.gmeObj == gmeBoLi)
			{
				labBoLi = (labObj as LabObjectChem);
				// Update shrinks the children of this object, so its child count decides whether
				// any shrinking happens.
				gmePutGame = Lab3D.GetChildGameObjectByName(gmeBoLi, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147792));
			}
			if (labObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28448)))
			{
				LabObjectChem labObjectChem = labObj as LabObjectChem;
				diGuans.Add(labObjectChem);
			}
		}
		for (int k = 0; k < boLis.Count; k++)
		{
			foreach (LabObject labObj2 in Lab3D.labObjs)
			{
				// Every lab object whose GameObject matches is added, so a duplicate match would
				// add twice and shift the indices.
				if (!(labObj2.gmeObj != boLis[k]))
				{
					LabObjectChem labObjectChem = labObj2 as LabObjectChem;
					// Auto reaction is turned off, so mixing in these containers does nothing by
					// itself; CheckBoLi reads their contents instead.
					labObjectChem.chemContainer.isAutoFanYing = false;
					labBoLis.Add(labObjectChem);
				}
			}
		}
		_MessageTiShi_S._instance.ShowMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148000));
		Lab3D.mouseState = 0;
		foreach (GameObject bianHao in bianHaos)
		{
			bianHao.SetActive(false);
		}
		isRotateds = new bool[boLis.Count];
	}

	private void LateUpdate()
	{
		// Runs in LateUpdate so the anchors win over any movement made earlier in the frame; boLis
		// must have at least pos.Count entries.
		for (int i = 0; i < pos.Count; i++)
		{
			boLis[i].transform.position = pos[i].position;
		}
	}

	private void Update()
	{
		if (state == 0 && isRotateds[0] && isRotateds[1] && isRotateds[2] && isRotateds[3])
		{
			state = 1;
			_MessageTiShi_S._instance.ShowMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148198));
		}
		foreach (LabObjectChem diGuan in diGuans)
		{
			LimitDiGuanPos(diGuan);
		}
		CheckBoLi();
		// Retried every frame until the substance first appears in labBoLi.
		if (index_HCl == -1)
		{
			index_HCl = labBoLi.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378));
		}
		if (gmePutGame.transform.childCount <= 0 || index_HCl == -1)
		{
			return;
		}
		Vector3 localScale = gmePutGame.transform.GetChild(0).localScale;
		// Only the first child's x scale is checked, so shrinking stops for all children once that
		// one reaches zero.
		if (!(localScale.x > 0f))
		{
			return;
		}
		for (int i = 0; i < gmePutGame.transform.childCount; i++)
		{
			// Each axis loses 0.005 per second regardless of frame rate; a child starting at scale
			// 1 takes 1 / 0.005 = 200 seconds to reach 0.
			gmePutGame.transform.GetChild(i).localScale -= Vector3.one * 0.005f * Time.deltaTime;
		}
		if (labBoLi.linkedBys.Count <= 0)
		{
			return;
		}
		// At 1E-05 per second, each container gains 0.001 after 100 seconds of contact.
		for (int i = 0; i < labBoLis.Count; i++)
		{
			labBoLis[i].chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45192), 1E-05f * Time.deltaTime);
		}
		labBiaoMianMin.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45192), 1E-05f * Time.deltaTime);
	}

	private void LimitDiGuanPos(LabObjectChem labObject)
	{
		// Only acts on objects in the named layer and while Lab3D.mouseState is 0; other states
		// leave the position alone.
		if (labObject.gmeObj.layer == LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 0)
		{
			Vector3 position = labObject.gmeObj.transform.position;
			// Example: gmeBoLi at x 0.50 and a diGuan at 0.57 is snapped to 0.50 if it holds the
			// gmeShiJiPing8 substance, else to 0.52; at 0.65 it is out of range and untouched.
			if (Mathf.Abs(position.x - gmeBoLi.transform.position.x) < 0.1f)
			{
				if (labObject.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378)) != -1)
				{
					labObject.gmeObj.transform.position = new Vector3(gmeBoLi.transform.position.x, labObject.gmeObj.transform.position.y, labObject.gmeObj.transform.position.z);
				}
				else
				{
					labObject.gmeObj.transform.position = new Vector3(gmeBoLi.transform.position.x + 0.02f, labObject.gmeObj.transform.position.y, labObject.gmeObj.transform.position.z);
				}
			}
		}
	}

	/// <summary>
	/// Each branch tests the first substance of a pair, so a container that has it but not its
	/// partner never reaches the later branches. For example, the gmeShiJiPing2 substance alone
	/// blocks the gmeShiJiPing1 test.
	/// </summary>
	private void CheckBoLi()
	{
		for (int i = 0; i < labBoLis.Count; i++)
		{
			if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120714)) != -1)
			{
				if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(129890)) != -1)
				{
					// The material is set only when the marker is first shown, so a later match in
					// another branch does not change it.
					if (!bianHaos[i].activeSelf)
					{
						bianHaos[i].SetActive(true);
						bianHaos[i].GetComponent<MeshRenderer>().material = materialsBianHaos[1];
					}
					if (!isRotateds[i])
					{
						isRotateds[i] = true;
						// Each container turns gmeBoLi once, by 90 degrees around Y over one
						// second; after four containers the total is 360 degrees, which matches
						// the state change in Update.
						gmeBoLi.transform.DORotate(gmeBoLi.transform.localEulerAngles + new Vector3(0f, 90f, 0f), 1f);
					}
				}
			}
			else if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728)) != -1)
			{
				if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142)) != -1)
				{
					if (!bianHaos[i].activeSelf)
					{
						bianHaos[i].SetActive(true);
						bianHaos[i].GetComponent<MeshRenderer>().material = materialsBianHaos[2];
					}
					if (!isRotateds[i])
					{
						isRotateds[i] = true;
						gmeBoLi.transform.DORotate(gmeBoLi.transform.localEulerAngles + new Vector3(0f, 90f, 0f), 1f);
					}
				}
			}
			else if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36794)) != -1)
			{
				if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(115458)) != -1)
				{
					if (!bianHaos[i].activeSelf)
					{
						bianHaos[i].SetActive(true);
						bianHaos[i].GetComponent<MeshRenderer>().material = materialsBianHaos[3];
					}
					if (!isRotateds[i])
					{
						isRotateds[i] = true;
						gmeBoLi.transform.DORotate(gmeBoLi.transform.localEulerAngles + new Vector3(0f, 90f, 0f), 1f);
					}
				}
			}
			else if (labBoLis[i].chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120668)) != -1)
			{
				if (!bianHaos[i].activeSelf)
				{
					bianHaos[i].SetActive(true);
					bianHaos[i].GetComponent<MeshRenderer>().material = materialsBianHaos[0];
				}
				if (!isRotateds[i])
				{
					isRotateds[i] = true;
					gmeBoLi.transform.DORotate(gmeBoLi.transform.localEulerAngles + new Vector3(0f, 90f, 0f), 1f);
				}
			}
		}
	}

	/// <summary>
	/// Frees unused assets and clears links before Init1 and the reload, so the scene restarts from
	/// Start using the name set there.
	/// </summary>
	public void CXSY()
	{
		Resources.UnloadUnusedAssets();
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
