/*
 * Sets up and drives one small liquid container in the lab scene. Awake builds a LabObjectChem
 * record describing its name, physics, motion limits, link point and menu, then registers it in
 * Lab3D.labObjs. Start wires the particle effects and fills the shape and pouring tables on
 * labObj.labRongQi, restores the saved transform and runs one Update by hand. Each Update redraws
 * contents, handles pouring and overflow, and turns the valve value fSwitch2 into either timed
 * drops into a container found below or continuous output. It then recomputes mass and rigidbody
 * state and refreshes the link point. LateUpdate re-places the particle effects and clamps
 * position and velocity after the frame's movement.
 */
using UnityEngine;
using UnityEngine.UI;

/***************************
 *【_JianShiDiDingGuan_S】试管
 ****************************/

public class _JianShiDiDingGuan_S : MonoBehaviour
{
    //主物体
    GameObject gmeObjMain;
    /// <summary>
    /// Its uniform scale follows fSwitch2 in Update; nothing else here changes its transform.
    /// </summary>
    public GameObject gmeShapeKaiGuan;//开关渐变形状
    /// <summary>
    /// Its world position is copied into linkToPropertys[0] at setup and on every
    /// UpdateLinkToPropertys, and its local position is the offset subtracted when snapping to a
    /// 游戏卡口 link.
    /// </summary>
    public GameObject gmeLinkToCenter;//连接点
    GameObject gmeQingDaoPoint;//清倒点

    /// <summary>
    /// Child meshes found by name prefix in Awake and handed by ref to DrawAll every Update.
    /// </summary>
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Holds 50 slots, of which Awake fills indices 0 to 9 from children named SolidMesh_KeLi0 to
    /// SolidMesh_KeLi9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    /// <summary>
    /// Particle children found by name prefix in Awake; Start stores their ParticleSystem
    /// components on labRongQi and stops them.
    /// </summary>
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    //LabObject
    LabObjectChem labObj;
    /// <summary>
    /// Time.time of the last drop check; each drop interval in Update is measured from it.
    /// </summary>
    float dropTime;
    /// <summary>
    /// Child slider that is set to 0 when the liquid runs out, but only while it is active.
    /// </summary>
    GameObject gmeSlider_VR;

    //菜单开关界面
    void Awake()
    {
        gmeObjMain = gameObject;
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_QiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PS_FennerelDianTypeB");
        gmeSlider_VR = Lab3D.GetChildGameObjectStartsWith(gameObject, "Slider_VR");

        // The counter is read and then incremented, so showName below uses ObjNameNO - 1 to get
        // the same number; with a counter of 5 the name becomes SM_5, the counter becomes 6 and
        // the show name ends in 5.
        gmeObjMain.name = "SM_" + Lab3D.ObjNameNO++;//先命名 再赋值实例的name

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        //无摩擦颗粒实体
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_FenMo");
        gmeSolidMeshKeLi = new GameObject[50];
        for (int i = 0; i < 10; i++)
        {
            //有摩擦颗粒实体
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh_KeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;//游戏物体
        labObj.name = gmeObjMain.name;//实例的name

        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;//父物体名字

        //*********容器
        labObj.chemContainer.labObj = labObj;

        labObj.prefabName = "Prefabs/Chem/_JianShiDiDingGuan_S";
        labObj.type = "_JianShiDiDingGuan_S";//类型

        // The starting transform is saved here so Start can restore it after physics setup.
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;//是否投影
        labObj.isSeparateXZ = true;

        //是否是刚体
        Rigidbody rgdBody=  labObj.gmeObj.GetComponent<Rigidbody>();
        // With a Rigidbody its current gravity, kinematic and mass settings are copied for Start
        // to reapply; without one the flags are false and mass defaults to 1.
        if (rgdBody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rgdBody.useGravity;
            labObj.isKinematic = rgdBody.isKinematic;
            labObj.mass = rgdBody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1;
        }
        //XYZ方向位置限制 0表示不限制 1表示大于0 2表示等于0
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        //最大最小位置和欧拉角 给初始值
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        // Position limits span the desktop bounds of Lab3D.labScene, copied into new vectors.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        //XYZ欧拉角运动限制 0表示不限制 1表示大于0 2表示等于0
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        //XYZ方向速度限制 0表示不限制 1表示大于0 2表示等于0
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        // Minimum velocity allows Y down to -10; the maximum is zero on every axis.
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);

        //连接部件属性
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        // The single mouth-type link point, with a Y range of ±0.2 on both range pairs;
        // UpdateLinkToPropertys reads it by index 0, so it must stay first in the list.
        linkToProperty.linkType = "瓶口连接";
        linkToProperty.linkNameSW = "瓶口连接点";
        linkToProperty.position = gmeLinkToCenter.transform.position;
        linkToProperty.yRevType = 2;
        linkToProperty.rangeMin.y = -0.2f;
        linkToProperty.rangeMax.y = 0.2f;
        linkToProperty._rangeMin.y = -0.2f;
        linkToProperty._rangeMax.y = 0.2f;
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_JianShiDiDingGuan_S");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        // iCount, strMenu and iMenuState must agree in length; all four entries start in state 2.
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "查看传感器";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "自动控制";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "删除";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "运动状态(固定)";
        labObj.labMenu.iMenuState[3] = 2;

        labObj.settingDialogName = "Panel_Dialog_Chem";

        // Registration comes after every field above is set.
        Lab3D.labObjs.Add(labObj);
    }

    //开始
    void Start()
    {
        //气泡1
        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        // Each of the four effects is stopped as soon as its component is stored.
        labObj.labRongQi.psLiquidQiPao.Stop();

        //气泡2
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psSolidQiPao.Stop();

        //沉淀1
        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        //沉淀2
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Emission and shape modules of the four systems are stored beside the systems on
        // labRongQi.
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;

        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;

        // HRStep is a 12-row table of value pairs whose first column rises from 0.0003 to 0.56518;
        // HRCount sizes the array, so it must equal the number of rows filled below.
        labObj.labRongQi.HRCount = 12;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0003f;
        labObj.labRongQi.HRStep[0, 1] = 0.00095f;

        labObj.labRongQi.HRStep[1, 0] = 0.0546f;
        labObj.labRongQi.HRStep[1, 1] = 0.00133f;

        labObj.labRongQi.HRStep[2, 0] = 0.06928f;
        labObj.labRongQi.HRStep[2, 1] = 0.00169f;

        labObj.labRongQi.HRStep[3, 0] = 0.07635f;
        labObj.labRongQi.HRStep[3, 1] = 0.00237f;

        labObj.labRongQi.HRStep[4, 0] = 0.08114f;
        labObj.labRongQi.HRStep[4, 1] = 0.00308f;

        labObj.labRongQi.HRStep[5, 0] = 0.085930005f;
        labObj.labRongQi.HRStep[5, 1] = 0.0041f;

        labObj.labRongQi.HRStep[6, 0] = 0.09f;
        labObj.labRongQi.HRStep[6, 1] = 0.00488f;

        labObj.labRongQi.HRStep[7, 0] = 0.09426f;
        labObj.labRongQi.HRStep[7, 1] = 0.00542f;

        labObj.labRongQi.HRStep[8, 0] = 0.09754f;
        labObj.labRongQi.HRStep[8, 1] = 0.00567f;

        labObj.labRongQi.HRStep[9, 0] = 0.10065f;
        labObj.labRongQi.HRStep[9, 1] = 0.00588f;

        labObj.labRongQi.HRStep[10, 0] = 0.109960005f;
        labObj.labRongQi.HRStep[10, 1] = 0.00591f;

        // The last row repeats 0.00591 and reaches 0.56518, the same numbers used for qingDaoPoint
        // and daoGuanAxisMax.
        labObj.labRongQi.HRStep[11, 0] = 0.56518f;
        labObj.labRongQi.HRStep[11, 1] = 0.00591f;

        // Called only after every HRStep row is filled.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //清倒点
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.00591f, 0.56518f, 0);

        // Starting value only; Update overwrites it whenever fSwitch2 is 0.5 or more.
        labObj.labRongQi.speedXiShuQD = 10;

        labObj.labRongQi.isFaMenOpen = true;

        // Three rows pairing -90, 0 and 90 with 0.005, 0 and -0.005, symmetric about the middle
        // row.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.005f;

        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;

        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.005f;

        // Other containers dropping into this one read yBottomQD and maxHeightQD from it, just as
        // Update here reads them from the target.
        labObj.labRongQi.yBottomQD = 0.002f;

        // Sits 0.05 above the 0.56518 top value used in HRStep and daoGuanAxisMax.
        labObj.labRongQi.maxHeightQD = 0.61518f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.56518f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.001f;

        // Five rows whose second column rises 0, 1, 6, 106, 116 as the first column rises.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.0003f;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.08f;
        labObj.labRongQi.HVStep[1, 1] = 1;

        labObj.labRongQi.HVStep[2, 0] = 0.11273f;
        labObj.labRongQi.HVStep[2, 1] = 6;

        labObj.labRongQi.HVStep[3, 0] = 0.4857f;
        labObj.labRongQi.HVStep[3, 1] = 106;

        labObj.labRongQi.HVStep[4, 0] = 0.56515f;
        labObj.labRongQi.HVStep[4, 1] = 116;

        // Eight rows of three; the first column falls from 90 to 15, the second rises from 0 to
        // 115, and the third is 0 in every row.
        labObj.labRongQi.QDCount = 8;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 70;
        labObj.labRongQi.QDStep[1, 1] = 4;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDStep[2, 0] = 60;
        labObj.labRongQi.QDStep[2, 1] = 20;
        labObj.labRongQi.QDStep[2, 2] = 0;

        labObj.labRongQi.QDStep[3, 0] = 50;
        labObj.labRongQi.QDStep[3, 1] = 50;
        labObj.labRongQi.QDStep[3, 2] = 0;

        labObj.labRongQi.QDStep[4, 0] = 40;
        labObj.labRongQi.QDStep[4, 1] = 70;
        labObj.labRongQi.QDStep[4, 2] = 0;

        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 80;
        labObj.labRongQi.QDStep[5, 2] = 0;

        labObj.labRongQi.QDStep[6, 0] = 20;
        labObj.labRongQi.QDStep[6, 1] = 100;
        labObj.labRongQi.QDStep[6, 2] = 0;

        labObj.labRongQi.QDStep[7, 0] = 15;
        labObj.labRongQi.QDStep[7, 1] = 115;
        labObj.labRongQi.QDStep[7, 2] = 0;

        // Taken from the last HVStep row, so HVStep must be filled first: 116 × 1e-6 gives
        // 0.000116.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        // Runs after fMaxV is set.
        LabRongQi.initGasDX(labObj.chemContainer);

        // All four effect positions share the same Y of 0.002 as yBottomQD.
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.002f, 0);

        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.002f, 0);

        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.002f, 0);

        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.002f, 0);

        // Starting the timer here makes the first drop wait a full interval.
        dropTime = Time.time;

        //改变大小
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //改变位置
        labObj.gmeObj.transform.position = labObj.position0;
        //改变角度
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Rotation is reset to identity before applying the saved angles, so the result is the
        // saved orientation whatever the prefab held.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        // The saved flags are reapplied only if Awake found a Rigidbody.
        if (labObj.isRigidbody)
        {
            //是否有重力
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            //是否是静止在空中
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored transform and velocity to the limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The link point is refreshed before the manual Update so UpdateLinkTos sees the restored
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Called directly so contents are drawn and state settled before the first engine Update.
        Update();
    }

    void LateUpdate()
    {
        // The last argument is 0 for both bubble systems and 1 or 2 for the two sediment systems;
        // each system gets its own child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);

        // Clamping again here catches any movement made during Update and physics this frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    //Update检查传感器值
    void Update()
    {
        // Cleared every frame before drawing and pouring run.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj,
        ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // Pouring is handled only while isQingDao is set; overflow is checked every frame.
        if (labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        //开关大小
        float kaiGuanScale = 0.0065f + 0.0015f * labObj.fSwitch2;
        // Scale runs from 0.0065 at fSwitch2 = 0 to 0.008 at fSwitch2 = 1.
        gmeShapeKaiGuan.transform.localScale =
            new Vector3(kaiGuanScale, kaiGuanScale, kaiGuanScale);

        // Below 0.5 the valve drips in timed drops; at 0.5 or more it pours continuously through
        // DealLouDouShuChu.
        if (labObj.fSwitch2 < 0.5f)
        {
            // Any running stream is hidden while in drip mode.
            if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
            {
                labObj.gmeLiuShui.SetActive(false);
            }

            //滴落间隔
            float dropInterval =
                 (0.53f - labObj.fSwitch2) * 5.0f;

            // No drops at or below 0.1; above it the interval is (0.53 - fSwitch2) × 5, e.g. 0.3
            // gives 1.15 s and 0.45 gives 0.4 s.
            if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > dropInterval)
            {
                //用于判定是否倒水
                Vector3 qingDaoPointPosition = labObj.gmeObj.transform.position;
                // The ray starts at the object's pivot and points straight down.
                Ray ray = new Ray(qingDaoPointPosition, Vector3.down);
                // Only colliders on the layer named by layerN_ParticlesInCollider are hit, within
                // 0.5 units.
                int layerMask = 1 << LayerMask.NameToLayer(LayerN.layerN_ParticlesInCollider);
                RaycastHit hitInfo;
                if (Physics.Raycast(ray, out hitInfo, 0.5f, layerMask))
                {
                    // The hit collider is walked up to its root object to find the receiving
                    // container's record.
                    GameObject hitObj = Lab3D.GetRootGameObjectFormChild(hitInfo.transform.gameObject, 1);
                    LabObjectChem targetActor = Lab3D.FindLabObjectByGameObject(hitObj) as LabObjectChem;
                    // Both heights are converted to world Y so they compare with the drop origin.
                    float targetBottomY = hitObj.transform.TransformPoint(0, targetActor.labRongQi.yBottomQD, 0).y;
                    float qiePingMianCY = targetActor.gmeObj.transform.TransformPoint(targetActor.labRongQi.cutPlanePosition).y;

                    // A drop is made only when the origin is above the target's cut plane, its
                    // height above the target bottom is under the target's maxHeightQD, and this
                    // container holds more than 0.001 of liquid.
                    if (qingDaoPointPosition.y > qiePingMianCY
                        && qingDaoPointPosition.y - targetBottomY < targetActor.labRongQi.maxHeightQD
                        && labObj.chemContainer.all_yeti_tiji > 0.001f)
                    {
                        // The drop takes the liquid colour at half alpha.
                        GameObject gmeLiuShuiCopy =
                            Instantiate(Resources.Load("Prefabs/Liquid/_ShuiDi3_S"),
                            qingDaoPointPosition, Quaternion.identity) as GameObject;
                        gmeLiuShuiCopy.GetComponent<MeshRenderer>().material.color =
                            new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                        _ShuiDi_S ps = gmeLiuShuiCopy.GetComponent<_ShuiDi_S>();
                        ps.startPosition = qingDaoPointPosition;
                        // The drop lands at the hit point's X and Z and at the target's cut-plane
                        // height.
                        ps.endPosition =
                            new Vector3(hitInfo.point.x,
                            targetActor.gmeObj.transform.TransformPoint(targetActor.labRongQi.cutPlanePosition).y,
                            hitInfo.point.z);
                        ps.from = labObj;
                        ps.to = targetActor;
                    }
                }

                // Reset whether or not anything was hit, so drops are paced by the interval.
                dropTime = Time.time;
            }
        }
        else
        {
            // Speed rises linearly from 0.5 at fSwitch2 = 0.5 to 5.0 at fSwitch2 = 1.
            labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9f;
            labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1);
        }

        // Once liquid is gone the valve is closed and the sliders follow.
        if (labObj.labRongQi.liquidV <= 0)
        {
            labObj.fSwitch2 = 0;
            if (Lab3D.lastSelectedGmeObjName == labObj.name)
            {
                // The scene slider is reset only when this object was the last one selected.
                GameObject gmeSliderScene = GameObject.Find("Slider_Main");
                if (gmeSliderScene != null)
                    gmeSliderScene.GetComponentInChildren<Slider>().value = 0;
            }
            if (gmeSlider_VR.activeSelf == true)
                gmeSlider_VR.GetComponentInChildren<Slider>().value = 0;
        }

        //更新质量
        labObj.mass = 0;
        // Mass starts from the rigidbody mass, or 0 without one.
        Rigidbody rgdBody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rgdBody != null)
        {
            labObj.mass = rgdBody.mass;
        }
        // Contents add all_zhi_liang × 0.001 less all_fuli; with a body mass of 0.1, all_zhi_liang
        // 20 and all_fuli 0, mass becomes 0.12.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy lBys in labObj.linkedBys)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(lBys.linkByGuid);
            // A linked object's mass is skipped only when mouseState is 1 and that object is on
            // the LabObject layer.
            if (Lab3D.mouseState != 1 || linkedByObj.gmeObj.layer != LayerMask.NameToLayer(LayerN.layerN_LabObject))
            {
                //质量
                labObj.mass += linkedByObj.mass;
            }
        }

        //刚体
        if ((gmeObjMain.layer == LayerMask.NameToLayer(LayerN.layerN_LabObject) && Lab3D.mouseState == 1)
            || labObj.labRongQi.isQingDao)
        {
            // While held (LabObject layer with mouseState 1) or while pouring, gravity is off and
            // the body is put to sleep with zero velocity.
            if (rgdBody != null)
            {
                rgdBody.useGravity = false;
                rgdBody.isKinematic = false;
                rgdBody.Sleep();
                rgdBody.velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Otherwise the saved flags return and horizontal velocity is zeroed, keeping only Y.
            if (rgdBody != null)
            {
                rgdBody.useGravity = labObj.isUseGravity;
                rgdBody.isKinematic = labObj.isKinematic;
                rgdBody.WakeUp();
                Vector3 rgdVelocity = rgdBody.velocity;
                rgdBody.velocity =
                    new Vector3(0, rgdVelocity.y, 0);
            }
        }

        // The link point is refreshed before and after the link and transform updates so it
        // matches the final position for this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        //变换
        UpdateTransFormForLink();
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //更新连接传感器属性
    public void UpdateLinkByPropertys()
    {
    }
    //更新连接自己的属性
    public void UpdateLinkToPropertys()
    {
        // Assumes the entry added in Awake is still at index 0.
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
    }
    //变换
    public void UpdateTransFormForLink()
    {
        // No snapping happens while the object is held on the LabObject layer with mouseState 1.
        if (gmeObjMain.layer == LayerMask.NameToLayer(LayerN.layerN_LabObject) && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo lTos in labObj.linkedTos)
        {
            switch (lTos.linkType)
            {
                case "游戏卡口":
                    // Places the object so its link centre lands at the linked point plus the
                    // stored relative offset.
                    labObj.gmeObj.transform.position =
                        lTos.linkByProperty.position + lTos.relativePosition - gmeLinkToCenter.transform.localPosition;
                    break;
                default:
                    // Other link types only copy the linked object's Z, and only on the LabObject
                    // layer or when this is the sole link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer(LayerN.layerN_LabObject)
                        || labObj.linkedTos.Count == 1)
                    {
                        GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(lTos.guid).gmeObj;
                        labObj.gmeObj.transform.position =
                            new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y,
                            linkedGmeObj.transform.position.z);
                    }
                    break;
            }
        }
    }
}
