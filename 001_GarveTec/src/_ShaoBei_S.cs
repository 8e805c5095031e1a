/*
 * Builds and drives one sized lab container object. Awake reads the capacity from the GameObject
 * name, gives the object a numbered name, fills a LabObjectChem with limits, link slots and a
 * seven-entry menu, and adds it to Lab3D.labObjs. Start fills the labRongQi tables that depend on
 * that capacity and on the body's scale, caches the particle systems, restores the stored pose and
 * draws once by calling Update. Each frame, Update handles pour snapping in SCENE1, menu states,
 * the content meshes and effects, mass, rigidbody mode and link positions. LateUpdate passes the
 * four particle systems to LabRongQi.PSXiuZheng. Start reads mlType, the scales and the child
 * references that Awake sets, so it relies on Awake running first.
 */
using UnityEngine;
using DG.Tweening;

public class _ShaoBei_S : MonoBehaviour {

	private GameObject gmeObjMain;

	private GameObject gmeBody;
	private GameObject gmeScreen2DCenter;
	private GameObject gmeTextNoraml;
	private GameObject gmePointText;

	/// <summary>
	/// Both scales stay at 1 until Awake derives them from the body's X scale. Every size-dependent
	/// length in Start is multiplied by one of them.
	/// </summary>
	private float initMeshScale = 1f;
	private float initOtherScale = 1f;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Slots 0 to 9 hold the children found by the prefixes "mesh_Solid_KeLi0" to
	/// "mesh_Solid_KeLi9". The whole array is passed by ref to DrawAll each frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Public and assigned outside this class. Start calls Stop on it unguarded, so it must be set
	/// before Start runs.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	/// <summary>
	/// Holds "250", "500", "800", "1000" or "2000". Later branches compare against these strings,
	/// and Start parses the value as a number.
	/// </summary>
	private string mlType;
	/// <summary>
	/// Half-width margin used to pull the allowed X and Z position range inward from the desktop
	/// bounds. The value depends on the size.
	/// </summary>
	private float halfR;
	/// <summary>
	/// The last matching pour-target collider found near the pour point. It persists across frames
	/// until the pour condition fails.
	/// </summary>
	private GameObject boLiBangYL;
	/// <summary>
	/// True until the first animated move toward the pour target starts. Update resets it whenever
	/// the pour condition is not met.
	/// </summary>
	private bool needMove;

	void Awake ()
	{

		gmeObjMain = this.gameObject;

		// Every child lookup goes through Lab3D.GetChildGameObjectStartsWith, so each name here is
		// matched as a prefix.
		gmeBody = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "body");
		gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "Screen2DCenter");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_QiPao_TypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_QiPao_TypeB");

		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_FennerelDian_TypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith (this.gameObject, "PS_FennerelDian_TypeB");

		gmePointText = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "pointText");

		// The bare "Lab3D_ShaoBei_S" test has to come last, because every sized name also starts
		// with it and would otherwise be caught as "800".
		if (gmeObjMain.name.StartsWith ("Lab3D_ShaoBei_S_500")) 
		{
			mlType = "500";
			// The post-increment stores the current counter in the name and then advances it. For
			// example, counter 5 gives "Lab3D_ShaoBei_S_500_5" and leaves the counter at 6.
			gmeObjMain.name = "Lab3D_ShaoBei_S_500_" + (Lab3D.ObjNameNO++);
		} 
		else if (gmeObjMain.name.StartsWith ("Lab3D_ShaoBei_S_250")) 
		{
			mlType = "250";
			gmeObjMain.name = "Lab3D_ShaoBei_S_250_" + (Lab3D.ObjNameNO++);
		} 
		else if (gmeObjMain.name.StartsWith ("Lab3D_ShaoBei_S_1000")) 
		{
			mlType = "1000";
			gmeObjMain.name = "Lab3D_ShaoBei_S_1000_" + (Lab3D.ObjNameNO++);
		} 
		else if (gmeObjMain.name.StartsWith ("Lab3D_ShaoBei_S_2000")) 
		{
			mlType = "2000";
			gmeObjMain.name = "Lab3D_ShaoBei_S_2000_" + (Lab3D.ObjNameNO++);
		}
		else if (gmeObjMain.name.StartsWith ("Lab3D_ShaoBei_S")) 
		{
			mlType = "800";
			gmeObjMain.name = "Lab3D_ShaoBei_S_" + (Lab3D.ObjNameNO++);
		} 

		// Worked example: a body X scale of 0.3 gives initMeshScale = 1 and initOtherScale ≈
		// 0.585. A body X scale of 0.6 gives 2 and ≈ 1.17.
		initMeshScale = (gmeBody.transform.localScale.x) / 0.3f;
		initOtherScale = (gmeBody.transform.localScale.x) / 0.513f;

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "mesh_Liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "mesh_Gas");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "mesh_Solid");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "mesh_Solid_FenMo");
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi [i] = Lab3D.GetChildGameObjectStartsWith (gmeObjMain, "mesh_Solid_KeLi" + i);
		}

		labObj = new LabObjectChem ();

		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		// ObjNameNO has already been advanced by the renaming above, so subtracting 1 reuses the
		// number that was put in the name.
		labObj.showName = "_ShaoBei_S" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		// Gives the container a back-reference to its owning LabObjectChem.
		labObj.chemContainer.labObj = labObj;

		// These prefab names match the name prefixes tested above, and every size shares the same
		// type string.
		if (mlType == "800") 
		{
			labObj.prefabName = "Lab3D_ShaoBei_S";
			labObj.type = "_ShaoBei_S";
			halfR = 0.025f;
		}
		else if (mlType == "500") 
		{
			labObj.prefabName = "Lab3D_ShaoBei_S_500";
			labObj.type = "_ShaoBei_S";
			halfR = 0.03f;
		}
		else if (mlType == "250") 
		{
			labObj.prefabName = "Lab3D_ShaoBei_S_250";
			labObj.type = "_ShaoBei_S";
			halfR = 0.0325f;
		}
		else if (mlType == "1000") 
		{
			labObj.prefabName = "Lab3D_ShaoBei_S_1000";
			labObj.type = "_ShaoBei_S";
			halfR = 0.035f;
		}
		else if (mlType == "2000") 
		{
			labObj.prefabName = "Lab3D_ShaoBei_S_2000";
			labObj.type = "_ShaoBei_S";
			halfR = 0.0425f;
		}
		else
		{
			Debug.LogError ("_ShaoBei_S: unknown mlType");
		}

		// These pose values are snapshots taken before anything moves the object. Start later
		// restores the transform from them.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;

		// The rigidbody flags are stored so that Update can put them back after dragging or
		// pouring has overridden them. Without a rigidbody, the defaults are no gravity and a mass
		// of 1.
		Rigidbody labRigidbody = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (labRigidbody != null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = labRigidbody.useGravity;
			labObj.isKinematic = labRigidbody.isKinematic;
			labObj.mass = labRigidbody.mass;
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
		// The limit box is the desktop box shrunk by halfR on X and Z only, with Y left as is. For
		// example, desktopMin.x = -1 with halfR 0.03 gives -0.97.
		labObj.limitMinPosition = new Vector3 (Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3 (Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The allowed velocity runs from -10 to 0 on Y and is 0 on X and Z. Update likewise zeroes
		// the X and Z velocity when the object is released.
		labObj.limitMinVelocity = new Vector3 (0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3 (0f, 0f, 0f);

		// Only the 800 and 250 sizes get a link-by slot. UpdateLinkByPropertys indexes slot 0 for
		// exactly these two sizes, so both places must change together.
		if (mlType == "800")
		{
			Lab3D.LinkByProperty item_1 = new Lab3D.LinkByProperty ();
			item_1.linkNameSW = "";
			item_1.maxLinkCount = 2;
			item_1.linkType = "";
			item_1.rangeMin = new Vector3 (-0.04f, 0f, -0.04f);
			item_1.rangeMax = new Vector3 (0.04f, 0.03f, 0.04f);
			labObj.linkByPropertys.Add (item_1);
		}

		if (mlType == "250")
		{
			Lab3D.LinkByProperty item_4 = new Lab3D.LinkByProperty ();
			item_4.linkNameSW = "";
			item_4.maxLinkCount = 1;
			item_4.linkType = "";
			item_4.rangeMin = new Vector3 (-0.04f, 0f, -0.04f);
			item_4.rangeMax = new Vector3 (0.04f, 0.15f, 0.04f);
			labObj.linkByPropertys.Add (item_4);
		}

		// All link-to slots start at a zero offset. UpdateLinkToPropertys overwrites every slot's
		// position with the object's position.
		Lab3D.LinkToProperty item_2 = new Lab3D.LinkToProperty ();
		item_2.linkType = "";
		item_2.linkNameSW = "";
		item_2.position = new Vector3 (0f, 0f, 0f);
		item_2.xRevType = 1;
		item_2.yRevType = 1;
		item_2.zRevType = 1;
		item_2.rangeMin = new Vector3 (0f, 0f, 0f);
		labObj.linkToPropertys.Add (item_2);

		Lab3D.LinkToProperty item_3 = new Lab3D.LinkToProperty ();
		item_3.linkType = "";
		item_3.linkNameSW = "";
		item_3.position = new Vector3 (0f, 0f, 0f);
		item_3.yRevType = 1;
		item_3.ryRevType = 1;
		item_3.rangeMin.y = 0f;
		// This is the only size-dependent link-to setting: 0.02 for 800 and 0.01 for all other
		// sizes.
		if (mlType == "800")
		{
			item_3.ry = 0.02f;
		}
		else
		{
			item_3.ry = 0.01f;
		}
		labObj.linkToPropertys.Add (item_3);

		Lab3D.LinkToProperty item_5 = new Lab3D.LinkToProperty ();
		item_5.linkType = "";
		item_5.linkNameSW = "";
		item_5.position = new Vector3 (0f, 0f, 0f);
		item_5.yRevType = 1;
		item_5.rangeMin.y = 0f;
		labObj.linkToPropertys.Add (item_5);

		Lab3D.LinkToProperty item_7 = new Lab3D.LinkToProperty ();
		item_7.linkType = "";
		item_7.linkNameSW = "";
		item_7.position = new Vector3 (0f, 0f, 0f);
		item_7.xRevType = 1;
		item_7.yRevType = 1;
		item_7.zRevType = 1;
		item_7.rangeMin = new Vector3 (0f, 0f, 0f);
		labObj.linkToPropertys.Add (item_7);

		Lab3D.LinkToProperty item_9 = new Lab3D.LinkToProperty ();
		item_9.linkType = "";
		item_9.linkNameSW = "";
		item_9.position = new Vector3 (0f, 0f, 0f);
		item_9.xRevType = 1;
		item_9.yRevType = 1;
		item_9.zRevType = 1;
		item_9.rangeMin = new Vector3 (0f, 0f, 0f);
		labObj.linkToPropertys.Add (item_9);

		Lab3D.LinkToProperty item_10 = new Lab3D.LinkToProperty ();
		item_10.linkType = "";
		item_10.linkNameSW = "";
		item_10.position = new Vector3 (0f, 0f, 0f);
		item_10.yRevType = 1;
		item_10.rangeMin.y = 0f;
		labObj.linkToPropertys.Add (item_10);

		Lab3D.AddTCBoxA (labObj, "body");
		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu ();

		// strMenu, iCount and iMenuState must all stay at the same length of 7. Entries 0 and 1
		// start at state 1, and the rest start at 2.
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.strMenu [0] = "??????NaOH";
		labObj.labMenu.strMenu [1] = "??????HCl";
		labObj.labMenu.strMenu [2] = "??????";
		labObj.labMenu.strMenu [3] = "??????????";
		labObj.labMenu.strMenu [4] = "????";
		labObj.labMenu.strMenu [5] = "??";
		labObj.labMenu.strMenu [6] = "????";
		labObj.labMenu.iCount = 7;
		// The menu offset grows with the body. For example, initMeshScale 2 gives (60, 60, 0).
		labObj.labMenu.menuPosition = new Vector3 (30* initMeshScale, 30* initMeshScale, 0f);
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.iMenuState [0] = 1;
		labObj.labMenu.iMenuState [1] = 1;
		labObj.labMenu.iMenuState [2] = 2;
		labObj.labMenu.iMenuState [3] = 2;
		labObj.labMenu.iMenuState [4] = 2;
		labObj.labMenu.iMenuState [5] = 2;
		labObj.labMenu.iMenuState [6] = 2;

		labObj.settingDialogName = "Dialog_ShaoBei_S";

		// Link positions are brought up to date before the object is added to Lab3D.labObjs, so
		// the entry is complete when it first appears in the list.
		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		Lab3D.labObjs.Add (labObj);
	}

	// Use this for initialization
	void Start ()
	{
		psParticleSteam.Stop ();

		int xxx = 0;
		// HRStep has nine rows of two values, all scaled by initMeshScale. CreatInitMeshShaoBei
		// receives that same scale together with the table.
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[xxx, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0159f * initMeshScale;
		xxx = 1;
		labObj.labRongQi.HRStep[xxx, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0195f * initMeshScale;
		xxx = 2;
		labObj.labRongQi.HRStep[xxx, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0213f * initMeshScale;
		xxx = 3;
		labObj.labRongQi.HRStep[xxx, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0229f * initMeshScale;
		xxx = 4;
		labObj.labRongQi.HRStep[xxx, 0] = 0.008f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0236f * initMeshScale;
		xxx = 5;
		labObj.labRongQi.HRStep[xxx, 0] = 0.01f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.024f * initMeshScale;
		xxx = 6;
		labObj.labRongQi.HRStep[xxx, 0] = 0.056f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0249f * initMeshScale;
		xxx = 7;
		labObj.labRongQi.HRStep[xxx, 0] = 0.064f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.026f * initMeshScale;
		xxx = 8;
		labObj.labRongQi.HRStep[xxx, 0] = 0.0688f * initMeshScale;
		labObj.labRongQi.HRStep[xxx, 1] = 0.0267f * initMeshScale;

		labObj.labRongQi.CreatInitMeshShaoBei (true, true, true, initMeshScale);

		// The pour point is in local space and scaled by initOtherScale. Update converts it to
		// world space to find a nearby pour target.
		labObj.labRongQi.qingDaoPoint = new Vector3 (-0.06f * initOtherScale, 0.11752f * initOtherScale, 0f);

		#region qingDaoStepYYSolid
		// Three rows: a first column of -90, 0 and 90, and a second column of +0.04, 0 and -0.04,
		// each multiplied by initOtherScale.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		int qingDaoStep_i = 0;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 0] = -90f;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 1] = 0.04f * initOtherScale;
		qingDaoStep_i = 1;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 0] = 0f;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 1] = 0f;
		qingDaoStep_i = 2;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 0] = 90f;
		labObj.labRongQi.QDSolidStep[qingDaoStep_i, 1] = -0.04f * initOtherScale;
		#endregion

		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		// Only the 0.1172 part scales with the body; the added 0.05 is fixed. For example,
		// initOtherScale 2 gives 0.2844.
		labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3 (0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3 (0f, 0.123f * initOtherScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale;

		// The first HVStep row is always (0.002 × initMeshScale, 0). For the 250, 500, 800 and
		// 1000 sizes, the last row's first value is 0.1172 × initOtherScale. The last row's second
		// value is read below to compute fMaxV.
		if (mlType == "2000")
		{
			labObj.labRongQi.HVCount = 7;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			xxx = 0;
			labObj.labRongQi.HVStep[xxx, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[xxx, 1] = 0f;
			xxx = 1;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0262f;
			labObj.labRongQi.HVStep[xxx, 1] = 100f;
			xxx = 2;
			labObj.labRongQi.HVStep[xxx, 0] = 0.04419f;
			labObj.labRongQi.HVStep[xxx, 1] = 200f;
			xxx = 3;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0622f;
			labObj.labRongQi.HVStep[xxx, 1] = 300f;
			xxx = 4;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0802f;
			labObj.labRongQi.HVStep[xxx, 1] = 400f;
			xxx = 5;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0982f;
			labObj.labRongQi.HVStep[xxx, 1] = 500f;
			xxx = 6;
			labObj.labRongQi.HVStep[xxx, 0] = 0.1172f;
			labObj.labRongQi.HVStep[xxx, 1] = 650f;
		}
		else if (mlType == "1000")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			xxx = 0;
			labObj.labRongQi.HVStep[xxx, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[xxx, 1] = 0f;
			xxx = 1;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0216f;
			labObj.labRongQi.HVStep[xxx, 1] = 50f;
			xxx = 2;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0789f;
			labObj.labRongQi.HVStep[xxx, 1] = 250f;
			xxx = 3;
			labObj.labRongQi.HVStep[xxx, 0] = 0.1172f * (gmeBody.transform.localScale.x) / 0.513f;
			labObj.labRongQi.HVStep[xxx, 1] = 310f;
		}
		else if (mlType == "250")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			xxx = 0;
			labObj.labRongQi.HVStep[xxx, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[xxx, 1] = 0f;
			xxx = 1;
			labObj.labRongQi.HVStep[xxx, 0] = 0.01937f;
			labObj.labRongQi.HVStep[xxx, 1] = 40f;
			xxx = 2;
			labObj.labRongQi.HVStep[xxx, 0] = 0.0724f;
			labObj.labRongQi.HVStep[xxx, 1] = 200f;
			xxx = 3;
			labObj.labRongQi.HVStep[xxx, 0] = 0.1172f * (gmeBody.transform.localScale.x) / 0.513f;
			labObj.labRongQi.HVStep[xxx, 1] = 250f;
		}
		else if (mlType == "500")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			xxx = 0;
			labObj.labRongQi.HVStep[xxx, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[xxx, 1] = 0f;
			xxx = 1;
			labObj.labRongQi.HVStep[xxx, 0] = 0.01882f;
			labObj.labRongQi.HVStep[xxx, 1] = 30f;
			xxx = 2;
			labObj.labRongQi.HVStep[xxx, 0] = 0.06692f;
			labObj.labRongQi.HVStep[xxx, 1] = 150f;
			xxx = 3;
			labObj.labRongQi.HVStep[xxx, 0] = 0.1172f * (gmeBody.transform.localScale.x) / 0.513f;
			labObj.labRongQi.HVStep[xxx, 1] = 185f;
		}
		else if (mlType == "800")
		{
			labObj.labRongQi.HVCount = 4;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
			xxx = 0;
			labObj.labRongQi.HVStep[xxx, 0] = 0.002f * initMeshScale;
			labObj.labRongQi.HVStep[xxx, 1] = 0f;
			xxx = 1;
			labObj.labRongQi.HVStep[xxx, 0] = 0.01475f;
			labObj.labRongQi.HVStep[xxx, 1] = 20f;
			xxx = 2;
			labObj.labRongQi.HVStep[xxx, 0] = 0.05693f;
			labObj.labRongQi.HVStep[xxx, 1] = 100f;
			xxx = 3;
			labObj.labRongQi.HVStep[xxx, 0] = 0.1172f * (gmeBody.transform.localScale.x) / 0.513f;
			labObj.labRongQi.HVStep[xxx, 1] = 125f;
		}
		else
		{
			Debug.LogError ("_ShaoBei_S: unknown mlType");
		}

		#region qingDaoStep
		// Eight rows of three values. The first column falls from 90 to 15, and the third column
		// is always 0.
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		qingDaoStep_i = 0;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 90f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 0f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 1;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 70f;
		// The second column is a base figure times capacity divided by 500. For example, mlType
		// "250" gives 20 × 250 / 500 = 10, and "2000" on row 7 gives 650 × 2000 / 500 = 2600.
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 20 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 2;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 60f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 100 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 3;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 50f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 250 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 4;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 40f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 350 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 5;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 30f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 400 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 6;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 20f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 500 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		qingDaoStep_i = 7;
		labObj.labRongQi.QDStep[qingDaoStep_i, 0] = 15f;
		labObj.labRongQi.QDStep[qingDaoStep_i, 1] = 650 * float.Parse(mlType) / 500;
		labObj.labRongQi.QDStep[qingDaoStep_i, 2] = 0f;
		#endregion

		// The capacity comes from the last HVStep entry times 0.000001. For example, the 500 size
		// gives 185 × 1e-6 = 0.000185, and the 2000 size gives 0.00065.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

		// initGasDX is called only after fMaxV has been assigned, so it sees this container's
		// capacity.
		LabRongQi.initGasDX (labObj.chemContainer);

		#region psParticle
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3 (0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3 (0f, 0.05f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3 (0f, 0.05f, 0f);

		// The particle handles are cached and stopped so that no bubbles or precipitate show until
		// DrawQiPao and DrawFennerelDian turn them on.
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
		#endregion

		// Resetting to the identity rotation before calling Rotate makes the stored Euler angles
		// absolute rather than added to the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate (labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// The rigidbody flags saved in Awake are reapplied before FixPosition and FixVelocity act
		// on the restored pose.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		// Calling Update directly draws the contents and sets the links once before the first
		// frame renders.
		Update ();
	}

	void LateUpdate ()
	{
		// This runs after Update has drawn the bubbles and particles for the frame. The last
		// argument is 0 for both bubble systems, 1 for type A and 2 for type B.
		LabRongQi.PSXiuZheng (labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng (labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	// Update is called once per frame
	void Update () 
	{
		if (Lab3D.currentSceneName == Lab3D.SCENE1)
		{
			// While a DOTween tween is moving this transform, the object is put on the
			// "Only-Collider" layer. If ShowLine.UseObj is this object, ShowLine.IsResUse is also
			// flagged.
			if (DOTween.IsTweening (transform))
			{
				this.gameObject.layer = LayerMask.NameToLayer ("Only-Collider");
				if (ShowLine.UseObj == this.gameObject)
				{
					ShowLine.IsResUse = true;
				}
			}

			// Pour snapping applies only while pouring with liquid inside, on the "Hand" layer,
			// and with mouseState 0. Any other case clears the target and re-arms needMove in the
			// else branch.
			if (labObj.labRongQi.isQingDao && (labObj.chemContainer.all_yeti_tiji > 0) && (this.gameObject.layer == LayerMask.NameToLayer ("Hand")) && (Lab3D.mouseState == 0))
			{
				Vector3 transPoint = labObj.gmeObj.transform.TransformPoint (labObj.labRongQi.qingDaoPoint);
				// The pour point is checked against colliders within 0.01 of it. If several match
				// by name, the last one in the array becomes the target.
				Collider[] objColliders = Physics.OverlapSphere (transPoint, 0.01f);
				for (int i = 0; i < objColliders.Length; i++)
				{
					if ((objColliders[i]).gameObject.name == "_ShaoBei_S_BotCollider")
					{
						boLiBangYL = (objColliders[i]).gameObject;
					}
				}
				if (boLiBangYL != null)
				{
					if (DOTween.IsTweening (transform) || !needMove)
					{
						// This moves the object so that the transformed pour point lands on the
						// target plus the offset. Example: target (0, 0.8, 0), pour point (0.1,
						// 0.9, 0) and position (0.2, 0.85, 0) give a new position of (0.096, 0.85,
						// 0), which shifts the pour point to (-0.004, 0.9, 0).
						this.gameObject.transform.position = boLiBangYL.transform.position + new Vector3 (-0.004f, 0.1f, 0f) - transPoint + this.transform.position;
					}
					else
					{
						// The first frame with a target animates the move over 0.5 s. Clearing
						// needMove then makes later frames place the object directly, so it
						// follows the target.
						this.gameObject.transform.DOMove(boLiBangYL.transform.position + new Vector3 (-0.0030f, 0.1f, 0) - transPoint + this.gameObject.transform.position, 0.5f);
						needMove = false;
					}
				}
			}
			else
			{
				boLiBangYL = null;
				needMove = true;
			}
		}

		labObj.chemContainer.isMiFeng = false;

		// When auto control is on, entries 0 and 1 are recomputed every frame, and an entry set to
		// -1 is left alone. Entry 0 is enabled unless the object is pouring, isDaoZhi is set or
		// another object is linked to it. Entry 1 is enabled only while isDaoZhi or pouring is
		// set.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState [0] != -1)
			{
				labObj.labMenu.iMenuState [0] = 1;
				if (labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState [0] = 0;
				}
				if (labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState [0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState [1] != -1)
			{
				labObj.labMenu.iMenuState [1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState [1] = 0;
				}
			}
		}

		// Drawing runs in a fixed order each frame: contents, bubbles and particles, steam, then
		// DealQingDao and DealYiChu.
		labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi (psParticleSteam);
		}
		labObj.labRongQi.DealQingDao (labObj, 0f);
		labObj.labRongQi.DealYiChu (labObj);

		// Mass is rebuilt from zero every frame so that the additions never accumulate. Example:
		// rigidbody mass 0.2, all_zhi_liang 100 and all_fuli 0.01 give 0.2 + 0.1 - 0.01 = 0.29,
		// before any linked objects are added.
		labObj.mass = 0f;
		Rigidbody labRigidbody = labObj.gmeObj.GetComponent<Rigidbody> ();
		if (labRigidbody != null)
		{
			labObj.mass = labRigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

		foreach (Lab3D.LinkedBy item in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid (item.linkByGuid);
			// A linked object is left out while it is being held (mouseState 1 on the "Hand"
			// layer) or when its guid finds no object.
			if ((Lab3D.mouseState == 1) && (labObject != null) && (labObject.gmeObj.layer == LayerMask.NameToLayer ("Hand")))
			{
				continue;
			}
			if (labObject == null)
			{
				continue;
			}
			labObj.mass += labObject.mass;
		}

		if (gmeTextNoraml != null)
		{
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint (gmePointText.transform.position);
		}

		// While the object is held or pouring, physics is paused with gravity off, the body asleep
		// and zero velocity. Otherwise, the Awake gravity and kinematic flags return and only the
		// Y velocity is kept.
		if (((gmeObjMain.layer == LayerMask.NameToLayer ("Hand")) && (Lab3D.mouseState == 1)) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody> ().Sleep ();
				labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, 0f, 0f);
			}
			if (!Lab3D.isMouseCtrlButton && (gmeTextNoraml != null))
			{
				Destroy (gmeTextNoraml);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody> ().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody> ().WakeUp ();
			labObj.gmeObj.GetComponent<Rigidbody> ().velocity = new Vector3 (0f, labObj.gmeObj.GetComponent<Rigidbody> ().velocity.y, 0f);
		}

		// Shadows are on when Lab3D.isAlwaysShowShadow is set or while the object is on the "Hand"
		// layer, and off otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer == LayerMask.NameToLayer ("Hand"))
		{
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer> ().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// While pouring or while isZhenDang is set, every link-by slot and every link-to slot
		// except "fixed" ones are disabled. All of them are re-enabled otherwise.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "fixed")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
		}

		// Link positions are refreshed before UpdateLinkTos runs. They are refreshed again after
		// UpdateTransFormForLink and the Fix calls, because those can move the object within the
		// same frame.
		this.UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		Lab3D.UpdateLinkTos (labObj);

		this.UpdateTransFormForLink ();

		Lab3D.FixPosition (labObj);
		Lab3D.FixVelocity (labObj);

		this.UpdateLinkByPropertys ();
		UpdateLinkToPropertys ();

		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}

	/// <summary>
	/// This only touches slot 0, which Awake creates for the 800 and 250 sizes alone. Other sizes
	/// leave link-by positions unchanged.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		if (mlType == "800")
		{
			labObj.linkByPropertys [0].position = this.transform.position;
		}
		if (mlType == "250")
		{
			labObj.linkByPropertys [0].position = this.transform.position;
		}
	}

	/// <summary>
	/// Every link-to slot shares the object's world position, so the zero offsets given in Awake
	/// are replaced each time this runs.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Nothing is repositioned while the object is being held. A non-"fixed" link makes the body
	/// kinematic and places it at the partner's link-by position plus the relative offset; if there
	/// are several, the last one wins. A "fixed" link copies only the partner's Z, and only on the
	/// "Hand" layer or when it is the sole link.
	/// </summary>
	public void UpdateTransFormForLink ()
	{
		if ((gmeObjMain.layer == LayerMask.NameToLayer ("Hand")) && (Lab3D.mouseState == 1))
		{ 
			return;
		}
		GameObject itemLinkGmeObj;
		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if (lt.linkType != "fixed")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody> () != null)
					labObj.gmeObj.GetComponent<Rigidbody> ().isKinematic = true;
				labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				continue;
			}
			if ((labObj.gmeObj.layer != LayerMask.NameToLayer ("Hand")) && (labObj.linkedTos.Count != 1))
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid (lt.guid) == null)
			{
				continue;
			}
			itemLinkGmeObj = Lab3D.FindLabObjectByGuid (lt.guid).gmeObj;

			labObj.gmeObj.transform.position = new Vector3 (labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, itemLinkGmeObj.transform.position.z);
		}
		// The menu anchor is refreshed here as well, because this method can move the object after
		// Update last set it.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
