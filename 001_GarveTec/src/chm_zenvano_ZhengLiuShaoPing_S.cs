/*
 * Registers one lab vessel and then drives it every frame. Awake works out the vessel type from
 * the object's name prefix, renames the object from a shared counter, and builds a LabObjectChem
 * with movement limits, link points and a seven-item menu, then adds it to Lab3D.labObjs. Start
 * fills the labRongQi profile, volume, tilt and solid tables, hands over the particle systems, and
 * restores the transform saved in Awake. Each Update decides whether the vessel is sealed, sets
 * the menu states, draws the contents, recomputes mass and rigidbody state, and re-syncs link
 * positions. Start depends on mlType, labObj and the scale factors that Awake sets.
 */
using System;
using UnityEngine;

public class chm_zenvano_ZhengLiuShaoPing_S : MonoBehaviour
{
    /// <summary>
    /// This is the GameObject this script sits on. Awake renames it to "s" plus a counter, so its
    /// name no longer carries the type prefix afterwards.
    /// </summary>
    GameObject gmeObjMain; // 实验仪器对象

    // /////////联系点
    GameObject linkToCenter; // 重心 Link To
    GameObject linkByCenter; // 重心 Link By

    // /////////
    GameObject gmeShadowCylinder;

    // 物体
    GameObject gmeBody;//实体对象
    GameObject gmeTextNoraml; // 文字
    GameObject gmePointText; // 文字显示在空间位置
    /// <summary>
    /// All of these, along with the powder and granule objects, are passed by ref to
    /// labRongQi.DrawAll on every Update, so that call can swap the references.
    /// </summary>
    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh; // 液体 气体 固体对象

    //液面初始缩放比
    float initMeshScale;
    float initOtherScale;

    GameObject gmeSolidMeshFenMo; // 固体的粉末对象
    /// <summary>
    /// Holds ten slots, filled from children whose names end in 0 to 9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi; // 固体的颗粒对象

    // 气泡粒子对象
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;

    // 烟雾粒子对象
    public ParticleSystem psParticleSteam;

    // 沉淀
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;

    // 交互对象
    LabObjectChem labObj;

    // 实验仪器类型
    string mlType;

    // 半径
    float halfR;

    // 烧瓶玻璃管
    GameObject linkByCenterDaoGuanLink1; // 玻璃管
    GameObject cylinder1, sphere1;

    // ///////////////////////////////////// 初始化
    void Awake()
    {
        gmeObjMain = gameObject;

        // /////////实体对象
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "liuji_logo_all_result2");

        // 产生气泡粒子
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_SuiJi_QiPao_TypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_SuiJi_QiPao_TypeB");

        // 产生沉淀粒子
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_SuiJi_FennerelDian_TypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_SuiJi_FennerelDian_TypeB");

        // /////////联系点
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkToCenter"); // 重心 Link To
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "linkByCenter"); // 重心 Link By

        // ////////显示文字
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "XGuan_nei_eff_low_result1");

        // ///////////////////////////////////////// 玻璃管
        linkByCenterDaoGuanLink1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkByCenter_DaoGuan_Link1");
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "DaoGuan_Cylinder");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenterDaoGuanLink1, "DaoGuan_Sphere");

        // ///////////////////////////////////// 实验仪器类型
        if (gmeObjMain.name.StartsWith("ShaoPing_HuaXue"))
        {
            mlType = Lab3D.mtShaoPing;
            gmeObjMain.name = "s" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("HuaTongKuai_HuaXue"))
        {
            mlType = Lab3D.mtHuangTongKuai;
            gmeObjMain.name = "s" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("SuLiaoBei_HuaXue"))
        {
            mlType = Lab3D.mtSuLiaoBei;
            gmeObjMain.name = "s" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("QiYou_HuaXue"))
        {
            mlType = Lab3D.mtQiYou;
            gmeObjMain.name = "s" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("SolidINone_HuaXue"))
        {
            mlType = Lab3D.mtSolidINone;
            gmeObjMain.name = "s" + Lab3D.ObjNameNO++;
        }

        // 产生液体、气体、固体对象
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "suiji_liquid_result3");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "suiji_gas_XGuan_nei_result3");

        //液面初始缩放比
        initMeshScale = gmeBody.transform.localScale.x / 0.92f;
        initOtherScale = gmeBody.transform.localScale.x / 2f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "suiji_solid_result4");

        // 产生粉末固体对象
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "suiji_solid_FenMo_result3");

        // ///////////产生颗粒固体对象
        {
            gmeSolidMeshKeLi = new GameObject[10];
            for (int i = 0; i < 10; i++)
            {
                gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "suiji_fenmo_keli_pingtu_" + i);
            }
        }

        // ///////////////////////////////////// 制作实验对象
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "烧瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // If no case matches, the default branch logs an error and leaves halfR at 0, so the
        // position limits below fall back to the raw desktop bounds.
        switch (mlType)
        {
            case Lab3D.mtShaoPing:
                labObj.prefabName = "sj_s_huaxue_shaoping";
                labObj.type = "ShaoPing_HuaXue";
                halfR = 0.0215f;
                break;

            case Lab3D.mtHuangTongKuai:
                labObj.prefabName = "sj_s_huaxue_huangtongkuai";
                labObj.type = "HuaTongKuai_HuaXue";
                halfR = 0.028f;
                break;

            case Lab3D.mtSuLiaoBei:
                labObj.prefabName = "sj_s_huaxue_sulaobei";
                labObj.type = "SuLiaoBei_HuaXue";
                halfR = 0.039f;
                break;

            case Lab3D.mtQiYou:
                labObj.prefabName = "sj_s_huaxue_qiyou";
                labObj.type = "QiYou_HuaXue";
                halfR = 0.05f;
                break;

            case Lab3D.mtSolidINone:
                labObj.prefabName = "sj_s_huaxue_solidINone";
                labObj.type = "SolidINone_HuaXue";
                halfR = 0.063f;
                break;

            default:
                Debug.LogError("mlType error");
                break;
        }

        // 初始位置
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles; // 三维角
        labObj.scale0 = gameObject.transform.localScale; // 缩放比

        // /////////碰撞检测
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // ---------------------------获取Rigidbody组件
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
            labObj.mass = 1;
        }

        // /////////移动限制
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Example for ShaoPing (halfR 0.0215): min x is desktopMin.x + 0.0215 and max x is
        // desktopMax.x − 0.0215, and Z is inset the same way. Y uses the desk bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        {
            // This first LinkByProperty (index 0) is the centre point that other objects attach
            // to. UpdateLinkByPropertys writes its position by index, so it must stay first.
            // ShaoPing and HuangTongKuai get a ±0.02 / ±0.03 / ±0.02 box, and the other types get
            // ±0.03 / ±0.05 / ±0.03.
            Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
            // 重心
            linkByProperty.linkType = "linkByCenter";
            linkByProperty.linkNameSW = "linkByCenter";
            linkByProperty.maxLinkCount = 1;
            if (mlType == Lab3D.mtShaoPing || mlType == Lab3D.mtHuangTongKuai)
            {
                linkByProperty.rangeMin = new Vector3(-0.02f, -0.03f, -0.02f);
                linkByProperty.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
            }
            else
            {
                linkByProperty.rangeMin = new Vector3(-0.03f, -0.05f, -0.03f);
                linkByProperty.rangeMax = new Vector3(0.03f, 0.05f, 0.03f);
            }
            labObj.linkByPropertys.Add(linkByProperty);
        }

        {
            // The second entry (index 1) is the glass-tube socket. Its range is almost flat in Z,
            // ±0.0001 against ±0.01 in X and Y. Update shows cylinder1 only while something is
            // linked under this name.
            Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
            // 玻璃管
            linkByProperty.linkType = "DaoGuan_Link1";
            linkByProperty.linkNameSW = "LinkByCenter_DaoGuan_Link1";
            linkByProperty.maxLinkCount = 1;
            linkByProperty.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
            linkByProperty.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
            labObj.linkByPropertys.Add(linkByProperty);
        }

        // /////////////联系属性
        {
            // Four entries target LinkBy_ShadowCylinder: linkToXYZ, linkToRY, linkToY1 and
            // linkToY2. Each is built with a zero position, which UpdateLinkToPropertys replaces
            // with the object origin in Start and on every Update.
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "linkToXYZ";
            linkToProperty.linkNameSW = "LinkBy_ShadowCylinder";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin.x = 0f;
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0f;
            linkToProperty.zRevType = 1;
            linkToProperty.rangeMin.z = 0f;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            // UpdateLinkToPropertys moves the entries whose linkNameSW is "linkToCenter" to
            // linkToCenter.
            linkToProperty.linkType = "linkToCenter";
            linkToProperty.linkNameSW = "linkToCenter";
            linkToProperty.position = linkToCenter.transform.position;
            linkToProperty.yRevType = 2;
            // This switch has no default, so an unmatched type leaves the Y ranges as the
            // constructor left them. The plain and underscored ranges are written together for
            // each type.
            switch (mlType)
            {
                case Lab3D.mtShaoPing:
                    linkToProperty.rangeMin.y = -0.03f;
                    linkToProperty.rangeMax.y = 0.02f;
                    linkToProperty._rangeMin.y = -0.03f;
                    linkToProperty._rangeMax.y = 0.02f;
                    break;
                case Lab3D.mtHuangTongKuai:
                    linkToProperty.rangeMin.y = -0.035f;
                    linkToProperty.rangeMax.y = 0.026f;
                    linkToProperty._rangeMin.y = -0.035f;
                    linkToProperty._rangeMax.y = 0.026f;
                    break;
                case Lab3D.mtSuLiaoBei:
                    linkToProperty.rangeMin.y = -0.04f;
                    linkToProperty.rangeMax.y = 0.035f;
                    linkToProperty._rangeMin.y = -0.04f;
                    linkToProperty._rangeMax.y = 0.035f;
                    break;
                case Lab3D.mtQiYou:
                    linkToProperty.rangeMin.y = -0.055f;
                    linkToProperty.rangeMax.y = 0.045f;
                    linkToProperty._rangeMin.y = -0.055f;
                    linkToProperty._rangeMax.y = 0.05f;
                    break;
                case Lab3D.mtSolidINone:
                    linkToProperty.rangeMin.y = -0.06f;
                    linkToProperty.rangeMax.y = 0.06f;
                    linkToProperty._rangeMin.y = -0.06f;
                    linkToProperty._rangeMax.y = 0.06f;
                    break;
            }
            linkToProperty.ryRevType = 1;
            linkToProperty.ry = 0f;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "linkToCenter2";
            // linkToCenter2 also gets linkNameSW "linkToCenter", so it follows the centre point as
            // well. UpdateTransFormForLink gives it the same centre offset as linkToCenter.
            linkToProperty.linkNameSW = "linkToCenter";
            linkToProperty.position = linkToCenter.transform.position;
            linkToProperty.yRevType = 2;
            switch (mlType)
            {
                case Lab3D.mtShaoPing:
                    linkToProperty.rangeMin.y = -0.03f;
                    linkToProperty.rangeMax.y = 0.02f;
                    linkToProperty._rangeMin.y = -0.03f;
                    linkToProperty._rangeMax.y = 0.02f;
                    break;
                case Lab3D.mtHuangTongKuai:
                    linkToProperty.rangeMin.y = -0.035f;
                    linkToProperty.rangeMax.y = 0.026f;
                    linkToProperty._rangeMin.y = -0.035f;
                    linkToProperty._rangeMax.y = 0.026f;
                    break;
                case Lab3D.mtSuLiaoBei:
                    linkToProperty.rangeMin.y = -0.04f;
                    linkToProperty.rangeMax.y = 0.035f;
                    linkToProperty._rangeMin.y = -0.04f;
                    linkToProperty._rangeMax.y = 0.035f;
                    break;
                case Lab3D.mtQiYou:
                    linkToProperty.rangeMin.y = -0.055f;
                    linkToProperty.rangeMax.y = 0.045f;
                    linkToProperty._rangeMin.y = -0.055f;
                    linkToProperty._rangeMax.y = 0.05f;
                    break;
                case Lab3D.mtSolidINone:
                    linkToProperty.rangeMin.y = -0.06f;
                    linkToProperty.rangeMax.y = 0.06f;
                    linkToProperty._rangeMin.y = -0.06f;
                    linkToProperty._rangeMax.y = 0.06f;
                    break;
            }
            linkToProperty.ryRevType = 1;
            linkToProperty.ry = 0f;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "linkToRY";
            linkToProperty.linkNameSW = "LinkBy_ShadowCylinder";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.ryRevType = 1;
            linkToProperty.rangeMin.y = 0f;
            // ry is 0.02 for HuangTongKuai and 0.01 for every other type.
            if (mlType == Lab3D.mtHuangTongKuai)
            {
                linkToProperty.ry = 0.02f;
            }
            else
            {
                linkToProperty.ry = 0.01f;
            }
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "linkToY1";
            linkToProperty.linkNameSW = "LinkBy_ShadowCylinder";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        {
            Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = "linkToY2";
            linkToProperty.linkNameSW = "LinkBy_ShadowCylinder";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.rangeMin.y = 0f;
            labObj.linkToPropertys.Add(linkToProperty);
        }
        // This runs only after all the link-to entries have been added to labObj.
        Lab3D.AddTCBoxA(labObj, "LinkBy_ShadowCylinder");

        // /////////////////////////////
        labObj.isMenuEnable = true;

        // //////////////交互菜单参数
        labObj.labMenu = new LabMenu();
        // The menu position scales with initMeshScale: a factor of 1 gives (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount and both arrays are sized 7. Update rewrites the states of items 0 and 1 while
        // auto control is on, and items 2 to 6 keep the values set here.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new String[7];
        labObj.labMenu.iMenuState = new Int32[7];
        labObj.labMenu.strMenu[0] = "烧瓶";
        labObj.labMenu.iMenuState[0] = 1; // ==-1 不显示 ==0 单项选择 ==1 单项选择并选择true  ==2 为多项选择 或和历史情况制作组合用
        labObj.labMenu.strMenu[1] = "液化气";
        labObj.labMenu.iMenuState[1] = 1; // 单项选择并选择true
        labObj.labMenu.strMenu[2] = "酒精";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "汽油";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "固态硫磺";
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = "固态碘";
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = "固态磷";
        labObj.labMenu.iMenuState[6] = 2;

        labObj.settingDialogName = "himiaoshu_uGUI";

        // Registration comes last, so labObj is fully built when other code finds it in the list.
        Lab3D.labObjs.Add(labObj); // 添加到基础库
    }

    // /////////////////////////////////// 初始赋值
    void Start()
    {
        // 气体粒子
        {
            // Steam starts off. Update only hands the system to DrawZhengQi while the vessel is
            // not sealed.
            psParticleSteam.Stop();
        }

        // ******第一步 分流状态
        {
            // 第二类步骤 ：半径序列 气体
            {
                // Each HRStep row is a pair. The loop fills rows 0 to 26 with d advancing π/30 per
                // row: column 0 = b(1 − cos d) + 0.0014·s and column 1 = b·sin d, where s =
                // initMeshScale and b = 0.023·s. Row 0 is (0.0014s, 0) and row 15 (d = π/2) is
                // (0.0244s, 0.023s). Rows 27 to 29 are fixed, which is why HRCount is 30.
                labObj.labRongQi.HRCount = 30;
                labObj.labRongQi.degStep = 3f;
                labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
                float b = 0.023f * initMeshScale;
                float d = 0f;
                for (int j = 0; j < 27; j++)
                {
                    labObj.labRongQi.HRStep[j, 0] = b - b * Mathf.Cos(d) + 0.0014f * initMeshScale;
                    labObj.labRongQi.HRStep[j, 1] = b * Mathf.Sin(d);
                    d += Mathf.PI / 30;
                }
                labObj.labRongQi.HRStep[27, 0] = 0.048f * initMeshScale;
                labObj.labRongQi.HRStep[27, 1] = 0.007f * initMeshScale;
                labObj.labRongQi.HRStep[28, 0] = 0.0509f * initMeshScale;
                labObj.labRongQi.HRStep[28, 1] = 0.0056f * initMeshScale;
                labObj.labRongQi.HRStep[29, 0] = 0.0934f * initMeshScale;
                labObj.labRongQi.HRStep[29, 1] = 0.0056f * initMeshScale;
            }

            // ******产生初始对象
            labObj.labRongQi.CreatInitMesh(true, true, true);

            // 第二类步骤 ：高度序列 液体
            {
                // Eight rows of pairs. Column 0 is a height scaled by initOtherScale, except row
                // 0, which uses initMeshScale. Column 1 rises from 0 to 600·p/500, where p is
                // mlType parsed as a float. With p = 250, row 1 holds 50 and row 7 holds 300.
                labObj.labRongQi.HVCount = 8;
                labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
                int i0 = 0;
                labObj.labRongQi.HVStep[i0, 0] = 0.0014f * initMeshScale;
                labObj.labRongQi.HVStep[i0, 1] = 0f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.0253f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 100f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.0435f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 200f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.0535f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 250f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.0635f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 300f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.0839f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 400f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.1041f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 500f * float.Parse(mlType) / 500f;
                i0++;
                labObj.labRongQi.HVStep[i0, 0] = 0.203f * initOtherScale;
                labObj.labRongQi.HVStep[i0, 1] = 600f * float.Parse(mlType) / 500f;
                i0++;
            }

            // 第二类步骤 ：清道序列
            {
                // Seven rows of three. Column 0 falls from 105 to 30, column 1 repeats HVStep's
                // column-1 values without the 250 step, and column 2 is zero.
                labObj.labRongQi.QDCount = 7;
                labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

                int i0 = 0;
                labObj.labRongQi.QDStep[i0, 0] = 105f;
                labObj.labRongQi.QDStep[i0, 1] = 0f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 98f;
                labObj.labRongQi.QDStep[i0, 1] = 100f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 90f;
                labObj.labRongQi.QDStep[i0, 1] = 200f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 83f;
                labObj.labRongQi.QDStep[i0, 1] = 300f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 78f;
                labObj.labRongQi.QDStep[i0, 1] = 400f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 73f;
                labObj.labRongQi.QDStep[i0, 1] = 500f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
                labObj.labRongQi.QDStep[i0, 0] = 30f;
                labObj.labRongQi.QDStep[i0, 1] = 600f * float.Parse(mlType) / 500f;
                labObj.labRongQi.QDStep[i0, 2] = 0f;
                i0++;
            }

            // 第二类步骤 ：固体序列 粉末显示
            {
                // Three rows whose column 0 is −105, 0 and 105, with column 1 zero.
                labObj.labRongQi.QDSolidCount = 3;
                labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

                int i0 = 0;
                labObj.labRongQi.QDSolidStep[i0, 0] = -105f;
                labObj.labRongQi.QDSolidStep[i0, 1] = 0f;
                i0++;
                labObj.labRongQi.QDSolidStep[i0, 0] = 0f;
                labObj.labRongQi.QDSolidStep[i0, 1] = 0f;
                i0++;
                labObj.labRongQi.QDSolidStep[i0, 0] = 105f;
                labObj.labRongQi.QDSolidStep[i0, 1] = -0f;
                i0++;
            }

            // The 0.203 height here matches the last HVStep row and daoGuanAxisMax. maxHeightQD
            // adds an unscaled 0.05, so an initOtherScale of 1 gives 0.253.
            labObj.labRongQi.qingDaoPoint = new Vector2(-0.0115f * initOtherScale, 0.203f * initOtherScale);
            labObj.labRongQi.yBottomQD = 0.002f;
            labObj.labRongQi.maxHeightQD = 0.203f * initOtherScale + 0.05f;
            labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScale, 0);
            labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.203f * initOtherScale, 0);
            labObj.labRongQi.daoGuanAxisR = 0.009f * initOtherScale;

            // =================================================================================
            labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
            LabRongQi.initGasDX(labObj.chemContainer);
        }

        // ----------- 粒子位置
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // ----------- 气泡粒子
        {
            // Each particle system is cached together with its emission and shape modules and then
            // stopped. The Draw calls in Update decide when each one runs.
            labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
            labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
            labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
            labObj.labRongQi.psSolidQiPao.Stop();

            labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
            labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
            labObj.labRongQi.psLiquidQiPao.Stop();
        }

        // 沉淀粒子
        {
            labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
            labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
            labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
            labObj.labRongQi.psFennerelDianTypeA.Stop();

            labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
            labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
            labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
            labObj.labRongQi.psFennerelDianTypeB.Stop();
        }

        // 初始位置
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // ---------------------------刚体
        if (labObj.isRigidbody)
        {
            Rigidbody rg = labObj.gmeObj.GetComponent<Rigidbody>();
            rg.useGravity = labObj.isUseGravity;
            rg.isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // ******计算位置
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    // /////////////////////////////////// 粒子特效
    void LateUpdate()
    {
        // LateUpdate runs after all Updates in the frame, so these corrections see the transform
        // as UpdateTransFormForLink left it. The last argument is 0 for the two bubble systems and
        // 1 for settling TypeA.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    // /////////////////////////////////// 检查判断 
    void Update()
    {
        // The position and velocity limits are clamped here, and again after link snapping at the
        // end of Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // *************** 相关物体 判断是否密封
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject parentLabObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (Vector3.Distance(parentLabObj.gmeObj.transform.position, linkByCenter.transform.position) < 0.001)
            {
                if (parentLabObj.name.StartsWith("LinkHostA"))
                {
                    labObj.chemContainer.isMiFeng = true;
                    break;
                }
                if (parentLabObj.name.StartsWith("LinkHostB"))
                {
                    if (parentLabObj.linkedBys.Count > 0)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (parentLabObj.name.StartsWith("LinkHostC"))
                {
                    if (parentLabObj.linkedBys.Count > 1)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
                if (parentLabObj.name.StartsWith("LinkHostD"))
                {
                    if (parentLabObj.linkedBys.Count > 2)
                    {
                        labObj.chemContainer.isMiFeng = true;
                    }
                    break;
                }
            }
        }

        // ///////////交互菜单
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

        // Drawing uses the isMiFeng value just computed and runs before the steam decision.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // 蒸汽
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

        // 质量
        labObj.mass = 0;
        Rigidbody rgMass = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgMass != null)
        {
            labObj.mass = rgMass.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject childLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || childLabObj.gmeObj.layer != LayerMask.NameToLayer("InObj"))
            {
                labObj.mass += childLabObj.mass;
            }
        }

        // 文字
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // ---------------------------刚体
        if ((gmeObjMain.layer == LayerMask.NameToLayer("InObj") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            Rigidbody rg = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rg != null)
            {
                rg.useGravity = false;
                rg.isKinematic = false;
                rg.Sleep();
                rg.velocity = new Vector3(0, 0, 0);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                // The label is removed when this branch runs without the Ctrl flag set.
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            Rigidbody rg = labObj.gmeObj.GetComponent<Rigidbody>();
            if (rg != null)
            {
                rg.useGravity = labObj.isUseGravity;
                rg.isKinematic = labObj.isKinematic;
                rg.WakeUp();
                rg.velocity = new Vector3(0, rg.velocity.y, 0);
            }
        }

        // ***********玻璃管
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkByCenter_DaoGuan_Link1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }

        // 阴影
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer == LayerMask.NameToLayer("InObj"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The order matters: refresh this object's link points, let Lab3D.UpdateLinkTos resolve
        // links, snap to hosts, clamp, then refresh the points again so they match the moved
        // transform.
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
    /// The indexes follow the order in which Awake added the entries: centre first, tube socket
    /// second.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
        labObj.linkByPropertys[1].position = linkByCenterDaoGuanLink1.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        int i = 0;
        // This checks linkNameSW rather than linkType, so the linkToCenter2 entry follows the
        // centre point too.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // The entries named linkToCenter follow linkToCenter, and all the others follow the
            // object origin.
            if (linkToProperty.linkNameSW == "linkToCenter")
            {
                linkToProperty.position = linkToCenter.transform.position;
            }
            else
            {
                linkToProperty.position = gameObject.transform.position;
            }
            i++;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Returns early while the object is dragged, leaving its position to the pointer.
        if (gmeObjMain.layer == LayerMask.NameToLayer("InObj") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "LinkBy")
            {
                // A link that is not LinkBy makes the body kinematic and snaps it to the host
                // point. For the centre links, linkToCenter's local offset is subtracted so that
                // the centre, not the origin, lands on the point.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkToProperty.linkType == "linkToCenter" || linkedTo.linkToProperty.linkType == "linkToCenter2")
                {
                    // Example: a host point at (0, 1, 0), zero relativePosition and a linkToCenter
                    // local position of (0, 0.05, 0) put the object origin at (0, 0.95, 0).
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - linkToCenter.transform.localPosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("InObj") || labObj.linkedTos.Count == 1)
            {
                GameObject hostObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, hostObj.transform.position.z);
            }
        }
    }
}
