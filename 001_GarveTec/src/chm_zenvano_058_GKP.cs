/*
 * Sets up and runs one lab container object in a Unity chemistry scene. Awake picks a capacity
 * variant from the GameObject's name prefix and renames the object with the shared Lab3D.ObjNameNO
 * counter. It then finds the named children and registers a LabObjectChem with Lab3D, holding its
 * desk limits, link points and menu. Start fills the LabRongQi shape and volume tables from the
 * body's initial scale, builds the meshes, stops the particle systems and restores the saved
 * transform. Each frame Update works out the sealed flag and the total mass from the attached
 * objects, switches rigidbody behaviour and snaps the object to linked parents; LateUpdate
 * re-copies the link positions afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using System.Runtime.CompilerServices;

public class chm_zenvano_058_GKP : MonoBehaviour
{
    //物体主控节点
    GameObject gmeObjMain;
    //子对象
    GameObject gmeBody;//容器身体
    /// <summary>
    /// Its world position is copied into linkByPropertys[0] on every refresh, so the attach point
    /// follows the body.
    /// </summary>
    GameObject gmeLinkByCenter;//标准化连接中心标记
    GameObject gmeCubeBoLiPian;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Set in Awake to the body's localScale.x divided by 0.95, so a body scaled 0.95 gives a
    /// factor of 1 and one scaled 1.9 gives 2; it multiplies the HRStep table and the menu offset.
    /// </summary>
    float initMeshScale = 0;//文件建立时的Mesh大小
    /// <summary>
    /// Computed exactly as initMeshScale is, but used for the volume-step heights, the solid and
    /// pour tables and the guide axis.
    /// </summary>
    float initOtherScale = 0;//文件建立时的除Mesh外的其它物体大小
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled from children whose names start "keli0" to "keli9", passed by ref to
    /// DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    /// <summary>
    /// One of "100", "250", "1020" or "2000", chosen by name prefix; it selects type, halfR and
    /// link ranges, and Start parses it as a number for the volume steps.
    /// </summary>
    string mlType;
    /// <summary>
    /// Inset applied to the desktop bounds in x and z; it stays 0 when no name prefix matched.
    /// </summary>
    float halfR = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]void Awake()
    {
        // During scene loading, only the first child whose name contains "_LvJingBu" is dropped
        // from Lab3D.labObjs and destroyed immediately; the break stops the search after that one.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("_LvJingBu") == -1)
                {
                    continue;
                }
                Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                DestroyImmediate(child.gameObject);
                break;
            }
        }

        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "容器");
        gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "parentCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "textpoint");

        // Each branch keeps the matched prefix and appends the post-incremented counter, e.g.
        // ObjNameNO 7 gives "zenvano_058_GKP7" and leaves the counter at 8. If nothing matches,
        // the name is unchanged and mlType stays null, which reaches the default case below.
        if (gmeObjMain.name.StartsWith("zenvano_059_K2S"))
        {
            mlType = "100";
            gmeObjMain.name = "zenvano_059_K2S" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_4_2"))
        {
            mlType = "250";
            gmeObjMain.name = "zenvano_4_2" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_058_GKP"))
        {
            mlType = "1020";//摩尔体积
            gmeObjMain.name = "zenvano_058_GKP" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_060_GKP"))
        {
            mlType = "2000";
            gmeObjMain.name = "zenvano_060_GKP" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_061_GKP"))
        {
            mlType = "100";
            gmeObjMain.name = "zenvano_061_GKP" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_062_GKP"))
        {
            mlType = "250";
            gmeObjMain.name = "zenvano_062_GKP" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_063_GKP"))
        {
            mlType = "1020";
            gmeObjMain.name = "zenvano_063_GKP" + (Lab3D.ObjNameNO++);
        }
        else if (gmeObjMain.name.StartsWith("zenvano_064_GKP"))
        {
            mlType = "2000";
            gmeObjMain.name = "zenvano_064_GKP" + (Lab3D.ObjNameNO++);
        }

        // These mesh children are handed by ref to DrawAll in Update, which draws the contents
        // into them.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "液体Mesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "气体Mesh");

        //标准初始时的大小
        initMeshScale = gmeBody.transform.localScale.x / 0.95f;
        initOtherScale = gmeBody.transform.localScale.x / 0.95f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "固体Mesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "1.11431_");
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; ++i)
        {
            this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "keli" + i);
        }
        //---------------------------------------------------------
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // The counter was already post-incremented during renaming, so ObjNameNO - 1 is the same
        // number that ends the object's name.
        labObj.showName = "气态硫酸铵" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        //------------------------------------------------------------
        switch (mlType)
        {
            // The four cases differ only in type and halfR; e.g. "250" gives type "mianshiM" and
            // halfR 0.025. prefabName takes the name up to its first underscore, so
            // "zenvano_058_GKP7" contributes "zenvano".
            case "100":
                labObj.prefabName = "zenvano_058_GKP" + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
                labObj.type = "mianshiS";
                halfR = 0.02f;
                break;
            case "250":
                labObj.prefabName = "zenvano_058_GKP" + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
                labObj.type = "mianshiM";
                halfR = 0.025f;
                break;
            case "1020":
                labObj.prefabName = "zenvano_058_GKP" + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
                labObj.type = "mianshi";
                halfR = 0.03f;
                break;
            case "2000":
                labObj.prefabName = "zenvano_058_GKP" + gmeObjMain.name.Substring(0, gmeObjMain.name.IndexOf("_"));
                labObj.type = "mianshiL";
                halfR = 0.04f;
                break;
            default:
                Debug.LogError("要添加物质的名称未定义");
                break;
        }

        //-------------------------------------------------
        //以下参数对任何物体都有效
        labObj.position0 = transform.position;
        // The saved position, angles and scale are what Start writes back onto the transform.
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // This is only the bare rigidbody mass; Update recomputes labObj.mass every frame with
        // contents and attached objects added.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        //------------------------------------------------------------
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop box shrunk by halfR on x and z, with y left as is; e.g. desktopMin.x -0.5
        // with halfR 0.03 gives -0.47, and desktopMax.x 0.5 gives 0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //------------------------------------------------------------
        Lab3D.LinkByProperty lk = new Lab3D.LinkByProperty();
        // The single link-by entry is matched to the "parentCenter" child and capped at a count of
        // 1; its position is rewritten by UpdateLinkByPropertys.
        lk.linkNameSW = "parentCenter";
        lk.maxLinkCount = 1;
        // Each variant sets a link type and range here; the 2000 variant shares the 1020 one.
        if (mlType == "1020" || mlType == "2000")
        {
            // The y range reaches much further below the point (-0.12) than above it (0.03), and
            // the x/z half-width grows with capacity: 0.02, 0.03, 0.04.
            lk.linkType = "Xuan_Yu_Ta_Jia";
            lk.rangeMin = new Vector3(-0.04f, -0.12f, -0.04f);
            lk.rangeMax = new Vector3(0.04f, 0.03f, 0.04f);
        }
        else if (mlType == "250")
        {
            lk.linkType = "A1";
            lk.rangeMin = new Vector3(-0.03f, -0.1f, -0.03f);
            lk.rangeMax = new Vector3(0.03f, 0.03f, 0.03f);
        }
        else if (mlType == "100")
        {
            lk.linkType = "A0";
            lk.rangeMin = new Vector3(-0.02f, -0.08f, -0.02f);
            lk.rangeMax = new Vector3(0.02f, 0.02f, 0.02f);
        }
        labObj.linkByPropertys.Add(lk);
        //--------------------------------------------
        Lab3D.LinkToProperty lt = new Lab3D.LinkToProperty();
        // Four link-to entries all anchor at "center" and start at the origin;
        // UpdateLinkToPropertys replaces each position with the object's pivot on every refresh.
        lt.linkType = "Small_Glass";
        lt.linkNameSW = "center";
        lt.position = new Vector3(0, 0, 0);
        lt.xRevType = 1;
        lt.rangeMin.x = 0f;
        lt.yRevType = 1;
        lt.rangeMin.y = 0f;
        lt.zRevType = 1;
        lt.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(lt);
        //--------------------------------------------
        lt = new Lab3D.LinkToProperty();
        lt.linkType = "Dropper";
        lt.linkNameSW = "center";
        lt.position = new Vector3(0, 0, 0);
        lt.yRevType = 1;
        lt.ryRevType = 1;
        lt.rangeMin.y = 0f;
        // Only the Dropper entry also sets ryRevType and ry.
        lt.ry = 0.015f;
        labObj.linkToPropertys.Add(lt);
        //--------------------------------------------
        lt = new Lab3D.LinkToProperty();
        lt.linkType = "Rubber_Plug";
        lt.linkNameSW = "center";
        lt.position = new Vector3(0, 0, 0);
        lt.yRevType = 1;
        lt.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(lt);
        //--------------------------------------------
        lt = new Lab3D.LinkToProperty();
        lt.linkType = "Glass_Rod";
        lt.linkNameSW = "center";
        lt.position = new Vector3(0, 0, 0);
        lt.yRevType = 1;
        lt.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(lt);
        //----------------------------------------------------------
        Lab3D.AddTCBoxA(labObj, "center");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the body, e.g. a factor of 1 gives (30, 30, 0) and 2 gives
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * this.initMeshScale, 30 * this.initMeshScale, 0);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "参数";
        labObj.labMenu.strMenu[1] = "测量";
        labObj.labMenu.strMenu[2] = "标签";
        labObj.labMenu.strMenu[3] = "透明";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 0;
        labObj.labMenu.iMenuState[3] = 1;
        //----------------------------------------------------------
        labObj.settingDialogName = "zongHe";

        // Registration comes last, after every property above is filled in.
        Lab3D.labObjs.Add(labObj);
    }

    //开始时调用 已完成该物体的Reset过程
    [MethodImpl(MethodImplOptions.NoInlining)]void Start()
    {
        // Outside loading, the first "_LvJingBu" child is moved to this object's parent, and its
        // lab entry records this object's already numbered name as parentName.
        if (!Lab3D.isLoading)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.name.IndexOf("_LvJingBu") == -1)
                {
                    continue;
                }
                child.SetParent(gameObject.transform.parent);
                Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                break;
            }
        }

        //HR量筒容积,mL
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 6;
        // Nine rows of two values, each scaled by initMeshScale; they must be in place before
        // CreatInitMesh below builds the meshes from them.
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
        labObj.labRongQi.CreatInitMesh(true, true, true);//生成所有Mesh
        //量杯
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.06f * initOtherScale;
        // The second column holds volumes in mL from the capacity, e.g. "250" gives 60 * 250 / 60
        // = 250 here and 70 * 250 / 60 ≈ 291.67 in the top row.
        labObj.labRongQi.HVStep[1, 1] = 60 * float.Parse(mlType) / 60;
        labObj.labRongQi.HVStep[2, 0] = 0.0775f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 70 * float.Parse(mlType) / 60;

        labObj.labRongQi.QDCount = 2;
        // Three columns per row; row 1 reuses the top HVStep volume, 70 * mL / 60.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 28;
        labObj.labRongQi.QDStep[1, 1] = 70 * float.Parse(mlType) / 60;
        labObj.labRongQi.QDStep[1, 2] = 0;
        //固体亮线容器数据
        labObj.labRongQi.QDSolidCount = 3;
        // Symmetric rows: -90 with +0.018 offset, 0 with none, 90 with -0.018, all scaled by
        // initOtherScale.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initOtherScale;

        //清道的位置
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0159f * initOtherScale, 0.0775f * initOtherScale);

        labObj.labRongQi.yBottomQD = 0.002f;
        // With a scale factor of 1 this is 0.0775 + 0.05 = 0.1275.
        labObj.labRongQi.maxHeightQD = 0.0775f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin =
            new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.0775f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initOtherScale;
        // Reads the last HVStep row, so it has to follow the HVStep setup; e.g. "250" gives about
        // 291.67 * 1e-6. initGasDX then receives the container with this limit set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;// 最大体积
        LabRongQi.initGasDX(labObj.chemContainer);

        //初始化动态粒子系统
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each particle system is cached with its emission and shape modules and stopped here; the
        // Type B dot system found in Awake is not wired up.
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

        // Rotation is reset to identity before Rotate, so the saved angles are applied absolutely
        // rather than added to the prefab's rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // After clamping, the link points are refreshed and Update runs once, so the sealed flag,
        // mass and meshes are set before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    //所有物体更新完以后再调用
    [MethodImpl(MethodImplOptions.NoInlining)]void LateUpdate()
    {
        // Only rigidbody objects refresh here, and never while loading, so link points match
        // positions changed by other objects during Update.
        if (labObj.isRigidbody)
        {
            if (Lab3D.isLoading) { return; }
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]void Update()
    {
        // Cleared every frame, then set from the first linked-by object whose name matches one of
        // the five patterns; the loop ends at that match even when the flag stays false.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject tbj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (tbj.name.StartsWith("zenvano_4_2_GLP"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
            // Thresholds differ by prefix: GTP needs more than 0 of its own linked-bys, GKP more
            // than 1 and GSP more than 2; e.g. a GKP with exactly 1 leaves the flag false.
            if (tbj.name.StartsWith("zenvano_4_2_GTP"))
            {
                LabObject tbj1 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
                if (tbj1.linkedBys.Count > 0)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (tbj.name.StartsWith("zenvano_4_2_GKP"))
            {
                LabObject tbj2 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
                if (tbj2.linkedBys.Count > 1)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (tbj.name.StartsWith("zenvano_4_2_GSP"))
            {
                LabObject tbj3 = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
                if (tbj3.linkedBys.Count > 2)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (tbj.name.IndexOf("_LvJingBu") != -1)
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // DrawAll redraws the contents into the mesh children passed by ref, then DealYiChu
        // handles the contents using the same labObj.
        labObj.labRongQi.DrawAll(labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass = rigidbody mass + all_zhi_liang * 0.001 - all_fuli + each attached object's mass;
        // e.g. 0.2 + 50 * 0.001 - 0.01 = 0.24 before attachments. Attachments on the wp_invisible
        // layer are skipped while mouseState is 1.
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject tbj = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            if (Lab3D.mouseState == 1 && tbj.gmeObj.layer == LayerMask.NameToLayer("wp_invisible"))
            {
                continue;
            }
            labObj.mass += tbj.mass;
        }

        if (this.gmeTextNoraml != null)
        {
            // When the label exists, it is kept at the screen position of the textpoint child.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While dragged (wp_invisible layer with mouseState 1) or while isQingDao is set, the body
        // is frozen: no gravity, asleep, zero velocity; the label is destroyed unless the
        // control-button flag is set.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("wp_invisible") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && this.gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the rigidbody settings come back from labObj, and only vertical velocity
            // is kept, so the body can fall but not slide sideways.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are on when always-show is set or while the object is on the wp_invisible layer,
        // and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("wp_invisible"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Order matters: refresh link points, update link targets, snap to the parent, clamp
        // position and velocity, then refresh the link points again so they match the final
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //更新由一端被移动
    [MethodImpl(MethodImplOptions.NoInlining)]public void UpdateLinkByPropertys()
    {
        // Only the first link-by entry exists, the one Awake added for "parentCenter".
        labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
    }
    //更新第二端时物体的目标值
    [MethodImpl(MethodImplOptions.NoInlining)]public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lk in labObj.linkToPropertys)
        {
            // All link-to entries share the object's pivot, whatever their link type.
            lk.position = labObj.gmeObj.transform.position;
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]public void UpdateTransFormForLink()
    {
        // Snapping is skipped while the object is being dragged.
        if (this.gmeObjMain.layer == LayerMask.NameToLayer("wp_invisible") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo a in this.labObj.linkedTos)
        {
            // Any link other than "Jiao_Ban" makes the body kinematic and places it at the
            // parent's point plus the stored offset, e.g. (0.1, 0.8, 0.2) + (0, 0.05, 0) = (0.1,
            // 0.85, 0.2).
            if (a.linkType != "Jiao_Ban")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                this.labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
                continue;
            }
            // A "Jiao_Ban" link applies only on the wp_invisible layer or when it is the sole
            // linked-to entry, and then copies just the z coordinate of the linked object, keeping
            // x and y.
            if (this.labObj.gmeObj.layer != LayerMask.NameToLayer("wp_invisible") && this.labObj.linkedTos.Count != 1) { continue; }
            LabObject tbj = Lab3D.FindLabObjectByGuid(a.guid);
            if (tbj == null) { continue; }
            GameObject gmeLink = tbj.gmeObj;
            this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x,
                this.labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
        }
    }
}
