/*
 * Sets up and runs one glass container in the lab scene. Awake reads the object's name prefix to
 * pick one of six capacities and renames the object. It then builds a LabObjectChem record with
 * movement limits, link slots and a ten-entry menu, and registers that record in Lab3D.labObjs.
 * Start fills the labRongQi profile tables, scaled from the Body transform, and caches the
 * particle systems. Each Update sets reaction speed, sealing, menu states and forced tilt, redraws
 * contents and particles, runs the shake motion, and turns link slots on or off before refreshing
 * link positions around Lab3D.UpdateLinkTos. labObj is the state that every method here shares
 * with Lab3D.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class chm_zenvano_093_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts and written back when the shake time runs out.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
	/// <summary>
	/// Child whose localScale gives initMeshScaleX and initMeshScaleY; Update switches its
	/// renderer's shadow mode every frame.
	/// </summary>
	private GameObject gmeBody;

	/// <summary>
	/// Its world position feeds link-to entries 0, 1 and 3, and its local offset is subtracted when
	/// following a non-CP link.
	/// </summary>
	private GameObject linkToCenter;
	/// <summary>
	/// Mouth point: both link-by slots are placed here, and a linked object within 0.001 of it
	/// seals the container.
	/// </summary>
	private GameObject linkByCenterShiGuanKou;

	/// <summary>
	/// Shake prefab instance that parents this object for part of each frame while shaking; it is
	/// destroyed when the shake ends.
	/// </summary>
	private GameObject gmeShake;
	/// <summary>
	/// The original liquid child, moved 100 units along x in Awake after a copy is made; DrawAll
	/// gets it by ref.
	/// </summary>
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Body scale x divided by 0.024, so a Body x scale of 0.048 gives 2; horizontal profile values
	/// are multiplied by it.
	/// </summary>
	private float initMeshScaleX;
	/// <summary>
	/// Body scale y divided by 0.02146; vertical profile values are multiplied by it.
	/// </summary>
	private float initMeshScaleY;
	/// <summary>
	/// fml / 98.125, so 100ml gives 1 and 05ml gives 6.28 / 98.125 ≈ 0.064; volume columns of the
	/// tables are multiplied by it.
	/// </summary>
	private float initmlScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten children looked up as "Solid Mesh_0" to "Solid Mesh_9" and passed to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Assigned in the inspector; stopped in Start and whenever the container is sealed, otherwise
	/// driven by DrawZhengQi.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;

	/// <summary>
	/// Record shared with Lab3D: links, menu, chemistry and container drawing all go through it.
	/// </summary>
	private LabObjectChem labObj;

	/// <summary>
	/// Capacity key, "05ml" to "100ml"; it selects the prefab name and link ranges, and its first
	/// two characters set the shake pivot height.
	/// </summary>
	private string mlType;
	/// <summary>
	/// Capacity in ml for the matched prefix; it stays 0 when no prefix matches.
	/// </summary>
	private float fml;

	/// <summary>
	/// Margin taken off the desktop bounds in x and z; every known capacity sets it to 0.03.
	/// </summary>
	private float halfR;
	/// <summary>
	/// Time.time when the current shake began, compared with lifeTimeZD.
	/// </summary>
	private float startTimeZD;
	/// <summary>
	/// True from the frame a shake starts until lifeTimeZD has passed.
	/// </summary>
	private bool isShaking;

	/// <summary>
	/// Second container assigned in the inspector; Start looks up its record, and Update keeps it
	/// at local zero and forwards the "分层" volume to it.
	/// </summary>
	public GameObject gmeFenCengShape;
	private LabObjectChem labFenCengShape;
	/// <summary>
	/// Last "分层" volume forwarded to the shape, so only the change is added. Example: 2 to 5 adds 3
	/// and stores 5.
	/// </summary>
	private float vFenCeng;
	/// <summary>
	/// MeshFilter of the original liquid child; its mesh is the source that CreatCutMesh cuts into
	/// mesh_Copy.
	/// </summary>
	private MeshFilter mesh;
	private Material liquidMaterial;
	private Material fenCengMaterial;

	bool isShaked;
	/// <summary>
	/// Copy of the liquid child made before the original is moved, parented to this object at its
	/// position.
	/// </summary>
	private GameObject gameCopy;
	Mesh mesh_Copy;

#pragma warning disable 414 // The private field is assigned but its value is never used

	/// <summary>
	/// Runs before any Start. It must leave labObj fully registered, because Start in this and
	/// other scripts searches Lab3D.labObjs.
	/// </summary>
	private void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_qipao_A");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_qipao_B");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_chendian_A");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_chendian_B");

		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToParentCenter");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenterShiGuanKou");

		// Each branch sets the capacity key and ml value, then appends a post-incremented global
		// counter so every instance gets a distinct name. If no prefix matches, mlType stays null
		// and the switch below falls to its default log.
		if (gameObject.name.StartsWith("guanxing_jingmicai_pojingshiguan_"))
		{
			mlType = "05ml";
			fml = 6.28f;
			//修改名
			gameObject.name = "guanxing_jingmicai_pojingshiguan_QueBang"
								+ Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("guanxing_jingmicai_YouLiHeshiguan_"))
		{
			mlType = "10ml";
			fml = 10.85f;
			gameObject.name = "guanxing_jingmicai_YouLiHeshiguan_QueBang"
								+ Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("guanxing_jingmicai_JinYuanguandao_"))
		{
			mlType = "20ml";
			fml = 21.2f;
			gameObject.name = "guanxing_jingmicai_JinYuanguandao_QueBang"
								+ Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("guanxing_jingmicai_gaoxingkouping_"))
		{
			mlType = "35ml";
			fml = 36.6f;
			gameObject.name = "guanxing_jingmicai_gaoxingkouping_QueBang"
								+ Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("guanxing_jingmicai_diguandao_"))
		{
			mlType = "50ml";
			fml = 50.24f;
			gameObject.name = "guanxing_jingmicai_diguandao_QueBang"
								+ Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("guanxing_jingmicai_ribingnao_"))
		{
			mlType = "100ml";
			fml = 98.125f;
			gameObject.name = "guanxing_jingmicai_ribingnao_QueBang"
								+ Lab3D.ObjNameNO++;
		}

		// A child starting with "Liquid" must exist; its MeshFilter and material are read right
		// away.
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Liquid");
		mesh = gmeLiquidMesh.GetComponent<MeshFilter>();
		liquidMaterial = gmeLiquidMesh.GetComponent<MeshRenderer>().material;
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Gas");

		// The copy stays at this object's position while the original moves 100 units along x, so
		// the two are never at the same spot.
		gameCopy = GameObject.Instantiate(gmeLiquidMesh, transform.position, Quaternion.identity, transform);
		mesh_Copy = gameCopy.GetComponent<MeshFilter>().mesh;
		gmeLiquidMesh.transform.position += new Vector3(100, 0, 0);

		// Body dimensions relative to 0.024 and 0.02146; every profile length in Start is
		// multiplied by these.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;

		//对附件继续操作
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid Mesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid Mesh_Fenmo");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid Mesh_" + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
		labObj.name = gameObject.name;
		// ObjNameNO - 1 is the number just used in the rename, so the display name and object name
		// share a suffix.
		labObj.showName = "量筒0"
						+ (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;

		// All six cases give the same type and halfR; only the prefab name differs.
		switch (mlType)
		{
			case "05ml":
				labObj.prefabName = "guanxing_jingmicai_pojingshiguan";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			case "10ml":
				labObj.prefabName = "guanxing_jingmicai_YouLiHeshiguan";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			case "20ml":
				labObj.prefabName = "guanxing_jingmicai_JinYuanguandao";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			case "35ml":
				labObj.prefabName = "guanxing_jingmicai_gaoxingkouping";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			case "50ml":
				labObj.prefabName = "guanxing_jingmicai_diguandao";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			case "100ml":
				labObj.prefabName = "guanxing_jingmicai_ribingnao";
				labObj.type = Lab3D.LabType.guandao.ToString();
				halfR = 0.03f;
				break;
			default:
				Debug.LogError("====No ml Type!======");
				break;
		}

		// Initial transform kept on the record; Start writes it back before the first placement.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		// Mass comes from the Rigidbody when there is one, otherwise 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.mass = 1;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2; //不允许Z方向穿墙
		// Allowed position is the desktop box shrunk by halfR in x and z only. Example:
		// desktopMin.x of 0 becomes 0.03.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
			Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
			Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;  //不允许通过旋转穿墙
		labObj.limitMinAngleVelocity = Vector3.zero;

		// First of two identical link-by slots at the mouth, each taking one link within ±0.02 in
		// x and z and -0.05 to 0.03 in y. UpdateLinkByPropertys keeps both at the mouth position.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = Lab3D.link_type_TC_CP_SW;
		linkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.02f;
		linkByProperty.rangeMax.x = 0.02f;
		linkByProperty.rangeMin.y = -0.05f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.02f;
		linkByProperty.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty);

		Lab3D.LinkByProperty linkByProperty2 = new Lab3D.LinkByProperty();
		linkByProperty2.linkType = Lab3D.link_type_TC_CP_SW;
		linkByProperty2.linkNameSW = "LinkByCenterShiGuanKou";
		linkByProperty2.maxLinkCount = 1;
		linkByProperty2.rangeMin.x = -0.02f;
		linkByProperty2.rangeMax.x = 0.02f;
		linkByProperty2.rangeMin.y = -0.05f;
		linkByProperty2.rangeMax.y = 0.03f;
		linkByProperty2.rangeMin.z = -0.02f;
		linkByProperty2.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByProperty2);

		// Link-to entry 0. Its y range is symmetric and grows with capacity, from ±0.04 for 05ml
		// to ±0.1 for 100ml. The plain and underscored ranges get the same values.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = Lab3D.link_type_TC_SW;
		linkToProperty.linkNameSW = "LinkToParentCenter";
		linkToProperty.position = gameObject.transform.position;
		linkToProperty.yRevType = 2;
		if (mlType == "05ml")
		{
			linkToProperty.rangeMin.y = -0.04f;
			linkToProperty.rangeMax.y = 0.04f;
			linkToProperty._rangeMin.y = -0.04f;
			linkToProperty._rangeMax.y = 0.04f;
		}
		else if (mlType == "10ml")
		{
			linkToProperty.rangeMin.y = -0.048f;
			linkToProperty.rangeMax.y = 0.048f;
			linkToProperty._rangeMin.y = -0.048f;
			linkToProperty._rangeMax.y = 0.048f;
		}
		else if (mlType == "20ml")
		{
			linkToProperty.rangeMin.y = -0.06f;
			linkToProperty.rangeMax.y = 0.06f;
			linkToProperty._rangeMin.y = -0.06f;
			linkToProperty._rangeMax.y = 0.06f;
		}
		else if (mlType == "35ml")
		{
			linkToProperty.rangeMin.y = -0.072f;
			linkToProperty.rangeMax.y = 0.072f;
			linkToProperty._rangeMin.y = -0.072f;
			linkToProperty._rangeMax.y = 0.072f;
		}
		else if (mlType == "50ml")
		{
			linkToProperty.rangeMin.y = -0.08f;
			linkToProperty.rangeMax.y = 0.08f;
			linkToProperty._rangeMin.y = -0.08f;
			linkToProperty._rangeMax.y = 0.08f;
		}
		else if (mlType == "100ml")
		{
			linkToProperty.rangeMin.y = -0.1f;
			linkToProperty.rangeMax.y = 0.1f;
			linkToProperty._rangeMin.y = -0.1f;
			linkToProperty._rangeMax.y = 0.1f;
		}
		linkToProperty.ryRevType = 1;
		linkToProperty.ry = 0;
		linkToProperty.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToProperty);

		// Link-to entry 1: the same ranges as entry 0, with the link type TC_SJB_SW.
		Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
		linkToProperty2.linkType = Lab3D.link_type_TC_SJB_SW;
		linkToProperty2.linkNameSW = "LinkToParentCenter";
		linkToProperty2.position = gameObject.transform.position;
		linkToProperty2.yRevType = 2;
		if (mlType == "05ml")
		{
			linkToProperty2.rangeMin.y = -0.04f;
			linkToProperty2.rangeMax.y = 0.04f;
			linkToProperty2._rangeMin.y = -0.04f;
			linkToProperty2._rangeMax.y = 0.04f;
		}
		else if (mlType == "10ml")
		{
			linkToProperty2.rangeMin.y = -0.048f;
			linkToProperty2.rangeMax.y = 0.048f;
			linkToProperty2._rangeMin.y = -0.048f;
			linkToProperty2._rangeMax.y = 0.048f;
		}
		else if (mlType == "20ml")
		{
			linkToProperty2.rangeMin.y = -0.06f;
			linkToProperty2.rangeMax.y = 0.06f;
			linkToProperty2._rangeMin.y = -0.06f;
			linkToProperty2._rangeMax.y = 0.06f;
		}
		else if (mlType == "35ml")
		{
			linkToProperty2.rangeMin.y = -0.072f;
			linkToProperty2.rangeMax.y = 0.072f;
			linkToProperty2._rangeMin.y = -0.072f;
			linkToProperty2._rangeMax.y = 0.072f;
		}
		else if (mlType == "50ml")
		{
			linkToProperty2.rangeMin.y = -0.08f;
			linkToProperty2.rangeMax.y = 0.08f;
			linkToProperty2._rangeMin.y = -0.08f;
			linkToProperty2._rangeMax.y = 0.08f;
		}
		else if (mlType == "100ml")
		{
			linkToProperty2.rangeMin.y = -0.1f;
			linkToProperty2.rangeMax.y = 0.1f;
			linkToProperty2._rangeMin.y = -0.1f;
			linkToProperty2._rangeMax.y = 0.1f;
		}
		linkToProperty2.ryRevType = 1;
		linkToProperty2.ry = 0;
		linkToProperty2.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToProperty2);

		// Link-to entry 2, a CP link named "LinkToCenterCP". Its position tracks this object's own
		// position, and it is not checked by trigger.
		Lab3D.LinkToProperty linkToProperty3 = new Lab3D.LinkToProperty();
		linkToProperty3.linkType = Lab3D.link_type_TC_CP_SW;
		linkToProperty3.linkNameSW = "LinkToCenterCP";
		linkToProperty3.position = gameObject.transform.position;
		linkToProperty3.xRevType = 1;
		linkToProperty3.yRevType = 1;
		linkToProperty3.zRevType = 1;
		linkToProperty3.rangeMin = new Vector3(0, 0, 0);
		linkToProperty3.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToProperty3);

		// UpdateLinkToPropertys writes linkToPropertys[3], so at least four entries must exist by
		// then; the three added above are indices 0 to 2.
		Lab3D.AddTCBoxA(labObj, "LinkToParentCenter");
		// intDates[0] is the target tilt in degrees. Update handles 0, -45, -95 and 180, and snaps
		// the object to it.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = true;

		// Menu offset scales with initMeshScaleX. Entries left at -1 are skipped by the
		// auto-control block in Update, so with these values only entry 2 is recomputed there.
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = "拿起试管";
		labObj.labMenu.iMenuState[0] = -1;
		labObj.labMenu.strMenu[1] = "放桌面";
		labObj.labMenu.iMenuState[1] = -1;
		labObj.labMenu.strMenu[2] = "倒出液体";
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = "加入固体";
		labObj.labMenu.iMenuState[3] = -1;
		labObj.labMenu.strMenu[4] = "摇晃方向与试管一致";
		labObj.labMenu.iMenuState[4] = -1;
		labObj.labMenu.strMenu[5] = "搅动";
		labObj.labMenu.iMenuState[5] = -1;
		labObj.labMenu.strMenu[6] = "制取变化";
		labObj.labMenu.iMenuState[6] = -1;
		labObj.labMenu.strMenu[7] = "清空液体";
		labObj.labMenu.iMenuState[7] = -1;
		labObj.labMenu.strMenu[8] = "清空固体";
		labObj.labMenu.iMenuState[8] = -1;
		labObj.labMenu.strMenu[9] = "删 除";
		labObj.labMenu.iMenuState[9] = -1;

		labObj.settingDialogName = "ShiGuanSetting";

		// Registration makes the record visible to Lab3D and to the Start search of other
		// containers.
		Lab3D.labObjs.Add(labObj);
	}

	/// <summary>
	/// Scene Awakes run before any Start, so the record for gmeFenCengShape is already in
	/// Lab3D.labObjs when this searches it.
	/// </summary>
	void Start()
	{
		labObj.chemContainer.fanYingSpeed = 0;

		// If no record belongs to gmeFenCengShape, labFenCengShape stays null.
		foreach (LabObject lo in Lab3D.labObjs)
		{
			if (lo.gmeObj == gmeFenCengShape)
			{
				labFenCengShape = lo as LabObjectChem;
				fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(gmeFenCengShape, "Liquid").GetComponent<MeshRenderer>().material;
			}
		}

		psParticleSteam.Stop();

		// Ten profile rows for CreatInitMesh. Column 0 rises from 0.002 to 0.1991 and is scaled by
		// initMeshScaleY; column 1 is scaled by initMeshScaleX.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
		labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
		labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
		labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
		labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
		labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
		labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
		labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
		labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
		labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
		labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
		labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
		labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
		labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
		labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
		labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
		labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
		labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
		labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Two rows pairing a height with a volume. The top volume is 98 * initmlScale, which is 98
		// for 100ml and about 6.27 for 05ml.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

		// Six rows whose angle falls from 90 to 30 while column 1 rises from 0 to 98 *
		// initmlScale.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90;
		labObj.labRongQi.QDStep[0, 1] = 0;
		labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 85;
		labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
		labObj.labRongQi.QDStep[1, 2] = 0;
		labObj.labRongQi.QDStep[2, 0] = 80;
		labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
		labObj.labRongQi.QDStep[2, 2] = 0;
		labObj.labRongQi.QDStep[3, 0] = 75;
		labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
		labObj.labRongQi.QDStep[3, 2] = 0;
		labObj.labRongQi.QDStep[4, 0] = 70;
		labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
		labObj.labRongQi.QDStep[4, 2] = 0;
		labObj.labRongQi.QDStep[5, 0] = 30;
		labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
		labObj.labRongQi.QDStep[5, 2] = 0;

		// Three rows symmetric about 0: ±95.1 paired with ∓0.0115 * initMeshScaleX.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0;
		labObj.labRongQi.QDSolidStep[1, 1] = 0;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

		// qingDaoPoint.y also sets the pivot height that Update uses when it snaps the tilt.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

		// Maximum volume is the top HVStep volume times 1e-6, e.g. 98 gives 9.8e-5. It has to be
		// set before initGasDX reads the container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

		// For each of the four particle systems, the emission and shape modules are cached and
		// emission is stopped until the drawing code starts it.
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

		// Rotation is rebuilt from identity plus Rotate(eulerAngles0), so any rotation set on the
		// object before Start is discarded.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Awake sets isRigidbody to true, so a Rigidbody component is required here.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// Clamps and link positions are settled, then one Update runs so the first frame is
		// already drawn.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Update();
	}

	/// <summary>
	/// Order matters: state and menu first, then drawing, then motion, then link slots. Link
	/// positions are refreshed both before and after FixPosition, because FixPosition can move the
	/// object.
	/// </summary>
	private void Update()
	{
		// Only Start sets fanYingSpeed to 0, so once shaking or a temperature above 35 sets it to
		// 1, it stays 1.
		if (labObj.labRongQi.isZhenDang || labObj.chemContainer.wendu > 35f)
		{
			labObj.chemContainer.fanYingSpeed = 1;
		}

		if (gmeFenCengShape.activeSelf)
		{
			gmeFenCengShape.transform.localPosition = Vector3.zero;
			gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
		}

		// GetYPIndex returns -1 when "分层" is absent; otherwise any change in its volume is added
		// to the shape's container as a difference.
		if (labObj.chemContainer.GetYPIndex("分层") != -1
			&& vFenCeng != labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("分层")])
		{
			labFenCengShape.chemContainer.AddYP_By_ml("分层",
				labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("分层")] - vFenCeng);

			vFenCeng = labObj.chemContainer.yp_tiji[labObj.chemContainer.GetYPIndex("分层")];
		}

		// Sealing is worked out again each frame. Only the first linked-by object named
		// "guanxing_xiaoheliutou_" that itself has links is checked, and it seals when it lies
		// within 0.001 of the mouth.
		labObj.chemContainer.isMiFeng = false;

		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject lo = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

			if (lo.name.StartsWith("guanxing_xiaoheliutou_") && lo.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position,
					lo.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}

				break;
			}
		}

		// Outside the 0 and 180 tilts, the first link-to entry is disabled here, and again after
		// the block below enables the rest.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}

		// Each entry not at -1 starts at its default state and drops to 0 when any of its blocking
		// conditions holds; later checks can only lower it.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 stays 1 only when the container is unsealed, not pouring, not
			// upright-locked, linked by nothing, and has no link-to or a single BIG_OBJ link-to.
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				labObj.labMenu.iMenuState[0] = 1;

				if (labObj.chemContainer.isMiFeng)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}

				if (labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}

				if (labObj.labRongQi.isDaoZhi)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}

				if (labObj.linkedBys.Count > 0)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}

				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}

				if (labObj.linkedTos.Count == 1
					&& labObj.linkedTos[0].linkType != Lab3D.link_type_TC_BIG_OBJ_SW)
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}

			// Entry 5 defaults to 2 and drops to 0 at tilt 0 or with more than one link-to.
			if (labObj.labMenu.iMenuState[5] != -1)
			{
				labObj.labMenu.iMenuState[5] = 2;

				if (labObj.intDates[0] == 0)
				{
					labObj.labMenu.iMenuState[5] = 0;
				}

				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[5] = 0;
				}

				if (labObj.linkedTos.Count == 2
					&& labObj.linkedTos[0].linkType != Lab3D.link_type_TC_BIG_OBJ_SW)
				{
					labObj.labMenu.iMenuState[5] = 0;
				}
			}

			// Entry 6 defaults to 2 and drops to 0 at tilt -45 or with more than one link-to.
			if (labObj.labMenu.iMenuState[6] != -1)
			{
				labObj.labMenu.iMenuState[6] = 2;

				if (labObj.intDates[0] == -45)
				{
					labObj.labMenu.iMenuState[6] = 0;
				}

				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[6] = 0;
				}

				if (labObj.linkedTos.Count == 2
					&& labObj.linkedTos[0].linkType != Lab3D.link_type_TC_BIG_OBJ_SW)
				{
					labObj.labMenu.iMenuState[6] = 0;
				}
			}

			// Entry 1 is 1 only while isDaoZhi or isQingDao is set, otherwise 0.
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;

				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}

			// Entry 2 is 1 unless there are two or more link-tos, or one that is not BIG_OBJ.
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;

				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}

				if (labObj.linkedTos.Count == 1
					&& labObj.linkedTos[0].linkType != Lab3D.link_type_TC_BIG_OBJ_SW)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}

		// While pouring, forceDeg is held at 180 without forcing. Otherwise, when not shaking, a
		// deviation of more than 1 degree from one of the four supported tilts snaps the object.
		// Example: target 0 with forceDeg 30 snaps; any other target value never snaps.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180;
		}
		else if (!labObj.labRongQi.isZhenDang
			&& ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
				|| (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1)
				|| (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1)
				|| (labObj.intDates[0] == 180 && Mathf.Abs(labObj.labRongQi.forceDeg - 180) > 1)))
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = labObj.intDates[0];

			// Pivot is on the local y axis at half of qingDaoPoint.y. The object is turned back by
			// its current z angle, reset, then turned to the target about that pivot, so it moves
			// around the pivot rather than its origin.
			Vector3 pos = base.gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));
			labObj.gmeObj.transform.RotateAround(pos, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(pos, Vector3.forward, labObj.intDates[0]);
		}

		// At -95 with nothing linked by and no pouring, the liquid is emptied every frame.
		if (!labObj.labRongQi.isQingDao
			&& labObj.labRongQi.forceDeg == -95
			&& labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		// DrawAll runs before the cut, so CreatCutMesh reads this frame's liquid mesh.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

		// The cut runs whenever vFenCeng differs from the total liquid volume, using the shape
		// container's cut plane.
		if (vFenCeng != labObj.chemContainer.all_yeti_tiji)
		{
			LabMesh.CreatCutMesh(-1, 0, labFenCengShape.labRongQi.cutPlanePosition,
				mesh.mesh, mesh_Copy);
		}

		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		if (labObj.chemContainer.isMiFeng)
		{
			psParticleSteam.Stop();
		}
		else
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}

		// Pouring and overflow are handled after drawing, so their effects show from the next
		// frame.
		labObj.labRongQi.DealQingDao(labObj, 0);
		labObj.labRongQi.DealYiChu(labObj);

		// While dragged (LabInvagitor layer with mouseState 1), physics is frozen with zero
		// velocity. Otherwise the record's gravity and kinematic flags come back and only vertical
		// velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer("LabInvagitor")
			&& Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,
				labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>()
					.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer("LabInvagitor"))
		{
			gmeBody.GetComponent<Renderer>()
					.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>()
				.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A shake starts only when nothing is linked by and there is no link-to or one BIG_OBJ
		// link-to; otherwise the request is cleared.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			if (labObj.linkedBys.Count == 0
				&& (labObj.linkedTos.Count == 0
					|| (labObj.linkedTos.Count == 1
						&& labObj.linkedTos[0].linkType == Lab3D.link_type_TC_BIG_OBJ_SW)))
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;

				// Pivot height comes from the first two characters of mlType times 0.0075. "05ml"
				// gives 0.0375; "100ml" reads "10" and gives 0.075, the same as 10ml.
				Vector3 shakePosition = base.gameObject.transform.position
					+ new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
				gmeShake = UnityEngine.Object.Instantiate(Resources.Load("Shake"), shakePosition, Quaternion.identity) as GameObject;
				base.gameObject.transform.parent = gmeShake.transform;

				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
			}
		}

		//如果有摇晃动作时
		if (isShaking)
		{
			// When lifeTimeZD has passed, the saved transform is written back and the Shake
			// instance destroyed.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				UnityEngine.Object.Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// The object is parented only within this frame: the Shake instance rotates, the
				// local angles are zeroed to match it, then the object is detached and keeps the
				// tilted world pose.
				base.gameObject.transform.parent = gmeShake.transform;

				if (labObj.labRongQi.boolZD)
				{
					// Angles above 180 wrap to their negative before the range check.
					if (labObj.labRongQi.currentRadZD > 180)
					{
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}

					// The angle swings between minRadZD and maxRadZD at speedZD per second.
					// Example: speedZD 90 at 0.02 s per frame moves 1.8 degrees per frame.
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}

					gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
				}
				else
				{
					if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
					{
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = true;
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}

					gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
				}

				base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				base.gameObject.transform.parent = null;
			}
		}

		// While pouring, shaking or at -45, every link-by slot and every non-BIG_OBJ link-to slot
		// is disabled, so nothing can attach or be attached.
		if (labObj.labRongQi.isQingDao
			|| labObj.labRongQi.isZhenDang
			|| labObj.intDates[0] == -45)
		{
			foreach (Lab3D.LinkByProperty lp in labObj.linkByPropertys)
			{
				lp.isEnable = false;
			}

			foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
			{
				if (lp.linkType == Lab3D.link_type_TC_BIG_OBJ_SW)
				{
					continue;
				}

				lp.isEnable = false;
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty lp in labObj.linkByPropertys)
			{
				lp.isEnable = true;
			}

			foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
			{
				lp.isEnable = true;
			}

			// Entry 0 only accepts links when the tilt is upright (0) or 180.
			if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
			{
				labObj.linkToPropertys[0].isEnable = false;
			}
		}

		// Slot positions must be current before UpdateLinkTos, and are refreshed again after
		// FixPosition may have moved the object.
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
	/// Runs after Update has moved the object. The last argument is 0 for both bubble systems, 1
	/// for type A and 2 for type B.
	/// </summary>
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	/// <summary>
	/// Only colliders on the LabOrigin layer are recorded as candidates for the trigger-checked
	/// link slots.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("LabOrigin"))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("LabOrigin"))
		{
			// Removes only the first matching entry, so one Exit undoes one Enter.
			for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
			{
				if (labObj.gmeLinkByColliders[i] == other.gameObject)
				{
					labObj.gmeLinkByColliders.RemoveAt(i);
					break;
				}
			}
		}
	}

	#region 更新连接物体信息

	/// <summary>
	/// 更新连接物体信息 用于 被连接物体信息
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		// Both link-by slots share the mouth position, so either can take the one link it allows.
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
		}

		labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
	}

	/// <summary>
	/// 更新连接到物体信息 用于 链接物体信息
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		// Entries 0, 1 and 3 follow linkToCenter; entry 2, the CP link, follows this object's own
		// origin.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = base.gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	#endregion

	#region 更新连接物体的位置信息

	/// <summary>
	/// 更新连接物体的位置信息
	/// </summary>
	public void UpdateTransFormForLink()
	{
		// Skipped while dragging, so the mouse sets the position instead of the links.
		if (base.gameObject.layer == LayerMask.NameToLayer("LabInvagitor")
			&& Lab3D.mouseState == 1)
		{
			return;
		}

		List<Lab3D.LinkedTo> ll = labObj.linkedTos;

		for (int j = 0; j < ll.Count; j++)
		{
			Lab3D.LinkedTo lt = ll[j];

			// A BIG_OBJ link only copies the other object's z. It is skipped when the object is
			// not dragged and has other link-tos, or when the target record no longer exists.
			if (lt.linkType == Lab3D.link_type_TC_BIG_OBJ_SW)
			{
				if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabInvagitor")
					&& labObj.linkedTos.Count != 1)
				{
					continue;
				}

				if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
				{
					continue;
				}

				GameObject other = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x
					, labObj.gmeObj.transform.position.y, other.transform.position.z);
				continue;
			}

			// Any other link makes the body kinematic, so physics no longer moves it once it is
			// attached.
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

			if (lt.linkType == Lab3D.link_type_TC_CP_SW)
			{
				// A CP link places the origin at the slot plus the stored offset. Other links
				// subtract the world-space offset of linkToCenter, so that child lands on the link
				// point.
				labObj.gmeObj.transform.position = lt.linkByProperty.position
						+ lt.relativePosition;
			}
			else
			{
				labObj.gmeObj.transform.position = lt.linkByProperty.position
								+ lt.relativePosition
								- base.gameObject.transform.TransformVector(
								linkToCenter.transform.localPosition);
			}
		}
	}

	#endregion
}
