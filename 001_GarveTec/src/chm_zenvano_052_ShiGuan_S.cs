/*
 * Sets up and drives one container object in a 3D lab scene. Awake picks a capacity value and
 * names from the object's name prefix, then builds a LabObjectChem record with movement limits,
 * link points and an 11-entry menu, and registers it in Lab3D.labObjs. Start fills the labRongQi
 * profile tables, scaled from the body's scale, wires the four particle systems, restores the
 * stored transform and runs Update once. Each Update derives sealing, inverted-state and menu
 * flags from the links, clears some contents when inverted, hands drawing to labRongQi, runs a
 * timed swing through a temporary parent, toggles link properties and moves the object to follow
 * its links. Awake must run first, because Start and Update read labObj and the cached children.
 */
using UnityEngine;

public partial class chm_zenvano_052_ShiGuan_S : MonoBehaviour 
{
    /// <summary>
    /// Saved when a swing starts and written back when it ends, so the object returns to its exact
    /// pre-swing pose.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
	GameObject gmeBody;
	GameObject linkToCenter;
	GameObject linkByCenterShiGuanKou;
	GameObject hitPoint;

	/// <summary>
	/// Temporary parent loaded from Resources "zhuizhuang" while swinging; the object is rotated by
	/// rotating this parent, and it is destroyed when the swing time runs out.
	/// </summary>
	GameObject gmeShake;

	GameObject gmeLiquidMesh;
	/// <summary>
	/// Body scale divided by fixed reference sizes; these two factors scale the menu position and
	/// every height and radius table filled in Start.
	/// </summary>
	float initMeshScaleX;
	float initMeshScaleY;
	/// <summary>
	/// fml relative to the largest capacity in Awake (98.125); it scales the volume columns of the
	/// tables in Start.
	/// </summary>
	float initmlScale;

	GameObject gmeGasMesh;

	GameObject gmeSolidMesh;
	GameObject gmeSolidMeshFenMo;
	GameObject[] gmeSolidMeshKeLi;

	GameObject gmePSQiPaoTypeA;
	GameObject gmePSQiPaoTypeB;
	public ParticleSystem psParticleSteam;

	GameObject gmePSFennerelDianTypeA;
	GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;
	string mlType;
	/// <summary>
	/// Capacity value chosen from the name prefix; besides initmlScale it sets the height of the
	/// swing pivot in Update.
	/// </summary>
	float fml;
	/// <summary>
	/// Margin taken off the desktop bounds on x and z so the object's edge stays on the desk.
	/// </summary>
	float halfR;
	float startTimeZD;
	bool isShaking;

	private void Awake()
	{
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "dg_sg04");

		gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSqiPaoTypeA");
		gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSqiPaoTypeB");

		gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSFennerelDianTypeA");
		gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "_PSFennerelDianTypeB");

		linkToCenter= Lab3D.GetChildGameObjectStartsWith(gameObject, "_ShiGuan_S");
		linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "shiguankou");
		hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, "_InnerCollider");

		// The prefixes are tested in order and the first match wins. If none matches, mlType stays
		// null, fml stays 0 (so initmlScale is 0 and all volumes become 0), the name is unchanged,
		// ObjNameNO is not advanced, and the switch below logs an error and leaves halfR at 0.
		if (gameObject.name.StartsWith("NAME_KEY_1"))
		{
			mlType = "ML_TYPE_1";
			fml = 6.28f;
			gameObject.name = "OBJ_NAME_1" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("NAME_KEY_2"))
		{
			mlType = "ML_TYPE_2";
			fml = 10.85f;
			gameObject.name = "OBJ_NAME_2" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("NAME_KEY_3"))
		{
			mlType = "ML_TYPE_3";
			fml = 21.2f;
			gameObject.name = "OBJ_NAME_3" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("NAME_KEY_4"))
		{
			mlType = "ML_TYPE_4";
			fml = 36.6f;
			gameObject.name = "OBJ_NAME_4" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("NAME_KEY_5"))
		{
			mlType = "ML_TYPE_5";
			fml = 50.24f;
			gameObject.name = "OBJ_NAME_5" + Lab3D.ObjNameNO++;
		}
		else if (gameObject.name.StartsWith("NAME_KEY_6"))
		{
			mlType = "ML_TYPE_6";
			fml = 98.125f;
			gameObject.name = "OBJ_NAME_6" + Lab3D.ObjNameNO++;
		}

		gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Liquid");
		gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Gas");

		// Example: a body x-scale of 0.048 gives initMeshScaleX = 2. A factor of 2 doubles every
		// radius in the tables and puts the menu at (60, 60, 0).
		initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
		initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
		// Example: fml 50.24 gives 50.24 / 98.125 = 0.512, and fml 98.125 gives exactly 1.
		initmlScale = fml / 98.125f;

		gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "_Solid");
		gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "_SolidFenMo");

		// Ten granule slots, filled from children whose names start with "sdf_su0" through
		// "sdf_su9". Update passes them to DrawAll by reference.
		gmeSolidMeshKeLi = new GameObject[10];
		for (int iCounter = 0; iCounter < 10; iCounter++)
		{
			gmeSolidMeshKeLi[iCounter] = Lab3D.GetChildGameObjectStartsWith(gameObject, "sdf_su" + iCounter);
		}

		// One record shared with Lab3D and labRongQi. The chemContainer back-reference lets the
		// container reach its owning record.
		labObj = new LabObjectChem();
		labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
		labObj.showName = "SHOW_NAME" + (Lab3D.ObjNameNO - 1);
		labObj.parentName = string.Empty;
		labObj.chemContainer.labObj = labObj;

		// All six cases set halfR to 0.03, so only the prefab name and type differ between
		// capacities.
		switch (mlType)
		{
			case "ML_TYPE_1":
				labObj.prefabName = "PREFAB_1";
				labObj.type = "TYPE_1";
				halfR = 0.03f;
				break;
			case "ML_TYPE_2":
				labObj.prefabName = "PREFAB_2";
				labObj.type = "TYPE_2";
				halfR = 0.03f;
				break;
			case "ML_TYPE_3":
				labObj.prefabName = "PREFAB_3";
				labObj.type = "TYPE_3";
				halfR = 0.03f;
				break;
			case "ML_TYPE_4":
				labObj.prefabName = "PREFAB_4";
				labObj.type = "TYPE_4";
				halfR = 0.03f;
				break;
			case "ML_TYPE_5":
				labObj.prefabName = "PREFAB_5";
				labObj.type = "TYPE_5";
				halfR = 0.03f;
				break;
			case "ML_TYPE_6":
				labObj.prefabName = "PREFAB_6";
				labObj.type = "TYPE_6";
				halfR = 0.03f;
				break;
			default:
				Debug.LogError("MLTYPE_ERROR");
				break;
		}

		// The initial transform is stored here and reapplied in Start after the physics flags are
		// set.
		labObj.position0 = transform.position;
		labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = true;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;

        Rigidbody rd = labObj.gmeObj.GetComponent<Rigidbody>();
		if (rd != null)
			labObj.mass = rd.mass;
		else
			labObj.mass = 1f;

        // Position is limited to the desktop box, shrunk by halfR on x and z. The y minimum is
        // rewritten each Update and raised when the object is inverted.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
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

        // Two link-by entries that differ only in type. Both sit on the "shiguankou" child, kept
        // there by UpdateLinkByPropertys at indices 0 and 1, and accept a partner within x ±0.02,
        // y -0.05..0.03 and z ±0.02 of that point.
        Lab3D.LinkByProperty linkByProperty;
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "LINKBY_TYPE_1";
        linkByProperty.linkNameSW = "shiguankou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "LINKBY_TYPE_2";
        linkByProperty.linkNameSW = "shiguankou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Order matters: UpdateLinkToPropertys writes positions by index 0 to 4, and Update
        // disables index 0 by the intDates rule. Awake adds four entries directly, so the list
        // needs a fifth by the time index 4 is written.
        Lab3D.LinkToProperty linkToProperty;

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TYPE_1";
        linkToProperty.linkNameSW = "_ShiGuan_S";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        // The y range grows with capacity, from ±0.04 for type 1 to ±0.1 for type 6, and
        // _rangeMin/_rangeMax get the same values. If no type matched, y keeps its default.
        if (mlType == "ML_TYPE_1")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "ML_TYPE_2")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "ML_TYPE_3")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "ML_TYPE_4")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "ML_TYPE_5")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "ML_TYPE_6")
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

        // Same settings as the first entry under a different type; both positions follow
        // linkToCenter.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TYPE_2";
        linkToProperty.linkNameSW = "_ShiGuan_S";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "ML_TYPE_1")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "ML_TYPE_2")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "ML_TYPE_3")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "ML_TYPE_4")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "ML_TYPE_5")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "ML_TYPE_6")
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

        // Third entry at the object's own origin with a zero rangeMin and no trigger check; index
        // 2 keeps tracking transform.position.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TYPE_3";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, 0, 0);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        // Fourth entry tracks the hitPoint child with a y offset of -0.02 and is checked by
        // trigger.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LINK_TYPE_4";
        linkToProperty.linkNameSW = "LINK_NAME_SW";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0, -0.02f, 0);
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "LINK_NAME_SW");
        // intDates[0] starts at 0. Update resets it to 0 whenever the object is upright, and any
        // value other than 0 or 180 disables link-to entry 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        // Eleven entries: 0 to 2 start at state 1 and 3 to 10 at -1. Update changes only entries 1
        // and 2, and only when isMenuAutoControl is set.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];
        labObj.labMenu.strMenu[1] = "倒扣在玻璃量筒架";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "倒扣在水槽";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[0] = "滴加试剂";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[3] = "取瓶放好";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "对玻璃量筒进行清洗";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "取出玻璃量筒";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "码放玻璃量筒";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "入库柜子";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "枸缘量筒请取瓶放好";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "格生KZ启保识IMH";
        labObj.labMenu.iMenuState[9] = -1;
        labObj.labMenu.strMenu[10] = "基于割思卡识墨寸录存的应用联邦";
        labObj.labMenu.iMenuState[10] = -1;
        labObj.settingDialogName = "chm_zenvano_052_ShiGuanShuXing";

        // From here Lab3D can find this record, for example through FindLabObjectByGuid from other
        // objects.
        Lab3D.labObjs.Add(labObj);
    }
    void Start () 
	{
		// psParticleSteam is a public field and must be assigned before Start. Update restarts it
		// through DrawZhengQi only while the container is not sealed.
		psParticleSteam.Stop();

		// Ten [height, radius] rows. Heights step by 0.001 from 0.002 to 0.01 and then jump to
		// 0.1991. Radii grow to 0.0113 and stay there. Heights scale by initMeshScaleY and radii
		// by initMeshScaleX.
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

		// Reads the HR tables, so they must be complete before this call.
		labObj.labRongQi.CreatInitMesh(true, true, true);

		// Two rows mapping height to volume: 0 at height 0.001 and 98 * initmlScale at 0.198. For
		// fml 50.24 the top volume is 98 * 0.512 ≈ 50.18.
		labObj.labRongQi.HVCount = 2;
		labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
		labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
		labObj.labRongQi.HVStep[0, 1] = 0;
		labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
		labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

		// Six rows with an angle in column 0 (90 down to 30), a volume scaled by initmlScale in
		// column 1, and 0 in column 2.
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

		// Three rows, symmetric about zero: angle ±95.1 with offset ∓0.0115 * initMeshScaleX, and
		// a middle row of zeros.
		labObj.labRongQi.QDSolidCount = 3;
		labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
		labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
		labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
		labObj.labRongQi.QDSolidStep[1, 0] = 0;
		labObj.labRongQi.QDSolidStep[1, 1] = 0;
		labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
		labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

		// Its y value also sets the pivot Update uses to flip the object: half of this height
		// minus 0.0006.
		labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
		labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
		labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
		labObj.labRongQi.SQXb2 = 0.2f;

		labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
		labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

		// The capacity is taken from the last HVStep volume times 1e-6, so it must come after
		// HVStep is filled; 50.176 becomes about 5.02e-5. initGasDX runs after fMaxV is set.
		labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
		LabRongQi.initGasDX(labObj.chemContainer);

		labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
		labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
		labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

		// Each of the four particle systems is cached with its emission and shape modules and then
		// stopped; DrawQiPao, DrawFennerelDian and LateUpdate use them later.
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

		// Rotation is reset to identity before the stored Euler angles are applied, so the result
		// does not depend on the current rotation.
		labObj.gmeObj.transform.position = labObj.position0;
		labObj.gmeObj.transform.rotation = Quaternion.identity;
		labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
		labObj.gmeObj.transform.localScale = labObj.scale0;

		// Applies the flags set in Awake: gravity off and non-kinematic.
		if (labObj.isRigidbody)
		{
			labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
			labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
		}

		// Clamps the object, refreshes the link points, then calls Update directly so the first
		// frame's state and drawing exist before the engine's first Update.
		Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity(labObj);

		UpdateLinkByPropertys();
		UpdateLinkToPropertys();
		Update();
	}

	/// <summary>
	/// Runs after Update. It passes each particle system, with its child's local position, to
	/// PSXiuZheng using mode 0 for both bubble systems and 1 or 2 for the other two.
	/// </summary>
	private void LateUpdate()
	{
		LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj,gmePSQiPaoTypeA.transform.localPosition,0);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao,labObj,gmePSQiPaoTypeB.transform.localPosition,0);

		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj,gmePSFennerelDianTypeA.transform.localPosition, 1);
		LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj,gmePSFennerelDianTypeB.transform.localPosition,2);
	}
	/// <summary>
	/// There is no duplicate check, so a collider that enters twice is listed twice.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("DeskHeight"))
			labObj.gmeLinkByColliders.Add(other.gameObject);
	}
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == LayerMask.NameToLayer("DeskHeight"))
		{
			// Removes only the first matching entry, so a duplicate added on entry stays until
			// another exit.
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

	void Update()
	{
		int iCounter;
		int iZS;
		LabObject labObjLinked;
		Vector3 v3;
		Vector3 v3JieChuDian;
		Vector3 v3ShakePosition;

		// Reads isMiFeng before it is recomputed below, so the sendable flag follows the previous
		// frame's sealing state.
		if (labObj.chemContainer.isMiFeng)
			labObj.chemContainer.isCanBeSendYaoPin = false;
		else
			labObj.chemContainer.isCanBeSendYaoPin = true;

		// When inverted, the y minimum is raised by 0.168 if something is linked by, or by 0.145
		// otherwise. With desktopMin.y = 0.8, for example, the floor is 0.968 or 0.945.
		if (!labObj.labRongQi.isDaoZhi)
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
		else if (labObj.linkedBys.Count > 0)
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.168f, Lab3D.labScene.desktopMin.z + halfR);
		else
			labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.145f, Lab3D.labScene.desktopMin.z + halfR);

		// Sealing is rebuilt each frame. It becomes true when a linked object named
		// "draw_guanpingjia" that has its own links sits within 0.001 of the mouth point, or when
		// a linked object's name starts with LINKBY_NAME_SW. The loop stops at the first such
		// "draw_guanpingjia" object whatever its distance.
		labObj.chemContainer.isMiFeng = false;
		for (iCounter = 0; iCounter < labObj.linkedBys.Count; iCounter++)
		{
			labObjLinked = Lab3D.FindLabObjectByGuid(labObj.linkedBys[iCounter].linkByGuid);
			if (labObjLinked.name.StartsWith("draw_guanpingjia") && labObjLinked.linkedBys.Count > 0)
			{
				if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObjLinked.gmeObj.transform.position) < 0.001f)
					labObj.chemContainer.isMiFeng = true;
				break;
			}
			if (labObjLinked.name.StartsWith("LINKBY_NAME_SW"))
				labObj.chemContainer.isMiFeng = true;
		}

		if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
			labObj.linkToPropertys[0].isEnable = false;

		// Entry 1 is set to -1 with more than one link-to, else 1, and then drops to 0 when
		// inverted. Entry 2, unless it is -1, is 1 and drops to 0 when the object is neither
		// inverted nor tilting.
		if (labObj.isMenuEnable && labObj.isMenuAutoControl)
		{
			if (labObj.linkedTos.Count > 1)
				labObj.labMenu.iMenuState[1] = -1;
			else
				labObj.labMenu.iMenuState[1] = 1;

			if (labObj.labMenu.iMenuState[1] != -1)
			{
				labObj.labMenu.iMenuState[1] = 1;
				if (labObj.labRongQi.isDaoZhi)
					labObj.labMenu.iMenuState[1] = 0;
			}

			if (labObj.labMenu.iMenuState[2] != -1)
			{
				labObj.labMenu.iMenuState[2] = 1;
				if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
					labObj.labMenu.iMenuState[2] = 0;
			}
		}

		if (!labObj.labRongQi.isDaoZhi)
			labObj.intDates[0] = 0;

		// While tilting, forceDeg is 180 but not enforced. When inverted and not shaking, it is
		// enforced and the object is flipped below.
		if (labObj.labRongQi.isQingDao)
		{
			labObj.labRongQi.isForceDeg = false;
			labObj.labRongQi.forceDeg = 180;
		}
		else if (!labObj.labRongQi.isZhenDang && labObj.labRongQi.isDaoZhi)
		{
			labObj.labRongQi.isForceDeg = true;
			labObj.labRongQi.forceDeg = 180;
			// A local pivot is turned into a world point. The first RotateAround undoes the
			// current z tilt about it, rotation is reset, and the second turns 180 degrees about
			// world z through the same point, so the object is set upside down in place every
			// frame.
			v3 = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0);
			v3JieChuDian = gameObject.transform.TransformPoint(v3);
			labObj.gmeObj.transform.RotateAround(v3JieChuDian, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
			labObj.gmeObj.transform.rotation = Quaternion.identity;
			labObj.gmeObj.transform.RotateAround(v3JieChuDian, Vector3.forward, labObj.labRongQi.forceDeg);
		}

		if (!labObj.labRongQi.isDaoZhi)
		{
			foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
				lp.isEnable = true;
		}
		else
		{
			// When inverted, every entry whose wutai starts with "可燃" has all its amounts,
			// strings, type and precipitate counters zeroed.
			for (iZS = 0; iZS < labObj.chemContainer.yp.Count; iZS++)
			{
				if (labObj.chemContainer.yp[iZS].wutai.StartsWith("可燃"))
				{
					labObj.chemContainer.yp_zhiliang[iZS] = 0;
					labObj.chemContainer.yp_tiji[iZS] = 0f;
					labObj.chemContainer.yp_mol[iZS] = 0;
					labObj.chemContainer.yp_zhiliang_bl[iZS] = string.Empty;
					labObj.chemContainer.yp_mol_bl[iZS] = string.Empty;
					labObj.chemContainer.iType[iZS] = 0;
					labObj.chemContainer.chendian_mol[iZS] = 0;
					labObj.chemContainer.chendian_mol_add[iZS] = 0;
					labObj.chemContainer.chendian_mol_reduce[iZS] = 0;
				}

				// Entries with wutai WUTAI_1 to WUTAI_4 are zeroed too, but only when the
				// container is unsealed and isDaoZhiAndInWater is false.
				if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater
					&& (labObj.chemContainer.yp[iZS].wutai.StartsWith("WUTAI_1")
					|| labObj.chemContainer.yp[iZS].wutai.StartsWith("WUTAI_2")
					|| labObj.chemContainer.yp[iZS].wutai.StartsWith("WUTAI_3")
					|| labObj.chemContainer.yp[iZS].wutai.StartsWith("WUTAI_4")))
				{
					labObj.chemContainer.yp_zhiliang[iZS] = 0;
					labObj.chemContainer.yp_tiji[iZS] = 0f;
					labObj.chemContainer.yp_mol[iZS] = 0;
					labObj.chemContainer.yp_zhiliang_bl[iZS] = string.Empty;
					labObj.chemContainer.yp_mol_bl[iZS] = string.Empty;
					labObj.chemContainer.iType[iZS] = 0;
					labObj.chemContainer.chendian_mol[iZS] = 0;
					labObj.chemContainer.chendian_mol_add[iZS] = 0;
					labObj.chemContainer.chendian_mol_reduce[iZS] = 0;
				}
			}

			// When inverted, all link-to entries except LINK_TYPE_5 are disabled; when upright,
			// all are enabled above.
			foreach(Lab3D.LinkToProperty lp in labObj.linkToPropertys)
			{
				if (lp.linkType != "LINK_TYPE_5")
					lp.isEnable = false;
			}
		}

		// Both branches above set forceDeg to 180, so this clear only runs when neither branch ran
		// and forceDeg already holds -95.
		if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
			labObj.chemContainer.ClearLiquid();

		// Drawing goes to labRongQi; the meshes and granule array are passed by reference.
		labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh
			, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
		labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
		labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

		// A sealed container stops the steam; otherwise DrawZhengQi controls it.
		if (labObj.chemContainer.isMiFeng)
			psParticleSteam.Stop();
		else
			labObj.labRongQi.DrawZhengQi(psParticleSteam);

		// DealQingDao runs before DealYiChu, both after drawing.
		labObj.labRongQi.DealQingDao(labObj, 0);
		labObj.labRongQi.DealYiChu(labObj);

		// On the "dghjk" layer with mouseState 1, the body is held: gravity off, put to sleep and
		// velocity zeroed. Otherwise the stored flags are reapplied, the body is woken, and
		// horizontal velocity is cleared while y is kept.
		if (gameObject.layer == LayerMask.NameToLayer("dghjk") && Lab3D.mouseState == 1)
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
			labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
		}

		// Shadows are on when the global flag is set or the object is on the "dghjk" layer, and
		// off otherwise.
		if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("dghjk"))
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		else
		{
			gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		}

		// A swing starts only when nothing links to this object and it links to nothing, or only
		// to one LINK_TYPE_5 partner. Otherwise the request is cancelled, with a warning if the
		// first linked-by entry is LINKBY_NAME_SW.
		if (labObj.labRongQi.isZhenDang && !isShaking)
		{
			if (labObj.linkedBys.Count == 0
				&& (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LINK_TYPE_5")))
			{
				backupPosition = gameObject.transform.position;
				backupeulerAngles = gameObject.transform.eulerAngles;

				// The pivot sits above the object by the truncated capacity times 0.0075: fml
				// 50.24 gives 50 * 0.0075 = 0.375, and fml 6.28 gives 0.045.
				v3ShakePosition = gameObject.transform.position + new Vector3(0, (int)fml * 0.0075f, 0);
				gmeShake = Instantiate(Resources.Load("zhuizhuang"), v3ShakePosition, Quaternion.identity) as GameObject;
				gameObject.transform.parent = gmeShake.transform;
				isShaking = true;
				startTimeZD = Time.time;
			}
			else
			{
				labObj.labRongQi.isZhenDang = false;
				isShaking = false;
				if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == "LINKBY_NAME_SW")
					WaringMessage._instance.ShowMessageTiShi("WARNING_MESSAGE");
			}
		}

		if (isShaking)
		{
			// Once lifeTimeZD seconds have passed, the saved pose is restored, the parent is
			// destroyed and isZhenDang is cleared, so a new swing can start.
			if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
			{
				isShaking = false;
				gameObject.transform.position = backupPosition;
				gameObject.transform.eulerAngles = backupeulerAngles;
				Destroy(gmeShake);
				labObj.labRongQi.isZhenDang = false;
			}
			else
			{
				// Each frame the object is re-parented, the parent is rotated, the object's local
				// rotation is zeroed and it is detached again. The object ends up carried around
				// the pivot with the parent's rotation, and no parent is left between frames.
				gameObject.transform.parent = gmeShake.transform;

				// boolZD gives the direction. The angle rises by speedZD * deltaTime until
				// maxRadZD, then falls until minRadZD, then turns again; with speed 60 and a 0.02
				// s frame each step is 1.2. A value above 180 is negated first.
				if (labObj.labRongQi.boolZD)
				{
					if (labObj.labRongQi.currentRadZD > 180)
						labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;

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
				gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

				gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
				gameObject.transform.parent = null;
			}
		}

		// During a tilt or a swing no links can form; only LINK_TYPE_5 entries stay enabled.
		if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
		{
			foreach (Lab3D.LinkByProperty lp in labObj.linkByPropertys)
			{
				lp.isEnable = false;
			}
			foreach(Lab3D.LinkToProperty lp in labObj.linkToPropertys)
			{
				if (lp.linkType != "LINK_TYPE_5")
					lp.isEnable = false;
			}
		}
		else
		{
			foreach (Lab3D.LinkByProperty lp in labObj.linkByPropertys)
				lp.isEnable = true;

			if (!labObj.labRongQi.isDaoZhi)
			{
				foreach(Lab3D.LinkToProperty lp in labObj.linkToPropertys)
					lp.isEnable = true;
				// The intDates rule is applied again because the loop above re-enabled entry 0.
				if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
					labObj.linkToPropertys[0].isEnable = false;
			}
		}

		// Link points are refreshed before Lab3D.UpdateLinkTos reads them and again after the move
		// and clamp, so the stored points match the final position.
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
	/// Both link-by entries follow the mouth child; if it is null, the old positions stay.
	/// </summary>
	public void UpdateLinkByPropertys()
	{
		if (linkByCenterShiGuanKou != null)
		{
			labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
			labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
		}
	}
	
	/// <summary>
	/// Entries 0, 1 and 4 follow linkToCenter, entry 2 the object origin, and entry 3 hitPoint.
	/// </summary>
	public void UpdateLinkToPropertys()
	{
		this.labObj.linkToPropertys[0].position = linkToCenter.transform.position;
		this.labObj.linkToPropertys[1].position = linkToCenter.transform.position;
		this.labObj.linkToPropertys[2].position = gameObject.transform.position;
		this.labObj.linkToPropertys[3].position = hitPoint.transform.position;
		this.labObj.linkToPropertys[4].position = linkToCenter.transform.position;
	}
	
	/// <summary>
	/// Nothing is moved while the object is dragged on the "dghjk" layer.
	/// </summary>
	public void UpdateTransFormForLink()
	{
		if (gameObject.layer == LayerMask.NameToLayer("dghjk"))
		{
			if (Lab3D.mouseState == 1)
				return;
		}

		foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
		{
			Vector3 vData;
			// A LINK_TYPE_5 link copies only the partner's z position, and only when the object is
			// on "dghjk" or has this single link. A partner not found by guid is skipped.
			if (lt.linkType == "LINK_TYPE_5")
			{
				if (labObj.gmeObj.layer == LayerMask.NameToLayer("dghjk") || labObj.linkedTos.Count == 1)
				{
					if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
						continue;

					GameObject gmeOther = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
					labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeOther.transform.position.z);
				}
			}
			else
			{
				// Any other link makes the body kinematic. LINK_TYPE_3 snaps to the partner point
				// plus the relative offset and skips the rest.
				labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

				if (lt.linkType == "LINK_TYPE_3")
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
					continue;
				}

				// The Euler angles are compared exactly with zero. When upright, the linkToCenter
				// child is aligned to the partner point plus offset; when turned, the hitPoint
				// child is aligned to the partner point without the offset.
				if (labObj.gmeObj.transform.eulerAngles == Vector3.zero)
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
				}
				else
				{
					labObj.gmeObj.transform.position = lt.linkByProperty.position - gameObject.transform.TransformVector(hitPoint.transform.localPosition);
				}
				vData = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj.transform.eulerAngles;

				// Only z is compared, but all three angles are copied. A 1-degree tolerance avoids
				// small rewrites, yet 359 against 0 counts as a difference of 359 and is copied.
				if (Mathf.Abs(vData.z - transform.eulerAngles.z) > 1)
				{
					labObj.gmeObj.transform.eulerAngles = vData;
				}
			}
		}
	}
}
