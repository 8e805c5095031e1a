/*
 * Sets up one container object in a 3D chemistry lab scene and drives it every frame. Awake reads
 * the size from the GameObject's name prefix, renames the object with Lab3D's shared counter,
 * builds a LabObjectChem with desktop bounds and link definitions, and registers it in
 * Lab3D.labObjs. Start then fills labRongQi's geometry and volume tables, scaled to the body mesh,
 * wires up the particle systems and puts the object back at its recorded pose. Each Update works
 * out the sealed state, menu states, forced tilt, drawing, pouring and shaking, then re-syncs link
 * anchors and clamps position and velocity. LateUpdate passes each particle system to
 * LabRongQi.PSXiuZheng once the Update calls are done.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class chm_chu_070_NeiDan : MonoBehaviour {
    /// <summary>
    /// World pose saved when shaking starts and put back when it ends, so the shake object's motion
    /// leaves no lasting offset.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;

    GameObject gmeBody;
    GameObject linkToCenter, linkByCenterShiGuanKou;
    GameObject gmeShake;
    GameObject gmeLiquidMesh;
    float initMeshScaleX;
    float initMeshScaleY;
    /// <summary>
    /// Ratio of fml to the 98.125 reference, used to scale every volume entry in Start's tables.
    /// </summary>
    float initmlScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;   // gme particle system qi pao
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB; // gme particle system fennerel dian

    
    LabObjectChem labObj;
    string mlType;
    float fml;
    /// <summary>
    /// Inset from the desktop edges on x and z when the position limits are built; it stays 0 if
    /// the name matches no known prefix.
    /// </summary>
    float halfR;
    float startTimeZD;
    /// <summary>
    /// Local flag for a shake in progress. It is kept apart from labRongQi.isZhenDang, which only
    /// requests a shake, so the shake object is created once per request.
    /// </summary>
    bool isShaking;

    /// <summary>
    /// Every value written here is later read by Start and Update, so this setup must complete
    /// first. The name prefix picks mlType and fml; the later switch and if chains all key off
    /// mlType.
    /// </summary>
    void Awake()
    {
        Rigidbody rb;
        Lab3D.LinkByProperty l;
        Lab3D.LinkToProperty t;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeBody");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmePSFennerelDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "Neidan");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "chm_chu_090_MoCaPian");

        // Lab3D.ObjNameNO is post-incremented, so the new name takes the current counter value and
        // the shared counter moves on. If the counter is 5, the object becomes "NeiDan06ml_5" and
        // the counter becomes 6. If no prefix matches, mlType stays null, fml stays 0 and the name
        // is left unchanged.
        if (gameObject.name.StartsWith("NeiDan06ml"))
        {
            mlType = "06ml";
            fml = 6.28f;
            gameObject.name = "NeiDan06ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NeiDan10ml"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "NeiDan10ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NeiDan20ml"))
        {
            mlType = "20ml";
            fml = 21.2f;
            gameObject.name = "NeiDan20ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NeiDan36ml"))
        {
            mlType = "36ml";
            fml = 36.6f;
            gameObject.name = "NeiDan36ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NeiDan50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "NeiDan50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("NeiDan98ml"))
        {
            mlType = "98ml";
            fml = 98.125f;
            gameObject.name = "NeiDan98ml_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeLiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeGasMesh");

        // Factors that compare the body's scale with the scale the Start tables were written for.
        // A body scaled 0.048 on x gives initMeshScaleX = 2, which doubles every x-based entry.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Example: for "06ml", 6.28 / 98.125 ≈ 0.064, so the top volume entry 98 in Start becomes
        // about 6.27.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshFenMo");
        // Looks up ten child objects with the numbered prefixes 0 to 9. DrawAll receives this
        // array by reference.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int j = 0; j < 10; j++)
            gmeSolidMeshKeLi[j] = Lab3D.GetChildGameObjectStartsWith(gameObject, "gmeSolidMeshKeLi" + j);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Subtracting 1 undoes the post-increment above, so the display number matches the suffix
        // in the object name.
        labObj.showName = "内胆" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // A null or unknown mlType falls to default and only logs an error. prefabName and type
        // are then never set, and halfR stays 0.
        switch (mlType)
        {
            case "06ml":
                labObj.prefabName = "chm_chu_070_NeiDan06ml";
                labObj.type = "NEIDAN06";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "chm_chu_070_NeiDan10ml";
                labObj.type = "NEIDAN10";
                halfR = 0.03f;
                break;
            case "20ml":
                labObj.prefabName = "chm_chu_070_NeiDan20ml";
                labObj.type = "NEIDAN20";
                halfR = 0.03f;
                break;
            case "36ml":
                labObj.prefabName = "chm_chu_070_NeiDan36ml";
                labObj.type = "NEIDAN36";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "chm_chu_070_NeiDan50ml";
                labObj.type = "NEIDAN50";
                halfR = 0.03f;
                break;
            case "98ml":
                labObj.prefabName = "chm_chu_070_NeiDan98ml";
                labObj.type = "NEIDAN98";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("chm_chu_070_NeiDan: unknown mlType");
                break;
        }

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Copies the Rigidbody mass when one exists and uses 1 otherwise. Start and Update later
        // call GetComponent<Rigidbody>() again without this null check.
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
            labObj.mass = rb.mass;
        else
            labObj.mass = (1);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed box is the desktop box shrunk by halfR on x and z. y is not inset.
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

        
        // Entry 0 of linkByPropertys. UpdateLinkByPropertys moves its position to the MoCaPian
        // child every frame. It allows one link within the given offset box around that point.
        l = new Lab3D.LinkByProperty();
        l.linkType = "上吸";
        l.linkNameSW = "chm_chu_090_MoCaPian";
        l.maxLinkCount = 1;
        l.rangeMin.x = -0.02f;
        l.rangeMax.x = 0.02f;
        l.rangeMin.y = -0.05f;
        l.rangeMax.y = 0.03f;
        l.rangeMin.z = -0.02f;
        l.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(l);

        
        // Entry 0 of linkToPropertys, of type "外部链接". Its y half-range grows with size, from ±0.04
        // for 06ml up to ±0.1 for 98ml. While intDates[0] is neither 0 nor 180, Update disables
        // this entry.
        t = new Lab3D.LinkToProperty();
        t.linkType = "外部链接";
        t.linkNameSW = "Neidan";
        t.position = gameObject.transform.position;
        t.yRevType = 2;
        // If mlType matched none of the branches, the y ranges below keep the defaults of
        // LinkToProperty.
        if (mlType == "06ml")
        {
            t.rangeMin.y = -0.04f;
            t.rangeMax.y = 0.04f;
            t._rangeMin.y = -0.04f;
            t._rangeMax.y = 0.04f;
        }
        else if (mlType == "10ml")
        {
            t.rangeMin.y = -0.048f;
            t.rangeMax.y = 0.048f;
            t._rangeMin.y = -0.048f;
            t._rangeMax.y = 0.048f;
        }
        else if (mlType == "20ml")
        {
            t.rangeMin.y = -0.06f;
            t.rangeMax.y = 0.06f;
            t._rangeMin.y = -0.06f;
            t._rangeMax.y = 0.06f;
        }
        else if (mlType == "36ml")
        {
            t.rangeMin.y = -0.072f;
            t.rangeMax.y = 0.072f;
            t._rangeMin.y = -0.072f;
            t._rangeMax.y = 0.072f;
        }
        else if (mlType == "50ml")
        {
            t.rangeMin.y = -0.08f;
            t.rangeMax.y = 0.08f;
            t._rangeMin.y = -0.08f;
            t._rangeMax.y = 0.08f;
        }
        else if (mlType == "98ml")
        {
            t.rangeMin.y = -0.1f;
            t.rangeMax.y = 0.1f;
            t._rangeMin.y = -0.1f;
            t._rangeMax.y = 0.1f;
        }
        t.ryRevType = 1;
        t.ry = 0;
        t.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(t);

        // Entry 1 of linkToPropertys, of type "内部链接". It uses the same size-based y ranges as
        // entry 0.
        t = new Lab3D.LinkToProperty();
        t.linkType = "内部链接";
        t.linkNameSW = "Neidan";
        t.position = gameObject.transform.position;
        t.yRevType = 2;
        if (mlType == "06ml")
        {
            t.rangeMin.y = -0.04f;
            t.rangeMax.y = 0.04f;
            t._rangeMin.y = -0.04f;
            t._rangeMax.y = 0.04f;
        }
        else if (mlType == "10ml")
        {
            t.rangeMin.y = -0.048f;
            t.rangeMax.y = 0.048f;
            t._rangeMin.y = -0.048f;
            t._rangeMax.y = 0.048f;
        }
        else if (mlType == "20ml")
        {
            t.rangeMin.y = -0.06f;
            t.rangeMax.y = 0.06f;
            t._rangeMin.y = -0.06f;
            t._rangeMax.y = 0.06f;
        }
        else if (mlType == "36ml")
        {
            t.rangeMin.y = -0.072f;
            t.rangeMax.y = 0.072f;
            t._rangeMin.y = -0.072f;
            t._rangeMax.y = 0.072f;
        }
        else if (mlType == "50ml")
        {
            t.rangeMin.y = -0.08f;
            t.rangeMax.y = 0.08f;
            t._rangeMin.y = -0.08f;
            t._rangeMax.y = 0.08f;
        }
        else if (mlType == "98ml")
        {
            t.rangeMin.y = -0.1f;
            t.rangeMax.y = 0.1f;
            t._rangeMin.y = -0.1f;
            t._rangeMax.y = 0.1f;
        }
        t.ryRevType = 1;
        t.ry = 0;
        t.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(t);

        // Entry 2 of linkToPropertys, of type "轴吸". It targets "NeiDanJia" and does not use
        // trigger checks. UpdateLinkToPropertys anchors it at the object's own position rather
        // than at linkToCenter.
        t = new Lab3D.LinkToProperty();
        t.linkType = "轴吸";
        t.linkNameSW = "NeiDanJia";
        t.position = gameObject.transform.position;
        t.xRevType = 1;
        t.yRevType = 1;
        t.zRevType = 1;
        t.rangeMin = new Vector3(0f, 0f, 0f);
        t.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(t);

        // labObj.intDates[0] holds the target tilt angle read in Update. It starts at 0 here, and
        // Start sets it to 90.
        Lab3D.AddTCBoxA(labObj, "Neidan");
        labObj.intDates.Add(0);
        labObj.isMenuEnable = false;
        Lab3D.labObjs.Add(labObj);
    }
    
    /// <summary>
    /// Runs after every Awake, so labObj and the child references already exist. psParticleSteam is
    /// a public field and must be assigned before this point.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();

        // Ten rows of two values each. Column 0 is scaled by the y factor and column 1 by the x
        // factor. CreatInitMesh, called next, follows this fill.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY; labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY; labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY; labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY; labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY; labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY; labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY; labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY; labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY; labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY; labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two points that map a y value to a volume: 0 at the bottom, and 98 × initmlScale at
        // 0.198 × initMeshScaleY.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY; labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY; labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85f; labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale; labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80f; labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale; labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75f; labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale; labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70f; labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale; labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f; labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale; labObj.labRongQi.QDStep[5, 2] = 0f;

        // Three rows of two values, with column 1 scaled by the x factor. The first and third rows
        // mirror each other in sign.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f; labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f; labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // fMaxV is the last HVStep volume times 1e-6. For "98ml" that is 98 × 1 × 1e-6 = 9.8e-5;
        // for "06ml" it is about 6.27e-6. initGasDX is called after it is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Each particle system's emission and shape modules are cached on labRongQi, and the
        // system is stopped. Drawing code starts them again when it needs them.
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

        // Rebuilds the pose from the values Awake recorded. The rotation is reset to identity
        // first so that Rotate applies eulerAngles0 exactly once.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody) 
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the starting pose and velocity to the limits set in Awake before the first link
        // update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Link anchors are refreshed before the direct Update call so it works from current
        // positions. That call runs while intDates[0] is still the 0 added in Awake; only
        // afterwards is it set to 90.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
        labObj.intDates[0] = 90;
    }

    /// <summary>
    /// Only objects on the "实验物体" layer are tracked. Each enter adds one list entry, even when that
    /// object is already listed.
    /// </summary>
    void OnTriggerEnter(Collider other)
    { 
        if(other.gameObject.layer == LayerMask.NameToLayer("实验物体"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so every enter needs its own exit to balance the
    /// list.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        int i;
        if (other.gameObject.layer != LayerMask.NameToLayer("实验物体")) return;
        for (i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            if (labObj.gmeLinkByColliders[i] == other.gameObject)
            {
                labObj.gmeLinkByColliders.RemoveAt(i);
                break;
            }
    }


    /// <summary>
    /// Runs after all Update calls in the frame, so each particle system is handled against the
    /// transform this object's Update has already set.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    
    /// <summary>
    /// The order of steps matters: the sealed state and tilt are set before drawing; pouring and
    /// overflow run after drawing; shaking comes before the link rebuild; and the link anchors are
    /// refreshed both before and after the position fix.
    /// </summary>
    void Update()
    {
        int i;
        LabObject linkedByObj;
        Rigidbody rb;

        // Sealed only if the first linked "MoCaPian" object that has its own linkedBys sits within
        // 0.001 of the MoCaPian child anchor. The loop stops at that first candidate whether or
        // not it is close enough.
        labObj.chemContainer.isMiFeng = false;
        for (i = 0; i < labObj.linkedBys.Count; i++)
        {
            linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if ((linkedByObj.name.StartsWith("MoCaPian")) && (linkedByObj.linkedBys.Count > 0))
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedByObj.gmeObj.transform.position) < 0.001f)
                    labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // The "外部链接" entry stays enabled only while intDates[0] is 0 or 180. The enable pass later
        // in this method can set it back to true.
        if ((labObj.intDates[0] != 0) && (labObj.intDates[0] != 180))
            labObj.linkToPropertys[0].isEnable = false;

        // A menu slot holding -1 is left untouched. Any other slot is set to 1 and then to 0 by
        // each blocking condition that applies.
        if ((labObj.isMenuEnable) && (labObj.isMenuAutoControl))
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0) labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[0] = 0;
                if ((labObj.linkedTos.Count == 1) && (labObj.linkedTos[0].linkType != "不模拟")) labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if ((!labObj.labRongQi.isDaoZhi) && (!labObj.labRongQi.isQingDao)) labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) labObj.labMenu.iMenuState[2] = 0;
                if ((labObj.linkedTos.Count == 1) && (labObj.linkedTos[0].linkType != "不模拟")) labObj.labMenu.iMenuState[2] = 0;
            }
        }

        // While pouring, the tilt is not forced and forceDeg is set to 180. Otherwise, unless
        // shaking, intDates[0] decides the tilt.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Only the targets 0, -45 and -95 are forced, and only when forceDeg is more than 1
            // degree away. With intDates[0] at 90, none of these cases matches.
            if (((labObj.intDates[0] == 0) && (Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)) ||
                ((labObj.intDates[0] == -45) && (Mathf.Abs(labObj.labRongQi.forceDeg - (-45f)) > 1f)) ||
                ((labObj.intDates[0] == -95) && (Mathf.Abs(labObj.labRongQi.forceDeg - (-95f)) > 1f)))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is half of qingDaoPoint.y along the local y axis. The current z tilt
                // is undone around it, the rotation is reset, and the target angle is applied
                // around world z.
                Vector3 rotateCenter = gameObject.transform.TransformPoint(new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f));
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
            }
        }

        // When the object is held at -95 degrees, is not pouring and has nothing linked to it, its
        // liquid is cleared every frame.
        if ((!labObj.labRongQi.isQingDao) && (labObj.labRongQi.forceDeg == -95f) && (labObj.linkedBys.Count == 0))
            labObj.chemContainer.ClearLiquid();

        // The mesh and particle objects are passed by reference for labRongQi to update. Steam is
        // stopped while sealed and otherwise left to DrawZhengQi.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (labObj.chemContainer.isMiFeng)
            psParticleSteam.Stop();
        else
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // On the "突出实验物体" layer with Lab3D.mouseState 1, the body is made weightless,
        // non-kinematic, put to sleep and zeroed. Otherwise the flags from labObj are restored and
        // only vertical velocity is kept.
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if ((gameObject.layer == LayerMask.NameToLayer("突出实验物体")) && (Lab3D.mouseState == 1))
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (rb != null)
        {
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
            rb.WakeUp();
            rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
        }

        // Shadows show only when Lab3D.isAlwaysShowShadow is set or the object is on the "突出实验物体"
        // layer.
        if ((Lab3D.isAlwaysShowShadow) || (gameObject.layer == LayerMask.NameToLayer("突出实验物体")))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake request starts a shake only when nothing is linked to this object and it has at
        // most one "不模拟" link. Otherwise the request is dropped.
        if ((labObj.labRongQi.isZhenDang) && (!isShaking))
        {
            if ((labObj.linkedBys.Count == 0) &&
                ((labObj.linkedTos.Count == 0) || ((labObj.linkedTos.Count == 1) && (labObj.linkedTos[0].linkType == "不模拟"))))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The shake pivot sits above the object by the size digits times 0.0075. "20ml"
                // parses to 20, so the offset is 0.15; "06ml" gives 0.045.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = Instantiate(Resources.Load("chm_chu_091_ShakeObj"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        // Ends after lifeTimeZD seconds, restoring the saved pose and destroying the shake object.
        // Until then the object is re-parented each frame to take up the shake rotation.
        if (isShaking)
        {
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
                gameObject.transform.parent = gmeShake.transform;
                // currentRadZD ping-pongs between minRadZD and maxRadZD at speedZD per second,
                // with boolZD setting the direction. A value above 180 is negated first, which
                // brings it back into the -180..180 range.
                if (labObj.labRongQi.boolZD)
                {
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
                // Zeroing the local angles makes the object match the shake object's rotation.
                // Unparenting then keeps that world pose, so the rest of Update works on a free
                // transform.
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        // Pouring or shaking disables every link property except those of type "不模拟". Otherwise
        // all of them are enabled.
        if ((labObj.labRongQi.isQingDao) || (labObj.labRongQi.isZhenDang))
        {
            foreach (Lab3D.LinkByProperty l in labObj.linkByPropertys)
                l.isEnable = false;
            foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys)
                if (t.linkType != "不模拟")
                    t.isEnable = false;
        }
        else
        {
            foreach (Lab3D.LinkByProperty l in labObj.linkByPropertys)
                l.isEnable = true;
            foreach (Lab3D.LinkToProperty t in labObj.linkToPropertys)
                t.isEnable = true;
        }

        // Anchors are refreshed, Lab3D rebuilds linkedTos, and the object is moved onto its links
        // and clamped. The anchors are then refreshed again so they match the final transform.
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
    /// Moves the single link-by anchor to the MoCaPian child. It does nothing if that child was not
    /// found in Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Entries 0, 1 and 3 follow the linkToCenter child, and entry 2 follows the object's own
    /// position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Places the object according to each active link. Links of any type other than "不模拟" also
    /// turn the Rigidbody kinematic so physics does not pull the object off them.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Nothing is moved while the object is on the "突出实验物体" layer and Lab3D.mouseState is 1.
        if ((gameObject.layer == LayerMask.NameToLayer("突出实验物体")) && (Lab3D.mouseState == 1)) return;

        foreach (Lab3D.LinkedTo t in labObj.linkedTos)
        {
            if (t.linkType != "不模拟")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For "轴吸" the pivot goes to the partner anchor plus the offset. For other types
                // the world offset of linkToCenter is subtracted, so that the center child, not
                // the pivot, lands on the target.
                if (t.linkType == "轴吸")
                    labObj.gmeObj.transform.position = t.linkByProperty.position + t.relativePosition;
                else
                    labObj.gmeObj.transform.position = t.linkByProperty.position + t.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
            }
            else
            {
                // For "不模拟" links, only the z coordinate is aligned, and only when the object is
                // on the "突出实验物体" layer or has exactly one link. Links whose object is not found
                // are skipped.
                if ((labObj.gmeObj.layer != LayerMask.NameToLayer("突出实验物体")) && (labObj.linkedTos.Count != 1)) continue;
                if (Lab3D.FindLabObjectByGuid(t.guid) == null) continue;
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(t.guid).gmeObj;
                Transform tr = labObj.gmeObj.transform;
                tr.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
