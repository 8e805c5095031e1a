/*
 * Runs one test tube in a Unity chemistry scene, with its sizes, links, contents, inverting and
 * shaking. Awake works out the size from the object's name and renames the object. It then builds
 * a LabObjectChem record with position limits, two mouth link points, four link-to entries and an
 * 11-slot menu, and registers it in Lab3D.labObjs. Start fills the labRongQi shape tables, scaled
 * by the Body scale and the size, hooks up the particle systems, restores the recorded transform
 * and runs Update once. Each Update recomputes sealing, inversion and shaking, draws the contents,
 * then snaps the tube to its links and clamps it; LateUpdate corrects the particle systems.
 */
using System;
using UnityEngine;

public partial class chm_zenvano_050_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// World position and Euler angles saved when shaking starts; they are written back when the
    /// shake time runs out, so the tube returns exactly to where it started.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    GameObject gmeBody;
    GameObject linkToCenter;
    GameObject linkByCenterShiGuanKou;
    GameObject hitPoint;
    GameObject gmeShake;

    GameObject gmeLiquidMesh;//liquid
    float initMeshScaleX;
    float initMeshScaleY;
    float initmlScale;
    GameObject gmeGasMesh;

    GameObject gmeSolidMesh;//solid
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named SolidMesh_KeLi_0 to SolidMesh_KeLi_9, and
    /// passed by ref to DrawAll each frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    GameObject gmePSQiPaoTypeA;   //solidQiPao
    GameObject gmePSQiPaoTypeB;   //liquidQiPao
    public ParticleSystem psParticleSteam;

    GameObject gmePSFennerelDianTypeA;//chendian
    GameObject gmePSFennerelDianTypeB;
    LabObjectChem labObj;

    string mlType;
    /// <summary>
    /// Size factor set per size in Awake; Awake divides it by the 500ml value 98.125 to get
    /// initmlScale, so the 500ml tube has a factor of exactly 1.
    /// </summary>
    float fml;
    /// <summary>
    /// Margin kept between the tube and the desktop edges on x and z; every size sets it to 0.03,
    /// and it stays 0 if the name matches no size.
    /// </summary>
    float halfR;

    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPao_TypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_QiPao_TypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDian_TypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "PS_FennerelDian_TypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkByCenter_ShiGuanKou");
        hitPoint = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "HitPoint");

        #region 规格
        // StartsWith is case-sensitive and every new name starts with "Chem_", so only an object
        // still carrying the lowercase "chm_" prefix is matched. The post-increment gives each
        // tube its own number from the shared counter.
        if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_0.5ml"))
        {
            mlType = "0.5ml";
            fml = 6.28f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_0.5ml_" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_1ml"))
        {
            mlType = "1ml";
            fml = 10.85f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_1ml_" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_25ml"))
        {
            mlType = "25ml";
            fml = 21.2f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_25ml_" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_50ml"))
        {
            mlType = "50ml";
            fml = 36.6f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_50ml_" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_100ml"))
        {
            mlType = "100ml";
            fml = 50.24f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_100ml_" + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith("chm_zenvano_050_ShiGuan_500ml"))
        {
            mlType = "500ml";
            fml = 98.125f;
            base.gameObject.name = "Chem_Zenvano_050_ShiGuan_500ml_" + Lab3D.ObjNameNO++;
        }
        #endregion

        // Looked up after the size block, but these children do not depend on the size.
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GasMesh");

        // Ratios of the Body's scale to a reference scale; every height in Start's tables is
        // multiplied by the y ratio and every radius by the x ratio. Example: a Body scaled 0.048
        // on x gives initMeshScaleX = 2, which doubles every radius.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Example: 25ml gives 21.2 / 98.125 ≈ 0.216, and 500ml gives 1. Start multiplies every
        // volume entry by this factor.
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMesh_FenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMesh_KeLi_" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        // ObjNameNO has already been incremented by the rename, so subtracting 1 gives the same
        // number as the name's suffix. If no size matched, the counter was not advanced, and the
        // number repeats the previous tube's.
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.chemContainer.labObj = labObj;

        // A null mlType, left null when no size matched, falls to default in a C# string switch,
        // so the error is logged and prefabName and type stay unset.
        switch (mlType)
        {
            case "0.5ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_0.5ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_0.5ml";
                halfR = 0.03f;
                break;
            case "1ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_1ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_1ml";
                halfR = 0.03f;
                break;
            case "25ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_25ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_25ml";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_50ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_50ml";
                halfR = 0.03f;
                break;
            case "100ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_100ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_100ml";
                halfR = 0.03f;
                break;
            case "500ml":
                labObj.prefabName = "Prefabs/Chem/Chem_Zenvano_050_ShiGuan_500ml";
                labObj.type = "Chem_Zenvano_050_ShiGuan_500ml";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("未知的试管规格");
                break;
        }

        // Records the starting transform; Start reads these back to reset the tube.
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop box is narrowed by halfR on x and z only; y keeps the desktop bounds here,
        // and Update raises the lower y bound when the tube is inverted.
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

        #region linkBys
        // Two link-by points share the same child anchor and the same box around it (x ±0.02, y
        // −0.05 to 0.03, z ±0.02), and each accepts one link. They differ only in link type.
        // UpdateLinkByPropertys addresses them by index, so their order in this list matters.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "ShiGuanKou";
        linkByProperty.linkNameSW = "LinkByCenter_ShiGuanKou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "ShiGuanSai";
        linkByProperty.linkNameSW = "LinkByCenter_ShiGuanKou";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);
        #endregion

        Lab3D.LinkToProperty linkToProperty;

        #region linkTos
        // The link-to entries are used by index in add order: 0 LinkTo_Center_A, 1
        // LinkTo_Center_B, 2 ShiGuan, 3 LinkTo_Bottom. UpdateLinkToPropertys moves each one to its
        // own anchor every frame.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTo_Center_A";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        // The y window grows with the size, from ±0.04 for 0.5ml to ±0.1 for 500ml. Both range
        // pairs are set to the same values. If mlType matches none of these sizes, the y range
        // keeps its default.
        if (mlType == "0.5ml")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "1ml")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "25ml")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "50ml")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "100ml")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "500ml")
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Same setup as the entry above; only the link type differs.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTo_Center_B";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == "0.5ml")
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == "1ml")
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == "25ml")
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == "50ml")
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == "100ml")
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == "500ml")
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Its position follows the tube's own origin, and it has no trigger check, unlike the
        // other three entries.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "ShiGuan";
        linkToProperty.linkNameSW = "LinkToBottom";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "LinkTo_Bottom";
        linkToProperty.linkNameSW = "LinkToBottom";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, -0.02f, 0f);
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);
        #endregion

        Lab3D.AddTCBoxA(labObj, "LinkToBottom");

        // Slot 0 of intDates starts at 0; Update disables link-to entry 0 whenever this value is
        // neither 0 nor 180.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;

        #region 菜单
        labObj.labMenu = new LabMenu();
        // The menu offset scales with the Body width; with initMeshScaleX = 2 the menu sits at
        // (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];

        // Slots 0 to 2 start with state 1 and slots 3 to 10 with −1. Update's auto control skips
        // any slot set to −1, so only slots 1 and 2 are recomputed each frame.
        labObj.labMenu.strMenu[1] = "清擦";
        labObj.labMenu.iMenuState[1] = 1;

        labObj.labMenu.strMenu[2] = "冲洗";
        labObj.labMenu.iMenuState[2] = 1;

        labObj.labMenu.strMenu[0] = "设置";
        labObj.labMenu.iMenuState[0] = 1;

        labObj.labMenu.strMenu[3] = "装固体";
        labObj.labMenu.iMenuState[3] = -1;

        labObj.labMenu.strMenu[4] = "装气体";
        labObj.labMenu.iMenuState[4] = -1;

        labObj.labMenu.strMenu[5] = "装液体";
        labObj.labMenu.iMenuState[5] = -1;

        labObj.labMenu.strMenu[6] = "装液体(草酸)";
        labObj.labMenu.iMenuState[6] = -1;

        labObj.labMenu.strMenu[7] = "倒置";
        labObj.labMenu.iMenuState[7] = -1;

        labObj.labMenu.strMenu[8] = "蜜封";
        labObj.labMenu.iMenuState[8] = -1;

        labObj.labMenu.strMenu[9] = "开盖";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.labMenu.strMenu[10] = "移取液体";
        labObj.labMenu.iMenuState[10] = -1;
        #endregion

        labObj.settingDialogName = "SettingDialog_ShiGuan";
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Steam is stopped before the first Update; after that, Update either stops it (when
        // sealed) or passes it to DrawZhengQi.
        psParticleSteam.Stop();

        #region labRongQi
        // Ten [height, radius] rows describing the inside profile from the bottom up. The radius
        // widens from 0.0031 to 0.0113 over the first nine rows, and the last row keeps that
        // radius up to 0.1991. Heights scale by initMeshScaleY and radii by initMeshScaleX.
        int i = 0;
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[i, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0031f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0062f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0075f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0085f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.00935f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.01f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0106f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0111f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
        i++;
        labObj.labRongQi.HRStep[i, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;

        // Called only after HRCount and every HRStep row have been assigned.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two [height, volume] rows: volume 0 at height 0.001 and the full volume 98·initmlScale
        // at height 0.198. For 25ml that top volume is 98 × 0.216 ≈ 21.2.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows pairing an angle with a volume. As the angle falls from 90 to 30, the volume
        // rises from 0 to 98·initmlScale. The third column is 0 in every row.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Symmetric solid table: −95.1 with offset +0.0115·scaleX, 0 with 0, and 95.1 with
        // −0.0115·scaleX.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Its y value (0.1991 × scaleY) matches the top of the HR table; Update uses half of it as
        // the pivot height when it forces the tube upside down.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Takes the last HV volume and multiplies it by 1e-6. For 500ml, 98 × 1e-6 = 9.8e-5. The
        // value is set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each of the four particle systems, its emission and shape modules are cached on
        // labRongQi, and the system is stopped so no effect shows until the draw calls start it.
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
        #endregion

        // Resets the transform from the values recorded in Awake. Rotation goes to identity first,
        // so Rotate applies eulerAngles0 from a clean start.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the tube, moves the link points onto their anchors, then runs one full Update
        // pass so meshes and link state are set before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Collects colliders on the LinkByCollider layer. A collider that enters twice is listed
    /// twice.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByCollider"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry, so each exit undoes one enter; a collider not in the
    /// list changes nothing.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("LinkByCollider"))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    void Update()
    {
        #region 蜜封
        // Reads isMiFeng as it stood before the recompute further down in this Update, so
        // isCanBeSendYaoPin lags one frame behind a seal being attached or removed.
        if (labObj.chemContainer.isMiFeng)
        {
            labObj.chemContainer.isCanBeSendYaoPin = false;
        }
        else
        {
            labObj.chemContainer.isCanBeSendYaoPin = true;
        }
        #endregion

        #region limit
        // When inverted, the lower y bound rises by 0.168 if something is linked to the mouth and
        // by 0.145 otherwise. Example: with desktop min y 0.8 the bound becomes 0.968 or 0.945.
        if (labObj.labRongQi.isDaoZhi)
        {
            if (labObj.linkedBys.Count > 0)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.168f, Lab3D.labScene.desktopMin.z + halfR);
            }
            else
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.145f, Lab3D.labScene.desktopMin.z + halfR);
            }
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }
        #endregion

        // Recomputes the sealed flag from the linked-by objects. A MiFengSai anywhere before the
        // first MiFengGuan seals the tube. At the first MiFengGuan that has links of its own, the
        // loop stops, and it seals only if that object is within 0.001 of the mouth anchor.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkByObj.name.StartsWith("MiFengGuan") && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkByObj.name.StartsWith("MiFengSai"))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        #region 菜单
        // Runs only for slots not set to −1. Slot 1 is 1 unless the tube is inverted, and then it
        // is 0. Slot 2 is 0 unless the tube is inverted or isQingDao is set, and then it is 1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isDaoZhi)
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
        }
        #endregion

        #region 倒置
        // With isQingDao set, forceDeg is parked at 180 with forcing off. The next branch then
        // forces inversion only when forceDeg is more than 1 away from 180. Because it sets
        // forceDeg to 180 itself, it runs once per inversion, not every frame.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang && labObj.labRongQi.isDaoZhi && Mathf.Abs(labObj.labRongQi.forceDeg - 180f) > 1f)
        {
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.forceDeg = 180;
            // The pivot sits just below half of qingDaoPoint's height; with scaleY = 1 that is
            // 0.1991/2 − 0.0006 = 0.09895. The first RotateAround undoes the current z tilt about
            // this pivot, and the second turns the tube 180° about world Z. The pivot therefore
            // keeps its world position through the flip.
            Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f - 0.0006f, 0f);
            Vector3 rotateCenter = base.gameObject.transform.TransformPoint(localCenter);
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
            labObj.gmeObj.transform.rotation = Quaternion.identity;
            labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.labRongQi.forceDeg);
        }

        if (labObj.labRongQi.isDaoZhi)
        {
            #region 反应
            // While inverted, entries whose wutai begins with the first prefix are always cleared.
            // Entries with the other four prefixes are cleared only when the tube is unsealed and
            // isDaoZhiAndInWater is not set. Clearing zeroes every parallel array at that index,
            // so all of them must have at least yp.Count entries.
            for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
            {
                string wutai = labObj.chemContainer.yp[i].wutai;
                if (wutai.StartsWith("固体")
                    || (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater
                        && (wutai.StartsWith("液体") || wutai.StartsWith("溶液") || wutai.StartsWith("浊液") || wutai.StartsWith("气体"))))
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
            }
            #endregion

            // The link-to entries are enabled or disabled here, and the same thing is decided
            // again near the end of Update, where isQingDao and isZhenDang are also taken into
            // account.
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "ZhuJian")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;//是否启用链接点
            }
        }
        #endregion

        // Liquid is cleared only when forceDeg is exactly −95, isQingDao is not set, and nothing
        // is linked to the tube.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        #region 固液气共存
        // Drawing happens after sealing, inversion and clearing are decided, so each frame's
        // meshes and particles show that frame's state.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        #endregion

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

        // While the tube is on the il_SelfDefine layer and mouseState is 1, the body is put to
        // sleep with zero velocity and no gravity, so physics does not move it. Otherwise the
        // Awake flags are restored and horizontal velocity is zeroed, leaving only y.
        if (base.gameObject.layer == LayerMask.NameToLayer("il_SelfDefine") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            if (base.gameObject.layer == LayerMask.NameToLayer("il_SelfDefine"))
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else
            {
                gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        #region 振荡
        // A shake starts only when nothing is linked to the tube and it is linked to nothing, or
        // only to one ZhuJian. Otherwise the request is dropped, and a message appears only when
        // the first linked-by object is a MiFengSai.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "ZhuJian")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // Raises the shake pivot above the tube by the number in the first two characters
                // of the size times 0.0075. For "25ml" that is 25 * 0.0075 = 0.1875.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2).TrimEnd('m')) * 0.0075f, 0f);
                // The tube is parented to a new ShakeRoot so that rotating the root swings the
                // tube about a pivot above it.
                gmeShake = Instantiate(Resources.Load("Prefabs/ShakeRoot"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
                if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == "MiFengSai")
                {
                    WaringMessage._instance.ShowMessageTiShi("当前状态不能振荡");
                }
            }
        }

        if (isShaking)
        {
            // Once lifeTimeZD has passed, the saved transform is restored and the root destroyed.
            // Until then, currentRadZD moves back and forth between minRadZD and maxRadZD at
            // speedZD per second, with boolZD giving the direction. Example: speedZD 100 at a 0.02
            // s frame moves it 2 per frame.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                base.gameObject.transform.parent = gmeShake.transform;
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
                // The root's tilt is applied while the tube is its child with zeroed local angles.
                // Clearing the parent afterwards keeps the world transform, so the tube stays
                // tilted about the pivot but is not left as a child.
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }
        #endregion

        // While isQingDao or isZhenDang is set, every link point except ZhuJian link-to entries is
        // disabled. Otherwise link-by points are re-enabled, and link-to entries are re-enabled
        // only when the tube is upright.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;//是否启用链接点
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "ZhuJian")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;//是否启用链接点
            }
            if (!labObj.labRongQi.isDaoZhi)
            {
                foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
                {
                    linkToProperty.isEnable = true;
                }
            }
        }

        // The order matters. Link points are moved to their anchors before UpdateLinkTos reads
        // them, the tube is snapped to its links and then clamped, and the points are moved again
        // so they match the clamped transform.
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
    /// Start time and running flag of the current shake; Update sets both when a shake begins and
    /// clears the flag when lifeTimeZD runs out.
    /// </summary>
    float startTimeZD;
    bool isShaking;


    #region link
    /// <summary>
    /// Keeps both mouth link-by points (indices 0 and 1) on the mouth child; it does nothing if
    /// that child was not found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }


    public void UpdateLinkToPropertys()
    {
        // Entries 0, 1 and 4 follow the LinkToCenter child, entry 2 the tube's own origin, and
        // entry 3 the HitPoint child.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Runs after every Update. Each particle system is corrected with its own local offset and a
    /// mode: 0 for both bubble systems, 1 for TypeA and 2 for TypeB.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Snaps the tube onto whatever it is linked to, except while it is on the il_SelfDefine layer
    /// with mouseState 1. Any non-ZhuJian link makes the body kinematic. ShiGuan uses the partner's
    /// point plus the stored offset. Otherwise, with all Euler angles exactly zero, the
    /// LinkToCenter child is placed on the partner point plus the offset; at any other angle, the
    /// HitPoint child is placed on the partner point.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("il_SelfDefine") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "ZhuJian")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == "ShiGuan")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    continue;
                }

                if (labObj.gmeObj.transform.eulerAngles == Vector3.zero)
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position - base.gameObject.transform.TransformVector(hitPoint.transform.localPosition);
                }

                // Copies the partner's full rotation when the z angles differ by more than one
                // degree, for example partner 90 and tube 0.
                Vector3 shiguanAngle = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.eulerAngles;
                float angleOfS = shiguanAngle.z;
                float angleOfC = base.transform.eulerAngles.z;
                if (Mathf.Abs(angleOfS - angleOfC) > 1)
                {
                    labObj.gmeObj.transform.eulerAngles = shiguanAngle;
                }
            }
            else
            {
                // A ZhuJian link is applied only when the tube is on the il_SelfDefine layer or
                // has exactly one link-to; it then copies just the partner's z coordinate, keeping
                // the tube's x and y.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("il_SelfDefine") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinkBy = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkBy.transform.position.z);
                }
            }
        }
    }
    #endregion
}
