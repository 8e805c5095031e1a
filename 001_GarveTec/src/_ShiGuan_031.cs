/*
 * Sets up one tube-shaped container in the lab scene and drives it every frame. Awake reads the
 * size variant from the object's name, renames the object using a shared counter, and builds a
 * LabObjectChem with movement limits, link points and a menu, then registers it in Lab3D.labObjs.
 * Start fills the labRongQi shape, volume and pouring tables scaled to that size and stops the
 * particle systems. Update recomputes sealing, menu states and tilt, draws the contents, and runs
 * a timed shake around a temporary ShakeCenter parent. It also refreshes link anchors before and
 * after Lab3D resolves links and limits, while the trigger callbacks keep
 * labObj.gmeLinkByColliders matched to overlapping colliders on one layer.
 */
using UnityEngine;


public partial class _ShiGuan_031 : MonoBehaviour
{

	/// <summary>
	/// Body child; its local scale sets the mesh scale factors in Awake, and Update switches its
	/// shadow casting.
	/// </summary>
	GameObject gmeBody = null;
	GameObject linkToCenter = null;
	/// <summary>
	/// Mouth anchor; its world position feeds linkByPropertys[0] and the 0.001 distance sealing
	/// check in Update.
	/// </summary>
	GameObject linkByCenterShiGuanKou = null;
	/// <summary>
	/// Temporary ShakeCenter instance that exists only while isShaking is true.
	/// </summary>
	GameObject gmeShake;
	GameObject gmeLiquidMesh;

	/// <summary>
	/// Ratios of the body's local scale to 0.024 (x) and 0.02146 (y); e.g. a body x scale of 0.048
	/// gives 2, which doubles every radius in the Start tables.
	/// </summary>
	float initMeshScaleX = 1;
	float initMeshScaleY = 1;

	/// <summary>
	/// fml divided by 98.125, so the "2.000" variant gets 1 and the "0.125" variant gets 6.28 /
	/// 98.125 = 0.064; volume entries written for 98 are multiplied by it.
	/// </summary>
	float initmlScale = 1;

	GameObject gmeGasMesh;
	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Slots 0 to 9 are filled in Awake from children named solidMeshKeLi0 to solidMeshKeLi9 and
	/// are passed by ref to DrawAll.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;

	GameObject gmePSFennerelDianTypeA;
	GameObject gmePSFennerelDianTypeB;

	LabObjectChem labObj;

	/// <summary>
	/// Size key copied from the name prefix; the second branch chain in Awake and the shake-center
	/// height in Update both depend on it.
	/// </summary>
	string mlType;
	float fml;

	/// <summary>
	/// Horizontal margin subtracted from the desk bounds in Awake; every variant sets 0.03.
	/// </summary>
	float halfR = 0.03f;

	//震荡的开始时间
	float startTimeZD = 0;

	bool isShaking = false; //是否正在震荡
	Vector3 backupPosition, backupeulerAngles; // pose kept while shaking

	void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeB");

		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeB");

		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenterShiGuanKou");

		// Each branch matches a name prefix, sets the size key and fml, and renames the object
		// with the current Lab3D.ObjNameNO before incrementing it, so two copies of one prefab get
		// distinct names. A name that matches no prefix leaves mlType null and fml 0, and the
		// counter does not advance.
		if (name.StartsWith("_ShiGuan_031_0.125"))
		{
			mlType = "0.125";
			fml = 6.28f;
			name = "_ShiGuan_031_0.125_" + (Lab3D.ObjNameNO++);
		}
		else if (name.StartsWith("_ShiGuan_031_0.216"))
		{
			mlType = "0.216";
			fml = 10.85f;
			name = "_ShiGuan_031_0.216_" + (Lab3D.ObjNameNO++);
		}
		else if (name.StartsWith("_ShiGuan_031_0.432"))
		{
			mlType = "0.432";
			fml = 21.2f;
			name = "_ShiGuan_031_0.432_" + (Lab3D.ObjNameNO++);
		}
		else if (name.StartsWith("_ShiGuan_031_0.742"))
		{
			mlType = "0.742";
			fml = 36.6f;
			name = "_ShiGuan_031_0.742_" + (Lab3D.ObjNameNO++);
		}
		else if (name.StartsWith("_ShiGuan_031_1.000"))
		{
			mlType = "1.000";
			fml = 50.24f;
			name = "_ShiGuan_031_1.000_" + (Lab3D.ObjNameNO++);
		}
		else if (name.StartsWith("_ShiGuan_031_2.000"))
		{
			mlType = "2.000";
			fml = 98.125f;
			name = "_ShiGuan_031_2.000_" + (Lab3D.ObjNameNO++);
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "liquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gasMesh");

		//计算出mesh大小
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;

		//用于补偿mesh数值
		initmlScale = fml / 98.125f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMeshFenMo");

		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "solidMeshKeLi" + i);
		}

		// labObj holds all the state the shared Lab3D and LabRongQi calls work on;
		// chemContainer.labObj points back to it so the container can reach its owner.
		labObj = new LabObjectChem();

		labObj.gmeObj = gameObject;
		labObj.name = name;
		// ObjNameNO was already incremented above, so subtracting 1 gives the number used in the
		// new name; if no prefix matched, it gives the last number assigned before this object.
		labObj.showName = "热化学 " + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;

		// Vertical link range per variant, from 0.04 for "0.125" up to 0.1 for "2.000"; it stays 0
		// when mlType is unknown, and the two vertical link points then keep their default ranges.
		float rangeY = 0;
		if (mlType == "0.125")
		{
			labObj.prefabName = "_ShiGuan_031_0.125";
			labObj.type = "DAXX01010200-1";
			halfR = 0.03f;
			rangeY = 0.04f;
		}
		else if (mlType == "0.216")
		{
			labObj.prefabName = "_ShiGuan_031_0.216";
			labObj.type = "DAXX01010200-2";
			halfR = 0.03f;
			rangeY = 0.048f;
		}
		else if (mlType == "0.432")
		{
			labObj.prefabName = "_ShiGuan_031_0.432";
			labObj.type = "DAXX01010200-3";
			halfR = 0.03f;
			rangeY = 0.06f;
		}
		else if (mlType == "0.742")
		{
			labObj.prefabName = "_ShiGuan_031_0.742";
			labObj.type = "DAXX01010200-4";
			halfR = 0.03f;
			rangeY = 0.072f;
		}
		else if (mlType == "1.000")
		{
			labObj.prefabName = "_ShiGuan_031_1.000";
			labObj.type = "DAXX01010200-5";
			halfR = 0.03f;
			rangeY = 0.08f;
		}
		else if (mlType == "2.000")
		{
			labObj.prefabName = "_ShiGuan_031_2.000";
			labObj.type = "DAXX01010200-6";
			halfR = 0.03f;
			rangeY = 0.1f;
		}
		else
		{
			Debug.LogError("mlvalue不存在");
		}

		// The pose recorded here is applied again in Start.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;

		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rb != null)
		{
			labObj.mass = rb.mass;
		}
		else
		{
			labObj.mass = 1f;
		}

		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position limits are the desk bounds shrunk by halfR in x and z only; with halfR 0.03 the
		// x range runs from desktopMin.x + 0.03 to desktopMax.x - 0.03, while y keeps the desk
		// bounds.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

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
		labObj.limitAVZType = 1;
		labObj.limitMinAngleVelocity = Vector3.zero;

		//可连接到另一个物体 的点
		Lab3D.LinkByProperty linkByPropertySG = new Lab3D.LinkByProperty();
		// Single mouth link point (maxLinkCount 1), located by the child prefix
		// "linkByCenterShiGuanKou"; its box reaches 0.02 to each side in x and z and from 0.05
		// below to 0.03 above in y. UpdateLinkByPropertys moves it every frame.
		linkByPropertySG.linkType = "2";
		linkByPropertySG.linkNameSW = "linkByCenterShiGuanKou";
		linkByPropertySG.maxLinkCount = 1;
		linkByPropertySG.rangeMin.x = -0.02f;
		linkByPropertySG.rangeMax.x = 0.02f;
		linkByPropertySG.rangeMin.y = -0.05f;
		linkByPropertySG.rangeMax.y = 0.03f;
		linkByPropertySG.rangeMin.z = -0.02f;
		linkByPropertySG.rangeMax.z = 0.02f;
		labObj.linkByPropertys.Add(linkByPropertySG);

		//竖向管下面
		Lab3D.LinkToProperty linkToDown = new Lab3D.LinkToProperty();
		// Entry 0 of linkToPropertys; Update disables it whenever intDates[0] is neither 0 nor
		// 180.
		linkToDown.linkType = "2";
		linkToDown.linkNameSW = "linkToCenter";
		linkToDown.position = gameObject.transform.position;
		linkToDown.yRevType = 2;
		if (rangeY > 0)
		{
			linkToDown.rangeMin.y = -rangeY;
			linkToDown.rangeMax.y = rangeY;
			linkToDown._rangeMin.y = -rangeY;
			linkToDown._rangeMax.y = rangeY;
		}
		linkToDown.ryRevType = 1;
		linkToDown.ry = 0;
		linkToDown.isCheckByColliderTrigger = true;

		labObj.linkToPropertys.Add(linkToDown);


		//竖向管上面
		Lab3D.LinkToProperty linkToUp = new Lab3D.LinkToProperty();
		// Entry 1 has the same settings as entry 0 but is not subject to the intDates[0] check.
		linkToUp.linkType = "2";
		linkToUp.linkNameSW = "linkToCenter";
		linkToUp.position = gameObject.transform.position;
		linkToUp.yRevType = 2;
		if (rangeY > 0)
		{
			linkToUp.rangeMin.y = -rangeY;
			linkToUp.rangeMax.y = rangeY;
			linkToUp._rangeMin.y = -rangeY;
			linkToUp._rangeMax.y = rangeY;
		}
		linkToUp.ryRevType = 1;
		linkToUp.ry = 0;
		linkToUp.isCheckByColliderTrigger = true;

		labObj.linkToPropertys.Add(linkToUp);

		Lab3D.LinkToProperty linkToCenter_3 = new Lab3D.LinkToProperty();
		// Entry 2, type "12", follows the root position rather than the linkToCenter child, and
		// UpdateTransFormForLink places the tube for this type without subtracting the child
		// offset.
		linkToCenter_3.linkType = "12";
		linkToCenter_3.linkNameSW = "linkToCenter_3";
		linkToCenter_3.position = gameObject.transform.position;
		linkToCenter_3.xRevType = 1;
		linkToCenter_3.yRevType = 1;
		linkToCenter_3.zRevType = 1;

		linkToCenter_3.rangeMin = new Vector3(0, 0, 0);

		linkToCenter_3.isCheckByColliderTrigger = false;

		labObj.linkToPropertys.Add(linkToCenter_3);

		// UpdateLinkToPropertys writes linkToPropertys[3], so the list must hold at least four
		// entries by the end of Awake.
		Lab3D.AddTCBoxA(labObj, "linkToCenter");

		// intDates[0] is the tilt target in degrees; Update turns the tube for 0, -45 and -95, and
		// keeps link entry 0 enabled only for 0 and 180.
		labObj.intDates.Add(0);

		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// The menu anchor uses the x scale factor for both coordinates; with initMeshScaleX 1 it
		// sits at (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
		// Ten entries are created, but Update recomputes only entries 0 to 2, and only when
		// isMenuAutoControl is set, so entries 3 to 9 keep state 2 unless other code changes them.
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = "Menu1";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "Menu2";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "Menu3";
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = "Menu4";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "Menu5";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "Menu6";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "Menu7";
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = "Menu8";
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = "Menu9";
		labObj.labMenu.iMenuState[8] = 2;
		labObj.labMenu.strMenu[9] = "Menu10";
		labObj.labMenu.iMenuState[9] = 2;

		labObj.settingDialogName = "SettingDialog";

		Lab3D.labObjs.Add(labObj);
	}

	// Start is called before the first frame update
	void Start()
	{
		psParticleSteam.Stop();

		// Rows are (height, radius) pairs written for a body of scale 0.024 x 0.02146 and
		// multiplied by the scale ratios from Awake; the whole table is filled before
		// CreatInitMesh runs.
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

		float[] hrHeights = { 0.002f, 0.003f, 0.004f, 0.005f, 0.006f, 0.007f, 0.008f, 0.009f, 0.01f, 0.1991f };
		float[] hrRadii = { 0.0031f, 0.0062f, 0.0075f, 0.0085f, 0.00935f, 0.01f, 0.0106f, 0.0111f, 0.0113f, 0.0113f };
		for (int i = 0; i < hrHeights.Length; i++)
		{
			labObj.labRongQi.HRStep[i, 0] = hrHeights[i] * initMeshScaleY;
			labObj.labRongQi.HRStep[i, 1] = hrRadii[i] * initMeshScaleX;
		}

		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Two-point height-to-volume table: the scaled height 0.001 holds 0 and 0.198 holds 98 *
		// initmlScale, e.g. 98 for "2.000" and 6.272 for "0.125".
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

		// Each QDStep row pairs an angle with a volume scaled by initmlScale; the third column is
		// 0 in every row.
		float[] qdDegs = { 90f, 85f, 80f, 75f, 70f, 30f };
		float[] qdMls = { 0f, 30f, 60f, 80f, 90f, 98f };
		for (int i = 0; i < qdDegs.Length; i++)
		{
			labObj.labRongQi.QDStep[i, 0] = qdDegs[i];
			labObj.labRongQi.QDStep[i, 1] = qdMls[i] * initmlScale;
			labObj.labRongQi.QDStep[i, 2] = 0f;
		}

		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

		// The pouring point sits at radius 0.0111 on the negative x side and at height 0.1991, the
		// last entries of the HRStep table; half its y value also gives the pivot for forced tilts
		// in Update.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

		// Maximum volume is the last HVStep volume times 1e-6, e.g. 98 * 1e-6 = 9.8e-5 for
		// "2.000", so HVStep must be filled before this line.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

		// For each of the four particle systems, the emission and shape modules are cached on
		// labRongQi and the system is stopped, so all four start out idle.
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

		// The pose from Awake is applied again: rotation is reset to identity and then turned by
		// eulerAngles0.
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

		// Anchors are refreshed after the position fix, and then Update runs once, so contents and
		// link points are already current before the first frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();

		Update();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Layer_ConFennerelDian"))
		{
			// Colliders on the Layer_ConFennerelDian layer are recorded while inside the trigger and
			// the first matching entry is removed on exit.
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("Layer_ConFennerelDian"))
		{
			// If the same collider was added twice, one copy stays in the list after a single
			// exit.
			for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
			{
				if (labObj.gmeLinkByColliders [i] == other.gameObject)
				{
					labObj.gmeLinkByColliders.RemoveAt(i);
					break;
				}
			}
		}
	}

	void LateUpdate()
	{
		// LateUpdate runs after Update, so this correction sees the final transform of the frame;
		// the last argument is 0 for both bubble systems and 1 and 2 for the other two.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

	}

	void Update()
	{
		//药品插入试管口时，试管被密封
		labObj.chemContainer.isMiFeng = false;
		// isMiFeng is cleared and rebuilt every frame, so removing the stopper unseals the tube on
		// the next Update. A linked object counts only if its name starts with "YaoPin", it has
		// its own linkedBys, and it lies within 0.001 of the mouth anchor.
		for (int i = 0; i < labObj.linkedBys.Count; i++)
		{
			LabObject obj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);

			if (obj.name.StartsWith("YaoPin") && obj.linkedBys.Count > 0 &&
			    Vector3.Distance(linkByCenterShiGuanKou.transform.position, obj.gmeObj.transform.position) < 0.001f)
			{
				labObj.chemContainer.isMiFeng = true;
				break;
			}
		}

		// Any tilt target other than 0 or 180 turns off link entry 0; the link-enable step further
		// down applies the same rule when the tube is neither pouring nor shaking.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}

		// Auto menu states are rebuilt each frame. An entry set to -1 is left alone; any other
		// entry starts at 1 and drops to 0 when a blocking condition holds.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			// Entry 0 is blocked when the tube is sealed, isQingDao or isDaoZhi is set, anything
			// is linked into it, it is linked to more than one object, or it is linked to one
			// object whose type is not "1".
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
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "1")
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}

			// Entry 1 is available only while isDaoZhi or isQingDao holds.
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;

				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}

			// Entry 2 checks only the linked-to rules of entry 0.
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;

				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "1")
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}

		// While pouring, the forced angle is released and forceDeg is set to 180; otherwise, when
		// not shaking, the tube is turned to intDates[0].
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else if (!labObj.labRongQi.isZhenDang)
		{
			int targetDeg = labObj.intDates[0];
			bool isTurnNeeded = false;

			// Only 0, -45 and -95 are handled; any other target, including 180, leaves
			// isTurnNeeded false. The 1 degree tolerance stops repeat turns: after one turn
			// forceDeg equals the target, so forceDeg -45 with target -45 gives a difference of 0
			// and nothing happens.
			if (targetDeg == 0)
			{
				isTurnNeeded = Mathf.Abs(labObj.labRongQi.forceDeg) > 1;
			}
			else if (targetDeg == -45)
			{
				isTurnNeeded = Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1;
			}
			else if (targetDeg == -95)
			{
				isTurnNeeded = Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1;
			}

			if (isTurnNeeded)
			{
				labObj.labRongQi.isForceDeg = true;
				labObj.labRongQi.forceDeg = targetDeg;

				// The pivot is halfway up to the pouring point, converted from local to world
				// space. The current z angle is undone around it, rotation is reset to identity,
				// and the tube is turned by targetDeg around world z, so going from 0 to -45
				// swings it about that midpoint rather than its base.
				Vector3 pivot = gameObject.transform.TransformPoint(new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0));
				labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
				labObj.gmeObj.transform.rotation = Quaternion.identity;
				labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, targetDeg);
			}
		}

		// While the tube is held at -95, not pouring, and nothing is linked into its mouth, its
		// liquid is cleared every frame.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
		{
			labObj.chemContainer.ClearLiquid();
		}

		// The mesh, solid and particle fields are passed by ref, so these three draw calls may
		// replace them.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		// Steam is stopped while the tube is sealed; otherwise DrawZhengQi handles it.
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

		Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
		// On the desk layer with Lab3D.mouseState 1, the body is held still: gravity off, put to
		// sleep and velocity zeroed. Otherwise the flags from labObj are restored, the body is
		// woken, and x and z velocity are cleared while y is kept so a fall continues.
		if (gameObject.layer == LayerMask.NameToLayer("Layer_ZhuoMian") && Lab3D.mouseState == 1)
		{
			if (rb != null)
			{
				rb.useGravity = false;
				rb.isKinematic = false;
				rb.Sleep();
				rb.velocity = new Vector3(0, 0, 0);
			}
		}
		else if (rb != null)
		{
			rb.useGravity = labObj.isUseGravity;
			rb.isKinematic = labObj.isKinematic;
			rb.WakeUp();
			rb.velocity = new Vector3(0, rb.velocity.y, 0);
		}

		if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Layer_ZhuoMian"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		//开始震荡
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			// A shake starts only if nothing is linked into the tube and it is either unlinked or
			// linked to exactly one object of type "1"; otherwise the isZhenDang request is
			// dropped.
			bool canShake = labObj.linkedBys.Count == 0 &&
			                (labObj.linkedTos.Count == 0 ||
			                 (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "1"));

			if (canShake)
			{
				// The pose is saved so it can be restored exactly when the shake time runs out.
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;

				// The shake center is raised above the tube by the first two characters of mlType
				// read as a number, times 0.0075. The tube is then parented to a new ShakeCenter
				// instance, so rotating that instance swings the tube.
				Vector3 shakeCenter = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
				gmeShake = Instantiate(Resources.Load("ShakeCenter"), shakeCenter, Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;

				isShaking = true;
				// The shake lasts labRongQi.lifeTimeZD seconds, counted from this Time.time.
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
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				//震荡结束，恢复位置
				isShaking = false;
				// Restores the saved pose and destroys the ShakeCenter; the tube was detached at
				// the end of the last shaking frame, so destroying the center does not destroy the
				// tube.
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// The tube is reattached each frame because it is detached again below.
				gameObject.transform.parent = gmeShake.transform;

				// currentRadZD swings between minRadZD and maxRadZD at speedZD per second, with
				// boolZD giving the direction; a value above 180 is first mirrored to its
				// negative. When it reaches a limit, the direction flips and one step is taken
				// back the other way in the same frame.
				if (labObj.labRongQi.boolZD)
				{
					if (labObj.labRongQi.currentRadZD > 180)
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

				// Setting the parent's z angle moves the tube around the center. Zeroing the
				// tube's local angles makes its world rotation equal the parent's, and detaching
				// it keeps that pose in world space.
				gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

				gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				gameObject.transform.parent = null;
			}
		}

		// While pouring or shaking, every link-by point and every link-to point whose type is not
		// "1" is disabled; otherwise all are enabled, except that entry 0 stays on only for tilt 0
		// or 180.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			for (int i = 0; i < labObj.linkByPropertys.Count; i++)
			{
				labObj.linkByPropertys[i].isEnable = false;
			}

			for (int i = 0; i < labObj.linkToPropertys.Count; i++)
			{
				if (labObj.linkToPropertys[i].linkType != "1")
				{
					labObj.linkToPropertys[i].isEnable = false;
				}
			}
		}
		else
		{
			for (int i = 0; i < labObj.linkByPropertys.Count; i++)
			{
				labObj.linkByPropertys[i].isEnable = true;
			}

			for (int i = 0; i < labObj.linkToPropertys.Count; i++)
			{
				labObj.linkToPropertys[i].isEnable = i != 0 || labObj.intDates[0] == 0 || labObj.intDates[0] == 180;
			}
		}

		// Anchors are refreshed before Lab3D.UpdateLinkTos and the link-driven move, and again
		// after FixPosition and FixVelocity clamp the pose, so they match the final position of
		// the frame.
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
	/// 更新连接时的坐标点。
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		// Copies the mouth anchor's world position into link-by entry 0; this is skipped when no
		// child matched the prefix.
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		// Entries 0, 1 and 3 follow the linkToCenter child and entry 2 follows the root; the list
		// must hold at least four entries.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = base.gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink()
	{
		// This is the same drag condition that freezes the Rigidbody in Update; while it holds,
		// links do not move the tube.
		if (gameObject.layer == LayerMask.NameToLayer("Layer_ZhuoMian") && Lab3D.mouseState == 1)
		{
			return;
		}

		//移动其它与中心相连的物品
		for (int j = 0; j < labObj.linkedTos.Count; j++)
		{
			Lab3D.LinkedTo linkTo = labObj.linkedTos[j];

			// For any link type other than "1", the tube is made kinematic and placed at the
			// linked object's anchor plus the stored relative offset. For type "12" the root lands
			// there; for other types the world offset of linkToCenter is subtracted so that the
			// child lands there instead.
			if (linkTo.linkType != "1")
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				if (linkTo.linkType == "12")
				{
					labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
				}
				else
				{
					labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition
					                                   - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
				}
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Layer_ZhuoMian") || labObj.linkedTos.Count == 1)
			{
				// A type "1" link is handled only on the desk layer or when it is the only link;
				// the tube keeps its x and y and takes only the z of the linked object, and a link
				// whose object can no longer be found is skipped.
				LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkTo.guid);
				if (linkedObj == null)
				{
					//连接的物体不存在时
					continue;
				}

				GameObject gme = linkedObj.gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
			}
		}
	}
}
