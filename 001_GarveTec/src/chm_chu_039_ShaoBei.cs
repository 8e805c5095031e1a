/*
 * A Unity component that turns one of five prefab variants, picked by the GameObject's name prefix
 * ShaoBeiA to ShaoBeiE, into a LabObjectChem registered with Lab3D, then keeps that object's
 * contents, effects, mass and link position in step every frame. Awake finds child objects by name
 * prefix and renames the object using the shared Lab3D.ObjNameNO counter. It then fills in
 * labObj's limits, link properties, collision box and menu, and only then adds it to
 * Lab3D.labObjs. Start builds the labRongQi tables scaled to the body's size, hooks up the four
 * particle systems, restores the saved transform and runs Update once. Update redraws contents
 * through labRongQi, recomputes mass, sets Rigidbody and shadow state, and runs the link and fix
 * passes; LateUpdate hands each particle system to LabRongQi.PSXiuZheng.
 */
using UnityEngine.UI;
using UnityEngine;


public class chm_chu_039_ShaoBei : MonoBehaviour
{
	GameObject gmeObjMain;

	/// <summary>
	/// Found in Awake and required: its x scale drives both scale factors below, and Update reads
	/// its Renderer every frame.
	/// </summary>
	GameObject gmeBody;
	GameObject gmeScreen2DCenter;


	GameObject gmeTextNoraml;
	GameObject gmePointText;


	/// <summary>
	/// Ratio of the body's x scale to 0.3, so a body scaled 0.3 gives 1 and one scaled 0.6 gives 2;
	/// lengths in HRStep, HVStep and the menu position are multiplied by it.
	/// </summary>
	private float initMeshScale;
	/// <summary>
	/// Ratio of the body's x scale to 0.513; the pour point, QDSolidStep, maxHeightQD and
	/// daoGuanAxis values use this factor instead of initMeshScale.
	/// </summary>
	private float initOtherScale;

	GameObject gmeQingDaoPoint;
	GameObject gmeLiquidMesh;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;


	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled from children SolidMeshKeLi0 to SolidMeshKeLi9, passed by ref to DrawAll
	/// each frame.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];


	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Public so it can be assigned from outside; Start calls Stop on it directly, so it must be
	/// set before Start runs.
	/// </summary>
	public ParticleSystem psParticleSteam;

	GameObject gmePSFennerelDianTypeA;
	GameObject gmePSFennerelDianTypeB;

	/// <summary>
	/// The single record this component builds in Awake and shares with Lab3D and labRongQi; every
	/// other method reads or writes through it.
	/// </summary>
	LabObjectChem labObj;
	/// <summary>
	/// Stays null when the name matches none of the five prefixes, and then both the Awake and
	/// Start switches fall to their LogError branch.
	/// </summary>
	string mlType;

	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake(){

		gmeObjMain = this.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "leaf_interface");

		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "screen2DCenter");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_QiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_QiPaoTypeB");

		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_FennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject,"PS_FennerelDianTypeB");

		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "leaf_interface_txt");

		// Each branch takes the current counter value for the new name and then increments it, so
		// with ObjNameNO at 7 the object becomes ShaoBeiA_7 and the counter moves to 8.
		if (gmeObjMain.name.StartsWith ("ShaoBeiA")) {
			mlType = "metal";
			gmeObjMain.name = "ShaoBeiA_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ShaoBeiB")) {
			mlType = "mlB";
			gmeObjMain.name = "ShaoBeiB_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ShaoBeiC")) {
			mlType = "mlC";
			gmeObjMain.name = "ShaoBeiC_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ShaoBeiD")) {
			mlType = "mlD";
			gmeObjMain.name = "ShaoBeiD_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ShaoBeiE")) {
			mlType = "mlE";
			gmeObjMain.name = "ShaoBeiE_" + Lab3D.ObjNameNO++;
		}

		// Both factors are read here, before Start, because the menu position later in Awake
		// already depends on initMeshScale.
		initMeshScale = gmeBody.transform.localScale.x / 0.3f;
		initOtherScale = gmeBody.transform.localScale.x / 0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMeshFenMo");
		for (int d = 0; d < 10; d++) {
			gmeSolidMeshKeLi [d] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMeshKeLi" + d);
		}

		labObj = new LabObjectChem ();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// Subtracting one recovers the number just used in the rename, giving ShaoBei_7 in the
		// example above; if no prefix matched, no increment happened and this reuses the previous
		// number.
		labObj.showName = "ShaoBei_" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		// Back-reference so the chemContainer can reach its owning record.
		labObj.chemContainer.labObj = labObj;

		// Chooses the prefab name, type tag and halfR per variant; halfR grows from 0.025 for A to
		// 0.0425 for E and shrinks the allowed desktop area below.
		switch (mlType) {
		case "metal":
			labObj.prefabName = "chm_chu_039_ShaoBei_R";
			labObj.type = "typeA";
			halfR = 0.025f;
			break;
		case "mlB":
			labObj.prefabName = "chm_chu_039_ShaoBei_B";
			labObj.type = "typeB";
			halfR = 0.03f;
			break;
		case "mlC":
			labObj.prefabName = "chm_chu_039_ShaoBei_C";
			labObj.type = "typeC";
			halfR = 0.0325f;
			break;
		case "mlD":
			labObj.prefabName = "chm_chu_039_ShaoBei_D";
			labObj.type = "typeD";
			halfR = 0.035f;
			break;
		case "mlE":
			labObj.prefabName = "chm_chu_039_ShaoBei_E";
			labObj.type = "typeE";
			halfR = 0.0425f;
			break;
		default:
			Debug.LogError ("Awake: mlType is null");
			break;
		}

		// Spawn transform is stored here and reapplied in Start.
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// Snapshots the Rigidbody flags so Update can restore them after it temporarily disables
		// gravity; with no Rigidbody a mass of 1 is recorded instead.
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody> ();

		if (rb != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rb.useGravity;
			labObj.isKinematic = rb.isKinematic;
			labObj.mass = rb.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The x and z bounds are pulled in by halfR on each side, so for the B variant (halfR
		// 0.03) min x is desktopMin.x + 0.03 and max x is desktopMax.x - 0.03; y uses the desktop
		// bounds unchanged.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3 (0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Velocity bounds: y runs from -10 to 0 while x and z have both bounds at 0.
		labObj.limitMinVelocity = new Vector3 (0, -10f, 0);
		labObj.limitMaxVelocity = new Vector3 (0, 0, 0);

		// The only LinkByProperty added, so UpdateLinkByPropertys can address it as index 0; up to
		// 5 links are allowed within the box x and z ±0.03, y -0.02 to 0.069.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty ();
		linkByProperty.linkType = "槽体";
		linkByProperty.linkNameSW = "leaf_interface";
		linkByProperty.maxLinkCount = 5;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.02f;
		linkByProperty.rangeMax.y = 0.069f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add (linkByProperty);

		// Six LinkToProperty entries follow, all named leaf_interface and all starting at the
		// origin; UpdateLinkToPropertys overwrites every position with the object's world position
		// each frame.
		Lab3D.LinkToProperty linkToProperty;

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType1";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType2";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.ryRevType = 1;
		linkToProperty.rangeMin.y = 0;
		// The metal variant gets ry 0.02, all other variants 0.01.
		if (mlType == "metal") {
			linkToProperty.ry = 0.02f;
		} else {
			linkToProperty.ry = 0.01f;
		}
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType3";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType4";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType5";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		linkToProperty = new Lab3D.LinkToProperty ();
		linkToProperty.linkType = "linkType6";
		linkToProperty.linkNameSW = "leaf_interface";
		linkToProperty.position = new Vector3 (0, 0, 0);
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0;
		labObj.linkToPropertys.Add(linkToProperty);

		Lab3D.AddTCBoxA (labObj, "leaf_interface");

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu ();
		// Scales with initMeshScale, so a body twice the reference size places the menu at (60,
		// 60, 0).
		labObj.labMenu.menuPosition = new Vector3 (30 * initMeshScale, 30 * initMeshScale, 0);

		// Seven slots are allocated; entries 0 to 5 get labels and a starting state of 1 or 2
		// here.
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];

		labObj.labMenu.strMenu [0] = "保持/锁定";
		// Update rewrites states 0 and 1 to 1 or 0 each frame when auto control is on, unless the
		// entry holds -1.
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu [1] = "取消保持";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "液化";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "气化";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "液体沸腾";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "取下光束";
		labObj.labMenu.iMenuState[5] = 2;

		labObj.settingDialogName = "LabSettingChem";

		// remember: there should be no code after this
		Lab3D.labObjs.Add (labObj);
	}

	float halfR;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start()
	{
		// Steam starts stopped; Update later passes it to DrawZhengQi.
		psParticleSteam.Stop ();

		// Nine rows of two columns, each value multiplied by initMeshScale, so with a factor of 2
		// row 0 becomes 0.004 and 0.0318.
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0159f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0195f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0213f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.0229f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.008f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0236f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.024f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.056f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0249f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.064f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.026f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.0688f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0267f * initMeshScale;

		// Called after the HRStep table has been filled in just above.
		labObj.labRongQi.CreatInitMeshShaoBei (true, true, true, initMeshScale);

		//标志位置
		labObj.labRongQi.qingDaoPoint = new Vector3 (-0.06f*initOtherScale, 0.11752f*initOtherScale, 0);

		// Three rows pairing an angle (-90, 0, 90) with an offset scaled by initOtherScale (±0.04
		// at the ends, 0 in the middle).
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep [0, 0] = -90;
		labObj.labRongQi.QDSolidStep [0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep [1, 0] = 0;
		labObj.labRongQi.QDSolidStep [1, 1] = 0;
		labObj.labRongQi.QDSolidStep [2, 0] = 90;
		labObj.labRongQi.QDSolidStep [2, 1] = -0.04f * initOtherScale;

		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// The added 0.05 is not scaled, unlike the 0.1172 term.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

		// Axis runs from the scaled bottom height to 0.123 times initOtherScale, with radius 0.04
		// times initOtherScale.
		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0, 0.002f * initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0, 0.123f * initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		//液体高度
		switch (mlType) {
		// Rows pair a height with a volume; for variants A to D only the first and last heights
		// are scaled, the last being 0.1172 times the body's x scale over 0.513, the same value as
		// 0.1172 times initOtherScale.
		case "metal":
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01475f;
			labObj.labRongQi.HVStep[1, 1] = 20;
			labObj.labRongQi.HVStep[2, 0] = 0.05693f;
			labObj.labRongQi.HVStep[2, 1] = 100;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 125;
			break;
		case "mlB":
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01882f;
			labObj.labRongQi.HVStep[1, 1] = 30;
			labObj.labRongQi.HVStep[2, 0] = 0.06692f;
			labObj.labRongQi.HVStep[2, 1] = 150;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 185;
			break;
		case "mlC":
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.01937f;
			labObj.labRongQi.HVStep[1, 1] = 40;
			labObj.labRongQi.HVStep[2, 0] = 0.0724f;
			labObj.labRongQi.HVStep[2, 1] = 200;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 250;
			break;
		case "mlD":
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.0216f;
			labObj.labRongQi.HVStep[1, 1] = 50;
			labObj.labRongQi.HVStep[2, 0] = 0.0789f;
			labObj.labRongQi.HVStep[2, 1] = 250;
			labObj.labRongQi.HVStep[3, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
			labObj.labRongQi.HVStep[3, 1] = 310;
			break;
		case "mlE":
			// The E variant uses seven rows instead of four, with every height after the first
			// left unscaled.
			labObj.labRongQi.HVCount = 7;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[0, 1] = 0;
			labObj.labRongQi.HVStep[1, 0] = 0.0262f;
			labObj.labRongQi.HVStep[1, 1] = 100;
			labObj.labRongQi.HVStep[2, 0] = 0.04419f;
			labObj.labRongQi.HVStep[2, 1] = 200;
			labObj.labRongQi.HVStep[3, 0] = 0.0622f;
			labObj.labRongQi.HVStep[3, 1] = 300;
			labObj.labRongQi.HVStep[4, 0] = 0.0802f;
			labObj.labRongQi.HVStep[4, 1] = 400;
			labObj.labRongQi.HVStep[5, 0] = 0.0982f;
			labObj.labRongQi.HVStep[5, 1] = 500;
			labObj.labRongQi.HVStep[6, 0] = 0.1172f;
			labObj.labRongQi.HVStep[6, 1] = 650;
			break;
		default:
			Debug.LogError ("Start: mlType is null");
			break;
		}

		// Eight rows whose first column falls from 90 to 15; the second column scales fixed
		// numbers by mlValue / 500 and the third is always 0.
		labObj.labRongQi.QDCount = 8;

		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		// The nominal size is the mark below the brim, as the twin _ShaoBei_S gives it.
		float mlValue = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];
		// For the A variant mlValue is HVStep[2, 1] = 100, so row 1 gets 20 * 100 / 500 = 4 and
		// row 7 gets 130; for E mlValue is 500 and the numbers pass through unchanged.
		labObj.labRongQi.QDStep[0, 0] = 90;
		labObj.labRongQi.QDStep[0, 1] = 0;
		labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 70;
		labObj.labRongQi.QDStep[1, 1] = 20 * mlValue / 500;
		labObj.labRongQi.QDStep[1, 2] = 0;
		labObj.labRongQi.QDStep[2, 0] = 60;
		labObj.labRongQi.QDStep[2, 1] = 100 * mlValue / 500;
		labObj.labRongQi.QDStep[2, 2] = 0;
		labObj.labRongQi.QDStep[3, 0] = 50;
		labObj.labRongQi.QDStep[3, 1] = 250 * mlValue / 500;
		labObj.labRongQi.QDStep[3, 2] = 0;
		labObj.labRongQi.QDStep[4, 0] = 40;
		labObj.labRongQi.QDStep[4, 1] = 350 * mlValue / 500;
		labObj.labRongQi.QDStep[4, 2] = 0;
		labObj.labRongQi.QDStep[5, 0] = 30;
		labObj.labRongQi.QDStep[5, 1] = 400 * mlValue / 500;
		labObj.labRongQi.QDStep[5, 2] = 0;
		labObj.labRongQi.QDStep[6, 0] = 20;
		labObj.labRongQi.QDStep[6, 1] = 500 * mlValue / 500;
		labObj.labRongQi.QDStep[6, 2] = 0;
		labObj.labRongQi.QDStep[7, 0] = 15;
		labObj.labRongQi.QDStep[7, 1] = 650 * mlValue / 500;
		labObj.labRongQi.QDStep[7, 2] = 0;

		// Capacity comes from the last HVStep volume times 1e-06, so the A variant's 125 gives
		// 0.000125; it is set before initGasDX, which receives the container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);


		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

		// Each particle system's emission and shape modules are cached into labRongQi, and every
		// system is stopped so effects start off.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop ();

		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop ();

		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop ();

		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem> ();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop ();

		// Rotation is reset to identity before Rotate applies the stored Euler angles, so the
		// result is the saved orientation rather than one added to the current one.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Restores the Rigidbody flags captured in Awake.
		if (labObj.isRigidbody == true) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		// Link properties are refreshed after the position fix so they start at the corrected
		// position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Runs one Update pass immediately so meshes, mass and links are valid before the first
		// frame.
		Update ();
	}
	/// <summary>
	/// The last argument is 0 for both QiPao systems, 1 for FennerelDianTypeA and 2 for
	/// FennerelDianTypeB.
	/// </summary>
	void LateUpdate()
	{
		//粒子系统设置服务
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}
	void Update()
	{
		// isMiFeng is cleared at the start of every frame.
		labObj.chemContainer.isMiFeng = false;

		if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true) {
			// 保持
			if (labObj.labMenu.iMenuState [0] != -1) {
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.chemContainer.isMiFeng == true) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isQingDao == true) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi == true) {
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.linkedBys.Count > 0) {
					labObj.labMenu.iMenuState [0] = 0;
				}
			}
			// State 1 is 1 only while isDaoZhi or isQingDao is true, and 0 otherwise.
			if (labObj.labMenu.iMenuState [1] != -1) {
				labObj.labMenu.iMenuState [1] = 1;
				if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false) {
					labObj.labMenu.iMenuState [1] = 0;
				}
			}
		}

		// The mesh and particle objects go by ref so labRongQi can act on this component's own
		// references.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (labObj.chemContainer.isMiFeng == false) {
			labObj.labRongQi.DrawZhengQi (psParticleSteam);
		}
		// Pouring and overflow are handled after drawing, in this order, each frame.
		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		// 所有变量累计，这里不能叠加 需重新计算
		labObj.mass = 0f;
		{
			// Mass is rebuilt from scratch: the Rigidbody's mass if present, otherwise 0.
			Rigidbody rg;
			rg = labObj.gmeObj.GetComponent<Rigidbody> ();
			if (rg != null) {
				labObj.mass = rg.mass;
			}
		}
		// Adds contents and subtracts buoyancy, so a 0.2 body holding all_zhi_liang 50 with no
		// buoyancy reaches 0.25 before linked objects are added.
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		{
			LabObject labObjLinkBy;
			// Adds the mass of each object linked onto this one, skipping any in the Ghost layer
			// while mouseState is 1.
			foreach (var linkBy in labObj.linkedBys) {
				labObjLinkBy = Lab3D.FindLabObjectByGuid (linkBy.linkByGuid);
				if (Lab3D.mouseState == 1 && labObjLinkBy.gmeObj.layer == LayerMask.NameToLayer ("Ghost")) {
					continue;
				}
				labObj.mass += labObjLinkBy.mass;
			}
		}

		if (gmeTextNoraml != null) {
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// While the object is a ghost being dragged (mouseState 1) or pouring, the Rigidbody has
		// gravity off, is non-kinematic, sleeps and has zero velocity.
		if ((gmeObjMain.layer == LayerMask.NameToLayer ("Ghost") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao == true) {
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, 0, 0);
			}
			if (Lab3D.isMouseCtrlButton == false) {
				if (gmeTextNoraml != null) {
					Destroy (gmeTextNoraml);
				}
			}
		} else if (labObj.gmeObj.GetComponent<Rigidbody> () != null) {
			// Otherwise the saved flags return, the body wakes, and horizontal velocity is zeroed
			// while the vertical part is kept.
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0);
		}

		// Shadows are on when always-show is set or while in the Ghost layer, and off in every
		// other case.
		if (Lab3D.isAlwaysShowShadow == true) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else if (gmeObjMain.layer == LayerMask.NameToLayer ("Ghost")) {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Properties are refreshed before linking so UpdateLinkTos sees the current position, then
		// again after FixPosition has moved the object.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Copied every frame so the menu follows the screen2DCenter child.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

	/// <summary>
	/// Index 0 is the single LinkByProperty added in Awake.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = base.gameObject.transform.position;
	}

	public void UpdateLinkToPropertys()
	{
		foreach (var mipi in labObj.linkToPropertys) {
			mipi.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Moves this object to follow whatever it is linked to, then updates the menu anchor.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		// Skipped while the object is a ghost being dragged, so the link does not pull it away
		// from the pointer.
		if (gmeObjMain.layer == LayerMask.NameToLayer ("Ghost") && Lab3D.mouseState == 1) {
			return;
		}

		{
			Lab3D.LinkedTo linkedTo;
			GameObject gmeObjLinkedTo;
			// Entries are applied in list order, so a later link's position overwrites an earlier
			// one's.
			foreach (var linkTo in labObj.linkedTos) { 
				linkedTo = linkTo;

				// A link other than jieLink makes the body kinematic and snaps it to the linking
				// property's position plus the stored offset.
				if (linkedTo.linkType != "jieLink") {
					if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
						labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
					labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				} else if (labObj.gmeObj.layer == LayerMask.NameToLayer ("Ghost") || labObj.linkedTos.Count == 1) {
					if (Lab3D.FindLabObjectByGuid (linkedTo.guid) != null) {
						gmeObjLinkedTo = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;

						labObj.gmeObj.transform.position = new Vector3 (
							labObj.gmeObj.transform.position.x,
							labObj.gmeObj.transform.position.y,
							gmeObjLinkedTo.transform.position.z);
					}
				}
			}
		}
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

}
