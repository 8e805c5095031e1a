/*
 * Makes a Unity component that, in Awake, registers a lab container object with Lab3D: its
 * capacity variant, desktop limits, link slots and an eight-entry menu. Start fills the LabRongQi
 * shape, volume and pour tables and wires up four particle systems. Each Update then works out
 * sealing from attached objects, sets menu states, draws contents through LabRongQi, totals mass
 * and switches the rigidbody between drag and normal physics. Awake must run before Start and
 * Update, because both read the labObj it creates. The link position helpers are called again
 * after every position correction.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class ZhuiXingPing_Chem : MonoBehaviour {

	private GameObject gmeObjMain=null;
	private GameObject gmeBody=null;
	private GameObject gmeTextNoraml=null;
	private GameObject gmePointText=null;
	private GameObject linkByCenter=null;

	private GameObject gmeLiquidMesh=null;
	/// <summary>
	/// Default only; Awake replaces it with the BODY child's x scale divided by 2.751778, so the
	/// Start tables follow the model's size.
	/// </summary>
	private float initMeshScale=1.119f;
	/// <summary>
	/// Also replaced in Awake, with the BODY x scale divided by 4.70577; a body scaled at exactly
	/// that value gives 1.
	/// </summary>
	private float initOtherScale = 4.70577f;
	private GameObject gmeGasMesh=null;

	private GameObject gmeSolidMesh=null;
	private GameObject gmeSolidMeshFenMo=null;
	/// <summary>
	/// Filled in Awake from children whose names start with SOLID_MESH_FENMO_KELI0 through
	/// ...KELI9, and passed by ref to DrawAll each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi=new GameObject[10];

	private GameObject gmePSQiPaoTypeA=null;
	private GameObject gmePSQiPaoTypeB=null;
	/// <summary>
	/// Public and never looked up in code, so it must be assigned on the component; Start calls
	/// Stop on it straight away.
	/// </summary>
	public ParticleSystem psParticleSteam=null;
	private GameObject gmePSFennerelDianTypeA=null;
	private GameObject gmePSFennerelDianTypeB=null;

	private LabObjectChem labObj=null;
	/// <summary>
	/// Capacity text ("100", "150", "250" or "500") taken from the object's name prefix; Start
	/// parses it as a number to scale the volume tables.
	/// </summary>
	private string mlType;
	/// <summary>
	/// Horizontal inset from the desktop edges; Awake sets it per capacity.
	/// </summary>
	private float halfR=0.034f;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake(){
		gmeObjMain=this.gameObject;

		// Child lookups go by name prefix under this object, so the prefab's child names must keep
		// these prefixes.
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "BODY");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PS_SOLID_QI_PAO");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PS_LIQUID_QI_PAO");

		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PS_FENNEREL_DIAN_TYPE_A");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (base.gameObject, "PS_FENNEREL_DIAN_TYPE_B");

		gmePointText = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "POINT_TEXT");

		linkByCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "GRAV_BY_CENTER");

		// Picks the capacity from the name prefix and renames the object with the shared counter,
		// which is incremented after use. Example: with ObjNameNO at 7 and name
		// "ZhuiXingPing250(Clone)", the result is "ZhuiXingPing250_7" and the counter becomes 8.
		if (gmeObjMain.name.StartsWith ("ZhuiXingPing100")) {
			mlType = "100";
			gmeObjMain.name = "ZhuiXingPing100_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ZhuiXingPing150")) {
			mlType = "150";
			gmeObjMain.name = "ZhuiXingPing150_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ZhuiXingPing250")) {
			mlType = "250";
			gmeObjMain.name = "ZhuiXingPing250_" + Lab3D.ObjNameNO++;
		} else if (gmeObjMain.name.StartsWith ("ZhuiXingPing500")) {
			mlType = "500";
			gmeObjMain.name = "ZhuiXingPing500_" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "LIQUID_MESH");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "GAS_MESH");

		// These scales are computed before any table is built. The menu position later in Awake
		// and every HR/HV/QD entry in Start depend on them.
		initMeshScale=gmeBody.transform.localScale.x/2.751778f;
		initOtherScale=gmeBody.transform.localScale.x/4.70577f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SOLID_MESH");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "SOLID_MESH_FENMO");

		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi[i]=Lab3D.GetChildGameObjectStartsWith(gmeObjMain,"SOLID_MESH_FENMO_KELI"+i);
		}

		this.labObj=new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name=gmeObjMain.name;
		// ObjNameNO - 1 is the number just written into the name above, so the display name and
		// the object name share a suffix.
		labObj.showName="Conical Flask"+(Lab3D.ObjNameNO-1);
		labObj.parentName=string.Empty;

		// Capacity sets the prefab path, type string and radius inset. Any other value logs an
		// error and leaves halfR at 0.034.
		string xx1=mlType;
		if (xx1 == "100") {
			labObj.prefabName = "Prefabs/ZhuiXingPing100";
			labObj.type = "ChemContainer100";
			halfR = 0.03f;
		} else if (xx1 == "150") {
			labObj.prefabName = "Prefabs/ZhuiXingPing150";
			labObj.type = "ChemContainer150";
			halfR = 0.034f;
		} else if (xx1 == "250") {
			labObj.prefabName = "Prefabs/ZhuiXingPing250";
			labObj.type = "ChemContainer250";
			halfR = 0.04f;
		} else if (xx1 == "500") {
			labObj.prefabName = "Prefabs/ZhuiXingPing500";
			labObj.type = "ZhuiXingPing500";
			halfR = 0.05f;
		} else{
			UnityEngine.Debug.LogError ("Erro DataLab");
		}

		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = true;
		labObj.isKinematic = false;
		labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
		labObj.limitPXType=2;
		labObj.limitPYType=2;
		labObj.limitPZType=2;
		// Keeps the object inside the desktop box shrunk by halfR on x and z only; y uses the raw
		// bounds. For 250, halfR is 0.04, so x runs from desktopMin.x+0.04 to desktopMax.x-0.04.
		labObj.limitMinPosition=new Vector3 (Lab3D.labScene.desktopMin.x+halfR,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z+halfR);
		labObj.limitMaxPosition=new Vector3(Lab3D.labScene.desktopMax.x-halfR,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z-halfR);
		labObj.limitEXType=1;
		labObj.limitEYType=1;
		labObj.limitEZType=0;
		labObj.limitMinEulerAngles = new Vector3 (0.0f, 0.0f, 0.0f);

		// This must stay the first entry in linkByPropertys, because UpdateLinkByPropertys writes
		// index 0 and expects it to be this GRAV_BY_CENTER slot.
		Lab3D.LinkByProperty lbp1 = new Lab3D.LinkByProperty ();
		lbp1.linkType = "Gravity";
		lbp1.linkNameSW = "GRAV_BY_CENTER";
		lbp1.maxLinkCount = 1;
		lbp1.rangeMin = new Vector3 (-0.03f, -0.05f,-0.03f);
		lbp1.rangeMax = new Vector3 (+0.03f, +0.05f, +0.03f);
		labObj.linkByPropertys.Add (lbp1);

		// Seven LinkToProperty slots (A to G) are added, each starting at the origin; their
		// positions are reset to the object's world position on every update.
		Lab3D.LinkToProperty lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeA";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position = new Vector3 (0.0f, 0.0f, 0.0f);
		lbp.xRevType = 1;
		lbp.rangeMin.x = 0.0f;
		lbp.yRevType = 1;
		lbp.rangeMin.y = 0.0f;
		lbp.zRevType = 1;
		lbp.rangeMin.z = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeB";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position = new Vector3 (0.0f, 0.0f, 0.0f);
		lbp.yRevType = 1;
		lbp.ryRevType = 1;
		lbp.rangeMin.y = 0.0f;
		// Only LinkTypeB sets ry, at 0.02 for the 100 variant and 0.01 for the rest.
		if (mlType == "100") {
			lbp.ry = 0.02f;
		} else {
			lbp.ry = 0.01f;
		}
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeC";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position = new Vector3 (0.0f, 0.0f, 0.0f);
		lbp.yRevType = 1;
		lbp.rangeMin.y = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeD";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position=new Vector3(0.0f,0.0f,0.0f);
		lbp.xRevType=1;
		lbp.rangeMin.x = 0.0f;
		lbp.yRevType=1;
		lbp.rangeMin.y = 0.0f;
		lbp.zRevType = 1;
		lbp.rangeMin.z = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeE";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position=new Vector3(0.0f,0.0f,0.0f);
		lbp.xRevType=1;
		lbp.rangeMin.x = 0.0f;
		lbp.yRevType=1;
		lbp.rangeMin.y = 0.0f;
		lbp.zRevType = 1;
		lbp.rangeMin.z = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeF";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position=new Vector3(0.0f,0.0f,0.0f);
		lbp.xRevType = 1;
		lbp.rangeMin.x = 0.0f;
		lbp.yRevType=1;
		lbp.rangeMin.y = 0.0f;
		lbp.zRevType = 1;
		lbp.rangeMin.z = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		lbp = new Lab3D.LinkToProperty ();
		lbp.linkType = "LinkTypeG";
		lbp.linkNameSW = "LinkNameSW";
		lbp.position=new Vector3(0.0f,0.0f,0.0f);
		lbp.yRevType=1;
		lbp.rangeMin.y = 0.0f;
		labObj.linkToPropertys.Add (lbp);

		Lab3D.AddTCBoxA (labObj, "LinkNameSW");

		labObj.isMenuEnable = true;
		labObj.labMenu=new LabMenu ();
		// Menu offset grows with the model scale: 30 units on each axis when initMeshScale is 1.
		labObj.labMenu.menuPosition = new Vector3 (30f * initMeshScale, 30f * initMeshScale, 0.0f);
		// Eight entries, each with a starting state of 1 or 2. Update's auto control rewrites only
		// entries 0 and 1.
		labObj.labMenu.iCount = 8;
		labObj.labMenu.strMenu = new string[8];
		labObj.labMenu.iMenuState = new int[8];

		labObj.labMenu.strMenu [0] = "Operate";
		labObj.labMenu.iMenuState [0] = 1;

		labObj.labMenu.strMenu [1] = "Pour Upright";
		labObj.labMenu.iMenuState [1] = 1;

		labObj.labMenu.strMenu [2] = "Pour Downside";
		labObj.labMenu.iMenuState [2] = 2;

		labObj.labMenu.strMenu [3] = "Pour Status";
		labObj.labMenu.iMenuState [3] = 2;

		labObj.labMenu.strMenu [4] = "Pour Heating";
		labObj.labMenu.iMenuState [4] = 2;

		labObj.labMenu.strMenu [5] = "Status Upright";
		labObj.labMenu.iMenuState [5] = 2;

		labObj.labMenu.strMenu [6] = "Status Downside";
		labObj.labMenu.iMenuState [6] = 1;

		labObj.labMenu.strMenu [7] = "Stop Pour";
		labObj.labMenu.iMenuState [7] = 2;

		labObj.settingDialogName = "SettingDialog";
		Lab3D.labObjs.Add (labObj);
    }


	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start(){
		// The steam system starts stopped; Update later either keeps it stopped while sealed or
		// hands it to DrawZhengQi.
		psParticleSteam.Stop ();

		// Nine rows of height/radius pairs, each scaled by initMeshScale. The heights rise from
		// 0.002 to 0.1005 and the radius narrows after row 5. CreatInitMesh is only called once
		// the table is full.
		labObj.labRongQi.HRCount=9;
		labObj.labRongQi.degStep=3.0f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep [0, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep [0, 1] = 0.0241f * initMeshScale;
		labObj.labRongQi.HRStep [1, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep [1, 1] = 0.0272f * initMeshScale;
		labObj.labRongQi.HRStep [2, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep [2, 1] = 0.0286f * initMeshScale;
		labObj.labRongQi.HRStep [3, 0] = 0.008f * initMeshScale;
		labObj.labRongQi.HRStep [3, 1] = 0.0298f * initMeshScale;
		labObj.labRongQi.HRStep [4, 0] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep [4, 1] = 0.0305f * initMeshScale;
		labObj.labRongQi.HRStep [5, 0] = 0.012f * initMeshScale;
		labObj.labRongQi.HRStep [5, 1] = 0.0308f * initMeshScale;
		labObj.labRongQi.HRStep [6, 0] = 0.0783f * initMeshScale;
		labObj.labRongQi.HRStep [6, 1] = 0.011f * initMeshScale;
		labObj.labRongQi.HRStep [7, 0] = 0.095f * initMeshScale;
		labObj.labRongQi.HRStep [7, 1] = 0.011f * initMeshScale;
		labObj.labRongQi.HRStep [8, 0] = 0.1005f * initMeshScale;
		labObj.labRongQi.HRStep [8, 1] = 0.0125f * initMeshScale;

		labObj.labRongQi.CreatInitMesh (true,true,true);

		// Ten rows of height against volume. Volume is the listed value times mlType/500. Example:
		// for 250, row 1 gives 100*250/500 = 50 and row 9 gives 580*250/500 = 290.
		labObj.labRongQi.HVCount = 10;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep [0, 0] = 0.002f*initMeshScale;
		labObj.labRongQi.HVStep [0, 1] = 0.0f;
		labObj.labRongQi.HVStep [1, 0] = 0.0203f*initOtherScale;
		labObj.labRongQi.HVStep [1, 1] = 100.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [2, 0] = 0.0372f*initOtherScale;
		labObj.labRongQi.HVStep [2, 1] = 200.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [3, 0] = 0.0474f*initOtherScale;
		labObj.labRongQi.HVStep [3, 1] = 250.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [4, 0] = 0.0603f*initOtherScale;
		labObj.labRongQi.HVStep [4, 1] = 300.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [5, 0] = 0.0732f*initOtherScale;
		labObj.labRongQi.HVStep [5, 1] = 350.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [6, 0] = 0.0889f*initOtherScale;
		labObj.labRongQi.HVStep [6, 1] = 400.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [7, 0] = 0.1041f*initOtherScale;
		labObj.labRongQi.HVStep [7, 1] = 450.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [8, 0] = 0.1232f*initOtherScale;
		labObj.labRongQi.HVStep [8, 1] = 500.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.HVStep [9, 0] = 0.172f*initOtherScale;
		labObj.labRongQi.HVStep [9, 1] = 580.0f * float.Parse (mlType) / 500.0f;

		// Seven rows. Column 0 falls from 105 to 30, column 1 uses the same mlType/500 scaling as
		// HVStep, and column 2 is zero throughout.
		labObj.labRongQi.QDCount = 7;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep [0, 0] = 105.0f;
		labObj.labRongQi.QDStep [0, 1] = 0.0f;
		labObj.labRongQi.QDStep [0, 2] = 0.0f;

		labObj.labRongQi.QDStep [1, 0] = 92.0f;
		labObj.labRongQi.QDStep [1, 1] = 100.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [1, 2] = 0.0f;

		labObj.labRongQi.QDStep [2, 0] = 83.43069f;
		labObj.labRongQi.QDStep [2, 1] = 200.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [2, 2] = 0.0f;

		labObj.labRongQi.QDStep [3, 0] = 76.8317f;
		labObj.labRongQi.QDStep [3, 1] = 300.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [3, 2] = 0.0f;

		labObj.labRongQi.QDStep [4, 0] = 70.9f;
		labObj.labRongQi.QDStep [4, 1] = 400.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [4, 2] = 0.0f;

		labObj.labRongQi.QDStep [5, 0] = 61.00f;
		labObj.labRongQi.QDStep [5, 1] = 500.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [5, 2] = 0.0f;

		labObj.labRongQi.QDStep [6, 0] = 30.0f;
		labObj.labRongQi.QDStep [6, 1] = 580.0f * float.Parse (mlType) / 500.0f;
		labObj.labRongQi.QDStep [6, 2] = 0.0f;

		// Three rows, symmetric about zero: -105 pairs with +0.04*initOtherScale, 0 with 0, and
		// 105 with the negated offset.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
		labObj.labRongQi.QDSolidStep [0, 0] = -105;
		labObj.labRongQi.QDSolidStep [0, 1] = +0.04f*initOtherScale;
		labObj.labRongQi.QDSolidStep [1, 0] = 0;
		labObj.labRongQi.QDSolidStep [1, 1] = 0;
		labObj.labRongQi.QDSolidStep [2, 0] = 105;
		labObj.labRongQi.QDSolidStep [2, 1] = -0.04f*initOtherScale;

		labObj.labRongQi.qingDaoPoint=new Vector2(-0.0218f*initOtherScale, 0.1715f*initOtherScale);
		labObj.labRongQi.yBottomQD=0.002f*initMeshScale;
		labObj.labRongQi.maxHeightQD=0.172f*initOtherScale+0.05f;
		labObj.labRongQi.daoGuanAxisMin=new Vector3(0f, 0.002f*initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax=new Vector3(0f, 0.1719f*initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR=0.016f*initOtherScale;

		// Maximum volume is the last HVStep volume times 0.000001. For 250 that is 290 * 0.000001
		// = 0.00029. It is set before initGasDX gets the container.
		labObj.chemContainer.fMaxV=labObj.labRongQi.HVStep [labObj.labRongQi.HVCount-1, 1]*0.000001f;
		LabRongQi.initGasDX (labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition=new Vector3(0.0f, 0.005f, 0.0f);
		labObj.labRongQi.psLiquidQiPaoPosition=new Vector3(0.0f, 0.005f, 0.0f);
		labObj.labRongQi.psFennerelDianTypeAPosition=new Vector3(0.0f, 0.05f, 0.0f);

		// Each of the four systems hands its ParticleSystem plus its emission and shape modules to
		// labRongQi, then is stopped until drawing code starts it.
		labObj.labRongQi.psSolidQiPao= gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop ();
		
		labObj.labRongQi.psLiquidQiPao= gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop ();

		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop ();
		
		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB=labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop ();

		// Reapplies the pose captured in Awake. Rotation is reset to identity first so that Rotate
		// applies eulerAngles0 from a clean start.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();
		// Runs one Update straight away so position limits, sealing, menu states and drawing apply
		// before the first frame.
		this.Update ();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void LateUpdate(){
		// Runs PSXiuZheng for each of the four systems in fixed order, passing the child's local
		// position and a mode of 0, 0, 1 and 2. It runs in LateUpdate, after Update has drawn this
		// frame.
		for(int i=0;i<4;i++){
			if (0 == i) {
				LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
			} else if (1 == i) {
				LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
			} else if (2 == i) {
				LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
			} else if (3 == i) {
				LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update(){
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		// Sealing is worked out again each frame. It starts false and is set only by a seal object
		// sitting within 0.001 of GRAV_BY_CENTER.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++) {
			LabObject lo = Lab3D.FindLabObjectByGuid (labObj.linkedBys [i].linkByGuid);
			if (!(Vector3.Distance (lo.gmeObj.transform.position, linkByCenter.transform.position) < 0.001))
				continue;
			// The first centred object whose name matches a SEAL prefix ends the scan. SEAL_A
			// always seals; SEAL_B, SEAL_C and SEAL_D need more than 0, 1 and 2 attached objects
			// of their own. A centred object with another name does not stop the loop.
			if (lo.name.StartsWith ("SEAL_A")) {
				labObj.chemContainer.isMiFeng = true;
				break;
			}
			if (lo.name.StartsWith ("SEAL_B")) {
				if (lo.linkedBys.Count > 0)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if (lo.name.StartsWith ("SEAL_C")) {
				if (lo.linkedBys.Count > 1)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if (lo.name.StartsWith ("SEAL_D")) {
				if (lo.linkedBys.Count > 2)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
		}

		if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
			// State -1 is left alone. Otherwise entry 0 is 1 and drops to 0 when the container is
			// sealed, flagged isQingDao or isDaoZhi, or has anything attached.
			if (labObj.labMenu.iMenuState [0] != -1) {
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState [0] = 0;
				if (labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState [0] = 0;
			}
			if (labObj.labMenu.iMenuState [1] != -1) {
				// Entry 1 ends at 1 only while isDaoZhi or isQingDao is set; otherwise it is 0.
				labObj.labMenu.iMenuState [1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState [1] = 0;
			}
		}

		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj,ref gmePSFennerelDianTypeA,ref gmePSFennerelDianTypeB);
		// Sealed containers keep steam stopped every frame; unsealed ones pass the steam system to
		// DrawZhengQi.
		if (labObj.chemContainer.isMiFeng) {
			psParticleSteam.Stop ();
		} else {
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao (labObj, 0.0f);
		labObj.labRongQi.DealYiChu (labObj);

		// Mass is rebuilt each frame from the rigidbody mass, plus all_zhi_liang*0.001, minus
		// all_fuli, plus every attached object's mass. Example: rb 0.2, all_zhi_liang 100,
		// all_fuli 0 gives 0.3 before attachments.
		labObj.mass = 0.0f;
		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rb != null) {
			labObj.mass = rb.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy lb in labObj.linkedBys) {
			LabObject lo = Lab3D.FindLabObjectByGuid (lb.linkByGuid);
			// Attached objects that are on the IgoreRayCast layer while mouseState is 1 are left
			// out of the sum.
			if (Lab3D.mouseState == 1 && lo.gmeObj.layer == LayerMask.NameToLayer ("IgoreRayCast"))
				continue;
			labObj.mass += lo.mass;
		}

		if (gmeTextNoraml != null) {
			gmeTextNoraml.transform.position=Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// Dragging means this object is on the IgoreRayCast layer while mouseState is 1. It, or
		// isQingDao, turns gravity off and puts the body to sleep with zero velocity.
		bool isDragging = gmeObjMain.layer == LayerMask.NameToLayer ("IgoreRayCast") && Lab3D.mouseState == 1;
		if (isDragging || labObj.labRongQi.isQingDao) {
			if (rb != null) {
				rb.useGravity = false;
				rb.isKinematic = false;
				rb.Sleep ();
				rb.velocity = new Vector3 (0.0f, 0.0f, 0.0f);
			}
			if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null) {
				Destroy (gmeTextNoraml);
			}
		} else {
			if (rb != null) {
				rb.useGravity = labObj.isUseGravity;
				rb.isKinematic = labObj.isKinematic;
				rb.WakeUp ();
				// In the normal case the stored gravity and kinematic flags come back, and
				// horizontal velocity is zeroed so only vertical motion carries on.
				rb.velocity = new Vector3 (0.0f, rb.velocity.y, 0.0f);
			}
		}

		// The body casts shadows only while shadows are forced on or while the object is on the
		// drag layer.
		if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer ("IgoreRayCast")) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		} else {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

        // Link positions are refreshed before UpdateLinkTos so it sees this frame's position.
        // Position is then clamped again and the links refreshed a second time, so they end on the
        // final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos (labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys(){
		// Index 0 is the gravity slot added first in Awake; it follows the GRAV_BY_CENTER child's
		// world position.
		labObj.linkByPropertys [0].position = linkByCenter.transform.position;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys(){
		foreach (Lab3D.LinkToProperty ltp1 in labObj.linkToPropertys) {
			// Every LinkTo slot is set to the object's own world position, so each slot offset set
			// in Awake is overwritten here.
			ltp1.position = labObj.gmeObj.transform.position;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink(){
		// Does nothing while this object is being dragged, so the mouse keeps control.
		if (gmeObjMain.layer == LayerMask.NameToLayer ("IgoreRayCast") && Lab3D.mouseState == 1)
			return;
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {
			// Links other than "Super" make the body kinematic and snap it to the linking
			// property's position plus the stored relative offset. Each such link overwrites the
			// last, so the last one in the list wins.
			if (lt.linkType != "Super") {
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic=true;
				labObj.gmeObj.transform.position=lt.linkByProperty.position+lt.relativePosition;
				continue;
			}
			// A "Super" link is only used while the object is on the drag layer or has exactly one
			// link. It copies just the z of the linked object, and is skipped if that object
			// cannot be found.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer ("IgoreRayCast") && labObj.linkedTos.Count != 1)
				continue;
			if (Lab3D.FindLabObjectByGuid (lt.guid) == null)
				continue;
			GameObject gmeObjL = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;
			labObj.gmeObj.transform.position=new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,gmeObjL.transform.position.z);
		}
	}
}
