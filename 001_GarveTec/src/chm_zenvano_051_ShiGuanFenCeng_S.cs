/*
 * Drives one prefab variant of a lab vessel in the 3D chemistry scene: it registers a
 * LabObjectChem in Awake, builds its container geometry in Start, and re-evaluates it every frame
 * in Update. Awake reads the variant from the object's name prefix, which sets the volume, prefab
 * name, type and table scaling. Start fills the height/radius, height/volume and tilt/volume
 * tables on labRongQi before building the mesh from them. Update then computes the sealed state,
 * menu states, forced tilt, drawing, rigidbody behaviour, timed shaking and link enabling, in that
 * order. The link callbacks keep link positions and the transform in step with linked objects.
 */
using System;
using System.Runtime.CompilerServices;

using UnityEngine;
using UnityEngine.UI;

using V = Lab3D;

public partial class chm_zenvano_051_ShiGuanFenCeng_S : MonoBehaviour
{
    Vector3 backupPosition, backupeulerAngles;
    GameObject gmeBody, linkToCenter, linkByCenterShiGuanKou;
    GameObject gmeShake;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// These start at 1 but Awake overwrites all three once the body scale and fml are known,
    /// before Start reads them.
    /// </summary>
    float initMeshScaleX = 0.024f / 0.024f, initMeshScaleY = 0.02146f / 0.02146f, initmlScale = 1;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children named "SolidKeLi0" to "SolidKeLi9", one slot per index.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    string mlType;
    float fml;
    /// <summary>
    /// Inset applied to the desktop x/z bounds in Awake; it stays 0 if no name prefix matches.
    /// </summary>
    float halfR;
    /// <summary>
    /// Time.time when the current shake began; compared with lifeTimeZD in Update to end it.
    /// </summary>
    float startTimeZD;
    /// <summary>
    /// Set only once a "Shake" parent has been created, so it guards both the setup and the
    /// teardown of that parent.
    /// </summary>
    bool isShaking;

    [MethodImpl(MethodImplOptions.NoInlining)] void Awake()
    {
        gmeBody = V.GetChildGameObjectStartsWith(gameObject, "Body");

        gmePSQiPaoTypeA = V.GetChildGameObjectStartsWith(gameObject, "PS_SolidQiPao");
        gmePSQiPaoTypeB = V.GetChildGameObjectStartsWith(gameObject, "PS_LiquidQiPao");

        gmePSFennerelDianTypeA = V.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeA");
        gmePSFennerelDianTypeB = V.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeB");

        linkToCenter = V.GetChildGameObjectStartsWith(gameObject, "Center");
        linkByCenterShiGuanKou = V.GetChildGameObjectStartsWith(gameObject, "ShiGuanKou");

        // The variant comes from the name prefix, and the name is then rewritten with a running
        // counter. For example, with ObjNameNO at 3, "..._A" becomes "..._A3", the counter moves
        // to 4, and showName below becomes "ShiGuanFenCeng3". With no matching prefix, mlType
        // stays null and reaches the default branch of the switch.
        if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_A"))
        {
            mlType = "05";
            fml = 6.28f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_A" + V.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_B"))
        {
            mlType = "10";
            fml = 10.85f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_B" + V.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_T"))
        {
            mlType = "20";
            fml = 21.2f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_T" + V.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_O"))
        {
            mlType = "30";
            fml = 36.6f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_O" + V.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_F"))
        {
            mlType = "50";
            fml = 50.24f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_F" + V.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm_zenvano_051_ShiGuanFenCeng_S_G"))
        {
            mlType = "99";
            fml = 98.125f;
            gameObject.name = "chm_zenvano_051_ShiGuanFenCeng_S_G" + V.ObjNameNO++;
        }

        gmeLiquidMesh = V.GetChildGameObjectStartsWith(gameObject, "Liquid");
        gmeGasMesh = V.GetChildGameObjectStartsWith(gameObject, "Gas");

        // Ratios of the body's scale to the reference scale. A body scaled exactly 0.024 by
        // 0.02146 gives 1 and 1, so every size table in Start is used unscaled.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Volume relative to the "99" variant. For "10", 10.85 / 98.125 ≈ 0.1106, which scales
        // every volume entry built in Start.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = V.GetChildGameObjectStartsWith(gameObject, "Solid");
        gmeSolidMeshFenMo = V.GetChildGameObjectStartsWith(gameObject, "SolidFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = V.GetChildGameObjectStartsWith(gameObject, "SolidKeLi" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented above, so subtracting 1 gives the same number that was
        // appended to the name.
        labObj.showName = "ShiGuanFenCeng" + (V.ObjNameNO - 1);

        labObj.parentName = String.Empty;
        labObj.chemContainer.labObj = labObj;

        switch (mlType)
        {
            case "05":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_A";
                labObj.type = "Object_Chemistry_Substance_Gas_ShiGuanFenCeng_S";
                halfR = 0.03f;
                break;
            case "10":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_B";
                labObj.type = "Object_Chemistry_Substance_Liquid_ShiGuanFenCeng_S";
                halfR = 0.03f;
                break;
            case "20":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_T";
                labObj.type = "Object_Chemistry_Substance_Solid_ShiGuanFenCeng_S";
                halfR = 0.03f;
                break;
            case "30":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_O";
                labObj.type = "Object_Chemistry_Substance_Solid";
                halfR = 0.03f;
                break;
            case "50":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_F";
                labObj.type = "Object_Chemistry_Substance_Liquid";
                halfR = 0.03f;
                break;
            case "99":
                labObj.prefabName = "chm_zenvano_051_ShiGuanFenCeng_S_G";
                labObj.type = "Object_Chemistry_Substance_Gas";
                halfR = 0.03f;
                break;
            // With an unknown type, prefabName and type stay unset and halfR remains 0, so the
            // position limits below use the bare desktop bounds.
            default:
                Debug.LogError("类型未知！！");
                break;
        }

        // Initial transform snapshot; Start restores the object to exactly this pose.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        Rigidbody myRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (myRigidbody != null)
        {
            labObj.mass = myRigidbody.mass;
        }
        else
        {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The x and z bounds are pulled in by halfR on each side, so with halfR 0.03 the allowed x
        // range is desktopMin.x + 0.03 to desktopMax.x - 0.03. The y bounds are left unchanged.
        labObj.limitMinPosition = new Vector3(
            V.labScene.desktopMin.x + halfR,
            V.labScene.desktopMin.y,
            V.labScene.desktopMin.z + halfR
        );
        labObj.limitMaxPosition = new Vector3(
            V.labScene.desktopMax.x - halfR,
            V.labScene.desktopMax.y,
            V.labScene.desktopMax.z - halfR
        );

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

        V.AddTCBoxA(labObj, "Center");

        // intDates[0] holds the requested tilt in degrees. Update compares it with 0, -45, -95 and
        // 180 and rotates the vessel to match.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body's x scale, so a body at the reference scale gets
        // (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "set0";
        labObj.labMenu.strMenu[1] = "set1";
        labObj.labMenu.strMenu[2] = "set2";
        labObj.labMenu.strMenu[3] = "set3";
        labObj.labMenu.strMenu[4] = "set4";
        labObj.labMenu.strMenu[5] = "set5";
        labObj.labMenu.strMenu[6] = "set6";
        labObj.labMenu.strMenu[7] = "set7";
        labObj.labMenu.strMenu[8] = "set8";
        labObj.labMenu.strMenu[9] = "set9";

        // Update only recalculates entries whose state is not -1. With these starting values, only
        // entries 5 and 6 (which start at -2) are recalculated until an entry is moved off -1.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -2;
        labObj.labMenu.iMenuState[4] = -2;
        labObj.labMenu.iMenuState[5] = -2;
        labObj.labMenu.iMenuState[6] = -2;
        labObj.labMenu.iMenuState[7] = -2;
        labObj.labMenu.iMenuState[8] = -2;
        labObj.labMenu.iMenuState[9] = -2;

        labObj.settingDialogName = "chm_zenvano_051_ShiGuanFenCeng";

        V.labObjs.Add(labObj);
    }

    /// <summary>
    /// Runs after every Awake, so labObj and the child references already exist. It must fill the
    /// HR table before CreatInitMesh, and the HV table before fMaxV is read from its last row.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] void Start()
    {
        psParticleSteam.Stop();

        // Reused as the row cursor for each table below and reset to 0 before each new table.
        int a = 0;

        ////////////////////////////////////////////
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[a, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0031f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0062f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0075f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0085f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.00935f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.01f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0106f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0111f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0113f * initMeshScaleX;

        a++;
        labObj.labRongQi.HRStep[a, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[a, 1] = 0.0113f * initMeshScaleX;

        a++;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        ////////////////////////////////////////////
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        a = 0;
        labObj.labRongQi.HVStep[a, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[a, 1] = 0;

        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[a, 1] = 98 * initmlScale;

        a++;

        ////////////////////////////////////////////
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        a = 0;
        labObj.labRongQi.QDStep[a, 0] = 90;
        labObj.labRongQi.QDStep[a, 1] = 0;
        labObj.labRongQi.QDStep[a, 2] = 0;

        a++;
        labObj.labRongQi.QDStep[a, 0] = 85;
        labObj.labRongQi.QDStep[a, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[a, 2] = 0;

        a++;
        labObj.labRongQi.QDStep[a, 0] = 80;
        labObj.labRongQi.QDStep[a, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[a, 2] = 0;

        a++;
        labObj.labRongQi.QDStep[a, 0] = 75;
        labObj.labRongQi.QDStep[a, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[a, 2] = 0;

        a++;
        labObj.labRongQi.QDStep[a, 0] = 70;
        labObj.labRongQi.QDStep[a, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[a, 2] = 0;

        a++;
        labObj.labRongQi.QDStep[a, 0] = 30;
        labObj.labRongQi.QDStep[a, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[a, 2] = 0;

        ////////////////////////////////////////////
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        a = 0;
        labObj.labRongQi.QDSolidStep[a, 0] = -95.10f;
        labObj.labRongQi.QDSolidStep[a, 1] = 0.0115f * initMeshScaleX;

        a++;
        labObj.labRongQi.QDSolidStep[a, 0] = 0;
        labObj.labRongQi.QDSolidStep[a, 1] = 0;

        a++;
        labObj.labRongQi.QDSolidStep[a, 0] = 95.10f;
        labObj.labRongQi.QDSolidStep[a, 1] = -0.0115f * initMeshScaleX;

        ////////////////////////////////////////////
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;

        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;

        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Maximum volume is taken from the last HVStep row and multiplied by 1e-6. For "99" this
        // is 98 * 1e-6 = 9.8e-5; for "10" it is about 1.084e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        ////////////////////////////////////////////
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        ////////////////////////////////////////////
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        ////////////////////////////////////////////
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        ////////////////////////////////////////////
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        ////////////////////////////////////////////
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        V.FixPosition(labObj);
        V.FixVelocity(labObj);

        // Running one Update here applies sealing, tilt, drawing and link state immediately,
        // instead of waiting for the first frame.
        Update();
    }

    /// <summary>
    /// Objects on the "LinkByColliders" layer are collected while they overlap. Each enter adds one
    /// entry.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByColliders"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)] void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByColliders"))
        {
            // Only the first matching entry is removed, so an object that entered twice keeps one
            // entry.
            for (int a = 0; a < labObj.gmeLinkByColliders.Count; a++)
            {
                if (labObj.gmeLinkByColliders[a] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(a);

                    break;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)] void Update()
    {
        // The flag is cleared and then recomputed every frame. The container counts as sealed only
        // when the first link-by object whose name starts with "XiangPiSai" and has links of its
        // own sits within 1 mm of the mouth child. The loop stops at that first such object
        // whether or not it is close enough.
        labObj.chemContainer.isMiFeng = false;
        for (int a = 0; a < labObj.linkedBys.Count; a++)
        {
            LabObject linkedBy = V.FindLabObjectByGuid(labObj.linkedBys[a].linkByGuid);

            if (linkedBy.name.StartsWith("XiangPiSai") && linkedBy.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedBy.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }

                break;
            }
        }

        // Any tilt other than 0 or 180 turns off the first link-to property every frame, here and
        // again after the enable loop further down.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states are recalculated only when auto control is on. Each entry starts from its
        // enabled value, and any one blocking condition drops it to 0.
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "link")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
                if (labObj.intDates[0] == 0)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                // Count is checked first, so indexing linkedTos[0] is safe here. A count of
                // exactly 2 is already caught by the "> 1" test above.
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "link")
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
                if (labObj.intDates[0] == -45)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "link")
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "link")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While pouring, the forced angle is fixed at 180 and forcing is turned off.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else
        {
            // During a shake the requested tilt is not applied, which leaves the shake rotation
            // alone.
            if (!labObj.labRongQi.isZhenDang)
            {
                // Snapping happens only when the forced angle differs from the requested one by
                // more than 1 degree. For example, a request of 0 with forceDeg at -45 differs by
                // 45, so the vessel is rotated.
                if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1) ||
                    (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45) > 1) ||
                    (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95) > 1) ||
                    (labObj.intDates[0] == 180 && Mathf.Abs(labObj.labRongQi.forceDeg - 180) > 1))
                {
                    labObj.labRongQi.isForceDeg = true;
                    labObj.labRongQi.forceDeg = labObj.intDates[0];

                    // The pivot sits on the local axis at half the height of qingDaoPoint. The
                    // rotation first undoes the current z angle around that pivot, then resets,
                    // then turns to the requested angle, so the vessel tilts about that point
                    // rather than about its origin.
                    Vector3 qingDaoCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                    Vector3 rotateCenter = gameObject.transform.TransformPoint(qingDaoCenter);

                    labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                    labObj.gmeObj.transform.rotation = Quaternion.identity;
                    labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
                }
            }

            // At -95 with nothing linked by, the liquid is cleared every frame.
            if (labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
            {
                labObj.chemContainer.ClearLiquid();
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);

        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Steam is drawn only while the container is unsealed.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody myRigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is on the Collisionless layer and mouseState is 1, gravity is turned
        // off and motion is stopped. Otherwise the rigidbody gets back the flags stored in labObj,
        // and x/z velocity is zeroed while y velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("Collisionless") && Lab3D.mouseState == 1)
        {
            if (myRigidbody != null)
            {
                myRigidbody.useGravity = false;
                myRigidbody.isKinematic = false;
                myRigidbody.Sleep();
                myRigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (myRigidbody != null)
            {
                myRigidbody.useGravity = labObj.isUseGravity;
                myRigidbody.isKinematic = labObj.isKinematic;
                myRigidbody.WakeUp();
                myRigidbody.velocity = new Vector3(0, myRigidbody.velocity.y, 0);
            }
        }

        // The body casts shadows if shadows are globally forced on, or if the object is on the
        // Collisionless layer. Otherwise its shadows are turned off.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("Collisionless"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // A shake starts only if nothing links by this object and it has either no link-tos or a
        // single plain "link". Otherwise the shake request is cancelled.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0 &&
                (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "link")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The shake pivot is raised by the first two characters of mlType times 0.0075.
                // For "05" that is 5 * 0.0075 = 0.0375, and for "99" it is 0.7425.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("Shake"), shakePosition, Quaternion.identity) as GameObject;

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

        if (isShaking)
        {
            // Once lifeTimeZD has passed, the saved pose is restored and the temporary parent is
            // destroyed, ending the shake.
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
                // The object is parented to the pivot only while the pivot is rotated, then
                // unparented at the end of this branch. It keeps the swung world pose but is not
                // left attached between frames.
                gameObject.transform.parent = gmeShake.transform;

                // boolZD holds the swing direction. The angle moves by speedZD per second toward
                // maxRadZD, or back toward minRadZD, and the direction flips when a bound is
                // crossed. A value above 180 is negated before the comparison.
                if (labObj.labRongQi.boolZD)
                {
                    if (labObj.labRongQi.currentRadZD > 180)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }

                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }

                // Zeroing the local angles before unparenting makes the object take on exactly the
                // pivot's rotation.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While pouring, shaking or at -45, every link-by property is turned off, and so is every
        // link-to property that is not a plain "link". Otherwise all are turned back on, but for the
        // first link-to property at a tilt other than 0 or 180.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang || labObj.intDates[0] == -45)
        {
            foreach (var linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (var linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "link")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (var linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (var linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Link positions and the limits are applied after all the flags above are set, so this
        // frame's enable state is the one they use.
        V.UpdateLinkTos(labObj);
        V.FixPosition(labObj);
        V.FixVelocity(labObj);
    }

    /// <summary>
    /// Runs after every Update, so the particle systems are corrected against the final pose of the
    /// frame. Each call passes the child's local position and a per-system mode value.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Both link-by entries follow the mouth child's world position, so the list must hold at least
    /// two entries.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateLinkToPropertys()
    {
        // Entries 0, 1 and 3 follow the Center child, while entry 2 follows the object's own
        // origin. The list must hold at least four entries.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public void UpdateTransFormForLink()
    {
        // Linked positioning is skipped while the object is on the Collisionless layer and
        // mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("Collisionless"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (var item in labObj.linkedTos)
        {
            // A non-"link" connection makes the body kinematic and snaps it into place. For "top",
            // the origin is placed at the partner's position plus the offset. For any other type,
            // the Center child's world offset is also subtracted, so Center lands on that point.
            if (item.linkType != "link")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (item.linkType == "top")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Collisionless") || labObj.linkedTos.Count == 1)
            {
                if (V.FindLabObjectByGuid(item.guid) != null)
                {
                    GameObject gmeLinkObj = V.FindLabObjectByGuid(item.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3
                    (
                        labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        gmeLinkObj.transform.position.z
                    );
                }
            }
        }
    }
}
