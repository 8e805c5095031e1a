/*
 * Sets up and runs one chemistry lab scene. Start positions the camera, assigns the scene names,
 * fills three tube containers and a wire container with substances, adds named reactions and
 * disables menus. Each frame, LateUpdate tints the first tube's liquid from one tracked
 * substance's mass. Update lifts the stopper assembly once, cools the other two tubes back to 20,
 * and swaps the first tube for its broken model while leaking its liquid once either of two
 * substances appears in it. The per-frame methods read the lab objects and child objects that
 * Start stores in fields, and CXSY reloads the scene.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using JLSGUbWRWlHBPFk832;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_036_S : MonoBehaviour
{
	public GameObject gmeShiGuan;

	public GameObject gmeShiGuan2;

	public GameObject gmeShiGuan3;

	public GameObject gmeTongSi;

	public GameObject gmeTieJiaTai;

	private LabObjectChem labShiGuan;

	private LabObjectChem labShiGuan2;

	private LabObjectChem labShiGuan3;

	private LabObjectChem labTongSi;

	private LabObject labTieJiaTai;

	private Material liqMaterial;

	private Color startColor;

	private float timer;

	/// <summary>
	/// Stays -1 until the substance exists in the first tube's container; Update retries the lookup
	/// each frame and then keeps the found index.
	/// </summary>
	private int indexPinHong_1 = -1;

	private int indexPinHong_2 = -1;

	private GameObject gmeBody;

	private GameObject gmeBreak;

	public GameObject gmeShiGuanSaiAndDaoGuan;

	/// <summary>
	/// Makes the stopper lift in Update happen only once, even if the layer condition stays true on
	/// later frames.
	/// </summary>
	private bool isFirstClick = true;

	public GameObject buttonCXSY;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(-0.05f, 0.29f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.05f, 0.2f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(65658);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119518);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119536);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119622);
		buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
		using (List<LabObject>.Enumerator enumerator = Lab3D.labObjs.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				LabObject current = enumerator.Current;
				if (current.gmeObj == gmeShiGuan)
				{
					// Leaves menu entries 0 and 1 untouched and sets every other entry to -1.
					for (int i = 0; i < current.labMenu.iCount; i++)
					{
						if (i != 0 && i != 1)
						{
							current.labMenu.iMenuState[i] = -1;
						}
					}
					labShiGuan = current as LabObjectChem;
					labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 2f);
					labShiGuan.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 10f);
					// Automatic reactions are turned off here, and one reaction looked up by name
					// in ChemCommon.all_fcs is added to this container's list instead. The wire
					// container below is set up the same way.
					labShiGuan.chemContainer.isAutoFanYing = false;
					labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119640))]);
					liqMaterial = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material;
					// Sets the cooling speed of the first tube's fire-handling component to 10.
					labShiGuan.gmeObj.GetComponentInChildren<CanBeFired_S>().ColdSpeed = 10f;
					// Keeps the normal and broken child models so Update can switch between them.
					gmeBody = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
					gmeBreak = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119668));
				}
				else if (current.gmeObj == gmeShiGuan2)
				{
					labShiGuan2 = current as LabObjectChem;
					labShiGuan2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(87906), 0.2f);
					labShiGuan2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 10f);
					labShiGuan2.isMenuEnable = false;
				}
				else if (current.gmeObj == gmeShiGuan3)
				{
					labShiGuan3 = current as LabObjectChem;
					labShiGuan3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 10f);
					labShiGuan3.isMenuEnable = false;
				}
				else if (current.gmeObj == gmeTongSi)
				{
					labTongSi = current as LabObjectChem;
					labTongSi.chemContainer.isAutoFanYing = false;
					labTongSi.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119698))]);
					labTongSi.chemContainer.fanYingSpeed = 0.8f;
				}
				else if (current.gmeObj == gmeTieJiaTai)
				{
					labTieJiaTai = current;
					// Sets slot 2 of the stand's integer data to 0 before the experiment starts.
					labTieJiaTai.intDates[2] = 0;
				}
			}
		}
		Lab3D.mouseState = 0;
		_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119726));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate()
	{
		// Stops here while the tracked substance is absent, so the liquid colour stays unchanged.
		if (labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184)) == -1)
		{
			return;
		}
		// Between 0 and 1 the mass itself is the blend factor, so a mass of 0.5 gives the midpoint
		// of the first two colours. A mass of exactly 0 matches neither branch, so the colour is
		// left as it was.
		if (labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184))] < 1f && labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184))] > 0f)
		{
			liqMaterial.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), new Color(0.1882353f, 0.1882353f, 0.1882353f, 0.6509804f), labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184))]);
		}
		else if (labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184))] >= 1f)
		{
			// Above 1 the blend moves on toward a third colour over the next 2 units of mass. For
			// example, a mass of 2 gives t = (2-1)/2 = 0.5, and from 3 upward Color.Lerp clamps t
			// to 1.
			liqMaterial.color = Color.Lerp(new Color(0.1882353f, 0.1882353f, 0.1882353f, 0.6509804f), new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5882353f), (labShiGuan.chemContainer.yp_zhiliang[labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(84184))] - 1f) / 2f);
		}
		// While the tube is being poured, the visible stream takes the same colour as the liquid.
		if (labShiGuan.labRongQi.isQingDao && labShiGuan.gmeLiuShui.activeSelf)
		{
			labShiGuan.gmeLiuShui.GetComponent<MeshRenderer>().material.color = liqMaterial.color;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Runs once, on the first frame the stopper assembly is on the named layer.
		if (isFirstClick && gmeShiGuanSaiAndDaoGuan.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			isFirstClick = false;
			if (ShowLine.UseObj == gmeShiGuanSaiAndDaoGuan)
			{
				ShowLine.IsResUse = true;
			}
			// Raises the assembly by 0.15 units on the world Y axis.
			gmeShiGuanSaiAndDaoGuan.transform.position += new Vector3(0f, 0.15f, 0f);
		}
		// This check runs every frame, so the message is shown again each frame while the amount
		// stays at zero.
		if (labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(87906))] == 0f)
		{
			_MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119840));
		}
		// Cools at 20 degrees per second. For example, starting at 60 with a 0.02 s frame, the
		// temperature drops by 0.4. Once it reaches 20 or less it is pinned at 20, which also
		// raises any lower value.
		if (labShiGuan2.chemContainer.wendu > 20f)
		{
			labShiGuan2.chemContainer.wendu -= 20f * Time.deltaTime;
		}
		else
		{
			labShiGuan2.chemContainer.wendu = 20f;
		}
		if (labShiGuan3.chemContainer.wendu > 20f)
		{
			labShiGuan3.chemContainer.wendu -= 20f * Time.deltaTime;
		}
		else
		{
			labShiGuan3.chemContainer.wendu = 20f;
		}
		if (indexPinHong_1 == -1)
		{
			indexPinHong_1 = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(87906));
		}
		if (indexPinHong_2 == -1)
		{
			indexPinHong_2 = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119940));
		}
		// Either of the two tracked substances having a positive amount counts as the breaking
		// condition.
		if ((indexPinHong_1 != -1 && labShiGuan.chemContainer.yp_mol[indexPinHong_1] > 0f) || (indexPinHong_2 != -1 && labShiGuan.chemContainer.yp_mol[indexPinHong_2] > 0f))
		{
			gmeBreak.SetActive(true);
			gmeBody.SetActive(false);
			// Drains liquid at 1 unit per second, scaled by frame time, until none is left. The
			// warning below is reissued every frame while the condition holds.
			if (labShiGuan.labRongQi.liquidV > 0f)
			{
				LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labShiGuan.chemContainer, null, 1f * Time.deltaTime);
			}
			WaringMessage._instance.ShowWarningMesssage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(119960), 1, 3f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Links are cleared and Lab3D is reset before the reload, so the reloaded scene starts
		// from its initial state.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(Lab3D.currentSceneName);
	}
}
