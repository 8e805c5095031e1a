/*
 * Sets up one beaker-style lab object and drives it every frame. Awake uses the object's name
 * prefix to pick a capacity tier, renames the object with the shared Lab3D counter, and builds a
 * LabObjectChem record with movement limits, link points and a menu before adding it to
 * Lab3D.labObjs. Start fills the labRongQi tables (radius profile, height-to-volume and
 * tilt-to-flow), wires the particle systems and reapplies the stored transform. It relies on
 * mlType, initMeshScale and labObj, which Awake sets. Update refreshes menu states, hands drawing
 * and container logic to labRongQi, recomputes mass and switches physics off while the object is
 * dragged. LateUpdate corrects the particle system positions.
 */
using UnityEngine;

public partial class chm_chu_051_ShaoBeiFengCeng : MonoBehaviour {
	GameObject gmeObjMain;
	GameObject gmeBody;
	GameObject gmeScreen2DCenter;
	GameObject gmeTextNoraml;
	GameObject gmePointText;
	/// <summary>
	/// Ratio of the Body child's x scale to 0.3. Mesh-profile sizes are multiplied by it so they
	/// follow the body's scale. For example, a body x scale of 0.6 gives 2.
	/// </summary>
	float initMeshScale;
	/// <summary>
	/// Same idea with a 0.513 base, used for the pour point, guide axis and top height. A body x
	/// scale of 0.513 gives 1.
	/// </summary>
	float initOtherScale;
	
	GameObject gmeQingDaoPoint;
	GameObject gmeLiquidMesh;
	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots, filled in Awake from children whose names start with SolidMeshKeLi0 through
	/// SolidMeshKeLi9, and passed by ref to DrawAll.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi;
	
	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Assigned outside this class. Start stops it, and Update lets DrawZhengQi drive it only while
	/// chemContainer.isMiFeng is false.
	/// </summary>
	public ParticleSystem psParticleSteam;
	GameObject gmePSFennerelDianTypeA;
	GameObject gmePSFennerelDianTypeB;
	//-----------------------------------
	LabObjectChem labObj;
	/// <summary>
	/// Capacity key taken from the name prefix. It selects the prefab, type constant, halfR, pour
	/// ry and height-to-volume table, and it scales the flow table through float.Parse.
	/// </summary>
	string mlType = "200";
	/// <summary>
	/// Margin taken off the desktop bounds in X and Z so the object's limits sit that far inside
	/// the desk edges.
	/// </summary>
	float halfR;
	//=================================LifeCycle
	void Awake () {
		gmeObjMain	= this.gameObject;
		gmeBody 	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
		gmeScreen2DCenter	= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Screen2DCenter");
		
		gmePSQiPaoTypeA		= Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA");
		gmePSQiPaoTypeB		= Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB");
		gmePSFennerelDianTypeA	= Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeA");
		gmePSFennerelDianTypeB	= Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeB");
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "point");
		//--
		if(gmeObjMain.name.StartsWith("ShaoBeiTypeA"))
		{
			mlType = "200";
			// The post-increment gives each beaker a unique name. The showName line reads
			// ObjNameNO-1 so the show name carries the same number. If no prefix matches, the
			// name is kept, the counter does not advance, and mlType stays "200".
			gmeObjMain.name = "ShaoBeiTypeA"+(Lab3D.ObjNameNO++);
		}
		else if(gmeObjMain.name.StartsWith("ShaoBeiTypeB"))
		{
			mlType = "500";
			gmeObjMain.name = "ShaoBeiTypeB"+(Lab3D.ObjNameNO++);
		}
		else if(gmeObjMain.name.StartsWith("ShaoBeiTypeC"))
		{
			mlType = "800";
			gmeObjMain.name = "ShaoBeiTypeC"+(Lab3D.ObjNameNO++);
		}
		else if(gmeObjMain.name.StartsWith("ShaoBeiTypeD"))
		{
			mlType = "1000";
			gmeObjMain.name = "ShaoBeiTypeD"+(Lab3D.ObjNameNO++);
		}
		else if(gmeObjMain.name.StartsWith("ShaoBeiTypeE"))
		{
			mlType = "2000";
			gmeObjMain.name = "ShaoBeiTypeE"+(Lab3D.ObjNameNO++);
		}
		//--
		initMeshScale = gmeBody.transform.localScale.x/0.3f;
		initOtherScale = gmeBody.transform.localScale.x/0.513f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for(int i=0;i<10;i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi"+i);
		}
		
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "Test"+(Lab3D.ObjNameNO-1);
		labObj.parentName = string.Empty;
		// Back-reference so the container record can reach the object that owns it.
		labObj.chemContainer.labObj = labObj;
		//--
		switch(mlType)
		{
			case "200":
				labObj.prefabName = "BraneLix/Prefab/Chem/Lab_Chu_Chem_ShaoBei_TypeA";
				labObj.type = CLab3d.c_CHEMOBJ_TYPE_ShaoBeiTypeA;
				// halfR grows with capacity, from 0.025 for "200" up to 0.0425 for "2000".
				halfR = 0.025f;
				break;
			case "500":
				labObj.prefabName = "BraneLix/Prefab/Chem/Lab_Chu_Chem_ShaoBei_TypeB";
				labObj.type = CLab3d.c_CHEMOBJ_TYPE_ShaoBeiTypeB;
				halfR = 0.03f;
				break;
			case "800":
				labObj.prefabName = "BraneLix/Prefab/Chem/Lab_Chu_Chem_ShaoBei_TypeC";
				labObj.type = CLab3d.c_CHEMOBJ_TYPE_ShaoBeiTypeC;
				halfR = 0.0325f;
				break;
			case "1000":
				labObj.prefabName = "BraneLix/Prefab/Chem/Lab_Chu_Chem_ShaoBei_TypeD";
				labObj.type = CLab3d.c_CHEMOBJ_TYPE_ShaoBeiTypeD;
				halfR = 0.035f;
				break;
			case "2000":
				labObj.prefabName = "BraneLix/Prefab/Chem/Lab_Chu_Chem_ShaoBei_TypeE";
				labObj.type = CLab3d.c_CHEMOBJ_TYPE_ShaoBeiTypeE;
				halfR = 0.0425f;
				break;
			default:
				Debug.LogError("ShaoBei Mo Zhi Not Match!");
				break;
		}
		//--
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		// Rigidbody flags are copied into labObj so Update can restore them after a drag has
		// switched gravity and kinematic off.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rigidbody!=null)
		{
			labObj.isRigidbody = true;
			labObj.isUseGravity = rigidbody.useGravity;
			labObj.isKinematic = rigidbody.isKinematic;
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.isRigidbody = false;
			labObj.isUseGravity = false;
			labObj.isKinematic = false;
			// With no Rigidbody the stored mass is 1, but Update then starts its mass sum from 0
			// instead.
			labObj.mass = 1f;
		}
		//--
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Desktop bounds are shrunk by halfR in X and Z only. For example, desktopMin.x = -1 with
		// the "200" tier gives a limit of -0.975, while Y keeps the desktop values.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x+halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z+halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x-halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z-halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0,0,0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// Y velocity bounds are -10 to 0, and X and Z use type 1 with zero bounds.
		labObj.limitMinVelocity = new Vector3(0, -10f, 0);
		labObj.limitMaxVelocity = new Vector3(0, 0, 0);
		//--
		Lab3D.LinkToProperty ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_POINT;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.xRevType		= 1;
		ltp.rangeMin.x		= 0;
		ltp.yRevType		= 1;
		ltp.rangeMin.y		= 0;
		ltp.zRevType		= 1;
		ltp.rangeMin.z		= 0;
		labObj.linkToPropertys.Add(ltp);
		//--
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_POUR;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.yRevType		= 1;
		ltp.ryRevType		= 1;
		ltp.rangeMin.y		= 0;
		// The pour property's ry is 0.02 for the "200" tier and 0.01 for every other tier.
		if(mlType=="200")
		{
			ltp.ry			= 0.02f;
		}
		else
		{
			ltp.ry			= 0.01f;
		}
		labObj.linkToPropertys.Add(ltp);
		//--
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_TOP;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.yRevType		= 1;
		ltp.rangeMin.y		= 0;
		labObj.linkToPropertys.Add(ltp);
		//--
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_BOTTOM;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.xRevType		= 1;
		ltp.rangeMin.x		= 0;
		ltp.yRevType		= 1;
		ltp.rangeMin.y		= 0;
		ltp.zRevType		= 1;
		ltp.rangeMin.z		= 0;
		labObj.linkToPropertys.Add(ltp);
		//--
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_STAND;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.xRevType		= 1;
		ltp.rangeMin.x		= 0;
		ltp.yRevType		= 1;
		ltp.rangeMin.y		= 0;
		ltp.zRevType		= 1;
		ltp.rangeMin.z		= 0;
		labObj.linkToPropertys.Add(ltp);
		//--
		ltp = new Lab3D.LinkToProperty();
		ltp.linkType		= CLab3d.c_LINKPropertyType_COVER;
		ltp.linkNameSW		= "Body";
		ltp.position		= new Vector3(0, 0, 0);
		ltp.yRevType		= 1;
		ltp.rangeMin.y		= 0;
		labObj.linkToPropertys.Add(ltp);
		//--
		Lab3D.AddTCBoxA(labObj, "Body");
		//--
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu offset scales with initMeshScale: a scale of 1 gives (30, 30, 0), and a scale
		// of 2 gives (60, 60, 0).
		labObj.labMenu.menuPosition = new Vector3(30*initMeshScale,30*initMeshScale,0);
		// iCount has to match the seven-entry state and string arrays. Update rewrites entries 0
		// and 1 unless they hold -1.
		labObj.labMenu.iCount = 7;
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.strMenu[0] = "Menu";
		labObj.labMenu.strMenu[1] = "修正时间";
		labObj.labMenu.strMenu[2] = "点击加热";
		labObj.labMenu.strMenu[3] = "信息🔍";
		labObj.labMenu.strMenu[4] = "清空烧杯";
		labObj.labMenu.strMenu[5] = "容量↪⤵️";
		labObj.labMenu.strMenu[6] = "设置";
		//--
		labObj.settingDialogName = "Lab_Chu_Chem_ShaoBei_Setting_Pop_200g";
		//--
		Lab3D.labObjs.Add(labObj);
	}
	//----------------------
	void Start () 
	{
		psParticleSteam.Stop();
		//--
		labObj.labRongQi.HRCount = 9;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];
		float[] hrHeights	= {0.002f, 0.003f, 0.004f, 0.006f, 0.008f, 0.01f, 0.056f, 0.064f, 0.0688f};
		float[] hrRadius	= {0.0159f, 0.0195f, 0.0213f, 0.0229f, 0.0236f, 0.024f, 0.0249f, 0.026f, 0.0267f};
		for(int i=0;i<hrHeights.Length;i++)
		{
			labObj.labRongQi.HRStep[i,0] = hrHeights[i]*initMeshScale;
			labObj.labRongQi.HRStep[i,1] = hrRadius[i]*initMeshScale;
		}
		labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);
		// Pour point offset in the object's space, scaled by initOtherScale.
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f*initOtherScale, 0.11752f*initOtherScale, 0);
		//--
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
		labObj.labRongQi.QDSolidStep[0,0] = -90f;
		labObj.labRongQi.QDSolidStep[0,1] = 0.04f*initOtherScale;
		labObj.labRongQi.QDSolidStep[1,0] = 0f;
		labObj.labRongQi.QDSolidStep[1,1] = 0f;
		labObj.labRongQi.QDSolidStep[2,0] = 90f;
		labObj.labRongQi.QDSolidStep[2,1] = -0.04f*initOtherScale;
		labObj.labRongQi.yBottomQD = 0.002f*initMeshScale;
		// The 0.05 added here is not scaled, unlike the 0.1172 term.
		labObj.labRongQi.maxHeightQD = 0.1172f*initOtherScale+0.05f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f*initMeshScale, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f*initOtherScale, 0);
		labObj.labRongQi.daoGuanAxisR = 0.04f*initOtherScale;
		//--
		float bottomHeight = 0.002f*initMeshScale;
		// This equals 0.1172 * initOtherScale, the same top height used for maxHeightQD.
		float topHeight = 0.1172f*gmeBody.transform.localScale.x/0.513f;
		float[] hvHeights = null;
		float[] hvVolumes = null;
		switch(mlType)
		{
			case "200":
				// Height-to-volume pairs in ascending order, where the last pair gives the full
				// volume. For the "200" tier, a height of 0.05693 maps to 100 and the top maps to
				// 125. The middle heights are not scaled.
				hvHeights = new float[]{bottomHeight, 0.01475f, 0.05693f, topHeight};
				hvVolumes = new float[]{0f, 20f, 100f, 125f};
				break;
			case "500":
				hvHeights = new float[]{bottomHeight, 0.01882f, 0.06692f, topHeight};
				hvVolumes = new float[]{0f, 30f, 150f, 185f};
				break;
			case "800":
				hvHeights = new float[]{bottomHeight, 0.01937f, 0.0724f, topHeight};
				hvVolumes = new float[]{0f, 40f, 200f, 250f};
				break;
			case "1000":
				hvHeights = new float[]{bottomHeight, 0.0216f, 0.0789f, topHeight};
				hvVolumes = new float[]{0f, 50f, 250f, 310f};
				break;
			case "2000":
				hvHeights = new float[]{bottomHeight, 0.0262f, 0.04419f, 0.0622f, 0.0802f, 0.0982f, 0.1172f};
				hvVolumes = new float[]{0f, 100f, 200f, 300f, 400f, 500f, 650f};
				break;
			default:
				Debug.LogError("Obj Type Not Match!!");
				break;
		}
		// HVStep is filled only when mlType matched one of the cases above.
		if(hvHeights!=null)
		{
			labObj.labRongQi.HVCount = hvHeights.Length;
			labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
			for(int i=0;i<hvHeights.Length;i++)
			{
				labObj.labRongQi.HVStep[i,0] = hvHeights[i];
				labObj.labRongQi.HVStep[i,1] = hvVolumes[i];
			}
		}
		//--
		labObj.labRongQi.QDCount = 8;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];
		float[] qdAngles	= {90f, 70f, 60f, 50f, 40f, 30f, 20f, 15f};
		float[] qdFlows		= {0f, 20f, 100f, 250f, 350f, 400f, 500f, 650f};
		for(int i=0;i<qdAngles.Length;i++)
		{
			labObj.labRongQi.QDStep[i,0] = qdAngles[i];
			// Flows scale with capacity over 500. For example, a flow of 650 becomes 260 for "200"
			// and 2600 for "2000".
			labObj.labRongQi.QDStep[i,1] = qdFlows[i]*float.Parse(mlType)/500f;
			labObj.labRongQi.QDStep[i,2] = 0f;
		}
		// The container's maximum volume is the last HVStep volume times 1e-6, so 125 becomes
		// 0.000125. It is set before initGasDX is called.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount-1,1]*0.000001f;
		LabRongQi.initGasDX(labObj.chemContainer);
		
		labObj.labRongQi.psSolidQiPaoPosition		= new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition	= new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition	= new Vector3(0, 0.05f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition	= new Vector3(0, 0.05f, 0);
		// For each particle system, the emission and shape modules are cached on labRongQi and
		// then the system is stopped so nothing emits at start.
		labObj.labRongQi.psSolidQiPao		= gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao		= labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao	= labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao	= gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao	= labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao	= labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
		labObj.labRongQi.shapeFennerelDianTypeA	= labObj.labRongQi.psFennerelDianTypeA.shape;
		labObj.labRongQi.psFennerelDianTypeA.Stop();
		labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
		labObj.labRongQi.shapeFennerelDianTypeB	= labObj.labRongQi.psFennerelDianTypeB.shape;
		labObj.labRongQi.psFennerelDianTypeB.Stop();
		//--
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamping, the link refresh and one direct Update call make the first frame start from a
		// settled, drawn state.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}
	//==========================
	void Update()
	{
		// isMiFeng is reset to false at the start of every frame.
		labObj.chemContainer.isMiFeng = false;
		if(labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// A value of -1 leaves the entry alone. Otherwise entry 0 is 1 unless isQingDao,
			// isDaoZhi or any linkedBys set it to 0. Entry 1 is 1 only while isDaoZhi or isQingDao
			// is true.
			if(labObj.labMenu.iMenuState[0]!=-1)//Enable Menu
			{
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.linkedBys.Count>0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if(labObj.labMenu.iMenuState[1]!=-1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}
		
		// Drawing, pouring and the DealYiChu step are all handled by labRongQi. The mesh and
		// particle objects are passed by ref.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if(!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		//--
		labObj.mass = 0;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rigidbody!=null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += labObj.chemContainer.all_zhi_liang*0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObjLink = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			// A linked object's mass is left out while the mouse state is 1 and that object sits
			// on the Ignore Raycast layer.
			if(Lab3D.mouseState!=1 || labObjLink.gmeObj.layer!=LayerMask.NameToLayer("Ignore Raycast"))
			{
				labObj.mass+=labObjLink.mass;
			}
		}
		if(gmeTextNoraml!=null)
			gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
		
		// While the object is dragged (Ignore Raycast layer with mouse state 1) or isQingDao is
		// true, physics is frozen: gravity off, non-kinematic, asleep, zero velocity.
		if((gmeObjMain.layer==LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState==1) || labObj.labRongQi.isQingDao)
		{
			if(labObj.gmeObj.GetComponent<Rigidbody>()!=null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
			// During that frozen state the text object is destroyed unless Lab3D.isMouseCtrlButton
			// is true.
			if(!Lab3D.isMouseCtrlButton && gmeTextNoraml!=null)
			{
				Destroy(gmeTextNoraml);
			}
		}
		else if(labObj.gmeObj.GetComponent<Rigidbody>()!=null)
		{
			// Otherwise the flags saved in Awake are restored, and only vertical velocity is kept.
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}
		
		// Shadows are on when Lab3D.isAlwaysShowShadow is set or while the object is on the Ignore
		// Raycast layer, and off in all other cases.
		if(Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if(gmeObjMain.layer==LayerMask.NameToLayer("Ignore Raycast"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		
		// Link data is refreshed, links are resolved, the object moves with its link and is then
		// clamped. Link data is refreshed again so its positions match the clamped transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Passes the Screen2DCenter child's position to the menu.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
	
	//==========================
	void LateUpdate()
	{
		// The last argument is 0 for both bubble systems, and 1 or 2 for the two FennerelDian
		// systems.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}
	//==========================
	// The beaker offers no link-by points of its own, so there is nothing to refresh here.
	public void UpdateLinkByPropertys() { }
	/// <summary>
	/// Every link-to property takes the object's world position, replacing the zero position set in
	/// Awake.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}
	/// <summary>
	/// Does nothing while the object is dragged (Ignore Raycast layer with mouse state 1).
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if(gmeObjMain.layer==LayerMask.NameToLayer("Ignore Raycast") && Lab3D.mouseState==1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For any link type other than RELATIVEP, the object turns kinematic and snaps to the
			// link-by position plus the stored relative offset.
			if(linkedTo.linkType!=CLab3d.c_LINKPropertyType_RELATIVEP)
			{
				if(labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
				continue;
			}
			// A RELATIVEP link copies only Z from the linked object, and only while on the Ignore
			// Raycast layer or when it is the sole link. A linked object that cannot be found is
			// skipped.
			if(labObj.gmeObj.layer==LayerMask.NameToLayer("Ignore Raycast") || labObj.linkedTos.Count==1)
			{
				if(Lab3D.FindLabObjectByGuid(linkedTo.guid)==null)
					continue;
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
		}
		// The menu center is refreshed after any move made by a link.
		labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
	}
}
