/*
 * Drives one tube-shaped lab container in the 3D chemistry scene. Awake reads the size from the
 * object's name prefix, renames it, builds its LabObjectChem record (movement limits, link points,
 * menu) and registers it with Lab3D. Start fills the labRongQi shape tables, scaled to the body's
 * size. Update then runs each frame. It mirrors pouring state and NaCl to the companion gmeFenCeng
 * object, sets the sealed flag and menu states, and snaps tilt angles. It draws contents, plays
 * the shake animation, and finally refreshes link positions around Lab3D.UpdateLinkTos and the
 * position and velocity fixes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public partial class chm_chu_051_ShiGuan : MonoBehaviour
{
	/// <summary>
	/// Pose saved when a shake starts and restored when lifeTimeZD has elapsed, because the tube is
	/// moved while it is parented under the shake object.
	/// </summary>
	Vector3 backupPosition, backupeulerAngles;

	private GameObject gmeBody;
	private GameObject linkToCenter;
	private GameObject linkByCenterShiGuanKou;
	private GameObject gmeShake;
	private GameObject gmeLiquidMesh;
	private GameObject gmeLiquidMesh2;
	/// <summary>
	/// Ratio of the body's local scale to 0.024 on x (and 0.02146 on y for the next field); every
	/// shape and position table in Start is multiplied by these. For example, a body x scale of
	/// 0.048 gives 2.
	/// </summary>
	private float initMeshScaleX;
	private float initMeshScaleY;
	/// <summary>
	/// This size's capacity divided by the largest size's 98.125, so ShiGuan03 gives 21.2 / 98.125
	/// ≈ 0.216; it scales the volume columns of the Start tables.
	/// </summary>
	private float initmlScale;
	private GameObject gmeGasMesh;
	private GameObject gmeGasMesh2;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots, filled in Awake from the children whose names start with "KeLi0" through "KeLi9",
	/// and passed by ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	private GameObject gmePSQiPaoTypeA; //粉末颗粒冲击震荡碰撞点位置
	private GameObject gmePSQiPaoTypeB; //液体颗粒冲击震荡碰撞点位置

	public ParticleSystem psParticleSteam;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	public GameObject gmeFenCeng;
	private LabObjectChem labObj;
	public LabObjectChem LabFenCeng;

	/// <summary>
	/// Two-digit size code taken from the name prefix, "01" to "06"; it selects the prefab name,
	/// the link ranges and the shake height offset.
	/// </summary>
	private string mlType;
	/// <summary>
	/// Capacity for the chosen size; it stays 0 if no prefix matched, which makes initmlScale 0.
	/// </summary>
	private float fml;
	/// <summary>
	/// Inset applied to the desktop bounds on x and z so the tube's centre is kept that far from
	/// each edge.
	/// </summary>
	private float halfR;
	/// <summary>
	/// Time.time at the moment shaking starts; compared against lifeTimeZD in Update.
	/// </summary>
	private float startTimeZD;
	/// <summary>
	/// True from the frame the shake object is created until it is destroyed; keeps Update from
	/// creating a second shake object while isZhenDang stays set.
	/// </summary>
	private bool isShaking;
	
	public GameObject GmeQingDaoBottom;
	public GameObject GmeQingDaoBottomGenCeng;
	
	
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
	{
		// Children are found by name prefix, so each prefab must have these children or the later
		// uses of these fields fail.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject,"Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject,"PSQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject,"PSQiPaoTypeB");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject,"PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject,"PSFennerelDianTypeB");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject,"Center");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject,"ShiGuanKou");
		GmeQingDaoBottom = Lab3D.GetChildGameObjectStartsWith(gameObject,"QingDaoBottom");
		// gmeFenCeng is read here, so it has to be assigned before Awake runs.
		GmeQingDaoBottomGenCeng = Lab3D.GetChildGameObjectStartsWith(gmeFenCeng,"QingDaoBottom");

		if(name.StartsWith("ShiGuan01"))
		{
			mlType = "01";
			fml = 6.28f;
			name = "ShiGuan01_" + Lab3D.ObjNameNO++;
		}
		else if(name.StartsWith("ShiGuan02"))
		{
			mlType = "02";
			fml = 10.85f;
			name = "ShiGuan02_" + Lab3D.ObjNameNO++;
		}
		else if(name.StartsWith("ShiGuan03"))
		{
			mlType = "03";
			fml = 21.2f;
			name = "ShiGuan03_" + Lab3D.ObjNameNO++;
		}
		else if(name.StartsWith("ShiGuan04"))
		{
			mlType = "04";
			fml = 36.6f;
			name = "ShiGuan04_" + Lab3D.ObjNameNO++;
		}
		else if(name.StartsWith("ShiGuan05"))
		{
			mlType = "05";
			fml = 50.24f;
			name = "ShiGuan05_" + Lab3D.ObjNameNO++;
		}
		else if(name.StartsWith("ShiGuan06"))
		{
			mlType = "06";
			fml = 98.125f;
			name = "ShiGuan06_" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject,"LiquidMesh");
		gmeLiquidMesh2 = Lab3D.GetChildGameObjectStartsWith(gameObject,"LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject,"GasMesh");
		gmeGasMesh2 = Lab3D.GetChildGameObjectStartsWith(gameObject,"GasMesh");
		// The reference scales 0.024 and 0.02146 give factors of 1 for a body at those scales.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject,"SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject,"FenMo");
		for(int i = 0;i < 10;i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject,"KeLi" + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = name;
		labObj.showName = "ShiGuan" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;

		// Each size sets a prefab name and type. halfR is 0.03 in every case, and an unknown size
		// only logs an error, which leaves halfR at 0.
		switch(mlType)
		{
		case "01":
			labObj.prefabName = "CH-6-03 注射器"; //预制体名称
			labObj.type = "注射器";
			halfR = 0.03f;
			break;
		case "02":
			labObj.prefabName = "CH-6-04 圆柱体注射器塞子";
			labObj.type = "圆柱体注射器塞子";
			halfR = 0.03f;
			break;
		case "03":
			labObj.prefabName = "CH-6-05 注射器塞子";
			labObj.type = "注射器塞子";
			halfR = 0.03f;
			break;
		case "04":
			labObj.prefabName = "CH-6-06 注射器塞子";
			labObj.type = "注射器塞子";
			halfR = 0.03f;
			break;
		case "05":
			labObj.prefabName = "CH-6-10 注射器塞子";
			labObj.type = "注射器塞子";
			halfR = 0.03f;
			break;
		case "06":
			labObj.prefabName = "CH-6-12 注射器塞子";
			labObj.type = "注射器塞子";
			halfR = 0.03f;
			break;
		default:
			Debug.LogError("chm_chu_051_ShiGuan: unknown mlType");
			break;
		}

		// The starting pose saved here is reapplied to the transform at the end of Start.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Mass falls back to 1 when the object has no Rigidbody.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.mass = 1;
		}

		labObj.limitPXType = 2;//禁止x方向上的相对位移坐标，值为1或2禁止,
		labObj.limitPYType = 2;//禁止y方向上的相对位移坐标，值为1或2禁止,
		labObj.limitPZType = 2;//禁止z方向上的相对位移坐标，值为1或2禁止,
		// With a desktop x range of 0 to 1, the tube's x is limited to 0.03 to 0.97. y uses the
		// raw desktop bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,Lab3D.labScene.desktopMin.y,Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,Lab3D.labScene.desktopMax.y,Lab3D.labScene.desktopMax.z -halfR);
		labObj.limitEXType = 1;//禁止沿绕着X轴方向旋转，值为1或2时禁止,
		labObj.limitEYType = 1;//禁止沿绕着Y轴方向旋转，值为1或2时禁止,
		// z is the only rotation axis left unlimited, and it is the axis used for tilting, pouring
		// and shaking.
		labObj.limitEZType = 0;//禁止沿绕着z轴方向旋转，值为1或2时禁止,
		labObj.limitMinEulerAngles = new Vector3(0,0,0);
		labObj.limitVXType = 1;//禁止x速度，值为1或2禁止,
		labObj.limitVYType = 1;//禁止y速度，值为1或2禁止,
		labObj.limitVZType = 1;//禁止z速度，值为1或2禁止,
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;//禁止x角速度，值为1或2禁止,
		labObj.limitAVYType = 1;//禁止y角速度，值为1或2禁止,
		labObj.limitAVZType = 1; //禁止z角速度，值为1或2禁止,
		labObj.limitMinAngleVelocity = Vector3.zero;
		
		//属性连接设置
		Lab3D.LinkByProperty lp = new Lab3D.LinkByProperty();
		// The first link-by point is set on the mouth in UpdateLinkByPropertys. It accepts up to 3
		// links within ±0.03 on x and z and -0.06 to 0.04 on y.
		lp.linkType = "塞子连接";
		lp.linkNameSW = "ShiGuanKou";
		lp.maxLinkCount = 3;
		lp.rangeMin.x = -0.03f;
		lp.rangeMax.x = 0.03f;
		lp.rangeMin.y = -0.06f;
		lp.rangeMax.y = 0.04f;
		lp.rangeMin.z = -0.03f;
		lp.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(lp);

		// Second link-by point, also placed at the mouth. Its y window reaches 0.205 downward,
		// about the tube's length.
		lp = new Lab3D.LinkByProperty();
		lp.linkType = LabStringDBChem.s_QingDaoBottom;
		lp.linkNameSW = "Mixture";
		lp.maxLinkCount = 3;
		lp.rangeMin.x = -0.03f;
		lp.rangeMax.x = 0.03f;
		lp.rangeMin.y = -0.205f;
		lp.rangeMax.y = 0f;
		lp.rangeMin.z = -0.03f;
		lp.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(lp);
		
		// Link-to window on the Center child. The y half-range grows with size, from 0.04 for "01"
		// to 0.1 for "06", and the underscored ranges get the same values.
		Lab3D.LinkToProperty proCenter = new Lab3D.LinkToProperty();
		proCenter.linkType = "塞子连接";
		proCenter.linkNameSW = "Center";
		proCenter.position = gameObject.transform.position;
		proCenter.yRevType = 2;
		switch(mlType)
		{
		case "01":
			proCenter.rangeMin.y = -0.04f;
			proCenter.rangeMax.y = 0.04f;
			proCenter._rangeMin.y = -0.04f;
			proCenter._rangeMax.y = 0.04f;
			break;
		case "02":
			proCenter.rangeMin.y = -0.048f;
			proCenter.rangeMax.y = 0.048f;
			proCenter._rangeMin.y = -0.048f;
			proCenter._rangeMax.y = 0.048f;
			break;
		case "03":
			proCenter.rangeMin.y = -0.06f;
			proCenter.rangeMax.y = 0.06f;
			proCenter._rangeMin.y = -0.06f;
			proCenter._rangeMax.y = 0.06f;
			break;
		case "04":
			proCenter.rangeMin.y = -0.072f;
			proCenter.rangeMax.y = 0.072f;
			proCenter._rangeMin.y = -0.072f;
			proCenter._rangeMax.y = 0.072f;
			break;
		case "05":
			proCenter.rangeMin.y = -0.08f;
			proCenter.rangeMax.y = 0.08f;
			proCenter._rangeMin.y = -0.08f;
			proCenter._rangeMax.y = 0.08f;
			break;
		case "06":
			proCenter.rangeMin.y = -0.1f;
			proCenter.rangeMax.y = 0.1f;
			proCenter._rangeMin.y = -0.1f;
			proCenter._rangeMax.y = 0.1f;
			break;
		}
		proCenter.ryRevType = 1;
		proCenter.ry = 0f;
		proCenter.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(proCenter);
		
		// Takes index 1 of linkToPropertys. Apart from its variable name it gets the same settings
		// as index 0, and UpdateLinkToPropertys places both at Center.
		Lab3D.LinkToProperty proShiGuanKou = new Lab3D.LinkToProperty();
		proShiGuanKou.linkType = "塞子连接";
		proShiGuanKou.linkNameSW = "Center";
		proShiGuanKou.position = gameObject.transform.position;
		proShiGuanKou.yRevType = 2;
		switch(mlType)
		{
		case "01":
			proShiGuanKou.rangeMin.y = -0.04f;
			proShiGuanKou.rangeMax.y = 0.04f;
			proShiGuanKou._rangeMin.y = -0.04f;
			proShiGuanKou._rangeMax.y = 0.04f;
			break;
		case "02":
			proShiGuanKou.rangeMin.y = -0.048f;
			proShiGuanKou.rangeMax.y = 0.048f;
			proShiGuanKou._rangeMin.y = -0.048f;
			proShiGuanKou._rangeMax.y = 0.048f;
			break;
		case "03":
			proShiGuanKou.rangeMin.y = -0.06f;
			proShiGuanKou.rangeMax.y = 0.06f;
			proShiGuanKou._rangeMin.y = -0.06f;
			proShiGuanKou._rangeMax.y = 0.06f;
			break;
		case "04":
			proShiGuanKou.rangeMin.y = -0.072f;
			proShiGuanKou.rangeMax.y = 0.072f;
			proShiGuanKou._rangeMin.y = -0.072f;
			proShiGuanKou._rangeMax.y = 0.072f;
			break;
		case "05":
			proShiGuanKou.rangeMin.y = -0.08f;
			proShiGuanKou.rangeMax.y = 0.08f;
			proShiGuanKou._rangeMin.y = -0.08f;
			proShiGuanKou._rangeMax.y = 0.08f;
			break;
		case "06":
			proShiGuanKou.rangeMin.y = -0.1f;
			proShiGuanKou.rangeMax.y = 0.1f;
			proShiGuanKou._rangeMin.y = -0.1f;
			proShiGuanKou._rangeMax.y = 0.1f;
			break;
		}
		proShiGuanKou.ryRevType = 1;
		proShiGuanKou.ry = 0f;
		proShiGuanKou.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(proShiGuanKou);
		
		// Index 2 stays at the object's own position. It is the only link-to entry with no trigger
		// check and with all three axes set to type 1.
		Lab3D.LinkToProperty proJieTouTongTop = new Lab3D.LinkToProperty();
		proJieTouTongTop.linkType = "塞子连接";
		proJieTouTongTop.linkNameSW = LabStringDBChem.s_QingDaoBottom;
		proJieTouTongTop.position = gameObject.transform.position;
		proJieTouTongTop.xRevType = 1;
		proJieTouTongTop.yRevType = 1;
		proJieTouTongTop.zRevType = 1;
		proJieTouTongTop.rangeMin = new Vector3(0,0,0);
		proJieTouTongTop.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(proJieTouTongTop);

		Lab3D.AddTCBoxA(labObj,"Center");
		// intDates[0] holds the requested tilt angle. Update reads it as 0, -45, -95 or 180, and
		// it starts at 0, upright.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = false;
		
		//菜单设置
		labObj.labMenu = new LabMenu();
		// The menu position scales with the body width, so a factor of 2 puts it at (60, 60, 0).
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX,30 * initMeshScaleX,0);
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = "打开";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "倒置";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "震荡";
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = "旋转";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "冷凝";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "加冰水";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "加热";
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = "拿起";
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = "弹空气";
		labObj.labMenu.iMenuState[8] = 2;
		// Registering with Lab3D.labObjs makes this record findable by the other lab objects.
		labObj.settingDialogName = LabStringDBChem.s_ShiGuan;

		Lab3D.labObjs.Add(labObj);
	}
	
	
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    void Start ()
	{
		GmeQingDaoBottom.SetActive(true);
		// Looked up in Start rather than Awake, presumably so that the other object's Awake has
		// already registered it; Update dereferences LabFenCeng on every frame.
		LabFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;
		psParticleSteam.Stop();

		// HRStep holds 10 rows. Column 0 is multiplied by the y factor and column 1 by the x
		// factor, and CreatInitMesh is called right after it is filled.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount,2];
		labObj.labRongQi.HRStep[0,0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep[0,1] = 0.0031f * initMeshScaleX;
		labObj.labRongQi.HRStep[1,0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep[1,1] = 0.0062f * initMeshScaleX;
		labObj.labRongQi.HRStep[2,0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep[2,1] = 0.0075f * initMeshScaleX;
		labObj.labRongQi.HRStep[3,0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep[3,1] = 0.0085f * initMeshScaleX;
		labObj.labRongQi.HRStep[4,0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep[4,1] = 0.00935f * initMeshScaleX;
		labObj.labRongQi.HRStep[5,0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep[5,1] = 0.01f * initMeshScaleX;
		labObj.labRongQi.HRStep[6,0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep[6,1] = 0.0106f * initMeshScaleX;
		labObj.labRongQi.HRStep[7,0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep[7,1] = 0.0111f * initMeshScaleX;
		labObj.labRongQi.HRStep[8,0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep[8,1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep[9,0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep[9,1] = 0.0113f * initMeshScaleX;
		
		labObj.labRongQi.CreatInitMesh(true, true, true);

		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount,2];
		labObj.labRongQi.HVStep[0,0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0,1] = 0;
		labObj.labRongQi.HVStep[1,0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1,1] = 98f * initmlScale;

		// QDStep rows pair an angle in column 0, falling from 90 to 30, with a volume in column 1,
		// rising from 0 to 98 * initmlScale.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];
		labObj.labRongQi.QDStep[0,0] = 90;
		labObj.labRongQi.QDStep[0,1] = 0;
		labObj.labRongQi.QDStep[0,2] = 0;
		labObj.labRongQi.QDStep[1,0] = 85;
		labObj.labRongQi.QDStep[1,1] = 30 * initmlScale;
		labObj.labRongQi.QDStep[1,2] = 0;
		labObj.labRongQi.QDStep[2,0] = 80;
		labObj.labRongQi.QDStep[2,1] = 60 * initmlScale;
		labObj.labRongQi.QDStep[2,2] = 0;
		labObj.labRongQi.QDStep[3,0] = 75;
		labObj.labRongQi.QDStep[3,1] = 80 * initmlScale;
		labObj.labRongQi.QDStep[3,2] = 0;
		labObj.labRongQi.QDStep[4,0] = 70;
		labObj.labRongQi.QDStep[4,1] = 90 * initmlScale;
		labObj.labRongQi.QDStep[4,2] = 0;
		labObj.labRongQi.QDStep[5,0] = 30;
		labObj.labRongQi.QDStep[5,1] = 98 * initmlScale;
		labObj.labRongQi.QDStep[5,2] = 0;

		// QDSolidStep is symmetric. The angles -95.1 and 95.1 are paired with x offsets of equal
		// size and opposite sign, and angle 0 is paired with 0.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
		labObj.labRongQi.QDSolidStep[0,0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0,1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1,0] = 0;
		labObj.labRongQi.QDSolidStep[1,1] = 0;
		labObj.labRongQi.QDSolidStep[2,0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2,1] = -0.0115f * initMeshScaleX;

		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0,0.002f * initMeshScaleY,0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0,0.1988f * initMeshScaleY,0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1,1] * 1e-06f;
		// Runs after fMaxV is set, because it takes the container whose capacity was just
		// assigned.
		LabRongQi.initGasDX(labObj.chemContainer);
		
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0,0.001f,0);
		
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0,0.001f,0);
		
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0,0.01f,0);
		
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0,0.01f,0);
		
		// Each particle system's emission and shape modules are cached in labRongQi and the system
		// is stopped, so nothing emits until the drawing code starts it.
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
		
		// Reapplies the pose saved in Awake: the rotation is reset to identity and then rotated by
		// the saved Euler angles.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if(labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		// Link positions are set before the first Update so that link checks start from the
		// current pose. Update is then called directly so the first frame's state is applied at
		// once.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void OnTriggerEnter(Collider other)
	{
		// Only colliders on the link layer are recorded; they are the candidates for linking.
		if(other.gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	void OnTriggerExit(Collider other)
	{
		// Only the first entry that matches the collider is removed.
		if(other.gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr))
		{
			for(int i = 0;i < labObj.gmeLinkByColliders.Count;i++)
			{
				if(labObj.gmeLinkByColliders[i] == other.gameObject)
				{
					labObj.gmeLinkByColliders.RemoveAt(i);
					break;
				}
			}
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
	{
		// The last argument is 0 for both bubble systems, and 1 and 2 for the two FennerelDian
		// systems.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao,labObj,gmePSQiPaoTypeA.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA,labObj,gmePSFennerelDianTypeA.transform.localPosition,1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB,labObj,gmePSFennerelDianTypeB.transform.localPosition,2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
	{
		// The pouring flag is mirrored onto the companion object every frame. While pouring, that
		// object is forced to the same angle and fully redrawn.
		LabFenCeng.labRongQi.isQingDao = labObj.labRongQi.isQingDao;
		if(labObj.labRongQi.isQingDao)
		{
			LabFenCeng.labRongQi.isForceDeg = true;
			LabFenCeng.intDates[0] = labObj.intDates[0];
			LabFenCeng.labRongQi.forceDeg = labObj.intDates[0];
			LabFenCeng.labRongQi.isReDrawAll = true;
		}
		// The companion's bottom piece is shown exactly when this tube's own bottom piece is
		// hidden.
		GmeQingDaoBottomGenCeng.SetActive(!GmeQingDaoBottom.activeSelf);

		// While this tube is being dragged (link layer with mouseState 1), the companion is
		// parented to it and centred on x and z, keeping its local y; at other times it is
		// detached.
		if(gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr) && Lab3D.mouseState == 1)
		{
			gmeFenCeng.transform.parent = transform;
			gmeFenCeng.transform.localPosition = new Vector3(0, gmeFenCeng.transform.localPosition.y, 0);
		}
		else
		{
			gmeFenCeng.transform.parent = null;
		}

		// When liquid is present and the container has both water above 0 and NaCl above 0, the
		// whole NaCl amount is sent to the companion's container. With no liquid, the own bottom
		// piece is turned back on.
		if(labObj.labRongQi.liquidHeight > 0)
		{
			if(labObj.chemContainer.GetYPIndex("H2O") != -1)
			{
				float ypWater = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2O")];
				if(ypWater > 0 && labObj.chemContainer.GetYPIndex(LabStringDBChem.s_NaCl) != -1)
				{
					float yp = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(LabStringDBChem.s_NaCl)];
					if(yp > 0)
					{
						LabRongQi.SendYPBySymbol(LabStringDBChem.s_NaCl,labObj.chemContainer,LabFenCeng.chemContainer,yp,true);
					}
				}
			}
		}
		else
		{
			GmeQingDaoBottom.SetActive(true);
		}

		// The sealed flag is recomputed each frame. It becomes true only when the first linked
		// "SaiZi" object that has its own links sits within 0.001 of the mouth; the loop stops at
		// that first match whatever the distance.
		labObj.chemContainer.isMiFeng = false;
		for(int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject otherLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			if(otherLabObj.name.StartsWith("SaiZi") && otherLabObj.linkedBys.Count > 0)
			{
				if(Vector3.Distance(linkByCenterShiGuanKou.transform.position, otherLabObj.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}

		// Any tilt other than 0 or 180 turns off link-to entry 0.
		if(labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}

		// Menu states are rebuilt only while the menu is enabled and auto-controlled. An entry
		// whose state is -1 is left as it is.
		if(labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 is enabled only if the tube is unsealed, not pouring, not inverted, and
			// linked to nothing except at most one RongQiBottom link.
			if(labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;
				if(labObj.chemContainer.isMiFeng)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.linkedBys.Count > 0)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState[0] = 0;
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != LabStringDBChem.s_RongQiBottom)
					labObj.labMenu.iMenuState[0] = 0;
			}
			// Entry 1 is enabled only while the tube is inverted or pouring.
			if(labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if(!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[1] = 0;
			}
			if(labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;
				if(labObj.linkedTos.Count > 1)
					labObj.labMenu.iMenuState[2] = 0;
				if(labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != LabStringDBChem.s_RongQiBottom)
					labObj.labMenu.iMenuState[2] = 0;
			}
		}

		// Pouring releases the forced angle and records 180. Otherwise, when the tube is not
		// shaking and the requested angle is 0, -45 or -95, the tube is snapped if it is more than
		// 1 degree away from that angle. For example, a request of -45 with forceDeg at 0 gives |0
		// + 45| = 45 > 1.
		if(labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180;
		}
		else if(!labObj.labRongQi.isZhenDang)
		{
			if((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
			   || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
			   || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1))
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = labObj.intDates[0];
				// The pivot sits halfway up to the pour point. The current z angle is rotated out
				// about it first, and then the target angle is applied about the same point.
				Vector3 relateToCenterPosition = new Vector3(0,labObj.labRongQi.qingDaoPoint.y/2,0);
				Vector3 position = gameObject.transform.TransformPoint(relateToCenterPosition);
				labObj.gmeObj.transform.RotateAround(position, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(position, Vector3.forward, labObj.intDates[0]);
			}
		}

		// At -95, when not pouring and with nothing linked to it, the liquid is cleared.
		if(!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		labObj.labRongQi.DrawAll(labObj,ref gmeLiquidMesh,ref gmeGasMesh,ref gmeSolidMeshFenMo,ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj,ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj,ref gmePSFennerelDianTypeA,ref gmePSFennerelDianTypeB);
		// No steam is drawn while the tube is sealed.
		if(labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		// Pouring and overflow handling run after the draw calls.
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);

		// While dragged, the body floats with gravity off, sleeping, and with zero velocity.
		// Otherwise its saved flags are restored and only vertical velocity is kept.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if(gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr) && Lab3D.mouseState == 1)
		{
			if(rigidbody != null)
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = false;
				rigidbody.Sleep();
				rigidbody.velocity = new Vector3(0, 0, 0);
			}
		}
		else if(rigidbody != null)
		{
			rigidbody.useGravity = labObj.isUseGravity;
			rigidbody.isKinematic = labObj.isKinematic;
			rigidbody.WakeUp();
			rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
		}

		if(Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A shake starts only when nothing is linked to the tube, or its only link is a
		// RongQiBottom link. Otherwise the request is cancelled.
		if(labObj.labRongQi.isZhenDang && !isShaking)
		{
			if(labObj.linkedBys.Count == 0
			   && (labObj.linkedTos.Count == 0
			       || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == LabStringDBChem.s_RongQiBottom)))
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;
				// The shake pivot is raised by the size number times 0.0075, so "03" gives 0.0225.
				Vector3 position = gameObject.transform.position + new Vector3(0,float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
				gmeShake = Instantiate(Resources.Load("Prefabs/chm_chu_051_ShiGuan_Shake"),position,Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		if(isShaking)
		{
			// After lifeTimeZD the saved pose is restored, the shake object is destroyed and the
			// flag is cleared.
			if(Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// Each frame the tube is re-parented, the shake object's z angle is stepped by
				// speedZD * deltaTime, turning at maxRadZD and minRadZD, and the local rotation is
				// zeroed so the tube takes the shake's angle. The tube is then detached and keeps
				// that world pose.
				gameObject.transform.parent = gmeShake.transform;
				if(labObj.labRongQi.boolZD)
				{
					// An angle above 180 is negated before stepping continues.
					if(labObj.labRongQi.currentRadZD > 180)
					{
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if(labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0,0,labObj.labRongQi.currentRadZD);
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0,0,labObj.labRongQi.currentRadZD);
					}
				}
				else
				{
					if(labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
					{
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0,0,labObj.labRongQi.currentRadZD);
					}
					else
					{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
						gmeShake.transform.eulerAngles = new Vector3(0,0,labObj.labRongQi.currentRadZD);
					}
				}
				gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				gameObject.transform.parent = null;
			}
		}

		// Pouring or shaking turns off every link-by entry and every link-to entry except
		// RongQiBottom ones. Otherwise all are turned back on, apart from entry 0 at tilted
		// angles.
		if(labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach(var item in labObj.linkByPropertys)
			{
				item.isEnable = false;
			}
			foreach(var item in labObj.linkToPropertys)
			{
				if(item.linkType != LabStringDBChem.s_RongQiBottom)
					item.isEnable = false;
			}
		}
		else
		{
			foreach(var item in labObj.linkByPropertys)
			{
				item.isEnable = true;
			}
			foreach(var item in labObj.linkToPropertys)
			{
				item.isEnable = true;
			}
			if(labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
			{
				labObj.linkToPropertys[0].isEnable = false;
			}
		}

		// Link points are refreshed before Lab3D.UpdateLinkTos so it sees the current pose. The
		// transform is then moved to its links and clamped, and the points are refreshed again to
		// match the moved transform.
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
		// Both link-by entries sit at the mouth.
		if(linkByCenterShiGuanKou == null) return;
		
		labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
		labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
	{
		// This indexes four link-to entries, but Awake adds only three directly; it is called from
		// Start, after Awake's Lab3D.AddTCBoxA call.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
	{
		// Links do not move the tube while it is being dragged.
		if(gameObject.layer == LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr) && Lab3D.mouseState == 1)
			return;
		List<Lab3D.LinkedTo> enumeratorLinkedTo = labObj.linkedTos;
		foreach (Lab3D.LinkedTo item in enumeratorLinkedTo)
		{
			// A non-RongQiBottom link makes the body kinematic and snaps it to the link point plus
			// the stored offset. For other link types the world offset of Center is also
			// subtracted, so that Center lands on the point.
			if(item.linkType != LabStringDBChem.s_RongQiBottom)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if(item.linkType == "塞子连接")
					labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
				else
					labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - transform.TransformVector(linkToCenter.transform.localPosition);
				continue;
			}
			
			// A RongQiBottom link only aligns z with the linked object, and only when the tube is
			// on the link layer or this is its only link.
			if(labObj.gmeObj.layer != LayerMask.NameToLayer(Lab3D.LinkColliderLayerStr) && labObj.linkedTos.Count != 1)
				continue;
			
			if(Lab3D.FindLabObjectByGuid(item.guid) == null) continue;
			
			GameObject item2 = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,labObj.gmeObj.transform.position.y,item2.transform.position.z);
		}
	}
}
