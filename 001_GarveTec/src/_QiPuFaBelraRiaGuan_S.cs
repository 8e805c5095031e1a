/*
 * Registers its GameObject as a LabObjectChem in Lab3D.labObjs during Awake, with a size taken
 * from the name prefix, link slots, desktop position limits and an eleven-entry menu. Start then
 * pairs that record with the child free-object record and fills the labRongQi shape, volume and
 * pouring tables, all scaled from the body mesh. Each Update sends gaseous substances into the
 * paired container, works out sealing and menu states, forces tilt angles, runs the shake by
 * reparenting under a temporary pivot, and toggles link slots. It ends by re-syncing link
 * positions and clamping position and velocity. LateUpdate then corrects the four particle
 * systems, and the trigger callbacks keep gmeLinkByColliders in step with colliders on the
 * "LinkToCollider" layer.
 */
using UnityEngine;

public class _QiPuFaBelraRiaGuan_S : MonoBehaviour {
	GameObject gmeBody;

	GameObject linkToCenter;
	GameObject linkByCenterShiGuanKou;
	GameObject gmeShake;
	GameObject gmeFreeObject;

	GameObject gmeLiquidMesh;
	/// <summary>
	/// Scale ratios set in Awake. X and Y compare the body's local scale with the reference 0.024
	/// and 0.02146, so a body x scale of 0.048 gives initMeshScaleX 2. initmlScale is fml / 98.125,
	/// so 21.2 gives about 0.216 and the 100 size gives exactly 1.
	/// </summary>
	float initMeshScaleX, initMeshScaleY, initmlScale;
	GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
	/// <summary>
	/// Ten fixed slots, filled in Awake from children whose names start with "MeshSolid_KeLi_" plus
	/// the digits 0 to 9, and passed by ref to DrawAll.
	/// </summary>
	GameObject[] gmeSolidMeshKeLi = new GameObject[10];
	GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB, gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

	LabObjectChem labObj,labObjFreeObject;
    /// <summary>
    /// Chosen in Awake from the name prefix. It selects the cases in Awake and SetLinkToRangeY, and
    /// its first two characters are parsed as a number for the shake pivot height.
    /// </summary>
    string mlType;
	float fml;
    /// <summary>
    /// Inset applied to the x and z desktop limits; every known size sets 0.03.
    /// </summary>
    float halfR;
	/// <summary>
	/// Time.time when the current shake began, compared against lifeTimeZD.
	/// </summary>
	float startTimeZD;
	public ParticleSystem psParticleSteam;
	/// <summary>
	/// Pose saved when a shake starts and written back when it ends.
	/// </summary>
	Vector3 backupPosition, backupeulerAngles;
	bool isShaking;
	Rigidbody tmpRigidbody;
	/// <summary>
	/// Set while the object is dragged. On the next "linkToA" attachment, snapping then waits until
	/// timeJiShi passes 2.8 seconds and the link point has come within 0.001 of its target.
	/// </summary>
	bool isFirstShiGuanJia;
	float timeJiShi = 0f;

    void Awake() {
        // Each lookup takes the first child whose name starts with the given text; later code
        // dereferences these results without null checks.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshBody");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPao_A");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPao_B");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian_A");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDian_B");

        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenterShiGuanKou");

        // Each branch sets the size and renames the object with a unique counter,
        // post-incrementing Lab3D.ObjNameNO. For example, with ObjNameNO at 7 the name becomes the
        // prefix plus "7" and the counter moves to 8. If nothing matches, mlType stays null, fml
        // stays 0 and the name is kept; the switch below then logs an error and halfR stays 0.
        if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_6.28")) {
            mlType = "06.28mlSolidA";
            fml = 6.28f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_6.28" + Lab3D.ObjNameNO++;
        } else if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_10.85")) {
            mlType = "10.85mlStandSolidA";
            fml = 10.85f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_10.85" + Lab3D.ObjNameNO++;
        } else if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_21.2")) {
            mlType = "21.2mlSolidA";
            fml = 21.2f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_21.2" + Lab3D.ObjNameNO++;
        } else if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_36.6")) {
            mlType = "36.6mlSolidA";
            fml = 36.6f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_36.6" + Lab3D.ObjNameNO++;
        } else if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_50.24")) {
            mlType = "50.24mlStandSolidA";
            fml = 50.24f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_50.24" + Lab3D.ObjNameNO++;
        } else if (gameObject.name.StartsWith("QiPuFaBelraRiaGuan_S_100")) {
            mlType = "100Ml";
            // fml 98.125 for this size makes initmlScale exactly 1, so its tables use the unscaled
            // volumes.
            fml = 98.125f;
            gameObject.name = "QiPuFaBelraRiaGuan_S_100" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshGas");

        // Must run after the mlType branch above, because initmlScale reads fml.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolid_FenMo");
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "MeshSolid_KeLi_" + i);
        }

        // chemContainer gets a back-reference to its owning record so container code can reach the
        // LabObjectChem.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented during the rename, so subtracting 1 recovers the same
        // number used in the object's name.
        labObj.showName = "启普发生器_" + (Lab3D.ObjNameNO-1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // Maps the size to the prefab path and type string stored in the record; halfR is the same
        // 0.03 for every size.
        switch (mlType) {
            case "06.28mlSolidA":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_6.28";
                labObj.type = "QiPuFaBelraRiaGuan_S_6.28";
                halfR = 0.03f;
                break;
            case "10.85mlStandSolidA":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_10.85";
                labObj.type = "QiPuFaBelraRiaGuan_S_10.85";
                halfR = 0.03f;
                break;
            case "21.2mlSolidA":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_21.2";
                labObj.type = "QiPuFaBelraRiaGuan_S_21.2";
                halfR = 0.03f;
                break;
            case "36.6mlSolidA":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_36.6";
                labObj.type = "QiPuFaBelraRiaGuan_S_36.6";
                halfR = 0.03f;
                break;
            case "50.24mlStandSolidA":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_50.24";
                labObj.type = "QiPuFaBelraRiaGuan_S_50.24";
                halfR = 0.03f;
                break;
            case "100Ml":
                labObj.prefabName = "LabPrefab/Cynevik/化工/QiPuFaBelraRiaGuan_S/QiPuFaBelraRiaGuan_S_100";
                labObj.type = "QiPuFaBelraRiaGuan_S_100";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("锥形瓶类型不正确");
                break;
        }

        // Initial pose captured here; Start writes it back onto the transform before clamping.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // These flags are applied to the Rigidbody in Start and again each Update whenever the
        // object is not being dragged.
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass falls back to 1 without a Rigidbody. Start multiplies it into the container's
        // biRe_C.
        tmpRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();

        if (tmpRigidbody != null) {
            labObj.mass = tmpRigidbody.mass;
        } else {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position bounds are the desktop box shrunk by halfR on x and z only; y uses the desktop
        // bounds unchanged.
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

        // Two link-by slots share the mouth point named "LinkByCenterShiGuanKou". Each accepts one
        // link within -0.02..0.02 on x and z and -0.05..0.03 on y. UpdateLinkByPropertys writes
        // positions by index 0 and 1, so these two must stay first and in this order.
        Lab3D.LinkByProperty tmpLinkByProperty;
        tmpLinkByProperty = new Lab3D.LinkByProperty();
        tmpLinkByProperty.linkType = "linkByDiGai";
        tmpLinkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
        tmpLinkByProperty.maxLinkCount = 1;
        tmpLinkByProperty.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);
        tmpLinkByProperty.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(tmpLinkByProperty);

        tmpLinkByProperty = new Lab3D.LinkByProperty();
        tmpLinkByProperty.linkType = "linkByFennerelDian";
        tmpLinkByProperty.linkNameSW = "LinkByCenterShiGuanKou";
        tmpLinkByProperty.maxLinkCount = 1;
        tmpLinkByProperty.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);
        tmpLinkByProperty.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(tmpLinkByProperty);

        // Link-to slots are indexed by position in UpdateLinkToPropertys, and Update disables
        // index 0 when tilted, so adding or reordering slots shifts that behaviour.
        Lab3D.LinkToProperty tmpLinkToProperty;
        tmpLinkToProperty = new Lab3D.LinkToProperty();
        tmpLinkToProperty.linkType = "linkToFennerelDian";
        tmpLinkToProperty.linkNameSW = "LinkToCenter";
        tmpLinkToProperty.position = gameObject.transform.position;
        tmpLinkToProperty.yRevType = 2;
        // Gives this slot a symmetric y range that depends on size; the x and z ranges are left at
        // their defaults.
        SetLinkToRangeY(tmpLinkToProperty);
        tmpLinkToProperty.ryRevType = 1;
        tmpLinkToProperty.ry = 0;
        tmpLinkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(tmpLinkToProperty);

        tmpLinkToProperty = new Lab3D.LinkToProperty();
        tmpLinkToProperty.linkType = "linkToDiGai";
        tmpLinkToProperty.linkNameSW = "LinkToCenter";
        tmpLinkToProperty.position = gameObject.transform.position;
        tmpLinkToProperty.yRevType = 2;
        SetLinkToRangeY(tmpLinkToProperty);
        tmpLinkToProperty.ryRevType = 1;
        tmpLinkToProperty.ry = 0;
        tmpLinkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(tmpLinkToProperty);

        // Unlike the others, this slot is positioned at the object origin and is not checked by
        // collider trigger. UpdateTransFormForLink places the object at the linker position plus
        // relativePosition for this type.
        tmpLinkToProperty = new Lab3D.LinkToProperty();
        tmpLinkToProperty.linkType = "linkToC";
        tmpLinkToProperty.linkNameSW = "LinkToCenterShiGuanKou";
        tmpLinkToProperty.position = gameObject.transform.position;
        tmpLinkToProperty.xRevType = 1;
        tmpLinkToProperty.yRevType = 1;
        tmpLinkToProperty.zRevType = 1;
        tmpLinkToProperty.rangeMin = new Vector3(0, 0, 0);
        tmpLinkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(tmpLinkToProperty);

        tmpLinkToProperty = new Lab3D.LinkToProperty();
        tmpLinkToProperty.linkType = "linkToA";
        tmpLinkToProperty.linkNameSW = "LinkToCenter";
        // Starts at the linkToCenter child rather than the object origin. Each frame the slot is
        // moved back there in UpdateLinkToPropertys.
        tmpLinkToProperty.position = linkToCenter.transform.position;
        tmpLinkToProperty.yRevType = 2;
        SetLinkToRangeY(tmpLinkToProperty);
        tmpLinkToProperty.ryRevType = 1;
        tmpLinkToProperty.ry = 0;
        tmpLinkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(tmpLinkToProperty);

        Lab3D.AddTCBoxA(labObj, "LinkToCenter");

        // intDates[0] holds the z tilt angle. Start overwrites it from the transform, and Update
        // reads it for forced rotation and for enabling slot 0.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // Menu offset grows with the body width; a body at reference scale gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 11;
        // Eleven entries, but only 0 to 5, 9 and 10 get text here. Entries 6 to 8 keep a null
        // string and the int default state 0.
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];

        labObj.labMenu.strMenu[0] = "预热";
        // Entries 0 to 2 start at -1. Update's auto control only rewrites an entry that is not -1,
        // so these keep -1 unless other code changes them. Entries set to 2 here are never touched
        // by this class.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "启动";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "震荡停止";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "启动停止";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "撑稳";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "清空";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[9] = "滴加盐酸";
        labObj.labMenu.iMenuState[9] = 2;
        labObj.labMenu.strMenu[10] = "通针";
        labObj.labMenu.iMenuState[10] = 2;

        labObj.settingDialogName = "ShiGuanSettingDialog";

        // Start looks up the child free-object record in this same list, so that record must have
        // been registered before this Start runs.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Writes a symmetric y range from the size into both the public and underscore copies. For
    /// example, the 36.6 size gives -0.072..0.072. An unknown mlType returns early and leaves the
    /// previous values in place.
    /// </summary>
    void SetLinkToRangeY(Lab3D.LinkToProperty linkToProperty) {
        float rangeY;
        switch (mlType) {
            case "06.28mlSolidA":
                rangeY = 0.04f;
                break;
            case "10.85mlStandSolidA":
                rangeY = 0.048f;
                break;
            case "21.2mlSolidA":
                rangeY = 0.06f;
                break;
            case "36.6mlSolidA":
                rangeY = 0.072f;
                break;
            case "50.24mlStandSolidA":
                rangeY = 0.08f;
                break;
            case "100Ml":
                rangeY = 0.1f;
                break;
            default:
                return;
        }
        linkToProperty.rangeMin.y = -rangeY;
        linkToProperty.rangeMax.y = rangeY;
        linkToProperty._rangeMin.y = -rangeY;
        linkToProperty._rangeMax.y = rangeY;
    }

    void Start() {
        gmeFreeObject = Lab3D.GetChildGameObjectStartsWith(gameObject, "FreeObjectForShiGuan");

        // First pass matches the child GameObject to its registered record and links parent and
        // son containers in both directions.
        bool isFound = false;
        foreach (LabObject tmpLabObj in Lab3D.labObjs) {
            if (tmpLabObj.gmeObj == gmeFreeObject) {
                labObjFreeObject = tmpLabObj as LabObjectChem;
                labObjFreeObject.parentName = gameObject.name;
                labObjFreeObject.chemContainer.parentLabObj = labObj;
                labObj.chemContainer.sonLabObj = labObjFreeObject;
                isFound = true;
                break;
            }
        }

        // Fallback when no record owns the child GameObject. It takes a record already naming this
        // object as parent and starting with "FreeObjectForQiPu", then rebinds the child to it by
        // renaming the GameObject, setting gmeObj and handing the record to the child's
        // _FreeObjectForQiPu_S. If neither pass finds a record, labObjFreeObject stays null.
        if (!isFound) {
            foreach (LabObject tmpLabObj in Lab3D.labObjs) {
                if (tmpLabObj.parentName == labObj.name && tmpLabObj.name.StartsWith("FreeObjectForQiPu")) {
                    labObjFreeObject = tmpLabObj as LabObjectChem;
                    labObjFreeObject.chemContainer.parentLabObj = labObj;
                    labObj.chemContainer.sonLabObj = labObjFreeObject;
                    gmeFreeObject.name = labObjFreeObject.name;
                    labObjFreeObject.gmeObj = gmeFreeObject;
                    gmeFreeObject.GetComponent<_FreeObjectForQiPu_S>().labObj = tmpLabObj as LabObjectChem;
                    break;
                }
            }
        }

        psParticleSteam.Stop();

        // Unity reports localEulerAngles in 0 to 360, and the cast truncates toward zero.
        labObj.intDates[0] = (int)transform.localEulerAngles.z;

        // Ten profile rows, each pairing a value scaled by initMeshScaleY with one scaled by
        // initMeshScaleX. The first column climbs from 0.002 to 0.1991, and the second widens to
        // 0.0113 and then holds. The table must be filled before CreatInitMesh below reads it.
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

        // Two rows map a Y-scaled height to a volume; the last volume, 98 * initmlScale, also sets
        // fMaxV below.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98 * initmlScale;

        // Six rows pair an angle from 90 down to 30 with a volume rising from 0 to 98, scaled by
        // initmlScale; the third column is zero in every row.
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

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Symmetric rows: -105.1 and +105.1 with offsets of +0.0115 and -0.0115 scaled by X, and a
        // zero middle row.
        labObj.labRongQi.QDSolidStep[0, 0] = -105.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Update uses half of this y value as the height of the pivot for forced rotations.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Converts the last HVStep volume with a 1e-06 factor. For example, the 6.28 size gives 98
        // * 0.064 = 6.272, so fMaxV is about 6.27e-06.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.biRe_C = Lab3D.biRe_RongQi * labObj.mass;

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system is cached with its emission and shape modules and stopped. This
        // needs all four children found in Awake, or GetComponent is called on null.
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

        // Rebuilds the rotation from identity, then rotates by the stored Euler angles so the pose
        // matches what Awake recorded.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is set true in Awake, so this step requires a Rigidbody component on the
        // object.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Places the link slots at their child points, then runs one Update directly so meshes,
        // menus and links are set before the first rendered frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkToCollider")) {
            // Each enter adds an entry, so an object that enters twice is listed twice; each exit
            // removes only the first match.
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkToCollider")) {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++) {
                if (labObj.gmeLinkByColliders[i] == other.gameObject) {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update's Draw calls have placed the particle systems. The last argument is 0 for
    /// both bubble systems and 1 or 2 for the two dot systems.
    /// </summary>
    void LateUpdate() {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update() {
        // Every substance whose subWuTai equals "气体" is sent to the paired free object's container
        // with an amount of 1e+08. The returned index marks the substance there with iType 1, and
        // -1 logs an error.
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
            if (labObj.chemContainer.yp[i].subWuTai == "气体") {
                int index = LabRongQi.SendYPBySymbol(labObj.chemContainer.yp[i].symbol, labObj.chemContainer, labObjFreeObject.chemContainer, 1e+08f, true);
                if (index != -1) {
                    labObjFreeObject.chemContainer.iType[index] = 1;
                } else {
                    Debug.LogError("转移物质失败");
                }
            }
        }

        // Sealing is worked out again every frame. The loop stops at the first linked-by object
        // named "DaoGuanSai..." that itself has links, and marks the container sealed only if that
        // object is within 0.001 of the mouth point.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++) {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedByObj.name.StartsWith("DaoGuanSai") && linkedByObj.linkedBys.Count > 0) {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedByObj.gmeObj.transform.position) < 0.001f) {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Slot 0 may only be used while the stored angle is 0 or 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180) {
            labObj.linkToPropertys[0].isEnable = false;
        }

        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            // Entry 0 becomes 1 and is then forced to 0 if the container is sealed, pouring or
            // inverted, is linked by anything, or is linked to anything other than a single
            // "linkByA".
            if (labObj.labMenu.iMenuState[0] != -1) {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "linkByA") {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 1 is available only while the container is inverted or pouring.
            if (labObj.labMenu.iMenuState[1] != -1) {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[2] != -1) {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "linkByA") {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // Pouring overrides forced tilt to 180. Otherwise, when not shaking and the stored angle
        // is 0, -45 or -95 but forceDeg is more than 1 away from it, the object is reset to
        // identity and rotated about world z around a point halfway up qingDaoPoint.y. For
        // example, at scale 1 that pivot is 0.09955 above the origin.
        if (labObj.labRongQi.isQingDao) {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        } else if (labObj.labRongQi.isZhenDang == false) {
            int deg = labObj.intDates[0];
            if ((deg == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1)
                || (deg == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - (-45)) > 1)
                || (deg == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - (-95)) > 1)) {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = deg;
                Vector3 rotateCenterLocal = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 rotateCenter = gameObject.transform.TransformPoint(rotateCenterLocal);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, deg);
            }
        }

        // While held at -95 with nothing linked and no pour in progress, the liquid is cleared on
        // every frame.
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0) {
            labObj.chemContainer.ClearLiquid();
        }

        // Drawing runs after the angle is settled so meshes and bubbles match this frame's
        // rotation.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed container shows no steam; otherwise DrawZhengQi drives the steam system.
        if (labObj.chemContainer.isMiFeng) {
            psParticleSteam.Stop();
        } else {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // While dragged (layer "WuLiZuo" and mouseState 1) the body is put to sleep with zero
        // velocity. Otherwise the flags are restored and only vertical velocity is kept, so x and
        // z drift is dropped every frame.
        if (gameObject.layer == LayerMask.NameToLayer("WuLiZuo") && Lab3D.mouseState == 1) {
            if (tmpRigidbody != null) {
                tmpRigidbody.useGravity = false;
                tmpRigidbody.isKinematic = false;
                tmpRigidbody.Sleep();
                tmpRigidbody.velocity = new Vector3(0, 0, 0);
            }
        } else if (tmpRigidbody != null) {
            tmpRigidbody.useGravity = labObj.isUseGravity;
            tmpRigidbody.isKinematic = labObj.isKinematic;
            tmpRigidbody.WakeUp();
            tmpRigidbody.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are cast when the global flag is set or while the object is on the "WuLiZuo"
        // layer, and are off in every other case.
        if (Lab3D.isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else if (gameObject.layer == LayerMask.NameToLayer("WuLiZuo")) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake starts only when nothing links to this object and it is linked to nothing or to
        // a single "linkByA". Otherwise the request is cancelled at once.
        if (labObj.labRongQi.isZhenDang && isShaking == false) {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "linkByA"))) {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The pivot height comes from the first two characters of mlType times 0.0075. For
                // example, "21.2mlSolidA" gives 21 * 0.0075 = 0.1575, and "100Ml" reads "10".
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = GameObject.Instantiate(Resources.Load("LabPrefab/Shake/empty"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            } else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking) {
            // When lifeTimeZD has passed, the saved pose is written back and the pivot destroyed,
            // so the object returns exactly to where the shake began.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            } else {
                // Each frame the object is parented to the pivot, the pivot rotates, the object's
                // local rotation is zeroed, and it is unparented. Unparenting keeps the world
                // pose, so the object ends up swung around the pivot by currentRadZD.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD) {
                    // The angle ping-pongs between minRadZD and maxRadZD at speedZD per second,
                    // with boolZD giving the direction; values above 180 are first mirrored to
                    // negative.
                    if (labObj.labRongQi.currentRadZD > 180) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                } else {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // During a pour or a shake every link slot is disabled so nothing attaches mid-motion,
        // then all are re-enabled afterwards, except the first link target while tilted.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys) {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
                if (linkToProperty.linkType != "linkByA") {
                    linkToProperty.isEnable = false;
                }
            }
        } else {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys) {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
                linkToProperty.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180) {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Slots are moved to their child points, Lab3D resolves links, the transform snaps to
        // those links and is clamped. The slots are then repositioned again because snapping and
        // clamping may have moved the object.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys() {
        // Both link-by slots follow the mouth point; without that child the slots keep their
        // previous positions.
        if (linkByCenterShiGuanKou != null) {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Slot order must match the creation order in Awake: 0 "linkToFennerelDian", 1 "linkToDiGai", 2
    /// "linkToC" at the tube origin, 3 "linkToA"; slot 4 needs a fifth entry that Awake does not
    /// add.
    /// </summary>
    public void UpdateLinkToPropertys() {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink() {
        // While dragged, this arms the first-attach delay for "linkToA" and skips all snapping.
        if (gameObject.layer == LayerMask.NameToLayer("WuLiZuo") && Lab3D.mouseState == 1) {
            isFirstShiGuanJia = true;
            timeJiShi = 0f;
            return;
        }

        for (int i = 0; i < labObj.linkedTos.Count; i++) {
            if (labObj.linkedTos[i].linkType != "linkByA") {
                // Any link other than "linkByA" makes the body kinematic so physics cannot pull it
                // off the linker.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (labObj.linkedTos[i].linkType == "linkToC") {
                    labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition;
                } else if (labObj.linkedTos[i].linkType == "linkToA") {
                    // On a first attach, positions are left alone until 2.8 seconds have
                    // accumulated and the linker sits within 0.001 of the point 4/3 of the way
                    // from the origin to linkToCenter. After that the object snaps so that point
                    // lies on the linker; for a linkToCenter 0.03 above the origin, the object
                    // sits 0.04 below the linker.
                    if (isFirstShiGuanJia) {
                        if (timeJiShi < 2.8f) {
                            timeJiShi += Time.deltaTime;
                        } else if (Vector3.Distance(labObj.linkedTos[i].linkByProperty.position, base.transform.position + (linkToCenter.transform.position - base.transform.position) * 4 / 3) < 0.001f) {
                            isFirstShiGuanJia = false;
                        }
                    } else {
                        labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position - (linkToCenter.transform.position - base.transform.position) * 4 / 3;
                    }
                } else {
                    // Other link types place the object so that linkToCenter, converted to a world
                    // offset by TransformVector, lands at the linker position plus
                    // relativePosition.
                    labObj.gmeObj.transform.position = labObj.linkedTos[i].linkByProperty.position + labObj.linkedTos[i].relativePosition - 
                        base.gameObject.transform.TransformVector( linkToCenter.transform.localPosition);
                }
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer("WuLiZuo") || labObj.linkedTos.Count == 1) {
                GameObject otherGmeObj = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherGmeObj.transform.position.z);
            }
        }
    }
}
