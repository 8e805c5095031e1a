/*
 * Builds a physics-driven lab container and runs its per-frame behaviour. Awake finds the child
 * meshes and particle objects, renames the root, and registers a LabObjectChem with limits, a menu
 * and one "JiaRu" link property in Lab3D.labObjs. Start fills labObj.labRongQi with its profile
 * tables, caches and stops the four particle systems, and restores the saved transform. Each
 * Update then refreshes menu states, trims links while isQingDao holds, delegates drawing to
 * labRongQi, recomputes mass, switches the Rigidbody between held and free modes, and re-runs the
 * link, position and velocity helpers. LateUpdate hands the particle systems to
 * LabRongQi.PSXiuZheng.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class _GanGuo_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    private GameObject gmeJiaChi;
    private float initMeshScale;
    private GameObject gmeQingDaoPoint;

    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;
    private string mlType;

    private float halfR;
    private GameObject gmeRongQi;
    private float all_Mass;
    private float Height;
    private List<GameObject> cubeList;

    void Awake()
    {
        // The root is this script's own game object, taken before the rename further down.
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_ganguo1");
        gmeRongQi = Lab3D.GetChildGameObjectByName(gmeObjMain, "_rongqi");
        gmeJiaChi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gongjuJiaChi_");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_ganguoMist1_");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_ganguoMist2_");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_ganguoSmoke1_");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "_ganguoSmoke2_");

        mlType = "75";
        // Post-increment uses the counter's current value, so showName below (ObjNameNO - 1) gets
        // the same number; with the counter at 7 the name is "Obj_0607_7", showName is "4_7", and
        // the counter becomes 8.
        gmeObjMain.name = "Obj_0607_" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_qipaoMesh1_");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_qipaoMesh2_");
        // 5.2 multiplies most lengths set in Start and the menu position, so changing it rescales
        // all of those tables together.
        initMeshScale = 5.2f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_qipaoMesh3_");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_qipaoMeshFenMo_");
        // Ten slots, filled from children whose names start with "_qipaoMesh4_0" through
        // "_qipaoMesh4_9"; the array is later passed by ref to DrawAll.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_qipaoMesh4_" + i);
        }

        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "4_" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isSeparateXZ = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        labObj.isRigidbody = true;
        // Requires a Rigidbody on the root; this base mass is reread every Update before the
        // contents are added.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps the object 0.04 inside the desktop bounds on x and z, and allows it up to 3.0
        // above the desktop's top.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y + 3.0f, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // The single link-to property this object offers; UpdateLinkToPropertys keeps its position
        // equal to the object's world position.
        Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
        l.linkType = @"JiaRu";
        l.linkNameSW = @"4_1";
        l.position = new Vector3(0, 0, 0);
        l.xRevType = 1;
        l.rangeMin.x = 0;
        l.yRevType = 1;
        l.rangeMin.y = 0;
        l.zRevType = 1;
        l.rangeMin.z = 0;
        labObj.linkToPropertys.Add(l);

        Lab3D.AddTCBoxA(labObj, @"4_1");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // 30 * 5.2 gives a menu offset of (156, 156, 0).
        labObj.labMenu.menuPosition = new Vector3(30.0f * initMeshScale, 30.0f * initMeshScale, 0.0f);
        labObj.labMenu.iCount = 6;
        labObj.labMenu.strMenu = new string[6];
        // Update skips any slot whose state is -1; only slots 0 and 1 start at 1 and are
        // recomputed there.
        labObj.labMenu.iMenuState = new int[6];
        labObj.labMenu.strMenu[0] = "允许转移";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "允许倒置";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "允许滴落";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "允许导热";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "重置";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "QD-Size";
        labObj.labMenu.iMenuState[5] = -1;

        labObj.settingDialogName = @"GanGuoSetDialog";

        Lab3D.labObjs.Add(labObj);
    }


    void Start()
    {
        // Eight height/value pairs, each scaled by 5.2; for example row 7 becomes (0.0338,
        // 0.02236). CreatInitMesh is called only after the whole table is filled.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0018f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.00029f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.00107f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0025f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.00244f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0035f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.00405f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.00456f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.004f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0042f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.0065f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0043f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.00344f * initMeshScale;
        // With mlType "75" the factor is 75/75 = 1, so the rows hold 18, 35 and 40 unchanged;
        // another mlType would scale them in proportion.
        labObj.labRongQi.HVStep[1, 1] = 18 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[2, 0] = 0.00571f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 35 * float.Parse(mlType) / 75;
        labObj.labRongQi.HVStep[3, 0] = 0.00665f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 40 * float.Parse(mlType) / 75;

        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 85;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[1, 0] = 75;
        labObj.labRongQi.QDStep[1, 1] = 10;
        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 20;
        labObj.labRongQi.QDStep[3, 0] = 45;
        labObj.labRongQi.QDStep[3, 1] = 30;
        labObj.labRongQi.QDStep[4, 0] = 30;
        labObj.labRongQi.QDStep[4, 1] = 35;
        labObj.labRongQi.QDStep[5, 0] = 5;
        labObj.labRongQi.QDStep[5, 1] = 40;
        // Zeroes the third column of every QDStep row, which the assignments above leave unset.
        for (int i = 0; i < labObj.labRongQi.QDCount; i++)
        {
            labObj.labRongQi.QDStep[i, 2] = 0;
        }

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Symmetric pairs: -70 maps to 0.052, 0 to 0 and 70 to -0.052.
        labObj.labRongQi.QDSolidStep[0, 0] = -70;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.01f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 70;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.01f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.023f, 0.035f);
        labObj.labRongQi.yBottomQD = 0.00672f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.0855f;
        labObj.labRongQi.speedXiShuQD = 5;
        labObj.labRongQi.SQXb2 = 4;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(-0.0111f, 0, -0.0105f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.01188f, 0.00714f * initMeshScale, 0.0105f);
        labObj.labRongQi.daoGuanAxisR = 0.003f * initMeshScale;

        // Takes the last HVStep value (40) times 0.000001, giving fMaxV = 0.00004.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Receives the container with fMaxV already set on the line above.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.0004f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.0004f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // For each of the four systems, the emission and shape modules are cached, and then the
        // system is stopped.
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

        // Re-applies the transform captured in Awake: the rotation is reset to identity first, so
        // Rotate applies eulerAngles0 from zero rather than adding to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update pass right away, so menu states, meshes, mass and links are set before
        // the first regular frame.
        Update();
    }

    void LateUpdate()
    {
        // Runs after every Update, so these corrections see the positions set this frame; the last
        // argument is 0, 0, 1 and 2 for the four systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        labObj.chemContainer.isMiFeng = false;
        labObj.chemContainer.isDissolving = true;

        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Slot 0 becomes 0 if any of the four conditions holds and is 1 otherwise.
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

            // Slot 1 is 1 only while isDaoZhi or isQingDao is true.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // While isQingDao holds and there are two or more links, every link whose type is not
        // "JiaRu" is handed to RemoveLinkTosByLinkToProperty.
        if (labObj.labRongQi.isQingDao && labObj.linkedTos.Count >= 2)
        {
            for (int i = 0; i < labObj.linkedTos.Count; i++)
            {
                if (labObj.linkedTos[i].linkType == @"JiaRu")
                {
                    continue;
                }
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkedTos[i].linkToProperty);
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        // The "_shoudaoge1" child is looked up by name each frame and is shown only while
        // isQingDao holds and all_guti_tiji is above zero.
        if (labObj.labRongQi.isQingDao && labObj.chemContainer.all_guti_tiji > 0)
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "_shoudaoge1").SetActive(true);
        }
        else
        {
            Lab3D.GetChildGameObjectByName(labObj.gmeObj, "_shoudaoge1").SetActive(false);
        }

        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt each frame: Rigidbody mass plus all_zhi_liang * 0.001 minus all_fuli. A
        // 0.2 body with all_zhi_liang 50 and no all_fuli gives 0.25, before linked masses are
        // added.
        labObj.mass = 0;
        Rigidbody r = labObj.gmeObj.GetComponent<Rigidbody>();
        if (r != null)
        {
            labObj.mass = r.mass;
        }
        labObj.mass += (labObj.chemContainer.all_zhi_liang) * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object's mass is left out only while mouseState is 1 and that object is on
            // the "Selected" layer.
            if (Lab3D.mouseState != 1 || linkedObj.gmeObj.layer != LayerMask.NameToLayer("Selected"))
            {
                labObj.mass += linkedObj.mass;
            }
        }

        if (gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1)
        {
            gmeJiaChi.SetActive(true);
        }
        else
        {
            gmeJiaChi.SetActive(false);
        }

        // Held (selected with mouseState 1) or isQingDao: gravity is turned off and the body is
        // put to sleep with zero velocity. Otherwise the Awake settings are restored.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Selected") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
            // Keeps only the vertical speed, so (0.3, -1, 0.2) becomes (0, -1, 0).
            body.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The body casts shadows only while the global flag is set or the object is on the
        // "Selected" layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Selected"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The properties are refreshed both before and after the link and clamp steps, so linked
        // objects read the position after FixPosition.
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
    /// Empty; it is still called from Start and Update alongside UpdateLinkToPropertys.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty toProperty in labObj.linkToPropertys)
        {
            toProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Does nothing while the object is held with mouseState 1, so dragging is not overridden by
    /// its links.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (Lab3D.mouseState == 1 && gmeObjMain.layer == LayerMask.NameToLayer("Selected"))
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A non-"JiaRu" link makes the body kinematic and places it at the partner property's
            // position plus relativePosition.
            if (linkedTo.linkType != @"JiaRu")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A "JiaRu" link is applied only when the object is selected or has exactly one link.
            // It then copies just the z coordinate of the linked object, keeping its own x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Selected") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                GameObject gme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Adds yp_zhiliang for entries whose wutai matches the first string to allMass, and for
    /// entries matching the second string to allVolume. It then derives a height and cube count
    /// from their ratio.
    /// </summary>
    private void ShowRongZhi()
    {
        float allVolume = 0, allMass = 0;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "固态")
            {
                allMass += labObj.chemContainer.yp_zhiliang[i];
            }
            else if (labObj.chemContainer.yp[i].wutai == "液态")
            {
                allVolume += labObj.chemContainer.yp_zhiliang[i];
            }
        }

        all_Mass = allMass + allVolume;
        // With allMass 2 and allVolume 2, Height is 0.0015 * 0.5 = 0.00075. If no entries match,
        // all_Mass is 0, Height becomes NaN, and the loop below does not run because comparing r
        // with NaN is false.
        Height = 0.0015f * allMass / all_Mass;

        Vector3 temp = new Vector3(0.0006f, -0.0016f - Height, 0);
        // With Height 0.00075, newR is sqrt(0.00225 / 54) ≈ 0.00646.
        float newR = Mathf.Sqrt((0.003f - Height) / 54f);
        // The count is 10 times the mass share; a share of 0.5 gives iterations r = 0 to 4.
        for (int r = 0; r < 10f * allMass / all_Mass; r++)
        {
            // This branch adds cubes while the list holds at most 50; the other branch allows the
            // list to reach 101.
            if (-0.0016f - Height > 0 && cubeList.Count <= 50)
            {
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(cube);
                float newA = UnityEngine.Random.Range(0, 360);
                cube.transform.parent = labObj.gmeObj.transform;
                cube.transform.localPosition = RoundPos(temp, newR, newA);
                cube.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
            else if (cubeList.Count <= 100)
            {
                // This branch places each cube at y 0.0009, at a random radius up to 0.006 and a
                // random angle.
                temp.y = 0.0009f;
                newR = UnityEngine.Random.Range(0f, 0.006f);
                float angle = UnityEngine.Random.Range(0, 360);
                GameObject cube = GameObject.CreatePrimitive(PrimitiveType.Cube);
                cubeList.Add(cube);
                cube.transform.parent = labObj.gmeObj.transform;
                cube.transform.localPosition = RoundPos(temp, newR, angle);
                cube.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
            }
        }

        // Destroys every cube in cubeList when the "_shoudaoge1" child is active in the hierarchy.
        if (gameObject.transform.Find("_shoudaoge1").gameObject.activeInHierarchy)
        {
            for (int i = 0; i < cubeList.Count; i++)
            {
                Destroy(cubeList[i]);
            }
        }
    }

    /// <summary>
    /// Returns a point on a horizontal circle around center, with y unchanged. With center (0.0006,
    /// 0.0009, 0), radius 0.006 and angle 90, it gives about (0.0006, 0.0009, 0.006).
    /// </summary>
    private Vector3 RoundPos(Vector3 center, float radius, float angle)
    {
        float mX = center.x + radius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float mY = center.y;
        float mZ = center.z + radius * Mathf.Sin(angle * Mathf.Deg2Rad);
        Vector3 mPos = new Vector3(mX, mY, mZ);
        return mPos;
    }
}
