/*
 * Simulates a lab object that registers itself with Lab3D, rests inside vessels, and changes its
 * materials, contents and mesh sizes while it stays submerged in a qualifying liquid. Awake builds
 * the LabObjectChem record and its menu, then adds it to Lab3D.labObjs. Start resets the material
 * colours, places the transform from that record and seeds the object's container. Each Update
 * finds the vessel around gmeIn, updates the parent link, and advances a timer that drives the
 * staged changes. It then syncs link positions, applies Lab3D's position and velocity fixes, and
 * syncs the links again.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_chu_076_TieDing : MonoBehaviour
{
	Vector3[] vertices;
	/// <summary>
	/// Unit vector from gmeIn toward Dot_1. It is refreshed only while the object sits in a vessel
	/// whose name matches the prefix check, and it is used to lay out Dot_2 and gmeShapeTieSi in
	/// the final stage.
	/// </summary>
	Vector3 direct;
	private Mesh mesh;

	public GameObject gmeIn;

	public GameObject gmeShapeTieSi;

	public GameObject Dot_1;

	public GameObject Dot_2;

	private LabObjectChem labObj;

	private LabObjectChem parentLabObj;

	public Material tieDing_3;

	public Material tieDing_1;

	public Material tieDing_2;

	public Material tieDing_4;

	/// <summary>
	/// Seconds spent in a reacting liquid. It only grows, so the stage thresholds at 2, 3.5, 5 and
	/// 8 seconds are passed once and never revisited.
	/// </summary>
	private float timeForFuShi;

	/// <summary>
	/// Time counter inside the 5 to 8 second stage. It is zeroed on each frame of that stage, so
	/// afterwards it holds roughly one frame's delta.
	/// </summary>
	private float timeForCiShu;

	/// <summary>
	/// Vessel the object last snapped into. It keeps the object glued to that vessel until the
	/// object is on layerX outside any vessel.
	/// </summary>
	private GameObject isInShiGuan;

	/// <summary>
	/// Names the object by incrementing Lab3D.ObjNameNO after reading it, so showName uses
	/// ObjNameNO - 1 to get the same number. For example, with a counter of 5, both name suffixes
	/// are 5 and the counter becomes 6. Position limits are the desktop box with its minimum y
	/// raised by 0.005, and rotation limits are 0 to 90 on x. The menu gets three entries, each
	/// with state 2.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		mesh = Dot_2.GetComponent<MeshFilter>().mesh;
		vertices = mesh.vertices;
		base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96162) + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96182) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = string.Empty;
		labObj.isFreeObject = true;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = true;
		labObj.isKinematic = true;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 2;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = Vector3.zero;
		labObj.limitMaxEulerAngles = new Vector3(90f, 0f, 0f);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96190));
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
		labObj.labMenu.iCount = 3;
		labObj.labMenu.strMenu = new string[3];
		labObj.labMenu.iMenuState = new int[3];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30442);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.settingDialogName = string.Empty;
		labObj.chemContainer.isShowWDAndQY = false;
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Assigning colours to the shared material assets resets them to their starting shades,
	/// because Update brightens those same assets in place.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		tieDing_1.color = new Color(0.38f, 0.38f, 0.38f);
		tieDing_2.color = new Color(0.478f, 0.478f, 0.478f);
		tieDing_4.color = new Color(0.64f, 0.565f, 0.565f);
		Scene activeScene = SceneManager.GetActiveScene();
		// The flag set here is the one Update reads on a vessel to choose the -log10 concentration
		// test over the substance check.
		if (activeScene.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85782))
		{
			labObj.chemContainer.isHydrogenion = true;
		}
		// Reapplies the pose captured in Awake: rotation is reset to identity first, so Rotate
		// yields exactly eulerAngles0.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		labObj.chemContainer.isMiFeng = true;
		labObj.chemContainer.fMaxV = 1f;
		labObj.chemContainer.iHeatingType = 0;
		labObj.chemContainer.ClearYP();
		labObj.mass = 0.01f;
		// Seeds the container with one substance scaled by this frame's deltaTime, then marks that
		// entry's iType as 1.
		labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96208), 0.01f * Time.deltaTime);
		labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96208))] = 1;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		string oldParentName = labObj.parentName;
		float depth;
		// depth comes back from the vessel lookup. Positive means gmeIn is above the liquid, and
		// zero or negative means it is submerged. A null result means the object is in no vessel.
		LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out depth);
		bool isEntered = false;
		int layerX = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
		if (base.gameObject.layer == layerX && rongQi == null)
		{
			base.gameObject.transform.eulerAngles = Vector3.zero;
		}
		// While attached and not on layerX, the object follows the vessel: it is offset 0.005
		// along the vessel's upward direction and tilted 7 degrees. The sign of the tilt depends
		// on whether the vessel's z angle exceeds 180.
		if ((bool)isInShiGuan && base.gameObject.layer != layerX)
		{
			Vector3 shiGuanAngles = isInShiGuan.transform.eulerAngles;
			if (shiGuanAngles.z > 180f)
			{
				base.gameObject.transform.position = isInShiGuan.transform.position + new Vector3(Mathf.Sin(isInShiGuan.transform.rotation.z), Mathf.Cos(isInShiGuan.transform.rotation.z), 0f) * 0.005f;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, -7f) + isInShiGuan.transform.eulerAngles;
			}
			else
			{
				base.gameObject.transform.position = isInShiGuan.transform.position + new Vector3(-Mathf.Sin(isInShiGuan.transform.rotation.z), Mathf.Cos(isInShiGuan.transform.rotation.z), 0f) * 0.005f;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 7f) + isInShiGuan.transform.eulerAngles;
			}
		}
		if (rongQi == null && base.gameObject.layer == layerX)
		{
			isInShiGuan = null;
		}
		// Mouse state 1 while either object is on layerX detaches the object even though a vessel
		// was found, so it can be dragged out.
		if (rongQi == null || (Lab3D.mouseState == 1 && (base.gameObject.layer == layerX || rongQi.gmeObj.layer == layerX)))
		{
			labObj.parentName = string.Empty;
			labObj.chemContainer.parentLabObj = null;
			labObj.chemContainer.isInParentLiquid = false;
		}
		else
		{
			if (rongQi.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
			{
				Vector3 rongQiAngles = rongQi.gmeObj.transform.eulerAngles;
				if (rongQiAngles.z > 180f)
				{
					base.gameObject.transform.position = rongQi.gmeObj.transform.position + new Vector3(Mathf.Sin(rongQi.gmeObj.transform.rotation.z), Mathf.Cos(rongQi.gmeObj.transform.rotation.z), 0f) * 0.005f;
					base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, -7f) + rongQi.gmeObj.transform.eulerAngles;
				}
				else
				{
					base.gameObject.transform.position = rongQi.gmeObj.transform.position + new Vector3(-Mathf.Sin(rongQi.gmeObj.transform.rotation.z), Mathf.Cos(rongQi.gmeObj.transform.rotation.z), 0f) * 0.005f;
					base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 7f) + rongQi.gmeObj.transform.eulerAngles;
				}
				direct = (Dot_1.transform.position - gmeIn.transform.position).normalized;
				isInShiGuan = rongQi.gmeObj;
			}
			labObj.parentName = rongQi.name;
			labObj.chemContainer.parentLabObj = rongQi;
			if (depth > 0f)
			{
				labObj.chemContainer.isInParentLiquid = false;
			}
			else
			{
				if (!labObj.chemContainer.isInParentLiquid)
				{
					// isEntered is true only on the frame the object first goes under the liquid,
					// and it triggers the reaction refresh below.
					isEntered = true;
				}
				labObj.chemContainer.isInParentLiquid = true;
				bool isReacting = false;
				if (rongQi.chemContainer.isHydrogenion)
				{
					// For example, a mass-to-volume ratio of 0.001 gives 3, which counts as
					// reacting, while 1e-9 gives 9, which does not.
					float ph = -Mathf.Log10(rongQi.chemContainer.yp_zhiliang[rongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62040))] / rongQi.chemContainer.all_yeti_tiji);
					if (ph < 8f)
					{
						isReacting = true;
					}
				}
				else
				{
					int indexA = rongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378));
					int indexB = rongQi.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630));
					// Otherwise the object reacts if either looked-up substance exists (its index
					// is not -1) and has a positive amount.
					if (indexA != -1 && rongQi.chemContainer.yp_mol[indexA] > 0f)
					{
						isReacting = true;
					}
					else if (indexB != -1 && rongQi.chemContainer.yp_mol[indexB] > 0f)
					{
						isReacting = true;
					}
				}
				if (isReacting)
				{
					timeForFuShi += Time.deltaTime;
					if (timeForFuShi > 5f)
					{
						// Between 5 and 8 seconds, tieDing_4 is brightened by a fixed 0.03 per
						// frame, not per second, and a second substance is added to the object at
						// 0.0022 per second.
						if (timeForFuShi < 8f)
						{
							tieDing_4.color += new Color(0.03f, 0.03f, 0.03f);
							if (tieDing_4.color.a > 1f)
							{
								tieDing_4.color = new Color(1f, 1f, 1f);
							}
							labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45688), 0.0022f * Time.deltaTime);
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_4;
							Dot_2.GetComponent<MeshRenderer>().material = tieDing_4;
							if (depth <= -0.0264f)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_4;
							}
							if (timeForCiShu == 1f)
							{
								labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45688))] = 1;
							}
							timeForCiShu = 0f;
							// Bubble amounts on the vessel are scaled from this object's own
							// value: 1% in this stage and 5% in the final stage.
							rongQi.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.01f;
						}
						else
						{
							labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45688), 0.0022f * Time.deltaTime);
							rongQi.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.05f;
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_3;
							Dot_2.GetComponent<MeshRenderer>().material = tieDing_3;
							if (depth < -0.0264f)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_3;
								// Clamping depth to -0.0264 keeps the z scales below in range.
								// Dot_2's z is -depth/0.0016 and gmeShapeTieSi's z is 16.5 +
								// depth/0.0016, so the two always sum to 16.5. At depth -0.008
								// they are 5 and 11.5. At the clamp they are 16.5 and 0, and
								// gmeShapeTieSi is hidden.
								depth = -0.0264f;
								gmeShapeTieSi.SetActive(false);
							}
							Dot_2.transform.localScale = new Vector3(Dot_2.transform.localScale.x * 0.9997f, Dot_2.transform.localScale.x * 0.9997f, -depth / 0.0016f);
							Dot_2.transform.position = gmeIn.transform.position + 0.00051f * direct;
							gmeShapeTieSi.transform.localScale = new Vector3(gmeShapeTieSi.transform.localScale.x, gmeShapeTieSi.transform.localScale.y, 16.5f + depth / 0.0016f);
							gmeShapeTieSi.transform.position = gmeIn.transform.position + (-depth + 0.0004f) * direct;
							// Per-frame factors (0.9997, 0.9996) shrink the widths geometrically
							// with frame count, not with elapsed time.
							gmeIn.transform.localScale = new Vector3(gmeIn.transform.localScale.x * 0.9996f, gmeIn.transform.localScale.y * 0.9996f, gmeIn.transform.localScale.z);
						}
						timeForCiShu += Time.deltaTime;
					}
					else
					{
						// Before 5 seconds the object only accumulates its seed substance. From 2
						// to 3.5 seconds tieDing_1 is applied, and from 3.5 seconds tieDing_2;
						// both brighten at 0.3 per second.
						labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(96208), 0.001f * Time.deltaTime);
						if (timeForFuShi > 2f && timeForFuShi < 3.5f)
						{
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							tieDing_1.color += new Color(0.3f, 0.3f, 0.3f) * Time.deltaTime;
							if (tieDing_1.color.a > 1f)
							{
								tieDing_1.color = new Color(1f, 1f, 1f);
							}
							// Below -0.0264 the deeper parts (Dot_1 and gmeShapeTieSi) are
							// recoloured; otherwise only Dot_2 and gmeIn are.
							if (depth < -0.0264)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeShapeTieSi.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
							else
							{
								Dot_2.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
						}
						else if (timeForFuShi >= 3.5f)
						{
							gmeIn.GetComponent<MeshRenderer>().material = tieDing_2;
							tieDing_2.color += new Color(0.3f, 0.3f, 0.3f) * Time.deltaTime;
							if (tieDing_2.color.a > 1f)
							{
								tieDing_2.color = new Color(1f, 1f, 1f);
							}
							if (depth < -0.0264)
							{
								Dot_1.GetComponent<MeshRenderer>().material = tieDing_2;
								gmeShapeTieSi.GetComponent<MeshRenderer>().material = tieDing_2;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
							else
							{
								Dot_2.GetComponent<MeshRenderer>().material = tieDing_1;
								gmeIn.GetComponent<MeshRenderer>().material = tieDing_1;
							}
						}
					}
				}
			}
		}
		// A parent change or a fresh entry into liquid flags the container so its automatic
		// reaction is recomputed.
		if (oldParentName != labObj.parentName || isEntered)
		{
			labObj.chemContainer.isAutoFanYingNeedUpdate = true;
		}
		// Links are synced before and after FixPosition, so linked objects see both the pre-clamp
		// and the final clamped position within one frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
	}

	/// <summary>
	/// Copies the object's current world position into every outgoing link record.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Skipped while the object is being dragged on layerX. Links whose type differs from the
	/// compared string make the body kinematic and snap it to the link source plus its offset.
	/// Matching links only copy the linked object's z, and only when the object is on layerX or has
	/// exactly one link.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		int layerX = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
		if (base.gameObject.layer == layerX && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if ((labObj.gmeObj.layer == layerX || labObj.linkedTos.Count == 1) && Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
			{
				GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}
}
