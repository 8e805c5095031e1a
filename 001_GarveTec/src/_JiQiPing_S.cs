/*
 * Turns one lab container into a registered LabObjectChem and keeps its contents, seal state and
 * physics up to date each frame. Awake reads the name prefix to pick one of four container sizes,
 * renames the object, and builds labObj with its movement limits, link properties, menu and
 * sliding-cover track, then adds it to Lab3D.labObjs. Start must run after Awake because it reads
 * labObj.floatDates[0] and labRongQi; it fills the container geometry tables, caches four particle
 * systems, restores the saved pose and calls Update once. Update and LateUpdate then share labObj
 * as their only state: Update decides sealing, menu, inversion, drawing, mass and rigidbody flags,
 * and LateUpdate saves the cover offset and drags world particles along with the container.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

/// <summary>
/// Every method reads and writes the single labObj created in Awake; the fields below only cache
/// child objects and per-instance scale values.
/// </summary>
public class _JiQiPing_S : MonoBehaviour
{
    //主物体
    GameObject gmeObjMain;
    //玻璃盖片     
    GameObject gmeCubeBoLiPian;
    /// <summary>
    /// Anchor child whose world position is copied into linkByPropertys[0] and against which
    /// attached objects are matched (within 0.001) when deciding the seal.
    /// </summary>
    GameObject linkByCenter;
    BoLiPianInJiQiPing_S script_BoLiPianInJiQiPing_S;
    /// <summary>
    /// One spawned particle object per detected rise in Fe3O4 moles; fFe3O4 holds the mole amount
    /// at the last spawn or removal and is the reference for the 0.00005 threshold.
    /// </summary>
    List<GameObject> gmeFe3O4s = new List<GameObject>();
    float fFe3O4;

    GameObject gmeBody;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Both are Body's x scale divided by 0.95, so a Body scaled 0.95 gives 1 and a Body scaled 1.9
    /// gives 2; all geometry tables and the menu offset are multiplied by them.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    GameObject gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children named SolidMeshKeLi0 to SolidMeshKeLi9 and passed by
    /// ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

    LabObjectChem labObj;

    /// <summary>
    /// One of "100", "63", "200" or "250", set from the name prefix; it stays null when no prefix
    /// matches, and then the cover track is not set and the switch logs an error.
    /// </summary>
    string mlType;

    /// <summary>
    /// Inset applied to the desktop bounds on X and Z only, so the container's limit box shrinks by
    /// this amount on each side.
    /// </summary>
    float halfR;

    /// <summary>
    /// Builds and registers labObj; it must finish before Start, which reads floatDates[0] added at
    /// its end.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = base.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSQiPaoTypeB");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PSFennerelDianTypeB");
        gmeFe3O4s.Clear();

        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        // The prefix selects mlType and the object is renamed to prefix plus a running counter;
        // because ObjNameNO is post-incremented, showName below uses ObjNameNO - 1, the number
        // just given. Example: counter 5 gives the name "烧杯5", the counter becomes 6, and showName
        // is "容器5".
        if (gmeObjMain.name.StartsWith("量筒"))
        {
            mlType = "100";
            gmeObjMain.name = "量筒" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("烧杯"))
        {
            mlType = "63";
            gmeObjMain.name = "烧杯" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("锥形瓶"))
        {
            mlType = "200";
            gmeObjMain.name = "锥形瓶" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("烧瓶"))
        {
            mlType = "250";
            gmeObjMain.name = "烧瓶" + Lab3D.ObjNameNO++;
        }

        gmeCubeBoLiPian = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CubeBoLiPian");
        script_BoLiPianInJiQiPing_S = gmeCubeBoLiPian.GetComponent<BoLiPianInJiQiPing_S>();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        initOtherScale = gmeBody.transform.localScale.x / 0.95f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        // The cover slides on a horizontal segment at a fixed height per size, from -w to +w in x,
        // starting at x = 0; Update counts the cover as sealing only while its local x stays
        // within ±0.01 of that centre.
        Lab3D.TranslateControl tc = new Lab3D.TranslateControl();
        tc.gameObject = gmeCubeBoLiPian;
        tc.type = 3;
        tc.isCheckMinMax = false;
        if (mlType == "100")
        {
            tc.position = new Vector3(0, 0.0793f, 0);
            tc.lineBegin = new Vector3(-0.039f, 0.0793f, 0); 
            tc.lineEnd = new Vector3(0.039f, 0.0793f, 0);
        }
        else if (mlType == "63")
        {
            tc.position = new Vector3(0, 0.1009f, 0);        
            tc.lineBegin = new Vector3(-0.048f, 0.1009f, 0);
            tc.lineEnd = new Vector3(0.048f, 0.1009f, 0);
        }
        else if (mlType == "200")
        {
            tc.position = new Vector3(0, 0.1267f, 0);        
            tc.lineBegin = new Vector3(-0.059f, 0.1267f, 0);
            tc.lineEnd = new Vector3(0.059f, 0.1267f, 0); 
        }
        else if (mlType == "250")
        {
            tc.position = new Vector3(0, 0.1593f, 0);        
            tc.lineBegin = new Vector3(-0.076f, 0.1593f, 0);
            tc.lineEnd = new Vector3(0.076f, 0.1593f, 0);
        }
        tc.rotate = Vector3.zero;
        Lab3D.tranCtrls.Add(tc);        

        // labObj carries everything the rest of the scene reads about this container: pose
        // snapshot, physics flags, limits, links and menu.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "容器" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;        
        switch (mlType)
        {
            case "100":
                labObj.prefabName = "JiQiPing_S";
                labObj.type = "measuringCylinder";
                halfR = 0.02f;
                break;
            case "63":
                labObj.prefabName = "JiQiPing_S";
                labObj.type = "beaker";
                halfR = 0.025f;
                break;
            case "200":
                labObj.prefabName = "JiQiPing_S";
                labObj.type = "erlenmeyer";
                halfR = 0.03f;
                break;
            case "250":
                labObj.prefabName = "JiQiPing_S";
                labObj.type = "flask";
                halfR = 0.04f;
                break;
            default:
                Debug.LogError("未知容器类型");
                break;
        }
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Base mass taken from the Rigidbody; Update recomputes labObj.mass each frame from
        // rb.mass plus contents and attached objects.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.isSeparateXZ = true;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Example: beaker with halfR 0.025 and desktopMin.x -0.5 gives a minimum x of -0.475; Y
        // uses the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        #region 容器增加属性/关系
        // The single "液体" link slot: at most one link, accepted inside a ±0.03 x ±0.05 x ±0.03
        // box; UpdateLinkByPropertys keeps its position at linkByCenter through index 0, so it
        // must stay the first entry.
        Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
        lbp.linkType = "液体";
        lbp.linkNameSW = "LinkByCenter";
        lbp.maxLinkCount = 1;
        lbp.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
        lbp.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
        labObj.linkByPropertys.Add(lbp);
        // Four "容器" entries follow; UpdateLinkToPropertys overwrites their positions with the
        // object's pivot each frame, and Update disables all of them while inverted because none
        // has linkType "液体".
        Lab3D.LinkToProperty ltp;
        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "容器";
        ltp.linkNameSW = "LinkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.xRevType = 1;
        ltp.yRevType = 1;
        ltp.zRevType = 1;
        ltp.rangeMin = new Vector3(0, 0, 0);
        labObj.linkToPropertys.Add(ltp);
        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "容器";
        ltp.linkNameSW = "LinkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.ryRevType = 1;
        ltp.rangeMin.y = 0f;
        // The second entry's ry is 0.02 for the "100" and "63" sizes and 0.01 for the two larger
        // ones.
        if (mlType == "100" || mlType == "63")
        {
            ltp.ry = 0.02f;
        }
        else
        {
            ltp.ry = 0.01f;
        }
        labObj.linkToPropertys.Add(ltp);
        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "容器";
        ltp.linkNameSW = "LinkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(ltp);
        ltp = new Lab3D.LinkToProperty();
        ltp.linkType = "容器";
        ltp.linkNameSW = "LinkByCenter";
        ltp.position = new Vector3(0, 0, 0);
        ltp.yRevType = 1;
        ltp.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(ltp);
        #endregion
        Lab3D.AddTCBoxA(labObj, "LinkByCenter");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Menu offset scales with the body: at initMeshScale 1 it is (30, 30, 0), at 2 it is (60,
        // 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 9;
        #region 右键菜单显示文本
        // Entries 1, 2 and 3 are recomputed by Update when auto control is on; a state of -1 in
        // those slots is never overwritten there.
        labObj.labMenu.strMenu = new string[9];
        labObj.labMenu.iMenuState = new int[9];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "加热";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "开启气泡";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "开启沉淀";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "开启震荡";
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.strMenu[4] = "量筒摆放";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "烧杯摆放";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "锥形瓶摆放";
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = "静止水平";
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = "特性";
        labObj.labMenu.iMenuState[8] = 2;
        #endregion         
        labObj.settingDialogName = "容器设置";
        Lab3D.labObjs.Add(labObj);
        // The cover's script, when present, is pointed at this labObj so it can refer back to its
        // container.
        if (script_BoLiPianInJiQiPing_S != null)
        {
            script_BoLiPianInJiQiPing_S.labObjParent = labObj;
        }
        // floatDates[0] holds the cover's local x: 0 means centred. Start applies it and
        // LateUpdate writes it back every frame.
        labObj.floatDates.Add(0f);
        labObj.chemContainer.isDissolving = true;
    }

    /// <summary>
    /// Stops the steam, places the cover from floatDates[0], fills the LabRongQi tables, caches the
    /// particle systems, restores the saved pose and physics flags, then runs Update once so the
    /// first frame is already drawn and sealed correctly.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        psParticleSteam.Stop();
        gmeCubeBoLiPian.transform.localPosition = new Vector3(labObj.floatDates[0], gmeCubeBoLiPian.transform.localPosition.y, gmeCubeBoLiPian.transform.localPosition.z);
        // Nine rows of two values, the first column rising from 0.002 to 0.0778, all scaled by
        // initMeshScale; they must be complete before CreatInitMesh below.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0192f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0195f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.0443f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0198f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0194f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.019f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0629f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0132f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0646f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0125f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0778f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0144f * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);
        // The second column scales with capacity: row 1 is 60 * ml / 60 = ml and row 2 is 70 * ml
        // / 60. Example for "63": 63 and 73.5. The height of row 2 (0.0775) matches qingDaoPoint.y
        // and daoGuanAxisMax below.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.06f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 60f * float.Parse(mlType) / 60f;
        labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 70f * float.Parse(mlType) / 60f;
        // Two rows of three: (90, 0, 0) and (28, 70 * ml / 60, 0), so the last row's second value
        // equals HVStep's last volume.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 28f;
        labObj.labRongQi.QDStep[1, 1] = 70f * float.Parse(mlType) / 60f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        // Symmetric table: -90 maps to +0.018 * scale, 0 to 0, and 90 to -0.018 * scale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initOtherScale;
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);
        labObj.labRongQi.yBottomQD = 0.002f;
        // 0.05 above the scaled top height; yBottomQD is left unscaled at 0.002.
        labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0775f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;
        // Last HVStep volume times 0.000001, e.g. "63" gives 73.5e-6 and "250" gives about
        // 2.9167e-4; it is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);
        // For each of the four systems the shape and emission modules are cached on labRongQi and
        // the system is stopped, so nothing plays until Update's drawing calls act on it.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.psFennerelDianTypeA.Stop();
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.psFennerelDianTypeB.Stop();
        labObj.gmeObj.transform.position = labObj.position0;//恢复位置
        // Rotation is rebuilt from identity plus eulerAngles0 rather than kept, so Start always
        // begins from the pose snapshotted in Awake.
        labObj.gmeObj.transform.rotation = Quaternion.identity;//恢复旋转
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;//恢复大小
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Position and velocity are corrected and link positions refreshed before the old pose is
        // stored, so LateUpdate's first comparison sees no movement unless the object moves
        // afterwards.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        labObj.oldPosition = base.transform.position;
        labObj.oldEulerAngles = base.transform.eulerAngles;
        // Direct call to the per-frame logic so sealing, drawing and mass are set before the first
        // normal Update.
        Update();
    }

    /// <summary>
    /// Per-frame state pass; the order matters: sealing is decided before inversion and steam, both
    /// read isMiFeng, and links are refreshed last, after the pose has been changed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        #region Fe3O4
        int iFe3O4 = labObj.chemContainer.GetYPIndex("Fe3O4");
        // With no Fe3O4 entry, every spawned particle is destroyed; fFe3O4 keeps its old value.
        if (iFe3O4 == -1)
        {
            for (int i = 0; i < gmeFe3O4s.Count; i++)
            {
                Object.Destroy(gmeFe3O4s[i]);
            }
            gmeFe3O4s.Clear();
        }
        else
        {
            float f = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe3O4")];
            // At most 100 particles are shown. Past that, only a falling amount is followed, by
            // the removal step below and the full clear.
            if (gmeFe3O4s.Count < 100 || fFe3O4 - f > 0.00005f)
            {
                // At most one particle is added or removed per frame. Example: fFe3O4 0 and f
                // 0.00012 spawn one particle and set fFe3O4 to 0.00012; a later drop to 0.00002
                // removes one and sets fFe3O4 to 0.00002.
                if (f - fFe3O4 > 0.00005f)
                {
                    GameObject ffe3O4 = Object.Instantiate(Resources.Load("FE3O4"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    ffe3O4.name = "Fe3O4Particle";
                    ffe3O4.transform.parent = base.gameObject.transform;
                    // The radius and the angle are drawn separately for x and z, so each
                    // coordinate lies within ±0.016 * initMeshScale, 0.003 * initMeshScale above
                    // the origin; the uniform scale lies between 0.5 and 1.5.
                    ffe3O4.transform.localPosition = new Vector3(Random.Range(0f, initMeshScale)*0.016f*Mathf.Cos(Random.Range(0, 2*Mathf.PI)), 0.003f*initMeshScale, Random.Range(0f, initMeshScale)*0.016f*Mathf.Sin(Random.Range(0,2*Mathf.PI)));
                    float dValue = Random.Range(0.5f,1.5f);
                    ffe3O4.transform.localScale = new Vector3(dValue, dValue, dValue);
                    fFe3O4 = f;
                    gmeFe3O4s.Add(ffe3O4);
                }
                else if (fFe3O4 - f > 0.00005f)
                {
                    if (gmeFe3O4s.Count > 0)
                    {
                        Object.Destroy(gmeFe3O4s[gmeFe3O4s.Count - 1]);
                        gmeFe3O4s.RemoveAt(gmeFe3O4s.Count - 1);
                    }
                    fFe3O4 = f;
                }
            }
            // Example: fFe3O4 0.0002 and f 0.000005 first remove one particle (the drop exceeds
            // 0.00005), then this clears the rest.
            if (f < 0.00001f)
            {
                for (int i = 0; i < gmeFe3O4s.Count; i++)
                {
                    Object.Destroy(gmeFe3O4s[i]);
                }
                gmeFe3O4s.Clear();
            }
        }
        #endregion

        #region 密封判断
        // The seal is recomputed from false each frame; the cover is reactivated first so it can
        // be tested again if nothing is attached any more.
        labObj.chemContainer.isMiFeng = false;
        if (!gmeCubeBoLiPian.activeSelf)
        {
            gmeCubeBoLiPian.SetActive(true);
            Lab3D.UpdatePlayerAndPlayerControl();
        }
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject objXL = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            // Only an attached object sitting exactly at linkByCenter counts. "瓶塞" seals outright;
            // "单孔塞", "双孔塞" and "三孔塞" seal only with at least 1, 2 or 3 objects linked to them; the
            // first matching name ends the loop either way.
            if (Vector3.Distance(objXL.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
            {
                if (objXL.name.StartsWith("瓶塞"))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                if (objXL.name.StartsWith("单孔塞"))
                {
                    if (objXL.linkedBys.Count > 0)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (objXL.name.StartsWith("双孔塞"))
                {
                    if (objXL.linkedBys.Count > 1)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (objXL.name.StartsWith("三孔塞"))
                {
                    if (objXL.linkedBys.Count > 2)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
            }
        }
        // Any attached object hides the cover, so the cover test below applies only when nothing
        // is attached; each visibility change calls UpdatePlayerAndPlayerControl.
        if (labObj.linkedBys.Count > 0 && gmeCubeBoLiPian.activeSelf)
        {
            gmeCubeBoLiPian.SetActive(false);
            Lab3D.UpdatePlayerAndPlayerControl();
        }
        if (gmeCubeBoLiPian.activeSelf
            && gmeCubeBoLiPian.transform.localPosition.x >= -0.01f
            && gmeCubeBoLiPian.transform.localPosition.x <= 0.01f
            && gmeCubeBoLiPian.GetComponent<MeshRenderer>().enabled)
        {
            labObj.chemContainer.isMiFeng = true;
        }
        #endregion

        #region 菜单状态
        // Slot 1 turns 0 while pouring or inverted, slot 2 turns 0 unless pouring or inverted, and
        // slot 3 turns 0 while inverted; all other cases give 1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    if (labObj.labMenu.iMenuState[1] != -1)
                    {
                        labObj.labMenu.iMenuState[1] = 0;
                    }
                    labObj.labMenu.iMenuState[3] = 0;
                }
            }
        }
        #endregion

        #region 倒置
        // Forces a 180° pose about a local point at half of qingDaoPoint.y minus 0.0006 (0.03815
        // at scale 1): the current z tilt is undone around that point, the rotation is reset, then
        // the object is turned 180° about world Z.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            Vector3 rotateCenter = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0);
            Vector3 worldRotateCenter = base.gameObject.transform.TransformPoint(rotateCenter);
            labObj.gmeObj.transform.RotateAround(worldRotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(worldRotateCenter, Vector3.forward, labObj.labRongQi.forceDeg);
            // When the inverted cover's world height is below 0.0065, the whole container is
            // lifted by 0.0065.
            if (gmeCubeBoLiPian.transform.position.y < 0.0065f)
            {
                labObj.gmeObj.transform.position += new Vector3(0, 0.0065f, 0);
            }
        }
        if (labObj.labRongQi.isDaoZhi)
        {
            // While inverted, entries starting with "H2SO4" are always cleared; the acid, gas and
            // liquid entries are cleared only when the container is neither sealed nor marked as
            // inverted in water.
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                if (labObj.chemContainer.yp[i].wutai.StartsWith("H2SO4"))
                {
                    ClearYP(i);
                }
                if (labObj.chemContainer.isMiFeng || labObj.labRongQi.isDaoZhiAndInWater)
                {
                    continue;
                }
                if (labObj.chemContainer.yp[i].wutai.StartsWith("HCl.")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("HCl大理石")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("气体")
                    || labObj.chemContainer.yp[i].wutai.StartsWith("液体"))
                {
                    ClearYP(i);
                }
            }
            // All non-"液体" link-to entries are disabled while inverted and re-enabled in the
            // branch below once upright.
            foreach (Lab3D.LinkToProperty j in labObj.linkToPropertys)
            {
                if (j.linkType != "液体")
                {
                    j.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty j in labObj.linkToPropertys)
            {
                j.isEnable = true;
            }
        }
        #endregion

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // Steam is suppressed while sealed; otherwise DrawZhengQi decides what it shows.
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

        #region 质量
        // Mass is rebuilt from zero each frame: rb.mass + all_zhi_liang * 0.001 - all_fuli +
        // attached masses. Example: 0.2 + 50 * 0.001 - 0.01 = 0.24 before attachments; an
        // attachment being dragged (mouseState 1, layer MouseSelected) is not added.
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject objXL = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            if (Lab3D.mouseState == 1 && objXL.gmeObj.layer == LayerMask.NameToLayer("MouseSelected"))
            {
                continue;
            }
            labObj.mass += objXL.mass;
        }
        #endregion

        // While dragged, pouring or inverted, gravity is off and the body is put to sleep with
        // zero velocity; otherwise the saved flags return, it wakes, and only vertical velocity is
        // kept, so horizontal drift is cancelled every frame.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("MouseSelected") && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao || labObj.labRongQi.isDaoZhi)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();//休眠，如果想继续，添加Force或Velocity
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

        // Body shadows show when the global flag is set or the container is selected, and are
        // turned off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("MouseSelected"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link positions are refreshed, links resolved, the pose snapped to its links and clamped,
        // then link positions are refreshed again so other objects read the corrected pose.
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
    /// Zeroes entry i across the parallel arrays without removing it, so indices stay valid while
    /// Update's loop is still walking them.
    /// </summary>
    void ClearYP(int i)
    {
        labObj.chemContainer.yp_zhiliang[i] = 0;
        labObj.chemContainer.yp_tiji[i] = 0;
        labObj.chemContainer.yp_mol[i] = 0;
        labObj.chemContainer.yp_zhiliang_bl[i] = string.Empty;
        labObj.chemContainer.yp_mol_bl[i] = string.Empty;
        labObj.chemContainer.iType[i] = 0;
        labObj.chemContainer.chendian_mol[i] = 0;
        labObj.chemContainer.chendian_mol_add[i] = 0;
        labObj.chemContainer.chendian_mol_reduce[i] = 0;
    }

    /// <summary>
    /// Runs after every Update: corrects the four particle systems (last argument 0, 0, 1, 2),
    /// saves the cover offset into floatDates[0], and moves particles that lie inside the container
    /// with it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
        labObj.floatDates[0] = gmeCubeBoLiPian.transform.localPosition.x;
        #region 容器移动时，令容器内的粒子跟随
        // For each world particle the container is put back at its old pose to test membership and
        // take local coordinates, then returned to its new pose to map them back, so particles
        // inside move rigidly with it. Example: a move of +0.1 in x with no rotation shifts each
        // inside particle by +0.1.
        if (labObj.oldPosition != base.gameObject.transform.position || labObj.oldEulerAngles != base.gameObject.transform.eulerAngles)
        {
            Vector3 _objPosition = base.gameObject.transform.position;
            Vector3 _objEulerAngles = base.gameObject.transform.eulerAngles;
            foreach (ParticleSystem _psWorld in Lab3D.psWorlds)
            {
                ParticleSystem.Particle[] Particles;
                Particles = new ParticleSystem.Particle[_psWorld.particleCount];
                int ParticlesQuantity = _psWorld.GetParticles(Particles);
                for (int i = 0; i < ParticlesQuantity; i++)
                {
                    base.gameObject.transform.position = labObj.oldPosition;
                    base.gameObject.transform.eulerAngles = labObj.oldEulerAngles;
                    float _t;
                    if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, Particles[i].position, out _t) == labObj)
                    {
                        Vector3 _localPosition = base.transform.InverseTransformPoint(Particles[i].position);
                        base.gameObject.transform.position = _objPosition;
                        base.gameObject.transform.eulerAngles = _objEulerAngles;
                        Particles[i].position = base.transform.TransformPoint(_localPosition);
                    }
                }
                _psWorld.SetParticles(Particles, ParticlesQuantity);
            }
            // The new pose is restored after the loops as well, since the last particle tested may
            // have left the container at its old pose.
            base.gameObject.transform.position = _objPosition;
            base.gameObject.transform.eulerAngles = _objEulerAngles;
        }
        // The old pose is stored every frame, so the next frame compares against this frame's
        // final pose.
        labObj.oldPosition = base.gameObject.transform.position;
        labObj.oldEulerAngles = base.gameObject.transform.eulerAngles;
        #endregion
    }

    /// <summary>
    /// Index 0 is the single "液体" entry added in Awake.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        if (linkByCenter != null)
        {
            labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        }
    }

    /// <summary>
    /// Every link-to entry takes the object's pivot position, not linkByCenter's.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty iObj in labObj.linkToPropertys)
        {
            iObj.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Skipped while the container is being dragged. A non-"液体" link makes the body kinematic and
    /// places it at the linked property plus its relative offset; a "液体" link, when selected or the
    /// only link, copies only the linked object's z, and is skipped if its guid finds nothing.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("MouseSelected") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo _lt in labObj.linkedTos)
        {
            if (_lt.linkType != "液体")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = _lt.linkByProperty.position + _lt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("MouseSelected") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(_lt.guid) == null)
                {
                    continue;
                }
                GameObject gmeLinkToXL = Lab3D.FindLabObjectByGuid(_lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeLinkToXL.transform.position.z);
            }
        }
    }
}
