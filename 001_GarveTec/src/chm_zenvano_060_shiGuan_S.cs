/*
 * Drives one chemistry container object in a 3D lab scene. Awake picks its size from the name
 * prefix, renames it, and registers a LabObjectChem in Lab3D.labObjs with desktop limits, link
 * points and an eleven-entry menu. Start fills the shape and volume tables, scaled by the Body
 * size and the capacity, wires the particle systems into labRongQi, restores the spawn pose and
 * runs Update once. Each Update recomputes sealing, menu states and tilt, draws liquid, gas, solid
 * and particles, runs shaking through a temporary pivot, and then syncs link points, links and
 * position limits in a fixed order. Trigger callbacks record nearby colliders and seat the object
 * at -30 degrees against a matching root; LateUpdate keeps a seated object following it, pulls a
 * free one back toward z = 0 and corrects particle positions.
 */
using System;
using UnityEngine;

public partial class chm_zenvano_060_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// backupPosition and backupeulerAngles hold the world pose captured when a shake starts, and
    /// are written back when it ends. offset is this object's position minus the touched collider's
    /// position; OnTriggerStay captures it and every LateUpdate reapplies it while isInShaoBei is
    /// set.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles, offset;
    private GameObject gmeBody;
    private GameObject linkToCenter;    //Link连接中心点
    private GameObject linkByCenterShiGuanKou;
    private GameObject hitPoint;        //碰撞之后的点
    private GameObject gmeShake;        //整体晃动对象
    private GameObject gmeLiquidMesh;   //液态液位对象
    private float initMeshScaleX = 0;   //实验对象的缩放比例
    private float initMeshScaleY = 0;   //实验对象的缩放比例
    /// <summary>
    /// Capacity of this size divided by that of the largest size, fml / 98.125; every volume value
    /// in Start is scaled by it. For the 50mL prefab, 50.24 / 98.125 ≈ 0.512.
    /// </summary>
    private float initmlScale = 0;
    private GameObject gmeGasMesh;      //气态液位对象
    private GameObject gmeSolidMesh;    //固体对象
    private GameObject gmeSolidMeshFenMo;//粉末对象
    private GameObject[] gmeSolidMeshKeLi;//固体颗粒对象
    private GameObject gmePSQiPaoTypeA;   //气泡粒子A对象
    private GameObject gmePSQiPaoTypeB;   //气泡粒子B对象
    public ParticleSystem psParticleSteam;    //水蒸气的粒子
    private GameObject gmePSFennerelDianTypeA;//沉淀粒子对象
    private GameObject gmePSFennerelDianTypeB;//沉淀粒子对象
    private LabObjectChem labObj;       //实验对象化学类
    /// <summary>
    /// Size key chosen from the name prefix in Awake. It selects the link ranges there, and its
    /// first two characters set the shake pivot height in Update.
    /// </summary>
    private string mlType;
    private float fml;
    private float startTimeZD;          //震荡动画开始的时间
    private bool isShaking;             //是否正在震荡
    private bool isInShaoBei;           //是否已进入烧杯
    private GameObject gmeShaoBei;      //装入的烧杯
    private float halfR; //仪器的半径

    // Use this for initialization
    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psFennerelDianTypeB");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkByCenterShiGuanKou");
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, "hitPoint");

        // The size is read from the prefab-style name before that name is overwritten. Each branch
        // appends the current Lab3D.ObjNameNO and advances it, so with the counter at 7 a 10mL
        // object becomes ...-10mL-7 and the counter moves to 8. A name matching no prefix leaves
        // mlType null, fml zero and the counter unchanged, and the switch below reaches its
        // default branch.
        if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-06mL"))
        {
            mlType = "06mL";
            fml = 6.28f;
            gameObject.name = "chm-zenvano-060-shiGuan-06mL-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-10mL"))
        {
            mlType = "10mL";
            fml = 10.85f;
            gameObject.name = "chm-zenvano-060-shiGuan-10mL-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-21mL"))
        {
            mlType = "21mL";
            fml = 21.2f;
            gameObject.name = "chm-zenvano-060-shiGuan-21mL-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-36mL"))
        {
            mlType = "36mL";
            fml = 36.6f;
            gameObject.name = "chm-zenvano-060-shiGuan-36mL-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-50mL"))
        {
            mlType = "50mL";
            fml = 50.24f;
            gameObject.name = "chm-zenvano-060-shiGuan-50mL-" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("chm-zenvano-060-shiGuan-98mL"))
        {
            mlType = "98mL";
            fml = 98.125f;
            gameObject.name = "chm-zenvano-060-shiGuan-98mL-" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Mesh-Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Mesh-Gas");

        // Ratios of the Body scale to fixed reference values; Start multiplies every local mesh
        // dimension by them. A Body scaled to 0.048 on x gives initMeshScaleX = 2, which doubles
        // every x-scaled distance.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Mesh-Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "Mesh-Solid-FenMo");
        // The array is sized to exactly ten and is passed by ref to DrawAll on every Update.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int k = 0; k < 10; k++)
        {
            gmeSolidMeshKeLi[k] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Mesh-Solid-KeLi-" + k);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // showName reuses the number just consumed by the rename, hence ObjNameNO - 1: with the
        // counter now at 8, it ends in 7.
        labObj.showName = "chm-zenvano-060-shiGuan" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference from the container to the object that owns it.
        labObj.chemContainer.labObj = labObj;

        // Every known size sets the same halfR of 0.03; the cases differ only in prefabName and
        // type.
        switch (mlType)
        {
            case "06mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-06mL";//配置文件指向的精灵图
                labObj.type = "shiGuan-06mL";
                halfR = 0.03f;
                break;
            case "10mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-10mL";
                labObj.type = "shiGuan-10mL";
                halfR = 0.03f;
                break;
            case "21mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-21mL";
                labObj.type = "shiGuan-21mL";
                halfR = 0.03f;
                break;
            case "36mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-36mL";
                labObj.type = "shiGuan-36mL";
                halfR = 0.03f;
                break;
            case "50mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-50mL";
                labObj.type = "shiGuan-50mL";
                halfR = 0.03f;
                break;
            case "98mL":
                labObj.prefabName = "chm-zenvano-060-shiGuan-98mL";
                labObj.type = "shiGuan-98mL";
                halfR = 0.03f;
                break;
            default:
                Debug.LogError("未知的试管类型");
                break;
        }

        // Start writes this pose back to the transform before the first update.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Mass is copied from the Rigidbody when there is one, and falls back to 1 otherwise.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        labObj.limitPXType = EnmLimitType.valueRange;
        labObj.limitPYType = EnmLimitType.valueRange;
        labObj.limitPZType = EnmLimitType.valueRange;

        // The allowed x and z range is the desktop bounds pulled inward by halfR on both sides.
        // With desktopMin.x = -1 and desktopMax.x = 1, x may move from -0.97 to 0.97; y uses the
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        // Euler X and Y use valueEqual against the zero vector below while Z is left unlimited, so
        // tilting stays on the Z axis that Update rotates about.
        labObj.limitEXType = EnmLimitType.valueEqual;//x坐标值与limitMinPosition.x相等
        labObj.limitEYType = EnmLimitType.valueEqual;
        labObj.limitEZType = EnmLimitType.none;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // All linear and angular velocity axes are valueEqual against zero.
        labObj.limitVXType = EnmLimitType.valueEqual;
        labObj.limitVYType = EnmLimitType.valueEqual;
        labObj.limitVZType = EnmLimitType.valueEqual;
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = EnmLimitType.valueEqual;
        labObj.limitAVYType = EnmLimitType.valueEqual;
        labObj.limitAVZType = EnmLimitType.valueEqual;
        labObj.limitMinAngleVelocity = Vector3.zero;

        #region 添加Link属性类

        // Two link-by entries share the mouth child and the same box ranges and differ only in
        // linkType. UpdateLinkByPropertys writes indices 0 and 1 in this order.
        Lab3D.LinkByProperty h = new Lab3D.LinkByProperty();
        h.linkType = "直拿";
        h.linkNameSW = "linkByCenterShiGuanKou";
        h.maxLinkCount = 1;
        h.rangeMin.x = -0.02f;
        h.rangeMax.x = 0.02f;
        h.rangeMin.y = -0.05f;
        h.rangeMax.y = 0.03f;
        h.rangeMin.z = -0.02f;
        h.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(h);

        h = new Lab3D.LinkByProperty();
        h.linkType = "试管口";
        h.linkNameSW = "linkByCenterShiGuanKou";
        h.maxLinkCount = 1;
        h.rangeMin.x = -0.02f;
        h.rangeMax.x = 0.02f;
        h.rangeMin.y = -0.05f;
        h.rangeMax.y = 0.03f;
        h.rangeMin.z = -0.02f;
        h.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(h);

        #endregion

        #region 添加连接到属性类

        // Link-to entries are added in a fixed order: 0 and 1 use linkToCenter, 2 and 3 use TCBox.
        // UpdateLinkToPropertys and the intDates[0] check in Update address them by index, so the
        // order matters.
        Lab3D.LinkToProperty i = new Lab3D.LinkToProperty();
        i.linkType = "中点";
        i.linkNameSW = "linkToCenter";
        i.position = gameObject.transform.position;
        i.yRevType = 2;
        // The y range grows with size, from ±0.04 for 06mL to ±0.1 for 98mL. Both the plain and
        // the underscored ranges get the same values, and an unmatched mlType leaves them at their
        // defaults.
        if (mlType == "06mL")
        {
            i.rangeMin.y = -0.04f;
            i.rangeMax.y = 0.04f;
            i._rangeMin.y = -0.04f;
            i._rangeMax.y = 0.04f;
        }
        else if (mlType == "10mL")
        {
            i.rangeMin.y = -0.048f;
            i.rangeMax.y = 0.048f;
            i._rangeMin.y = -0.048f;
            i._rangeMax.y = 0.048f;
        }
        else if (mlType == "21mL")
        {
            i.rangeMin.y = -0.06f;
            i.rangeMax.y = 0.06f;
            i._rangeMin.y = -0.06f;
            i._rangeMax.y = 0.06f;
        }
        else if (mlType == "36mL")
        {
            i.rangeMin.y = -0.072f;
            i.rangeMax.y = 0.072f;
            i._rangeMin.y = -0.072f;
            i._rangeMax.y = 0.072f;
        }
        else if (mlType == "50mL")
        {
            i.rangeMin.y = -0.08f;
            i.rangeMax.y = 0.08f;
            i._rangeMin.y = -0.08f;
            i._rangeMax.y = 0.08f;
        }
        else if (mlType == "98mL")
        {
            i.rangeMin.y = -0.1f;
            i.rangeMax.y = 0.1f;
            i._rangeMin.y = -0.1f;
            i._rangeMax.y = 0.1f;
        }
        i.ryRevType = 1;
        i.ry = 0f;
        i.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(i);

        // Same y ranges as the entry above; only linkType differs.
        i = new Lab3D.LinkToProperty();
        i.linkType = "竖直";
        i.linkNameSW = "linkToCenter";
        i.position = gameObject.transform.position;
        i.yRevType = 2;
        if (mlType == "06mL")
        {
            i.rangeMin.y = -0.04f;
            i.rangeMax.y = 0.04f;
            i._rangeMin.y = -0.04f;
            i._rangeMax.y = 0.04f;
        }
        else if (mlType == "10mL")
        {
            i.rangeMin.y = -0.048f;
            i.rangeMax.y = 0.048f;
            i._rangeMin.y = -0.048f;
            i._rangeMax.y = 0.048f;
        }
        else if (mlType == "21mL")
        {
            i.rangeMin.y = -0.06f;
            i.rangeMax.y = 0.06f;
            i._rangeMin.y = -0.06f;
            i._rangeMax.y = 0.06f;
        }
        else if (mlType == "36mL")
        {
            i.rangeMin.y = -0.072f;
            i.rangeMax.y = 0.072f;
            i._rangeMin.y = -0.072f;
            i._rangeMax.y = 0.072f;
        }
        else if (mlType == "50mL")
        {
            i.rangeMin.y = -0.08f;
            i.rangeMax.y = 0.08f;
            i._rangeMin.y = -0.08f;
            i._rangeMax.y = 0.08f;
        }
        else if (mlType == "98mL")
        {
            i.rangeMin.y = -0.1f;
            i.rangeMax.y = 0.1f;
            i._rangeMin.y = -0.1f;
            i._rangeMax.y = 0.1f;
        }
        i.ryRevType = 1;
        i.ry = 0f;
        i.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(i);

        // Entries 2 and 3 both take a zero rangeMin. Entry 2 is not checked by trigger and entry 3
        // is. UpdateLinkToPropertys positions entry 2 at the object's own origin and entry 3 at
        // hitPoint.
        i = new Lab3D.LinkToProperty();
        i.linkType = "盘";
        i.linkNameSW = "TCBox";
        i.position = gameObject.transform.position;
        i.xRevType = 1;
        i.yRevType = 1;
        i.zRevType = 1;
        i.rangeMin = new Vector3(0f, 0f, 0f);
        i.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(i);

        i = new Lab3D.LinkToProperty();
        i.linkType = "管口";
        i.linkNameSW = "TCBox";
        i.position = gameObject.transform.position;
        i.xRevType = 1;
        i.yRevType = 1;
        i.zRevType = 1;
        i.rangeMin = new Vector3(0f, 0f, 0f);
        i.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(i);

        Lab3D.AddTCBoxA(labObj, "TCBox");

        #endregion

        // intDates[0] is the target tilt in degrees that Update drives toward, starting at zero.
        // Update snaps to 0, -45, -95 and 180 only, while OnTriggerStay writes -30.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;

        #region 添加菜单和ing

        labObj.labMenu = new LabMenu();
        // The menu anchor scales with the Body: an initMeshScaleX of 1 places it at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScaleX, 30 * initMeshScaleX, 0);
        // iCount, strMenu and iMenuState all hold 11 entries, so the indices used in Update stay
        // in range. Entries 3, 5, 6, 7 and 8 start at -1. Update recalculates entries 1, 2, 3, 5
        // and 6, mostly behind a check that the state is not -1.
        labObj.labMenu.iCount = 11;
        labObj.labMenu.strMenu = new string[11];
        labObj.labMenu.iMenuState = new int[11];

        labObj.labMenu.strMenu[0] = "打开/关闭仪器视角固定";
        labObj.labMenu.iMenuState[0] = 1;//默认启用
        labObj.labMenu.strMenu[1] = "显示/关闭物质类型";
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = "显示/关闭溶质模型";
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = "修改温度";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "加入固体溶质";
        labObj.labMenu.iMenuState[4] = 1;
        labObj.labMenu.strMenu[5] = "开始/关闭震荡";
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = "开始/关闭倒转";
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = "显示/关闭沉淀";
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = "显示/关闭颗粒模型";
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = "开始/关闭移除物质";
        labObj.labMenu.iMenuState[9] = 1;
        labObj.labMenu.strMenu[10] = "读取预设参数";
        labObj.labMenu.iMenuState[10] = 1;

        #endregion

        labObj.settingDialogName = "ShiGuanSettingDialog";

        //添加到链条中去
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Steam starts stopped. Update restarts it through DrawZhengQi only while the container is
        // not sealed.
        psParticleSteam.Stop();

        // Ten rows, each pairing a first value scaled by initMeshScaleY with a second scaled by
        // initMeshScaleX. The first column rises in 0.001 steps from 0.002 to 0.01, and the last
        // row jumps to 0.1991, while the second column levels off at 0.0113. The table is complete
        // before CreatInitMesh is called.
        labObj.labRongQi.HRCount = 10;//高度变化的 10
        labObj.labRongQi.degStep = 3f;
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

        // Two rows map a Y-scaled value to a volume: zero at 0.001 and 98 * initmlScale at 0.198.
        // The last row's volume feeds fMaxV below.
        labObj.labRongQi.HVCount = 2;//两个HV变化点
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows whose first column descends from 90 to 30 while the second rises from 0 to 98 *
        // initmlScale; the third column stays at zero. For 21mL (initmlScale ≈ 0.216), the 85 row
        // holds about 6.5.
        labObj.labRongQi.QDCount = 6;//6个倾倒角度的点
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

        // Three symmetric rows at -95.1, 0 and 95.1; the outer two carry equal and opposite
        // X-scaled values.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Capacity taken from the last HVStep row and multiplied by 1e-6. For 98mL, 98 * 1 gives
        // 9.8e-5; for 06mL, 98 * 6.28 / 98.125 ≈ 6.272 gives about 6.27e-6. HVStep must already be
        // filled here.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        //重置元素粒子位置
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        // The precipitate systems start at 0.010, higher than the bubble systems at 0.001.
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.010f, 0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.010f, 0f);

        // Each particle system's emission and shape modules are cached on labRongQi, and the
        // system is stopped so nothing emits at start.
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

        //为部分初始化的过程进行处理
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before eulerAngles0 is applied, so the stored angles act
        // absolutely rather than on top of the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // The Rigidbody flags come from labObj: Awake set gravity off and non-kinematic.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one full Update pass right away, so meshes, particles and links reflect the
        // restored pose; Update therefore runs twice on the first frame.
        Update();
    }

    //碰撞插入烧杯
    void OnTriggerEnter(Collider other)
    {
        // Only colliders on the YiQi layer are recorded; repeated enters add duplicate entries.
        if (other.gameObject.layer == LayerMask.NameToLayer("YiQi"))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    void OnTriggerStay(Collider other)
    {
        // Resolves the touching collider's root with GetRootGameObjectFormChild. Only roots whose
        // name starts with the given prefix are handled.
        GameObject rootG = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);

        if (!rootG.name.StartsWith("chm-zuZhuang-250XuanFuPing"))
        {
            return;
        }
        // Guards, in order: at most one existing link-to, no placement while mouseState is 1 on
        // the Default layer, and no placement when already seated.
        if (labObj.linkedTos.Count >= 2)
        {
            return;
        }
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            return;
        }
        // Unity reports the -30 set below as 330 in localEulerAngles, so once the object is
        // seated, later stay calls return here instead of snapping again.
        if (transform.localEulerAngles.z == 330f)
        {
            return;
        }

        // Seats the object at a fixed offset from the root and tilts it to -30 on Z. The same
        // angle goes into intDates[0] and forceDeg, so Update's tilt logic, which acts only on 0,
        // -45, -95 and 180, leaves it there. The collider becomes a trigger.
        isInShaoBei = true;
        transform.position = rootG.transform.position + new Vector3(-0.019f, 0.0031f, 0f);
        this.transform.localEulerAngles = new Vector3(0f, 0f, -30);
        labObj.labRongQi.forceDeg = -30f;
        labObj.intDates[0] = -30;
        labObj.labRongQi.isForceDeg = true;
        labObj.labRongQi.isReDrawAll = true;
        labObj.labRongQi.parentLabObj = Lab3D.FindLabObjectByGameObject(rootG) as LabObjectChem;
        transform.GetComponent<Collider>().isTrigger = true;

        //other是目标烧杯
        offset = (transform.position - other.transform.position);
        // offset is taken from the collider's own object rather than from rootG, and that same
        // object is the one LateUpdate follows.
        gmeShaoBei = other.gameObject;
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer("YiQi"))
        {
            return;
        }
        // Removes only the first matching entry, so one exit undoes one enter.
        for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
        {
            if (labObj.gmeLinkByColliders[i] == other.gameObject)
            {
                labObj.gmeLinkByColliders.RemoveAt(i);
                break;
            }
        }
    }

    //在Update方法之后进行调用
    void LateUpdate()
    {
        // While seated, the object is pinned to gmeShaoBei at the stored offset every frame, after
        // Update has run. When that object is ShowLine.UseObj, the center and vertical link-tos
        // are removed first.
        if (isInShaoBei)
        {
            if (ShowLine.UseObj == gmeShaoBei)
            {
                for (int a = 0; a < labObj.linkToPropertys.Count; a++)
                {
                    if (labObj.linkToPropertys[a].linkType == "中点" || labObj.linkToPropertys[a].linkType == "竖直")
                    {
                        Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[a]);
                    }
                }
            }
            transform.position = gmeShaoBei.transform.position + offset;
        }

        // The same removal applies when this object itself is ShowLine.UseObj, except while
        // pouring.
        if (ShowLine.UseObj == gameObject && !labObj.labRongQi.isQingDao)
        {
            for (int b = 0; b < labObj.linkToPropertys.Count; b++)
            {
                if (labObj.linkToPropertys[b].linkType == "中点" || labObj.linkToPropertys[b].linkType == "竖直")
                {
                    Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[b]);
                }
            }
        }

        // Pulls a non-seated object back toward z = 0 when it is on a non-Default layer or
        // mouseState is 0. Beyond 0.05 it turns gravity off and steps back by a fraction each
        // frame; within 0.05, z is set to 0 directly.
        if (Mathf.Abs(gameObject.transform.position.z) > 0.00001f && !isInShaoBei
            && (gameObject.layer != LayerMask.NameToLayer("Default") || Lab3D.mouseState == 0))
        {
            if (Mathf.Abs(gameObject.transform.position.z) > 0.05f)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                {
                    labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                }
                Vector3 position = gameObject.transform.position;
                Vector3 controllerPosition = ShowLine.VRcontroller_obj.transform.position;
                // Each step removes 10 % of z plus a y drop proportional to the slope toward the
                // controller. At y = 1, z = 0.2 with the controller at y = 1.5, z = -1, slope =
                // 0.5 / 1.2 ≈ 0.417, giving y ≈ 0.958 and z = 0.18.
                float slope = Mathf.Abs(controllerPosition.y - position.y) / Mathf.Abs(controllerPosition.z - position.z);
                gameObject.transform.position = position - new Vector3(0f, slope * position.y * 0.1f, position.z * 0.1f);
            }
            else
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, 0f);
            }
        }

        #region 修改PS的位置保持和液面一致

        // LateUpdate runs after every Update, so these corrections see the meshes drawn this
        // frame.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
        #endregion
    }

    void Update()
    {
        // With more than one link-to, any link of type 盘 forces zero rotation.
        if (labObj.linkedTos.Count > 1)
        {
            for (int a = 0; a < labObj.linkedTos.Count; a++)
            {
                if (labObj.linkedTos[a].linkType == "盘")
                {
                    transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
            }
        }

        #region 密封状态

        // Sealing is recomputed from scratch each frame. A linked-by object named chm-seal- seals
        // the container. One named chm-sealBy- seals it only if it has links of its own and sits
        // within 0.001 of the mouth point, and either way the loop stops at that object.
        labObj.chemContainer.isMiFeng = false;
        for (int b = 0; b < labObj.linkedBys.Count; b++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[b].linkByGuid);
            if (linkByObj.name.StartsWith("chm-sealBy-") && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linkByObj.name.StartsWith("chm-seal-"))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        #endregion

        // A tilt other than 0 or 180 disables link-to entry 0; the enable pass near the end of
        // Update sets it again unless pouring or shaking.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        #region 菜单状态

        // Entry 3 becomes 0 when pouring, DaoZhi, linked by anything, linked to more than one
        // target, or linked to one target that is not 链接到中点|0. When sealed it stays 1 instead,
        // entry 6 is forced to 0, and entries 5 and 6 are not recalculated.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            bool isMiFengMenu = false;
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                    isMiFengMenu = true;
                }
                else
                {
                    if (labObj.labRongQi.isQingDao)
                        labObj.labMenu.iMenuState[3] = 0;
                    if (labObj.labRongQi.isDaoZhi)
                        labObj.labMenu.iMenuState[3] = 0;
                    if (labObj.linkedBys.Count > 0)
                        labObj.labMenu.iMenuState[3] = 0;
                    if (labObj.linkedTos.Count > 1)
                        labObj.labMenu.iMenuState[3] = 0;
                    if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "链接到中点|0")
                        labObj.labMenu.iMenuState[3] = 0;
                }
            }

            // Entries 5 and 6 default to 2. Entry 5 drops to 0 at an intDates[0] of 0 and entry 6
            // at -45; both drop to 0 when linked to more than one target.
            if (!isMiFengMenu)
            {
                if (labObj.labMenu.iMenuState[5] != -1)
                {
                    labObj.labMenu.iMenuState[5] = 2;
                    if (labObj.intDates[0] == 0)
                        labObj.labMenu.iMenuState[5] = 0;
                    if (labObj.linkedTos.Count > 1)
                        labObj.labMenu.iMenuState[5] = 0;
                    if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "链接到中点|0")
                        labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.labMenu.iMenuState[6] != -1)
                {
                    labObj.labMenu.iMenuState[6] = 2;
                    if (labObj.intDates[0] == -45)
                        labObj.labMenu.iMenuState[6] = 0;
                    if (labObj.linkedTos.Count > 1)
                        labObj.labMenu.iMenuState[6] = 0;
                    if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != "链接到中点|0")
                        labObj.labMenu.iMenuState[6] = 0;
                }
            }

            // Entry 1 is 1 only while DaoZhi or pouring, and 0 otherwise.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }

            // Entry 2 is 0 when linked to more than one target or to a single target that is not
            // the center type.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "链接到中点|0")
                    labObj.labMenu.iMenuState[2] = 0;
            }
        }

        #endregion

        #region 倾倒角度

        // During pouring the forced angle is released and forceDeg is parked at 180. Outside
        // pouring and shaking, a target of 0, -45, -95 or 180 that forceDeg misses by more than 1
        // degree triggers a snap; any other target, such as -30, is left alone.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            int targetDeg = labObj.intDates[0];
            float forceDeg = labObj.labRongQi.forceDeg;
            if ((targetDeg == 0 && Mathf.Abs(forceDeg) > 1f)
                || (targetDeg == -45 && Mathf.Abs(forceDeg - -45f) > 1f)
                || (targetDeg == -95 && Mathf.Abs(forceDeg - -95f) > 1f)
                || (targetDeg == 180 && Mathf.Abs(forceDeg - 180f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // The pivot sits half of qingDaoPoint.y up the local Y axis. The first
                // RotateAround undoes the current Z tilt about it, identity then clears X and Y,
                // and the second applies the target about the same world point. From a Z of 315
                // with a target of -95, the object turns by -315 back to 0, then by -95.
                Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 rotateCenter = gameObject.transform.TransformPoint(localCenter);
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(rotateCenter, Vector3.forward, labObj.intDates[0]);
            }
        }

        // Held at -95 with nothing linked by and not pouring, the liquid is cleared on every
        // frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        #endregion

        // Drawing happens after the tilt is settled, so meshes and particles use this frame's
        // angle; the mesh fields are passed by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed container never shows steam.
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

        // When mouseState is 1 on the Default layer, a seated object first returns to zero tilt
        // with a solid collider; then the body sleeps with gravity off and zero velocity.
        // Otherwise the Awake flags are reapplied, the body is woken and only vertical velocity is
        // kept.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                if (isInShaoBei)
                {
                    isInShaoBei = false;
                    transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    labObj.intDates[0] = 0;
                    labObj.labRongQi.forceDeg = 0f;
                    labObj.labRongQi.isForceDeg = true;
                    labObj.labRongQi.isReDrawAll = true;
                    transform.GetComponent<Collider>().isTrigger = false;
                }
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // The Body casts shadows when Lab3D.isAlwaysShowShadow is set or the object is on the
        // Default layer.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        #region 震荡的处理

        // A shake starts only if nothing is linked by and the object is free or linked only to
        // 链接到中点|0. Otherwise the request is cancelled, with a message when the first linked-by
        // entry's linkByNameSW is chm-seal-.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "链接到中点|0")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The pivot height uses the first two characters of mlType: 06mL gives 6 * 0.0075
                // = 0.045 above the origin, and 98mL gives 0.735.
                Vector3 shakeCenter = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = Instantiate(Resources.Load("ShakeCenter"), shakeCenter, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
                if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == "chm-seal-")
                {
                    WaringMessage._instance.ShowMessageTiShi("当前状态无法震荡");
                }
            }
        }

        // Each shaking frame parents the object to the pivot, swings currentRadZD between minRadZD
        // and maxRadZD at speedZD degrees per second and rotates the pivot. It then zeroes the
        // local rotation and unparents, leaving the world pose swung. After lifeTimeZD seconds the
        // saved pose is restored and the pivot is destroyed.
        if (isShaking)
        {
            //基于启动的时间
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
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // A value above 180 is mirrored to its negative before the range checks, so
                    // 190 becomes -190.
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
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        #endregion

        // Pouring or shaking disables every link-by entry, and every link-to entry except those of
        // type 链接到中点|0; otherwise all are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (var item in labObj.linkByPropertys)
            {
                item.isEnable = false;
            }
            foreach (var item in labObj.linkToPropertys)
            {
                if (item.linkType != "链接到中点|0")
                    item.isEnable = false;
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
        }

        // Link points are refreshed, links resolved, the transform snapped to its links and then
        // clamped. The points are refreshed again because the snap and clamp may have moved the
        // object.
        UpdateLinkByPropertys();//更新和当前的对象的连接点信息
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Both link-by entries track the mouth child; nothing is written when that child was not
    /// found.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        //scale不赋值
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;

            labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
        }
    }

    /// <summary>
    /// Entries 0, 1 and 4 follow linkToCenter, entry 2 the object origin and entry 3 hitPoint.
    /// Writing index 4 requires the list to hold at least five entries by the first call.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;

        labObj.linkToPropertys[1].position = linkToCenter.transform.position;

        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;

        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // No snapping while mouseState is 1 on the Default layer.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        //处理被连接的对象的位置和旋转信息的继承
        foreach (var item in labObj.linkedTos)
        {
            // Every link other than 链接到中点|0 makes the body kinematic and places it so its own link
            // point meets the partner's. 盘 uses the origin. 管口 subtracts the world-space hitPoint
            // offset and copies the partner's rotation once Z differs by more than 1 degree. Every
            // other type subtracts the linkToCenter offset.
            if (item.linkType != "链接到中点|0")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (item.linkType == "盘")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                }
                else if (item.linkType == "管口")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(hitPoint.transform.localPosition);

                    Vector3 targetEulerAngles = Lab3D.FindLabObjectByGuid(item.guid).gmeObj.transform.eulerAngles;
                    if (Mathf.Abs(targetEulerAngles.z - transform.eulerAngles.z) > 1f)
                    {
                        labObj.gmeObj.transform.eulerAngles = targetEulerAngles;
                    }
                }
                else
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
                continue;
            }

            // For 链接到中点|0, only the partner's z is copied, and only on the Default layer or when
            // this is the sole link-to. A partner that can no longer be found is skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(item.guid) == null)
                continue;

            GameObject targetObj = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetObj.transform.position.z);
        }
    }
}
