/*
 * A Unity component that turns its object into a chemistry container registered with Lab3D. Awake
 * names the object and finds its child meshes and particle systems. It then builds a LabObjectChem
 * with movement limits, link points and a menu, and adds it to Lab3D.labObjs. Start fills the
 * container's profile tables, stops every particle system, restores the captured transform and
 * runs one Update pass. Each frame Update redraws the contents, runs DealQingDao and DealYiChu,
 * rebuilds the mass, switches the rigidbody between frozen and physics states, and syncs link
 * positions around Lab3D's link resolution and clamping. LateUpdate then corrects where the
 * particle systems sit.
 */
using UnityEngine;

public class _BiaoMianMin_S : MonoBehaviour
{
	/// <summary>
	/// UpdateLinkByPropertys copies this object's world position into the first link-by property on
	/// every call, with no null check, so it has to be assigned before Start runs.
	/// </summary>
	public GameObject gmeLinkByCenter;

	/// <summary>
	/// Set to 1 in Awake and multiplied into every profile length in Start and into the menu
	/// position, so changing it scales all of those tables together.
	/// </summary>
	private float initMeshScale;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten slots, filled in Awake by looking up the name prefix with the suffix 0 to 9.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	/// <summary>
	/// Stopped in Start, then handed to DrawZhengQi on each Update in which the container is not
	/// flagged isMiFeng.
	/// </summary>
	public ParticleSystem psParticleSteam;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	private string mlType;

	/// <summary>
	/// Inset applied to the desk bounds in X and Z only. With desktopMin.x = 0 and desktopMax.x =
	/// 1, the allowed X range becomes 0.05 to 0.95.
	/// </summary>
	private float halfR;

	private void Awake()
	{
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Steam_Steam_B_Mesh_fenmo");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Steam_Steam");
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Steam_Spilth");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Steam_Corrosion");
		base.gameObject.name = "BiaoMianMin_" + Lab3D.ObjNameNO++;
		initMeshScale = 1f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Liquid_Mesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Gas_Mesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Solid_Mesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Solid_Mesh_fenmo");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ChemLab_Solid_Mesh_keli" + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		labObj.showName = "Label" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		// Back-reference so the chemistry container can reach its owning lab object.
		labObj.chemContainer.labObj = labObj;
		labObj.prefabName = "BoLiBiaoMianMin";
		labObj.type = "def";
		halfR = 0.05f;
		// These captured initial values are what Start writes back onto the transform.
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		// Snapshot of the rigidbody flags. Update restores useGravity and isKinematic from these
		// fields whenever the object leaves its frozen state.
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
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
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Position is clamped to the desk box shrunk by halfR in X and Z. Y uses the desk bounds
		// unchanged.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 2;
		labObj.limitVZType = 1;
		// The velocity limits allow falling at up to 10 in Y and give zero as the maximum in every
		// axis.
		labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
		labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
		// The only link-by property added, so it sits at index 0, which is the one
		// UpdateLinkByPropertys moves. It accepts up to 10 links within ±0.04 in X and Z and ±0.03
		// in Y of its position.
		Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkNameSW = "Box";
		linkByProperty.maxLinkCount = 10;
		linkByProperty.linkType = "def";
		linkByProperty.rangeMin.x = -0.04f;
		linkByProperty.rangeMax.x = 0.04f;
		linkByProperty.rangeMin.y = -0.03f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.04f;
		linkByProperty.rangeMax.z = 0.04f;
		labObj.linkByPropertys.Add(linkByProperty);
		// UpdateLinkToPropertys resets the position of each of the seven link-to properties below
		// to the object's world position every frame. Their Y offsets differ per link type, for
		// example 0.002, -0.0018, -0.004 and -0.006.
		Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
		linkToProperty.linkType = "changfangti";
		linkToProperty.linkNameSW = "def";
		linkToProperty.position = new Vector3(0f, 0f, 0f);
		linkToProperty.xRevType = 1;
		linkToProperty.rangeMin.x = 0f;
		linkToProperty.yRevType = 1;
		linkToProperty.rangeMin.y = 0f;
		linkToProperty.zRevType = 1;
		linkToProperty.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty);
		Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
		linkToProperty2.linkType = "neibuhuansuan";
		linkToProperty2.linkNameSW = "def";
		linkToProperty2.position = new Vector3(0f, 0f, 0f);
		linkToProperty2.yRevType = 1;
		linkToProperty2.ryRevType = 1;
		linkToProperty2.rangeMin.y = 0.002f;
		labObj.linkToPropertys.Add(linkToProperty2);
		Lab3D.LinkToProperty linkToProperty3 = new Lab3D.LinkToProperty();
		linkToProperty3.linkType = "hexingzhuang";
		linkToProperty3.linkNameSW = "def";
		linkToProperty3.position = new Vector3(0f, 0f, 0f);
		linkToProperty3.yRevType = 1;
		linkToProperty3.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty3);
		Lab3D.LinkToProperty linkToProperty4 = new Lab3D.LinkToProperty();
		linkToProperty4.linkType = "dibu";
		linkToProperty4.linkNameSW = "def";
		linkToProperty4.position = new Vector3(0f, 0f, 0f);
		linkToProperty4.xRevType = 1;
		linkToProperty4.rangeMin.x = 0f;
		linkToProperty4.yRevType = 1;
		linkToProperty4.rangeMin.y = -0.0018f;
		linkToProperty4.zRevType = 1;
		linkToProperty4.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty4);
		Lab3D.LinkToProperty linkToProperty5 = new Lab3D.LinkToProperty();
		linkToProperty5.linkType = "ruang";
		linkToProperty5.linkNameSW = "def";
		linkToProperty5.position = new Vector3(0f, 0f, 0f);
		linkToProperty5.xRevType = 1;
		linkToProperty5.rangeMin.x = 0f;
		linkToProperty5.yRevType = 1;
		linkToProperty5.rangeMin.y = -0.004f;
		linkToProperty5.zRevType = 1;
		linkToProperty5.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty5);
		Lab3D.LinkToProperty linkToProperty6 = new Lab3D.LinkToProperty();
		linkToProperty6.linkType = "qingdao";
		linkToProperty6.linkNameSW = "qingdao_ruang";
		linkToProperty6.position = new Vector3(0f, 0f, 0f);
		linkToProperty6.xRevType = 1;
		linkToProperty6.rangeMin.x = 0f;
		linkToProperty6.yRevType = 1;
		linkToProperty6.rangeMin.y = -0.006f;
		linkToProperty6.zRevType = 1;
		linkToProperty6.rangeMin.z = 0f;
		labObj.linkToPropertys.Add(linkToProperty6);
		Lab3D.LinkToProperty linkToProperty7 = new Lab3D.LinkToProperty();
		linkToProperty7.linkType = "biaomian";
		linkToProperty7.linkNameSW = "def";
		linkToProperty7.position = new Vector3(0f, 0f, 0f);
		linkToProperty7.yRevType = 1;
		linkToProperty7.rangeMin.y = 0f;
		labObj.linkToPropertys.Add(linkToProperty7);
		Lab3D.AddTCBoxA(labObj, "def");
		// iCount has to match the length of both arrays, which is seven here. Each entry pairs a
		// label with a state value.
		labObj.isMenuEnable = true;
		labObj.labMenu = new LabMenu();
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
		labObj.labMenu.iCount = 7;
		labObj.labMenu.strMenu = new string[7];
		labObj.labMenu.iMenuState = new int[7];
		labObj.labMenu.strMenu[0] = "取水";
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = "加一滴水";
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = "删除";
		labObj.labMenu.iMenuState[2] = 2;
		labObj.labMenu.strMenu[3] = "参数设置...";
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = "复制";
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = "电源相关";
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = "小实验";
		labObj.labMenu.iMenuState[6] = 2;
		labObj.settingDialogName = "BiaoMianMin_SettingDialog";
		// Registration is what lets Lab3D.FindLabObjectByGuid and the link code find this object.
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		psParticleSteam.Stop();
		labObj.labRongQi.HRCount = 18;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0.00105f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.00544f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.00116f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.01339f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.001215f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.015f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.001311f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.016779f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.00149f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.01896f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.001676f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.020961f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.002035f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.024363f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.002296f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.026572f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.002604f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.029035f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.00333f * initMeshScale;
		labObj.labRongQi.HRStep[9, 1] = 0.03408f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.00387f * initMeshScale;
		labObj.labRongQi.HRStep[10, 1] = 0.03713f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.004398f * initMeshScale;
		labObj.labRongQi.HRStep[11, 1] = 0.03972f * initMeshScale;
		labObj.labRongQi.HRStep[12, 0] = 0.004951f * initMeshScale;
		labObj.labRongQi.HRStep[12, 1] = 0.042279f * initMeshScale;
		labObj.labRongQi.HRStep[13, 0] = 0.005541f * initMeshScale;
		labObj.labRongQi.HRStep[13, 1] = 0.044853f * initMeshScale;
		labObj.labRongQi.HRStep[14, 0] = 0.005912f * initMeshScale;
		labObj.labRongQi.HRStep[14, 1] = 0.046351f * initMeshScale;
		labObj.labRongQi.HRStep[15, 0] = 0.006197f * initMeshScale;
		labObj.labRongQi.HRStep[15, 1] = 0.047481f * initMeshScale;
		labObj.labRongQi.HRStep[16, 0] = 0.006656f * initMeshScale;
		labObj.labRongQi.HRStep[16, 1] = 0.049048f * initMeshScale;
		labObj.labRongQi.HRStep[17, 0] = 0.007185f * initMeshScale;
		labObj.labRongQi.HRStep[17, 1] = 0.050341f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// Taken from the last HRStep row: x is column 1 negated (-0.050341) and y is column 0
		// (0.007185).
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.050341f * initMeshScale, 0.007185f * initMeshScale, 0f);
		// Three rows that are symmetric around zero: (-90, 0.04), (0, 0) and (90, -0.04).
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;
		// yBottomQD equals the first HRStep height, 0.00105. maxHeightQD adds 0.05 to it, giving
		// 0.05105 at scale 1.
		labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;
		// The axis runs from y 0.002 up to 0.007185, the top height in HRStep, with radius 0.04.
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.007185f * initMeshScale, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;
		// Height-to-value pairs, with both columns ascending. Row 6, at the top profile height
		// 0.007185, holds 15.05. That matches QDStep[4,1] and fMaxV, since 15.05 × 1e-6 =
		// 1.505E-05. Row 7 extends the table to height 0.05 with value 200.
		labObj.labRongQi.HVCount = 8;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.00105f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.002f * initMeshScale;
		labObj.labRongQi.HVStep[1, 1] = 1f;
		labObj.labRongQi.HVStep[2, 0] = 0.003f * initMeshScale;
		labObj.labRongQi.HVStep[2, 1] = 2f;
		labObj.labRongQi.HVStep[3, 0] = 0.004f * initMeshScale;
		labObj.labRongQi.HVStep[3, 1] = 5f;
		labObj.labRongQi.HVStep[4, 0] = 0.005f * initMeshScale;
		labObj.labRongQi.HVStep[4, 1] = 8f;
		labObj.labRongQi.HVStep[5, 0] = 0.006f * initMeshScale;
		labObj.labRongQi.HVStep[5, 1] = 10f;
		labObj.labRongQi.HVStep[6, 0] = 0.007185f * initMeshScale;
		labObj.labRongQi.HVStep[6, 1] = 15.05f;
		labObj.labRongQi.HVStep[7, 0] = 0.05f * initMeshScale;
		labObj.labRongQi.HVStep[7, 1] = 200f;
		// Five rows in which column 0 falls from 12 to 3 as column 1 rises from 0 to 15.05. Column
		// 2 is zero in every row.
		labObj.labRongQi.QDCount = 5;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 12f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 9f;
		labObj.labRongQi.QDStep[1, 1] = 3f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 6f;
		labObj.labRongQi.QDStep[2, 1] = 6f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 4.5f;
		labObj.labRongQi.QDStep[3, 1] = 10f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 3f;
		labObj.labRongQi.QDStep[4, 1] = 15.05f;
		labObj.labRongQi.QDStep[4, 2] = 0f;
		labObj.chemContainer.fMaxV = 1.505E-05f;
		labObj.chemContainer.fMaxSolidV = 0.0001f;
		// Called only after fMaxV and fMaxSolidV have been set on the container.
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.004f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.005f, 0f);
		// Each of the four systems below follows the same pattern: cache its emission and shape
		// modules, then stop it. The GetComponent results are used without checks, so each child
		// found in Awake has to carry a ParticleSystem.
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
		labObj.gmeObj.transform.position = labObj.position0;
		// Resetting to identity before Rotate makes the result equal eulerAngles0 instead of
		// adding to whatever rotation the object already had.
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Clamp, sync the link data, then run the per-frame logic once at once. Unity's own first
		// Update in this frame is therefore a second pass.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	/// <summary>
	/// Runs after every Update, once the meshes have moved. The last argument is 0 for both of the
	/// first two systems, 1 for the third and 2 for the fourth.
	/// </summary>
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	private void Update()
	{
		// Cleared before the draw calls each frame, so steam is suppressed only if the flag is set
		// again during this frame.
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
		if (!labObj.chemContainer.isMiFeng)
		{
			labObj.labRongQi.DrawZhengQi(psParticleSteam);
		}
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// Mass is rebuilt from scratch each frame: rigidbody mass (0 without one) plus
		// all_zhi_liang × 0.001 minus all_fuli. Example: 0.2 + 50 × 0.001 - 0.01 = 0.24. Linked
		// objects are added after that.
		labObj.mass = 0f;
		Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rigidbody != null)
		{
			labObj.mass = rigidbody.mass;
		}
		labObj.mass += (labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli);
		// A linked object's mass is added unless mouseState is 1 and that object is on the FixOn
		// layer.
		foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
		{
			LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
			if ((Lab3D.mouseState != 1) || (labObject.gmeObj.layer != LayerMask.NameToLayer("FixOn")))
			{
				labObj.mass += labObject.mass;
			}
		}
		// The object is frozen while it is on FixOn with mouseState 1, or while isQingDao is set:
		// gravity off, non-kinematic, asleep, zero velocity.
		if (((base.gameObject.layer == LayerMask.NameToLayer("FixOn")) && (Lab3D.mouseState == 1)) || labObj.labRongQi.isQingDao)
		{
			if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
		}
		// Link positions are refreshed before Lab3D.UpdateLinkTos reads them. After the snap and
		// clamp they are refreshed again, so the stored positions match the final transform for
		// this frame.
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
	/// Only index 0 is moved, which is the single link-by property added in Awake.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
	}

	/// <summary>
	/// All link-to properties share the object's world position. Each one differs only in the
	/// offsets and types set in Awake.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	/// <summary>
	/// Skipped entirely while the object is on FixOn with mouseState 1, so it can move freely in
	/// that state.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if ((base.gameObject.layer == LayerMask.NameToLayer("FixOn")) && (Lab3D.mouseState == 1))
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			// For any link type other than "waizhu", the object turns kinematic and snaps to the
			// host link's position plus the stored offset. If there are several such links, the
			// last one in the loop decides the position.
			if (linkedTo.linkType != "waizhu")
			{
				if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
					labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("FixOn")) || (labObj.linkedTos.Count == 1))
			{
				GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
			}
		}
	}
}
