/*
 * Builds and runs a draggable chemistry vessel in the lab scene. Awake reads the prefab variant
 * from the clone name, picks a capacity code, renames the object and registers a LabObjectChem
 * with desk limits, link points, a menu and a settings dialog. Start fills the container tables
 * (height to radius, height to volume, pour angle to volume), derives the maximum volume from
 * them, wires the particle systems and restores the first transform. Each frame Update refreshes
 * menu states, redraws the contents, recomputes mass, toggles physics while the vessel is dragged
 * or pouring and resolves links, and LateUpdate then corrects the particle positions. Start
 * depends on mlType, the two scale factors and labObj, which are all set in Awake.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_chu_067_FenCeng : MonoBehaviour {
    /// <summary>
    /// The object this component sits on; Awake finds the named children below under it by name
    /// prefix.
    /// </summary>
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeScreen2DCenter;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    /// <summary>
    /// Worked number: a Body x scale of 0.3 gives 1, so the mesh tables in Start are used at their
    /// written size.
    /// </summary>
    float initMeshScale;    //初始Mesh比例
    /// <summary>
    /// Worked number: a Body x scale of 0.513 gives 1, while a scale of 0.3 gives about 0.585.
    /// </summary>
    float initOtherScale;   //初始除Mesh的其他物体比例
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with zhipian0 through zhipian9
    /// and handed to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Assigned from outside this code. Start stops it, Update moves it while it plays, and
    /// DrawZhengQi only gets it while the container is not sealed.
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    LabObjectChem labObj;
    /// <summary>
    /// Capacity code taken from the clone name: "125", "185", "250", "310" or "500". It selects the
    /// prefab name, halfR and the height-volume table, and it scales the pour table through
    /// float.Parse. It stays null when no clone name matches.
    /// </summary>
    string mlType;
    /// <summary>
    /// Margin taken off the desktop bounds on X and Z, set per capacity in the switch below.
    /// </summary>
    float halfR;
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeScreen2DCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"Screen2DCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, @"PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, @"PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, @"PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, @"PSFennerelDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"PointText");

        //当脚本挂载的物体名称为原名称Clone时，更新编号
        if (gmeObjMain.name.StartsWith(@"MX_201_KESHI(Clone)"))
        {
            mlType = "125";
            gmeObjMain.name = @"MX_102_SHANGPAO" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(@"MX_202_KESHI(Clone)"))
        {
            mlType = "185";
            gmeObjMain.name = @"MX_202_KESHI" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(@"MX_203_KESHI(Clone)"))
        {
            mlType = "250";
            gmeObjMain.name = @"MX_203_KESHI" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(@"MX_204_KESHI(Clone)"))
        {
            mlType = "310";
            gmeObjMain.name = @"MX_204_KESHI" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith(@"MX_205_KESHI(Clone)"))
        {
            mlType = "500";
            gmeObjMain.name = @"MX_205_KESHI" + Lab3D.ObjNameNO++;
        }

        // Both factors come from the same Body scale. For example, a scale of 0.3 gives
        // initMeshScale 1 and initOtherScale about 0.585.
        initMeshScale = gmeBody.transform.localScale.x / 0.3f;
        initOtherScale = gmeBody.transform.localScale.x / 0.513f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"SolidMeshFenMo");
        gmeSolidMeshKeLi = new GameObject[10];
        // Fills slot i from the child whose name starts with zhipian followed by i.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, @"zhipian" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // ObjNameNO - 1 is the number the rename above just took, so the display name and the
        // object name share it. If no rename ran, it is the number last taken by another object.
        labObj.showName = "FenCeng" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // halfR grows with capacity. For "500" it is 0.0425, so each X and Z bound below moves
        // 0.0425 inward. An unmatched code leaves prefabName and type unset and halfR at 0.
        switch (mlType)
        {
            case "125":
                labObj.prefabName = @"MX_FenCeng/MX_201_KESHI";
                labObj.type = "LabContainerChemObject";
                halfR = 0.025f;
                break;
            case "185":
                labObj.prefabName = @"MX_FenCeng/MX_202_KESHI";
                labObj.type = "LabContainerChemObject";
                halfR = 0.03f;
                break;
            case "250":
                labObj.prefabName = @"MX_FenCeng/MX_203_KESHI";
                labObj.type = "LabContainerChemObject";
                halfR = 0.0325f;
                break;
            case "310":
                labObj.prefabName = @"MX_FenCeng/MX_204_KESHI";
                labObj.type = "LabContainerChemObject";
                halfR = 0.035f;
                break;
            case "500":
                labObj.prefabName = @"MX_FenCeng/MX_205_KESHI";
                labObj.type = "LabContainerChemObject";
                halfR = 0.0425f;
                break;
            default:
                Debug.LogError("Unknown name: ");
                break;
        }

        // Snapshot of the starting transform, which Start writes back onto the object.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true; //解除XZ限制

        // The Rigidbody's own flags are saved so Update can restore them after dragging or pouring
        // has switched gravity off. Without a Rigidbody the mass starts at 1, but Update rewrites
        // it every frame.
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

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only X and Z are inset by halfR; Y uses the desktop bounds as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        // X and Z velocity are bounded at zero on both ends, and Y lies between -10 and 0.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        // Six link points are added, each keyed to the Body child and starting at the origin.
        // UpdateLinkToPropertys moves all of them to the vessel's world position every frame.
        Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerBottom";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.xRevType = 1;
        l.rangeMin.x = 0;
        l.yRevType = 1;
        l.rangeMin.y = 0;
        l.zRevType = 1;
        l.rangeMin.z = 0;
        labObj.linkToPropertys.Add(l);

        l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerRotateY";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.yRevType = 1;
        l.ryRevType = 1;
        l.rangeMin.y = 0;
        // Only the "125" variant gets an ry of 0.02; every other capacity gets 0.01.
        if (mlType == "125")
            l.ry = 0.02f;
        else
            l.ry = 0.01f;
        labObj.linkToPropertys.Add(l);

        l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerMoveY";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.yRevType = 1;
        l.rangeMin.y = 0;
        labObj.linkToPropertys.Add(l);

        l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerMoveXZ";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.xRevType = 1;
        l.zRevType = 1;
        l.rangeMin.z = 0;
        labObj.linkToPropertys.Add(l);

        l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerMoveXYZ";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.xRevType = 1;
        l.rangeMin.x = 0;
        l.yRevType = 1;
        l.rangeMin.y = 0;
        l.zRevType = 1;
        l.rangeMin.z = 0;
        labObj.linkToPropertys.Add(l);

        l = new Lab3D.LinkToProperty();
        l.linkType = @"LabContainerTop";
        l.linkNameSW = @"Body";
        l.position = new Vector3(0, 0, 0);
        l.yRevType = 1;
        l.rangeMin.y = 0;
        labObj.linkToPropertys.Add(l);

        Lab3D.AddTCBoxA(labObj, @"Body");

        labObj.isMenuEnable = true;

        {
            // Seven entries, with iCount matching the array length. When isMenuAutoControl is on,
            // Update rewrites the states of entries 0 and 1 every frame, unless an entry's state
            // is -1. At initMeshScale 1 the menu sits at (30, 30, 0).
            LabMenu labMenu = new LabMenu();
            labObj.labMenu = labMenu;
            labObj.labMenu.strMenu = new string[7];

            labObj.labMenu.strMenu[0] = @"氧气瓶   2020/2/10";
            labObj.labMenu.strMenu[1] = @"盖紧木塞 2020/2/10";
            labObj.labMenu.strMenu[2] = @"密度(kg/m³) ";
            labObj.labMenu.strMenu[3] = @"氢气(L) ";
            labObj.labMenu.strMenu[4] = @"清倒实验条(2条)";

            labObj.labMenu.strMenu[5] = @"清理小能人";
            labObj.labMenu.strMenu[6] = @"返回预备传送门";
            labObj.labMenu.iCount = 7;
            labObj.labMenu.iMenuState = new int[7];
            labObj.labMenu.iMenuState[0] = 1;
            labObj.labMenu.iMenuState[1] = 1;
            labObj.labMenu.iMenuState[2] = 2;
            labObj.labMenu.iMenuState[3] = 2;
            labObj.labMenu.iMenuState[4] = 2;
            labObj.labMenu.iMenuState[5] = 2;
            labObj.labMenu.iMenuState[6] = 2;
            labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        }

        labObj.settingDialogName = @"FenCengSettingDialog";

        // The object is added to the shared list only after every field above has been filled in.
        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        // The steam stays off until DrawZhengQi starts it.
        psParticleSteam.Stop();

        int i;
        i = 0;
        // Nine rows of height and radius, each scaled by initMeshScale. At scale 1 the heights
        // rise from 0.002 to 0.0688 and the radii from 0.02 to 0.0267. CreatInitMeshShaoBei is
        // called only after all nine rows are set.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.02f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0023f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.022f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0028f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.024f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.056f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0249f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.064f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.026f * initMeshScale;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.0688f * initMeshScale;
        labObj.labRongQi.HRStep[i, 1] = 0.0267f * initMeshScale;

        labObj.labRongQi.CreatInitMeshShaoBei(true, true, true, initMeshScale);
        // At a Body scale of 0.513 this point is exactly (-0.06, 0.11752, 0).
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.06f * initOtherScale, 0.11752f * initOtherScale, 0);

        // Three rows pair the angles -90, 0 and 90 with offsets of +0.04, 0 and -0.04, each times
        // initOtherScale.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        i = 0;
        labObj.labRongQi.QDSolidStep[i, 0] = -90;
        labObj.labRongQi.QDSolidStep[i, 1] = 0.04f * initOtherScale;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 0;
        labObj.labRongQi.QDSolidStep[i, 1] = 0f;
        i++;
        labObj.labRongQi.QDSolidStep[i, 0] = 90;
        labObj.labRongQi.QDSolidStep[i, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // Only the 0.1172 part scales with the body; the extra 0.05 stays fixed.
        labObj.labRongQi.maxHeightQD = 0.1172f * initOtherScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.123f * initOtherScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initOtherScale; //大圆管

        // HVStep maps liquid height to volume, starting from the scaled bottom with volume 0. Its
        // last row sets the vessel's capacity, which the fMaxV line after the QDStep table reads.
        // An unknown mlType leaves HVStep unset, and that line then throws.
        switch (mlType)
        {
            // Seven rows. Only the first height is scaled; the middle heights are raw values. The
            // last volume is 650, so fMaxV becomes 650 × 1e-6 = 6.5e-4.
            case "500":
                labObj.labRongQi.HVCount = 7;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 0f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0262f;
                labObj.labRongQi.HVStep[i, 1] = 100f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.04419f;
                labObj.labRongQi.HVStep[i, 1] = 200f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0622f;
                labObj.labRongQi.HVStep[i, 1] = 300f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0802f;
                labObj.labRongQi.HVStep[i, 1] = 400f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0982f;
                labObj.labRongQi.HVStep[i, 1] = 500f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.1172f;
                labObj.labRongQi.HVStep[i, 1] = 650f;
                break;
            case "310":
                // The first and last heights are scaled, the last by Body scale / 0.513, which
                // equals 0.1172 × initOtherScale. The two middle heights are raw. The last volume,
                // 310, gives an fMaxV of 3.1e-4.
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 0f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0216f;
                labObj.labRongQi.HVStep[i, 1] = 50f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0789f;
                labObj.labRongQi.HVStep[i, 1] = 250f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[i, 1] = 310f;
                break;
            case "250":
                // Same layout as "310", ending at 250, so fMaxV is 2.5e-4.
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 0f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.01937f;
                labObj.labRongQi.HVStep[i, 1] = 40f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.0724f;
                labObj.labRongQi.HVStep[i, 1] = 200f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[i, 1] = 250f;
                break;
            case "185":
                // Same layout, ending at 185, so fMaxV is 1.85e-4.
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 0f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.01882f;
                labObj.labRongQi.HVStep[i, 1] = 30f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.06692f;
                labObj.labRongQi.HVStep[i, 1] = 150f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[i, 1] = 185f;
                break;
            case "125":
                // Same layout, ending at 125, so fMaxV is 1.25e-4.
                labObj.labRongQi.HVCount = 4;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                i = 0;
                labObj.labRongQi.HVStep[i, 0] = 0.002f * initMeshScale;
                labObj.labRongQi.HVStep[i, 1] = 0f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.01475f;
                labObj.labRongQi.HVStep[i, 1] = 20f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.05693f;
                labObj.labRongQi.HVStep[i, 1] = 100f;
                i++;
                labObj.labRongQi.HVStep[i, 0] = 0.1172f * gmeBody.transform.localScale.x / 0.513f;
                labObj.labRongQi.HVStep[i, 1] = 125f;
                break;
            default:
                Debug.LogError("Unknown mlType: ");
                break;
        }

        // Eight rows pair falling angles (90 down to 15) with volumes scaled by capacity / 500,
        // and the third column stays 0. For "250", the 60° row gives 100 × 250 / 500 = 50 and the
        // 15° row gives 650 × 250 / 500 = 325.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        i = 0;
        labObj.labRongQi.QDStep[i, 0] = 90;
        labObj.labRongQi.QDStep[i, 1] = 0f;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 70;
        labObj.labRongQi.QDStep[i, 1] = 20 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 60;
        labObj.labRongQi.QDStep[i, 1] = 100 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 50;
        labObj.labRongQi.QDStep[i, 1] = 250 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 40;
        labObj.labRongQi.QDStep[i, 1] = 350 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 30;
        labObj.labRongQi.QDStep[i, 1] = 400 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 20;
        labObj.labRongQi.QDStep[i, 1] = 500 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;
        i++;
        labObj.labRongQi.QDStep[i, 0] = 15;
        labObj.labRongQi.QDStep[i, 1] = 650 * float.Parse(mlType) / 500;
        labObj.labRongQi.QDStep[i, 2] = 0f;

        // The maximum volume is the last height-volume row times 1e-6. initGasDX runs only after
        // fMaxV has been set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.05f, 0);

        // For each of the four systems, the component is cached along with its emission and shape
        // modules, then stopped. Unity modules are handles onto the same system, so later changes
        // through them reach it.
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

        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity before Rotate, so the saved Euler angles apply from
        // zero and not on top of the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Puts back the Rigidbody flags saved in Awake.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored transform and velocity before the first link refresh.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        //初始化关系
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        // Runs one full frame of drawing, mass and link work at the end of Start, before Unity's
        // own first Update.
        Update();
    }
    void LateUpdate()
    {
        // Runs after Update has redrawn the particles. It passes each child's local position and a
        // mode of 0, 0, 1 or 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    void Update()
    {
        // While the steam plays it follows the parent's position plus 0.087 in Y, so it needs the
        // object to have a parent.
        if (psParticleSteam.isPlaying)
            psParticleSteam.transform.position = transform.parent.position + new Vector3(0, 0.087f, 0);

        // The sealed flag is cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;

        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is set to 1 and drops to 0 when the container is sealed, pouring, or
            // isDaoZhi, or when anything is linked onto it.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
            }

            // Entry 1 is 1 only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
        }

        // The contents are drawn first, then bubbles, then the FennerelDian particles. The refs
        // let these calls replace the cached objects.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        if (!labObj.chemContainer.isMiFeng)
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        // Pouring is handled before overflow, within the same frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from zero every frame: the Rigidbody mass (0 without one), plus
        // all_zhi_liang × 0.001, minus all_fuli. For example, 1 + 200 × 0.001 - 0.05 = 1.15,
        // before any linked objects are added.
        labObj.mass = 0;
        Rigidbody r = labObj.gmeObj.GetComponent<Rigidbody>();
        if (r != null)
        {
            labObj.mass = r.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject lbo = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // An object that is being dragged (mouse state 1 on the MouseCatchCollider layer) does
            // not add its mass.
            if (Lab3D.mouseState == 1 && lbo.gmeObj.layer == LayerMask.NameToLayer("MouseCatchCollider"))
                continue;
            labObj.mass += lbo.mass;
        }

        if (gmeTextNoraml != null)
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);

        // While the vessel is dragged or pouring, physics is frozen: gravity off, kinematic off,
        // the body asleep and its velocity zeroed.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("MouseCatchCollider") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            // The label is destroyed unless the mouse control button flag is set.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
                UnityEngine.Object.Destroy(gmeTextNoraml);
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the saved flags are restored and the body is woken. Only vertical velocity
            // is kept, so there is no sideways drift.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
            body.velocity = new Vector3(0, body.velocity.y, 0);
        }

        // The body casts shadows when shadows are forced on or while it is being dragged.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("MouseCatchCollider"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;

        // Link points are refreshed, link-tos are applied, the object is snapped to its parent,
        // then clamped, and the points are refreshed again. This way other objects read positions
        // that have already been clamped.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Passes the menu anchor's current world position to the menu.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
    // The vessel offers no link-by points of its own, so there is nothing to refresh here.
    public void UpdateLinkByPropertys() { }
    /// <summary>
    /// Moves every link point of this vessel to its world position, replacing the origin set in
    /// Awake.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty l in labObj.linkToPropertys)
        {
            l.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()     //与Link操作之间的物体信息交互
    {
        // While the vessel is being dragged its links are ignored, so the mouse keeps control of
        // it.
        if (gmeObjMain.layer == LayerMask.NameToLayer(@"MouseCatchCollider") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != "LabContainerScreen2DCenter")
            {
                // A link of any other kind makes the body kinematic and snaps it to the parent
                // link point plus its offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // A screen-center link is applied only while the vessel is dragged or when it is the
            // only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("MouseCatchCollider") && labObj.linkedTos.Count != 1)
                continue;

            // Links whose target object can no longer be found are skipped.
            if (Lab3D.FindLabObjectByGuid(lt.guid) == null)
                continue;
            GameObject targetGmeObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

            // Copies only the target's Z; X and Y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetGmeObj.transform.position.z);
        }

        // Refreshes the menu anchor after any snapping above has moved the vessel.
        labObj.labMenu.screen2DCenterPosition = gmeScreen2DCenter.transform.position;
    }
}
