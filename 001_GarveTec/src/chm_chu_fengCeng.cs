/*
 * Sets up a lab container as a LabObjectChem, keeps it attached to a companion object, and drives
 * its per-frame simulation and drawing. Awake picks the volume variant from the GameObject name,
 * renames the object, sets the movement limits and menu, and registers it in Lab3D.labObjs. Start
 * builds the labRongQi height, volume and pour tables and caches the particle systems. It also
 * finds the companion LabObjectChem from gmeshiguan, so that field must point at a registered
 * object before Start runs. Each Update follows the companion's liquid level and links, updates
 * the seal flag, menu states, forced tilt and shaking, then draws everything through labRongQi.
 * LateUpdate then adjusts the four particle systems.
 */
using static Lab3D;
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_chu_fengCeng : MonoBehaviour
{
	/// <summary>
	/// Pose saved when a shake starts and written back when it ends.
	/// </summary>
	Vector3 backupPosition, backupeulerAngles;
	private GameObject gmeBody;

	private GameObject linkToCenter;

	private GameObject linkByCenterShiGuanKou;

	private GameObject gmeShake;

	/// <summary>
	/// Companion object this container sits on or follows; Start resolves its LabObjectChem into
	/// labotherShiGuan.
	/// </summary>
	public GameObject gmeshiguan;

	private LabObjectChem labotherShiGuan;

	private GameObject gmeLiquidMesh;

	/// <summary>
	/// Ratio of the body's local X scale to 0.024; it multiplies every radial size in the labRongQi
	/// tables.
	/// </summary>
	private float initMeshScaleX;

	/// <summary>
	/// Ratio of the body's local Y scale to 0.02146; it multiplies every height in the labRongQi
	/// tables.
	/// </summary>
	private float initMeshScaleY;

	/// <summary>
	/// fml divided by 98.125, so the largest variant has 1 and the 6.28 variant has about 0.064.
	/// </summary>
	private float initmlScale;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten child objects, filled in Awake by appending the digits 0 to 9 to one name prefix.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	public ParticleSystem psParticleSteam;

	private GameObject gmePSFennerelDianTypeA;

	private GameObject gmePSFennerelDianTypeB;

	private LabObjectChem labObj;

	private string mlType;

	/// <summary>
	/// Capacity figure of the chosen variant; it stays 0 if no name prefix matched in Awake.
	/// </summary>
	private float fml;

	/// <summary>
	/// Margin taken off the desktop bounds on X and Z.
	/// </summary>
	private float halfR;

	/// <summary>
	/// Time.time when the current shake began, compared with lifeTimeZD.
	/// </summary>
	private float startTimeZD;

	/// <summary>
	/// True from the frame a shake starts until lifeTimeZD has passed; it blocks a second shake
	/// from starting.
	/// </summary>
	private bool isShaking;

	private GameObject gmeRongQi;

	/// <summary>
	/// Companion liquid height seen in the previous frame, used to detect a change; 0 means no
	/// earlier reading.
	/// </summary>
	private float oldotherLiquid;

	private bool _Pos;

	private void Awake()
	{
		// Each lookup takes the first child whose name starts with the given prefix.
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
		linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));
		gmeRongQi = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92170));
		// The name prefix picks the variant. Each branch sets mlType and fml and renames the
		// object with a new number from the shared Lab3D.ObjNameNO counter. If no prefix matches,
		// the name stays the same and mlType stays null.
		if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
			fml = 6.28f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47296) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47326)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356);
			fml = 10.85f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47370) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47400)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432);
			fml = 21.2f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47448) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47480)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
			fml = 36.6f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47528) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47560)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592);
			fml = 50.24f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47608) + Lab3D.ObjNameNO++;
		}
		else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47640)))
		{
			mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672);
			fml = 98.125f;
			base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47688) + Lab3D.ObjNameNO++;
		}
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
		// Example: a body X scale of 0.024 gives initMeshScaleX 1, and 0.048 gives 2.
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		initmlScale = fml / 98.125f;
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = base.gameObject.name;
		// ObjNameNO was post-incremented in the rename, so subtracting 1 gives the number just
		// used.
		labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;
		// Compares with the same strings assigned to mlType above, so each name variant gets its
		// own prefab and type. An unmatched name falls through to the error log and leaves halfR
		// at 0.
		if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
			halfR = 0.03f;
		}
		else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
			halfR = 0.03f;
		}
		else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
			halfR = 0.03f;
		}
		else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
			halfR = 0.03f;
		}
		else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
			halfR = 0.03f;
		}
		else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
		{
			labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
			labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
			halfR = 0.03f;
		}
		else
		{
			Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
		}
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		// Without a Rigidbody the mass defaults to 1.
		Rigidbody component = labObj.gmeObj.GetComponent<Rigidbody>();
		if (component != null)
		{
			labObj.mass = component.mass;
		}
		else
		{
			labObj.mass = 1f;
		}
		labObj.limitPXType = 2;
		labObj.limitPYType = 2;
		labObj.limitPZType = 2;
		// Shrinks the desktop box by halfR on X and Z only. Example: a desktop X range of -0.5 to
		// 0.5 becomes -0.47 to 0.47 with halfR 0.03.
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
		LinkByProperty linkByProperty = new LinkByProperty();
		labObj.linkByPropertys.Add(linkByProperty);
		// Adds a trigger box keyed by the same prefix that found linkToCenter.
		Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
		// intDates[0] starts at 0; Update reads it as the requested tilt angle.
		labObj.intDates.Add(0);
		labObj.isMenuEnable = false;
		labObj.labMenu = new LabMenu();
		// Scales the menu offset with the body. A scale of 1 gives (30, 30, 0).
		labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
		labObj.labMenu.iCount = 10;
		labObj.labMenu.strMenu = new string[10];
		labObj.labMenu.iMenuState = new int[10];
		labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
		labObj.labMenu.iMenuState[0] = 1;
		labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
		labObj.labMenu.iMenuState[1] = 1;
		labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
		labObj.labMenu.iMenuState[2] = 1;
		labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
		labObj.labMenu.iMenuState[3] = 2;
		labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
		labObj.labMenu.iMenuState[4] = 2;
		labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
		labObj.labMenu.iMenuState[5] = 2;
		labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
		labObj.labMenu.iMenuState[6] = 2;
		labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
		labObj.labMenu.iMenuState[7] = 2;
		labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
		labObj.labMenu.iMenuState[8] = 2;
		labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// The steam stays stopped until Update calls DrawZhengQi.
		psParticleSteam.Stop();
		// Update reads labotherShiGuan every frame without a null check, so this lookup has to
		// succeed.
		labotherShiGuan = Lab3D.FindLabObjectByGameObject(gmeshiguan) as LabObjectChem;
		labObj.labRongQi.HRCount = 10;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		// The ten row heights rise from 0.002 to 0.1991 and are scaled by initMeshScaleY. The
		// second column is 0.0113 scaled by initMeshScaleX in every row. CreatInitMesh is called
		// once all ten rows are in place.
		float[] stepHeights = new float[10] { 0.002f, 0.003f, 0.004f, 0.005f, 0.006f, 0.007f, 0.008f, 0.009f, 0.01f, 0.1991f };
		for (int i = 0; i < stepHeights.Length; i++)
		{
			labObj.labRongQi.HRStep[i, 0] = stepHeights[i] * initMeshScaleY;
			labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
		}
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// Two points map height to volume: 0.001 gives 0, and 0.198 gives 98 times initmlScale.
		// For the 6.28 variant that top value is about 6.27.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;
		labObj.labRongQi.QDCount = 6;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		// Pairs each angle with a volume scaled by initmlScale. Row 0 is always volume 0, and the
		// third column is 0 in every row.
		float[] qdDegrees = new float[6] { 90f, 85f, 80f, 75f, 70f, 30f };
		float[] qdVolumes = new float[6] { 0f, 30f, 60f, 80f, 90f, 98f };
		for (int j = 0; j < qdDegrees.Length; j++)
		{
			labObj.labRongQi.QDStep[j, 0] = qdDegrees[j];
			labObj.labRongQi.QDStep[j, 1] = (j == 0) ? 0f : qdVolumes[j] * initmlScale;
			labObj.labRongQi.QDStep[j, 2] = 0f;
		}
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		// Symmetric rows: ±95.1 degrees map to ∓0.0115 times initMeshScaleX, and 0 degrees maps to
		// 0.
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
		// Converts the top HVStep value to the container's fMaxV by multiplying by 1e-6. Example:
		// 98 × 1 gives 9.8e-5. LabRongQi.initGasDX runs after this.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
		// For each of the four particle systems, caches its emission and shape modules in
		// labRongQi and stops it.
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
		// Re-applies the pose recorded in Awake: position, identity rotation turned by
		// eulerAngles0, then scale.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Only colliders on the named layer are recorded. Entering twice adds the object twice.
		if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
		{
			labObj.gmeLinkByColliders.Add(other.gameObject);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
		{
			return;
		}
		// Removes only the first matching entry, so a duplicate added twice needs two exits to
		// clear.
		for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
		{
			if ((Object)labObj.gmeLinkByColliders[i] == (Object)other.gameObject)
			{
				labObj.gmeLinkByColliders.RemoveAt(i);
				break;
			}
		}
	}

	private void LateUpdate()
	{
		// The last argument is 0 for both bubble systems and 1 or 2 for the other two.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
	}

	private void Update()
	{
		// The tilt limit is the companion's limit minus this object's world height.
		labObj.labRongQi.maxHeightQD = labotherShiGuan.labRongQi.maxHeightQD - base.gameObject.transform.position.y;
		// While the companion reports no liquid, this object is placed according to the
		// companion's links. A link whose name matches the prefix sets fMaxV to 1.5e-5, puts this
		// object 0.00349 above the linked object at gmeshiguan's X and Z, and hides the
		// companion's GmeQingDaoBottom. Otherwise, if the companion has exactly one link, this
		// object snaps to gmeshiguan.
		if (labotherShiGuan.labRongQi.liquidHeight <= 0f)
		{
			foreach (LinkedBy linkedBy in labotherShiGuan.linkedBys)
			{
				if (linkedBy.linkByNameSW.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85280)))
				{
					labObj.chemContainer.fMaxV = 1.5E-05f;
					LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
					if (labObject != null)
					{
						base.gameObject.transform.position = new Vector3(gmeshiguan.transform.position.x, labObject.gmeObj.transform.position.y + 0.00349f, gmeshiguan.transform.position.z);
						if ((Object)gmeshiguan.GetComponent<chm_chu_051_ShiGuan>().GmeQingDaoBottom != (Object)null)
						{
							gmeshiguan.GetComponent<chm_chu_051_ShiGuan>().GmeQingDaoBottom.SetActive(false);
						}
					}
				}
				else if (labotherShiGuan.linkedBys.Count == 1)
				{
					base.gameObject.transform.position = gmeshiguan.transform.position;
				}
			}
			// Unity's Vector3 == allows tiny differences. When this object sits on gmeshiguan,
			// each substance whose wutai matches either looked-up value is moved into the
			// companion's container with SendYPBySymbol.
			if (base.gameObject.transform.position == gmeshiguan.transform.position)
			{
				for (int k = 0; k < labObj.chemContainer.yp.Count; k++)
				{
					if (labObj.chemContainer.yp[k].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120) || labObj.chemContainer.yp[k].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24100))
					{
						LabRongQi.SendYPBySymbol(labObj.chemContainer.yp[k].symbol, labObj.chemContainer, labotherShiGuan.chemContainer, labObj.chemContainer.yp_mol[k], true);
					}
				}
			}
		}
		// With no links on the companion, this object copies gmeshiguan's position and local
		// rotation every frame.
		if (labotherShiGuan.linkedBys.Count == 0)
		{
			base.gameObject.transform.position = gmeshiguan.transform.position;
			base.gameObject.transform.localEulerAngles = gmeshiguan.transform.localEulerAngles;
		}
		if (labotherShiGuan.labRongQi.liquidHeight > 0.01f)
		{
			float liquidHeight = labotherShiGuan.labRongQi.liquidHeight;
			float liquidChange = 0f;
			// The first reading above 0.01 gives a change of 0, because oldotherLiquid is still 0.
			if (oldotherLiquid != 0f)
			{
				liquidChange = liquidHeight - oldotherLiquid;
			}
			oldotherLiquid = liquidHeight;
			if (Mathf.Abs(liquidChange) > 0f)
			{
				// Free volume is the companion's fMaxV minus its liquid and solid volumes divided
				// by 1e6. It is recomputed only on frames where the companion's height changed.
				labObj.chemContainer.fMaxV = labotherShiGuan.chemContainer.fMaxV - (labotherShiGuan.chemContainer.all_yeti_tiji / 1000000f + labotherShiGuan.chemContainer.all_guti_tiji / 1000000f);
			}
			// Keeps the combined height at or below 0.1991. Example: with the companion at 0.15
			// and this container at 0.07, 0.15 + 0.06 = 0.21 exceeds the limit. This container is
			// then set to 0.1991 − 0.15 + 0.01 = 0.0591.
			if (labotherShiGuan.labRongQi.liquidHeight + (labObj.labRongQi.liquidHeight - 0.01f) > 0.1991f)
			{
				labObj.labRongQi.liquidHeight = 0.1991f - labotherShiGuan.labRongQi.liquidHeight + 0.01f;
			}
			// Rides on the companion's liquid surface, 0.00197 below oldotherLiquid plus
			// gmeshiguan's height. X and Z come from gmeRongQi.
			base.gameObject.transform.position = new Vector3(gmeRongQi.transform.position.x, oldotherLiquid + gmeshiguan.transform.position.y - 0.00197f, gmeRongQi.transform.position.z);
			base.gameObject.transform.localEulerAngles = gmeshiguan.transform.localEulerAngles;
		}
		// isMiFeng is cleared each frame and set again only when a matching linked object is
		// within 1 mm of linkByCenterShiGuanKou. The loop stops at the first object that matches
		// the prefix and has its own links, whether or not it is close enough.
		labObj.chemContainer.isMiFeng = false;
		for (int s = 0; s < labObj.linkedBys.Count; s++)
		{
			LabObject linkedObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[s].linkByGuid);
			if (linkedObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && linkedObject.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedObject.gmeObj.transform.position) < 0.001f)
				{
					labObj.chemContainer.isMiFeng = true;
				}
				break;
			}
		}
		// Any requested angle other than 0 or 180 disables the first link-to property for this
		// frame.
		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
		{
			labObj.linkToPropertys[0].isEnable = false;
		}
		// Menu states with value -1 are left alone. Item 0 starts at 1 and drops to 0 if any one
		// blocking condition holds: sealed, pouring, inverted, linked-by, or any link-to other
		// than the single allowed type.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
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
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					labObj.labMenu.iMenuState[0] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				// Item 1 stays at 1 only while isDaoZhi or isQingDao is set.
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;
				if (labObj.linkedTos.Count > 1)
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
				if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					labObj.labMenu.iMenuState[2] = 0;
				}
			}
		}
		// Pouring overrides any requested angle by fixing forceDeg at 180 with forcing off.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180f;
		}
		else
		{
			if (!labObj.labRongQi.isZhenDang)
			{
				// Only 0, -45 and -95 are accepted, and only when forceDeg differs by more than 1
				// degree. The object is first turned back by its current Z angle about a point
				// halfway up qingDaoPoint.y. The rotation is then reset, and the object is turned
				// by the target about the same point.
				int targetDeg = labObj.intDates[0];
				if ((targetDeg == 0 || targetDeg == -45 || targetDeg == -95) && Mathf.Abs(labObj.labRongQi.forceDeg - targetDeg) > 1f)
				{
					labObj.labRongQi.isForceDeg = true;
					labObj.labRongQi.forceDeg = labObj.intDates[0];
					Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
					Vector3 rotateCenter = base.gameObject.transform.TransformPoint(localCenter);
					labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, 0f - labObj.gmeObj.transform.eulerAngles.z);
					labObj.gmeObj.transform.rotation = Quaternion.identity;
					labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
				}
			}
			// At -95 degrees with nothing linked by, the container's liquid is cleared every
			// frame.
			if (labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
			{
				labObj.chemContainer.ClearLiquid();
			}
		}
		// Drawing runs after the level, seal and angle updates above, so the meshes and particles
		// reflect this frame's state. Steam is drawn only when the container is not sealed.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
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
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// While on the named layer with mouseState 1, the body sleeps with zero velocity and
		// gravity off. Otherwise the Awake flags are restored, the body is woken and only its
		// vertical velocity is kept.
		if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
		{
			if ((Object)labObj.gmeObj.GetComponent<Rigidbody>() != (Object)null)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
				labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
				labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
			}
		}
		else if ((Object)labObj.gmeObj.GetComponent<Rigidbody>() != (Object)null)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
			labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
			Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
			rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
		}
		// Shadows are on while on the named layer or when Lab3D.isAlwaysShowShadow is set.
		if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			// A shake may start only with no linked-by objects and either no link-to or a single
			// link of the allowed type. If that fails, the request is cancelled by clearing
			// isZhenDang.
			bool canShake = labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)));
			if (canShake)
			{
				backupPosition = base.gameObject.transform.position;
				backupeulerAngles = base.gameObject.transform.eulerAngles;
				// The parent object is spawned above the container by the number in mlType's first
				// two characters times 0.0075.
				Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
				gmeShake = Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), shakePosition, Quaternion.identity) as GameObject;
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
			// When lifeTimeZD has passed, the saved pose is restored, the shake parent is
			// destroyed and isZhenDang is cleared.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				base.gameObject.transform.position = backupPosition;
				base.gameObject.transform.eulerAngles = backupeulerAngles;
				Object.Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// Each frame the object is parented, the parent is turned to currentRadZD, the
				// local rotation is zeroed and the object is unparented. This leaves its world
				// pose turned about the parent's pivot.
				base.gameObject.transform.parent = gmeShake.transform;
				if (labObj.labRongQi.boolZD)
				{
					// currentRadZD swings between minRadZD and maxRadZD by speedZD × deltaTime per
					// frame. boolZD flips when a bound is reached. Values above 180 are negated
					// first.
					if (labObj.labRongQi.currentRadZD > 180f)
					{
						labObj.labRongQi.currentRadZD = 0f - labObj.labRongQi.currentRadZD;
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
				else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
				{
					labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
				}
				else
				{
					labObj.labRongQi.boolZD = true;
					labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
				}
				gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
				base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
				base.gameObject.transform.parent = null;
			}
		}
		// While pouring or shaking, every link-by and every link-to not of the allowed type is
		// disabled. Otherwise all of them are enabled, including link-to index 0 disabled earlier
		// in this Update.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (LinkByProperty linkByProperty in labObj.linkByPropertys)
			{
				linkByProperty.isEnable = false;
			}
			foreach (LinkToProperty linkToProperty in labObj.linkToPropertys)
			{
				if (linkToProperty.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
				{
					linkToProperty.isEnable = false;
				}
			}
		}
		else
		{
			foreach (LinkByProperty linkByProperty2 in labObj.linkByPropertys)
			{
				linkByProperty2.isEnable = true;
			}
			foreach (LinkToProperty linkToProperty2 in labObj.linkToPropertys)
			{
				linkToProperty2.isEnable = true;
			}
		}
	}

	public void UpdateLinkByPropertys()
	{
		// Moves link-by point 0, the only one Awake adds, to linkByCenterShiGuanKou when that
		// child exists.
		if ((Object)linkByCenterShiGuanKou != (Object)null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
		}
	}

	public void UpdateLinkToPropertys()
	{
		// Needs at least four link-to properties. Indices 0, 1 and 3 follow linkToCenter, and
		// index 2 follows this object's own position.
		labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		labObj.linkToPropertys[2].position = base.gameObject.transform.position;
		labObj.linkToPropertys[3].position = linkToCenter.transform.position;
	}

	public void UpdateTransFormForLink()
	{
	}
}
