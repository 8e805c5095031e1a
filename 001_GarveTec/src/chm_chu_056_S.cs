/*
 * Runs a three-beaker temperature demonstration. Start configures the camera and the shared Lab3D
 * scene state, then binds the six configured objects to their LabObjectChem wrappers and fills
 * each with a fixed mass. Every frame, Update passes each beaker to WenDu, which warms or cools
 * that beaker's wendu while the amounts of two substances change, then drifts it back toward 20.
 * The two dictionaries hold each beaker's amount from the previous sample, so WenDu needs all
 * three beakers assigned before the first Update. CXSY clears links, resets Lab3D and reloads the
 * scene.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_056_S : MonoBehaviour
{
	public GameObject gmeShaoBeiA;

	public GameObject gmeShaoBeiB;

	public GameObject gmeShaoBeiC;

	public LabObjectChem LabShaoBeiA;

	public LabObjectChem LabShaoBeiB;

	public LabObjectChem LabShaoBeiC;

	public GameObject gmeGuanKouPingA;

	public GameObject gmeGuanKouPingB;

	public GameObject gmeGuanKouPingC;

	public LabObjectChem LabGuanKouPingA;

	public LabObjectChem LabGuanKouPingB;

	public LabObjectChem LabGuanKouPingC;

	/// <summary>
	/// Keyed by beaker. A missing key reads as 0 through TryGetValue, and WenDu treats 0 as having
	/// no previous sample.
	/// </summary>
	private readonly Dictionary<LabObjectChem, float> oldNH4NO3ByBeaker = new Dictionary<LabObjectChem, float>();

	private readonly Dictionary<LabObjectChem, float> oldNaOHByBeaker = new Dictionary<LabObjectChem, float>();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public chm_chu_056_S()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
		Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
		Lab3D.labScene.initfieldOfView1 = 60f;
		Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
		Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100204);
		Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100230);
		Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100256);
		Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100342);
		foreach (LabObject labObj in Lab3D.labObjs)
		{
			if (labObj.gmeObj == gmeShaoBeiA)
			{
				LabShaoBeiA = labObj as LabObjectChem;
				LabShaoBeiA.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 80f);
				LabShaoBeiA.chemContainer.isDissolving = true;
				labObj.isMenuEnable = false;
			}
			if (labObj.gmeObj == gmeShaoBeiB)
			{
				LabShaoBeiB = labObj as LabObjectChem;
				LabShaoBeiB.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 80f);
				LabShaoBeiB.chemContainer.isDissolving = true;
				labObj.isMenuEnable = false;
			}
			// Beaker C keeps its menu enabled, unlike beakers A and B and the three bottles.
			if (labObj.gmeObj == gmeShaoBeiC)
			{
				LabShaoBeiC = labObj as LabObjectChem;
				LabShaoBeiC.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 80f);
				LabShaoBeiC.chemContainer.isDissolving = true;
			}
			// Each bottle gets 50 g of its own substance and has its menu disabled.
			if (labObj.gmeObj == gmeGuanKouPingA)
			{
				LabGuanKouPingA = labObj as LabObjectChem;
				LabGuanKouPingA.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93002), 50f);
				labObj.isMenuEnable = false;
			}
			if (labObj.gmeObj == gmeGuanKouPingB)
			{
				LabGuanKouPingB = labObj as LabObjectChem;
				LabGuanKouPingB.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100368), 50f);
				labObj.isMenuEnable = false;
			}
			if (labObj.gmeObj == gmeGuanKouPingC)
			{
				LabGuanKouPingC = labObj as LabObjectChem;
				LabGuanKouPingC.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22564), 50f);
				labObj.isMenuEnable = false;
			}
		}
		Lab3D.mouseState = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		WenDu(LabShaoBeiA);
		WenDu(LabShaoBeiB);
		WenDu(LabShaoBeiC);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void WenDu(LabObjectChem labobj)
	{
		// Acts only while the substance is present with a positive amount. The -1 check guards the
		// index before yp_mol is read.
		if (labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100392)) != -1 && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100392))] > 0f)
		{
			float newNH4NO3Amount = labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100392))];
			float deltaNH4NO3 = 0f;
			float oldNH4NO3Amount;
			oldNH4NO3ByBeaker.TryGetValue(labobj, out oldNH4NO3Amount);
			// A stored 0 counts as no earlier sample, so the first frame with the substance gives
			// a delta of 0 and no temperature change.
			if (oldNH4NO3Amount != 0f)
			{
				deltaNH4NO3 = newNH4NO3Amount - oldNH4NO3Amount;
			}
			// Each beaker keeps its own previous amount, so each call compares against
			// the amount this beaker last recorded.
			oldNH4NO3ByBeaker[labobj] = newNH4NO3Amount;
			// Any change in amount, up or down, cools the beaker. For example, an unstirred beaker
			// at wendu 18 with deltaTime 0.02 goes to 18 - 6*0.02 = 17.88.
			if (deltaNH4NO3 != 0f)
			{
				if (labobj.labRongQi.isJiaoBan)
				{
					// While stirred (isJiaoBan), it cools at 20 per second whatever the current
					// temperature.
					labobj.chemContainer.wendu -= 20f * Time.deltaTime;
				}
				else if (labobj.chemContainer.wendu > 15f)
				{
					labobj.chemContainer.wendu -= 6f * Time.deltaTime;
				}
				else
				{
					labobj.chemContainer.wendu -= 4f * Time.deltaTime;
				}
			}
		}
		// Same sampling as above for a second substance, except that a change warms the beaker
		// instead of cooling it.
		if (labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728)) != -1 && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728))] > 0f)
		{
			float newNaOHAmount = labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728))];
			float deltaNaOH = 0f;
			float oldNaOHAmount;
			oldNaOHByBeaker.TryGetValue(labobj, out oldNaOHAmount);
			if (oldNaOHAmount != 0f)
			{
				deltaNaOH = newNaOHAmount - oldNaOHAmount;
			}
			oldNaOHByBeaker[labobj] = newNaOHAmount;
			// Stirred, it warms at 12 per second. Otherwise it warms at 4 below 25 and at 3 from
			// 25 up.
			if (deltaNaOH != 0f)
			{
				if (labobj.labRongQi.isJiaoBan)
				{
					labobj.chemContainer.wendu += 12f * Time.deltaTime;
				}
				else if (labobj.chemContainer.wendu < 25f)
				{
					labobj.chemContainer.wendu += 4f * Time.deltaTime;
				}
				else
				{
					labobj.chemContainer.wendu += 3f * Time.deltaTime;
				}
			}
		}
		// On every frame, and whatever the substances do, wendu is pulled toward 20. The pull is
		// gentle near 20 (0.3 up, 0.2 down) and stronger beyond 15 or 25 (0.6). It runs after the
		// reaction terms, so it partly offsets them while an amount is changing.
		if (labobj.chemContainer.wendu < 20f)
		{
			if (labobj.chemContainer.wendu > 15f)
			{
				labobj.chemContainer.wendu += Time.deltaTime * 0.3f;
			}
			else
			{
				labobj.chemContainer.wendu += Time.deltaTime * 0.6f;
			}
		}
		else if (labobj.chemContainer.wendu > 20f)
		{
			if (labobj.chemContainer.wendu > 25f)
			{
				labobj.chemContainer.wendu -= Time.deltaTime * 0.6f;
			}
			else
			{
				labobj.chemContainer.wendu -= Time.deltaTime * 0.2f;
			}
		}
		// Snaps wendu to exactly 20 once it is within deltaTime*0.1 of it. At deltaTime 0.02 that
		// window is 20 ± 0.002.
		if (Mathf.Abs(labobj.chemContainer.wendu - 20f) < Time.deltaTime * 0.1f)
		{
			labobj.chemContainer.wendu = 20f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void CXSY()
	{
		// Links are removed before Init1 runs and before the scene is reloaded by the name stored
		// in Start.
		Lab3D.RemoveAllLinkeds();
		Lab3D.Init1();
		SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100204));
	}
}
