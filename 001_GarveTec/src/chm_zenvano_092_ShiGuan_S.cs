/*
 * Drives one lab vessel that can be any of six sizes. Awake reads the size from the object's name
 * prefix, builds a LabObjectChem with movement limits, link points and a menu, and registers it in
 * Lab3D.labObjs. Start runs after every Awake has registered, so it can find the companion layer
 * object; it then fills the labRongQi shape, volume and pouring tables. Each frame, Update mirrors
 * liquid into the layer object, works out sealing and menu states, forces the tilt held in
 * intDates[0], draws the contents, runs the shake motion and resynchronises the link points.
 * LateUpdate sets the layer colours and corrects the particle positions.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;


public partial class chm_zenvano_092_ShiGuan_S : MonoBehaviour { 
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, so the swing leaves the vessel
    /// where it began.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
	GameObject			gmeBody;				
	GameObject			linkToCenter;			
	GameObject			linkByCenterShiGuanKou;	
	/// <summary>
	/// Temporary pivot object instantiated for a shake. The vessel is parented to it while it
	/// rotates, and it is destroyed when the shake time runs out.
	/// </summary>
	GameObject			gmeShake;
	GameObject			gmeLiquidMesh;
	/// <summary>
	/// Ratio of the body's local x scale to 0.024, set in Awake; every horizontal size in the
	/// container tables is multiplied by it. A body x scale of 0.048, for example, gives 2.
	/// </summary>
	float				initMeshScaleX         = 0;
	/// <summary>
	/// Ratio of the body's local y scale to 0.02146; every height in the container tables is
	/// multiplied by it.
	/// </summary>
	float				initMeshScaleY         = 0;
	/// <summary>
	/// Capacity relative to the largest size, fml / 98.125. That gives 1 for ShiGuan_F and 0.064
	/// for ShiGuan_A (6.28 / 98.125).
	/// </summary>
	float				initmlScale            = 0;
	GameObject			gmeGasMesh;
	GameObject			gmeSolidMesh;
	GameObject			gmeSolidMeshFenMo;
	GameObject[]		gmeSolidMeshKeLi;
	GameObject			gmePSQiPaoTypeA;
	GameObject			gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;
	GameObject			gmePSFennerelDianTypeA;
	GameObject			gmePSFennerelDianTypeB;
	//
	LabObjectChem		labObj;
	/// <summary>
	/// Two-digit size code, "01" to "06", chosen from the name prefix. It stays empty when no
	/// prefix matches, and Update later parses its first two characters as a number.
	/// </summary>
	String				mlType                = "";
	/// <summary>
	/// Capacity figure for the size; the code uses it only through its ratio to 98.125
	/// (initmlScale).
	/// </summary>
	float				fml                   = 0;
	/// <summary>
	/// Margin taken off both the x and z desktop limits. It is 0.03 for every known size and stays
	/// 0 when the size is unknown.
	/// </summary>
	float				halfR                 = 0;
	/// <summary>
	/// Time.time at which the current shake began; Update compares it against labRongQi.lifeTimeZD.
	/// </summary>
	float				startTimeZD           = 0;
	bool				isShaking             = false;
	/// <summary>
	/// Set in the Inspector: a second lab object whose liquid mesh shows the separate layer. Start
	/// finds its LabObjectChem and its liquid material.
	/// </summary>
	public GameObject   gmeFenCengShape;	
	LabObjectChem		labFenCengShape;
	/// <summary>
	/// Volume of species "l" last copied into the layer object. Update copies only the change since
	/// this value and also uses it to decide when to recut the liquid mesh.
	/// </summary>
	float				vFenCeng              = 0;
	/// <summary>
	/// Filter of this vessel's liquid mesh. Update replaces its mesh with the cut result.
	/// </summary>
	MeshFilter			mesh                  = null;
	Material			liquidMaterial        = null;
	Material			fenCengMaterial       = null;
	bool				isShaked              = false;
	//
	//功能：初始化
	//
	void Awake() {
		//
		//部分1  	子物体
		//
		if(true){
			gmeBody					= Lab3D.GetChildGameObjectStartsWith(gameObject, "body");
			gmePSQiPaoTypeA			= Lab3D.GetChildGameObjectStartsWith(gameObject, "psSolidQiPao");
			gmePSQiPaoTypeB			= Lab3D.GetChildGameObjectStartsWith(gameObject, "psLiquidQiPao");
			gmePSFennerelDianTypeA		= Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeA");
			gmePSFennerelDianTypeB		= Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeB");
			linkToCenter			= Lab3D.GetChildGameObjectStartsWith(gameObject, "CenterLiFang");
			linkByCenterShiGuanKou	= Lab3D.GetChildGameObjectStartsWith(gameObject, "CenterShiGuanKou");
		}
		//
		//部分2  	规格
		//
		if(true){
			// The size is chosen by name prefix. Lab3D.ObjNameNO is post-incremented, so the name
			// takes the current counter and the next instance gets a new number: a counter of 5
			// gives "ShiGuan_B_5" and leaves 6.
			if(gameObject.name.StartsWith("ShiGuan_A")){
				mlType				= "01";
				fml					= 6.28f;
				gameObject.name		= "ShiGuan_A_" + Lab3D.ObjNameNO++;
			}else if(gameObject.name.StartsWith("ShiGuan_B")){
				mlType				= "02";
				fml					= 10.85f;
				gameObject.name		= "ShiGuan_B_" + Lab3D.ObjNameNO++;
			}else if(gameObject.name.StartsWith("ShiGuan_C")){
				mlType				= "03";
				fml					= 21.2f;
				gameObject.name		= "ShiGuan_C_" + Lab3D.ObjNameNO++;
			}else if(gameObject.name.StartsWith("ShiGuan_D")){
				mlType				= "04";
				fml					= 36.6f;
				gameObject.name		= "ShiGuan_D_" + Lab3D.ObjNameNO++;
			}else if(gameObject.name.StartsWith("ShiGuan_E")){
				mlType				= "05";
				fml					= 50.24f;
				gameObject.name		= "ShiGuan_E_" + Lab3D.ObjNameNO++;
			}else if(gameObject.name.StartsWith("ShiGuan_F")){
				mlType				= "06";
				fml					= 98.125f;
				gameObject.name		= "ShiGuan_F_" + Lab3D.ObjNameNO++;
			}
		}
		//
		//部分3  	液体 气体 固体模型
		//
		if(true){
			gmeLiquidMesh			= Lab3D.GetChildGameObjectStartsWith(gameObject, "mlLiquid");
			// Renderer.material returns this renderer's own material instance, so the colour
			// changes in LateUpdate affect only this vessel.
			mesh					= gmeLiquidMesh.GetComponent<MeshFilter>();
			liquidMaterial			= gmeLiquidMesh.GetComponent<MeshRenderer>().material;
			gmeGasMesh				= Lab3D.GetChildGameObjectStartsWith(gameObject, "mlGas");
			initMeshScaleX			= gmeBody.transform.localScale.x / 0.024f;
			initMeshScaleY			= gmeBody.transform.localScale.y / 0.02146f;
			initmlScale				= fml / 98.125f;
			gmeSolidMesh			= Lab3D.GetChildGameObjectStartsWith(gameObject, "mlSolid");
			gmeSolidMeshFenMo		= Lab3D.GetChildGameObjectStartsWith(gameObject, "mlSolidFenMo");
			// Ten granule meshes, named mlSolidKeLi0 to mlSolidKeLi9, are collected into one
			// array, and Update hands that array to DrawAll.
			gmeSolidMeshKeLi		= new GameObject[10];
			for(int i = 0;i < 10;i++){
				gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "mlSolidKeLi" + i);
			}
		}
		//
		//部分4  	LabObjectChem初始化 
		//
		if(true){
			labObj = new LabObjectChem();
			labObj.gmeObj				= gameObject;
			labObj.name					= gameObject.name;
			// Uses ObjNameNO - 1, the number just put into the name, so "ShiGuan_B_5" shows as
			// "T5". When no prefix matched, the counter was not advanced, so this takes the
			// previous object's number.
			labObj.showName				= "T" + (Lab3D.ObjNameNO - 1);
			labObj.parentName			= "";
			// Back-reference so the container can reach its owning lab object.
			labObj.chemContainer.labObj	= labObj;
			//
			switch(mlType){
			case "01":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_01";
				labObj.type				= "CHEM_01";
				halfR					= 0.03f;
				break;
			case "02":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_02";
				labObj.type				= "CHEM_02";
				halfR					= 0.03f;
				break;
			case "03":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_03";
				labObj.type				= "CHEM_03";
				halfR					= 0.03f;
				break;
			case "04":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_04";
				labObj.type				= "CHEM_04";
				halfR					= 0.03f;
				break;
			case "05":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_05";
				labObj.type				= "CHEM_05";
				halfR					= 0.03f;
				break;
			case "06":
				labObj.prefabName		= "chm_zenvano_092_ShiGuan_S_06";
				labObj.type				= "CHEM_06";
				halfR					= 0.03f;
				break;
			default:
				Debug.LogError("chm_zenvano_092_ShiGuan_S: unknown mlType");
				break;
			}
			//
			labObj.position0			= transform.position;
			labObj.eulerAngles0			= transform.eulerAngles;
			labObj.scale0				= transform.localScale;
			//
			labObj.isCastShadows		= true;
			//
			labObj.isRigidbody			= true;
			//
			labObj.isUseGravity			= false;
			labObj.isKinematic			= false;
			//
			Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
			// Mass comes from the Rigidbody when there is one, otherwise 1.
			if(rb != null){
				labObj.mass				= rb.mass;
			}else{
				labObj.mass				= 1.0f;
			}
			//
			labObj.limitPXType			= 2;
			labObj.limitPYType			= 2;
			labObj.limitPZType			= 2;
			//
			labObj.limitMinPosition		= new Vector3(Lab3D.labScene.desktopMin.x + halfR,
													  Lab3D.labScene.desktopMin.y,
													  Lab3D.labScene.desktopMin.z + halfR);
			labObj.limitMaxPosition		= new Vector3(Lab3D.labScene.desktopMax.x - halfR,
													  Lab3D.labScene.desktopMax.y,
													  Lab3D.labScene.desktopMax.z - halfR);
			//
			labObj.limitEXType			= 1;
			labObj.limitEYType			= 1;
			labObj.limitEZType			= 0;
			labObj.limitMinEulerAngles	= new Vector3(0,0,0);
			//
			labObj.limitVXType			= 1;
			labObj.limitVYType			= 1;
			labObj.limitVZType			= 1;
			labObj.limitMinVelocity		= Vector3.zero;
			//
			labObj.limitAVXType			= 1;
			labObj.limitAVYType			= 1;
			labObj.limitAVZType			= 1;
			labObj.limitMinAngleVelocity= Vector3.zero;
		}			
		//
		//部分5	Lab3D连接属性对象 
		//
		if(true){
			//管口A
			Lab3D.LinkByProperty linkByPropertyA = new Lab3D.LinkByProperty();					
			// The two link-by points sit at the mouth, one of type BOX and one of type BOXB, each
			// taking a single link. They share one box: ±0.02 in x and z, and -0.05 to 0.03 in y.
			// UpdateLinkByPropertys keeps their positions on the mouth point.
			linkByPropertyA.linkType		= "BOX";
			linkByPropertyA.linkNameSW		= "CenterShiGuanKou";
			linkByPropertyA.maxLinkCount	= 1;
			linkByPropertyA.rangeMin.x		= -0.02f;
			linkByPropertyA.rangeMax.x		= 0.02f;
			linkByPropertyA.rangeMin.y		= -0.05f;
			linkByPropertyA.rangeMax.y		= 0.03f;
			linkByPropertyA.rangeMin.z		= -0.02f;
			linkByPropertyA.rangeMax.z		= 0.02f;
			labObj.linkByPropertys.Add(linkByPropertyA);
			//管口B
			Lab3D.LinkByProperty linkByPropertyB = new Lab3D.LinkByProperty();					
			linkByPropertyB.linkType		= "BOXB";
			linkByPropertyB.linkNameSW		= "CenterShiGuanKou";
			linkByPropertyB.maxLinkCount	= 1;
			linkByPropertyB.rangeMin.x		= -0.02f;
			linkByPropertyB.rangeMax.x		= 0.02f;
			linkByPropertyB.rangeMin.y		= -0.05f;
			linkByPropertyB.rangeMax.y		= 0.03f;
			linkByPropertyB.rangeMin.z		= -0.02f;
			linkByPropertyB.rangeMax.z		= 0.02f;
			labObj.linkByPropertys.Add(linkByPropertyB);
			//中心A
			Lab3D.LinkToProperty linkToPropertyA = new Lab3D.LinkToProperty();
			// The link-to at the center uses a y half-range that grows with size, from 0.04 for
			// "01" to 0.1 for "06". The underscored range fields get the same values.
			linkToPropertyA.linkType		= "BOX";
			linkToPropertyA.linkNameSW		= "CenterLiFang";
			linkToPropertyA.position		= gameObject.transform.position;
			linkToPropertyA.yRevType		= 2;
			if(mlType == "01"){
				linkToPropertyA.rangeMin.y		= -0.04f;
				linkToPropertyA.rangeMax.y		= 0.04f;
				linkToPropertyA._rangeMin.y		= -0.04f;
				linkToPropertyA._rangeMax.y		= 0.04f;
			}else if(mlType == "02"){
				linkToPropertyA.rangeMin.y		= -0.048f;
				linkToPropertyA.rangeMax.y		= 0.048f;
				linkToPropertyA._rangeMin.y		= -0.048f;
				linkToPropertyA._rangeMax.y		= 0.048f;
			}else if(mlType == "03"){
				linkToPropertyA.rangeMin.y		= -0.06f;
				linkToPropertyA.rangeMax.y		= 0.06f;
				linkToPropertyA._rangeMin.y		= -0.06f;
				linkToPropertyA._rangeMax.y		= 0.06f;
			}else if(mlType == "04"){
				linkToPropertyA.rangeMin.y		= -0.072f;
				linkToPropertyA.rangeMax.y		= 0.072f;
				linkToPropertyA._rangeMin.y		= -0.072f;
				linkToPropertyA._rangeMax.y		= 0.072f;
			}else if(mlType == "05"){
				linkToPropertyA.rangeMin.y		= -0.08f;
				linkToPropertyA.rangeMax.y		= 0.08f;
				linkToPropertyA._rangeMin.y		= -0.08f;
				linkToPropertyA._rangeMax.y		= 0.08f;
			}else if(mlType == "06"){
				linkToPropertyA.rangeMin.y		= -0.1f;
				linkToPropertyA.rangeMax.y		= 0.1f;
				linkToPropertyA._rangeMin.y		= -0.1f;
				linkToPropertyA._rangeMax.y		= 0.1f;
			}
			linkToPropertyA.ryRevType		= 1;
			linkToPropertyA.ry 				= 0;
			linkToPropertyA.isCheckByColliderTrigger = true;
			labObj.linkToPropertys.Add(linkToPropertyA);
			//中心B
			Lab3D.LinkToProperty linkToPropertyB = new Lab3D.LinkToProperty();
			// Same settings as the BOX entry but with type BOXB, so either kind of link-by point
			// can attach at the center.
			linkToPropertyB.linkType		= "BOXB";
			linkToPropertyB.linkNameSW		= "CenterLiFang";
			linkToPropertyB.position		= gameObject.transform.position;
			linkToPropertyB.yRevType		= 2;
			if(mlType == "01"){
				linkToPropertyB.rangeMin.y		= -0.04f;
				linkToPropertyB.rangeMax.y		= 0.04f;
				linkToPropertyB._rangeMin.y		= -0.04f;
				linkToPropertyB._rangeMax.y		= 0.04f;
			}else if(mlType == "02"){
				linkToPropertyB.rangeMin.y		= -0.048f;
				linkToPropertyB.rangeMax.y		= 0.048f;
				linkToPropertyB._rangeMin.y		= -0.048f;
				linkToPropertyB._rangeMax.y		= 0.048f;
			}else if(mlType == "03"){
				linkToPropertyB.rangeMin.y		= -0.06f;
				linkToPropertyB.rangeMax.y		= 0.06f;
				linkToPropertyB._rangeMin.y		= -0.06f;
				linkToPropertyB._rangeMax.y		= 0.06f;
			}else if(mlType == "04"){
				linkToPropertyB.rangeMin.y		= -0.072f;
				linkToPropertyB.rangeMax.y		= 0.072f;
				linkToPropertyB._rangeMin.y		= -0.072f;
				linkToPropertyB._rangeMax.y		= 0.072f;
			}else if(mlType == "05"){
				linkToPropertyB.rangeMin.y		= -0.08f;
				linkToPropertyB.rangeMax.y		= 0.08f;
				linkToPropertyB._rangeMin.y		= -0.08f;
				linkToPropertyB._rangeMax.y		= 0.08f;
			}else if(mlType == "06"){
				linkToPropertyB.rangeMin.y		= -0.1f;
				linkToPropertyB.rangeMax.y		= 0.1f;
				linkToPropertyB._rangeMin.y		= -0.1f;
				linkToPropertyB._rangeMax.y		= 0.1f;
			}
			linkToPropertyB.ryRevType		= 1;
			linkToPropertyB.ry 				= 0;
			linkToPropertyB.isCheckByColliderTrigger = true;
			labObj.linkToPropertys.Add(linkToPropertyB);
			//底部
			Lab3D.LinkToProperty linkToPropertyC = new Lab3D.LinkToProperty();
			// Third link-to, at the bottom point, with type JIANDAN and no trigger check.
			// UpdateTransFormForLink positions the vessel for this type without the center offset.
			linkToPropertyC.linkType		= "JIANDAN";
			linkToPropertyC.linkNameSW		= "CenterShiGuanDi";
			linkToPropertyC.position		= gameObject.transform.position;
			linkToPropertyC.xRevType		= 1;
			linkToPropertyC.yRevType		= 1;
			linkToPropertyC.zRevType		= 1;
			linkToPropertyC.rangeMin		= new Vector3(0,0,0);
			linkToPropertyC.isCheckByColliderTrigger = false;
			labObj.linkToPropertys.Add(linkToPropertyC);
			//
			//添加默认LinkByBox
			//
			Lab3D.AddTCBoxA(labObj,"CenterLiFang");
		}			
		//
		//部分6	菜单
		//
		if(true){
			// intDates[0] is the target tilt in degrees. Update recognises 0, -45, -95 and 180,
			// and the vessel starts at 0.
			labObj.intDates.Add(0);
			//
			labObj.isMenuEnable		= true;
			//
			labObj.labMenu = new LabMenu();
			// The menu offset scales with the body width: 30 × initMeshScaleX on both x and y.
			labObj.labMenu.menuPosition	= new Vector3(30 * initMeshScaleX,30 * initMeshScaleX,0);
			// Ten entries. Only entry 2 starts at 1; the rest start at -1, and Update recomputes
			// only entries that are not -1.
			labObj.labMenu.iCount = 10;
			labObj.labMenu.strMenu      = new String[10];
			labObj.labMenu.iMenuState   = new int[10];
			//
			labObj.labMenu.strMenu[0]   = "更加";
			labObj.labMenu.iMenuState[0] = -1;
			labObj.labMenu.strMenu[1]   = "查看";
			labObj.labMenu.iMenuState[1] = -1;
			labObj.labMenu.strMenu[2]   = "取出";
			labObj.labMenu.iMenuState[2] = 1;
			labObj.labMenu.strMenu[3]   = "取处";
			labObj.labMenu.iMenuState[3] = -1;
			labObj.labMenu.strMenu[4]   = "堵上";
			labObj.labMenu.iMenuState[4] = -1;
			labObj.labMenu.strMenu[5]   = "打开";
			labObj.labMenu.iMenuState[5] = -1;
			labObj.labMenu.strMenu[6]   = "瘴打";
			labObj.labMenu.iMenuState[6] = -1;
			labObj.labMenu.strMenu[7]   = "相观";
			labObj.labMenu.iMenuState[7] = -1;
			labObj.labMenu.strMenu[8]   = "纲领";
			labObj.labMenu.iMenuState[8] = -1;
			labObj.labMenu.strMenu[9]   = "设置";
			labObj.labMenu.iMenuState[9] = -1;
			//
			labObj.settingDialogName	= "Dialog_Setting";		
			//
			Lab3D.labObjs.Add(labObj);
		}
	}
	//
	//功能：初始化部分2
	//
	void Start () {	
		//
		//部分1	分层对象
		//
		if(true){
			// Matches registered objects by gmeObj to find the layer object. This relies on every
			// Awake having run first. If nothing matches, labFenCengShape and fenCengMaterial stay
			// null.
			foreach(LabObject l in Lab3D.labObjs){
				if(l.gmeObj == gmeFenCengShape){
					labFenCengShape = l as LabObjectChem;
					fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape,"mlLiquid").GetComponent<MeshRenderer>().material;
				}
			}
		}		
		//
		//部分2	水汽
		//
		if(true){
			// Steam starts off. Update either stops it (sealed) or hands it to DrawZhengQi.
			psParticleSteam.Stop();
		}
		//
		//部分3	容器参数
		//
		if(true){
			// Ten-row profile table. Column 0 is scaled by initMeshScaleY and column 1 by
			// initMeshScaleX, so the profile follows a non-uniformly scaled body. The last row
			// jumps to the 0.1991 top height. CreatInitMesh is called only after every row is
			// filled.
			labObj.labRongQi.HRCount		= 10;
			labObj.labRongQi.degStep		= 3f;
			labObj.labRongQi.HRStep			= new float[labObj.labRongQi.HRCount, 2];
			labObj.labRongQi.HRStep[0,0]	= 0.002f * initMeshScaleY;
			labObj.labRongQi.HRStep[0,1]	= 0.0031f * initMeshScaleX;
			labObj.labRongQi.HRStep[1,0]	= 0.003f * initMeshScaleY;
			labObj.labRongQi.HRStep[1,1]	= 0.0062f * initMeshScaleX;
			labObj.labRongQi.HRStep[2,0]	= 0.004f * initMeshScaleY;
			labObj.labRongQi.HRStep[2,1]	= 0.0075f * initMeshScaleX;
			labObj.labRongQi.HRStep[3,0]	= 0.005f * initMeshScaleY;
			labObj.labRongQi.HRStep[3,1]	= 0.0085f * initMeshScaleX;
			labObj.labRongQi.HRStep[4,0]	= 0.006f * initMeshScaleY;
			labObj.labRongQi.HRStep[4,1]	= 0.00935f * initMeshScaleX;
			labObj.labRongQi.HRStep[5,0]	= 0.007f * initMeshScaleY;
			labObj.labRongQi.HRStep[5,1]	= 0.01f * initMeshScaleX;
			labObj.labRongQi.HRStep[6,0]	= 0.008f * initMeshScaleY;
			labObj.labRongQi.HRStep[6,1]	= 0.0106f * initMeshScaleX;
			labObj.labRongQi.HRStep[7,0]	= 0.009f * initMeshScaleY;
			labObj.labRongQi.HRStep[7,1]	= 0.0111f * initMeshScaleX;
			labObj.labRongQi.HRStep[8,0]	= 0.01f * initMeshScaleY;
			labObj.labRongQi.HRStep[8,1]	= 0.0113f * initMeshScaleX;
			labObj.labRongQi.HRStep[9,0]	= 0.1991f * initMeshScaleY;
			labObj.labRongQi.HRStep[9,1]	= 0.0113f * initMeshScaleX;
			labObj.labRongQi.CreatInitMesh(true,true,true);
			//体积
			labObj.labRongQi.HVCount		= 2;
			labObj.labRongQi.HVStep			= new float[labObj.labRongQi.HVCount, 2];
			labObj.labRongQi.HVStep[0,0]	= 0.001f * initMeshScaleY;
			labObj.labRongQi.HVStep[0,1]	= 0;
			labObj.labRongQi.HVStep[1,0]	= 0.198f * initMeshScaleY;
			labObj.labRongQi.HVStep[1,1]	= 98f * initmlScale;
			//倾倒
			labObj.labRongQi.QDCount		= 6;
			labObj.labRongQi.QDStep			= new float[labObj.labRongQi.QDCount, 3];
			labObj.labRongQi.QDStep[0,0]	= 90f;
			labObj.labRongQi.QDStep[0,1]	= 0;
			labObj.labRongQi.QDStep[0,2]	= 0;
			labObj.labRongQi.QDStep[1,0]	= 85f;
			labObj.labRongQi.QDStep[1,1]	= 30f * initmlScale;
			labObj.labRongQi.QDStep[1,2]	= 0;
			labObj.labRongQi.QDStep[2,0]	= 80f;
			labObj.labRongQi.QDStep[2,1]	= 60f * initmlScale;
			labObj.labRongQi.QDStep[2,2]	= 0;
			labObj.labRongQi.QDStep[3,0]	= 75f;
			labObj.labRongQi.QDStep[3,1]	= 80f * initmlScale;
			labObj.labRongQi.QDStep[3,2]	= 0;
			labObj.labRongQi.QDStep[4,0]	= 70f;
			labObj.labRongQi.QDStep[4,1]	= 90f * initmlScale;
			labObj.labRongQi.QDStep[4,2]	= 0;
			labObj.labRongQi.QDStep[5,0]	= 30f;
			labObj.labRongQi.QDStep[5,1]	= 98f * initmlScale;
			labObj.labRongQi.QDStep[5,2]	= 0;
			//倾倒固体
			labObj.labRongQi.QDSolidCount	= 3;
			labObj.labRongQi.QDSolidStep	= new float[labObj.labRongQi.QDSolidCount, 2];
			labObj.labRongQi.QDSolidStep[0,0] = -95.1f;
			labObj.labRongQi.QDSolidStep[0,1] = 0.0115f * initMeshScaleX;
			labObj.labRongQi.QDSolidStep[1,0] = 0;
			labObj.labRongQi.QDSolidStep[1,1] = 0;
			labObj.labRongQi.QDSolidStep[2,0] = 95.1f;
			labObj.labRongQi.QDSolidStep[2,1] = -0.0115f * initMeshScaleX;
			//
			labObj.labRongQi.qingDaoPoint	= new Vector3(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY, 0);
			labObj.labRongQi.yBottomQD		= 0.002f * initMeshScaleY;
			labObj.labRongQi.maxHeightQD	= 0.25f * initMeshScaleX;
			labObj.labRongQi.SQXb2			= 0.2f;
			labObj.labRongQi.daoGuanAxisMin	= new Vector3(0, 0.002f * initMeshScaleY, 0);
			labObj.labRongQi.daoGuanAxisMax	= new Vector3(0, 0.1988f * initMeshScaleY, 0);
			labObj.labRongQi.daoGuanAxisR	= 0.009f * initMeshScaleX;
			// The maximum volume is the last height-to-volume row times 1e-6. For "06" that is 98
			// × 1 × 1e-6 = 9.8e-5. It must come after the table is filled, and initGasDX is called
			// only once it is set.
			labObj.chemContainer.fMaxV		= labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
			LabRongQi.initGasDX(labObj.chemContainer);
		}
		//
		//部分4	粒子
		//
		if(true){
			// Local offsets for the bubble and Fennerel particle systems.
			labObj.labRongQi.psSolidQiPaoPosition		= new Vector3(0,0.001f,0);
			labObj.labRongQi.psLiquidQiPaoPosition		= new Vector3(0,0.001f,0);
			labObj.labRongQi.psFennerelDianTypeAPosition	= new Vector3(0,0.01f,0);
			labObj.labRongQi.psFennerelDianTypeBPosition	= new Vector3(0,0.01f,0);
			// Each particle system is cached together with its shape and emission modules, then
			// stopped, so nothing plays until the draw calls in Update start it.
			labObj.labRongQi.psSolidQiPao				= gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
			labObj.labRongQi.shapeSolidQiPao			= labObj.labRongQi.psSolidQiPao.shape;
			labObj.labRongQi.emSolidQiPao				= labObj.labRongQi.psSolidQiPao.emission;
			labObj.labRongQi.psSolidQiPao.Stop();
			labObj.labRongQi.psLiquidQiPao				= gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
			labObj.labRongQi.shapeLiquidQiPao			= labObj.labRongQi.psLiquidQiPao.shape;
			labObj.labRongQi.emLiquidQiPao				= labObj.labRongQi.psLiquidQiPao.emission;
			labObj.labRongQi.psLiquidQiPao.Stop();
			labObj.labRongQi.psFennerelDianTypeA				= gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
			labObj.labRongQi.shapeFennerelDianTypeA			= labObj.labRongQi.psFennerelDianTypeA.shape;
			labObj.labRongQi.emFennerelDianTypeA				= labObj.labRongQi.psFennerelDianTypeA.emission;
			labObj.labRongQi.psFennerelDianTypeA.Stop();
			labObj.labRongQi.psFennerelDianTypeB				= gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
			labObj.labRongQi.shapeFennerelDianTypeB			= labObj.labRongQi.psFennerelDianTypeB.shape;
			labObj.labRongQi.emFennerelDianTypeB				= labObj.labRongQi.psFennerelDianTypeB.emission;
			labObj.labRongQi.psFennerelDianTypeB.Stop();
		}
		//
		//部分5	同步
		//
		if(true){
			// Reapplies the Awake pose: rotation is reset to identity and then rotated by
			// eulerAngles0, and the Rigidbody flags are copied. FixPosition and FixVelocity then
			// apply the limits.
			labObj.gmeObj.transform.position		= labObj.position0;
			labObj.gmeObj.transform.rotation		= Quaternion.identity;
			labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
			labObj.gmeObj.transform.localScale		= labObj.scale0;
			if(labObj.isRigidbody){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity	= labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic	= labObj.isKinematic;
			}
			Lab3D.FixPosition(labObj);
			Lab3D.FixVelocity(labObj);
		}
		//
		//部分6	连接
		//
		if(true){
			// Link positions are set first. Update is then called once directly, so contents and
			// link state are drawn before the first frame's own Update.
			UpdateLinkByPropertys();
			UpdateLinkToPropertys();
			Update();
		}
	}
	//
	//功能：
	//
	void OnTriggerEnter(Collider other){
		// Only colliders on the "RongQi" layer are recorded.
		if(other.gameObject.layer == LayerMask.NameToLayer("RongQi")){
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}
	//
	//功能：
	//
	void OnTriggerExit(Collider other){
		if(other.gameObject.layer == LayerMask.NameToLayer("RongQi")){
			// Removes only the first matching entry. An object that entered twice therefore stays
			// listed once.
			for(int i = 0;i < labObj.gmeLinkByColliders.Count;i ++){
				if(labObj.gmeLinkByColliders[i] == other.gameObject){
					labObj.gmeLinkByColliders.RemoveAt(i);			
					break;
				}
			}				
		}					
	}
	//
	//功能：
	//
	void LateUpdate(){
		//部分1  分层颜色
		if(labObj.chemContainer.GetYPIndex("0") != -1){
			// When species "0" is present with a positive amount, both meshes get fixed colours.
			// Otherwise the layer mesh copies the liquid colour, so the two look the same.
			if(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("0")] > 0){
				liquidMaterial.color  = new Color(0.69803923f,0.7764706f,0.8f,0.2f);
				fenCengMaterial.color = new Color(0.6392157f,0.1254902f,0.6392157f,0.49411765f);
			}else{
				fenCengMaterial.color = liquidMaterial.color;
			}
		}
		//部分2 气泡
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,labObj,gmePSQiPaoTypeA.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition,0);
		//部分3 沉淀
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA,labObj,gmePSFennerelDianTypeA.transform.localPosition,1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB,labObj,gmePSFennerelDianTypeB.transform.localPosition,2);
	}
	//
	//功能：
	//
	void Update(){
		//
		//部分1	分层
		//
		if(gmeFenCengShape.activeSelf){
			// Holds the layer object at zero local offset and rotation every frame.
			gmeFenCengShape.transform.localPosition		= Vector3.zero;
			gmeFenCengShape.transform.localEulerAngles	= Vector3.zero;
		}
		// Copies only the change in "l" volume. If it is now 3 and vFenCeng is 1, the layer object
		// gets 2 ml. Species "0" is topped up by the difference between this vessel's amount and
		// the layer's amount (0 when the layer has none).
		if(labObj.chemContainer.GetYPIndex("l") != -1 &&
		   vFenCeng != labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("l")]){
			labFenCengShape.chemContainer.AddYP_By_ml("l",labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("l")] - vFenCeng);
			if(labObj.chemContainer.GetYPIndex("0") != -1){
				int idxFenCeng0 = labFenCengShape.chemContainer.GetYPIndex("0");
				labFenCengShape.chemContainer.AddYP("0",labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("0")] - (idxFenCeng0 != -1 ? labFenCengShape.chemContainer.yp_mol[idxFenCeng0] : 0));
			}
			vFenCeng = labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("l")];
		}
		//
		//部分2	密封
		//
		labObj.chemContainer.isMiFeng = false;
		for(int i = 0;i < labObj.linkedBys.Count;i++){
			LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if(linkByObj.name.StartsWith("chm_SaiZi") && linkByObj.linkedBys.Count > 0){
				if(Vector3.Distance(linkByCenterShiGuanKou.transform.position,linkByObj.gmeObj.transform.position) < 0.001f){
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}
		// The first center link is disabled whenever the target tilt is neither 0 nor 180.
		if(labObj.intDates[0] != 0 && labObj.intDates[0] != 180){
			labObj.linkToPropertys[0].isEnable = false;
		}
		//
		//部分3	菜单状态
		//
		if(labObj.isMenuEnable && labObj.isMenuAutoControl){
			// Entry 0 stays 1 only when the vessel is not sealed, not pouring, not in the isDaoZhi
			// state and has no link-by. It must also be linked to nothing or to a single "NONE"
			// link.
			if(labObj.labMenu.iMenuState[0] != -1){
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng){
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isQingDao){
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.labRongQi.isDaoZhi){
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.linkedBys.Count > 0){
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.linkedTos.Count > 1){
					labObj.labMenu.iMenuState[0] = 0;
				}
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "NONE"){
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			// Entry 5 is 2 unless the tilt is already 0 or the vessel has several links. Entry 6
			// below follows the same rule with -45.
			if(labObj.labMenu.iMenuState[5] != -1){
				labObj.labMenu.iMenuState[5] = 2;
				if(labObj.intDates[0] == 0){
					labObj.labMenu.iMenuState[5] = 0;
				}
				if(labObj.linkedTos.Count > 1){
					labObj.labMenu.iMenuState[5] = 0;
				}
				if(labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "NONE"){
					labObj.labMenu.iMenuState[5] = 0;
				}
			}
			if(labObj.labMenu.iMenuState[6] != -1){
				labObj.labMenu.iMenuState[6] = 2;
				if(labObj.intDates[0] == -45){
					labObj.labMenu.iMenuState[6] = 0;
				}
				if(labObj.linkedTos.Count > 1){
					labObj.labMenu.iMenuState[6] = 0;
				}
				if(labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "NONE"){
					labObj.labMenu.iMenuState[6] = 0;
				}
			}
			// Entry 1 is enabled only while isDaoZhi or isQingDao is set.
			if(labObj.labMenu.iMenuState[1] != -1){
				labObj.labMenu.iMenuState[1] = 1;
				if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao){
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			// Entry 2 uses the same link condition as entry 0.
			if(labObj.labMenu.iMenuState[2] != -1){
				labObj.labMenu.iMenuState[2] = 1;
				if(labObj.linkedTos.Count > 1){
					labObj.labMenu.iMenuState[2] = 0;
				}
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "NONE"){
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}
		//
		//部分4	强制角度
		//
		if(labObj.labRongQi.isQingDao){
			labObj.labRongQi.isForceDeg	= false;
			labObj.labRongQi.forceDeg	= 180;
		}else if(!labObj.labRongQi.isZhenDang){
			if((labObj.intDates[0] == 0   && Mathf.Abs(labObj.labRongQi.forceDeg) > 1) ||
			   (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1) ||
			   (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1) ||
			   (labObj.intDates[0] == 180 && Mathf.Abs(labObj.labRongQi.forceDeg - 180) > 1)){
				labObj.labRongQi.isForceDeg	= true;
				labObj.labRongQi.forceDeg	= labObj.intDates[0];
				Vector3 qingDaoCenter		= new Vector3(0,labObj.labRongQi.qingDaoPoint.y / 2f,0);
				Vector3 rotateCenter		= gameObject.transform.TransformPoint(qingDaoCenter);
				labObj.gmeObj.transform.RotateAround(rotateCenter,Vector3.forward,-labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(rotateCenter,Vector3.forward,labObj.intDates[0]);
			}
		}
		//
		//部分5	绘制
		//
		if(!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0){
			labObj.chemContainer.ClearLiquid();
		}
		labObj.labRongQi.DrawAll(labObj,ref gmeLiquidMesh,ref gmeGasMesh,ref gmeSolidMeshFenMo,ref gmeSolidMeshKeLi);
		// When the "l" volume differs from vFenCeng, the mesh is cut twice. First initMesh is cut
		// at this vessel's cut plane with sign 1, then that result is cut at the layer object's
		// plane with sign -1.
		if(vFenCeng != labObj.chemContainer.all_yeti_tiji){
			mesh.mesh = LabMesh.CreatCutMesh(1,0,labObj.labRongQi.cutPlanePosition,labObj.labRongQi.initMesh,mesh.mesh);
			mesh.mesh = LabMesh.CreatCutMesh(-1,0,labFenCengShape.labRongQi.cutPlanePosition,mesh.mesh,mesh.mesh);
		}
		labObj.labRongQi.DrawQiPao(labObj,ref gmePSQiPaoTypeA,ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj,ref gmePSFennerelDianTypeA,ref gmePSFennerelDianTypeB);
		// A sealed vessel emits no steam.
		if(labObj.chemContainer.isMiFeng){
			psParticleSteam.Stop();
		}else{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj,0f);
		labObj.labRongQi.DealYiChu(labObj);
		//
		//部分6	刚体
		//
		if(gameObject.layer == LayerMask.NameToLayer("DraggedWith") && Lab3D.mouseState == 1){
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity	= false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic	= false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity	= new Vector3(0,0,0);
			}
		}else{
			if(labObj.gmeObj.GetComponent<Rigidbody>() != null){
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity	= labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic	= labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity	= new Vector3(0,labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
			}
		}
		//
		//部分7	阴影
		//
		if(Lab3D.isAlwaysShowShadow){
			// Shadows are on when globally forced or while dragged, and off otherwise.
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else if(gameObject.layer == LayerMask.NameToLayer("DraggedWith")){
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}else{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}
		//
		//部分8	震荡
		//
		if(labObj.labRongQi.isZhenDang && !isShaking){
			// A shake starts only when the vessel is free: no link-by, and no link-to or a single
			// "NONE" one. Otherwise the request is cancelled. The pivot sits above the vessel by
			// size code × 0.0075, which is 0.0225 for "03".
			if(labObj.linkedBys.Count == 0 &&
			   (labObj.linkedTos.Count == 0 ||
			    labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "NONE")){
				backupPosition					= gameObject.transform.position;
				backupeulerAngles				= gameObject.transform.eulerAngles; 
				Vector3 shakePosition			= gameObject.transform.position + new Vector3(0,float.Parse(mlType.Substring(0,2)) * 0.0075f,0);
				gmeShake						= GameObject.Instantiate(Resources.Load("prefab_chm_UI"), shakePosition, Quaternion.identity) as GameObject;
				gameObject.transform.parent		= gmeShake.transform;
				isShaking						= true;
				startTimeZD						= Time.time;
			}else{
				labObj.labRongQi.isZhenDang		= false;
				isShaking						= false;
			}
		}
		if(isShaking){
			// After lifeTimeZD seconds the pose is restored and the pivot destroyed.
			if(Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD){
				isShaking							= false;
				gameObject.transform.position		= backupPosition;
				gameObject.transform.eulerAngles	= backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang			= false;
			}else{
				// Each frame the vessel is parented to the pivot and the pivot is turned to the
				// new angle. The vessel's local rotation is then zeroed and it is unparented, so
				// it swings about the pivot. The angle moves back and forth between minRadZD and
				// maxRadZD at speedZD per second, and values above 180 are flipped negative.
				gameObject.transform.parent			= gmeShake.transform;
				if(labObj.labRongQi.boolZD){
					if(labObj.labRongQi.currentRadZD > 180){
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if(labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD){
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}else{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}else{
					if(labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD){
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}else{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
				}
				gmeShake.transform.eulerAngles			= new Vector3(0,0,labObj.labRongQi.currentRadZD);
				gameObject.transform.localEulerAngles	= new Vector3(0,0,0);
				gameObject.transform.parent				= null;
			}
		}
		//
		//部分9	连接开关
		//
		if(labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang || labObj.intDates[0] == -45){
			foreach(Lab3D.LinkByProperty l in labObj.linkByPropertys){
				l.isEnable = false;
			}
			foreach(Lab3D.LinkToProperty l in labObj.linkToPropertys){
				if(l.linkType != "NONE"){
					l.isEnable = false;
				}
			}
		}else{
			foreach(Lab3D.LinkByProperty l in labObj.linkByPropertys){
				l.isEnable = true;
			}
			foreach(Lab3D.LinkToProperty l in labObj.linkToPropertys){
				l.isEnable = true;
			}
			if(labObj.intDates[0] != 0 && labObj.intDates[0] != 180){
				labObj.linkToPropertys[0].isEnable = false;
			}
		}
		//
		//部分10	同步连接
		//
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	//
	//功能：设置联接的 Position
	//
	public void UpdateLinkByPropertys(){
		// Both mouth link-bys follow the mouth point. The step is skipped when that child is
		// missing.
		if(linkByCenterShiGuanKou != null){
			//
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
			//
			labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
		}
	}
	//
	//功能：设置被联接的 Position
	//
	public void UpdateLinkToPropertys(){					
		// Entries 0, 1 and 3 follow the center child, and entry 2 follows the vessel's origin.
		labObj.linkToPropertys[0].position  = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position  = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position	= gameObject.transform.position;
		labObj.linkToPropertys[3].position	= linkToCenter.transform.position;
	}
	//
	//功能：设置联接物体的 Transform
	//
	public void UpdateTransFormForLink(){
		// Skipped while the vessel is being dragged with the mouse held.
		if(gameObject.layer == LayerMask.NameToLayer("DraggedWith") && Lab3D.mouseState == 1) return;
		foreach(Lab3D.LinkedTo l in labObj.linkedTos){
			if(l.linkType != "NONE"){
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic		= true;
				// A real link makes the body kinematic. For JIANDAN the origin goes to the link
				// point plus the relative offset. For other types, the world offset of the center
				// child is also subtracted so the center lands on that point.
				if(l.linkType == "JIANDAN"){
					labObj.gmeObj.transform.position	= l.linkByProperty.position + l.relativePosition;
				}else{
					labObj.gmeObj.transform.position	= l.linkByProperty.position + l.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
				}
			}else if(labObj.gmeObj.layer == LayerMask.NameToLayer("DraggedWith") || labObj.linkedTos.Count == 1){
				if(Lab3D.FindLabObjectByGuid(l.guid) != null){
					GameObject gmeLinkByObj = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
																   labObj.gmeObj.transform.position.y,
																   gmeLinkByObj.transform.position.z);
				}
			}
		}
	}
}
