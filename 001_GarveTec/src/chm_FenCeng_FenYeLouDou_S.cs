/*
 * Drives one vessel object in a Unity lab scene. Awake finds its named child objects, builds a
 * LabObjectChem record with desktop limits, two link points at the Center child and a menu, and
 * registers it in Lab3D.labObjs. Start fills the labRongQi profile and volume tables, hands over
 * the particle systems and places the object. Each Update sets the sealed flag from the GaiZi
 * child, redraws the contents, runs drip or stream output according to fSwitch2, recomputes mass
 * and re-solves links. LateUpdate then corrects particle positions, snaps GaiZi back when it is
 * close to its start and emits bubbles into any container found at this object's position, clipped
 * to that container's profile.
 */
using UnityEngine;

public partial class chm_FenCeng_FenYeLouDou_S : MonoBehaviour
{
    /// <summary>
    /// Reference point for GaiZi: within 0.001 of it the container counts as sealed in Update, and
    /// within 0.03 LateUpdate snaps GaiZi onto it when the mouse state is not 1.
    /// </summary>
    Vector3 v3GaiZiInitLocalPosition;
	private GameObject gmeObjMain;
	private GameObject gmeBody;
	private GameObject gmeGaiZi;
	private GameObject gmeInnerMeshGuan;
	private GameObject linkToCenter;
	public GameObject gmeShapeKaiGuan;
	public ParticleSystem psQiPaoTypeC1;
	/// <summary>
	/// Emission module cached once in Awake so LateUpdate can set its rate to zero each frame,
	/// which leaves explicit Emit calls as the only source of particles.
	/// </summary>
	private ParticleSystem.EmissionModule emQiPaoTypeC1;
	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Both scales are fixed at 1 in Awake; Start multiplies every profile entry and Awake the menu
	/// position by initMeshScale, so these values pass the tables through unchanged.
	/// </summary>
	private float initMeshScale;
	private float initOtherScale;
	private GameObject gmeGasMesh;
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// Ten slots filled from children "SolidMeshPartB0" to "SolidMeshPartB9"; the whole array is
	/// passed by ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;
	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;
	private LabObjectChem labObj;
	/// <summary>
	/// Time of the last drip check, set in Start and reset after each interval has passed, so drips
	/// are spaced by the interval that Update derives from fSwitch2.
	/// </summary>
	private float dropTime;

	/// <summary>
	/// All children are looked up here, before Start, because Start and every later frame use these
	/// references without checking them.
	/// </summary>
	void Awake()
	{
		initMeshScale = 1.0f;
		initOtherScale = 1.0f;
		gmeObjMain = this.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
		gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GaiZi");
		gmeInnerMeshGuan = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "InnerMeshGuan");
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Center");
		gmeObjMain.name = "FenYeLouDou_" + Lab3D.ObjNameNO++;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshPartA1");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++) 
        {
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshPartB" + i);
		}
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TC1LD1QiPaoTypeApart2");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TC1LD1QiPaoTypeBpart2");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TC1LD1FennerelDianTypeApart2");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "TC1LD1FennerelDianTypeBpart2");
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		labObj = new LabObjectChem();
		labObj.prefabName = "chm_FenCeng_FenYeLouDou_Prefab";
		labObj.type = "chm_FenCeng_FenYeLouDou_S";
		labObj.settingDialogName = "LabObjectChemSettingDialog";
		labObj.name = gmeObjMain.name;
		labObj.showName = "FenYeLouDou" + (Lab3D.ObjNameNO - 1);
		labObj.gmeObj = gmeObjMain;
		labObj.scale0 = this.transform.localScale;
		labObj.eulerAngles0 = this.transform.eulerAngles;
		labObj.position0 = this.transform.position;
		labObj.isRigidbody = false;
		labObj.isKinematic = false;
		labObj.isUseGravity = false;
		labObj.mass = 0.75f;
		labObj.isMenuEnable = true;
        labObj.isCastShadows = true;
		
		// Slot 0 of vector3Dates holds GaiZi's local position; Start re-applies it and LateUpdate
		// writes the current value back every frame.
		labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);
		// Slot 0 of floatDates is an accumulator that LateUpdate turns into emitted bubbles,
		// keeping only the fractional remainder.
		labObj.floatDates.Add(0.0f);
		
		// The allowed box is the desktop bounds shrunk by 0.03 on x and z only; y keeps the full
		// desktop range.
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMinVelocity = Vector3.zero;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.parentName = string.Empty;
		//链接详细设置开始
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		// Both link points are named after the Center child; UpdateLinkToPropertys moves their
		// position to Center's world position every frame, so the zero vectors here are only
		// initial values.
		linkToProperty.linkNameSW = "Center";
		linkToProperty.linkType = "KeepEuler";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 1;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = 0;
		linkToProperty.rangeMin.z = 0;
		linkToProperty._rangeMin.y = -0.03f;
		linkToProperty._rangeMax.y = 0.04f;
		labObj.linkToPropertys.Add(linkToProperty);
		linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkNameSW = "Center";
		linkToProperty.linkType = "KeepEuler";
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		// The second link point accepts a vertical range of 0.1088 to 0.1588, while the first
		// allows -0.03 to 0.04 in _rangeMin/_rangeMax.
		linkToProperty.rangeMin.y = 0.1088f;
		linkToProperty.rangeMax.y = 0.1588f;
		linkToProperty._rangeMin.y = 0.1088f;
        linkToProperty._rangeMax.y = 0.1588f;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, "Center");
		//链接详细设置结束
		labObj.labMenu = new LabMenu();
		// iMenuState and strMenu are parallel arrays: entry i of one goes with entry i of the
		// other.
		labObj.labMenu.iMenuState = new int[5];
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.iMenuState[4] = 1;
		labObj.labMenu.strMenu = new string[5];
		labObj.labMenu.strMenu[0] = "加热降温开关";
		labObj.labMenu.strMenu[1] = "气压开关";
		labObj.labMenu.strMenu[2] = "真空开关";
		labObj.labMenu.strMenu[3] = "指针黑线";
		labObj.labMenu.strMenu[4] = "刻度盘";
		labObj.labMenu.iCount = 4;
		// Scales with initMeshScale, which is 1 here, so the menu sits at (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
		Lab3D.labObjs.Add(labObj);
	}

	void Start()
	{
		// HRStep holds one row per height band: column 0 is the height and column 1 the radius at
		// that height. Subtracting 0.0628 puts row 0 at height 0, matching yBottomQD and yRongQi
		// below. Example: row 3 becomes height 0.158 - 0.0628 = 0.0952 with radius 0.0276.
		labObj.labRongQi.HRCount = 23;//高度分段数
		labObj.labRongQi.degStep = 6.0f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.0628f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[0, 1] = 0.001f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.1f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[1, 1] = 0.0119f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.14f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[2, 1] = 0.023f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.158f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[3, 1] = 0.0276f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.1731f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[4, 1] = 0.0303f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.1763f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[5, 1] = 0.0304f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.1806f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[6, 1] = 0.0296f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.182f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[7, 1] = 0.0291f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.183f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[8, 1] = 0.0285f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.184f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[9, 1] = 0.0279f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.185f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[10, 1] = 0.0272f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.186f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[11, 1] = 0.0263f * initMeshScale;
		labObj.labRongQi.HRStep[12, 0] = 0.187f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[12, 1] = 0.0253f * initMeshScale;
		labObj.labRongQi.HRStep[13, 0] = 0.188f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[13, 1] = 0.0241f * initMeshScale;
		labObj.labRongQi.HRStep[14, 0] = 0.189f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[14, 1] = 0.0228f * initMeshScale;
		labObj.labRongQi.HRStep[15, 0] = 0.19f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[15, 1] = 0.021f * initMeshScale;
		labObj.labRongQi.HRStep[16, 0] = 0.191f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[16, 1] = 0.019f * initMeshScale;
		labObj.labRongQi.HRStep[17, 0] = 0.192f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[17, 1] = 0.0168f * initMeshScale;
		labObj.labRongQi.HRStep[18, 0] = 0.193f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[18, 1] = 0.014f * initMeshScale;
		labObj.labRongQi.HRStep[19, 0] = 0.194f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[19, 1] = 0.0105f * initMeshScale;
		labObj.labRongQi.HRStep[20, 0] = 0.195f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[20, 1] = 0.006f * initMeshScale;
		labObj.labRongQi.HRStep[21, 0] = 0.2056f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[21, 1] = 0.007f * initMeshScale;
		labObj.labRongQi.HRStep[22, 0] = 0.2153f * initMeshScale - 0.0628f;
		labObj.labRongQi.HRStep[22, 1] = 0.0077f * initMeshScale;
		// The mesh is built right after HRStep is filled, so the profile must be complete before
		// this call.
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// HVStep pairs a height (column 0) with a cumulative volume (column 1), rising from 0 to
		// 252 across seven rows.
		labObj.labRongQi.HVCount = 7;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0;
		labObj.labRongQi.HVStep[0, 1] = 0.0f;
		labObj.labRongQi.HVStep[1, 0] = 0.030100003f;
		labObj.labRongQi.HVStep[1, 1] = 10f;
		labObj.labRongQi.HVStep[2, 0] = 0.052200004f;
		labObj.labRongQi.HVStep[2, 1] = 50f;
		labObj.labRongQi.HVStep[3, 0] = 0.0699f;
		labObj.labRongQi.HVStep[3, 1] = 100f;
		labObj.labRongQi.HVStep[4, 0] = 0.10650001f;
		labObj.labRongQi.HVStep[4, 1] = 200f;
		labObj.labRongQi.HVStep[5, 0] = 0.1327f;
		labObj.labRongQi.HVStep[5, 1] = 250f;
		labObj.labRongQi.HVStep[6, 0] = 0.15150002f;
		labObj.labRongQi.HVStep[6, 1] = 252f;
		//情道
		labObj.labRongQi.QDCount = 2;
		// QDStep rows have three columns and QDSolidStep rows two; the counts set just before each
		// array fix how many rows labRongQi reads.
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 135.0f;
		labObj.labRongQi.QDStep[0, 1] = 0;
		labObj.labRongQi.QDStep[0, 2] = 0;
		labObj.labRongQi.QDStep[1, 0] = 30.0f;
		labObj.labRongQi.QDStep[1, 1] = 252f;
		labObj.labRongQi.QDStep[1, 2] = 0;
		//情道固体
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90.0f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0;
		labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0;
		labObj.labRongQi.QDSolidStep[2, 0] = 90.0f;
		labObj.labRongQi.QDSolidStep[2, 1] = 0;
		//情道附加参数
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.00988f, 0.21308f);
		labObj.labRongQi.speedXiShuQD = 10.0f;
		//默认参数
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.0628f;
		labObj.labRongQi.yRongQi = 0.0628f;
		labObj.labRongQi.maxHeightQD = 0.2653f;
		labObj.labRongQi.fRongQi_y = 0.0628f;
		//倒灌
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisR = 0;
		// Capacity is the last HVStep volume times 1e-6: 252 gives 2.52e-4. It must be set before
		// initGasDX, which is passed the same chemContainer.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.005f, 0.0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0.0f, 0.05f, 0.0f);
		// Each particle system is handed to labRongQi with its emission and shape modules cached,
		// then stopped so nothing shows until DrawQiPao or DrawFennerelDian drives it.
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
		dropTime = Time.time;
		// Restores position, rotation and scale from the values stored in Awake. Rotating from
		// identity by eulerAngles0 gives the stored orientation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		gmeGaiZi.transform.localPosition = (Vector3)labObj.vector3Dates[0];
		// isRigidbody is set false in Awake, so this block runs only if that field was changed
		// between Awake and Start.
		if (labObj.isRigidbody == true)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Runs one Update by hand so the contents, links and limits are applied before the first
		// frame is rendered.
		Update();
	}

	/// <summary>
	/// Pushes each bubble outward from the emitter by 0.01 units per second in the target
	/// container's local space, then clips it to that container. A bubble past the cut plane is
	/// removed. A bubble past the end row is pinned to that row's height with its vertical velocity
	/// cleared. Otherwise its radius is clamped to the profile interpolated from HRStep. All tests
	/// keep a 0.0025 margin from the walls.
	/// </summary>
	void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
	{
		Vector3 psCenter = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int particleCount = ps.GetParticles(particles);
		float border = 0.0025f;
		float cutAngle = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		int topIndex = otherLabobj.labRongQi.HRCount - 1;
		for (int i = 0; i < particleCount; i++)
		{
			// Works in the other container's local space so its HRStep heights and radii can be
			// compared directly; results go back through TransformPoint.
			Vector3 localPos = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
			float x = localPos.x;
			float y = localPos.y;
			float z = localPos.z;
			float dx = x - psCenter.x;
			float dz = z - psCenter.z;
			float spread = Mathf.Sqrt(dx * dx + dz * dz);
			float spreadAngle = Math3D.XYToRad(dx, dz);
			// Increases the distance from the emitter axis while keeping the angle, so bubbles
			// drift outward over time.
			spread += 0.01f * Time.deltaTime;
			x = psCenter.x + spread * Mathf.Cos(spreadAngle);
			z = psCenter.z + spread * Mathf.Sin(spreadAngle);
			bool isPlaced = false;
			bool isOutside;
			bool isAtEnd;
			float endY;
			float endRadius;
			// When isDaoZhi is set, the test is a horizontal plane and the end row is the top of
			// the profile. Otherwise the cut plane is tilted by oldQingDaoDeg and the end row is
			// row 0.
			if (otherLabobj.labRongQi.isDaoZhi)
			{
				isOutside = y - border < otherLabobj.labRongQi.cutPlanePosition.y;
				isAtEnd = y + border > otherLabobj.labRongQi.HRStep[topIndex, 0];
				endY = otherLabobj.labRongQi.HRStep[topIndex, 0] - border;
			}
			else
			{
				// Tests which side of a plane through cutPlanePosition, with normal (sin a, cos a)
				// in x-y, the point lies on. At angle 0 this becomes y > cutPlanePosition.y -
				// border.
				isOutside = x * Mathf.Sin(cutAngle) + y * Mathf.Cos(cutAngle) > -border + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(cutAngle) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(cutAngle);
				isAtEnd = y < otherLabobj.labRongQi.HRStep[0, 0] + border;
				endY = otherLabobj.labRongQi.HRStep[0, 0] + border;
			}
			endRadius = otherLabobj.labRongQi.HRStep[0, 1] - border;
			if (isOutside)
			{
				// Moves the particle far away and ends its life, so it disappears at once instead
				// of being drawn for one more frame.
				particles[i].position = new Vector3(0, 1e+30f, 0);
				particles[i].remainingLifetime = 0f;
				isPlaced = true;
			}
			else if (isAtEnd)
			{
				float radius = Mathf.Sqrt(x * x + z * z);
				float angle = Math3D.XYToRad(x, z);
				Vector3 newPos;
				// Keeps the bubble's angle around the axis but caps its distance at endRadius,
				// which comes from row 0's radius.
				if (radius > endRadius)
				{
					newPos = new Vector3(endRadius * Mathf.Cos(angle), endY, endRadius * Mathf.Sin(angle));
				}
				else
				{
					newPos = new Vector3(x, endY, z);
				}
				particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(newPos);
				isPlaced = true;
				Vector3 v3Item = particles[i].velocity;
				particles[i].velocity = new Vector3(v3Item.x, 0, v3Item.z);
			}
			else
			{
				float radius = Mathf.Sqrt(x * x + z * z);
				float angle = Math3D.XYToRad(x, z);
				// Searches for the band that holds y. A y below row 0 or at or above the top row
				// matches no band, so the bubble keeps its spread position unclamped.
				for (int j = 0; j < topIndex; j++)
				{
					if (y >= otherLabobj.labRongQi.HRStep[j, 0] && y < otherLabobj.labRongQi.HRStep[j + 1, 0])
					{
						// Interpolates the wall radius linearly: 1 - (y1 - y)/(y1 - y0) equals (y
						// - y0)/(y1 - y0). With this file's rows 1 and 2 (heights 0.0372 and
						// 0.0772, radii 0.0119 and 0.023), y = 0.0572 gives t = 0.5 and a radius
						// of 0.01745 - 0.0025 = 0.01495.
						float stepRadius = otherLabobj.labRongQi.HRStep[j, 1] + (1f - (otherLabobj.labRongQi.HRStep[j + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - border;
						if (radius > stepRadius)
						{
							particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(stepRadius * Mathf.Cos(angle), y, stepRadius * Mathf.Sin(angle)));
							isPlaced = true;
						}
						break;
					}
				}
			}
			// Writes back unclamped bubbles too, because the outward spread above changed x and z.
			if (isPlaced == false)
			{
				particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
			}
		}
		ps.SetParticles(particles, particleCount);
	}

	void LateUpdate()
	{
		// Runs after Update so the corrections see the particles that DrawQiPao and
		// DrawFennerelDian produced this frame.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		// Keeps GaiZi on the object's local z = 0 plane whatever moved it.
		gmeGaiZi.transform.localPosition = new Vector3(gmeGaiZi.transform.localPosition.x, gmeGaiZi.transform.localPosition.y, 0);
		if (Lab3D.mouseState != 1)
		{
			// Snapping makes the distance exactly 0, so on the next Update the 0.001 test marks
			// the container sealed.
			if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f)
			{
				gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
			}
		}
		labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;
		// Looks up another container for this object's world position; with none, bubbles are
		// stopped and cleared.
		LabObjectChem labObj2 = LabRongQi.WorldPositionInWitchRongQiInWater(this.transform.position);
		if (labObj2 != null)
		{
			if (Lab3D.iEditStation == 1)
			{
				// Bubbles form only while the found container holds more than 0.1 of liquid;
				// otherwise the system is stopped and cleared. With iEditStation other than 1 it
				// is only paused, so existing bubbles stay.
				if (labObj2.chemContainer.all_yeti_tiji > 0.1f)
				{
					float move = labObj.floatDates[0];
					// Scales the stored amount by temperature over standardT and by standardAP
					// over pressure. At standard temperature and pressure, move equals
					// floatDates[0].
					move = move * (labObj2.chemContainer.wenduK / Lab3D.standardT) / (labObj2.chemContainer.fPa / Lab3D.standardAP);
					float moveStep = 0.06544985f;
					// Each moveStep of 0.06544985 becomes one bubble, and the fractional part
					// stays in floatDates[0]. Example: 0.2 gives moveCount 3.056, so 3 bubbles are
					// emitted and 0.2 × 0.056/3.056 ≈ 0.00365 is kept. A moveCount of exactly 1
					// emits nothing.
					float moveCount = move / moveStep;
					int emitCount = (int)moveCount;
					if (moveCount > 1f)
					{
						labObj.floatDates[0] = labObj.floatDates[0] * (moveCount - emitCount) / moveCount;
						// The cap applies after the remainder is stored, so anything beyond six
						// bubbles in one frame is dropped, not carried over.
						if (emitCount > 6)
						{
							emitCount = 6;
						}
						// Adds the emitted count to the shared counter Math3D.intVar1.
						Math3D.intVar1 += emitCount;
						psQiPaoTypeC1.Emit(emitCount);
					}
					emQiPaoTypeC1.rate = new ParticleSystem.MinMaxCurve(0f);
					psQiPaoTypeC1.Play();
					QiPaoXiuZhengDG(psQiPaoTypeC1, labObj2);
				}
				else
				{
					psQiPaoTypeC1.Stop();
					psQiPaoTypeC1.Clear();
				}
			}
			else
			{
				psQiPaoTypeC1.Pause();
			}
		}
		else
		{
			psQiPaoTypeC1.Stop();
			psQiPaoTypeC1.Clear();
		}
	}

	void Update()
	{
		// Sealed is recomputed from scratch each frame, true only while GaiZi lies within 0.001 of
		// its reference point.
		labObj.chemContainer.isMiFeng = false;
		if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f)
		{
			labObj.chemContainer.isMiFeng = true;
		}
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (labObj.labRongQi.isQingDao == true)
		{
			labObj.labRongQi.DealQingDao(labObj, 0);
		}
		labObj.labRongQi.DealYiChu(labObj);
		gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
		// Turns the switch child -90 degrees about x per unit of fSwitch2: 0 leaves it upright and
		// 1 turns it a quarter turn.
		gmeShapeKaiGuan.transform.Rotate(-90.0f * labObj.fSwitch2, 0, 0);
		if (labObj.fSwitch2 < 0.5f)
		{
			if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
			{
				labObj.gmeLiuShui.SetActive(false);
			}
			// Below 0.5 the output drips. The interval shrinks as fSwitch2 rises: 0.1 gives 2.15
			// s, 0.3 gives 1.15 s and 0.49 gives 0.2 s. At 0.1 or below nothing drips.
			float dropInterval = (0.53f - labObj.fSwitch2) * 5f;
			if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > dropInterval)
			{
				// In mode 0 a return of 1 means a drop was released, and only then is a visible
				// droplet spawned.
				if (labObj.labRongQi.DealLouDouShuChu(labObj, 0, 0) == 1)
				{
					Vector3 cam1Pos = gmeObjMain.transform.position;
					Ray ray = new Ray(cam1Pos, Vector3.down);
					int layerMask = 1 << LayerMask.NameToLayer("Desktop");
					RaycastHit hit;
					// Casts 0.5 units straight down on the "Desktop" layer to find the receiving
					// object from the hit collider's root.
					if (Physics.Raycast(ray, out hit, 0.5f, layerMask))
					{
						GameObject gObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
						LabObjectChem labObj2 = Lab3D.FindLabObjectByGameObject(gObj) as LabObjectChem;
						Vector3 end = gObj.transform.TransformPoint(0, labObj2.labRongQi.yBottomQD, 0);
						// A droplet spawns only when this object is above the target's cut plane,
						// its height above the target's yBottomQD point is less than the target's
						// maxHeightQD, and this container holds more than 0.001 of liquid.
						if (cam1Pos.y > labObj2.gmeObj.transform.TransformPoint(labObj2.labRongQi.cutPlanePosition).y
							&& cam1Pos.y - end.y < labObj2.labRongQi.maxHeightQD
							&& labObj.chemContainer.all_yeti_tiji > 0.001f)
						{
							GameObject gmeShuiDi = Object.Instantiate(Resources.Load("_ShuiDi/_ShuiDi_S"), cam1Pos, Quaternion.identity) as GameObject;
							gmeShuiDi.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
							_ShuiDi_S _shuiDi_S = gmeShuiDi.GetComponent<_ShuiDi_S>();
							_shuiDi_S.startPosition = cam1Pos;
							// The droplet falls to the ray's hit point on x and z, but its end
							// height is the target's cut-plane height.
							_shuiDi_S.endPosition = new Vector3(hit.point.x, labObj2.gmeObj.transform.TransformPoint(labObj2.labRongQi.cutPlanePosition).y, hit.point.z);
							_shuiDi_S.from = labObj;
							_shuiDi_S.to = labObj2;
						}
					}
				}
				// The timer restarts once the interval has passed even when no drop was released,
				// so attempts stay spaced by the interval.
				dropTime = Time.time;
			}
		}
		else
		{
			// At 0.5 or above the output streams, with a speed factor of (0.5 + (fSwitch2 - 0.5) ×
			// 9) × 2: 1 at 0.5 and 10 at 1.
			labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9.0f;
			labObj.labRongQi.speedXiShuQD *= 2;
			labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1);
		}
		// Mass is rebuilt each frame from 0.15, replacing the 0.75 set in Awake, plus 0.001 per
		// unit of content mass, minus buoyancy.
		labObj.mass = 0.15f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy linkedby in labObj.linkedBys)
		{
			LabObject labObj2 = Lab3D.FindLabObjectByGuid(linkedby.linkByGuid);
			// A linked object adds its mass unless it is being dragged, meaning mouse state 1
			// while it is on the "Dynamical" layer.
			if (Lab3D.mouseState != 1 || labObj2.gmeObj.layer != LayerMask.NameToLayer("Dynamical"))
			{
				labObj.mass += labObj2.mass;
			}
		}
		gmeInnerMeshGuan.SetActive(false);
		// The inner part is shown, tinted with the liquid color, only while the vessel is upright,
		// the switch is above 0.3 and liquid exceeds 0.001.
		if (labObj.labRongQi.isQingDao == false && labObj.fSwitch2 > 0.3f && labObj.labRongQi.liquidV > 0.001f)
		{
			gmeInnerMeshGuan.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
			gmeInnerMeshGuan.SetActive(true);
		}
		// While this object is dragged, gravity is switched off and velocity zeroed. Otherwise the
		// stored gravity and kinematic flags are restored and only the vertical velocity is kept.
		if (gmeObjMain.layer == LayerMask.NameToLayer("Dynamical") && Lab3D.mouseState == 1)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
			}
		}
		// Unless shadows are forced on, the body casts a shadow only while it is on the
		// "Dynamical" layer.
		if (Lab3D.isAlwaysShowShadow == false)
		{
			if (gmeObjMain.layer == LayerMask.NameToLayer("Dynamical"))
			{
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			}
			else
			{
				gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
			}
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		// Link points are refreshed before solving the links and again after position and velocity
		// are corrected, so the stored points match the final transform of this frame.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}

	public void UpdateLinkByPropertys()
	{
	}

	public void UpdateLinkToPropertys()
	{
		// All three link entries follow the Center child's world position, including the third one
		// beyond the two that Awake adds directly.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = linkToCenter.transform.position;
	}

	/// <summary>
	/// Moves the object to follow the objects it is linked to, and does nothing while it is being
	/// dragged. Links are applied in list order, so a later link's position replaces an earlier
	/// one's.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gmeObjMain.layer == LayerMask.NameToLayer("Dynamical") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			if (linkedTo.linkType != "TCBoxB")
			{
				// Places the object at the linked point plus the stored relative offset, minus
				// Center's local offset.
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Dynamical") || labObj.linkedTos.Count == 1)
			{
				GameObject gObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gObj.transform.position.z);
			}
		}
	}
}
