/*
 * Sets up and runs one ShiGuan container object in the Lab3D scene. Awake picks a size variant
 * from the GameObject name and builds a LabObjectChem with movement limits, link points and a
 * menu, then registers it in Lab3D.labObjs. Start fills the labRongQi height, volume and pouring
 * tables, caches the particle systems and restores the starting pose. Every Update recomputes the
 * sealed flag and menu states, snaps the preset tilt, runs the shake animation and draws the
 * contents and effects, then re-aligns the object with its links and position limits. The link
 * property lists are addressed by index, so the order they are added in Awake must match
 * UpdateLinkByPropertys and UpdateLinkToPropertys.
 */
using UnityEngine;

public class _ShiGuan_S : MonoBehaviour
{

	/// <summary>
	/// Child found by the prefix "b". Its local scale sets the mesh scale factors, and Update
	/// switches its shadow casting.
	/// </summary>
	private GameObject gmeBody;
	/// <summary>
	/// Child "p": the point placed on a Ball or Center link, and the offset subtracted when
	/// snapping to such links.
	/// </summary>
	private GameObject linkToCenter;
	/// <summary>
	/// Child "s" at the tube mouth. Both link-by points sit here, and the MiFeng sealing test
	/// measures distance from it.
	/// </summary>
	private GameObject linkByCenterShiGuanKou;
	/// <summary>
	/// Child "h": the point placed on a Fork link.
	/// </summary>
	private GameObject hitPoint;
	/// <summary>
	/// Pivot object created from Resources while shaking. It is destroyed again when the shake time
	/// runs out.
	/// </summary>
	private GameObject gmeShake;

	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Ratio of the body's local x scale to 0.024, so a body with x scale 0.024 gives 1. Every
	/// radius-like table value in Start is multiplied by it.
	/// </summary>
	private float initMeshScaleX;
	private float initMeshScaleY;
	/// <summary>
	/// fml divided by the 98.125 of the largest variant. For "10": 10.85 / 98.125 ≈ 0.1106, which
	/// scales the volume entries of the HVStep and QDStep tables.
	/// </summary>
	private float initmlScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	private GameObject[] gmeSolidMeshKeLi;


	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	/// <summary>
	/// Not assigned in this class, so it must be set on the component before Start stops it.
	/// </summary>
	public ParticleSystem psParticleSteam;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;


	private LabObjectChem labObj;
	/// <summary>
	/// Two-character size code taken from the name. It selects the switch case in Awake and is
	/// parsed as a number for the shake pivot height.
	/// </summary>
	private string mlType;

	private float fml;
	/// <summary>
	/// Half-width kept clear of the desktop edges on x and z when the position limits are built.
	/// </summary>
	private float halfR;

	/// <summary>
	/// Time.time when the current shake started. It is compared with labRongQi.lifeTimeZD to end
	/// the shake.
	/// </summary>
	private float startTimeZD;
	/// <summary>
	/// True while gmeShake exists and the tube is swinging. It keeps a second pivot from being
	/// created while one is active.
	/// </summary>
	private bool isShaking;

	void Awake()
	{
		// Children are looked up by name prefix, so renaming prefab children breaks these lookups.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "b");
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "yqp");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "yqp2");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "vfjcd");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "vfjcd2");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "p");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "s");
		hitPoint = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "h");

		// The name is matched before it is replaced. Post-increment means the suffix is the old
		// counter value. Example: with ObjNameNO at 7, the name becomes "A_ShiGuan10_7" and the
		// counter becomes 8. If no prefix matches, mlType stays null, fml stays 0 and the switch
		// below logs an error.
		if (this.gameObject.name.StartsWith("A_ShiGuan06"))
		{
			mlType = "06";
			fml = 6.28f;
			this.gameObject.name = "A_ShiGuan06_" + Lab3D.ObjNameNO++;
		}
		else if (this.gameObject.name.StartsWith("A_ShiGuan10"))
		{
			mlType = "10";
			fml = 10.85f;
			this.gameObject.name = "A_ShiGuan10_" + Lab3D.ObjNameNO++;
		}
		else if (this.gameObject.name.StartsWith("A_ShiGuan20"))
		{
			mlType = "20";
			fml = 21.2f;
			this.gameObject.name = "A_ShiGuan20_" + Lab3D.ObjNameNO++;
		}
		else if (this.gameObject.name.StartsWith("A_ShiGuan35"))
		{
			mlType = "35";
			fml = 36.6f;
			this.gameObject.name = "A_ShiGuan35_" + Lab3D.ObjNameNO++;
		}
		else if (this.gameObject.name.StartsWith("A_ShiGuan50"))
		{
			mlType = "50";
			fml = 50.24f;
			this.gameObject.name = "A_ShiGuan50_" + Lab3D.ObjNameNO++;
		}
		else if (this.gameObject.name.StartsWith("A_ShiGuan98"))
		{
			mlType = "98";
			fml = 98.125f;
			this.gameObject.name = "A_ShiGuan98_" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "dyml");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "xianian");
		// The scale factors must be computed after gmeBody is found and before any table or menu
		// position uses them.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "fenmo");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "fenmoxian");
		// Exactly ten particle children, "keli0" to "keli9", are collected in index order for the
		// solid drawing.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "keli" + i);
		}

		labObj = new LabObjectChem();
		labObj.gmeObj = this.gameObject;


		labObj.name = this.gameObject.name;
		// ObjNameNO was already incremented above, so subtracting 1 gives the same number as the
		// name suffix.
		labObj.showName = "ShiGuan" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		// Back-reference so the container can reach its owning lab object.
		labObj.chemContainer.labObj = labObj;

		float linkRangeY = 0f;
		// Every variant gets the same halfR. Only the prefab, type and the Ball/Center vertical
		// link range grow with size, from ±0.04 for "06" to ±0.1 for "98".
		switch (mlType)
		{
		case "06":
			labObj.prefabName = "LabPrefabs/A_ShiGuan06";
			labObj.type = "ShiGuan06";
			halfR = 0.03f;
			linkRangeY = 0.04f;
			break;
		case "10":
			labObj.prefabName = "LabPrefabs/A_ShiGuan10";
			labObj.type = "ShiGuan10";
			halfR = 0.03f;
			linkRangeY = 0.048f;
			break;
		case "20":
			labObj.prefabName = "LabPrefabs/A_ShiGuan20";
			labObj.type = "ShiGuan20";
			halfR = 0.03f;
			linkRangeY = 0.06f;
			break;
		case "35":
			labObj.prefabName = "LabPrefabs/A_ShiGuan35";
			labObj.type = "ShiGuan35";
			halfR = 0.03f;
			linkRangeY = 0.072f;
			break;
		case "50":
			labObj.prefabName = "LabPrefabs/A_ShiGuan50";
			labObj.type = "ShiGuan50";
			halfR = 0.03f;
			linkRangeY = 0.08f;
			break;
		case "98":
			labObj.prefabName = "LabPrefabs/A_ShiGuan98";
			labObj.type = "ShiGuan98";
			halfR = 0.03f;
			linkRangeY = 0.1f;
			break;
		default:
			Debug.LogError("ShiGuan: unknown mlType");
			break;
		}

		// The pose at Awake is stored so that Start can put the object back to it exactly.
		labObj.position0 = this.transform.position;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.scale0 = this.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		// The mass comes from the Rigidbody when one exists, otherwise it defaults to 1.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		else
		{
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// The allowed position box is the desktop box shrunk by halfR on x and z only. Example:
		// with desktopMin.x = -1 the minimum x is -0.97, while y keeps the full desktop range.
		// Lab3D.FixPosition and FixVelocity are called with this labObj in Start and Update.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitAVXType = 1;
		labObj.limitAVYType = 1;
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;


		// Link-by index 0. Its position is moved to the "s" child on every refresh, and the box
		// from -0.05 to 0.03 on y is the allowed offset range around it.
		Lab3D.LinkByProperty linkByObjA = new Lab3D.LinkByProperty();
		linkByObjA.linkType = "Hole4";
		linkByObjA.linkNameSW = "s";
		linkByObjA.maxLinkCount = 1;
		linkByObjA.rangeMin.x = -0.02f;
		linkByObjA.rangeMax.x = 0.02f;
		linkByObjA.rangeMin.y = -0.05f;
		linkByObjA.rangeMax.y = 0.03f;
		linkByObjA.rangeMin.z = -0.02f;
		linkByObjA.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByObjA);//0

		// Link-by index 1, the same point and box as index 0 but for "Hole2" links.
		Lab3D.LinkByProperty linkByObjB = new Lab3D.LinkByProperty();
		linkByObjB.linkType = "Hole2";
		linkByObjB.linkNameSW = "s";
		linkByObjB.maxLinkCount = 1;
		linkByObjB.rangeMin.x = -0.02f;
		linkByObjB.rangeMax.x = 0.02f;
		linkByObjB.rangeMin.y = -0.05f;
		linkByObjB.rangeMax.y = 0.03f;
		linkByObjB.rangeMin.z = -0.02f;
		linkByObjB.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByObjB);//1

		// Link-to index 0, "Ball". Update disables it whenever the preset angle in intDates[0] is
		// neither 0 nor 180.
		Lab3D.LinkToProperty linkToObjA = new Lab3D.LinkToProperty();
		linkToObjA.linkType = "Ball";
		linkToObjA.linkNameSW = "p";
		linkToObjA.position = base.gameObject.transform.position;
		linkToObjA.yRevType = 2;
		// linkRangeY is 0 only when the name matched no variant. In that case the default y range
		// is left in place.
		if (linkRangeY > 0f)
		{
			linkToObjA.rangeMin.y = -linkRangeY;
			linkToObjA.rangeMax.y = linkRangeY;
			linkToObjA._rangeMin.y = -linkRangeY;
			linkToObjA._rangeMax.y = linkRangeY;
		}
		linkToObjA.ryRevType = 1;
		linkToObjA.ry = 0f;
		linkToObjA.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToObjA);//0

		// Link-to index 1, "Center", on the same "p" point and with the same y range as the Ball
		// link.
		Lab3D.LinkToProperty linkToObjB = new Lab3D.LinkToProperty();
		linkToObjB.linkType = "Center";
		linkToObjB.linkNameSW = "p";
		linkToObjB.position = base.gameObject.transform.position;
		linkToObjB.yRevType = 2;
		if (linkRangeY > 0f)
		{
			linkToObjB.rangeMin.y = -linkRangeY;
			linkToObjB.rangeMax.y = linkRangeY;
			linkToObjB._rangeMin.y = -linkRangeY;
			linkToObjB._rangeMax.y = linkRangeY;
		}
		linkToObjB.ryRevType = 1;
		linkToObjB.ry = 0f;
		linkToObjB.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToObjB);//1

		// Link-to index 2, "T". Its position is the object's root. UpdateTransFormForLink places
		// the root at the link point plus the relative offset.
		Lab3D.LinkToProperty linkToObjC = new Lab3D.LinkToProperty();
		linkToObjC.linkType = "T";
		linkToObjC.linkNameSW = "tc";
		linkToObjC.position = base.gameObject.transform.position;
		linkToObjC.xRevType = 1;
		linkToObjC.yRevType = 1;
		linkToObjC.zRevType = 1;
		linkToObjC.rangeMin = new Vector3(0f, 0f, 0f);
		linkToObjC.isCheckByColliderTrigger = false;
		labObj.linkToPropertys.Add(linkToObjC);//2

		// Link-to index 3, "Fork". Its position is the "h" child, and it is checked by trigger
		// unlike the T link.
		Lab3D.LinkToProperty linkToObjD = new Lab3D.LinkToProperty();
		linkToObjD.linkType = "Fork";
		linkToObjD.linkNameSW = "tc";
		linkToObjD.position = base.gameObject.transform.position;
		linkToObjD.xRevType = 1;
		linkToObjD.yRevType = 1;
		linkToObjD.zRevType = 1;
		linkToObjD.rangeMin = new Vector3(0f, 0f, 0f);
		linkToObjD.isCheckByColliderTrigger = true;
		labObj.linkToPropertys.Add(linkToObjD);//3

		Lab3D.AddTCBoxA(labObj, "tc");

		// intDates[0] holds the preset tilt angle in degrees. Update compares it with 0, 180, -45,
		// -90 and -95. It starts upright at 0.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = true;

		labObj.labMenu = new LabMenu();
		// The menu offset grows with the body's x scale. With a factor of 1 it is (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
		// Eleven entries with an initial state of 1 or 2. Update rewrites only entries 0, 1, 2, 5,
		// 6 and 7, and only while their state is not -1. Entries 3, 4, 8, 9 and 10 keep the values
		// set here.
		labObj.labMenu.iCount = 11;
		labObj.labMenu.strMenu = new string[11];
		labObj.labMenu.iMenuState = new int[11];
		labObj.labMenu.strMenu[0] = "使用喷壶";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "橡胶管";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "滴管";
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = "试剂瓶";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "酒精灯";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "石棉网";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "磁力搅拌器";
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = "电吹风机";
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = "电炉";
		labObj.labMenu.iMenuState[8] = 2;
		labObj.labMenu.strMenu[9] = "菜单项9";
		labObj.labMenu.iMenuState[9] = 2;
		labObj.labMenu.strMenu[10] = "菜单项10";
		labObj.labMenu.iMenuState[10] = 2;
		labObj.settingDialogName = "ShiGuanSettingDialog";

		// The object is registered before the link positions are written, so Lab3D already holds
		// the list entries that get updated below.
		Lab3D.labObjs.Add(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	void Start()
	{
		psParticleSteam.Stop();

		// The HRStep rows pair a height with a radius, both scaled by the body factors. The radius
		// widens from 0.0031 at the bottom to 0.0113, and the last row at 0.1991 is the same
		// height as qingDaoPoint.y. The table must be filled before CreatInitMesh builds the
		// meshes from it.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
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


		// Two-row height-to-volume table: 0 at height 0.001, up to 98 × initmlScale at height
		// 0.198. For "10" that top value is about 10.84.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0f;

		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;


		// Six pairs of angle and volume: 0 at 90 degrees, rising to 98 × initmlScale at 30
		// degrees. All third columns are 0.
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;

		labObj.labRongQi.QDStep[1, 0] = 85f;
		labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
		labObj.labRongQi.QDStep[1, 2] = 0f;

		labObj.labRongQi.QDStep[2, 0] = 80f;
		labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
		labObj.labRongQi.QDStep[2, 2] = 0f;

		labObj.labRongQi.QDStep[3, 0] = 75f;
		labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
		labObj.labRongQi.QDStep[3, 2] = 0f;

		labObj.labRongQi.QDStep[4, 0] = 70f;
		labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
		labObj.labRongQi.QDStep[4, 2] = 0f;

		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
		labObj.labRongQi.QDStep[5, 2] = 0f;


		// Three rows that are symmetric about 0: ±95.1 paired with ∓0.0115 × initMeshScaleX, plus
		// a middle row of zeros.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;

		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;

		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;


		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.22f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

		// The capacity is the last HVStep volume times 1e-6. For "10", about 10.84 becomes about
		// 1.084e-5. HVStep must be filled before this line and before initGasDX reads the
		// container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

		// Each particle system is cached together with its emission and shape modules, and stopped
		// so that the Draw calls in Update decide when it plays.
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

		// The pose saved in Awake is put back. Rotation is reset to identity before Rotate so the
		// Euler angles are applied from zero.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// isRigidbody is set true in Awake, so this path expects a Rigidbody on the object.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// The pose is clamped and the link points refreshed, then Update runs once so the contents
		// are drawn before the first frame's Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	/// <summary>
	/// Only colliders on LabLinkLayer are recorded as link candidates. Every enter adds an entry,
	/// so the same object can be listed twice.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer("LabLinkLayer"))
		{
			return;
		}
		labObj.gmeLinkByColliders.Add(other.gameObject);
	}

	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer("LabLinkLayer"))
		{
			return;
		}
		// Exit removes only the first matching entry, so an object that entered twice stays listed
		// once.
		for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
		{
			if (labObj.gmeLinkByColliders[i] == other.gameObject)
			{
				labObj.gmeLinkByColliders.RemoveAt(i);
				return;
			}
		}
	}

	void LateUpdate()
	{
		// Each particle system is corrected after the frame's movement using its child's local
		// position. The last argument is 0 for both bubble systems and 1 or 2 for the other two.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	/// <summary>
	/// The world pose saved when a shake starts. The position is restored when the shake ends.
	/// </summary>
	private Vector3 backupPosition;
	private Vector3 backupeulerAngles;
	void Update()
	{
		Vector3 localEulerAngles = transform.localEulerAngles;
		// A tilted tube with more than one link-to that includes a T link is forced upright. The
		// preset angle and forceDeg go back to 0, and the contents are redrawn.
		if (localEulerAngles.z != 0f && labObj.linkedTos.Count > 1)
		{
			for (int i = 0; i < labObj.linkedTos.Count; i++)
			{
				if (labObj.linkedTos[i].linkType == "T")
				{
					labObj.intDates[0] = 0;
					labObj.labRongQi.forceDeg = 0f;
					labObj.labRongQi.isReDrawAll = true;
					transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				}
			}
		}

		// The sealed flag is recomputed from scratch every frame. It only becomes true when a
		// matching MiFeng object is found among the linked-by objects.
		labObj.chemContainer.isMiFeng = false;
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject linkBy = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
			// An A_MiFeng0 object that has links of its own decides the result by itself. It seals
			// only within 0.001 of the tube mouth, and the loop stops either way.
			if (linkBy.name.StartsWith("A_MiFeng0") && linkBy.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkBy.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
			// Other MiFeng objects must sit within 0.001 of the mouth. How many links of their own
			// they need in order to seal depends on the digit: MiFeng1 needs none, MiFeng2 more
			// than 0, MiFeng3 more than 1 and MiFeng4 more than 2.
			if (Vector3.Distance(linkBy.gmeObj.transform.position, linkByCenterShiGuanKou.transform.position) < 0.001)
			{
				if (linkBy.name.StartsWith("A_MiFeng1"))
				{
					labObj.chemContainer.isMiFeng = true;
					break;
				}
				if (linkBy.name.StartsWith("A_MiFeng2"))
				{
					if (linkBy.linkedBys.Count > 0)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
				if (linkBy.name.StartsWith("A_MiFeng3"))
				{
					if (linkBy.linkedBys.Count > 1)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
				if (linkBy.name.StartsWith("A_MiFeng4"))
				{
					if (linkBy.linkedBys.Count > 2)
					{
						labObj.chemContainer.isMiFeng = true;
					}
					break;
				}
			}
		}

		// At any preset angle other than 0 or 180, the "Ball" link point is disabled. The block
		// near the end of this method, which enables the link points again when the tube is
		// neither pouring nor shaking, keeps it disabled.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}


		//菜单赋值
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 is enabled (1) only when the tube is free: not sealed, not in the isQingDao
			// or isDaoZhi state, linked by nothing, and linked to nothing or to a single "Hole".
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
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Hole")
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}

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
				if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "Hole")
				{
					labObj.labMenu.iMenuState[5] = 0;
				}
			}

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
				if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "Hole")
				{
					labObj.labMenu.iMenuState[6] = 0;
				}
			}

			if (labObj.labMenu.iMenuState[7] != -1)
			{
				labObj.labMenu.iMenuState[7] = 2;
				if (labObj.intDates[0] == -90)
				{
					labObj.labMenu.iMenuState[7] = 0;
				}
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[7] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Hole")
				{
					labObj.labMenu.iMenuState[7] = 0;
				}
			}

			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Entry 1 is set to 0 unless the container is in the isDaoZhi or isQingDao state.
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}

			if (labObj.labMenu.iMenuState[2] != -1)
			{
				// Entry 2 follows the same link rule as entry 0, without the other conditions.
				labObj.labMenu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "Hole")
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}


		// Pouring always holds forceDeg at 180 without setting isForceDeg. Otherwise the snap runs
		// only for presets 0, -45 and -95, and only when forceDeg is more than 1 degree away.
		// Example: preset -45 with forceDeg 0 differs by 45, so it snaps. On the next frame the
		// difference is 0 and nothing happens.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang &&
		         ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f) ||
		          (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f) ||
		          (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f)))
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = labObj.intDates[0];
			// The pivot is halfway up the tube in local space, turned into world space before the
			// rotation is reset. The tube then turns about that point by the preset angle.
			Vector3 rotateCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
			Vector3 rotatePoint = base.gameObject.transform.TransformPoint(rotateCenter);
			labObj.gmeObj.transform.RotateAround(rotatePoint, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(rotatePoint, Vector3.forward, labObj.intDates[0]);
		}

		// At the -95 preset, while not pouring and with nothing linked by, the liquid is cleared
		// on every frame.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		// A sealed tube shows no steam. Otherwise DrawZhengQi controls the steam system.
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

		// While the object is on the LabDesk layer and Lab3D.mouseState is 1, physics is frozen.
		// Otherwise the labObj flags are applied again and only vertical velocity is kept, so
		// drift on x and z is cancelled every frame.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (base.gameObject.layer == LayerMask.NameToLayer("LabDesk") && Lab3D.mouseState == 1)
		{
			if (rigidbody != null)
			{
				rigidbody.useGravity = false;
				rigidbody.isKinematic = false;
				rigidbody.Sleep();
				rigidbody.velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (rigidbody != null)
		{
			rigidbody.useGravity = labObj.isUseGravity;
			rigidbody.isKinematic = labObj.isKinematic;
			rigidbody.WakeUp();
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}

		// Shadows are always on if isAlwaysShowShadow is set. Otherwise they are on only while the
		// object is on the LabDesk layer.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else if (base.gameObject.layer == LayerMask.NameToLayer("LabDesk"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A shake request starts only for a free tube: nothing linked by, and nothing or a single
		// "Hole" linked to. Otherwise the request is dropped.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			if (labObj.linkedBys.Count == 0 &&
			    (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "Hole")))
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				// The pivot is raised by the size code times 0.0075. For "35" that is 0.2625 above
				// the tube.
				Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = Instantiate(Resources.Load("LabPrefabs/A_ShiGuan_Shake"), shakePosition, Quaternion.identity) as GameObject;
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

		if (isShaking)
		{
			// When the shake time ends, the saved position is restored, the rotation is reset to
			// zero, the pivot is destroyed and the contents are redrawn.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = new Vector3(0f, 0f, 0f);
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
				labObj.labRongQi.isReDrawAll = true;
			}
			else
			{
				// The tube is parented to the pivot only for this step. The pivot's swing carries
				// it, zeroing the local angles copies the pivot's rotation, and unparenting keeps
				// that world pose.
				base.gameObject.transform.parent = gmeShake.transform;
				// boolZD gives the swing direction. The angle moves by speedZD × deltaTime toward
				// maxRadZD or minRadZD and reverses once it passes that bound. Example: speedZD 90
				// at 0.02 s per frame moves it 1.8 degrees per frame.
				if (labObj.labRongQi.boolZD)
				{
					// An angle above 180 is negated.
					if (labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
					}
					if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
					{
						labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
					}
					else
					{
						labObj.labRongQi.boolZD = false;
						labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
					}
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
				}
				gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.parent = null;
			}
		}

		// While pouring or shaking, every link-by point and every link-to point except "Hole"
		// types is switched off. This keeps new links from forming mid-motion.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != "Hole")
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			// When idle, all points are switched on again, and then the Ball point is turned off
			// at presets other than 0 and 180.
			foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = true;
			}
			foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				linkToProperty.isEnable = true;
			}
			if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
			{
				labObj.linkToPropertys[0].isEnable = false;
			}
		}

		// The order matters. Positions are refreshed for link matching, the links are updated, the
		// transform is snapped to them and clamped to the limits, and the positions are refreshed
		// again to match the final pose.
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
	/// Moves the object onto the points it is linked to. It does nothing while the object is on the
	/// LabDesk layer and Lab3D.mouseState is 1. Non-"Hole" links make the body kinematic: T places
	/// the root, Fork places the "h" child and copies the linked object's rotation when z differs
	/// by more than 1 degree, and other types place the "p" child. A "Hole" link only copies the
	/// linked object's z, and only when the object is on the LabDesk layer or has exactly one link.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (base.gameObject.layer == LayerMask.NameToLayer("LabDesk") && Lab3D.mouseState == 1)
		{
			return;
		}

		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			if (lt.linkType != "Hole")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				if (lt.linkType == "T")
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
				}
				else if (lt.linkType == "Fork")
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition - transform.TransformVector(hitPoint.transform.localPosition);
					Vector3 linkEulerAngles = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.eulerAngles;
					if (Mathf.Abs(linkEulerAngles.z - transform.eulerAngles.z) > 1f)
					{
						labObj.gmeObj.transform.eulerAngles = linkEulerAngles;
					}
				}
				else
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition - transform.TransformVector(linkToCenter.transform.localPosition);
				}
				continue;
			}

			if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabDesk") && labObj.linkedTos.Count != 1)
			{
				continue;
			}
			if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
			{
				GameObject gmeLink = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
			}
		}
	}

	public void UpdateLinkByPropertys()
	{
		// Both link-by entries, 0 and 1, follow the "s" child, and this is skipped when that child
		// is missing.
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
			labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		// The indices follow the order in which Awake added the entries: 0 and 1 at "p", 2 at the
		// root, 3 at "h", and 4 at "p".
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = gameObject.transform.position;
		labObj.linkToPropertys[3].position = hitPoint.transform.position;
		labObj.linkToPropertys[4].position = linkToCenter.transform.position;

	}
}
