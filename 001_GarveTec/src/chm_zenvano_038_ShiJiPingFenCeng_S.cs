/*
 * Registers a laboratory bottle as a shared LabObjectChem record and drives it every frame. Awake
 * reads the size from the object's name prefix and renames the object with the global
 * Lab3D.ObjNameNO counter. It then finds child objects by name prefix, sets the desk limits and
 * the six-entry menu, and adds the record to Lab3D.labObjs. Start fills labObj.labRongQi's shape
 * and volume tables, scaled from the body's scale, then caches and stops four particle systems,
 * restores the transform and calls Update once. Update refreshes the sealed flag, menu states,
 * drawing, total mass, rigidbody mode, shadows and link enables, and LateUpdate corrects three
 * particle systems. The three public Update* methods push positions into the link records.
 */
using UnityEngine;

public class chm_zenvano_038_ShiJiPingFenCeng_S : MonoBehaviour {
    //所在Prefab主节点 主体 主体连接中心点
    GameObject gmeObjMain, gmeBody, linkByCenter;

    // 飘动文字的提示Text
    GameObject gmeTextNoraml, gmePointText;

    /// <summary>
    /// 液体的Mesh
    /// </summary>
    GameObject gmeLiquidMesh;

    /// <summary>
    /// Both scale factors are the body's local x scale divided by 1.3, so a body scale of 1.3 gives
    /// 1 and 2.6 gives 2; Start multiplies its table heights and radii by them.
    /// </summary>
    float initMeshScale;
    float initOtherScale;
    /// <summary>
    /// 气体的Mesh
    /// </summary>
    GameObject gmeGasMesh;

    /// <summary>
    /// 固体的Mesh
    /// </summary>
    GameObject gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children named SolidMeshKeLi_0 to SolidMeshKeLi_9 and handed by ref to
    /// DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10]; // 10个颗粒

    /// <summary>
    /// 气泡特效
    /// </summary>
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;

    /// <summary>
    /// 沉淀特效
    /// </summary>
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;

    /// <summary>
    /// The single record for this object; Start, Update and the link methods all read and write
    /// their state through it.
    /// </summary>
    LabObjectChem labObj;

    /// <summary>
    /// Set in Awake from the name prefix, e.g. "250m"; Start drops the trailing character and
    /// parses the rest, so "250m" yields 250.
    /// </summary>
    string mlType;//实验物体的种类

    /// <summary>
    /// Inset applied to the x and z desk bounds; the size switch in Awake overwrites this default.
    /// </summary>
    float halfR = 0.02f; //不同Prefab半径不同

    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body_");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPao_TypeA_");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "QiPao_TypeB_");

        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDian_TypeA_");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDian_TypeB_");

        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");

        // The 30 and 60 checks form one chain and the 125 to 5000 checks a second chain; a renamed
        // 30 or 60 object no longer starts with any "_S" prefix, so the second chain leaves it
        // alone.
        if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_30_S"))
        {
            mlType = "30m";
            // Post-increment: with the counter at 7 the name ends in "_7" and the counter becomes
            // 8, which is why showName later uses ObjNameNO - 1 to get 7 again.
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_30_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_60_S"))
        {
            mlType = "60m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_60_" + Lab3D.ObjNameNO++;
        }

        if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_125_S"))
        {
            mlType = "125m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_125_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_250_S"))
        {
            mlType = "250m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_250_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_500_S"))
        {
            mlType = "500m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_500_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_1000_S"))
        {
            mlType = "1000m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_1000_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_2500_S"))
        {
            mlType = "2500m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_2500_" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("chm_zenvano_038_ShiJiPingFenCeng_5000_S"))
        {
            mlType = "5000m";
            gmeObjMain.name = "chm_zenvano_038_ShiJiPingFenCeng_5000_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh_");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh_");

        if (gmeBody == null)
        {
            Debug.Log(gameObject.name);
        }
        // Both factors come from the same expression; the tables in Start use initMeshScale for
        // the lower and profile values and initOtherScale for the upper heights and radius.
        initMeshScale = gmeBody.transform.localScale.x / (1.3f);
        initOtherScale = gmeBody.transform.localScale.x / (1.3f);

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo_");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi_" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;

        // Recovers the number just used in the rename, so showName and name share the same suffix.
        labObj.showName = "ShiJiPingFenCeng_" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = string.Empty;
        // Gives the chemistry container a back-reference to its owning record.
        labObj.chemContainer.labObj = labObj;

        // Maps the size to the unrenamed prefab name, the type string and the inset: 30 to 250 use
        // 0.02, 500 and 1000 use 0.03, 2500 and 5000 use 0.04.
        switch (mlType)
        {
            case "30m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_30_S";
                labObj.type = "ShiJiPing30ml"; halfR = 0.02f;
                break;
            case "60m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_60_S";
                labObj.type = "ShiJiPing60ml"; halfR = 0.02f;
                break;
            case "125m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_125_S";
                labObj.type = "ShiJiPing125ml"; halfR = 0.02f;
                break;
            case "250m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_250_S";
                labObj.type = "ShiJiPing250ml"; halfR = 0.02f;
                break;
            case "500m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_500_S";
                labObj.type = "ShiJiPing500ml"; halfR = 0.03f;
                break;
            case "1000m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_1000_S";
                labObj.type = "ShiJiPing1000ml"; halfR = 0.03f;
                break;
            case "2500m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_2500_S";
                labObj.type = "ShiJiPing2500ml"; halfR = 0.04f;
                break;
            case "5000m":
                labObj.prefabName = "chm_zenvano_038_ShiJiPingFenCeng_5000_S";
                labObj.type = "ShiJiPing5000ml"; halfR = 0.04f;
                break;
            default:
                Debug.LogError("该实验器材未创建");
                break;
        }

        // Spawn transform snapshot; Start writes these values back onto the object before its
        // first Update.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;

        labObj.isUseGravity = true;

        labObj.isKinematic = false;
        // Reads the rigidbody's own mass; the root object needs a Rigidbody because GetComponent's
        // result is used directly here.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;

        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // X and z are pulled in by halfR on both sides while y uses the desk bounds as is; e.g.
        // desktopMin.x = -0.5 with halfR 0.03 gives -0.47, and desktopMax.x = 0.5 gives 0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;

        labObj.limitEYType = 1;

        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.isMenuEnable = (true);

        //菜单状态对应的类型
        labObj.labMenu = new LabMenu();
        // Scales with the body; a factor of 1 gives (30, 30, 0), a factor of 2 gives (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        labObj.labMenu.iMenuState = new int[6];

        labObj.labMenu.strMenu[0] = "启动或关闭气体";
        // Entries 0 and 1 start at -1; Update's auto-control rewrites an entry only while its
        // state differs from -1, and entries 2 to 5 at -2 are not touched in this file.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "切换容器形态";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "映射表";
        labObj.labMenu.iMenuState[2] = -2;
        labObj.labMenu.strMenu[3] = "重置位置和角度";
        labObj.labMenu.iMenuState[3] = -2;
        labObj.labMenu.strMenu[4] = "泄露容器液体";
        labObj.labMenu.iMenuState[4] = -2;
        labObj.labMenu.strMenu[5] = "参数设置";
        labObj.labMenu.iMenuState[5] = -2;

        labObj.settingDialogName = "Canvas_HuaXuePingFenCeng_S_DialogSetting/HuaXuePingFenCeng_S/HuaXuePingFenCeng_S_Dialog";

        // Adding the record to the global list is what lets other objects find it, e.g. through
        // Lab3D.FindLabObjectByGuid.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Eighteen rows of two columns; column 0 rises from 0.002 to 0.0773, column 1 climbs to
        // 0.0189, falls to 0.0068 and ends at 0.0089, each multiplied by initMeshScale.
        labObj.labRongQi.HRCount = 18;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0145f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0153f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0156f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.01715f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.031f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0178f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0484f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0189f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0544f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0189f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0186f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.0575f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.0179f * initMeshScale;

        labObj.labRongQi.HRStep[9, 0] = 0.058f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.0172f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.0585f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.0161f * initMeshScale;
        labObj.labRongQi.HRStep[11, 0] = 0.059f * initMeshScale;
        labObj.labRongQi.HRStep[11, 1] = 0.0154f * initMeshScale;
        labObj.labRongQi.HRStep[12, 0] = 0.06f * initMeshScale;
        labObj.labRongQi.HRStep[12, 1] = 0.0123f * initMeshScale;
        labObj.labRongQi.HRStep[13, 0] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[13, 1] = 0.0093f * initMeshScale;
        labObj.labRongQi.HRStep[14, 0] = 0.062f * initMeshScale;
        labObj.labRongQi.HRStep[14, 1] = 0.0077f * initMeshScale;
        labObj.labRongQi.HRStep[15, 0] = 0.063f * initMeshScale;
        labObj.labRongQi.HRStep[15, 1] = 0.0068f * initMeshScale;
        labObj.labRongQi.HRStep[16, 0] = 0.0717f * initMeshScale;
        labObj.labRongQi.HRStep[16, 1] = 0.0069f * initMeshScale;
        labObj.labRongQi.HRStep[17, 0] = 0.0773f * initMeshScale;
        labObj.labRongQi.HRStep[17, 1] = 0.0089f * initMeshScale;

        // Runs only after every HRStep row is set, so anything it derives from the table sees the
        // final scaled values.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Three rows pairing a height with a volume number N taken from mlType: row 0 is 0, row 1
        // is 60*N/60 = N, row 2 is 62*N/60; for "250m" that is 250 and about 258.33.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;

        labObj.labRongQi.HVStep[1, 0] = 0.0582f * initOtherScale;
        labObj.labRongQi.HVStep[1, 1] = 60 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;

        labObj.labRongQi.HVStep[2, 0] = 0.077190f * initOtherScale;
        labObj.labRongQi.HVStep[2, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;

        // Two rows of three values; row 1's middle value repeats the top volume number of HVStep
        // row 2.
        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 105;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 30;
        labObj.labRongQi.QDStep[1, 1] = 62 * float.Parse(mlType.Substring(0, mlType.Length - 1)) / 60f;
        labObj.labRongQi.QDStep[1, 2] = 0;

        // Symmetric rows: -105 pairs with 0.013, 0 with 0, and 105 with -0.013.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -105;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.013f;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 105;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.013f;

        // X offset -0.01 and y at the top height 0.07719, both scaled by initOtherScale.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.01f * initOtherScale, 0.077190f * initOtherScale);

        labObj.labRongQi.yBottomQD = 0.002f;

        // Top height plus a fixed 0.05; with a factor of 1 this is 0.12719.
        labObj.labRongQi.maxHeightQD = 0.077190f * initOtherScale + 0.05f;

        // A vertical axis from the bottom height 0.002 to the top height 0.07719, with radius
        // 0.005, all scaled by the body factor.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.077190f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.005f * initOtherScale;

        // Converts the top volume number by 1e-6; for "250m" about 258.33 becomes about 2.583e-4.
        // It must follow the HVStep rows, and initGasDX is called only after fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // The four particle systems are cached and stopped before the first Update. Update draws
        // them every frame afterwards.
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

        // Rotation is reset to identity and then rotated by the saved Euler angles, so the stored
        // spawn pose is restored exactly.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // With the flags set in Awake this turns gravity on and leaves the body non-kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = (labObj.isUseGravity);
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = (labObj.isKinematic);
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Calling Update directly computes the sealed flag, meshes, mass and rigidbody mode before
        // the first frame renders.
        Update();
    }

    /// <summary>
    /// 气泡微调
    /// 仿射变换 矫正不同容器产生的气泡
    /// </summary>
    void LateUpdate()
    {
        // Runs after every Update, so it sees the positions drawn this frame; the last argument is
        // 0 for both bubble systems and 1 for FennerelDian type A, while type B is not passed
        // here.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }


    void Update()
    {
        // Cleared and recomputed each frame, so the container counts as sealed exactly while at
        // least one object is linked to it.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count > 0)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        // Entry 0 becomes 1 only when the container is not sealed, not tilting or inverted and has
        // no linked objects, otherwise 0; entry 1 becomes 1 when isDaoZhi or isQingDao is set and
        // 0 when neither is.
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
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // Drawing runs before DealQingDao and DealYiChu, so the meshes and particles show the
        // contents as they were before this frame's pouring and overflow handling.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Rebuilt from zero each frame so nothing accumulates; e.g. rigidbody mass 0.2 with
        // all_zhi_liang 50 gives 0.2 + 0.05, minus all_fuli.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Adds each linked object's mass, skipping GUIDs that no longer resolve and skipping any
        // linked object on the LayerLight layer while mouseState is 1.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            if (Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid) == null)
                continue;
            LabObject linkObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == 1 && linkObj.gmeObj.layer == LayerMask.NameToLayer("LayerLight"))
                continue;
            labObj.mass += linkObj.mass;
        }

        if (gmeTextNoraml != null)
        {
            // Keeps the floating text over its anchor by converting the anchor's world position to
            // screen coordinates with the main camera.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is on LayerLight with mouseState 1, or while it is tilting, gravity is
        // turned off and the body is put to sleep with zero velocity so physics does not fight the
        // motion.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("LayerLight") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = (false);
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = (false);
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            // The floating text is destroyed in this state unless the Ctrl-button flag is set.
            if (!Lab3D.isMouseCtrlButton)
            {
                if (gmeTextNoraml != null)
                    Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the spawn physics flags come back, the body is woken, and horizontal
            // velocity is zeroed each frame while vertical velocity is kept, so the bottle falls
            // but does not slide.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = (labObj.isUseGravity);
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = (labObj.isKinematic);
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The always-show flag forces shadows on; without it shadows are cast only while the
        // object is on the LayerLight layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("LayerLight"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;

        // While tilting or shaking, every incoming link property and every outgoing link property
        // other than type "Guan" is disabled; once both flags clear, all of them are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (var linkByPropery in labObj.linkByPropertys)
            {
                linkByPropery.isEnable = false;
            }
            foreach (var linkToPropery in labObj.linkToPropertys)
            {
                if (linkToPropery.linkType != "Guan")
                {
                    linkToPropery.isEnable = false;
                }
            }
        }
        else
        {
            foreach (var linkByPropery in labObj.linkByPropertys)
            {
                linkByPropery.isEnable = true;
            }
            foreach (var linkToPropery in labObj.linkToPropertys)
            {
                linkToPropery.isEnable = true;
            }
        }

        // Runs after the rigidbody mode switch so the final position and velocity of the frame
        // pass through the limits.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    /// <summary>
    /// 更新本地的位置
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        // Writes only the first entry, so linkByPropertys must hold at least one element when this
        // is called.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    /// <summary>
    /// Gives every outgoing link property the root object's current world position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToPropery in labObj.linkToPropertys)
        {
            linkToPropery.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Does nothing while the object is on LayerLight with mouseState 1, so the position it is
        // being moved to is not overridden.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LayerLight") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A link not of type "Guan" makes the body kinematic and places it at the linked
            // property's position plus the stored relative offset.
            if (linkedTo.linkType != "Guan")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "Guan" link moves the object only when it is on LayerLight or has exactly one
            // outgoing link; then z is copied from the linked object while x and y stay.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LayerLight") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }
            GameObject linkObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObj.transform.position.z);
        }
    }
}
