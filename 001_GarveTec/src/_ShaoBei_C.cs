/*
 * Sets up and runs one container object in the lab scene. Awake reads the GameObject's name prefix
 * to pick one of five size variants, renames the object, builds a LabObjectChem with movement
 * limits, drag links and a seven-entry menu, and registers it in Lab3D.labObjs. Start relies on
 * the labObj and scale factors from Awake. It fills the container's tables scaled to the body,
 * caches and stops the particle systems, restores the saved transform and runs one Update. Each
 * frame, Update refreshes menu states, draws contents and effects, recomputes total mass, switches
 * rigidbody behaviour during drag or isQingDao, and re-applies links and limits; LateUpdate then
 * adjusts the four particle systems.
 */
using UnityEngine;
using System;

/// <summary>
/// All state lives in labObj, which Awake creates; Start, Update and LateUpdate dereference it, so
/// Awake must run first.
/// </summary>
public class _ShaoBei_C : MonoBehaviour {

	private GameObject gmeObjMain;								//obj Lab3D Object main
	private GameObject gmeBody;									//obj Body of object
	private GameObject gmeScreen2DCenter;
	private GameObject gmeTextNoraml;							//UI text of show
	private GameObject gmePointText;							//obj point of text dock
	/// <summary>
	/// Ratio of the body's x scale to 0.300, set in Awake; an x scale of 0.6 gives 2 here and about
	/// 1.17 for initOtherScale, which divides by 0.513 instead.
	/// </summary>
	private float initMeshScale;
	private float initOtherScale;
	private GameObject gmeQingDaoPoint;
	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled in Awake from children looked up with the prefix SolidMeshKeLi plus 0 to 9,
	/// then passed by ref to DrawAll each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;

	/// <summary>
	/// Assigned outside this class; Start calls Stop on it directly, and Update passes it to
	/// DrawZhengQi only when isMiFeng is false.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	//2016-08-01---------Lab3D Parameter in Unity3D--------------

	private LabObjectChem labObj;                               //Object Parameter in Lab3D IDE

	/// <summary>
	/// Variant key set from the name prefix in Awake; it stays null when no prefix matches, and
	/// both switches then fall to their error branch.
	/// </summary>
	string mlType;
	/// <summary>
	/// Set per variant from 0.025 to 0.0425 and used to pull the desktop bounds inward on x and z;
	/// it stays 0 for an unknown variant.
	/// </summary>
	private float halfR;                                        //半径

	// Use this for initialization

	void Awake()
	{
		gmeObjMain = gameObject;

		gmeBody = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Body");
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Screen2DCenter");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PSSolidQiPao");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PSLiquidQiPao");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PSFennerelDianTypeB");

		gmePointText = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "PointText");

		// Prefixes are tested in order and only the first match renames. The counter is read and
		// then incremented, so the first object gets number N and ObjNameNO becomes N+1.
		if (gmeObjMain.name.StartsWith ("WaterA")) {
			mlType = "ShaoBei_A";
			gmeObjMain.name = "WaterA_ShowScene_" + (Lab3D.ObjNameNO++);
		} else if (gmeObjMain.name.StartsWith ("WaterB")) {
			mlType = "ShaoBei_B";
			gmeObjMain.name = "WaterB_ShowScene_" + (Lab3D.ObjNameNO++);
		} else if (gmeObjMain.name.StartsWith ("WaterC")) {
			mlType = "ShaoBei_C";
			gmeObjMain.name = "WaterC_ShowScene_" + (Lab3D.ObjNameNO++);
		} else if (gmeObjMain.name.StartsWith ("WaterD")) {
			mlType = "ShaoBei_D";
			gmeObjMain.name = "WaterD_ShowScene_" + (Lab3D.ObjNameNO++);
		} else if (gmeObjMain.name.StartsWith ("WaterE")) {
			mlType = "ShaoBei_E";
			gmeObjMain.name = "WaterE_ShowScene_" + (Lab3D.ObjNameNO++);
		}

		// Both ratios need gmeBody to have been found, and they scale the menu position and nearly
		// every table built in Start.
		initMeshScale = gmeBody.transform.localScale.x/0.300f;
		initOtherScale = gmeBody.transform.localScale.x/0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMeshFenMo");

		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SolidMeshKeLi" + i);
		}

		labObj = new LabObjectChem ();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO - 1 recovers the number just used in the rename, so WaterB_ShowScene_7 gets
		// showName ShaoBei_7; if no prefix matched, it is the previous object's number.
		labObj.showName = "ShaoBei_" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;

		// The container and its LabRongQi get back-references to labObj before Start fills any of
		// their tables.
		labObj.chemContainer.labObj = labObj;

		labObj.labRongQi.labObj = labObj;

		switch (mlType) {
		case "ShaoBei_A":
			labObj.prefabName = "ShaoBei_WaterA";
			labObj.type = "ChemObj-ShaoBei_WaterA";
			halfR = 0.025f;
			break;
		case "ShaoBei_B":
			labObj.prefabName = "ShaoBei_WaterB";
			labObj.type = "ChemObj-ShaoBei_WaterB";
			halfR = 0.03f;
			break;
		case "ShaoBei_C":
			labObj.prefabName = "ShaoBei_WaterC";
			labObj.type = "ChemObj-ShaoBei_WaterC";
			halfR = 0.0325f;
			break;
		case "ShaoBei_D":
			labObj.prefabName = "ShaoBei_WaterD";
			labObj.type = "ChemObj-ShaoBei_WaterD";
			halfR = 0.035f;
			break;
		case "ShaoBei_E":
			labObj.prefabName = "ShaoBei_WaterE";
			labObj.type = "ChemObj-ShaoBei_WaterE";
			halfR = 0.0425f;
			break;
		default:
			Debug.LogError ("ShaoBei: unknown type");
			break;
		}

		// Captures the placed transform; Start writes these values back after building the meshes.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;

		labObj.isSeparateXZ = true;  //分离式XZ方向可移动

		// Copies the rigidbody settings so Update can restore them after a drag or isQingDao;
		// without a rigidbody, a default mass of 1 is stored.
		Rigidbody rgd = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (rgd != null) {
			labObj.isRigidbody = true;
			labObj.isUseGravity = rgd.useGravity;
			labObj.isKinematic = rgd.isKinematic;
			labObj.mass = rgd.mass;
		} else {
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			labObj.mass = 1f;
		}

		//限制在桌面上运动

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;

		// Bounds shrink by halfR on x and z only: with desktopMin.x = -0.5 and halfR = 0.03, the
		// minimum x is -0.47, while y keeps the desktop values.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR,
			Lab3D.labScene.desktopMin.y, 
			Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, 
			Lab3D.labScene.desktopMax.y, 
			Lab3D.labScene.desktopMax.z - halfR);

		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;

		labObj.limitMinEulerAngles = new Vector3 (0f, 0f, 0f);

		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;

		labObj.limitMinVelocity = new Vector3 (0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3 (0f, 0f, 0f);

		// Six link properties are added, all named Body; UpdateLinkToPropertys overwrites their
		// position every frame with the object's position, so the zero here is only initial.
		Lab3D.LinkToProperty lp;
		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragZBinaryAxis";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.xRevType = 1;
		lp.rangeMin.x = 0f;
		lp.yRevType = 1;
		lp.rangeMin.y = 0f;
		lp.zRevType = 1;
		lp.rangeMin.z = 0f;
		labObj.linkToPropertys.Add (lp);

		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragY2DRotation";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.yRevType = 1;
		lp.ryRevType = 1;
		lp.rangeMin.y = 0f;
		// Only variant A gets ry 0.02; every other variant, including an unknown one, gets 0.01.
		if (mlType == "ShaoBei_A") {
			lp.ry = 0.02f;
		} else {
			lp.ry = 0.01f;
		}
		labObj.linkToPropertys.Add (lp);

		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragYAxis";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.yRevType = 1;
		lp.rangeMin.y = 0f;
		labObj.linkToPropertys.Add (lp);

		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragXAndZBinaryAxis";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.xRevType = 1;
		lp.rangeMin.x = 0f;
		lp.yRevType = 1;
		lp.rangeMin.y = 0f;
		lp.zRevType = 1;
		lp.rangeMin.z = 0f;
		labObj.linkToPropertys.Add (lp);

		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragXAndZAxis";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.xRevType = 1;
		lp.rangeMin.x = 0f;
		lp.yRevType = 1;
		lp.rangeMin.y = 0f;
		lp.zRevType = 1;
		lp.rangeMin.z = 0f;
		labObj.linkToPropertys.Add (lp);

		lp = new Lab3D.LinkToProperty ();
		lp.linkType = "MouseDragYBinaryAxis";
		lp.linkNameSW = "Body";
		lp.position = new Vector3 (0f, 0f, 0f);
		lp.yRevType = 1;
		lp.rangeMin.y = 0f;
		labObj.linkToPropertys.Add (lp);

		Lab3D.AddTCBoxA (labObj, "Body");

		labObj.isMenuEnable = true;

		LabMenu lblabMenu = new LabMenu ();
		labObj.labMenu = lblabMenu;
		// The offset grows with body size: an initMeshScale of 2 puts the menu at (60, 60, 0).
		lblabMenu.menuPosition = new Vector3 (30f * initMeshScale, 30f * initMeshScale, 0f);
		// iCount and both arrays must agree in length. Entry 0 starts at 1 and the other six at 0,
		// and under auto control Update later overrides entries 0 and 1.
		lblabMenu.iCount = 7;
		lblabMenu.strMenu = new string[7];
		lblabMenu.iMenuState = new int[7];
		lblabMenu.strMenu [0] = "●■● 取液";
		lblabMenu.iMenuState [0] = 1;
		lblabMenu.strMenu [1] = "倒液";
		lblabMenu.iMenuState [1] = 0;
		lblabMenu.strMenu [2] = "改色";
		lblabMenu.iMenuState [2] = 0;
		lblabMenu.strMenu [3] = "修改 ";
		lblabMenu.iMenuState [3] = 0;
		lblabMenu.strMenu [4] = "恢复";
		lblabMenu.iMenuState [4] = 0;
		lblabMenu.strMenu [5] = "复制";
		lblabMenu.iMenuState [5] = 0;
		lblabMenu.strMenu [6] = "台面";
		lblabMenu.iMenuState [6] = 0;

		//显示对话框输入数据
		labObj.settingDialogName = "#ShaoBeiSettingDialog";

		// Registration puts this object in the list that every container's Update loops over,
		// including its own, which skips itself.
		Lab3D.labObjs.Add (labObj);
	}

	// Start is called before the first frame update

	void Start() {

		// psParticleSteam must already be assigned, because Stop is called on it here without a
		// check.
		psParticleSteam.Stop ();

		// Nine rows of two columns, both scaled by initMeshScale; the first column rises from
		// 0.002 to 0.0688 and the second from 0.0159 to 0.0267.
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];

		labObj.labRongQi.HRStep[0, 0] = 0.002f*initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0159f*initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.003f*initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0195f*initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.004f*initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0213f*initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.006f*initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.0229f*initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.008f*initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0236f*initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.01f*initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.024f*initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.056f*initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0249f*initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.064f*initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.026f*initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.0688f*initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0267f*initMeshScale;

		// Builds the initial meshes from HRStep and initMeshScale, so it has to follow the table
		// fill above.
		labObj.labRongQi.CreatInitMeshShaoBei (true, true, true, initMeshScale);

		labObj.labRongQi.qingDaoPoint = new Vector3 (-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

		// The three rows pair angles of -90, 0 and 90 with offsets of +0.04, 0 and -0.04 times
		// initOtherScale, symmetric around 0 degrees.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// Unlike the other values here, 0.05 is added after scaling, so that part does not resize
		// with the body.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.123f * initOtherScale, 0f);

		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		// HVStep rows pair a height with a second-column value that rises to the last row. Only
		// row 0 uses initMeshScale; for A to D the last row uses body scale over 0.513, the same
		// ratio as initOtherScale, and the middle rows and E's later rows are fixed.
		switch (mlType) {

		// E has seven rows ending at 650, so fMaxV below becomes 650 * 1e-06 = 0.00065.
		case "ShaoBei_E": {
				labObj.labRongQi.HVCount = 7;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

				labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
				labObj.labRongQi.HVStep[0, 1] = 0f; 
				labObj.labRongQi.HVStep[1, 0] = 0.0262f;
				labObj.labRongQi.HVStep[1, 1] = 100f; 
				labObj.labRongQi.HVStep[2, 0] = 0.04419f;
				labObj.labRongQi.HVStep[2, 1] = 200f; 
				labObj.labRongQi.HVStep[3, 0] = 0.0622f;
				labObj.labRongQi.HVStep[3, 1] = 300f; 
				labObj.labRongQi.HVStep[4, 0] = 0.0802f;
				labObj.labRongQi.HVStep[4, 1] = 400f; 
				labObj.labRongQi.HVStep[5, 0] = 0.0982f;
				labObj.labRongQi.HVStep[5, 1] = 500f; 
				labObj.labRongQi.HVStep[6, 0] = 0.1172f;
				labObj.labRongQi.HVStep[6, 1] = 650f; 

				break;
			}
		case "ShaoBei_D": {
				labObj.labRongQi.HVCount = 4;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

				labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
				labObj.labRongQi.HVStep[0, 1] = 0f; 
				labObj.labRongQi.HVStep[1, 0] = 0.0216f;
				labObj.labRongQi.HVStep[1, 1] = 50f; 
				labObj.labRongQi.HVStep[2, 0] = 0.0789f;
				labObj.labRongQi.HVStep[2, 1] = 250f; 
				labObj.labRongQi.HVStep[3, 0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
				labObj.labRongQi.HVStep[3, 1] = 310f; 

				break;
			}
		case "ShaoBei_C": {
				labObj.labRongQi.HVCount = 4;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

				labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
				labObj.labRongQi.HVStep[0, 1] = 0f; 
				labObj.labRongQi.HVStep[1, 0] = 0.01937f;
				labObj.labRongQi.HVStep[1, 1] = 40f; 
				labObj.labRongQi.HVStep[2, 0] = 0.0724f;
				labObj.labRongQi.HVStep[2, 1] = 200f; 
				labObj.labRongQi.HVStep[3, 0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
				labObj.labRongQi.HVStep[3, 1] = 250f; 

				break;
			}
		case "ShaoBei_B": {
				labObj.labRongQi.HVCount = 4;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

				labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
				labObj.labRongQi.HVStep[0, 1] = 0f; 
				labObj.labRongQi.HVStep[1, 0] = 0.01882f;
				labObj.labRongQi.HVStep[1, 1] = 30f; 
				labObj.labRongQi.HVStep[2, 0] = 0.06692f;
				labObj.labRongQi.HVStep[2, 1] = 150f; 
				labObj.labRongQi.HVStep[3, 0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
				labObj.labRongQi.HVStep[3, 1] = 185f; 

				break;
			}
		case "ShaoBei_A": {
				labObj.labRongQi.HVCount = 4;
				labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

				labObj.labRongQi.HVStep[0, 0] = 0.002f*initMeshScale;
				labObj.labRongQi.HVStep[0, 1] = 0f; 
				labObj.labRongQi.HVStep[1, 0] = 0.01475f;
				labObj.labRongQi.HVStep[1, 1] = 20f; 
				labObj.labRongQi.HVStep[2, 0] = 0.05693f;
				labObj.labRongQi.HVStep[2, 1] = 100f; 
				labObj.labRongQi.HVStep[3, 0] = 0.1172f*gmeBody.transform.localScale.x/0.513f;
				labObj.labRongQi.HVStep[3, 1] = 125f; 

				break;
			}
		default: {
				Debug.LogError ("ShaoBei: unknown volume type");
				break;
			}
		}

		// Eight rows of three columns: the angle falls from 90 to 15, the second column is scaled
		// by mlValue/500, and the third is 0 in every row.
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		// The nominal size is the mark below the brim, as the twin _ShaoBei_S gives it.
		float mlValue = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 2, 1];

		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 70f;
		// For variant A, mlValue is 100, so this row gets 20*100/500 = 4 and row 7 gets
		// 650*100/500 = 130; for E, mlValue is 500 and the values stay as written.
		labObj.labRongQi.QDStep[1, 1] = 20f*mlValue/500f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 60f;
		labObj.labRongQi.QDStep[2, 1] = 100f*mlValue/500f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 50f;
		labObj.labRongQi.QDStep[3, 1] = 250f*mlValue/500f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 40f;
		labObj.labRongQi.QDStep[4, 1] = 350f*mlValue/500f;
		labObj.labRongQi.QDStep[4, 2] = 0f;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 400f*mlValue/500f;
		labObj.labRongQi.QDStep[5, 2] = 0f;
		labObj.labRongQi.QDStep[6, 0] = 20f;
		labObj.labRongQi.QDStep[6, 1] = 500f*mlValue/500f;
		labObj.labRongQi.QDStep[6, 2] = 0f;
		labObj.labRongQi.QDStep[7, 0] = 15f;
		labObj.labRongQi.QDStep[7, 1] = 650f*mlValue/500f;
		labObj.labRongQi.QDStep[7, 2] = 0f;

		// Capacity comes from the last HVStep row; for A it is 125 * 1e-06 = 0.000125.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

		// Runs only after fMaxV has been set on the container.
		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3 (0f, 0.05f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3 (0f, 0.05f, 0f);

		// For each of the four systems, the emission and shape modules are cached on labRongQi and
		// the system is stopped, so each starts out not playing.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop ();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop ();
		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop ();
		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop ();

		// Writes back the transform captured in Awake; resetting to identity before Rotate makes
		// the result exactly eulerAngles0 instead of adding to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}

		// Clamping runs before the link properties are refreshed, so the properties start at the
		// clamped position.
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Runs Update once now so menus, meshes and mass are set before the first frame; Update
		// then runs again on that same frame.
		Update ();
	}

	void LateUpdate() {

		// Runs after every Update and passes each system with its child's local position; the last
		// argument is 0 for both QiPao systems and 1 or 2 for the two FennerelDian systems.
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	// Update is called once per frame
	void Update() {

		// isMiFeng is cleared at the start of every frame before the menu and draw steps read it.
		labObj.chemContainer.isMiFeng = false;

		// Entries 0 and 1 are recomputed only when the menu is enabled and under auto control; a
		// state of -1 is left as it is.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {

			// Entry 0 defaults to 1 and drops to 0 if isQingDao or isDaoZhi is set or any object
			// is linked to this one.
			if (labObj.labMenu.iMenuState [0] != -1) {

				labObj.labMenu.iMenuState [0] = 1;

				if (labObj.chemContainer.isMiFeng) {
					labObj.labMenu.iMenuState [0] = 0;
				}

				if (labObj.labRongQi.isQingDao) {
					labObj.labMenu.iMenuState [0] = 0;
				}

				if (labObj.labRongQi.isDaoZhi) {
					labObj.labMenu.iMenuState [0] = 0;
				}

				if (labObj.linkedBys.Count > 0) {
					labObj.labMenu.iMenuState [0] = 0;
				}
			}

			// Entry 1 is the reverse and stays 1 only while isDaoZhi or isQingDao is set; with
			// isQingDao true, entry 0 becomes 0 and entry 1 becomes 1.
			if (labObj.labMenu.iMenuState [1] != -1) {

				labObj.labMenu.iMenuState [1] = 1;

				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
					labObj.labMenu.iMenuState [1] = 0;
				}
			}
		}

		// The mesh and particle GameObjects are passed by ref, so these calls can replace the
		// cached references each frame.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		if (!labObj.chemContainer.isMiFeng) {
			labObj.labRongQi.DrawZhengQi (psParticleSteam);
		}

		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		// Mass is rebuilt from zero each frame, so linked masses never pile up across frames; with
		// no rigidbody the base is 0, not the 1 stored in Awake.
		labObj.mass = 0f;

		Rigidbody rgd = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (rgd != null) {
			labObj.mass = rgd.mass;
		}

		// Example: a rigidbody mass of 0.1 with all_zhi_liang 200 and all_fuli 0.01 gives 0.1 +
		// 0.2 - 0.01 = 0.29.
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		// Adds the contents of other registered objects found under this GameObject by name; only
		// LabObjectChem objects count, and their rigidbody mass is not added.
		foreach (LabObject labObjA in Lab3D.labObjs) {

			if (labObjA == labObj) {
				continue;
			}

			GameObject gmeObjChild = Lab3D.GetChildGameObjectByName (this.gameObject, labObjA.gmeObj.name);
			if (gmeObjChild == null) {
				continue;
			}

			LabObjectChem labChemChild = labObjA as LabObjectChem;
			if (labChemChild == null) {
				continue;
			}

			labObj.mass += labChemChild.chemContainer.all_zhi_liang * 0.001f - labChemChild.chemContainer.all_fuli;
		}

		// Each object linked to this one adds its whole mass, as computed in its own Update,
		// except an object on the twinkle layer while mouseState is 1.
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys) {

			LabObject labObjF = Lab3D.FindLabObjectByGuid (linkedBy.linkByGuid);

			if (Lab3D.mouseState != 1 || labObjF.gmeObj.layer != LayerMask.NameToLayer (Lab3D.twinkleLayerName)) {
				labObj.mass += labObjF.mass;
			}
		}

		// When a text object exists, it follows the PointText child in screen space.
		if (gmeTextNoraml != null) {
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// During a drag on the twinkle layer with mouseState 1, or while isQingDao is set, the
		// body is held still: no gravity, not kinematic, asleep and at zero velocity.
		if ((gmeObjMain.layer == LayerMask.NameToLayer (Lab3D.twinkleLayerName) && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao) {

			if (rgd != null) {
				rgd.useGravity = false;
				rgd.isKinematic = false;
				rgd.Sleep ();
				rgd.velocity = new Vector3 (0f, 0f, 0f);
			}

			// The text object is destroyed here unless the ctrl-button flag is set.
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null) {
				Destroy (gmeTextNoraml);
			}

		} else if (rgd != null) {

			// Otherwise the saved flags come back and only vertical velocity is kept, so the
			// object can fall but loses horizontal drift each frame; UpdateTransFormForLink below
			// can still make it kinematic for links other than LinkFixed.
			rgd.useGravity = labObj.isUseGravity;
			rgd.isKinematic = labObj.isKinematic;
			rgd.WakeUp ();
			rgd.velocity = new Vector3 (0f, rgd.velocity.y, 0f);
		}

		// Shadows are cast only when the always-show flag is set or the object is on the twinkle
		// layer.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer (Lab3D.twinkleLayerName)) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// Order matters: properties are refreshed, links are applied, the transform is moved for
		// links, position and velocity are clamped, and properties are refreshed again so they
		// hold the final clamped position.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink ();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Set again after the final clamp so the menu uses this frame's last position.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

	public void UpdateLinkByPropertys() {
	}

	/// <summary>
	/// Copies the current world position into every link property; Update calls this both before
	/// and after the link and clamp steps.
	/// </summary>
	public void UpdateLinkToPropertys() {

		foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys) {
			lp.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Leaves links alone while this object is being dragged on the twinkle layer with mouseState
	/// 1.
	/// </summary>
	public void UpdateTransFormForLink() {

		if (gmeObjMain.layer == LayerMask.NameToLayer (Lab3D.twinkleLayerName) && Lab3D.mouseState == 1) {
			return;
		}

		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {

			if (linkedTo.linkType != "LinkFixed") {
				// For any link other than LinkFixed, this object is made kinematic and snapped to
				// the linked property's position plus its offset.
				if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}

			// A LinkFixed link is applied only when this object is on the twinkle layer or has
			// exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer (Lab3D.twinkleLayerName) && labObj.linkedTos.Count != 1) {
				continue;
			}

			// Only z is taken from the target, and a guid with no object is skipped; at (0.1, 0.8,
			// 0.2) with a target z of 0.35, the object moves to (0.1, 0.8, 0.35).
			if (Lab3D.FindLabObjectByGuid (linkedTo.guid) != null) {
				GameObject gmeTarget = Lab3D.FindLabObjectByGuid (linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x,
					labObj.gmeObj.transform.position.y,
					gmeTarget.transform.position.z);
			}
		}

		// Updates the menu anchor after any link move; Update sets it once more after clamping.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
