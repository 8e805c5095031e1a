/*
 * Registers a size-specific container object with Lab3D and drives it every frame. Awake reads the
 * size from the name prefix, renames the object and fills a LabObjectChem with movement limits,
 * link slots and a menu; Start fills the labRongQi profile tables, caches the particle systems and
 * restores the spawn pose. Update works out whether the mouth is sealed, sets menu states and
 * snaps the angle to the stored preset. It also moves the lightest liquid into or out of the child
 * layered container, redraws liquid, gas, solid and particles, and runs a timed shake by briefly
 * parenting the object under a spawned prefab. Each frame ends by enabling or disabling links,
 * moving the object onto its link targets and clamping it through Lab3D; Start and Update both
 * read the labObj that Awake creates, and Start also calls Update once itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

//简易试管
public partial class _ShiGuan_S057 : MonoBehaviour
{
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenterShiGuanKou;
    private GameObject gmeShake;

    //分层部分
    private GameObject gmeLayeredShiGuan;   //分层部分 父物体
    private GameObject gmeLiquidMesh;       //液体部分的mesh
    /// <summary>
    /// Width and height factors of the Body child relative to 0.024 and 0.02146; for example a Body
    /// localScale.x of 0.048 gives initMeshScaleX 2, which doubles every radius and x offset
    /// derived from it in Start.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the 98ml size, fml / 98.125: 1 for 98ml and about 0.1106 for 10ml
    /// (10.85 / 98.125). It scales every volume column of the tables built in Start.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with SolidMeshKeLi0 to
    /// SolidMeshKeLi9 and passed by ref to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;     //蒸汽
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;
    /// <summary>
    /// Size key such as 06ml or 98ml, set in Awake from the name prefix; it selects halfR and the
    /// link ranges, and its first two characters give the shake height offset. It stays null when
    /// no prefix matches.
    /// </summary>
    private string mlType;
    private float fml;
    /// <summary>
    /// Inset applied to the desktop bounds on x and z in Awake, so the position limits sit this far
    /// inside each desktop edge; 0.03 for every size.
    /// </summary>
    private float halfR;    //半径
    private float startTimeZD;   //摆动开始计时
    
    /// <summary>
    /// True from the frame a shake starts until lifeTimeZD seconds later; while true, gmeShake
    /// exists and the backup pose below holds what is restored at the end.
    /// </summary>
    private bool isShaking = false;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking
    
    /// <summary>
    /// While true, Update splits the lightest liquid into the layered child; a shake that merges
    /// the layers sets it false, and it turns true again once the droplet effect has stopped.
    /// </summary>
    public bool isNeedLayer;
    /// <summary>
    /// Set once an emulsifier is found in the container and never cleared here; from then on the
    /// layered child is hidden and the droplet-driven transfer is skipped.
    /// </summary>
    public bool isRuHua;

    private GameObject gmeYouDi;
    private ParticleSystem psYouDi;
    Color initColor = new Color(149 / 255f, 216 / 255f, 242 / 255f, 180 / 255f);

    private GameObject gmeOtherLiquidMesh;

    /// <summary>
    /// Lightest liquid chosen at the last split; kept across frames so a later shake knows which
    /// substance to return from the layered container.
    /// </summary>
    private ChemYP tarYP;
    /// <summary>
    /// Moles of tarYP held by the layered container right after the last split; it sets the
    /// per-second H2O transfer rate while the droplet effect plays.
    /// </summary>
    private float fZhiWuYou = 0;


    /// <summary>
    /// Applied to Body while pouring when the layered container holds H2O and no emulsifier was
    /// found.
    /// </summary>
    public Material shiGuanW;

    void Awake()
    {
        // Body must exist, since its scale is read below to derive the mesh factors.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");

        //创建运动轴和质心
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "zhixin");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "CenterShiGuanKou");

        //根据物体名称确定规格
        if (gameObject.name.StartsWith("ShiGuanS057_06ml"))
        {
            mlType = "06ml";
            fml = 6.28f;
            // The post-increment gives each object a unique name: with ObjNameNO at 5 the name
            // becomes ShiGuan06ml_5 and the counter 6, which is why showName below uses ObjNameNO
            // - 1. An unmatched name is left unchanged and the counter is not advanced.
            gameObject.name = "ShiGuan06ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanS057_10ml"))
        {
            mlType = "10ml";
            fml = 10.85f;
            gameObject.name = "ShiGuan10ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanS057_21ml"))
        {
            mlType = "21ml";
            fml = 21.2f;
            gameObject.name = "ShiGuan21ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanS057_36ml"))
        {
            mlType = "36ml";
            fml = 36.6f;
            gameObject.name = "ShiGuan36ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanS057_50ml"))
        {
            mlType = "50ml";
            fml = 50.24f;
            gameObject.name = "ShiGuan50ml_" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("ShiGuanS057_98ml"))
        {
            mlType = "98ml";
            fml = 98.125f;
            gameObject.name = "ShiGuan98ml_" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");

        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);
        }

        // The record the rest of the lab works with; the chemContainer back-reference lets
        // container code reach this owning object.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "烧杯" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.chemContainer.labObj = labObj;

        // halfR is 0.03 for every size; the default case only logs, leaving halfR at 0 and
        // prefabName and type unset.
        switch (mlType)
        {
            case "06ml":
                labObj.prefabName = "DevB/ShiGuanS057_06ml";
                labObj.type = "shiGuan06ml";
                halfR = 0.03f;
                break;
            case "10ml":
                labObj.prefabName = "DevB/ShiGuanS057_10ml";
                labObj.type = "shiGuan10ml";
                halfR = 0.03f;
                break;
            case "21ml":
                labObj.prefabName = "DevB/ShiGuanS057_21ml";
                labObj.type = "shiGuan21ml";
                halfR = 0.03f;
                break;
            case "36ml":
                labObj.prefabName = "DevB/ShiGuanS057_36ml";
                labObj.type = "shiGuan36ml";
                halfR = 0.03f;
                break;
            case "50ml":
                labObj.prefabName = "DevB/ShiGuanS057_50ml";
                labObj.type = "shiGuan50ml";
                halfR = 0.03f;
                break;
            case "98ml":
                labObj.prefabName = "DevB/ShiGuanS057_98ml";
                labObj.type = "shiGuan98ml";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("ShiGuanS057: unknown size");
                break;
        }

        // The spawn pose is captured here, before Start builds the tables, so Start can put the
        // object back into it afterwards.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        // Gravity off and non-kinematic; Start copies these flags onto the Rigidbody and Update
        // restores them each frame except while the object is dragged. Mass falls back to 1 when
        // no Rigidbody is attached.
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
        // The position box is the desktop inset by halfR on x and z only; y keeps the full desktop
        // range. For example desktopMin.x of -0.5 gives a minimum x of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = (new Vector3(0f, 0f, 0f));
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        Lab3D.LinkToProperty tLinkTo;
        Lab3D.LinkByProperty tLinkBy;

        // The single link-by slot sits at the CenterShiGuanKou child and accepts one chem link at
        // a time inside a box of ±0.02 on x and z and -0.05 to 0.03 on y; UpdateLinkByPropertys
        // keeps its position on that child.
        tLinkBy = new Lab3D.LinkByProperty();
        tLinkBy.linkType = "chem";
        tLinkBy.linkNameSW = "CenterShiGuanKou";
        tLinkBy.maxLinkCount = 1;
        tLinkBy.rangeMin.x = -0.02f;
        tLinkBy.rangeMax.x = 0.02f;
        tLinkBy.rangeMin.y = -0.05f;
        tLinkBy.rangeMax.y = 0.03f;
        tLinkBy.rangeMin.z = -0.02f;
        tLinkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(tLinkBy);

        // Slot 0 (reagent) and slot 1 (label) differ only in linkType: both anchor at the zhixin
        // child with a symmetric y range that grows with size, from ±0.04 for 06ml to ±0.1 for
        // 98ml. Update disables slot 0 whenever intDates[0] is neither 0 nor 180.
        tLinkTo = new Lab3D.LinkToProperty();
        tLinkTo.linkType = "reagent";
        tLinkTo.linkNameSW = "zhixin";
        tLinkTo.position = gameObject.transform.position;
        tLinkTo.yRevType = 2;
        switch (mlType)
        {
            case "06ml":
                tLinkTo.rangeMin.y = -0.04f;
                tLinkTo.rangeMax.y = 0.04f;
                tLinkTo._rangeMin.y = -0.04f;
                tLinkTo._rangeMax.y = 0.04f;
                break;
            case "10ml":
                tLinkTo.rangeMin.y = -0.048f;
                tLinkTo.rangeMax.y = 0.048f;
                tLinkTo._rangeMin.y = -0.048f;
                tLinkTo._rangeMax.y = 0.048f;
                break;
            case "21ml":
                tLinkTo.rangeMin.y = -0.06f;
                tLinkTo.rangeMax.y = 0.06f;
                tLinkTo._rangeMin.y = -0.06f;
                tLinkTo._rangeMax.y = 0.06f;
                break;
            case "36ml":
                tLinkTo.rangeMin.y = -0.072f;
                tLinkTo.rangeMax.y = 0.072f;
                tLinkTo._rangeMin.y = -0.072f;
                tLinkTo._rangeMax.y = 0.072f;
                break;
            case "50ml":
                tLinkTo.rangeMin.y = -0.08f;
                tLinkTo.rangeMax.y = 0.08f;
                tLinkTo._rangeMin.y = -0.08f;
                tLinkTo._rangeMax.y = 0.08f;
                break;
            case "98ml":
                tLinkTo.rangeMin.y = -0.1f;
                tLinkTo.rangeMax.y = 0.1f;
                tLinkTo._rangeMin.y = -0.1f;
                tLinkTo._rangeMax.y = 0.1f;
                break;
        }
        tLinkTo.ryRevType = 1;
        tLinkTo.ry = 0f;
        tLinkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(tLinkTo);

        tLinkTo = new Lab3D.LinkToProperty();
        tLinkTo.linkType = "label";
        tLinkTo.linkNameSW = "zhixin";
        tLinkTo.position = gameObject.transform.position;
        tLinkTo.yRevType = 2;
        switch (mlType)
        {
            case "06ml":
                tLinkTo.rangeMin.y = -0.04f;
                tLinkTo.rangeMax.y = 0.04f;
                tLinkTo._rangeMin.y = -0.04f;
                tLinkTo._rangeMax.y = 0.04f;
                break;
            case "10ml":
                tLinkTo.rangeMin.y = -0.048f;
                tLinkTo.rangeMax.y = 0.048f;
                tLinkTo._rangeMin.y = -0.048f;
                tLinkTo._rangeMax.y = 0.048f;
                break;
            case "21ml":
                tLinkTo.rangeMin.y = -0.06f;
                tLinkTo.rangeMax.y = 0.06f;
                tLinkTo._rangeMin.y = -0.06f;
                tLinkTo._rangeMax.y = 0.06f;
                break;
            case "36ml":
                tLinkTo.rangeMin.y = -0.072f;
                tLinkTo.rangeMax.y = 0.072f;
                tLinkTo._rangeMin.y = -0.072f;
                tLinkTo._rangeMax.y = 0.072f;
                break;
            case "50ml":
                tLinkTo.rangeMin.y = -0.08f;
                tLinkTo.rangeMax.y = 0.08f;
                tLinkTo._rangeMin.y = -0.08f;
                tLinkTo._rangeMax.y = 0.08f;
                break;
            case "98ml":
                tLinkTo.rangeMin.y = -0.1f;
                tLinkTo.rangeMax.y = 0.1f;
                tLinkTo._rangeMin.y = -0.1f;
                tLinkTo._rangeMax.y = 0.1f;
                break;
        }
        tLinkTo.ryRevType = 1;
        tLinkTo.ry = 0f;
        tLinkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(tLinkTo);

        // Slot 2 pairs this object with the layered child. It is not checked by trigger,
        // UpdateLinkToPropertys anchors it at the object origin rather than zhixin, and
        // UpdateTransFormForLink places coor4 links without the zhixin offset.
        tLinkTo = new Lab3D.LinkToProperty();
        tLinkTo.linkType = "coor4";
        tLinkTo.linkNameSW = "ShiGuanFenCengS057";
        tLinkTo.position = gameObject.transform.position;
        tLinkTo.xRevType = 1;
        tLinkTo.yRevType = 1;
        tLinkTo.zRevType = 1;
        tLinkTo.rangeMin = new Vector3(0f, 0f, 0f);
        tLinkTo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(tLinkTo);

        Lab3D.AddTCBoxA(labObj, "zhixin");

        // intDates[0] is the preset angle read by Update, starting at 0; the angle lock also
        // handles -45 and -95, and -95 empties the container when nothing is linked by.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        // Update recomputes only entries 0 to 2 and never changes an entry that is -1, so entries
        // 3 to 9 keep the -1 set here. The menu position scales with the Body width.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = "盖子";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "运动轴";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "倒液";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "震荡";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "木塞部分";
        labObj.labMenu.iMenuState[4] = -1;
        labObj.labMenu.strMenu[5] = "导气管部分";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "加固定架";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "加酒精灯";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "玻璃棒";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "加水";
        labObj.labMenu.iMenuState[9] = -1;

        labObj.settingDialogName = "SettingDialog/ShiGuanSettingDialog";

        // Added to Lab3D.labObjs only after every field above is set; Update reaches this and the
        // linked objects through Lab3D lookups by GUID and GameObject.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Every layering step in Update casts the Lab3D record of this child to LabObjectChem.
        gmeLayeredShiGuan = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShiGuanFenCengS057");

        //==油滴动画=====
        gmeYouDi = Lab3D.GetChildGameObjectByName(gameObject, "Sphere");
        // The droplet effect lives on the child named exactly Sphere; both it and the steam start
        // stopped, and only Update plays the droplets.
        psYouDi = gmeYouDi.GetComponent<ParticleSystem>();
        psParticleSteam.Stop();
        psYouDi.Stop();

        //show HR.step数组初始化===
        labObj.labRongQi.HRCount = 10;
        // Ten rows in rising column-0 order; column 0 scales with Body height and column 1 with
        // Body width. Row 9's 0.1991 matches qingDaoPoint.y and the height near the top of the
        // daoGuan axis below.
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        //show HV.step数组初始化===
        labObj.labRongQi.HVCount = 2;
        // Two rows whose volume column runs from 0 to 98 * initmlScale, about 10.84 for 10ml and
        // 98 for 98ml; the last row also sets chemContainer.fMaxV below.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        //qiPao HR.step new===
        labObj.labRongQi.QDCount = 6;
        // Six rows pairing a column-0 value falling from 90 to 30 with a volume rising from 0 to
        // 98 * initmlScale. For 50ml initmlScale is about 0.512, giving 15.36, 30.72, 40.96, 46.08
        // and 50.18.
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0f;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0f;

        //SolidQiPao HR.step new===
        labObj.labRongQi.QDSolidCount = 3;
        // Symmetric rows: -95.1 and 95.1 carry x offsets of opposite sign, with a zero row between
        // them.
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
        //====

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // The last HVStep volume times 1e-6; for 98ml that is 98 × 1e-6 = 9.8e-5. It is set before
        // initGasDX is called on the same container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        //粒子系统部分
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

        // Each system's emission and shape modules are cached on labRongQi and the system is
        // stopped; Update hands the same objects to DrawQiPao and DrawFennerelDian each frame.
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

        //恢复初始的位置、角度和缩放
        labObj.gmeObj.transform.position = labObj.position0;
        // The pose saved in Awake is reapplied: rotation reset to identity, then turned by
        // eulerAngles0.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored pose and velocity to the limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Called directly so the seal, menu, mesh and link state exist before Unity's own first
        // Update, which then runs again in the same frame.
        Update();
    }

    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the RadioButton_S057 layer are collected; entering twice without
        // leaving adds the same object twice.
        if (other.gameObject.layer == LayerMask.NameToLayer("RadioButton_S057"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("RadioButton_S057"))
        {
            // Removes only the first matching entry.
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

    void LateUpdate()
    {
        //调整PS的角度，使其保持垂直
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        // Runs after every Update, so the correction sees the pose left by this frame's shake and
        // link placement; the last argument is 0 for both bubble systems and 1 and 2 for the two
        // FennerelDian systems.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    void Update()
    {
        //判断试管口是否被密封
        labObj.chemContainer.isMiFeng = false;
        // The first linked-by object whose name starts with ShiGuanGaiS057 and that itself has
        // something linked by decides: the mouth counts as sealed only if it is within 0.001 of
        // the CenterShiGuanKou child. The loop stops at that object even when it is too far.
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject linkedObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (linkedObj.name.StartsWith("ShiGuanGaiS057") && linkedObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkedObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        // Slot 0 stays off for any preset other than 0 or 180; the link block at the end repeats
        // this after re-enabling all slots.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        //菜单状态
        if (labObj.isMenuEnable == true && labObj.isMenuAutoControl == true)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                // Entry 0 goes back to 1 each frame, then drops to 0 when sealed, pouring,
                // isDaoZhi, anything linked by, more than one linked-to entry, or a single link
                // that is not tablePower.
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao == true)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi == true)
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "tablePower")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                // Entry 1 is 1 only while isDaoZhi or isQingDao is set.
                labObj.labMenu.iMenuState[1] = 1;
                if (labObj.labRongQi.isDaoZhi == false && labObj.labRongQi.isQingDao == false)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[2] != -1)
            {
                // Entry 2 uses the same linked-to conditions as entry 0.
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "tablePower")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        //锁定角度为标准旋转角度
        if (labObj.labRongQi.isQingDao == false)
        {
            if (labObj.labRongQi.isZhenDang == false)
            {
                // Applies only when not pouring or shaking, intDates[0] is 0, -45 or -95 and
                // forceDeg is more than 1 degree away: preset -45 with forceDeg -40 triggers,
                // -45.5 does not. The object is turned back to z 0 about a pivot at half the
                // pour-point height, reset, then turned to the preset about that pivot.
                if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                    || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                    || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
                {
                    labObj.labRongQi.isForceDeg = true;
                    labObj.labRongQi.forceDeg = labObj.intDates[0];
                    Vector3 pivot = gameObject.transform.TransformPoint(new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f));
                    labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                    labObj.gmeObj.transform.rotation = Quaternion.identity;
                    labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.intDates[0]);
                }
            }
        }
        else
        {
            labObj.labRongQi.isForceDeg = false;
            // 180 differs from each preset by more than 1, so the lock above fires on the first
            // frame after pouring ends.
            labObj.labRongQi.forceDeg = 180f;
        }

        // Holding the -95 preset with nothing linked by empties both this container and the
        // layered one on every frame.
        if (labObj.labRongQi.isQingDao == false && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
            LabObjectChem layeredObj = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            layeredObj.chemContainer.ClearLiquid();
        }

        //液体分层
        if (isNeedLayer == true)
        {
            LabObjectChem layeredObj = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            // If Lab3D has no record for the layered child, layering is skipped this frame.
            if (layeredObj != null)
            {
                List<ChemYP> liquidYPs = new List<ChemYP>();
                for (int k = 0; k < labObj.chemContainer.yp.Count; k++)
                {
                    if (labObj.chemContainer.yp[k].wutai == "liquid")
                    {
                        liquidYPs.Add(labObj.chemContainer.yp[k]);
                    }
                }

                // A split needs at least two liquids; the lowest midu wins and ties keep the
                // earlier entry.
                if (liquidYPs.Count > 1)
                {
                    //密度最小的液体
                    for (int m = 0; m < liquidYPs.Count; m++)
                    {
                        if (m == 0)
                        {
                            tarYP = liquidYPs[0];
                        }
                        else if (liquidYPs[m].midu < tarYP.midu)
                        {
                            tarYP = liquidYPs[m];
                        }
                    }

                    // The lightest liquid's full amount moves only when z is exactly 0 and its
                    // symbol is not solvent; fZhiWuYou records what landed in the layered
                    // container, and the child is placed 0.0008 below the liquid cut plane.
                    if (labObj.gmeObj.transform.eulerAngles.z == 0f && tarYP.symbol != "solvent")
                    {
                        LabRongQi.SendYPBySymbol(tarYP.symbol, labObj.chemContainer, layeredObj.chemContainer, labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(tarYP.symbol)], true);
                        fZhiWuYou = layeredObj.chemContainer.yp_mol[layeredObj.chemContainer.GetYPIndex(tarYP.symbol)];
                        gmeLayeredShiGuan.transform.localPosition = new Vector3(0f, labObj.labRongQi.cutPlanePosition.y - 0.0008f, 0f);
                    }
                }

                // Shaking with more than 2 units of liquid sends the top layer back into the main
                // container and starts the droplet effect. Layering then stays off until the
                // droplets stop. tarYP here is the value from the last separation, so this branch
                // runs only after a split, while the layered tube holds that liquid.
                if (labObj.labRongQi.isZhenDang == true && labObj.chemContainer.all_yeti_tiji > 2f && tarYP != null && layeredObj.chemContainer.GetYPIndex(tarYP.symbol) != -1)
                {
                    LabRongQi.SendYPBySymbol(tarYP.symbol, layeredObj.chemContainer, labObj.chemContainer, layeredObj.chemContainer.yp_mol[layeredObj.chemContainer.GetYPIndex(tarYP.symbol)], true);

                    //油滴动画
                    if (gmeYouDi != null)
                    {
                        // The droplet effect is placed 0.01 below the cut plane; with isNeedLayer
                        // now false, the else branch below follows it each frame.
                        psYouDi.Play();
                        gmeYouDi.transform.localPosition = new Vector3(0f, labObj.labRongQi.cutPlanePosition.y - 0.01f, 0f);
                    }
                    isNeedLayer = false;
                }
            }
        }
        else
        {
            // Runs once per substance in the container, so an empty container leaves everything
            // here untouched and isNeedLayer stays false.
            for (int o = 0; o < labObj.chemContainer.yp.Count; o++)
            {
                //乳化
                if (labObj.chemContainer.yp[o].symbol == "emulsifier")
                {
                    // An emulsifier sends every liquid in the layered container back to the main
                    // one, hides the layered child and stops the droplets; the break ends the scan
                    // there.
                    isRuHua = true;
                    if (psYouDi.isPlaying == true)
                    {
                        psYouDi.Stop();
                    }

                    LabObjectChem layeredObj = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
                    for (int r = 0; r < layeredObj.chemContainer.yp.Count; r++)
                    {
                        if (layeredObj.chemContainer.yp[r].wutai == "liquid")
                        {
                            LabRongQi.SendYPBySymbol(layeredObj.chemContainer.yp[r].symbol, layeredObj.chemContainer, labObj.chemContainer, layeredObj.chemContainer.yp_mol[layeredObj.chemContainer.GetYPIndex(layeredObj.chemContainer.yp[r].symbol)], true);
                            layeredObj.gmeObj.SetActive(false);
                        }
                    }
                    break;
                }

                if (isRuHua == true)
                {
                    // Once emulsified, the droplet handling below is skipped for every entry.
                    continue;
                }

                //油滴动画
                if (psYouDi.isPlaying == true)
                {
                    gmeYouDi.transform.localPosition = new Vector3(0f, labObj.labRongQi.cutPlanePosition.y - 0.01f, 0f);
                    LabObjectChem layeredObj = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
                    // Inside the per-substance loop, so this transfer repeats once per entry. Each
                    // pass moves fZhiWuYou * deltaTime / 74.1: fZhiWuYou 0.741 with deltaTime 0.02
                    // moves 0.0002 per pass.
                    LabRongQi.SendYPBySymbol("H2O", labObj.chemContainer, layeredObj.chemContainer, fZhiWuYou * Time.deltaTime / 74.1f, true);
                }
                else if (psYouDi.isStopped == true)
                {
                    isNeedLayer = true;
                }
            }
        }

        //重建液面以及液体的模型；重新设置气体的特效
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        if (labObj.chemContainer.isMiFeng == true)
        {
            // Steam is stopped whenever the mouth is sealed.
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealQingDao(labObj, 0f);

        if (labObj.labRongQi.isQingDao == true)
        {
            LabObjectChem layeredObj = Lab3D.FindLabObjectByGameObject(gmeLayeredShiGuan) as LabObjectChem;
            // Swaps the Body material during pouring when the layered container holds H2O and no
            // emulsifier was found.
            if (isRuHua == false && layeredObj.chemContainer.GetYPIndex("H2O") != -1)
            {
                gmeBody.GetComponent<MeshRenderer>().material = shiGuanW;
            }
        }

        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // While dragged (IgnoreLayerRevert with mouseState 1) the body sleeps with zero velocity;
        // otherwise Awake's flags return and only vertical velocity is kept, so (0.3, -1, 0.2)
        // becomes (0, -1, 0).
        if (gameObject.layer == LayerMask.NameToLayer("IgnoreLayerRevert") && Lab3D.mouseState == 1)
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

        //投影
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("IgnoreLayerRevert"))
        {
            // Body casts shadows only when always-on shadows are set or while on the
            // IgnoreLayerRevert layer.
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        //震荡的开启
        if (labObj.labRongQi.isZhenDang == true && isShaking == false)
        {
            // Linked-by objects are parented to this object first so they travel with it during
            // the shake.
            for (int i = 0; i < labObj.linkedBys.Count; i++)
            {
                Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).gmeObj.transform.SetParent(base.gameObject.transform);
            }

            // A shake starts only when nothing is linked to or the single link is tablePower;
            // otherwise the request is cleared at once.
            if (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "tablePower"))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                //将试管设置为震摆平台下的子物体
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0.0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0.0f);
                gmeShake = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ShiGuanShake"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        //震摆执行
        if (isShaking == true)
        {
            //震摆结束判断
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                // After lifeTimeZD seconds the saved pose is restored, the shake object destroyed
                // and the linked-by objects unparented.
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;

                for (int i = 0; i < labObj.linkedBys.Count; i++)
                {
                    Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid).gmeObj.transform.SetParent(null);
                }
            }
            else
            {
                base.gameObject.transform.parent = gmeShake.transform;

                //震摆
                if (labObj.labRongQi.boolZD == true)
                {
                    // currentRadZD sweeps up to maxRadZD and down to minRadZD at speedZD per
                    // second, reversing at each bound; values above 180 are negated first. With
                    // bounds -10 and 10, speed 100 and deltaTime 0.02, 9 becomes 11, and the next
                    // frame reverses and returns it to 9.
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
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

                // Zeroing the local angles gives the object the shake rotation; assigning parent
                // null keeps the world pose, so it keeps that tilt without remaining a child.
                base.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                base.gameObject.transform.parent = null;
            }
        }

        //倾倒或震荡时禁止连接
        if (labObj.labRongQi.isQingDao == true || labObj.labRongQi.isZhenDang == true)
        {
            // During pouring or shaking, every link-by slot and every link-to slot except
            // tablePower is disabled.
            foreach (var item in labObj.linkByPropertys)
            {
                item.isEnable = false;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                if (item.linkType != "tablePower")
                {
                    item.isEnable = false;
                }
            }
        }
        else
        {
            foreach (var item in labObj.linkByPropertys)
            {
                item.isEnable = true;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                item.isEnable = true;
            }
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Link positions are refreshed so Lab3D.UpdateLinkTos sees the current pose, the object is
        // moved onto its targets and clamped, and the positions are refreshed again to match the
        // final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Keeps slot 0 on the CenterShiGuanKou child; skipped when that child was not found.
        if (linkByCenterShiGuanKou != null)
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        //根据实际运动方式的初始中心点替换数值
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        // Slots 0, 1 and 3 follow the zhixin child, while slot 2 (coor4) follows the object
        // origin.
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // No link placement while the object is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("IgnoreLayerRevert") && Lab3D.mouseState == 1) return;

        foreach (var item in labObj.linkedTos)
        {
            if (item.linkType == "tablePower")
            {
                // A tablePower link applies only on the IgnoreLayerRevert layer or when it is the
                // sole linked-to entry; it copies just the linked object's z and leaves x and y
                // free.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("IgnoreLayerRevert") && labObj.linkedTos.Count != 1)
                    continue;

                LabObject linkedObj = Lab3D.FindLabObjectByGuid(item.guid);
                if (linkedObj == null)
                    continue;

                GameObject gmeLinked = linkedObj.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
            else
            {
                // Any other link makes the body kinematic and places it at the link-by position
                // plus the stored relative offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                if (item.linkType == "coor4")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                }
                else
                {
                    // The world offset of zhixin is subtracted so zhixin, not the origin, lands on
                    // the target: zhixin at local (0, 0.05, 0), with unit scale and no rotation,
                    // puts the origin 0.05 below it.
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
        }
    }
}
