/*
 * Drives one chemistry container object in the Lab3D scene. Awake reads the object's name prefix
 * to choose one of four sizes, renames the object, and registers a LabObjectChem in Lab3D's shared
 * lists with desk limits, link points, a nine-entry menu and a slide control. Start fills the
 * container's shape tables and capacity, caches and stops its particle systems, restores the
 * stored pose, then runs Update once. Each frame, Update turns the Fe3O4 amount into powder
 * pieces, decides whether the mouth is sealed, handles the inverted state, redraws the contents,
 * rebuilds mass and physics, and re-snaps the bottle to linked objects. LateUpdate carries world
 * particles that were inside the bottle along with it when it moves.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;
using System;

public class Chm_014_JiQiPing_S : MonoBehaviour
{
	private GameObject gmeObjMain;
	private GameObject gmeCubeBoLiPian;
	private GameObject linkByCenter;

	private BoLiPianInJiQiPing_S script_BoLiPianInJiQiPing_S;

	/// <summary>
	/// Powder pieces that show Fe3O4. Update adds and destroys them so that their number follows
	/// the substance's mol amount.
	/// </summary>
	private List<GameObject> gmeFe3O4s = new List<GameObject>();

	/// <summary>
	/// Fe3O4 mol amount at the last spawn or removal. Update compares the current amount with this
	/// value, not with the previous frame's amount.
	/// </summary>
	private float fFe3O4;

	private GameObject gmeBody;

	private GameObject gmeLiquidMesh;

	private float initMeshScale;

	private float initOtherScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten granule meshes, found in Awake as the children SolidKeLi0 to SolidKeLi9 and passed to
	/// DrawAll each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	private string mlType;

	/// <summary>
	/// Half-width used to shrink the desk limits. Awake sets it per type to 0.02, 0.025, 0.03 or
	/// 0.04.
	/// </summary>
	private float halfR;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// The rename below keeps later bottles apart.
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "BoLiPing_1");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");
		gmeFe3O4s.Clear();
		linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
		// The name prefix picks the type. ObjNameNO is read and then incremented, so with
		// ObjNameNO at 5 a JiQiPingB_ object becomes QiPingB_5 and the counter moves to 6. A name
		// that matches none of the four prefixes leaves mlType null.
		if (gmeObjMain.name.StartsWith("JiQiPing_"))
		{
			mlType = "MlTypeA";
			gmeObjMain.name = "QiPing_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("JiQiPingB_"))
		{
			mlType = "MlTypeB";
			gmeObjMain.name = "QiPingB_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("JiQiPingC_"))
		{
			mlType = "MlTypeC";
			gmeObjMain.name = "QiPingC_" + Lab3D.ObjNameNO++;
		}
		else if (gmeObjMain.name.StartsWith("JiQiPingD_"))
		{
			mlType = "MlTypeD";
			gmeObjMain.name = "QiPingD_" + Lab3D.ObjNameNO++;
		}
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
		// The body's x scale divided by 0.95, so a body scaled 0.95 gives 1. Start multiplies its
		// shape tables by both factors.
		initMeshScale = gmeBody.transform.localScale.x / 0.95f;
		initOtherScale = gmeBody.transform.localScale.x / 0.95f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidFenMo");
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidKeLi" + i);
		}
		gmeCubeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CubeBoLiPian");
		// The slide child gets a translate control that moves it along a horizontal x line at each
		// type's rim height, for example from -0.076 to 0.076 at y 0.1593 for type D. Min/max
		// checking is off.
		Lab3D.TranslateControl translateControl = new Lab3D.TranslateControl();
		translateControl.gameObject = gmeCubeBoLiPian;
		translateControl.type = 3;
		translateControl.isCheckMinMax = false;
		if (mlType == "MlTypeA")
		{
			translateControl.position = new Vector3(0f, 0.0793f, 0f);
			translateControl.lineBegin = new Vector3(-0.039f, 0.0793f, 0f);
			translateControl.lineEnd = new Vector3(0.039f, 0.0793f, 0f);
		}
		else if (mlType == "MlTypeB")
		{
			translateControl.position = new Vector3(0f, 0.1009f, 0f);
			translateControl.lineBegin = new Vector3(-0.048f, 0.1009f, 0f);
			translateControl.lineEnd = new Vector3(0.048f, 0.1009f, 0f);
		}
		else if (mlType == "MlTypeC")
		{
			translateControl.position = new Vector3(0f, 0.1267f, 0f);
			translateControl.lineBegin = new Vector3(-0.059f, 0.1267f, 0f);
			translateControl.lineEnd = new Vector3(0.059f, 0.1267f, 0f);
		}
		else if (mlType == "MlTypeD")
		{
			translateControl.position = new Vector3(0f, 0.1593f, 0f);
			translateControl.lineBegin = new Vector3(-0.076f, 0.1593f, 0f);
			translateControl.lineEnd = new Vector3(0.076f, 0.1593f, 0f);
		}
		translateControl.rotate = Vector3.zero;
		Lab3D.tranCtrls.Add(translateControl);
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO was already incremented above, so subtracting 1 gives the same number used in
		// the new name.
		labObj.showName = "玻璃瓶" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		string text = mlType;
		// A null mlType logs an error here, and the last branch logs an error for any other value.
		// In both cases prefabName and type stay unset and halfR stays 0.
		if (text == null)
		{
			Debug.LogError("Unknown mlType");
		}
		else if (text == "MlTypeA")
		{
			labObj.prefabName = "JiQiPingDialog_S";
			labObj.type = "QiPing";
			halfR = 0.02f;
		}
		else if (text == "MlTypeB")
		{
			labObj.prefabName = "JiQiPingDialogB_S";
			labObj.type = "QiPingB";
			halfR = 0.025f;
		}
		else if (text == "MlTypeC")
		{
			labObj.prefabName = "JiQiPingDialogC_S";
			labObj.type = "QiPingC";
			halfR = 0.03f;
		}
		else if (text == "MlTypeD")
		{
			labObj.prefabName = "JiQiPingDialogD_S";
			labObj.type = "QiPingD";
			halfR = 0.04f;
		}
		else
		{
			Debug.LogError("Unknown mlType");
		}
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.isSeparateXZ = true;
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Desk bounds are pulled in by halfR on x and z only. For example, with type D a
		// desktopMin.x of -0.5 becomes -0.46 and a desktopMax.x of 0.5 becomes 0.46.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, -90f, 0f);
		// One link point at LinkByCenter accepts a single QP_D object within ±0.03 on x and z and
		// from -0.04 to 0.02 on y. UpdateLinkByPropertys keeps its position current.
		Lab3D.LinkByProperty item = new Lab3D.LinkByProperty();
		item.linkType = "QP_D";
		item.linkNameSW = "LinkByCenter";
		item.maxLinkCount = 1;
		item.rangeMin.x = -0.03f;
		item.rangeMax.x = 0.03f;
		item.rangeMin.y = -0.04f;
		item.rangeMax.y = 0.02f;
		item.rangeMin.z = -0.03f;
		item.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(item);
		// Four ways this bottle can attach to other objects, each with linkNameSW LQ_D. While the
		// bottle is inverted, Update disables any of them whose linkType is not LQ_D.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "QP_CT_B";
		linkToProperty.linkNameSW = "LQ_D";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "QP_CPD";
		linkToProperty.linkNameSW = "LQ_D";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		// The QP_CPD link uses ry 0.02 for types A and B and 0.01 for the others.
		if (mlType == "MlTypeA" || mlType == "MlTypeB")
		{
			linkToProperty.ry = 0.02f;
		}
		else
		{
			linkToProperty.ry = 0.01f;
		}
		labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "JiQiPingBoli_T";
		linkToProperty.linkNameSW = "LQ_D";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "QP_CT_A";
		linkToProperty.linkNameSW = "LQ_D";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "LQ_D");
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu is placed at 30 × initMeshScale on x and y. Entries 0 to 3 start in state 1 and
		// entries 4 to 8 in state 2; under auto control Update recomputes entries 1 to 3.
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 9;
		labObj.labMenu.strMenu = new string[9];
		labObj.labMenu.iMenuState = new int[9];
		labObj.labMenu.isShowing = false;
		labObj.labMenu.strMenu[0] = "Get Solid";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "Get Liquid";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "Get Gas";
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = "MiFeng";
		labObj.labMenu.iMenuState[3] = 1;
		labObj.labMenu.strMenu[4] = "AutoControl";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "Heating";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "CoolOff";
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = "DaoZhiKaiGuan";
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = "QingDaoKaiGuan";
		labObj.labMenu.iMenuState[8] = 2;
		labObj.settingDialogName = "JiQiPingSettingDialog_S";
		// Added to Lab3D.labObjs only after every property above is set.
		Lab3D.labObjs.Add(labObj);
		if (script_BoLiPianInJiQiPing_S != null)
		{
			script_BoLiPianInJiQiPing_S.labObjParent = labObj;
		}
		// Reserves one float slot in floatDates, starting at 0.
		labObj.floatDates.Add(0f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Start uses the labObj that Awake built, so it depends on Awake having run first.
		labObj.chemContainer.isDissolving = true;
		psParticleSteam.Stop();
		// Nine rows of two values, each scaled by initMeshScale; the first column rises from 0.002
		// to 0.0778. The table must be complete before CreatInitMesh runs below.
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 6f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.018f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0192f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0195f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.0443f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.0198f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.058f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0194f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.0585f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.019f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.0629f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0132f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.0646f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.0125f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.0778f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0144f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// Three rows pairing a scaled first column with a value derived from mlValue. Row 1 gives
		// mlValue itself (60 × mlValue / 60) and row 2 gives 70/60 of it, so type A reads 0, 100
		// and about 116.67.
		labObj.labRongQi.HVCount = 3;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		// The nominal size of each type, as the twin bottle _JiQiPing_S gives it.
		float mlValue = (mlType == "MlTypeA") ? 100f : ((mlType == "MlTypeB") ? 63f : ((mlType == "MlTypeC") ? 200f : 250f));
		labObj.labRongQi.HVStep[1, 0] = 0.06f * initOtherScale;
		labObj.labRongQi.HVStep[1, 1] = 60f * mlValue / 60f;
		labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;
		labObj.labRongQi.HVStep[2, 1] = 70f * mlValue / 60f;
		// Two rows of three values. The second row's middle value uses the same 70 × mlValue / 60
		// as the last HVStep row.
		labObj.labRongQi.QDCount = 2;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 28f;
		labObj.labRongQi.QDStep[1, 1] = 70f * mlValue / 60f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		// Three rows that are symmetric about zero: -90 with +0.018 × initOtherScale, 0 with 0,
		// and 90 with -0.018 × initOtherScale.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initOtherScale;
		// The pour point sits 0.0159 × initOtherScale to the left at height 0.0775 ×
		// initOtherScale. The pour height limit adds 0.05 to that height, and the tube axis runs
		// from 0.002 × initMeshScale up to the same height.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
		labObj.labRongQi.yBottomQD = 0.002f;
		labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.0775f * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;
		// fMaxV is the last HVStep value times 1E-06. For type C, 70 × 200 / 60 ≈ 233.33 gives
		// about 2.333E-4. It is set before initGasDX is called.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.05f, 0f);
		// Each of the four particle systems is fetched, its emission and shape modules are cached,
		// and it is stopped, so nothing plays until the draw calls in Update start it.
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
		// Restores the pose captured in Awake. Rotation is reset to identity before Rotate, so the
		// stored Euler angles are applied absolutely instead of being added to the current
		// rotation.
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
		// Recording the pose here means the first LateUpdate sees no movement and moves no
		// particles.
		labObj.oldPosition = base.transform.position;
		labObj.oldEulerAngles = base.transform.eulerAngles;
		// Running Update once draws the contents and applies links before the first frame.
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		int ypIndex = labObj.chemContainer.GetYPIndex("Fe3O4");
		if (ypIndex != -1)
		{
			float fMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe3O4")];
			// Adding and removing happen only while fewer than 100 pieces exist, and at most one
			// piece changes per frame. A jump from 0 to 0.0003 mol spawns a single piece and
			// records 0.0003.
			if (gmeFe3O4s.Count < 100)
			{
				if (fMol - fFe3O4 > 5E-05f)
				{
					GameObject piece = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/JiQiPing/Fe3O4_S"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
					piece.name = "FenMoMesh_S";
					piece.transform.parent = base.gameObject.transform;
					// x and z use separate random angles, so each offset lies within ±0.016 ×
					// initMeshScale. Height is fixed at 0.003 × initMeshScale, and scale is
					// uniform between 0.5 and 1.5.
					piece.transform.localPosition = new Vector3(UnityEngine.Random.Range(0f, initMeshScale) * 0.016f * Mathf.Cos(UnityEngine.Random.Range(0f, Mathf.PI * 2f)), 0.003f * initMeshScale, UnityEngine.Random.Range(0f, initMeshScale) * 0.016f * Mathf.Sin(UnityEngine.Random.Range(0f, Mathf.PI * 2f)));
					float scale = UnityEngine.Random.Range(0.5f, 1.5f);
					piece.transform.localScale = new Vector3(scale, scale, scale);
					fFe3O4 = fMol;
					gmeFe3O4s.Add(piece);
				}
				else if (fFe3O4 - fMol > 5E-05f)
				{
					// Removes the newest piece. The recorded amount is updated even when the list
					// is empty.
					if (gmeFe3O4s.Count > 0)
					{
						Destroy(gmeFe3O4s[gmeFe3O4s.Count - 1]);
						gmeFe3O4s.RemoveAt(gmeFe3O4s.Count - 1);
					}
					fFe3O4 = fMol;
				}
			}
			// Below 1E-05 mol every piece is destroyed, whatever the count.
			if (fMol < 1E-05f)
			{
				for (int i = 0; i < gmeFe3O4s.Count; i++)
				{
					Destroy(gmeFe3O4s[i]);
				}
				gmeFe3O4s.Clear();
			}
		}
		else
		{
			// With no Fe3O4 entry at all, every piece is destroyed.
			for (int i = 0; i < gmeFe3O4s.Count; i++)
			{
				Destroy(gmeFe3O4s[i]);
			}
			gmeFe3O4s.Clear();
		}
		// isMiFeng is recomputed from false each frame. Only an object linked onto this one and
		// sitting within 1 mm of LinkByCenter can set it, and the loop stops at the first such
		// object that has one of the four prefixes.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			if (Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid) == null)
			{
				continue;
			}
			LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if (!(Vector3.Distance(labObject.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
			{
				continue;
			}
			// LinkObjA_ always seals. LinkObjB_ needs at least one object linked onto it,
			// LinkObjC_ needs one in SceneA and two elsewhere, and LinkObjD_ needs three.
			if (labObject.name.StartsWith("LinkObjA_"))
			{
				labObj.chemContainer.isMiFeng = true;
				break;
			}
			if (labObject.name.StartsWith("LinkObjB_"))
			{
				if (labObject.linkedBys.Count > 0)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
			if (labObject.name.StartsWith("LinkObjC_"))
			{
				if (Lab3D.currentSceneName == "SceneA")
				{
					if (labObject.linkedBys.Count >= 1)
					{
						labObj.chemContainer.isMiFeng = true;
					}
				}
				else if (labObject.linkedBys.Count > 1)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
			if (labObject.name.StartsWith("LinkObjD_"))
			{
				if (labObject.linkedBys.Count > 2)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}
		// Under auto control, entries 1 to 3 are reset to 1 unless they hold -1. Entry 1 drops to
		// 0 while pouring or inverted, entry 2 drops to 0 when neither, and entry 3 drops to 0
		// while inverted.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[3] != -1)
			{
				labObj.labMenu.iMenuState[3] = 1;
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[1] = 0;
					labObj.labMenu.iMenuState[3] = 0;
				}
			}
		}
		// While inverted but not pouring, the bottle is forced to 180°. The pivot lies halfway up
		// the pour height, minus 0.0006. The bottle is turned back by its current z angle about
		// that pivot, reset to identity, then turned 180° about the same world point, which moves
		// its position as well as its rotation.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = 180f;
			Vector3 point = base.gameObject.transform.TransformPoint(new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f));
			labObj.gmeObj.transform.RotateAround(point, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(point, Vector3.forward, labObj.labRongQi.forceDeg);
		}
		// While inverted, substances whose state starts with WutaiE are always cleared. SOLID,
		// LIQUID, GAS and WutaiD ones are also cleared unless the mouth is sealed or
		// isDaoZhiAndInWater is set. Clearing zeroes all nine per-substance arrays at index s
		// together.
		if (labObj.labRongQi.isDaoZhi)
		{
			for (int s = 0; s < labObj.chemContainer.yp.Count; s++)
			{
				if (labObj.chemContainer.yp[s].wutai.StartsWith("WutaiE"))
				{
					labObj.chemContainer.yp_zhiliang[s] = 0f;
					labObj.chemContainer.yp_tiji[s] = 0f;
					labObj.chemContainer.yp_mol[s] = 0f;
					labObj.chemContainer.yp_zhiliang_bl[s] = string.Empty;
					labObj.chemContainer.yp_mol_bl[s] = string.Empty;
					labObj.chemContainer.iType[s] = 0;
					labObj.chemContainer.chendian_mol[s] = 0f;
					labObj.chemContainer.chendian_mol_add[s] = 0f;
					labObj.chemContainer.chendian_mol_reduce[s] = 0f;
				}
				if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater && (labObj.chemContainer.yp[s].wutai.StartsWith("SOLID") || labObj.chemContainer.yp[s].wutai.StartsWith("LIQUID") || labObj.chemContainer.yp[s].wutai.StartsWith("GAS") || labObj.chemContainer.yp[s].wutai.StartsWith("WutaiD")))
				{
					labObj.chemContainer.yp_zhiliang[s] = 0f;
					labObj.chemContainer.yp_tiji[s] = 0f;
					labObj.chemContainer.yp_mol[s] = 0f;
					labObj.chemContainer.yp_zhiliang_bl[s] = string.Empty;
					labObj.chemContainer.yp_mol_bl[s] = string.Empty;
					labObj.chemContainer.iType[s] = 0;
					labObj.chemContainer.chendian_mol[s] = 0f;
					labObj.chemContainer.chendian_mol_add[s] = 0f;
					labObj.chemContainer.chendian_mol_reduce[s] = 0f;
				}
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "LQ_D")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			// At any other time every link target is enabled again.
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		// Steam is stopped while the mouth is sealed; otherwise DrawZhengQi handles it.
		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt each frame: Rigidbody mass plus all_zhi_liang × 0.001 minus all_fuli,
		// plus each linked-on object's mass. Body 0.2, all_zhi_liang 50 and all_fuli 0 give 0.25
		// before linked objects are added.
		labObj.mass = 0f;
		Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
		if (body != null)
		{
			labObj.mass = body.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
			{
				continue;
			}
			LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// Linked objects on OutLayer are left out while mouseState is 1.
			if (Lab3D.mouseState != 1 || linkedObj.gmeObj.layer != LayerMask.NameToLayer("OutLayer"))
			{
				labObj.mass += linkedObj.mass;
			}
		}
		// While dragged (OutLayer with mouseState 1), pouring or inverted, gravity is off, the
		// body sleeps and its velocity is zeroed. Otherwise the stored settings are restored and
		// only vertical velocity is kept, so the bottle can fall but not slide.
		if ((gmeObjMain.layer == LayerMask.NameToLayer("OutLayer") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
			Vector3 velocity = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
			rigidbody.velocity = new Vector3(0f, velocity.y, 0f);
		}
		// Shadows are cast when always-on is set or while on OutLayer, and are off otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer == LayerMask.NameToLayer("OutLayer"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// Link positions are refreshed both before and after FixPosition and FixVelocity, so other
		// objects read the final corrected pose.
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
	private void LateUpdate()
	{
		// Adjusts the four contained particle systems, passing mode 0 for both bubble systems and
		// 1 and 2 for the other two.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
		// When the pose has changed, each particle in Lab3D.psWorlds that lay inside this
		// container at the old pose moves with it. The transform is set back to the old pose, the
		// point is converted to local space, then the new pose is applied and the point is
		// converted back to world space.
		if (labObj.oldPosition != base.gameObject.transform.position || labObj.oldEulerAngles != base.gameObject.transform.eulerAngles)
		{
			Vector3 position = base.gameObject.transform.position;
			Vector3 eulerAngles = base.gameObject.transform.eulerAngles;
			foreach (ParticleSystem worldPs in Lab3D.psWorlds)
			{
				// The buffer is sized to the live count, and only the first count entries are
				// written back.
				ParticleSystem.Particle[] particles = new ParticleSystem.Particle[worldPs.particleCount];
				int count = worldPs.GetParticles(particles);
				for (int i = 0; i < count; i++)
				{
					base.gameObject.transform.position = labObj.oldPosition;
					base.gameObject.transform.eulerAngles = labObj.oldEulerAngles;
					float fDepth;
					if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out fDepth) == labObj)
					{
						Vector3 localPos = base.transform.InverseTransformPoint(particles[i].position);
						base.gameObject.transform.position = position;
						base.gameObject.transform.eulerAngles = eulerAngles;
						particles[i].position = base.transform.TransformPoint(localPos);
					}
				}
				worldPs.SetParticles(particles, count);
			}
			// The real pose is restored after every system has been processed, including when no
			// particle matched.
			base.gameObject.transform.position = position;
			base.gameObject.transform.eulerAngles = eulerAngles;
		}
		labObj.oldPosition = base.gameObject.transform.position;
		labObj.oldEulerAngles = base.gameObject.transform.eulerAngles;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys()
	{
		if (linkByCenter != null)
		{
			labObj.linkByPropertys[0].position = linkByCenter.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink()
	{
		// Does nothing while the bottle is being dragged (OutLayer with mouseState 1).
		if (gmeObjMain.layer == LayerMask.NameToLayer("OutLayer") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo2 in labObj.linkedTos)
		{
			// Any link other than LQ_D makes the body kinematic and snaps it to the host's link
			// point plus the stored offset.
			if (linkedTo2.linkType != "LQ_D")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo2.linkByProperty.position + linkedTo2.relativePosition;
				continue;
			}
			// An LQ_D link acts only on OutLayer or when it is the sole link. It then copies just
			// the host's z and keeps x and y.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer("OutLayer") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(linkedTo2.guid) == null)
			{
				continue;
			}
			GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo2.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
		}
	}
}
