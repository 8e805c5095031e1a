/*
 * Drives one piece of chemistry-lab apparatus: a vessel with a lid, a valve and a drip or stream
 * outlet, registered with the shared Lab3D scene as a LabObjectChem. Awake finds the child
 * objects, registers a constrained translate control for the lid, and adds the lab object with its
 * limits, link point and a four-entry menu to Lab3D.labObjs. Start must run after Awake because it
 * fills labObj's container profile tables and binds the particle systems, then restores the saved
 * transform. Each frame, Update redraws the contents, runs pouring and valve output, recomputes
 * mass and applies links. LateUpdate then corrects particles, snaps the lid and emits gas bubbles
 * into any liquid the object sits in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public partial class _FenYeLouDouQiu_S : MonoBehaviour {
    /// <summary>
    /// Reference local position for the lid: Update shows the pour button once the lid is more than
    /// 0.001 away from it, and LateUpdate snaps the lid back onto it when it is within 0.03 and the
    /// mouse state is not 1.
    /// </summary>
    Vector3 v3GaiZiInitLocalPosition;
	
	private GameObject gmeObjMain;	//实验器材（对象）Main
	private GameObject gmeBody;
	
	private GameObject gmeGaiZi;
	private GameObject linkToCenter;
	public GameObject gmeInnerMeshGuan;
	public GameObject gmeShapeKaiGuan;
	
	public ParticleSystem psQiPaoTypeC1;
	private ParticleSystem.EmissionModule emQiPaoTypeC1;

	private GameObject gmeLiquidMesh;
	/// <summary>
	/// Both factors are set to 1 in Awake, so every product with them in Awake and Start leaves the
	/// literal unchanged.
	/// </summary>
	private float initMeshScale;	//Mesh的初始比例，用来修正（修正对其他没有Mesh的物体所作的更改）
	private float initOtherScale;	//Mesh之外的物体的初始比例，用来修正（修正对Mesh的更改）

	private GameObject gmeGasMesh;
	
	private GameObject gmeSolidMesh;
	private GameObject gmeSolidMeshFenMo;
	/// <summary>
	/// The ten slots match the ten name lookups in Awake and are passed by ref to DrawAll every
	/// frame.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi = new GameObject[10];	//可充填粹片的最大数量

	private GameObject gmePSQiPaoTypeA;
	private GameObject gmePSQiPaoTypeB;
	private GameObject gmePSFennerelDianTypeA;
	private GameObject gmePSFennerelDianTypeB;
	
	private LabObjectChem labObj;
	/// <summary>
	/// Time of the last drip attempt; Update waits until Time.time minus this exceeds the
	/// valve-dependent interval.
	/// </summary>
	private float dropTime;

	private GameObject gmeSlider_VR;  //VR下的Slider对象
	/// <summary>
	/// Active only while the lid is off its reference position, as set at the start of each Update.
	/// </summary>
	private GameObject gmeQingDaoButtom;
	
	
	//======================================================================================
	//函数功能: 初始化工作
	//
	//函数参数: none
	//
	//返 回 值: none
	//=======================================================================================
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Awake () {
		gmeObjMain = gameObject;
		// Each child is found by name prefix under the root; Start, Update and LateUpdate use
		// these results directly.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32486));
		gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32516));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
		gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32728) + Lab3D.ObjNameNO++;
		
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
		gmeSlider_VR = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32762));
		// The emission module is cached once so LateUpdate can zero its rate without looking it up
		// again.
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
		initMeshScale = 1;
		initOtherScale = 1;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
		// The loop builds names as the prefix plus 0 to 9, filling every slot of gmeSolidMeshKeLi.
		for (int i = 0; i < 10; i++) {
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
		}
		gmeQingDaoButtom = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));
		
		// Registers the lid with Lab3D as a clamped control: x may move between -1 and 1, y
		// between 0 and 1, and z is held at 0.
		Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
		tranCtrl.gameObject = gmeGaiZi;
		tranCtrl.type = 1;
		tranCtrl.isCheckMinMax = true;
		tranCtrl.min = new Vector3(-1, 0, 0);
		tranCtrl.max = new Vector3(1, 1, 0);
		tranCtrl.rotate = new Vector3(90, 0, 0);
		Lab3D.tranCtrls.Add(tranCtrl);
		
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32778) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32794);
		labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32878);
		// Snapshot of the starting transform; Start reapplies these three values before any link
		// or limit fixing.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
		labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0.06f;
		
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Keeps the object 0.03 inside the desktop bounds on x and z while y uses the desktop
		// limits unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 1;
		labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		
		// The link point is named after the same child as linkToCenter, and its y range of plus or
		// minus 0.08 is written to both the rangeMin/rangeMax pair and the _rangeMin/_rangeMax
		// pair.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354);
		linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
		linkToProperty.position = new Vector3(0, 0, 0);
		linkToProperty.xRevType = 1;
		linkToProperty.yRevType = 2;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.x = 0;
		linkToProperty.rangeMin.y = -0.08f;
		linkToProperty.rangeMax.y = 0.08f;
		linkToProperty._rangeMin.y = -0.08f;
		linkToProperty._rangeMax.y = 0.08f;
		linkToProperty.rangeMin.z = 0;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
		
		// Slot 0 of vector3Dates stores the lid's local position: Start restores it and LateUpdate
		// writes it back every frame.
		labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);
		// Slot 0 of floatDates accumulates gas volume that LateUpdate turns into bubbles and
		// reduces as bubbles are emitted.
		labObj.floatDates.Add(0f);
		
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		// Four entries are declared, and iCount, strMenu and iMenuState are all sized to 4, each
		// entry starting in state 2.
		labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
		labObj.labMenu.iCount = 4;
		labObj.labMenu.strMenu = new string[4];
		labObj.labMenu.iMenuState = new int[4];
		labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
		labObj.labMenu.iMenuState[0] = 2;
		labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		labObj.labMenu.iMenuState[1] = 2;
		labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
		
		Lab3D.labObjs.Add(labObj);
	}
	
	
	//======================================================================================
	//函数功能: 初步
	//
	//函数参数: none
	//
	//返 回 值: none
	//=======================================================================================
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start () {
		// HRStep holds 31 rows of height and radius, which QiPaoXiuZhengDG interpolates, so
		// heights must rise row by row. Rows 0 to 2 and row 30 are fixed. Rows 3 to 29 trace an
		// arc of radius 0.028 in 0.10472 rad (6 degree) steps from 0.18326 rad. Row 3 works out to
		// height 0.028 × (1 − cos 0.18326) + 0.0097 ≈ 0.0102 and radius 0.028 × sin 0.18326 ≈
		// 0.0051.
		labObj.labRongQi.HRCount = 31;
		labObj.labRongQi.degStep = 6;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		float radius = 0.028f * initMeshScale;
		float angle = 0;
		int d = 0;
		labObj.labRongQi.HRStep[d, 0] = 0;
		labObj.labRongQi.HRStep[d, 1] = 0.0023f;
		d++;
		labObj.labRongQi.HRStep[d, 0] = 0.004999995f;
		labObj.labRongQi.HRStep[d, 1] = 0.003f;
		d++;
		labObj.labRongQi.HRStep[d, 0] = 0.008499995f;
		labObj.labRongQi.HRStep[d, 1] = 0.0043f;
		d++;
		// The loop runs for d = 3 to 29, 27 rows, ending at about 2.906 rad, where the radius
		// falls back to about 0.0065 at height about 0.0649, below row 30's 0.07535.
		for (angle = 0.18325958f; d < 30; d++) {
			labObj.labRongQi.HRStep[d, 0] = radius - radius * Mathf.Cos(angle) + 0.1932f * initMeshScale - 0.1835f;
			labObj.labRongQi.HRStep[d, 1] = radius * Mathf.Sin(angle);
			angle += 0.10471976f;
		}
		labObj.labRongQi.HRStep[d, 0] = 0.07535f;
		labObj.labRongQi.HRStep[d, 1] = 0.00692f;
		d++;
		// The profile must be complete before this call builds the initial mesh from it.
		labObj.labRongQi.CreatInitMesh(true, true, true);
		
		// HVStep maps height to volume in 8 rising rows; its last volume, 103, also sets the
		// capacity below.
		labObj.labRongQi.HVCount = 8;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		int e = 0;
		labObj.labRongQi.HVStep[e, 0] = 0;
		labObj.labRongQi.HVStep[e, 1] = 0;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.0097f;
		labObj.labRongQi.HVStep[e, 1] = 1;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.0182f;
		labObj.labRongQi.HVStep[e, 1] = 10;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.026f;
		labObj.labRongQi.HVStep[e, 1] = 20;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.0363f;
		labObj.labRongQi.HVStep[e, 1] = 50;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.0463f;
		labObj.labRongQi.HVStep[e, 1] = 80;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.065f;
		labObj.labRongQi.HVStep[e, 1] = 100;
		e++;
		labObj.labRongQi.HVStep[e, 0] = 0.0739f;
		labObj.labRongQi.HVStep[e, 1] = 103;
		e++;
		
		labObj.labRongQi.QDCount = 2;
		// The two QDStep rows and three QDSolidStep rows are stored for labRongQi; this class does
		// not read them again.
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		e = 0;
		labObj.labRongQi.QDStep[e, 0] = 135f;
		labObj.labRongQi.QDStep[e, 1] = 0;
		labObj.labRongQi.QDStep[e, 2] = 0;
		e++;
		labObj.labRongQi.QDStep[e, 0] = 30;
		labObj.labRongQi.QDStep[e, 1] = 103;
		labObj.labRongQi.QDStep[e, 2] = 0;
		
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		e = 0;
		labObj.labRongQi.QDSolidStep[e, 0] = -90f;
		labObj.labRongQi.QDSolidStep[e, 1] = 0 * initOtherScale;
		e++;
		labObj.labRongQi.QDSolidStep[e, 0] = 0;
		labObj.labRongQi.QDSolidStep[e, 1] = 0;
		e++;
		labObj.labRongQi.QDSolidStep[e, 0] = 90f;
		labObj.labRongQi.QDSolidStep[e, 1] = 0 * initOtherScale;
		
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0082f, 0.25761f);
		labObj.labRongQi.speedXiShuQD = 10;
		labObj.labRongQi.isFaMenOpen = true;
		labObj.labRongQi.yBottomQD = 0.1835f;
		labObj.labRongQi.yRongQi = 0.18376f;
		labObj.labRongQi.maxHeightQD = 0.30761f;
		labObj.labRongQi.fRongQi_y = 0.18376f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0, 0);
		labObj.labRongQi.daoGuanAxisR = 0;
		// Capacity comes from the last HVStep row, 103 × 1e-06 = 1.03e-4, so editing that row
		// changes fMaxV; initGasDX is called only after it is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
		// Each system is handed to labRongQi together with its emission and shape modules, then
		// stopped, so nothing emits until the Draw methods in Update drive it.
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
		
		// Starting the timer here makes the first drip wait a full interval.
		dropTime = Time.time;
		labObj.gmeObj.transform.position = labObj.position0;
		// Rotation is reset to identity before applying the saved Euler angles so the rotation is
		// not added to whatever rotation the object had.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];
		if (labObj.isRigidbody) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		// Calling Update directly draws the contents and applies links before the first rendered
		// frame.
		Update();
	}


	//======================================================================================
	//函数功能: 修正容器内气泡粒子的位置
	//
	//函数参数: ps为粒子系统
	//			otherLabobj为气泡对象的器材对象
	//
	//返 回 值: none
	//=======================================================================================
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void QiPaoXiuZhengDG (ParticleSystem ps, LabObjectChem otherLabobj) {
		// Works in the container's local space: each particle is pushed 0.01 units per second
		// farther from the emitter's vertical axis, then clamped inside the container's HRStep
		// profile, and the edited array is written back.
		Vector3 psLocalPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
		// The buffer is sized to the current count; GetParticles returns how many were copied, and
		// that same count is passed to SetParticles.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int particleCount = ps.GetParticles(particles);
		
		// Upright branch: particles whose y minus 0.0025 is below the cut plane are removed. Those
		// above the top profile row are held just under it with vertical velocity zeroed. The rest
		// are kept within the interpolated wall radius.
		if (otherLabobj.labRongQi.isDaoZhi) {
			for (int g = 0; g < particleCount; g++) {
				Vector3 localPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[g].position);
				float y = localPosition.y;
				float x = localPosition.x;
				float z = localPosition.z;
				float radius = 0;
				float offset = 0.0025f;
				float dx = x - psLocalPosition.x;
				float dz = z - psLocalPosition.z;
				float dist = Mathf.Sqrt(dx * dx + dz * dz);
				float rad = Math3D.XYToRad(dx, dz);
				dist += 0.01f * Time.deltaTime;
				x = psLocalPosition.x + dist * Mathf.Cos(rad);
				z = psLocalPosition.z + dist * Mathf.Sin(rad);
				bool isDone = false;
				if (y - offset < otherLabobj.labRongQi.cutPlanePosition.y) {
					// Moving the particle far away and zeroing its lifetime makes it vanish in
					// this frame.
					particles[g].position = new Vector3(0, 1e30f, 0);
					particles[g].remainingLifetime = 0;
					isDone = true;
				}
				else if (y + offset > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0]) {
					float r = Mathf.Sqrt(x * x + z * z);
					float rRad = Math3D.XYToRad(x, z);
					radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;
					Vector3 fixedPosition;
					// Outside the top opening radius (row 0 radius minus offset) the particle is
					// put back on that circle at its own angle.
					if (r > radius) {
						fixedPosition = new Vector3(radius * Mathf.Cos(rRad), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, radius * Mathf.Sin(rRad));
					}
					else {
						fixedPosition = new Vector3(x, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, z);
					}
					particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(fixedPosition);
					isDone = true;
					particles[g].velocity = new Vector3(particles[g].velocity.x, 0, particles[g].velocity.z);
				}
				else {
					float r = Mathf.Sqrt(x * x + z * z);
					float rRad = Math3D.XYToRad(x, z);
					for (int step = 0; step < otherLabobj.labRongQi.HRCount - 1; step++) {
						// Finds the two rows bracketing y and interpolates linearly: with rows (0,
						// 0.0023) and (0.005, 0.003) and y = 0.0025, the fraction is 1 − 0.0025 /
						// 0.005 = 0.5. The radius is 0.0023 + 0.5 × 0.0007 − 0.0025 = 0.00015.
						if (y >= otherLabobj.labRongQi.HRStep[step, 0] && y < otherLabobj.labRongQi.HRStep[step + 1, 0]) {
							radius = otherLabobj.labRongQi.HRStep[step, 1] + (1f - (otherLabobj.labRongQi.HRStep[step + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[step + 1, 0] - otherLabobj.labRongQi.HRStep[step, 0])) * (otherLabobj.labRongQi.HRStep[step + 1, 1] - otherLabobj.labRongQi.HRStep[step, 1]) - offset;
							if (r > radius) {
								particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(rRad), y, radius * Mathf.Sin(rRad)));
								isDone = true;
							}
							break;
						}
					}
				}
				// Particles no clamp touched, including ones whose y falls in no bracket, still
				// receive the outward-pushed position.
				if (!isDone) {
					particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}
		else {
			// Tilted branch: the cut plane is tested along a normal tilted by oldQingDaoDeg, and
			// particles beyond it by more than minus 0.0025 are removed.
			float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
			for (int g = 0; g < particleCount; g++) {
				Vector3 localPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[g].position);
				float y = localPosition.y;
				float x = localPosition.x;
				float z = localPosition.z;
				float radius = 0;
				float offset = 0.0025f;
				float dx = x - psLocalPosition.x;
				float dz = z - psLocalPosition.z;
				float dist = Mathf.Sqrt(dx * dx + dz * dz);
				float rad = Math3D.XYToRad(dx, dz);
				dist += 0.01f * Time.deltaTime;
				x = psLocalPosition.x + dist * Mathf.Cos(rad);
				z = psLocalPosition.z + dist * Mathf.Sin(rad);
				bool isDone = false;
				if (x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad) > -offset + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)) {
					particles[g].position = new Vector3(0, 1e30f, 0);
					particles[g].remainingLifetime = 0;
					isDone = true;
				}
				else if (y < otherLabobj.labRongQi.HRStep[0, 0] + offset) {
					float r = Mathf.Sqrt(x * x + z * z);
					float rRad = Math3D.XYToRad(x, z);
					radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;
					Vector3 fixedPosition;
					if (r > radius) {
						fixedPosition = new Vector3(radius * Mathf.Cos(rRad), otherLabobj.labRongQi.HRStep[0, 0] + offset, radius * Mathf.Sin(rRad));
					}
					else {
						fixedPosition = new Vector3(x, otherLabobj.labRongQi.HRStep[0, 0] + offset, z);
					}
					particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(fixedPosition);
					isDone = true;
					particles[g].velocity = new Vector3(particles[g].velocity.x, 0, particles[g].velocity.z);
				}
				else {
					float r = Mathf.Sqrt(x * x + z * z);
					float rRad = Math3D.XYToRad(x, z);
					for (int step = 0; step < otherLabobj.labRongQi.HRCount - 1; step++) {
						if (y >= otherLabobj.labRongQi.HRStep[step, 0] && y < otherLabobj.labRongQi.HRStep[step + 1, 0]) {
							radius = otherLabobj.labRongQi.HRStep[step, 1] + (1f - (otherLabobj.labRongQi.HRStep[step + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[step + 1, 0] - otherLabobj.labRongQi.HRStep[step, 0])) * (otherLabobj.labRongQi.HRStep[step + 1, 1] - otherLabobj.labRongQi.HRStep[step, 1]) - offset;
							if (r > radius) {
								particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(rRad), y, radius * Mathf.Sin(rRad)));
								isDone = true;
							}
							break;
						}
					}
				}
				if (!isDone) {
					particles[g].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
				}
			}
		}
		ps.SetParticles(particles, particleCount);
	}


	//======================================================================================
	//函数功能: LateUpdate
	//
	//参    数: none
	//
	//函数返回: none
	//=======================================================================================
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void LateUpdate() {
		// Runs the shared particle correction for this object's own solid, liquid and type A
		// systems before bubbles are handled.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		
		// The lid snaps home only when the mouse state is not 1, and the result is saved into
		// vector3Dates[0] so Start can restore it.
		if (Lab3D.mouseState != 1 && Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f) {
			gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
		}
		labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;
		
		// Bubbles appear only while the object's position lies inside some container's liquid.
		// With no such container they are stopped and cleared. Outside edit station 1 they are
		// paused in place, and with 0.1 or less liquid they are cleared.
		LabObjectChem rongQiLabObj = LabRongQi.WorldPositionInWitchRongQiInWater(base.transform.position);
		ParticleSystem ps = psQiPaoTypeC1;
		ParticleSystem.EmissionModule em = emQiPaoTypeC1;
		if (rongQiLabObj == null) {
			ps.Stop();
			ps.Clear();
			return;
		}
		if (Lab3D.iEditStation != 1) {
			ps.Pause();
			return;
		}
		if (!(rongQiLabObj.chemContainer.all_yeti_tiji > 0.1f)) {
			ps.Stop();
			ps.Clear();
			return;
		}
		float gasV = labObj.floatDates[0];
		// Scales the stored gas volume by T / standardT and standardAP / P (ideal gas law). At
		// standard temperature and pressure the factor is 1, and at double the pressure the volume
		// halves.
		gasV = gasV * (rongQiLabObj.chemContainer.wenduK / Lab3D.standardT) / (rongQiLabObj.chemContainer.fPa / Lab3D.standardAP);
		float qiPaoV = 0.06544985f;
		float qiPaoCount = gasV / qiPaoV;
		int emitCount = (int)qiPaoCount;
		// Only whole bubbles are emitted and the fractional part stays stored: with qiPaoCount
		// 2.5, 2 are emitted and floatDates[0] keeps 0.5 / 2.5 = 20% of its volume. Below 1
		// nothing is emitted and volume keeps accumulating. Counts above 6 are not carried over.
		if (qiPaoCount > 1f) {
			labObj.floatDates[0] = labObj.floatDates[0] * (qiPaoCount - emitCount) / qiPaoCount;
			if (emitCount > 6) {
				emitCount = 6;
			}
			// Math3D.intVar1 is a shared running total of bubbles emitted.
			Math3D.intVar1 += emitCount;
			ps.Emit(emitCount);
		}
		// A zero rate means only the explicit Emit call adds bubbles; the system is played, then
		// its particles are kept inside the container.
		em.rate = new ParticleSystem.MinMaxCurve(0f);
		ps.Play();
		QiPaoXiuZhengDG(ps, rongQiLabObj);
	}


	//======================================================================================
	//函数功能: Update
	//
	//参    数: none
	//
	//函数返回: none
	//=======================================================================================
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update () {
		// Cleared every frame; this object sets no sealed state of its own.
		labObj.chemContainer.isMiFeng = false;
		if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f) {
			gmeQingDaoButtom.SetActive(false);
		}
		else {
			gmeQingDaoButtom.SetActive(true);
		}
		
		// Draws liquid, gas, solids, bubbles and the other particle effects from the current
		// contents before any pouring or output changes them.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (labObj.labRongQi.isQingDao) {
			labObj.labRongQi.DealQingDao(labObj, 0f);
		}
		labObj.labRongQi.DealYiChu(labObj);
		
		gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
		// The valve handle turns −90 × fSwitch2 degrees about x: 0 gives 0 and 1 gives −90.
		gmeShapeKaiGuan.transform.Rotate(0f - 90f * labObj.fSwitch2, 0, 0);
		
		// Below 0.5 the outlet drips. The interval is (0.53 − fSwitch2) × 5, so 0.1 gives 2.15 s
		// and 0.4 gives 0.65 s, and no drip happens at 0.1 or below.
		if (labObj.fSwitch2 < 0.5f) {
			if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf) {
				labObj.gmeLiuShui.SetActive(false);
			}
			float dropInterval = (0.53f - labObj.fSwitch2) * 5f;
			if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > dropInterval) {
				// When one drop is released (return value 1), a 0.5-unit ray looks straight down
				// on one layer for a receiving container. A visible drop is spawned only if the
				// outlet is above that container's cut plane, lower than its maxHeightQD above its
				// bottom, and this vessel holds more than 0.001 liquid.
				if (labObj.labRongQi.DealLouDouShuChu(labObj, 0f, 0) == 1) {
					Vector3 dropPosition = labObj.gmeObj.transform.position;
					Ray ray = new Ray(dropPosition, Vector3.down);
					int layerMask = 1 << LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2272));
					RaycastHit hit;
					if (Physics.Raycast(ray, out hit, 0.5f, layerMask)) {
						GameObject hitRootGO = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
						LabObjectChem hitLabObj = Lab3D.FindLabObjectByGameObject(hitRootGO) as LabObjectChem;
						float bottomY = hitRootGO.transform.TransformPoint(0, hitLabObj.labRongQi.yBottomQD, 0).y;
						if (dropPosition.y > hitLabObj.gmeObj.transform.TransformPoint(hitLabObj.labRongQi.cutPlanePosition).y
								&& dropPosition.y - bottomY < hitLabObj.labRongQi.maxHeightQD
								&& labObj.chemContainer.all_yeti_tiji > 0.001f) {
							GameObject shuiDi = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28654)), dropPosition, Quaternion.identity) as GameObject;
							shuiDi.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
							_ShuiDi_S shuiDiS = shuiDi.GetComponent<_ShuiDi_S>();
							shuiDiS.startPosition = dropPosition;
							shuiDiS.endPosition = new Vector3(hit.point.x, hitLabObj.gmeObj.transform.TransformPoint(hitLabObj.labRongQi.cutPlanePosition).y, hit.point.z);
							shuiDiS.from = labObj;
							shuiDiS.to = hitLabObj;
						}
					}
				}
				// The timer resets after every attempt, whether or not a drop was released or hit
				// anything.
				dropTime = Time.time;
			}
		}
		else {
			// At 0.5 or above the outlet runs as a stream with speed factor (0.5 + (fSwitch2 −
			// 0.5) × 9) × 2: 0.5 gives 1 and 1 gives 10.
			labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9;
			labObj.labRongQi.speedXiShuQD *= 2;
			labObj.labRongQi.DealLouDouShuChu(labObj, 0.06f, 1);
		}
		
		// An empty vessel closes the valve and resets the desktop slider (only while this object
		// is the last selected) and the VR slider.
		if (labObj.labRongQi.liquidV <= 0) {
			labObj.fSwitch2 = 0;
			if (Lab3D.lastSelectedGmeObjName == labObj.name) {
				GameObject sliderGO = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(32910));
				if (sliderGO != null) {
					sliderGO.GetComponentInChildren<Slider>().value = 0;
				}
			}
			if (gmeSlider_VR.activeSelf) {
				gmeSlider_VR.GetComponentInChildren<Slider>().value = 0;
			}
		}
		
		// Mass is rebuilt each frame from a 0.1 base plus contents mass × 0.001 minus buoyancy.
		// Linked objects' masses are added, except objects on the named layer while the mouse
		// state is 1.
		labObj.mass = 0.1f;
		labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
		foreach (Lab3D.LinkedBy tempLinkedBy in labObj.linkedBys) {
			LabObject tempLinkedByLabObject = Lab3D.FindLabObjectByGuid(tempLinkedBy.linkByGuid);
			if (Lab3D.mouseState == 1 && tempLinkedByLabObject.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))) {
				continue;
			}
			labObj.mass += tempLinkedByLabObject.mass;
		}
		
		gmeInnerMeshGuan.SetActive(false);
		// The inner tube shows in the liquid's colour only while not pouring, with the valve above
		// 0.3 and more than 0.001 liquid.
		if (!labObj.labRongQi.isQingDao && labObj.fSwitch2 > 0.3f && labObj.labRongQi.liquidV > 0.001f) {
			gmeInnerMeshGuan.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
			gmeInnerMeshGuan.SetActive(true);
		}
		
		// While the object is on the named layer and the mouse state is 1, gravity is off and
		// velocity is zeroed. Otherwise the saved gravity and kinematic flags are restored and
		// only vertical velocity is kept.
		if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) {
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}
		
		if (Lab3D.isAlwaysShowShadow) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))) {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else {
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		
		// Link points are refreshed, links applied and the object moved to its link, then position
		// and velocity limits are fixed. The link points are refreshed again so they match the
		// corrected transform.
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.UpdateLinkTos(labObj);
		UpdateTransFormForLink();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
	}
	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkByPropertys () {
	}

	//======================================================================================
	//函数功能:	更新某物体与被某物体的关联情况
	//
	//函数参数: 	none
	//
	//返 回 值: 	none
	//=======================================================================================	
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateLinkToPropertys () {
		// Both link entries follow linkToCenter's world position, so this must run after any move
		// of the object.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
	}
	
	//======================================================================================
	//函数功能:	更新某物体与被某物体的关联情况
	//
	//函数参数: 	none
	//
	//返 回 值: 	none
	//=======================================================================================		
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public void UpdateTransFormForLink () {
		// Skipped while the object is on the named layer with the mouse state at 1.
		if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1) {
			return;
		}
		foreach (Lab3D.LinkedTo tempLinkedTo in labObj.linkedTos) {
			if (tempLinkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
				// For other link types the object is placed at the link position plus its relative
				// offset, minus linkToCenter's local position. Each entry overwrites the position,
				// so the last such entry wins.
				labObj.gmeObj.transform.position = tempLinkedTo.linkByProperty.position + tempLinkedTo.relativePosition - linkToCenter.transform.localPosition;
				continue;
			}
			// For the matching link type only z is copied from the linked object, and only when
			// the object is on the named layer or has exactly one link.
			if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1) {
				continue;
			}
			GameObject linkToGameObj = Lab3D.FindLabObjectByGuid(tempLinkedTo.guid).gmeObj;
			labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkToGameObj.transform.position.z);
		}
	}
		
}
