/*
 * Runs one lab container object in a Unity scene. Awake picks a size variant from the object's
 * name prefix, fills a LabObjectChem with movement limits, link points and a menu, and registers
 * it in Lab3D.labObjs. Start gives the labRongQi held by that object its shape, volume and pouring
 * tables, scaled to the body mesh, and stops every particle system. Each frame Update works out
 * the sealed, inverted, pouring and shaking states from the links and rewrites the menu states. It
 * then redraws the contents, runs a timed shake and re-syncs the link anchors around Lab3D's
 * position fixes; LateUpdate then corrects the particle positions.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_zenvano_033_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts and put back when the shake time runs out, so the shake
    /// leaves no lasting offset.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    /// <summary>
    /// Child whose name starts with "S_mesh". Its local scale sets the mesh scale factors, and its
    /// renderer's shadow mode is switched each frame.
    /// </summary>
    GameObject gmeBody;
    /// <summary>
    /// Anchor child whose world position feeds the linkTo entries and whose local offset places the
    /// object when it is linked upright.
    /// </summary>
    GameObject linkToCenter;

    //连接锚点中心对象
    GameObject linkByCenterShiGuanKou;
    //击打点
    GameObject hitPoint;
    //震荡对象
    GameObject gmeShake;

    /// <summary>
    /// Liquid, gas and solid mesh children are passed by ref to labRongQi.DrawAll every frame,
    /// which may replace them.
    /// </summary>
    GameObject gmeLiquidMesh;
    //初始液体Mesh的缩放倍数
    float initMeshScaleX, initMeshScaleY;
    /// <summary>
    /// Ratio of this variant's capacity number fml to the largest one (98.125). The largest variant
    /// gets 1.0; the 50.24 variant gets about 0.512. Every volume table in Start is multiplied by
    /// it.
    /// </summary>
    float initmlScale;

    GameObject gmeGasMesh;

    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule mesh children, looked up as "kouliMesh0" to "kouliMesh9".
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Must be assigned before Start runs, because Start calls Stop on it without a null check.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    /// <summary>
    /// State for this container that is shared with Lab3D and the rest of the scene. Awake creates
    /// it and adds it to Lab3D.labObjs, and every later method reads and writes it.
    /// </summary>
    LabObjectChem labObj;

    /// <summary>
    /// Variant key set from the name prefix in Awake. It stays null when no prefix matches. Update
    /// also parses its first two characters as a number for the shake height.
    /// </summary>
    string mlType;

    /// <summary>
    /// Capacity number of the variant; only its ratio to 98.125 is used.
    /// </summary>
    float fml;
    /// <summary>
    /// Horizontal inset from the desktop edges, applied to the x and z position limits on both
    /// sides.
    /// </summary>
    float halfR;

    /// <summary>
    /// Time.time when the current shake began; it is compared with labRongQi.lifeTimeZD to end the
    /// shake.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// True from the frame a shake prefab is created until it is destroyed. It keeps a second shake
    /// from starting while one runs.
    /// </summary>
    bool isShaking;

    /// <summary>
    /// Forwards an id to JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T and returns its string.
    /// The same id always gives the same text, so the equality tests on mlType and link types below
    /// rely on it.
    /// </summary>
    static string Str(int id)
    {
        return JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(id);
    }

    /// <summary>
    /// Builds the LabObjectChem before any Start runs, so other objects can find this one in
    /// Lab3D.labObjs from their own Start.
    /// </summary>
    void Awake()
    {
        LabObjectChem o;
        Lab3D.LinkByProperty linkBy;
        Lab3D.LinkToProperty linkTo;
        Rigidbody rb;
        float linkRangeY = 0f;

        // Children are found by name prefix, so the prefab's child names must keep these prefixes
        // or the fields stay unset.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "S_mesh");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoPSA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "qiPaoPSB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianPSA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "fennerelDianPSB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, Str(47182));
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, Str(47230));

        // The first matching prefix picks the variant. It sets mlType and fml and renames the
        // object with the running counter Lab3D.ObjNameNO. If no branch matches, mlType stays null
        // and fml stays 0.
        if (gameObject.name.StartsWith(Str(47252)))
        {
            mlType = Str(47282);
            fml = 6.28f;
            // Post-increment: if ObjNameNO was 5, the name gets 5 and the counter becomes 6. That
            // is why showName below uses ObjNameNO - 1.
            gameObject.name = Str(47296) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(Str(47326)))
        {
            mlType = Str(47356);
            fml = 10.85f;
            gameObject.name = Str(47370) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(Str(47400)))
        {
            mlType = Str(47432);
            fml = 21.2f;
            gameObject.name = Str(47448) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(Str(47480)))
        {
            mlType = Str(47512);
            fml = 36.6f;
            gameObject.name = Str(47528) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(Str(47560)))
        {
            mlType = Str(47592);
            fml = 50.24f;
            gameObject.name = Str(47608) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(Str(47640)))
        {
            mlType = Str(47672);
            fml = 98.125f;
            gameObject.name = Str(47688) + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "mlQuan");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "ljGas");

        // Scale factors relative to a reference body of 0.024 by 0.02146. A body scaled 0.048 in x
        // gives initMeshScaleX = 2, which doubles every radius table in Start.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "fm");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "fenmoMesh");
        // Exactly ten granule slots; DrawAll receives this array by ref.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "kouliMesh" + i);
        }

        labObj = new LabObjectChem();
        o = this.labObj;

        o.gmeObj = gameObject;
        o.name = gameObject.name;
        o.showName = Str(47720) + (Lab3D.ObjNameNO - 1);
        o.parentName = string.Empty;
        o.chemContainer.labObj = labObj;

        // Second dispatch on the same mlType. It sets the prefab name, the type, the edge inset
        // and the vertical link tolerance, which grows with capacity: 0.04 for the smallest
        // variant and 0.1 for the largest.
        if (mlType == Str(47282))
        {
            o.prefabName = Str(47728);
            o.type = Str(22348);
            halfR = 0.03f;
            linkRangeY = 0.04f;
        }
        else if (mlType == Str(47356))
        {
            o.prefabName = Str(47808);
            o.type = Str(22376);
            halfR = 0.03f;
            linkRangeY = 0.048f;
        }
        else if (mlType == Str(47432))
        {
            o.prefabName = Str(47888);
            o.type = Str(18636);
            halfR = 0.03f;
            linkRangeY = 0.06f;
        }
        else if (mlType == Str(47512))
        {
            o.prefabName = Str(47970);
            o.type = Str(18606);
            halfR = 0.03f;
            linkRangeY = 0.072f;
        }
        else if (mlType == Str(47592))
        {
            o.prefabName = Str(48052);
            o.type = Str(18576);
            halfR = 0.03f;
            linkRangeY = 0.08f;
        }
        else if (mlType == Str(47672))
        {
            o.prefabName = Str(48134);
            o.type = Str(18546);
            halfR = 0.03f;
            linkRangeY = 0.1f;
        }
        else
        {
            // When no variant matched, only this error is logged. halfR and linkRangeY stay 0, so
            // the desktop limits get no inset and the linkTo y ranges below are left at their
            // defaults.
            Debug.LogError(Str(48216));
        }

        o.position0 = transform.position;
        o.eulerAngles0 = transform.eulerAngles;
        o.scale0 = transform.localScale;
        o.isCastShadows = true;

        o.isRigidbody = true;
        o.isUseGravity = false;
        o.isKinematic = false;

        // The mass is taken from the Rigidbody when there is one, otherwise 1.
        rb = o.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            o.mass = rb.mass;
        }
        else
        {
            o.mass = 1.0f;
        }

        o.limitPXType = 2;
        o.limitPYType = 2;
        o.limitPZType = 2;
        // The position box is the desktop shrunk by halfR in x and z. Update raises the minimum y
        // while the object is inverted and linked.
        o.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        o.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        o.limitEXType = 1;
        o.limitEYType = 1;
        o.limitEZType = 0;
        o.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        o.limitVXType = 1;
        o.limitVYType = 1;
        o.limitVZType = 1;
        o.limitMinVelocity = Vector3.zero;

        o.limitAVXType = 1;
        o.limitAVYType = 1;
        o.limitAVZType = 1;
        o.limitMinAngleVelocity = Vector3.zero;

        // Two linkBy entries that differ only in link type. Both sit at the mouth anchor and
        // accept one link each within x and z of ±0.02 and y from -0.05 to 0.03 around it.
        // UpdateLinkByPropertys moves both to the anchor every frame.
        linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = Str(18522);
        linkBy.linkNameSW = Str(47182);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        o.linkByPropertys.Add(linkBy);

        linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = Str(48238);
        linkBy.linkNameSW = Str(47182);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        o.linkByPropertys.Add(linkBy);

        // Two linkTo entries at linkToCenter that differ only in link type. Their y tolerance is
        // ±linkRangeY (±0.06 for the third variant) and they are checked through collider
        // triggers. Update disables entry 0 when intDates[0] is neither 0 nor 180.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = Str(19124);
        linkTo.linkNameSW = "linkToCenter";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (linkRangeY > 0f)
        {
            linkTo.rangeMin.y = -linkRangeY;
            linkTo.rangeMax.y = linkRangeY;
            linkTo._rangeMin.y = -linkRangeY;
            linkTo._rangeMax.y = linkRangeY;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        o.linkToPropertys.Add(linkTo);

        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = Str(19748);
        linkTo.linkNameSW = "linkToCenter";
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (linkRangeY > 0f)
        {
            linkTo.rangeMin.y = -linkRangeY;
            linkTo.rangeMax.y = linkRangeY;
            linkTo._rangeMin.y = -linkRangeY;
            linkTo._rangeMax.y = linkRangeY;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        o.linkToPropertys.Add(linkTo);

        // Third linkTo, at the object origin, with a zero minimum range and no trigger check.
        // UpdateTransFormForLink handles this link type by placing the object at the partner's
        // position plus the relative offset.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = Str(30800);
        linkTo.linkNameSW = Str(19838);
        linkTo.position = gameObject.transform.position;
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0f, 0f, 0f);
        linkTo.isCheckByColliderTrigger = false;
        o.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, Str(19838));
        // intDates[0] starts at 0. Update reads it to decide whether the first linkTo stays
        // enabled.
        o.intDates.Add(0);

        o.isMenuEnable = true;
        o.labMenu = new LabMenu();
        // The menu offset grows with the body width: 30 * initMeshScaleX, so 30 at the reference
        // scale.
        o.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0f);
        // Ten menu slots, of which only 0 to 3 are filled. A state of 1 or 0 is rewritten each
        // frame in Update. Slot 2 starts at -1, and Update skips slots holding -1.
        o.labMenu.iCount = 10;
        o.labMenu.strMenu = new string[10];
        o.labMenu.iMenuState = new int[10];
        o.labMenu.strMenu[3] = Str(30014);
        o.labMenu.iMenuState[3] = 1;
        o.labMenu.strMenu[0] = Str(37656);
        o.labMenu.iMenuState[0] = 1;
        o.labMenu.strMenu[1] = Str(30122);
        o.labMenu.iMenuState[1] = 1;
        o.labMenu.strMenu[2] = Str(48304);
        o.labMenu.iMenuState[2] = -1;

        o.settingDialogName = Str(30550);

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        Rigidbody rb;
        LabRongQi labRongQi;
        labRongQi = labObj.labRongQi;

        psParticleSteam.Stop();

        // Ten profile rows of [height, radius], scaled by the body factors. Heights rise from
        // 0.002 to 0.01 near the bottom and then jump to 0.1991 for the straight wall. Radii widen
        // from 0.0031 to 0.0113, which shapes a rounded base.
        labRongQi.HRCount = 10;
        labRongQi.degStep = 3.0f;
        labRongQi.HRStep = new float[labRongQi.HRCount, 2];
        for (int i = 0; i < labRongQi.HRCount; i++)
        {
            if (i == 0)
            {
                labRongQi.HRStep[i, 0] = 0.002f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0031f * this.initMeshScaleX;
            }
            else if (i == 1)
            {
                labRongQi.HRStep[i, 0] = 0.003f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0062f * this.initMeshScaleX;
            }
            else if (i == 2)
            {
                labRongQi.HRStep[i, 0] = 0.004f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0075f * this.initMeshScaleX;
            }
            else if (i == 3)
            {
                labRongQi.HRStep[i, 0] = 0.005f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0085f * this.initMeshScaleX;
            }
            else if (i == 4)
            {
                labRongQi.HRStep[i, 0] = 0.006f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.00935f * this.initMeshScaleX;
            }
            else if (i == 5)
            {
                labRongQi.HRStep[i, 0] = 0.007f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.01f * this.initMeshScaleX;
            }
            else if (i == 6)
            {
                labRongQi.HRStep[i, 0] = 0.008f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0106f * this.initMeshScaleX;
            }
            else if (i == 7)
            {
                labRongQi.HRStep[i, 0] = 0.009f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0111f * this.initMeshScaleX;
            }
            else if (i == 8)
            {
                labRongQi.HRStep[i, 0] = 0.01f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0113f * this.initMeshScaleX;
            }
            else if (i == 9)
            {
                labRongQi.HRStep[i, 0] = 0.1991f * this.initMeshScaleY;
                labRongQi.HRStep[i, 1] = 0.0113f * this.initMeshScaleX;
            }
        }

        // Builds the initial meshes from HRStep, so the profile rows must be filled before this
        // call.
        labRongQi.CreatInitMesh(true, true, true);

        // Two [height, volume] points for linear mapping. Height 0.001 gives 0, and height 0.198
        // gives 98 * initmlScale, which is 98 for the largest variant.
        labRongQi.HVCount = 2;
        labRongQi.HVStep = new float[labRongQi.HVCount, 2];
        labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labRongQi.HVStep[0, 1] = 0f;
        labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows. The first column falls from 90 to 30 while the second rises from 0 to 98 *
        // initmlScale; the third column is always 0.
        labRongQi.QDCount = 6;
        labRongQi.QDStep = new float[labRongQi.QDCount, 3];
        for (int i = 0; i < labRongQi.QDCount; i++)
        {
            if (i == 0)
            {
                labRongQi.QDStep[i, 0] = 90f;
                labRongQi.QDStep[i, 1] = 0f;
                labRongQi.QDStep[i, 2] = 0f;
            }
            else if (i == 1)
            {
                labRongQi.QDStep[i, 0] = 85f;
                labRongQi.QDStep[i, 1] = 30f * this.initmlScale;
                labRongQi.QDStep[i, 2] = 0f;
            }
            else if (i == 2)
            {
                labRongQi.QDStep[i, 0] = 80f;
                labRongQi.QDStep[i, 1] = 60f * this.initmlScale;
                labRongQi.QDStep[i, 2] = 0f;
            }
            else if (i == 3)
            {
                labRongQi.QDStep[i, 0] = 75f;
                labRongQi.QDStep[i, 1] = 80f * this.initmlScale;
                labRongQi.QDStep[i, 2] = 0f;
            }
            else if (i == 4)
            {
                labRongQi.QDStep[i, 0] = 70f;
                labRongQi.QDStep[i, 1] = 90f * this.initmlScale;
                labRongQi.QDStep[i, 2] = 0f;
            }
            else if (i == 5)
            {
                labRongQi.QDStep[i, 0] = 30f;
                labRongQi.QDStep[i, 1] = 98f * this.initmlScale;
                labRongQi.QDStep[i, 2] = 0f;
            }
        }

        // Symmetric pair of [angle, offset] rows at ±95.1 with offsets ∓0.0115 * initMeshScaleX,
        // and a zero row in the middle.
        labRongQi.QDSolidCount = 3;
        labRongQi.QDSolidStep = new float[labRongQi.QDSolidCount, 2];
        for (int i = 0; i < labRongQi.QDSolidCount; i++)
        {
            if (i == 0)
            {
                labRongQi.QDSolidStep[i, 0] = -95.1f;
                labRongQi.QDSolidStep[i, 1] = 0.0115f * this.initMeshScaleX;
            }
            else if (i == 1)
            {
                labRongQi.QDSolidStep[i, 0] = 0f;
                labRongQi.QDSolidStep[i, 1] = 0f;
            }
            else if (i == 2)
            {
                labRongQi.QDSolidStep[i, 0] = 95.1f;
                labRongQi.QDSolidStep[i, 1] = -0.0115f * this.initMeshScaleX;
            }
        }

        // Pour point at the rim, on the -x side at the wall top height 0.1991. Update also uses
        // its y to pick the pivot for the inverted pose.
        labRongQi.qingDaoPoint = new Vector2(-0.0111f * this.initMeshScaleX, 0.1991f * this.initMeshScaleY);
        labRongQi.yBottomQD = 0.002f * this.initMeshScaleY;
        labRongQi.maxHeightQD = 0.25f * this.initMeshScaleX;
        labRongQi.SQXb2 = 0.2f;

        labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * this.initMeshScaleY, 0f);
        labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * this.initMeshScaleY, 0f);
        labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Capacity is the last HVStep volume times 1e-6; for the largest variant that is 98 * 1e-6
        // = 9.8e-5. initGasDX reads the container after this is set.
        labObj.chemContainer.fMaxV = labRongQi.HVStep[labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

        // Each particle system's emission and shape modules are cached in labRongQi and the system
        // is stopped. The gmePS children must exist, or GetComponent fails here.
        labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labRongQi.emSolidQiPao = labRongQi.psSolidQiPao.emission;
        labRongQi.shapeSolidQiPao = labRongQi.psSolidQiPao.shape;
        labRongQi.psSolidQiPao.Stop();

        labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labRongQi.emLiquidQiPao = labRongQi.psLiquidQiPao.emission;
        labRongQi.shapeLiquidQiPao = labRongQi.psLiquidQiPao.shape;
        labRongQi.psLiquidQiPao.Stop();

        labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labRongQi.emFennerelDianTypeA = labRongQi.psFennerelDianTypeA.emission;
        labRongQi.shapeFennerelDianTypeA = labRongQi.psFennerelDianTypeA.shape;
        labRongQi.psFennerelDianTypeA.Stop();

        labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labRongQi.emFennerelDianTypeB = labRongQi.psFennerelDianTypeB.emission;
        labRongQi.shapeFennerelDianTypeB = labRongQi.psFennerelDianTypeB.shape;
        labRongQi.psFennerelDianTypeB.Stop();

        // The object is put back to the transform saved in Awake: first the identity rotation,
        // then a Rotate by the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            rb = labObj.gmeObj.GetComponent<Rigidbody>();
            rb.useGravity = labObj.isUseGravity;
            rb.isKinematic = labObj.isKinematic;
        }

        // Clamps position and velocity to the limits from Awake before the anchors are read, so
        // the first link positions are already inside the desktop box.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calls Update directly so that meshes, menu and links are correct before the first
        // rendered frame.
        Update();
    }
    /// <summary>
    /// Collects colliders on layer ChemTuo into gmeLinkByColliders. There is no duplicate check, so
    /// entering twice adds the object twice.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("ChemTuo"))
        {
            this.labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }
    /// <summary>
    /// Removes only the first matching entry, so each exit cancels exactly one earlier enter.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("ChemTuo"))
        {
            for (int i = 0; i < this.labObj.gmeLinkByColliders.Count; i++)
                if (this.labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    this.labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
        }
    }

    /// <summary>
    /// Runs after all Update calls, so the particle corrections use this frame's final transform.
    /// The last argument is 0 for both bubble systems, and 1 and 2 for the two other systems.
    /// </summary>
    void LateUpdate()
    {
        //修正粒子系统Postion

        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

    }

    // Update is called once per frame
    void Update()
    {
        LabObject o;
        Vector3 v3, point, pos;
        Rigidbody rb;
        int i;

        // While linked and inverted, the minimum y is raised by 0.173 above the desktop; otherwise
        // the object may rest on the desktop itself.
        if (labObj.linkedBys.Count > 0 && labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.173f, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }

        // isMiFeng is recomputed every frame from the current linkedBys, so it drops to false as
        // soon as a sealing link goes away.
        labObj.chemContainer.isMiFeng = false;
        for (i = 0; i < labObj.linkedBys.Count; i++)
        {
            o = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // A partner whose name starts with the first prefix seals the container only when it
            // has links of its own and sits within 0.001 of the mouth anchor. The loop stops at
            // that partner whether or not it seals, so later linkedBys are not checked.
            if (o.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && o.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, o.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }

            // A partner with this other name prefix seals the container without any distance
            // check.
            if (o.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354)))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Only 0 and 180 keep entry 0 enabled. The enable loops later in this Update can set it
        // back to true in the same frame.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states: 1 and 0 are rewritten every frame here, and -1 is treated as fixed and left
        // alone. Update only changes the menu when auto control is on.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Slot 3 starts at 1 and drops to 0 when any listed condition holds: sealed, pouring,
            // inverted, linked by anything, linked to more than one object, or linked to one
            // object whose type differs from the Str(648) type.
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[3] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[3] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[3] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[3] = 0;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[3] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    labObj.labMenu.iMenuState[3] = 0;
            }

            // Slot 0 is -1 while linked to more than one object, and otherwise 1. Inverting turns
            // it to 0 and also sets slot 2 to 0 unless slot 2 holds -1.
            if (labObj.linkedTos.Count > 1)
            {
                labObj.labMenu.iMenuState[0] = -1;
            }
            else
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    if (labObj.labMenu.iMenuState[2] != -1)
                        labObj.labMenu.iMenuState[2] = 0;
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Slot 1 is 0 unless the container is inverted or pouring.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }

            // Slot 2 follows the same link rules as slot 3. Every write is guarded by != -1, so
            // the -1 set in Awake stays unless other code changes it.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    labObj.labMenu.iMenuState[2] = 0;
            }
        }

        // Pouring clears the forced angle. Otherwise, an inverted container that is not shaking is
        // forced to 180 degrees.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180.0f;
        }
        else if (!labObj.labRongQi.isZhenDang && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180.0f;

            // The pivot is half the pour point height less 0.0006 in local space; at scale 1 that
            // is 0.0995 - 0.0006 = 0.0989. The current z tilt is first undone about that pivot,
            // the rotation is reset, and then the object turns 180 degrees about the same world
            // point. This keeps the pivot fixed instead of the origin.
            v3 = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2 - 0.0006f, 0f);
            point = this.gameObject.transform.TransformPoint(v3);
            labObj.gmeObj.transform.RotateAround(point, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(point, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        if (labObj.labRongQi.isDaoZhi)
        {
            // While inverted, each entry whose phase starts with the first prefix is cleared at
            // once. The other four prefixes are cleared only when the container is neither sealed
            // nor inverted in water.
            for (i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith(Str(24120)))
                {
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.yp_mol[i] = 0.0f;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.yp_tiji[i] = 0f;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_zhiliang[i] = 0f;

                    labObj.chemContainer.chendian_mol_add[i] = 0f;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                    labObj.chemContainer.chendian_mol[i] = 0f;
                }

                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isDaoZhiAndInWater)
                    continue;

                if (labObj.chemContainer.yp[i].wutai.StartsWith(Str(23882))
                    || labObj.chemContainer.yp[i].wutai.StartsWith(Str(23890))
                    || labObj.chemContainer.yp[i].wutai.StartsWith(Str(23898))
                    || labObj.chemContainer.yp[i].wutai.StartsWith(Str(23858)))
                {
                    labObj.chemContainer.iType[i] = 0;
                    labObj.chemContainer.yp_mol[i] = 0.0f;
                    labObj.chemContainer.yp_mol_bl[i] = string.Empty;
                    labObj.chemContainer.yp_tiji[i] = 0f;
                    labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
                    labObj.chemContainer.yp_zhiliang[i] = 0f;

                    labObj.chemContainer.chendian_mol_add[i] = 0f;
                    labObj.chemContainer.chendian_mol_reduce[i] = 0f;
                    labObj.chemContainer.chendian_mol[i] = 0f;
                }
            }

            // While inverted, every linkTo except the Str(648) type is disabled. The else branch
            // re-enables them all, including entry 0.
            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                if (item.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    item.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                item.isEnable = true;
            }
        }

        // The liquid is cleared only when the forced angle is exactly -95 while not pouring and
        // not linked. This is an exact float comparison against the value written to forceDeg.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95.0f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Drawing runs after the state updates above, so it shows this frame's contents and angle.
        // The mesh fields go by ref because the draw calls may swap them.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed container always shows no steam; otherwise DrawZhengQi decides.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // Pour and overflow handling run after drawing, so any change to the contents shows on the
        // next frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // While the object is on layer ChemJingTai and Lab3D.mouseState is 1, physics is paused
        // and the velocity is zeroed. Otherwise gravity and kinematic are taken from labObj and
        // the horizontal velocity is zeroed each frame, leaving only the vertical fall.
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gameObject.layer == LayerMask.NameToLayer("ChemJingTai") && Lab3D.mouseState == 1)
        {
            if (rb != null)
            {
                rb.useGravity = false;
                rb.isKinematic = false;
                rb.Sleep();
                rb.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (rb != null)
            {
                rb.useGravity = labObj.isUseGravity;
                rb.isKinematic = labObj.isKinematic;
                rb.WakeUp();
                rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
            }
        }

        // Shadows are on when forced globally or on layer ChemJingTai, and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("ChemJingTai"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // A shake starts only when nothing links to the container and it links to nothing or to
        // one object of the Str(648) type. Otherwise the shake request is dropped and isZhenDang
        // is cleared.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The shake pivot is raised by the number in mlType's first two characters times
                // 0.0075, so a two-digit prefix n lifts it by n * 0.0075. The object is parented
                // to a new FX_Shaking2 instance loaded from Resources.
                pos = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = GameObject.Instantiate(Resources.Load("Prefab2/ChemicalPrefab/PrefabChemA/FX_Shaking2"), pos, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;

                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;

                // When the shake is refused and the first linkBy has the name that seals without a
                // distance check, a message is shown.
                if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354))
                {
                    WaringMessage._instance.ShowMessageTiShi(Str(118188));
                }
            }
        }

        // The object is reparented to the shaker every frame and detached again at the end of the
        // frame. It keeps the shaker's pose as its world transform without staying a child between
        // frames.
        if (isShaking)
        {
            // After lifeTimeZD seconds the backed-up transform is restored and the shaker is
            // destroyed.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(this.gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                gameObject.transform.parent = gmeShake.transform;

                // Ping-pong between minRadZD and maxRadZD at speedZD degrees per second. On
                // reaching a bound it flips boolZD and steps back once in the same frame.
                if (labObj.labRongQi.boolZD)
                {
                    // Values above 180 are negated to bring angles read from eulerAngles (0 to
                    // 360) into a signed range before the bounds are compared.
                    if (labObj.labRongQi.currentRadZD > 180.0f)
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

                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);

                // The zero local rotation makes the child match the shaker's rotation. Detaching
                // afterwards keeps that world pose, because Unity's SetParent keeps world position
                // by default.
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        // While pouring or shaking, every linkBy and every linkTo except the Str(648) type is
        // disabled. Afterwards linkBys are re-enabled, and linkTos only when not inverted, so the
        // inverted-state disabling above is kept.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty item in labObj.linkByPropertys)
            {
                item.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                if (item.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    item.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty item in labObj.linkByPropertys)
            {
                item.isEnable = true;
            }

            if (!labObj.labRongQi.isDaoZhi)
            {
                foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
                {
                    item.isEnable = true;
                }
            }
        }

        // Anchors are refreshed before Lab3D resolves links, so it sees where the container is
        // now. They are refreshed again after the move and clamping, so other objects read final
        // positions.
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
    /// Both linkBy entries follow the mouth anchor. Entry 1 is set without the null check that
    /// guards entry 0.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }
    /// <summary>
    /// Entries 0, 1 and 3 follow linkToCenter and entry 2 follows the object origin, matching where
    /// each was created. Index 3 must exist in linkToPropertys before this runs.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Moves the container to match objects it links to, except while it is on layer ChemJingTai
    /// and Lab3D.mouseState is 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        Vector3 vV1;
        GameObject gmLink;

        if (gameObject.layer == LayerMask.NameToLayer("ChemJingTai") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo item in this.labObj.linkedTos)
        {
            // Any link type other than Str(648) makes the body kinematic so physics does not pull
            // it away from the partner.
            if (item.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                // For the Str(30800) link, the position is the partner's link point plus the
                // stored relative offset, and the rotation is not touched.
                if (item.linkType == Str(30800))
                {
                    this.labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                    continue;
                }

                // Upright (all Euler angles exactly zero): the linkToCenter offset is subtracted
                // so that anchor lands on the partner point. Tilted: the object is placed so
                // hitPoint lands on the partner point and the relative offset is ignored.
                if (this.labObj.gmeObj.transform.eulerAngles == Vector3.zero)
                {
                    vV1 = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                    this.labObj.gmeObj.transform.position = vV1;
                }
                else
                {
                    this.labObj.gmeObj.transform.position = item.linkByProperty.position - this.gameObject.transform.TransformVector(hitPoint.transform.localPosition);
                }

                // The partner's rotation is copied only when the z angles differ by more than 1
                // degree, which avoids re-setting it every frame for tiny differences.
                vV1 = Lab3D.FindLabObjectByGuid(item.guid).gmeObj.transform.eulerAngles;
                if (Mathf.Abs(vV1.z - this.transform.eulerAngles.z) > 1.0f)
                {
                    this.labObj.gmeObj.transform.eulerAngles = vV1;
                }
            }
            else
            {
                // For the Str(648) link, only the z coordinate is snapped to the partner. This is
                // done only when on layer ChemJingTai or when this is the only linkedTo; x and y
                // stay free.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("ChemJingTai") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }

                if (Lab3D.FindLabObjectByGuid(item.guid) == null)
                {
                    continue;
                }

                gmLink = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmLink.transform.position.z);
            }
        }
    }
}
