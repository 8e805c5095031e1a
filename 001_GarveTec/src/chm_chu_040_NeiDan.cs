/*
 * Sets up and runs one lab vessel, a MonoBehaviour whose capacity variant is picked from the
 * GameObject's name prefix. Awake finds child objects by name, builds a LabObjectChem with its
 * limits and its mouth link point, and registers it in Lab3D.labObjs. Start fills the labRongQi
 * profile, volume and pour tables, which are scaled by the body's scale and the capacity. It also
 * caches the particle systems and resets the transform. Update runs the per-frame work in a fixed
 * order, ending with link placement and position fixes. LateUpdate corrects the four particle
 * systems afterwards.
 */
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_chu_040_NeiDan : MonoBehaviour {
    /// <summary>
    /// Transform saved when a shake starts and put back when it ends, because the shake moves the
    /// vessel through a temporary parent.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Temporary parent object created for a shake and destroyed when the shake ends; null when no
    /// shake is running.
    /// </summary>
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh; //指向液体部分的 Game Object
    /// <summary>
    /// Ratio of the body's local X scale to 0.024, so a body scaled to 0.048 gives 2 and every
    /// X-based profile value doubles.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the 98ml variant: 10.85 / 98.125 ≈ 0.1106 for the 10ml prefab and
    /// exactly 1 for the 98ml one.
    /// </summary>
    private float initmlScale;

    private GameObject gmeGasMesh;  //指向气体部分的 Game Object
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;

    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Two-digit capacity text such as "21ml"; Update parses its first two characters to set the
    /// shake height.
    /// </summary>
    string mlType;
    /// <summary>
    /// Capacity figure chosen by the name prefix; stays 0 if no prefix matches.
    /// </summary>
    private float fml;
    /// <summary>
    /// Inset applied to the desktop X and Z bounds; every variant sets it to 0.03.
    /// </summary>
    private float halfR;
    private float startTimeZD; //开始转动的时间

    /// <summary>
    /// True from the frame a shake parent is created until the shake's lifetime runs out.
    /// </summary>
    private bool isShaking = false;

	void Awake () {
		gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "pao");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "doTaoAB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "bodyCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanKou");

        // The prefix picks the variant, and the object is renamed with the global counter. With
        // ObjNameNO at 7, a "NeiDan10ml" clone becomes "NeiDan10ml_7" and the counter moves to 8.
        // If no prefix matches, the name is kept and mlType stays null, so the switch below logs
        // an error.
        if (name.StartsWith("NeiDan06ml")){
            mlType = "06ml";
            fml = 6.28f;
            name = "NeiDan06ml_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("NeiDan10ml")){
            mlType = "10ml";
            fml = 10.85f;
            name = "NeiDan10ml_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("NeiDan21ml")){
            mlType = "21ml";
            fml = 21.2f;
            name = "NeiDan21ml_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("NeiDan36ml")){
            mlType = "36ml";
            fml = 36.6f;
            name = "NeiDan36ml_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("NeiDan50ml")){
            mlType = "50ml";
            fml = 50.24f;
            name = "NeiDan50ml_" + Lab3D.ObjNameNO++;
        } else if (name.StartsWith("NeiDan98ml")){
            mlType = "98ml";
            fml = 98.125f;
            name = "NeiDan98ml_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "guShuiMian");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gasMesh");

        // The 0.024 and 0.02146 divisors are the body scales at which the profile tables below are
        // used unscaled.
        initMeshScaleX = gmeBody.transform.localScale.x / (0.024f);
        initMeshScaleY = gmeBody.transform.localScale.y / (0.02146f);

        initmlScale = fml/98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "faMianFenMo");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "fenMoDH");

        // Ten particle-mesh children are looked up by the prefix "KongQiFenMo" followed by 0 to 9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i=0; i<10; i++){
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "KongQiFenMo" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented above, so subtracting 1 gives the number used in the
        // new name.
        labObj.showName = string.Concat("PingZi04 ", Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // A switch on a null mlType falls to default, which leaves prefabName, type and halfR
        // unset.
        switch (mlType){
        case "06ml":
            labObj.prefabName = "NeiDan06ml";
            labObj.type = "ping";
            halfR = 0.03f;
            break;
        case "10ml":
            labObj.prefabName = "NeiDan10ml";
            labObj.type = "da";
            halfR = 0.03f;
            break;
        case "21ml":
            labObj.prefabName = "NeiDan21ml";
            labObj.type = "fennerel";
            halfR = 0.03f;
            break;
        case "36ml":
            labObj.prefabName = "NeiDan36ml";
            labObj.type = "ling";
            halfR = 0.03f;
            break;
        case "50ml":
            labObj.prefabName = "NeiDan50ml";
            labObj.type = "gas";
            halfR = 0.03f;
            break;
        case "98ml":
            labObj.prefabName = "NeiDan98ml";
            labObj.type = "solid";
            halfR = 0.03f;
            break;
        default:
            Debug.LogError("Unknown mlType");
            break;
        }

        // Snapshot of the spawn transform; Start puts the object back to this before it runs the
        // first Update.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass is copied from the Rigidbody when there is one, and otherwise defaults to 1.
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null){
            labObj.mass = body.mass;
        } else {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The X and Z bounds are pulled in by halfR on each side, while Y uses the desktop range
        // as is. A desktopMin.x of -1 becomes -0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0 , 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // One "kou" link slot, matched by names starting "ShiGuanKou", takes at most one partner
        // inside a box of ±0.02 in X and Z and -0.05 to 0.03 in Y. Its position is refreshed every
        // frame from the mouth child.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = "kou";
        linkBy.linkNameSW = "ShiGuanKou";
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);

        Lab3D.AddTCBoxA(labObj, "bodyCenter");
        // Slot 0 of intDates holds the stored tilt angle that Update reads. It starts at 0 here,
        // and Start sets it to 90 after the first Update.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = false;

        // Registering here makes the object visible to Lab3D lookups, such as FindLabObjectByGuid,
        // before any Start runs.
        Lab3D.labObjs.Add(labObj);
    }

	void Start () {
        psParticleSteam.Stop();

        // HRStep holds ten pairs. The first value of each pair scales with initMeshScaleY and the
        // second with initMeshScaleX, so the mesh profile follows the body's scale.
        labObj.labRongQi.HRCount = 10;
        float degStep = 3;
        labObj.labRongQi.degStep = degStep;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep [0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep [0, 1] = 0.0031f * initMeshScaleX;

        labObj.labRongQi.HRStep [1, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep [1, 1] = 0.0062f * initMeshScaleX;

        labObj.labRongQi.HRStep [2, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep [2, 1] = 0.0075f * initMeshScaleX;

        labObj.labRongQi.HRStep [3, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep [3, 1] = 0.0085f * initMeshScaleX;

        labObj.labRongQi.HRStep [4, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep [4, 1] = 0.00935f * initMeshScaleX;

        labObj.labRongQi.HRStep [5, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep [5, 1] = 0.01f * initMeshScaleX;

        labObj.labRongQi.HRStep [6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep [6, 1] = 0.0106f * initMeshScaleX;

        labObj.labRongQi.HRStep [7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep [7, 1] = 0.0111f * initMeshScaleX;

        labObj.labRongQi.HRStep [8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep [8, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.HRStep [9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep [9, 1] = 0.0113f * initMeshScaleX;

        // Called once all ten HRStep rows are filled, and before the volume and pour tables below
        // are built.
        labObj.labRongQi.CreatInitMesh(true,true,true);

        // Two volume rows; the last row's second value is 98 × initmlScale. That gives 98 for the
        // 98ml prefab and about 98 × 0.064 ≈ 6.27 for the 06ml one.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep [0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep [0, 1] = 0;

        labObj.labRongQi.HVStep [1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep [1, 1] = 98 * initmlScale;

        // Six pour rows. The first column falls from 90 to 30, the second grows from 0 to 98 ×
        // initmlScale, and the third is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount,3];

        labObj.labRongQi.QDStep [0, 0] = 90;
        labObj.labRongQi.QDStep [0, 1] = 0;
        labObj.labRongQi.QDStep [0, 2] = 0;

        labObj.labRongQi.QDStep [1, 0] = 85;
        labObj.labRongQi.QDStep [1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep [1, 2] = 0;

        labObj.labRongQi.QDStep [2, 0] = 80;
        labObj.labRongQi.QDStep [2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep [2, 2] = 0;

        labObj.labRongQi.QDStep [3, 0] = 75;
        labObj.labRongQi.QDStep [3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep [3, 2] = 0;

        labObj.labRongQi.QDStep [4, 0] = 70;
        labObj.labRongQi.QDStep [4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep [4, 2] = 0;

        labObj.labRongQi.QDStep [5, 0] = 30;
        labObj.labRongQi.QDStep [5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep [5, 2] = 0;

        // Three rows that are symmetric about the middle row: -95.1 and 95.1 pair with plus and
        // minus 0.0115 × initMeshScaleX, and the middle row is zero.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];

        labObj.labRongQi.QDSolidStep [0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep [0, 1] = 0.0115f * initMeshScaleX;

        labObj.labRongQi.QDSolidStep [1, 0] = 0;
        labObj.labRongQi.QDSolidStep [1, 1] = 0;

        labObj.labRongQi.QDSolidStep [2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep [2, 1] = -0.0115f * initMeshScaleX;

        // qingDaoPoint.y is also used by Update, which rotates the vessel about the local point
        // (0, qingDaoPoint.y / 2, 0) when it forces a tilt.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // The container limit is the last HVStep volume times 1e-6, for example 98 × 1e-6 for the
        // 98ml prefab. initGasDX runs only after this is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep [labObj.labRongQi.HVCount -1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each particle system, the emission and shape modules are cached, and the system is
        // stopped until the drawing code starts it.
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

        // Rotation is reset to identity and then the saved Euler angles are applied, so any
        // rotation left from before Start is discarded.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
		Lab3D.FixVelocity (labObj);

        // Link points are refreshed and one Update runs now so the vessel is positioned before its
        // first normal frame. The tilt slot is set to 90 only after that, so the first Update
        // still sees 0.
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
        Update ();

        labObj.intDates[0] = 90;
	}

    /// <summary>
    /// Only colliders on the "ZuoBiao3D" layer are tracked. Each enter adds one entry, even for an
    /// object already listed.
    /// </summary>
    void OnTriggerEnter(Collider other){
        if (other.gameObject.layer == LayerMask.NameToLayer("ZuoBiao3D")){
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other){
        if (other.gameObject.layer != LayerMask.NameToLayer("ZuoBiao3D")){
            return;
        }

        // Only the first matching entry is removed, so an object that entered twice stays listed
        // once.
        for (int i=0; i<labObj.gmeLinkByColliders.Count; i++){
            if (labObj.gmeLinkByColliders[i] == other.gameObject){
                labObj.gmeLinkByColliders.RemoveAt(i);
                return;
            }
        }
    }

    /// <summary>
    /// The four particle systems are corrected after Update has moved the vessel; the last argument
    /// is 0, 0, 1 and 2 for the four calls.
    /// </summary>
    void LateUpdate () {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition,0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB,labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

	void Update () {
        // The seal flag is recomputed each frame. Only the first linked object whose name starts
        // with "SaiZi" and which has links of its own is checked. It seals the vessel if it lies
        // within 0.001 of the mouth point.
        labObj.chemContainer.isMiFeng = false;
        for (int i=0; i<labObj.linkedBys.Count; i++) {
            LabObject linkedBy = Lab3D.FindLabObjectByGuid (labObj.linkedBys [i].linkByGuid);
            if (linkedBy.name.StartsWith ("SaiZi") && linkedBy.linkedBys.Count > 0) {
                if (Vector3.Distance (linkByCenterShiGuanKou.transform.position, linkedBy.gmeObj.transform.position) < 0.001f) {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Any stored tilt other than 0 or 180 turns off the first link-to property, and nothing
        // here turns it back on. The link block near the end of Update re-enables it later in the
        // same frame when the vessel is not pouring or shaking.
        if (labObj.intDates [0] != 0 && labObj.intDates [0] != 180) {
            labObj.linkToPropertys [0].isEnable = false;
        }

        // Awake sets isMenuEnable to false, so this block runs only if it is turned on later. A
        // state of -1 leaves that slot alone; otherwise the slot gets 1, and each blocking
        // condition lowers it to 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            if (labObj.labMenu.iMenuState [0] != -1) {
                labObj.labMenu.iMenuState [0] = 1;
                if (labObj.chemContainer.isMiFeng) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
                if (labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
                if (labObj.linkedBys.Count > 0) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
                // A single link-to blocks the slot unless it is a hinge, so only a free vessel or
                // one on a hinge keeps slot 0 at 1.
                if ((labObj.linkedTos.Count == 1) && (labObj.linkedTos [0].linkType != "hinge")) {
                    labObj.labMenu.iMenuState [0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState [1] != -1) {
                labObj.labMenu.iMenuState [1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState [1] = 0;
                }
            }

            if (labObj.labMenu.iMenuState [2] != -1) {
                labObj.labMenu.iMenuState [2] = 1;
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState [2] = 0;
                }
                if ((labObj.linkedTos.Count == 1) && (labObj.linkedTos [0].linkType != "hinge")) {
                    labObj.labMenu.iMenuState [2] = 0;
                }
            }
        }

        // Pouring overrides any stored tilt by fixing forceDeg at 180. Otherwise, unless a shake
        // is running, a stored tilt of 0, -45 or -95 is enforced once forceDeg is more than 1
        // degree away from it.
        if (labObj.labRongQi.isQingDao) {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        } else if (!labObj.labRongQi.isZhenDang) {
            // For example, with a stored -45 and forceDeg at 0 the gap is 45, so the vessel snaps.
            // With forceDeg at -44.5 the gap is 0.5 and nothing happens.
            if ((labObj.intDates [0] == 0 && Mathf.Abs (labObj.labRongQi.forceDeg) > 1)
                || (labObj.intDates [0] == -45 && Mathf.Abs (labObj.labRongQi.forceDeg - -45) > 1)
                || (labObj.intDates [0] == -95 && Mathf.Abs (labObj.labRongQi.forceDeg - -95) > 1)) {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates [0];

                // The vessel turns about a point halfway up the pour point's height. The current Z
                // angle is undone around that point, the rotation is cleared, and then the stored
                // angle is applied around the same point.
                Vector3 localCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                Vector3 rotateCenter = gameObject.transform.TransformPoint(localCenter);
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -(labObj.gmeObj.transform.eulerAngles).z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates [0]);
            }
        }

        // At -95 with nothing linked into the mouth and no pour in progress, the liquid is
        // emptied.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0) {
            labObj.chemContainer.ClearLiquid ();
        }

        // The liquid, gas, solid, bubble and dot meshes are redrawn before pouring and overflow
        // are handled, so those handlers act on this frame's drawn state.
        labObj.labRongQi.DrawAll (labObj, ref gmeLiquidMesh,ref gmeGasMesh,ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao (labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian (labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam is stopped while the vessel is sealed and otherwise left to DrawZhengQi.
        if (labObj.chemContainer.isMiFeng) {
            psParticleSteam.Stop ();
        } else {
            labObj.labRongQi.DrawZhengQi (psParticleSteam);
        }

        labObj.labRongQi.DealQingDao (labObj, 0);
        labObj.labRongQi.DealYiChu (labObj);

        // While the object is locked and mouseState is 1, the body is frozen: no gravity, not
        // kinematic, put to sleep, with zero velocity. Otherwise the configured flags are
        // restored, the body is woken, and X and Z velocity are cleared while Y is kept.
        if (gameObject.layer == LayerMask.NameToLayer("ModelLock") && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep ();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        } else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp ();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows when the global flag is set or the object is on the "ModelLock"
        // layer, and not otherwise.
        if (Lab3D.isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        } else if (gameObject.layer == LayerMask.NameToLayer("ModelLock")) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        } else {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // A shake starts only when nothing is linked into the vessel and it has no link-to or just
        // one hinge. Otherwise the request is cancelled. A 21ml vessel gets its shake parent 21 ×
        // 0.0075 = 0.1575 above its position, and a 06ml one gets it 0.045 above.
        if (labObj.labRongQi.isZhenDang && !isShaking) {
            if ((labObj.linkedBys.Count == 0) && ((labObj.linkedTos.Count == 0) || ((labObj.linkedTos.Count == 1) && (labObj.linkedTos [0].linkType == "hinge")))) {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("MengTianJiaXingShan"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;

                isShaking = true;
                startTimeZD = Time.time;
            } else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking) {
            // Once lifeTimeZD seconds have passed, the saved transform is restored and the shake
            // parent is destroyed. The vessel was already unparented at the end of the previous
            // frame.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy (gmeShake);
                labObj.labRongQi.isZhenDang = false;
            } else {
                // Each frame the vessel is parented, the parent's Z angle is stepped, the local
                // angles are zeroed and the vessel is unparented again. This carries the vessel
                // along the swing without leaving it parented between frames.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD) {
                    // A current angle above 180 is negated before stepping.
                    if (labObj.labRongQi.currentRadZD > 180) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }

                    // The angle climbs by speedZD × deltaTime up to maxRadZD, then reverses and
                    // falls to minRadZD, and so on. With speedZD 100 and a 0.02 s frame, each step
                    // is 2 degrees.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    } else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                } else {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    } else {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }

                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every link-by point and every non-hinge link-to point is
        // disabled; otherwise all of them are enabled again. This is the step that re-enables the
        // link-to slot turned off earlier for tilts other than 0 and 180.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
            foreach (Lab3D.LinkByProperty a in labObj.linkByPropertys) {
                a.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys) {
                if (a.linkType != "hinge") {
                    a.isEnable = false;
                }
            }
        } else {
            foreach (Lab3D.LinkByProperty a in labObj.linkByPropertys) {
                a.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys) {
                a.isEnable = true;
            }
        }

        // The link points are refreshed before the links are resolved and the vessel is placed.
        // They are refreshed again after FixPosition, because the placement and clamping may have
        // moved the vessel.
        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink ();

        Lab3D.FixPosition (labObj);
        Lab3D.FixVelocity (labObj);

        UpdateLinkByPropertys ();
        UpdateLinkToPropertys ();
	}

    /// <summary>
    /// The mouth position is copied only when the "ShiGuanKou" child exists, and always into
    /// link-by slot 0.
    /// </summary>
    public void UpdateLinkByPropertys () {
        if (linkByCenterShiGuanKou != null){
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Link-to slot 0 tracks the "bodyCenter" child's world position.
    /// </summary>
    public void UpdateLinkToPropertys () {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// The vessel is not placed while it is locked and mouseState is 1, matching the frozen
    /// Rigidbody case in Update.
    /// </summary>
    public void UpdateTransFormForLink () {
        if (gameObject.layer == LayerMask.NameToLayer("ModelLock") && Lab3D.mouseState == 1) {
            return;
        }

        // Non-hinge links make the body kinematic and place the vessel at the partner's point plus
        // the stored offset. For links other than "insert", the world-space offset of the body
        // center is also subtracted, so the center rather than the pivot lands on the point. A
        // hinge only copies the partner's Z, and only when the vessel is locked or has exactly one
        // link-to.
        foreach (Lab3D.LinkedTo a in labObj.linkedTos) {
            if (a.linkType != "hinge") {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (a.linkType == "insert") {
                    labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
                } else {
                    labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition - gameObject.transform.TransformVector (linkToCenter.transform.localPosition);
                }
            } else if (labObj.gmeObj.layer == LayerMask.NameToLayer("ModelLock") || labObj.linkedTos.Count == 1) {
                if (Lab3D.FindLabObjectByGuid (a.guid) != null) {
                    GameObject gmeLinkTo = Lab3D.FindLabObjectByGuid (a.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3 (
                        labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkTo.transform.position.z);
                }
            }
        }
    }
}
