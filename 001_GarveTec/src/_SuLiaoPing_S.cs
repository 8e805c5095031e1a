/*
 * Sets up and drives one lab container in the Lab3D scene. Awake finds the named child parts,
 * builds a LabObjectChem record with position limits, one link-by point, one link-to point and a
 * five-item menu, and registers that record in Lab3D.labObjs. Start fills the record's labRongQi
 * shape tables, derives the maximum volume, wires the bubble and spray particle systems and resets
 * the transform. Each Update recomputes sealing, redraws contents, totals mass, switches the
 * Rigidbody between a frozen and a free state, and re-resolves links; LateUpdate then corrects the
 * particle systems. Start relies on the record and children that Awake found.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class _SuLiaoPing_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmeLinkByCenter;

	private GameObject gmeLinkToCenter;

	private GameObject gmeTextNoraml;

	private GameObject gmePointText;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Multiplier for the mesh, menu and shape lengths below. Awake sets it to 1, so each scaled
	/// constant keeps its literal value; for example the menu sits at (30, 30, 0).
	/// </summary>
	private float initMeshScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten child parts looked up by paths ending in 0 to 9. Entry 1 uses the same path string as
	/// gmeSolidMeshFenMo.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	/// <summary>
	/// The record is shared with Lab3D. Every method here reads or writes it, and other objects
	/// reach it through Lab3D.labObjs and its guid.
	/// </summary>
	private LabObjectChem labObj;

	private GameObject gmeFireCloud;

	private GameObject gmeFireBall;

	private GameObject gmeFireSmoke;

	/// <summary>
	/// The fire effects are added to Lab3D.psWorlds in Start and removed in OnDestroy. The cloud
	/// and smoke are also moved out of this hierarchy in Start.
	/// </summary>
	private ParticleSystem psFireCloud;

	private ParticleSystem psFireBall;

	private ParticleSystem psFireSmoke;

	private void Awake()
	{
		gmeObjMain = base.gameObject;
		// Later code uses these children without null checks, so each named child must exist under
		// the object.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "体");
		gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/中心");
		gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/中心-右");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "喷射/口1");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "喷射/口2");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "喷射/口3");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "喷射/口4");
		gmeFireCloud = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "火");
		gmeFireBall = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92054));
		gmeFireSmoke = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92068));
		psFireSmoke = gmeFireSmoke.GetComponent<ParticleSystem>();
		psFireBall = gmeFireBall.GetComponent<ParticleSystem>();
		psFireCloud = gmeFireCloud.GetComponent<ParticleSystem>();
		// Only the cloud is stopped here; the smoke and ball keep whatever play state they already
		// have.
		psFireCloud.Stop();
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "点标志/词语");
		// Post-increment: with ObjNameNO at 3, the name gets 3 and the counter becomes 4. The
		// showName below, built from ObjNameNO - 1, therefore carries the same 3.
		gmeObjMain.name = "硫磺" + Lab3D.ObjNameNO++;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/液");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/气");
		initMeshScale = 1f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/固");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/固/1");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "出线/固/" + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "氧气瓶" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// A Rigidbody is required on the root. Its mass is the base to which Update adds contents
		// and linked objects.
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object inside the desktop box, with the lower y bound raised 0.022 above
		// desktopMin.y.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.022f, Lab3D.labScene.desktopMin.z);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		// This is the single link-by point: one object at a time attaches within ±0.03 in x and z
		// and ±0.05 in y. Update refreshes only index 0, which matches the one entry added here.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = "固定";
		linkByProperty.linkNameSW = "出线/中心";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.05f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(linkByProperty);
		// The outgoing link point. Its position is overwritten every frame from gmeLinkToCenter,
		// so the zero vector set here is only a starting value.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "分离";
		linkToProperty.linkNameSW = "出线/中心-右";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = -0.029f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92146));
		labObj.isMenuEnable = true;
		// Labels and states are parallel arrays of iCount entries. Every state is 1 except the
		// third.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 5;
		labObj.labMenu.strMenu = new string[5];
		labObj.labMenu.strMenu[0] = "点燃";
		labObj.labMenu.strMenu[1] = "移动";
		labObj.labMenu.strMenu[2] = "气出";
		labObj.labMenu.strMenu[3] = "液化";
		labObj.labMenu.strMenu[4] = "气入";
		labObj.labMenu.iMenuState = new int[5];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.iMenuState[2] = 0;
		labObj.labMenu.iMenuState[3] = 1;
		labObj.labMenu.iMenuState[4] = 1;
		labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Unity runs every Awake before any Start, so labObj already exists here. Each table below is
	/// sized from its count field, so changing the number of rows means changing that count as
	/// well.
	/// </summary>
	private void Start()
	{
		// Cloud and smoke are detached to world space. Update puts them back at a fixed local
		// offset every frame, while the fire ball stays a child.
		gmeFireCloud.transform.SetParent(null);
		gmeFireSmoke.transform.SetParent(null);
		Lab3D.psWorlds.Add(psFireCloud);
		Lab3D.psWorlds.Add(psFireSmoke);
		Lab3D.psWorlds.Add(psFireBall);
		// HRStep holds seven rows of two values, and its first column rises from 0.002 to 0.0299.
		// It must be filled before CreatInitMesh runs.
		labObj.labRongQi.HRCount = 7;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.0221f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.0241f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0056f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.0254f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.0263f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0034f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.0269f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.0021f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.0299f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0019f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0221f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 10f;
		labObj.labRongQi.HVStep[2, 0] = 0.0299f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 12f;
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 28f;
		labObj.labRongQi.QDStep[1, 1] = 70f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;
		// The maximum volume comes from the last HVStep row: 12 * 1E-06 = 1.2E-05. Editing that
		// row's second value changes capacity, and initGasDX runs only after fMaxV is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		// Each system is cached together with its emission and shape modules, then stopped, so all
		// four start idle.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop();
		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop();
		// Rotation is reset to identity before Rotate, so the Awake-time Euler angles are applied
		// absolutely rather than on top of the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// A direct call, so contents, mass, physics state and links are applied during Start
		// itself, before the engine's first Update call.
		Update();
	}

	/// <summary>
	/// Runs after every Update, so the corrections use this frame's final transforms. Spray type B
	/// is not corrected here, and spray type A passes 1 where the bubble systems pass 0.
	/// </summary>
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng_RS_Smoke(psFireCloud);
		LabRongQi.PSXiuZheng_RS_Smoke(psFireSmoke);
		LabRongQi.PSXiuZheng_RS_Smoke(psFireBall);
	}

	private void Update()
	{
		// TransformPoint applies this object's position, rotation and scale to the offset. The
		// detached effects therefore follow that spot as the object moves or tilts, without taking
		// its rotation.
		gmeFireCloud.transform.position = base.gameObject.transform.TransformPoint(new Vector3(-0.0275f, -0.0124f, 0f));
		gmeFireSmoke.transform.position = base.gameObject.transform.TransformPoint(new Vector3(-0.0275f, -0.0124f, 0f));
		// The flag is cleared every frame and set again only while some linked-by object's name
		// starts with the given prefix. The loop stops at the first match.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if (linkedObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(33286)))
			{
				labObj.chemContainer.isMiFeng = true;
				break;
			}
		}
		// Drawing, bubbles, spray, pouring and overflow run in this order, with the sealing flag
		// already decided for the frame.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt from scratch each frame: Rigidbody mass, plus all_zhi_liang * 0.001,
		// minus all_fuli, plus linked-by masses. For example, a body of 0.2 with all_zhi_liang 500
		// and all_fuli 0.01 gives 0.2 + 0.5 - 0.01 = 0.69 before attachments.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject linkByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked-by object's mass counts unless Lab3D.mouseState is 1 and that object is on
			// the UI layer.
			if (Lab3D.mouseState != 1 || linkByObj.gmeObj.layer != LayerMask.NameToLayer("UI"))
			{
				labObj.mass += linkByObj.mass;
			}
		}
		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		}
		// On the UI layer with mouseState 1, or while isQingDao is set, gravity is off and the
		// body sleeps with zero velocity. Otherwise the Awake settings return and only vertical
		// velocity is kept, so x and z motion is cancelled.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
			{
				Object.Destroy(gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Shadows are on when Lab3D.isAlwaysShowShadow is set or the object is on the UI layer,
		// and off otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer != LayerMask.NameToLayer("UI"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		// Link points are refreshed, links resolved and the object moved; then position and
		// velocity are fixed. The link points are refreshed again so that they match the final
		// position.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	/// <summary>
	/// Only index 0 exists, because Awake adds one entry.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = gmeLinkToCenter.transform.position;
		}
	}

	/// <summary>
	/// Skipped on the UI layer with mouseState 1. A link whose type differs from the given string
	/// snaps the object to the partner's link point plus relativePosition and makes it kinematic.
	/// Update has already set isKinematic earlier in the frame, so the snap holds only while such a
	/// link remains. Other links only copy the partner's z, and only on the UI layer or with
	/// exactly one linkedTo and a found partner.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer("UI") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("UI") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
			{
				continue;
			}
			GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
		}
	}

	/// <summary>
	/// The fire systems are removed from Lab3D.psWorlds before their components are destroyed, so
	/// the list keeps no destroyed entries.
	/// </summary>
	private void OnDestroy()
	{
		Lab3D.psWorlds.Remove(psFireCloud);
		Lab3D.psWorlds.Remove(psFireSmoke);
		Lab3D.psWorlds.Remove(psFireBall);
		Object.DestroyImmediate(psFireCloud);
		Object.DestroyImmediate(psFireSmoke);
		Object.DestroyImmediate(psFireBall);
	}
}
