/*
 * A Unity component that builds one lab container object, registers it with Lab3D, and keeps its
 * contents, bubbles, menu states, shadows and links up to date each frame. Awake finds the child
 * objects and fills a LabObjectChem record, which is also added to Lab3D.labObjs. Start fills the
 * labRongQi shape and volume tables, creates the mesh, wires up two particle systems and restores
 * the saved transform. Update and LateUpdate then work on that shared labObj every frame, and
 * Start calls Update once directly.
 */
using UnityEngine;
using UnityEngine.Rendering;

public class _ShuiDianJieFanYingGuan_S : MonoBehaviour
{
	private GameObject gmeObjMain;

	private GameObject gmeBody;

	private GameObject gmePointText;

	/// <summary>
	/// Every geometry value in Start is multiplied by this factor. It is set to 1 in Awake, so
	/// those tables are used exactly as written.
	/// </summary>
	private float initMeshScale;

	private GameObject gmeQingDaoPoint;

	private GameObject gmeLiquidMesh;

	private GameObject gmeGasMesh;

	private GameObject gmeSolidMesh;

	private GameObject gmeSolidMeshFenMo;

	/// <summary>
	/// Ten slots, filled in Awake from children whose names start with "S-SolidKeLi0" through
	/// "S-SolidKeLi9", and passed by ref to DrawAll.
	/// </summary>
	private GameObject[] gmeSolidMeshKeLi;

	private GameObject gmePSQiPaoTypeA;

	private GameObject gmePSQiPaoTypeB;

	private GameObject gmePSQiPao;

	private LabObjectChem labObj;

	private GameObject gmeLink1;

	private GameObject gmeRuanGuan;

	private GameObject gmeRuanGuan_Bie;

	private void Awake()
	{
		Lab3D.LinkByProperty linkByProperty;
		gmeObjMain = base.gameObject;
		gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "RongQi");
		gmeObjMain.name = "DiaoJieChi-" + Lab3D.ObjNameNO++;
		gmeLink1 = Lab3D.GetChildGameObjectByName(base.gameObject, "S-Link1");
		gmeRuanGuan = Lab3D.GetChildGameObjectByName(gmeLink1, "RuanGuanStart");
		gmeRuanGuan_Bie = Lab3D.GetChildGameObjectByName(gmeLink1, "R-LinkBackSide");
		// At start the back-side link object is shown and the "RuanGuanStart" object is hidden.
		gmeRuanGuan_Bie.SetActive(value: true);
		gmeRuanGuan.SetActive(value: false);
		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "S-QiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "S-QiPaoTypeB");
		gmePSQiPao = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "ShuiQiPao");
		gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "S-Point");
		initMeshScale = 1f;
		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ".LiquidMesh");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ".GasMesh");
		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ".SolidMesh");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, ".SolidMeshFenMo");
		gmeSolidMeshKeLi = new GameObject[10];
		for (int i = 0; i < 10; i++)
		{
			gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "S-SolidKeLi" + i);
		}
		labObj = new LabObjectChem();
		labObj.gmeObj = gmeObjMain;
		labObj.name = gmeObjMain.name;
		labObj.showName = "电解池-" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = "Box-TieJiaShang";
		// Back-references let chemContainer and labRongQi reach the record that owns them.
		labObj.chemContainer.labObj = labObj;
		labObj.labRongQi.labObj = labObj;
		labObj.chemContainer.isHydrogenion = true;
		// The initial local transform is captured here so that Start can reapply it after setup.
		labObj.position0 = base.transform.localPosition;
		labObj.eulerAngles0 = base.transform.localEulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isSeparateXZ = true;
		// A Rigidbody's flags and mass are copied when one exists; without one, the record says no
		// rigidbody and uses a mass of 1.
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
		// Declares a single link point on the "S-Link1" child that accepts at most one link,
		// within a box of ±0.03 on each axis. Its position is refreshed every frame by
		// UpdateLinkByPropertys.
		linkByProperty = new Lab3D.LinkByProperty();
		linkByProperty.linkType = ".ActionLink";
		linkByProperty.linkNameSW = "S-Link1";
		linkByProperty.maxLinkCount = 1;
		linkByProperty.rangeMin.x = -0.03f;
		linkByProperty.rangeMax.x = 0.03f;
		linkByProperty.rangeMin.y = -0.03f;
		linkByProperty.rangeMax.y = 0.03f;
		linkByProperty.rangeMin.z = -0.03f;
		linkByProperty.rangeMax.z = 0.03f;
		labObj.linkByPropertys.Add(linkByProperty);
		Lab3D.AddTCBoxA(labObj, "DiaoJieChi-");
		Lab3D.labObjs.Add(labObj);
	}

	private void Start()
	{
		// There are twelve rows, each holding two values scaled by initMeshScale, and the last two
		// rows are identical. The table must be complete before CreatInitMesh runs, because the
		// mesh is built from it.
		labObj.labRongQi.HRCount = 12;
		labObj.labRongQi.degStep = 3f;
		labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
		labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HRStep[0, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[1, 0] = 0.033f * initMeshScale;
		labObj.labRongQi.HRStep[1, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[2, 0] = 0.066f * initMeshScale;
		labObj.labRongQi.HRStep[2, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[3, 0] = 0.099f * initMeshScale;
		labObj.labRongQi.HRStep[3, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[4, 0] = 0.132f * initMeshScale;
		labObj.labRongQi.HRStep[4, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[5, 0] = 0.165f * initMeshScale;
		labObj.labRongQi.HRStep[5, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[6, 0] = 0.2748f * initMeshScale;
		labObj.labRongQi.HRStep[6, 1] = 0.0072f * initMeshScale;
		labObj.labRongQi.HRStep[7, 0] = 0.2841f * initMeshScale;
		labObj.labRongQi.HRStep[7, 1] = 0.0064f * initMeshScale;
		labObj.labRongQi.HRStep[8, 0] = 0.3007f * initMeshScale;
		labObj.labRongQi.HRStep[8, 1] = 0.0031f * initMeshScale;
		labObj.labRongQi.HRStep[9, 0] = 0.3163f * initMeshScale;
		labObj.labRongQi.HRStep[9, 1] = 0.0028f * initMeshScale;
		labObj.labRongQi.HRStep[10, 0] = 0.3223f * initMeshScale;
		labObj.labRongQi.HRStep[10, 1] = 0.0024f * initMeshScale;
		labObj.labRongQi.HRStep[11, 0] = 0.3223f * initMeshScale;
		labObj.labRongQi.HRStep[11, 1] = 0.0024f * initMeshScale;
		labObj.labRongQi.CreatInitMesh(true, true, true);
		// There are nine rows: the first column rises from 0 to 0.3163 and the second runs from 0
		// to 40 in steps of 5. The last row's second column sets fMaxV further down.
		labObj.labRongQi.HVCount = 9;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
		labObj.labRongQi.HVStep[0, 1] = 0f;
		labObj.labRongQi.HVStep[1, 0] = 0.0537f;
		labObj.labRongQi.HVStep[1, 1] = 5f;
		labObj.labRongQi.HVStep[2, 0] = 0.0832f;
		labObj.labRongQi.HVStep[2, 1] = 10f;
		labObj.labRongQi.HVStep[3, 0] = 0.1162f;
		labObj.labRongQi.HVStep[3, 1] = 15f;
		labObj.labRongQi.HVStep[4, 0] = 0.1492f;
		labObj.labRongQi.HVStep[4, 1] = 20f;
		labObj.labRongQi.HVStep[5, 0] = 0.1826f;
		labObj.labRongQi.HVStep[5, 1] = 25f;
		labObj.labRongQi.HVStep[6, 0] = 0.2156f;
		labObj.labRongQi.HVStep[6, 1] = 30f;
		labObj.labRongQi.HVStep[7, 0] = 0.2486f;
		labObj.labRongQi.HVStep[7, 1] = 35f;
		labObj.labRongQi.HVStep[8, 0] = 0.3163f;
		labObj.labRongQi.HVStep[8, 1] = 40f;
		labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f, 0.11752f, 0f);
		// The three rows are symmetric around zero: -90 pairs with 0.04, 0 with 0, and 90 with
		// -0.04.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -90f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.04f;
		labObj.labRongQi.QDSolidStep[1, 0] = 0f;
		labObj.labRongQi.QDSolidStep[1, 1] = 0f;
		labObj.labRongQi.QDSolidStep[2, 0] = 90f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.04f;
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
		labObj.labRongQi.maxHeightQD = 0.2503f;
		labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f, 0f);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.261f, 0f);
		labObj.labRongQi.daoGuanAxisR = 0.0001f;
		// Across the seven rows, the first column falls from 90 to 20 while the second rises from
		// 0 to 120 in steps of 20; the third column is always 0.
		labObj.labRongQi.QDCount = 7;
		labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
		labObj.labRongQi.QDStep[0, 0] = 90f;
		labObj.labRongQi.QDStep[0, 1] = 0f;
		labObj.labRongQi.QDStep[0, 2] = 0f;
		labObj.labRongQi.QDStep[1, 0] = 70f;
		labObj.labRongQi.QDStep[1, 1] = 20f;
		labObj.labRongQi.QDStep[1, 2] = 0f;
		labObj.labRongQi.QDStep[2, 0] = 60f;
		labObj.labRongQi.QDStep[2, 1] = 40f;
		labObj.labRongQi.QDStep[2, 2] = 0f;
		labObj.labRongQi.QDStep[3, 0] = 50f;
		labObj.labRongQi.QDStep[3, 1] = 60f;
		labObj.labRongQi.QDStep[3, 2] = 0f;
		labObj.labRongQi.QDStep[4, 0] = 40f;
		labObj.labRongQi.QDStep[4, 1] = 80f;
		labObj.labRongQi.QDStep[4, 2] = 0f;
		labObj.labRongQi.QDStep[5, 0] = 30f;
		labObj.labRongQi.QDStep[5, 1] = 100f;
		labObj.labRongQi.QDStep[5, 2] = 0f;
		labObj.labRongQi.QDStep[6, 0] = 20f;
		labObj.labRongQi.QDStep[6, 1] = 120f;
		labObj.labRongQi.QDStep[6, 2] = 0f;
		// fMaxV is the last HVStep value times 1E-06, so 40 gives 4E-05. It is set before
		// initGasDX receives the container.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
		LabRongQi.initGasDX(labObj.chemContainer);
		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.05f, 0f);
		// TypeA supplies the solid bubble system and TypeB the liquid one. Each has its emission
		// and shape modules cached and is stopped until drawing code starts it.
		labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
		labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
		labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
		labObj.labRongQi.psSolidQiPao.Stop();
		labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
		labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
		labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
		labObj.labRongQi.psLiquidQiPao.Stop();
		// The rotation is reset to identity before Rotate applies the saved Euler angles, so the
		// saved angles are not added on top of the current rotation.
		labObj.gmeObj.transform.localPosition = labObj.position0;
		labObj.gmeObj.transform.localRotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;
		// Rigidbody gravity and kinematic flags are restored only when a Rigidbody was found in
		// Awake.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}
		// Calling Update once here means contents, menus and links are processed right after
		// setup.
		Update();
	}

	private void LateUpdate()
	{
		// LateUpdate runs after every Update and passes each of the three particle systems, with
		// its local position, to PSXiuZheng. The third system is looked up with GetComponent every
		// frame.
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
		LabRongQi.PSXiuZheng(gmePSQiPao.GetComponent<ParticleSystem>(), labObj, gmePSQiPao.transform.localPosition, 0);
	}

	private void Update()
	{
		// Both flags are reset every frame. The valve stays open unless the link entry for
		// "S-Link1" is found among linkedBys.
		labObj.chemContainer.isMiFeng = false;
		labObj.labRongQi.isFaMenOpen = true;
		if (labObj.linkedBys.Contains(Lab3D.FindLinkedByByLinkNameSW(labObj, "S-Link1")))
		{
			labObj.labRongQi.isFaMenOpen = false;
		}
		// Menu states are set only when the menu is enabled and under auto control. An entry that
		// holds -1 is left untouched.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.labMenu.iMenuState[0] != -1)
			{
				// Item 0 starts at 1 and drops to 0 if the container is sealed, isQingDao or
				// isDaoZhi is set, or anything is linked to this object.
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
			}
			if (labObj.labMenu.iMenuState[1] != -1)
			{
				// Item 1 is 1 only while isDaoZhi or isQingDao is set.
				labObj.labMenu.iMenuState[1] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
				{
					labObj.labMenu.iMenuState[1] = 0;
				}
			}
		}
		// Order per frame: contents meshes, bubble emitters, then DealQingDao with 0f and
		// DealYiChu on the same state.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DealQingDao(labObj, 0f);
		labObj.labRongQi.DealYiChu(labObj);
		// The body casts shadows when the global flag is on or the object is on "LabObjLayer", and
		// does not cast them otherwise.
		if (Lab3D.isAlwaysShowShadow)
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else if (gmeObjMain.layer == LayerMask.NameToLayer("LabObjLayer"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
		}
		// Links are updated first, then the link positions are refreshed, and only then are
		// position and velocity corrected.
		Lab3D.UpdateLinkTos(labObj);
		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);
	}

	/// <summary>
	/// Copies the current world position of the "S-Link1" child into each link-by entry, so link
	/// range checks use where the point is this frame.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
		{
			linkByProperty.position = gmeLink1.transform.position;
		}
	}

	/// <summary>
	/// Copies this object's own world position into each link-to entry.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
		{
			linkToProperty.position = labObj.gmeObj.transform.position;
		}
	}

	public void UpdateTransFormForLink()
	{
		// Nothing is moved while the object is on "LabObjLayer" and Lab3D.mouseState equals 1.
		if (gmeObjMain.layer == LayerMask.NameToLayer("LabObjLayer") && Lab3D.mouseState == 1)
		{
			return;
		}
		foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
		{
			GameObject linkedObj = null;
			// Links whose type is not lsLTStnd make the body kinematic and snap it to the
			// partner's link position plus the stored offset.
			if (linkedTo.linkType != Lab3D.lsLTStnd)
			{
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
				labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
			}
			else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjLayer") || labObj.linkedTos.Count == 1)
			{
				if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
				{
					continue;
				}
				linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
				labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
			}
		}
	}
}
