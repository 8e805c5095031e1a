/*
 * Shows a concentration-entry panel for one chemical, kept next to a lab object on screen, and
 * turns the chosen percentage or molar value into grams of solute added to that object's
 * container. Start reads solubility and molar mass from ChemCommon and sets the allowed
 * mass-fraction range minNongDu..maxNongDu. The slider and the two input fields all convert
 * through that range. A valid text entry adds the solute, destroys the panel and sets changeBy,
 * which stops later slider events from rewriting the fields.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _PanelNongDu_Setting_S : MonoBehaviour
{
	public Vector2 relativePosition;

	public LabObjectChem labObject;

	public GameObject gmeRelative;

	public Slider gmeSlider;

	public GameObject TiShi;

	public InputField gmeTextZhiLiang;

	public InputField gmeTextMol;

	/// <summary>
	/// Range bounds are mass fractions from 0 to 1; the UI shows them times 100.
	/// </summary>
	public float maxNongDu;

	public float minNongDu;

	public string chemName;

	public string ShowName;

	public float RongJieDu;

	private float FenZiLiang;

	/// <summary>
	/// Stays 0 until a value is committed (1 from the percent field, 2 from the mol field).
	/// </summary>
	private int changeBy;

	private GameObject Canvas_VR_1;

	private GameObject Canvas_VR_2;

	private GameObject L_UI;

	private GameObject L_E;

	private int count;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		if (CameraMain_S.IsVR)
		{
			Canvas_VR_1 = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74026));
			Canvas_VR_2 = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74052));
		}
		int ypIndex = ChemCommon.allyp_symbol_to_index(chemName);
		RongJieDu = ChemCommon.all_yp[ypIndex].d_rongjiedu;
		FenZiLiang = ChemCommon.all_yp[ypIndex].fenziliang;
		// Mass fraction of a solution holding 0.9 × solubility grams in 90 g of water, e.g.
		// RongJieDu 36 gives 32.4 / 122.4 ≈ 0.265.
		maxNongDu = RongJieDu * 0.9f / (RongJieDu * 0.9f + 90f);
		// Moving to 0.01 first makes the later 0.5 assignment a real change, which Unity's Slider
		// needs before it raises onValueChanged.
		gmeSlider.value = 0.01f;
		if (chemName == ChemCommon.Glu)
		{
			if (ShowName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74110)))
			{
				maxNongDu = 0.2f;
			}
			else
			{
				minNongDu = 0.2f;
			}
		}
		else if (chemName == ChemCommon.Non)
		{
			if (ShowName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74110)))
			{
				maxNongDu = 0.68f;
			}
			else
			{
				maxNongDu = 0.98f;
				minNongDu = 0.68f;
			}
		}
		else if (chemName == ChemCommon.Nacl)
		{
			maxNongDu = 0.21f;
			minNongDu = 0f;
		}
		else if (chemName == ChemCommon.H2O)
		{
			if (ShowName.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74110)))
			{
				maxNongDu = 0.7f;
			}
			else
			{
				maxNongDu = 0.98f;
				minNongDu = 0.7f;
			}
			gmeTextMol.transform.parent.gameObject.SetActive(value: false);
		}
		gmeSlider.value = 0.5f;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Camera lookups run only while L_E is still null, so they happen once per 3D session.
		if (CameraMain_S.Is3D && L_E == null)
		{
			L_UI = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29760)).gameObject;
			L_E = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29828)).gameObject;
		}
		if (gmeRelative != null && !CameraMain_S.Is3D && !CameraMain_S.IsVR)
		{
			Vector3 screenPoint = Camera.main.WorldToScreenPoint(gmeRelative.transform.position);
			base.transform.position = new Vector3(screenPoint.x + relativePosition.x, screenPoint.y + relativePosition.y, 0f);
		}
		else if (CameraMain_S.Is3D)
		{
			// Projects a point 0.1 above the object through the L_E camera, shifts it by the
			// camera offset, then unprojects it through L_UI at the same depth.
			Vector3 screenPoint = L_E.GetComponent<Camera>().WorldToScreenPoint(gmeRelative.transform.position + new Vector3(0f, 0.1f, 0f));
			Vector3 cameraOffset = L_E.transform.position - L_UI.transform.position;
			Vector3 shiftedPoint = screenPoint - cameraOffset;
			Vector3 worldPos = L_UI.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(shiftedPoint.x, shiftedPoint.y, screenPoint.z));
			base.transform.position = worldPos;
			// Scales the panel by its distance from L_UI relative to its parent's distance, capped
			// at 0.8.
			float scale = Mathf.Clamp(0.6f * Vector3.Distance(L_UI.transform.position, base.transform.position) / Vector3.Distance(L_UI.transform.position, base.transform.parent.position), 0f, 0.8f);
			base.transform.localScale = new Vector3(scale, scale, 1f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnValueChangeSlide()
	{
		if (changeBy != 0)
		{
			return;
		}
		// Maps slider 0..1 linearly onto the percent range, e.g. min 0.7, max 0.98, slider 0.5
		// gives 84.
		float slider = gmeSlider.value * 100f * (maxNongDu - minNongDu) + minNongDu * 100f;
		gmeTextZhiLiang.text = slider.ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74762));
		// percent × 10 / FenZiLiang treats 100 g of solution as 0.1 L, e.g. 10 with FenZiLiang
		// 58.5 gives 1.71; values under 0.01 use a second format.
		if (slider * 10f / FenZiLiang >= 0.01f)
		{
			gmeTextMol.text = (slider * 10f / FenZiLiang).ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74762));
		}
		else
		{
			gmeTextMol.text = (slider * 10f / FenZiLiang).ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74774));
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEndZhiLiangTextExit()
	{
		Lab3D.iShowModalLevel = 0;
		float percent = 0f;
		if (!float.TryParse(gmeTextZhiLiang.text, out percent))
		{
			TiShi.SetActive(value: true);
			Invoke(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72810), 1f);
		}
		else if (percent >= minNongDu * 100f && percent <= maxNongDu * 100f)
		{
			gmeSlider.value = percent / ((maxNongDu - minNongDu) * 100f);
			// Grams of solute that give percent% with 90 g of solvent, e.g. 20 gives 1800 / 80 =
			// 22.5.
			float soluteGrams = (float)Math.Round(90f * percent / (100f - percent), 2);
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(gmeRelative) as LabObjectChem;
			labObjectChem.chemContainer.AddYP_By_g(chemName, soluteGrams);
			Lab3D.iShowModalLevel = 0;
			Destroy(base.gameObject, 0.01f);
			changeBy = 1;
		}
		else if (percent < minNongDu * 100f)
		{
			gmeTextZhiLiang.text = (minNongDu * 100f).ToString();
			gmeSlider.value = 0f;
		}
		else
		{
			gmeTextZhiLiang.text = (maxNongDu * 100f).ToString();
			gmeSlider.value = 1f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnEndtMolTextExit()
	{
		Lab3D.iShowModalLevel = 0;
		float molValue = 0f;
		if (!float.TryParse(gmeTextMol.text, out molValue))
		{
			TiShi.SetActive(value: true);
			Invoke(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72810), 1f);
		}
		else if (molValue >= minNongDu * 1000f / FenZiLiang && molValue <= maxNongDu * 1000f / FenZiLiang)
		{
			gmeSlider.value = molValue * FenZiLiang / (1000f * (maxNongDu - minNongDu));
			// Turns the molar value back into a percent so the gram formula matches the percent
			// field.
			float percent = molValue * FenZiLiang / 10f;
			float soluteGrams = (float)Math.Round(90f * percent / (100f - percent), 2);
			LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(gmeRelative) as LabObjectChem;
			labObjectChem.chemContainer.AddYP_By_g(chemName, soluteGrams);
			Destroy(base.gameObject, 0.01f);
			Lab3D.iShowModalLevel = 0;
			changeBy = 2;
		}
		else if (molValue < minNongDu * 1000f / FenZiLiang)
		{
			gmeTextMol.text = (minNongDu * 1000f / FenZiLiang).ToString();
			gmeSlider.value = 0f;
		}
		else
		{
			gmeTextMol.text = (maxNongDu * 1000f / FenZiLiang).ToString();
			gmeSlider.value = 1f;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointDown()
	{
		Lab3D.isMouseCtrlButton = true;
		// A committed panel no longer raises iShowModalLevel.
		if (changeBy == 0)
		{
			Lab3D.iShowModalLevel = 1;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void tiShi()
	{
		TiShi.SetActive(value: false);
	}
}
