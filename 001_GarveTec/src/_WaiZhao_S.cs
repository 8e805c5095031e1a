/*
 * Sets up one lab vessel object in a Unity scene and keeps it in step each frame. Awake finds the
 * named child objects, builds a LabObjectChem record with pose, physics, limit, link and menu
 * data, and adds it to Lab3D.labObjs. Start then fills the labRongQi tables, creates the initial
 * mesh, wires four particle systems and restores the saved pose. Update drives menu states, the
 * forced 180-degree flip, drawing, mass, Rigidbody behaviour and link updates, and LateUpdate
 * carries world particles along when the object moves. All of these share the single labObj
 * record, so Awake must run before Start and Update.
 */
using UnityEngine;

public class _WaiZhao_S : MonoBehaviour
{
    GameObject gmeObjMain;

    GameObject gmeBody;

    GameObject gmeTextNoraml;
    GameObject gmePointText;
    GameObject gmeLinkedByCenter;

    GameObject gmeLiquidMesh;
    /// <summary>
    /// Both scale factors are 1 after Awake. initMeshScale multiplies the geometry tables, the menu
    /// position and qingDaoPoint in Start, while initOtherScale multiplies QDSolidStep and
    /// daoGuanAxisR.
    /// </summary>
    float initMeshScale = 1.0f;
    float initOtherScale;

    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots are filled in Awake from children whose names start with "xiti_keli0" through
    /// "xiti_keli9", and the whole array is passed by ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    GameObject gmeRongQi;

    LabObjectChem labObj;

    string mlType = "外挂";

    //program start, only run one time
    void Awake()
    {
        gmeObjMain = gameObject;

        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        gmeRongQi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "RongQi");
        gmeLinkedByCenter = Lab3D.GetChildGameObjectByName(gameObject, "LinkedByCenter");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");

        // The counter is post-incremented, so this object gets the current value and the next
        // object a higher one; with ObjNameNO at 3 the name becomes "WaiZhao3" and the counter
        // becomes 4.
        gmeObjMain.name = "WaiZhao" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        initMeshScale = 1.0f;
        initOtherScale = 1.0f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiti_waibu");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiti_mofen");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "xiti_keli" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Subtracting 1 undoes the increment above so the shown number matches the name suffix: a
        // counter of 4 gives "外挂3" for "WaiZhao3".
        labObj.showName = "外挂" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        // The Rigidbody settings found here are stored as the defaults that Update restores in its
        // else branch; without a Rigidbody the flags are off and mass is 1.
        Rigidbody r = labObj.gmeObj.GetComponent<Rigidbody>();
        if (r != null) { labObj.isRigidbody = true; labObj.isKinematic = r.isKinematic; labObj.isUseGravity = r.useGravity; labObj.mass = r.mass; }
        else { labObj.isRigidbody = false; labObj.isKinematic = false; labObj.isUseGravity = false; labObj.mass = 1; }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits are the desktop box of Lab3D.labScene, copied component by component
        // into new vectors.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // A single link point is registered (maxLinkCount 1), with a range box of ±0.03 in x and z
        // and ±0.05 in y. Update enables it only while isDaoZhi is set, and UpdateLinkByPropertys
        // moves it to LinkedByCenter.
        Lab3D.LinkByProperty l = new Lab3D.LinkByProperty();
        l.linkType = "LinkTypeWaiZhao";
        l.linkNameSW = "LinkedByCenter";
        l.maxLinkCount = 1;
        l.rangeMin.x = -0.03f; l.rangeMax.x = 0.03f;
        l.rangeMin.y = -0.05f; l.rangeMax.y = 0.05f;
        l.rangeMin.z = -0.03f; l.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(l);

        Lab3D.AddTCBoxA(labObj, "box");
        labObj.isMenuEnable = true;

        //标签相关信息
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 the menu sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        // Entries 0 and 1 start at state 1 and are recomputed in Update when isMenuAutoControl is
        // set; entry 2 keeps state 2 because Update never touches it.
        labObj.labMenu.strMenu[0] = "open"; labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "清倒"; labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "delete"; labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "DLabChemContainerVSetting";

        // Registering in Awake makes the record visible to Lab3D lookups before any Start runs.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        //variant parameter
        labObj.labRongQi.HRCount = 11;
        // HRStep rows must be filled before CreatInitMesh below. Each of the 11 rows holds two
        // values scaled by initMeshScale, and HRCount sets the row count of the array.
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0047f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.0203f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.0068f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0255f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.0094f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0323f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.0125f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0386f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.0146f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0407f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.0172f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.046f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.0292f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0483f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0334f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.0421f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.073f * initMeshScale; labObj.labRongQi.HRStep[8, 1] = 0.0421f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.0812f * initMeshScale; labObj.labRongQi.HRStep[9, 1] = 0.0448f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.1172f * initMeshScale; labObj.labRongQi.HRStep[10, 1] = 0.0448f * initMeshScale;

        //系统初始化工作
        labObj.labRongQi.CreatInitMesh(true, true, true);//必须初始调用一次,但不能再awake中调用

        // Seven rows. The first column rises from 0.002 to 0.1172, which matches the last HRStep
        // first-column value and daoGuanAxisMax.y. The second column rises from 0 to 650, and its
        // final entry feeds fMaxV.
        labObj.labRongQi.HVCount = 7;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f; labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0262f; labObj.labRongQi.HVStep[1, 1] = 100;
        labObj.labRongQi.HVStep[2, 0] = 0.04419f; labObj.labRongQi.HVStep[2, 1] = 200;
        labObj.labRongQi.HVStep[3, 0] = 0.0622f; labObj.labRongQi.HVStep[3, 1] = 300;
        labObj.labRongQi.HVStep[4, 0] = 0.0802f; labObj.labRongQi.HVStep[4, 1] = 400;
        labObj.labRongQi.HVStep[5, 0] = 0.0982f; labObj.labRongQi.HVStep[5, 1] = 500;
        labObj.labRongQi.HVStep[6, 0] = 0.1172f; labObj.labRongQi.HVStep[6, 1] = 650;

        //三维相邻变式折线图特殊点数组  
        labObj.labRongQi.QDCount = 7;
        // QDStep rows have three columns, and the third is 0 in every row; the second column
        // climbs from 0 to 580 while the first falls from 105 to 30.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 105; labObj.labRongQi.QDStep[0, 1] = 0; labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 92; labObj.labRongQi.QDStep[1, 1] = 100; labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 83.43069f; labObj.labRongQi.QDStep[2, 1] = 200; labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 76.8317f; labObj.labRongQi.QDStep[3, 1] = 300; labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70.9f; labObj.labRongQi.QDStep[4, 1] = 400; labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 61; labObj.labRongQi.QDStep[5, 1] = 500; labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 30; labObj.labRongQi.QDStep[6, 1] = 580; labObj.labRongQi.QDStep[6, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        // The three rows are symmetric about the middle: -105 pairs with 0.04, 0 with 0, and 105
        // with -0.04, with each offset scaled by initOtherScale.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -105; labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initOtherScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105; labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initOtherScale;

        labObj.labRongQi.qingDaoPoint = new Vector3(0.044f * initMeshScale, 0.1262f * initMeshScale, 0);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScale;
        // With the scale at 1, maxHeightQD equals qingDaoPoint.y at 0.1262, but unlike the two
        // lines above it is not multiplied by initMeshScale.
        labObj.labRongQi.maxHeightQD = 0.1262f;

        //几何中心
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1172f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.016f * initOtherScale;

        // Converts the last HVStep second-column value into fMaxV: 650 × 0.000001 = 0.00065. This
        // reads HVStep, so it must come after the HVStep fill.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // initGasDX runs after fMaxV is set on the same chemContainer it receives.
        LabRongQi.initGasDX(labObj.chemContainer);

        //apply
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // Each of the four particle systems is cached with its emission and shape modules and then
        // stopped, so all start idle. LateUpdate and the draw calls in Update use these cached
        // references.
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

        // Rebuilds the pose saved in Awake. Rotation is reset to identity before Rotate applies
        // eulerAngles0, so any rotation set since Awake is discarded, and then the pose is
        // clamped.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly lets the first DrawAll and link updates run during Start instead
        // of waiting for the first frame.
        Update();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Each particle system is passed with its own local position and a mode of 0, 1 or 2; the
        // two QiPao systems share mode 0.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

        // Particles are moved only when the pose has changed since the last frame. oldPosition and
        // oldEulerAngles are written at the end of this method.
        if (labObj.oldPosition != gameObject.transform.position || labObj.oldEulerAngles != gameObject.transform.eulerAngles)
        {
            Vector3 v0 = gameObject.transform.position;
            Vector3 euler0 = gameObject.transform.eulerAngles;

            foreach (ParticleSystem chil in Lab3D.psWorlds)
            {
                // The array is sized to the current particleCount, and SetParticles writes back
                // exactly numPar, the count GetParticles returned.
                ParticleSystem.Particle[] p = new ParticleSystem.Particle[chil.particleCount];
                int numPar = chil.GetParticles(p);

                for (int i = 0; i < numPar; i++)
                {
                    // The containment test and InverseTransformPoint must see the old pose, so the
                    // transform is put back to it for every particle. The new pose is restored
                    // right after a hit, so TransformPoint places the particle at the same local
                    // offset under the new pose.
                    gameObject.transform.position = labObj.oldPosition;
                    gameObject.transform.eulerAngles = labObj.oldEulerAngles;

                    float f;
                    // Only particles that WorldPositionInWitchRongQiByHRStep assigns to this
                    // labObj are carried along; all others keep their world positions.
                    if (LabRongQi.WorldPositionInWitchRongQiByHRStep(null, p[i].position, out f) == labObj)
                    {
                        Vector3 v = transform.InverseTransformPoint(p[i].position);

                        gameObject.transform.position = v0;
                        gameObject.transform.eulerAngles = euler0;

                        p[i].position = transform.TransformPoint(v);
                    }
                }
                chil.SetParticles(p, numPar);
            }
            // Restores the new pose after the loop, because a particle that was not inside this
            // vessel leaves the transform at the old pose.
            gameObject.transform.position = v0;
            gameObject.transform.eulerAngles = euler0;
        }

        labObj.oldPosition = gameObject.transform.position;
        labObj.oldEulerAngles = gameObject.transform.eulerAngles;
    }

    // Update is called once per frame
    void Update()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // isMiFeng is cleared at the start of every Update, so it never stays set into the next
        // frame from this object's side.
        labObj.chemContainer.isMiFeng = false;

        //处理左右菜单
        if (labObj.isMenuEnable)
        {
            if (labObj.isMenuAutoControl)
            {
                // A state of -1 leaves an entry alone. Otherwise entry 0 becomes 1 and drops to 0
                // when neither isDaoZhi nor isQingDao is set. Entry 1 becomes 1 and drops to 0
                // while isDaoZhi is set or an iTween component is present.
                if (labObj.labMenu.iMenuState[0] != -1)
                {
                    labObj.labMenu.iMenuState[0] = 1;
                    if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
                    {
                        labObj.labMenu.iMenuState[0] = 0;
                    }
                }
                if (labObj.labMenu.iMenuState[1] != -1)
                {
                    labObj.labMenu.iMenuState[1] = 1;
                    if (labObj.labRongQi.isDaoZhi)
                    {
                        labObj.labMenu.iMenuState[1] = 0;
                    }
                    if (gameObject.GetComponent<iTween>() != null)
                    {
                        labObj.labMenu.iMenuState[1] = 0;
                    }
                }
            }
        }

        // While isDaoZhi holds and isQingDao does not, the object is forced upside down every
        // frame. The pivot is the local point at half of qingDaoPoint.y minus 0.0006, which is
        // 0.1262 / 2 − 0.0006 = 0.0625 at scale 1.
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.isDaoZhi)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            labObj.labRongQi.isReDrawAll = true;

            Vector3 a = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2 - 0.0006f, 0);
            Vector3 v = gameObject.transform.TransformPoint(a);

            // Rotating by minus the current z angle around the pivot first brings the tilt back to
            // zero without shifting the pivot. The rotation is then cleared, and a 180-degree turn
            // about world z is applied around the same pivot.
            labObj.gmeObj.transform.RotateAround(v, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(v, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        // Drawing runs after the forced flip, so the meshes use this frame's pose and the
        // isReDrawAll request.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        //画出相关话粒子
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt every frame from the Rigidbody mass (0 without one), plus all_zhi_liang
        // × 0.001, minus all_fuli; for example, 0.2 + 50 × 0.001 − 0 = 0.25. The masses of linked
        // objects are then added.
        labObj.mass = 0;
        Rigidbody r = labObj.gmeObj.GetComponent<Rigidbody>();
        if (r != null)
        {
            labObj.mass = r.mass;
        }
        labObj.mass = labObj.mass + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject o = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // Linked objects on the layerLabObject layer are left out of the sum while
            // Lab3D.mouseState is 1.
            if (Lab3D.mouseState == 1 && o.gmeObj.layer == LayerMask.NameToLayer("layerLabObject"))
            {
                continue;
            }
            labObj.mass = labObj.mass + o.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // When the object is on layerLabObject with Lab3D.mouseState at 1, or while isQingDao is
        // set, the Rigidbody loses gravity, is put to sleep and has its velocity zeroed.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("layerLabObject") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (Lab3D.isMouseCtrlButton == false && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            // Otherwise the gravity and kinematic defaults captured in Awake are restored, and the
            // body is woken.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp(); //激活物体,防止Rgibidbody休眠不动

                Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
                // Only vertical velocity is kept, so (0.3, -1, 0.2) becomes (0, -1, 0).
                rb.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        foreach (Lab3D.LinkByProperty l in labObj.linkByPropertys)
        {
            // The link point registered in Awake accepts links only while isDaoZhi is set.
            if (labObj.labRongQi.isDaoZhi == false) { l.isEnable = false; }
            else { l.isEnable = true; }
        }

        // Shadows are on when isAlwaysShowShadow is set or the object is on the layerLabObject
        // layer, and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (gmeObjMain.layer == LayerMask.NameToLayer("layerLabObject"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        //处理跟随和被跟随物体
        Lab3D.FixPosition(labObj);
        // Clamping runs again after this frame's moves, and the link updates run last so they see
        // the final pose of the frame.
        Lab3D.FixVelocity(labObj);
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //updates
    public void UpdateLinkByPropertys()
    {
        //更新绑定关系中的粘接点位置,连在一个点位置
        if (labObj.labRongQi.isDaoZhi)
        {
            // Only index 0 is updated, since that is the one link property added in Awake. It
            // follows LinkedByCenter while isDaoZhi holds and otherwise keeps its last position.
            labObj.linkByPropertys[0].position = gmeLinkedByCenter.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty l in labObj.linkToPropertys)
        {
            // Every outgoing link property is placed at the object's transform position.
            l.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        //更新连接的物体位置
        if (gmeObjMain.layer == LayerMask.NameToLayer("layerLabObject") && Lab3D.mouseState == 1)
        {
            // No link adjustment is made while the object is on layerLabObject and
            // Lab3D.mouseState is 1.
            return;
        }

        foreach (Lab3D.LinkedTo l in labObj.linkedTos)
        {
            // A non-center link on a flipped vessel makes the body kinematic when it has a
            // Rigidbody.
            if (l.linkType != "LinkTypeCenter" && labObj.labRongQi.isDaoZhi)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("layerLabObject") || labObj.linkedTos.Count == 1)
            {
                // Otherwise, when the object is on layerLabObject or holds exactly one link, it
                // keeps its x and y and takes the z of the linked object, provided that object is
                // found by guid.
                if (Lab3D.FindLabObjectByGuid(l.guid) != null)
                {
                    GameObject gmeT = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeT.transform.position.z);
                }
            }
        }
    }
}
