/*
 * Defines a lab container that registers itself with Lab3D, draws its contents every frame and
 * passes liquid into a container below it or shows a stream. Awake builds the LabObjectChem record
 * and adds it to Lab3D.labObjs: menu, link points, movement limits, physics flags and the lid's
 * translate control. Start fills labObj.labRongQi's profile tables, resets the transform from the
 * saved initial values and runs one Update. Update draws meshes and particles, turns fSwitch2 into
 * either timed drops or a stream, recomputes mass and runs the link and position-fix passes.
 * LateUpdate keeps the lid position in vector3Dates[0] and, while submerged in another container's
 * liquid, turns floatDates[0] into bubbles confined by QiPaoXiuZhengDG.
 */
using System.Collections;
using UnityEngine;

public partial class _FenYeLouDou_S : MonoBehaviour
{
    /// <summary>
    /// Lid reference position. LateUpdate snaps the lid onto it when the lid is within 0.03 and the
    /// mouse state is not 1. Update marks the container sealed only when the lid is within 0.001 of
    /// it.
    /// </summary>
    Vector3 v3GaiZiInitLocalPosition;
private GameObject gmeObjMain;//本实体物体
private GameObject gmeBody;
private GameObject gmeGaiZi;
private GameObject gmeInnerMeshGuan;
private GameObject linkToCenter;
/// <summary>
/// Public, so it is set outside this code. Update turns it by -90 × fSwitch2 degrees about x.
/// </summary>
public GameObject gmeShapeKaiGuan;//形状物体

/// <summary>
/// Bubble system used only in LateUpdate. Its emission rate is forced to 0 there, so only explicit
/// Emit calls add bubbles.
/// </summary>
public ParticleSystem psQiPaoTypeC1;//气泡
private ParticleSystem.EmissionModule emQiPaoTypeC1;

private GameObject gmeLiquidMesh;//液体网格
/// <summary>
/// Set to 1 in Awake. Every height and radius in Start's HRStep table and the menu position are
/// multiplied by it.
/// </summary>
private float initMeshScale;

private GameObject gmeGasMesh;//气体网格

private GameObject gmeSolidMesh;//固体网格

private GameObject gmeSolidMeshFenMo;//固体粉末Mesh

/// <summary>
/// Filled from the children named SolidMeshKeLi0 to SolidMeshKeLi9 and handed by ref to DrawAll
/// each frame.
/// </summary>
private GameObject[] gmeSolidMeshKeLi = new GameObject[10];//固体颗粒网格

/// <summary>
/// These four child objects provide the particle systems that Start attaches to labRongQi.
/// </summary>
private GameObject gmePSQiPaoTypeA; // 气泡
private GameObject gmePSQiPaoTypeB; // 气泡
private GameObject gmePSFennerelDianTypeA; // 沉淀

private GameObject gmePSFennerelDianTypeB; // 沉淀

private LabObjectChem labObj; // 本模块实体

/// <summary>
/// Time of the last drip attempt. Update waits until Time.time minus this exceeds an interval
/// derived from fSwitch2.
/// </summary>
private float dropTime;

/// <summary>
/// Multiplies the second column of the solid-state table built in Start.
/// </summary>
private float initOtherScale;
//第一次调用
void Awake()
{
    //获取本物体
    gmeObjMain = this.gameObject;
    gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
    gmeGaiZi = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Ding");
    gmeInnerMeshGuan = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "EnclosedLiquidMesh");
    linkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter");
    // The name is taken with a post-increment, so showName below uses ObjNameNO-1 to carry the
    // same number as the object name.
    gmeObjMain.name = "FenYeLouDou_" + Lab3D.ObjNameNO++;

    // These are the particle children whose ParticleSystem components Start wires into labRongQi.
    gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeA");
    gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSQiPaoTypeB");
    gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeA");
    gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PSFennerelDianTypeB");
    // The cached emission module is used in LateUpdate to set the rate to zero.
    emQiPaoTypeC1 = psQiPaoTypeC1.emission;

    //创建本实体
    labObj = new LabObjectChem();
    labObj.gmeObj = gmeObjMain;
    labObj.name = gmeObjMain.name;
    // ObjNameNO was post-incremented above, so subtracting 1 gives the same number as the object
    // name.
    labObj.showName = "分液漏斗1-" + (Lab3D.ObjNameNO-1);
    labObj.parentName = string.Empty;
    labObj.prefabName = "FenYeLouDou_P";
    labObj.type = "FenYeLouDou";

    // Four menu entries, each with state 2. The indices are filled in the order 0, 2, 1, 3, but
    // every slot gets a state and a label.
    labObj.isMenuEnable = true;
    labObj.labMenu = new LabMenu();
    labObj.labMenu.iCount = 4;
    labObj.labMenu.strMenu = new string[4];
    labObj.labMenu.iMenuState = new int[4];
    labObj.labMenu.iMenuState[0] = 2;
    labObj.labMenu.strMenu[0] = "漏斗参数";
    labObj.labMenu.iMenuState[2] = 2;
    labObj.labMenu.strMenu[2] = "倒置漏斗";
    labObj.labMenu.iMenuState[1] = 2;
    labObj.labMenu.strMenu[1] = "固体颗粒";
    labObj.labMenu.iMenuState[3] = 2;
    labObj.labMenu.strMenu[3] = "取消";

    //连接到data
    {
    // First link point at LinkToCenter. Only its _rangeMin/_rangeMax y band, from -0.03 to 0.04,
    // is set beyond the zero minimums.
    Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
    linkToProperty.linkNameSW = "LinkToCenter";
    linkToProperty.linkType = "点";
    linkToProperty.position = new Vector3(0, 0, 0);
    linkToProperty.yRevType = 1;
    linkToProperty.xRevType = 1;
    linkToProperty.zRevType = 1;
    linkToProperty.rangeMin.z = 0;
    linkToProperty.rangeMin.x = 0;
    linkToProperty.rangeMin.y = 0;
    linkToProperty._rangeMin.y = -0.03f;
    linkToProperty._rangeMax.y = 0.04f;
    labObj.linkToPropertys.Add(linkToProperty);

    // Second link point at the same child, with yRevType 2. Both range pairs get the same y band,
    // 0.1088 to 0.1588.
    linkToProperty = new Lab3D.LinkToProperty();
    linkToProperty.linkNameSW = "LinkToCenter";
    linkToProperty.linkType = "面";
    linkToProperty.position = new Vector3(0, 0, 0);
    linkToProperty.yRevType = 2;
    linkToProperty.xRevType = 1;
    linkToProperty.zRevType = 1;
    linkToProperty.rangeMin.z = 0;
    linkToProperty.rangeMin.x = 0;
    linkToProperty.rangeMin.y = 0.1088f;
    linkToProperty.rangeMax.y = 0.1588f;
    linkToProperty._rangeMin.y = 0.1088f;
    linkToProperty._rangeMax.y = 0.1588f;
    labObj.linkToPropertys.Add(linkToProperty);
    }
    // Called after both link properties are in the list.
    Lab3D.AddTCBoxA(labObj, "LinkToCenter");

    //限制模块
    //输入
    labObj.limitPXType = 2;
    labObj.limitPYType = 2;
    labObj.limitPZType = 2;
    labObj.limitEXType = 1;
    labObj.limitEYType = 1;
    labObj.limitEZType = 0;
    labObj.limitVXType = 1;
    labObj.limitVYType = 1;
    labObj.limitVZType = 1;
    //限制移动范围
    labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
    labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
    //限制最小速度
    labObj.limitMinVelocity = Vector3.zero;
    //限制最小角度
    labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
    //结束限制
    //自身物理引擎参数
    labObj.isCastShadows = true;
    // With isRigidbody false, Start skips the Rigidbody setup. Update still checks for a Rigidbody
    // component itself.
    labObj.isRigidbody = false;
    labObj.isUseGravity = false;
    labObj.isKinematic = false;
    labObj.mass = 0.75f;
    //初始位置
    labObj.position0 = transform.position;
    labObj.eulerAngles0 = transform.eulerAngles;
    labObj.scale0 = transform.localScale;

    // vector3Dates[0] holds the lid's local position and is written every LateUpdate.
    // floatDates[0] starts at 0 and collects the bubble amount that LateUpdate turns into emitted
    // bubbles.
    labObj.vector3Dates.Add(gmeGaiZi.transform.localPosition);
    labObj.floatDates.Add(0);
    labObj.settingDialogName = "SettingDialogForFenYeLouDou";

    initMeshScale = 1;
    initOtherScale = 1;
    labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);

    //创建平移控制
    {
    // Lets the lid be dragged, within min (-1,0,0) and max (1,1,0), through the shared
    // Lab3D.tranCtrls list.
    Lab3D.TranslateControl translateCtrl = new Lab3D.TranslateControl();
    translateCtrl.gameObject = gmeGaiZi;
    translateCtrl.type = 1;
    translateCtrl.max = new Vector3(1, 1, 0);
    translateCtrl.min = new Vector3(-1, 0, 0);
    translateCtrl.rotate = new Vector3(90, 0, 0);
    translateCtrl.isCheckMinMax = true;

    Lab3D.tranCtrls.Add(translateCtrl);
    }

    //分液漏斗特有数据
    {
    for (int i = 0; i < 10; i++)
    {
    gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
    }
    gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
    gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
    gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
    gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
    }

    //添加实体进入数据容器
    Lab3D.labObjs.Add(labObj);
}

//修正参数
void Start()
{
{
    // yRongQi is subtracted from every HRStep height, so heights count from the base. For example,
    // 0.0628 - 0.0628 = 0 for the first row and 0.2153 - 0.0628 = 0.1525 for the last.
    labObj.labRongQi.yRongQi = 0.0628f;     //面板高度

    //数据点
    #region 数据点
    labObj.labRongQi.HRCount = 23;
    labObj.labRongQi.degStep = 6;
    labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
    labObj.labRongQi.HRStep[0, 0] = 0.0628f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[1, 0] = 0.1f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[2, 0] = 0.14f * initMeshScale - labObj.labRongQi.yRongQi;    
    labObj.labRongQi.HRStep[3, 0] = 0.158f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[4, 0] = 0.1731f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[5, 0] = 0.1763f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[6, 0] = 0.1806f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[7, 0] = 0.182f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[8, 0] = 0.183f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[9, 0] = 0.184f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[10, 0] = 0.185f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[11, 0] = 0.186f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[12, 0] = 0.187f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[13, 0] = 0.188f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[14, 0] = 0.189f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[15, 0] = 0.19f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[16, 0] = 0.191f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[17, 0] = 0.192f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[18, 0] = 0.193f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[19, 0] = 0.194f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[20, 0] = 0.195f * initMeshScale - labObj.labRongQi.yRongQi;
    labObj.labRongQi.HRStep[21, 0] = 0.2056f * initMeshScale - labObj.labRongQi.yRongQi;  
    labObj.labRongQi.HRStep[22, 0] = 0.2153f * initMeshScale - labObj.labRongQi.yRongQi;

    labObj.labRongQi.HRStep[0, 1] = 0.001f * initMeshScale;
    labObj.labRongQi.HRStep[1, 1] = 0.0119f * initMeshScale;
    labObj.labRongQi.HRStep[2, 1] = 0.023f * initMeshScale;
    labObj.labRongQi.HRStep[3, 1] = 0.0276f * initMeshScale;
    labObj.labRongQi.HRStep[4, 1] = 0.0303f * initMeshScale;
    labObj.labRongQi.HRStep[5, 1] = 0.0304f * initMeshScale;
    labObj.labRongQi.HRStep[6, 1] = 0.0296f * initMeshScale;
    labObj.labRongQi.HRStep[7, 1] = 0.0291f * initMeshScale;
    labObj.labRongQi.HRStep[8, 1] = 0.0285f * initMeshScale;
    labObj.labRongQi.HRStep[9, 1] = 0.0279f * initMeshScale;
    labObj.labRongQi.HRStep[10, 1] = 0.0272f * initMeshScale;
    labObj.labRongQi.HRStep[11, 1] = 0.0263f * initMeshScale;
    labObj.labRongQi.HRStep[12, 1] = 0.0253f * initMeshScale;
    labObj.labRongQi.HRStep[13, 1] = 0.0241f * initMeshScale;
    labObj.labRongQi.HRStep[14, 1] = 0.0228f * initMeshScale;
    labObj.labRongQi.HRStep[15, 1] = 0.021f * initMeshScale;
    labObj.labRongQi.HRStep[16, 1] = 0.019f * initMeshScale;
    labObj.labRongQi.HRStep[17, 1] = 0.0168f * initMeshScale;
    labObj.labRongQi.HRStep[18, 1] = 0.014f * initMeshScale;
    labObj.labRongQi.HRStep[19, 1] = 0.0105f * initMeshScale;
    labObj.labRongQi.HRStep[20, 1] = 0.006f * initMeshScale;
    labObj.labRongQi.HRStep[21, 1] = 0.007f * initMeshScale;
    labObj.labRongQi.HRStep[22, 1] = 0.0077f * initMeshScale;

    labObj.labRongQi.CreatInitMesh(true, true, true);

    // HVStep maps height to volume, rising from (0, 0) to (0.1515, 252). The rows must stay
    // ordered by height.
    labObj.labRongQi.HVCount = 7;
    labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
    labObj.labRongQi.HVStep[0, 0] = 0;
    labObj.labRongQi.HVStep[0, 1] = 0;
    labObj.labRongQi.HVStep[1, 0] = 0.030100003f;
    labObj.labRongQi.HVStep[1, 1] = 10;
    labObj.labRongQi.HVStep[2, 0] = 0.052200004f;
    labObj.labRongQi.HVStep[2, 1] = 50;
    labObj.labRongQi.HVStep[3, 0] = 0.0699f;
    labObj.labRongQi.HVStep[3, 1] = 100;
    labObj.labRongQi.HVStep[4, 0] = 0.10650001f;
    labObj.labRongQi.HVStep[4, 1] = 200;
    labObj.labRongQi.HVStep[5, 0] = 0.1327f;
    labObj.labRongQi.HVStep[5, 1] = 250;
    labObj.labRongQi.HVStep[6, 0] = 0.15150002f;
    labObj.labRongQi.HVStep[6, 1] = 252;

    labObj.labRongQi.fRongQi_y = 0.0628f;
    // Capacity comes from the last HVStep row: 252 × 1e-06 = 0.000252. Changing the row count or
    // the last row changes fMaxV, which initGasDX then reads.
    labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
    LabRongQi.initGasDX(labObj.chemContainer);

    labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
    labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
    labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);
    
    // Note the pairing: TypeB becomes the liquid-bubble system and TypeA the solid-bubble system.
    labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
    labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
    labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
    labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();

    labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
    labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
    labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
    labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
    labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
    labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
    labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
    labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
    // All four systems start stopped.
    labObj.labRongQi.psSolidQiPao.Stop();
    labObj.labRongQi.psLiquidQiPao.Stop();
    labObj.labRongQi.psFennerelDianTypeA.Stop();
    labObj.labRongQi.psFennerelDianTypeB.Stop();


    // QDStep has two rows of three values: (135, 0, 0) and (30, 252, 0).
    labObj.labRongQi.QDCount = 2;
    labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
    labObj.labRongQi.QDStep[0, 0] = 135;
    labObj.labRongQi.QDStep[0, 1] = 0;
    labObj.labRongQi.QDStep[0, 2] = 0;
    labObj.labRongQi.QDStep[1, 0] = 30;
    labObj.labRongQi.QDStep[1, 1] = 252;
    labObj.labRongQi.QDStep[1, 2] = 0;
    // Update uses maxHeightQD as the largest height above another container's yBottomQD from which
    // this object still spawns drops into it.
    labObj.labRongQi.maxHeightQD = 0.2653f;
    labObj.labRongQi.yBottomQD = 0.0628f;
    labObj.labRongQi.qingDaoPoint = new Vector2(-0.00988f, 0.21308f);

    labObj.labRongQi.daoGuanAxisR = 0;
    labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0, 0);
    labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0, 0);

    labObj.labRongQi.isFaMenOpen = true;

    // Starting value only. Update overwrites it each frame while fSwitch2 is at least 0.5.
    labObj.labRongQi.speedXiShuQD = 10;

    #endregion
    //固体态
    #region
    labObj.labRongQi.QDSolidCount = 3;
    labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
    labObj.labRongQi.QDSolidStep[0, 0] = -90;
    labObj.labRongQi.QDSolidStep[0, 1] = 0 * initOtherScale;
    labObj.labRongQi.QDSolidStep[1, 0] = 0;
    labObj.labRongQi.QDSolidStep[1, 1] = 0;

    labObj.labRongQi.QDSolidStep[2, 0] = 90;
    labObj.labRongQi.QDSolidStep[2, 1] = 0 * initOtherScale;
    #endregion
}

// Setting dropTime now makes the first drip wait a full interval.
dropTime = Time.time;
labObj.gmeObj.transform.position = labObj.position0;
// Rotation is reset to identity before rotating by eulerAngles0, so the saved angles are applied
// absolutely, not on top of any prefab rotation.
labObj.gmeObj.transform.rotation = Quaternion.identity;
labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
labObj.gmeObj.transform.localScale = labObj.scale0;
// The lid is restored from the stored value, which starts as its prefab position.
gmeGaiZi.transform.localPosition = labObj.vector3Dates[0];
if (labObj.isRigidbody)
{
    labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
}
//调用移动物体修正位置
Lab3D.FixPosition(labObj);
//调用物理引擎修正速度
Lab3D.FixVelocity(labObj);

// Runs the link passes and one Update so the meshes and link data are in place before the first
// frame.
UpdateLinkByPropertys();
UpdateLinkToPropertys();
Update(); 
}
//气泡粒子修正
void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
{
    // Moves each live particle of ps in the other container's local space. It spreads outward
    // horizontally at 0.01 per second from the emitter's axis, removes particles past the liquid
    // surface, clamps them at the base and keeps them inside the interpolated wall radius minus a
    // 0.0025 margin.
    LabRongQi dj_rq = otherLabobj.labRongQi;
    Vector3 dj_v3_ps;                       //粒子系统在容器中的位置
    ParticleSystem.Particle[] dj_particles;
    int dj_particleCount;
    Vector3 dj_v3;
    float dj_x;
    float dj_y;
    float dj_z;
    float dj_dx;
    float dj_dz;
    float dj_l;                             //微粒极径
    float dj_Rad;                           //微粒极坐标角
    float dj_r;                             //溶液层半径
    // Margin kept between particles and the surface, the base and the walls.
    float dj_off = 0.0025f;
    float dj_radQD;                         //倾倒角度
    bool bDone;
    // Height of the last profile row. The inverted branch treats it as the base.
    float dj_top = dj_rq.HRStep[dj_rq.HRCount - 1, 0];

    dj_v3_ps = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
    // The buffer is sized to the current count, and GetParticles returns how many it filled. That
    // count is used for both the loop and SetParticles.
    dj_particles = new ParticleSystem.Particle[ps.particleCount];
    dj_particleCount = ps.GetParticles(dj_particles);

    // When inverted, the surface test flips: a particle is gone once it drops below
    // cutPlanePosition.y plus the margin, and the base is at dj_top.
    if (dj_rq.isDaoZhi)
    {
        #region 容器倒置
        for (int i = 0; i < dj_particleCount; i++)
        {
            dj_v3 = otherLabobj.gmeObj.transform.InverseTransformPoint(dj_particles[i].position);
            dj_y = dj_v3.y;
            dj_x = dj_v3.x;
            dj_z = dj_v3.z;

            //粒子向外扩散
            dj_dx = dj_x - dj_v3_ps.x;
            dj_dz = dj_z - dj_v3_ps.z;
            dj_l = Mathf.Sqrt(dj_dx * dj_dx + dj_dz * dj_dz);
            dj_Rad = Math3D.XYToRad(dj_dx, dj_dz);
            // Radial drift. For example, a particle 0.02 from the axis at deltaTime 0.02 moves to
            // 0.0202, with its angle kept.
            dj_l += 0.01f * Time.deltaTime;
            dj_x = dj_v3_ps.x + dj_l * Mathf.Cos(dj_Rad);
            dj_z = dj_v3_ps.z + dj_l * Mathf.Sin(dj_Rad);

            bDone = false;
            // Moving the particle far away and setting remainingLifetime to 0 removes it on the
            // system's next update.
            if (dj_y - dj_off < dj_rq.cutPlanePosition.y)
            {
                //##粒子高于液面  销毁粒子
                dj_particles[i].position = new Vector3(0, 1e+30f, 0);
                dj_particles[i].remainingLifetime = 0;
                bDone = true;
            }
            else if (dj_y + dj_off > dj_top)
            {
                //##粒子到达容器底 进行修正
                dj_l = Mathf.Sqrt(dj_x * dj_x + dj_z * dj_z);
                dj_Rad = Math3D.XYToRad(dj_x, dj_z);
                dj_r = dj_rq.HRStep[0, 1] - dj_off;
                if (dj_l > dj_r)
                {
                    dj_v3 = new Vector3(dj_r * Mathf.Cos(dj_Rad), dj_top - dj_off, dj_r * Mathf.Sin(dj_Rad));
                }
                else
                {
                    dj_v3 = new Vector3(dj_x, dj_top - dj_off, dj_z);
                }
                dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(dj_v3);
                bDone = true;
                // Vertical speed is zeroed so the particle stays at the clamped height.
                dj_particles[i].velocity = new Vector3(dj_particles[i].velocity.x, 0, dj_particles[i].velocity.z);
            }
            else
            {
                //##粒子处于容器内 按溶液层修正
                dj_l = Mathf.Sqrt(dj_x * dj_x + dj_z * dj_z);
                dj_Rad = Math3D.XYToRad(dj_x, dj_z);
                // Linear radius interpolation. For y = 0.05 between rows 1 and 2: 1 - (0.0772 -
                // 0.05) / 0.04 = 0.32, so r = 0.0119 + 0.32 × 0.0111 - 0.0025 ≈ 0.01295.
                for (int j = 0; j < dj_rq.HRCount - 1; j++)
                {
                    if (dj_y >= dj_rq.HRStep[j, 0] && dj_y < dj_rq.HRStep[j + 1, 0])
                    {
                        dj_r = dj_rq.HRStep[j, 1] +
                            (1f - (dj_rq.HRStep[j + 1, 0] - dj_y) / (dj_rq.HRStep[j + 1, 0] - dj_rq.HRStep[j, 0])) *
                            (dj_rq.HRStep[j + 1, 1] - dj_rq.HRStep[j, 1]) - dj_off;
                        if (dj_l > dj_r)
                        {
                            dj_v3 = new Vector3(dj_r * Mathf.Cos(dj_Rad), dj_y, dj_r * Mathf.Sin(dj_Rad));
                            dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(dj_v3);
                            bDone = true;
                        }
                        // Only the first matching layer is used. A y outside every layer gets no
                        // wall clamp.
                        break;
                    }
                }
            }
            // Particles not already handled keep the drifted x/z at their current height.
            if (!bDone)
            {
                dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(dj_x, dj_y, dj_z));
            }
        }
        #endregion
    }
    else
    {
        #region 容器正放
        // Upright case: the surface is a plane tilted by oldQingDaoDeg. A point is above it when
        // x·sin + y·cos exceeds the same projection of cutPlanePosition minus the margin. At 0°
        // this reduces to y > cut.y - 0.0025.
        dj_radQD = dj_rq.oldQingDaoDeg * Mathf.Deg2Rad;
        for (int i = 0; i < dj_particleCount; i++)
        {
            dj_v3 = otherLabobj.gmeObj.transform.InverseTransformPoint(dj_particles[i].position);
            dj_y = dj_v3.y;
            dj_x = dj_v3.x;
            dj_z = dj_v3.z;

            //粒子向外扩散
            dj_dx = dj_x - dj_v3_ps.x;
            dj_dz = dj_z - dj_v3_ps.z;
            dj_l = Mathf.Sqrt(dj_dx * dj_dx + dj_dz * dj_dz);
            dj_Rad = Math3D.XYToRad(dj_dx, dj_dz);
            dj_l += 0.01f * Time.deltaTime;
            dj_x = dj_v3_ps.x + dj_l * Mathf.Cos(dj_Rad);
            dj_z = dj_v3_ps.z + dj_l * Mathf.Sin(dj_Rad);

            bDone = false;
            if (dj_x * Mathf.Sin(dj_radQD) + dj_y * Mathf.Cos(dj_radQD) > -dj_off + dj_rq.cutPlanePosition.y * Mathf.Cos(dj_radQD) + dj_rq.cutPlanePosition.x * Mathf.Sin(dj_radQD))
            {
                //##粒子高于液面  销毁粒子
                dj_particles[i].position = new Vector3(0, 1e+30f, 0);
                dj_particles[i].remainingLifetime = 0;
                bDone = true;
            }
            else if (dj_y < dj_rq.HRStep[0, 0] + dj_off)
            {
                //##粒子低于容器底 进行修正
                dj_l = Mathf.Sqrt(dj_x * dj_x + dj_z * dj_z);
                dj_Rad = Math3D.XYToRad(dj_x, dj_z);
                dj_r = dj_rq.HRStep[0, 1] - dj_off;
                if (dj_l > dj_r)
                {
                    dj_v3 = new Vector3(dj_r * Mathf.Cos(dj_Rad), dj_rq.HRStep[0, 0] + dj_off, dj_r * Mathf.Sin(dj_Rad));
                }
                else
                {
                    dj_v3 = new Vector3(dj_x, dj_rq.HRStep[0, 0] + dj_off, dj_z);
                }
                dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(dj_v3);
                bDone = true;
                dj_particles[i].velocity = new Vector3(dj_particles[i].velocity.x, 0, dj_particles[i].velocity.z);
            }
            else
            {
                //##粒子处于容器内 按溶液层修正
                dj_l = Mathf.Sqrt(dj_x * dj_x + dj_z * dj_z);
                dj_Rad = Math3D.XYToRad(dj_x, dj_z);
                for (int j = 0; j < dj_rq.HRCount - 1; j++)
                {
                    if (dj_y >= dj_rq.HRStep[j, 0] && dj_y < dj_rq.HRStep[j + 1, 0])
                    {
                        dj_r = dj_rq.HRStep[j, 1] +
                            (1f - (dj_rq.HRStep[j + 1, 0] - dj_y) / (dj_rq.HRStep[j + 1, 0] - dj_rq.HRStep[j, 0])) *
                            (dj_rq.HRStep[j + 1, 1] - dj_rq.HRStep[j, 1]) - dj_off;
                        if (dj_l > dj_r)
                        {
                            dj_v3 = new Vector3(dj_r * Mathf.Cos(dj_Rad), dj_y, dj_r * Mathf.Sin(dj_Rad));
                            dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(dj_v3);
                            bDone = true;
                        }
                        break;
                    }
                }
            }
            if (!bDone)
            {
                dj_particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(dj_x, dj_y, dj_z));
            }
        }
        #endregion
    }
    // Writes back only the particles that were read, with the changed positions, lifetimes and
    // velocities.
    ps.SetParticles(dj_particles, dj_particleCount);
}
//渲染后
void LateUpdate()
{
    LabObjectChem dj_labObj;
    ParticleSystem dj_ps;
    ParticleSystem.EmissionModule dj_em;
    float liquidLiuSha;
    float liquidG;
    float liquidL;
    int j;
    // Corrects three of the object's own particle systems. The last argument is 0 for both bubble
    // systems and 1 for the TypeA sediment system.
    LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
    LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    // The snap runs only while the mouse state is not 1. Once snapped, the lid also passes
    // Update's 0.001 sealed test.
    if (Lab3D.mouseState != 1)
    {
        if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.03f)
        {
            gmeGaiZi.transform.localPosition = v3GaiZiInitLocalPosition;
        }
    }
    // Stores the lid position every frame, and Start restores it from here.
    labObj.vector3Dates[0] = gmeGaiZi.transform.localPosition;
    //处理漏斗口喷出气泡
    dj_labObj = LabRongQi.WorldPositionInWitchRongQiInWater(base.transform.position);
    dj_ps = psQiPaoTypeC1;
    dj_em = emQiPaoTypeC1;
    if (dj_labObj == null)
    {
        dj_ps.Stop();
        dj_ps.Clear();
    }
    else if (Lab3D.iEditStation == 1)
    {
        // Bubbles need more than 0.1 liquid volume in that container. Otherwise they are stopped
        // and cleared.
        if (dj_labObj.chemContainer.all_yeti_tiji > 0.1f)
        {
            liquidLiuSha = labObj.floatDates[0];
            // The stored amount is scaled by the container's temperature over Lab3D.standardT and
            // divided by its pressure over Lab3D.standardAP.
            liquidLiuSha = liquidLiuSha * (dj_labObj.chemContainer.wenduK / Lab3D.standardT) / (dj_labObj.chemContainer.fPa / Lab3D.standardAP);
            liquidG = 0.06544985f;
            // Whole bubbles are liquidLiuSha divided by liquidG. At standard temperature and
            // pressure, 0.2 gives 3.056, so 3 are emitted and floatDates[0] becomes 0.2 × 0.056 /
            // 3.056 ≈ 0.00365.
            liquidL = liquidLiuSha / liquidG;
            if (liquidL > 1)
            {
                j = (int)liquidL;
                labObj.floatDates[0] = labObj.floatDates[0] * (liquidL - j) / liquidL;
                if (j > 6)
                {
                    // At most 6 are emitted per frame. floatDates[0] was already reduced for every
                    // whole bubble, so the count above 6 is not carried over.
                    j = 6;
                }
                Math3D.intVar1 += j;
                dj_ps.Emit(j);
            }
            // The rate is forced to 0, so only the Emit above adds bubbles. Play keeps the
            // simulation running before the containment pass.
            dj_em.rate = new ParticleSystem.MinMaxCurve(0);
            dj_ps.Play();
            QiPaoXiuZhengDG(dj_ps, dj_labObj);
        }
        else
        {
            dj_ps.Stop();
            dj_ps.Clear();
        }
    }
    else
    {
        // Outside iEditStation 1, the bubbles freeze without being cleared.
        dj_ps.Pause();
    }
}
//渲染前
void Update()
{
    float time;

    Vector3 pos_0;
    //##射线
    int fcLayer;
    Ray ray;
    RaycastHit hit;
    GameObject go_SD;

    LabObjectChem dj_labObj_0;

    float f_u_y;

    Vector3 dj_v3;

    //判断盖子是否盖上
    labObj.chemContainer.isMiFeng = false;
    if (Vector3.Distance(gmeGaiZi.transform.localPosition, v3GaiZiInitLocalPosition) < 0.001f)
    {
        labObj.chemContainer.isMiFeng = true;
    }
    //绘制液体和气体
    labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
    labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
    labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
    if (labObj.labRongQi.isQingDao)
    {
        // Pouring is handled only while isQingDao is set.
        labObj.labRongQi.DealQingDao(labObj, 0);
    }
    labObj.labRongQi.DealYiChu(labObj);

    //绘制开关
    gmeShapeKaiGuan.transform.localRotation = Quaternion.identity;
    // fSwitch2 0 leaves the switch at 0°, and fSwitch2 1 turns it -90° about x.
    gmeShapeKaiGuan.transform.Rotate(0 - 90 * labObj.fSwitch2, 0, 0);

    //处理自己所带的液体
    if (labObj.fSwitch2 < 0.5f)
    {
        if (labObj.gmeLiuShui != null && labObj.gmeLiuShui.activeSelf)
        {
            labObj.gmeLiuShui.SetActive(false);
        }
        // The interval shrinks as the switch opens. fSwitch2 0.3 gives (0.53 - 0.3) × 5 = 1.15 s
        // and 0.49 gives 0.2 s. At 0.1 or below, no drop is attempted.
        time = (0.53f - labObj.fSwitch2) * 5; //指新液滴生成的时间
        if (labObj.fSwitch2 > 0.1f && Time.time - dropTime > time)
        {
            // A drop is considered only when DealLouDouShuChu in mode 0 returns 1.
            if (labObj.labRongQi.DealLouDouShuChu(labObj, 0, 0) == 1)
            {
                pos_0 = labObj.gmeObj.transform.position;
                ray = new Ray(pos_0, Vector3.down);
                // A 0.5-long downward ray that hits only the SceneTrigger layer.
                fcLayer = 1 << LayerMask.NameToLayer("SceneTrigger"); //场景物体一层
                if (Physics.Raycast(ray, out hit, 0.5f, fcLayer))
                {
                    // The hit collider is mapped to its root object and that object's record. The
                    // record is used as a LabObjectChem.
                    go_SD = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1); //实际的上层实体
                    dj_labObj_0 = Lab3D.FindLabObjectByGameObject(go_SD) as LabObjectChem;//实际实体数据
                    dj_v3 = go_SD.transform.TransformPoint(0, dj_labObj_0.labRongQi.yBottomQD, 0);
                    f_u_y = dj_v3.y;
                    // Three conditions must hold: the funnel is above the target's liquid surface,
                    // its height over the target's yBottomQD is under maxHeightQD, and this object
                    // holds more than 0.001 liquid.
                    if (pos_0.y > dj_labObj_0.gmeObj.transform.TransformPoint(dj_labObj_0.labRongQi.cutPlanePosition).y &&
                        pos_0.y - f_u_y < dj_labObj_0.labRongQi.maxHeightQD &&
                        labObj.chemContainer.all_yeti_tiji > 0.001f)
                    {
                        //生成液滴
                        GameObject go_0 = Instantiate(Resources.Load("LiquidDrop_P"), pos_0, Quaternion.identity) as GameObject;
                        go_0.GetComponent<MeshRenderer>().material.color = new Color(labObj.labRongQi.liquidColor.r, labObj.labRongQi.liquidColor.g, labObj.labRongQi.liquidColor.b, 0.5f);
                        _ShuiDi_S sd = go_0.GetComponent<_ShuiDi_S>();
                        sd.startPosition = pos_0;
                        dj_v3 = hit.point;
                        sd.endPosition = new Vector3(dj_v3.x, dj_labObj_0.gmeObj.transform.TransformPoint(dj_labObj_0.labRongQi.cutPlanePosition).y, dj_v3.z);
                        sd.from = labObj;
                        sd.to = dj_labObj_0;
                    }
                }
            }
            // Reset after every attempt, even when no drop spawned, so the interval restarts.
            dropTime = Time.time;
        }
        gmeInnerMeshGuan.SetActive(false);
    }
    else
    {
        // Stream speed grows with the switch. fSwitch2 0.5 gives (0.5 + 0) × 2 = 1, and 1 gives
        // (0.5 + 4.5) × 2 = 10.
        labObj.labRongQi.speedXiShuQD = 0.5f + (labObj.fSwitch2 - 0.5f) * 9f;
        labObj.labRongQi.speedXiShuQD *= 2;
        // The inner tube is hidden first and shown, in the liquid colour, only when mode 1 output
        // returns 1.
        gmeInnerMeshGuan.SetActive(false);
        if (labObj.labRongQi.DealLouDouShuChu(labObj, 0, 1) == 1)
        {
            gmeInnerMeshGuan.GetComponent<MeshRenderer>().material.color = labObj.labRongQi.liquidColor;
            gmeInnerMeshGuan.SetActive(true);
        }
    }

    //处理质量
    labObj.mass = 0.15f;
    labObj.mass += (labObj.chemContainer.all_zhi_liang * 0.001f) - labObj.chemContainer.all_fuli;
    {
        IEnumerator iEnu_linkedBy = labObj.linkedBys.GetEnumerator();
        while (iEnu_linkedBy.MoveNext())
        {
            Lab3D.LinkedBy dj_linkedBy = (Lab3D.LinkedBy)iEnu_linkedBy.Current;

            LabObject dj_LabObj = Lab3D.FindLabObjectByGuid(dj_linkedBy.linkByGuid);

            // While the mouse is held, linked objects on HideLayer are left out of the mass.
            if (Lab3D.mouseState == 1)
            {
                //鼠标按着 不计隐藏的物体
                if (dj_LabObj.gmeObj.layer == LayerMask.NameToLayer("HideLayer"))
                {
                    continue;
                }
            }
            labObj.mass += dj_LabObj.mass;
        }
    }

    // Hidden while dragged: gravity is off and velocity is zero. Otherwise the record's flags are
    // applied and only vertical velocity is kept.
    if (gmeObjMain.layer == LayerMask.NameToLayer("HideLayer") && Lab3D.mouseState == 1)
    {
        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        }
    }
    else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
    {
        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        dj_v3 = labObj.gmeObj.GetComponent<Rigidbody>().velocity; //速度
        dj_v3 = new Vector3(0, dj_v3.y, 0);
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = dj_v3;
    }

    // Shadows are on when always-show is set or the object is on HideLayer, and off otherwise.
    if (Lab3D.isAlwaysShowShadow)
    {
        gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
    }
    else
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("HideLayer"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
    }

    // Link data is refreshed, then links and follow-positions are applied, then position and
    // velocity are fixed. The link data is refreshed again so it matches the fixed position.
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
    Lab3D.UpdateLinkTos(labObj);
    UpdateTransFormForLink();
    //调用移动物体修正位置
    Lab3D.FixPosition(labObj);
    //调用物理引擎修正速度
    Lab3D.FixVelocity(labObj);
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
}
//处理连接data
public void UpdateLinkByPropertys()
{
}
//更新链接到 data
public void UpdateLinkToPropertys()
{
    // Every entry follows LinkToCenter's world position. Indexes 0 to 2 are written, so the list
    // must hold at least three entries by the first call.
    labObj.linkToPropertys[0].position = linkToCenter.transform.position;
    labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    labObj.linkToPropertys[2].position = linkToCenter.transform.position;
}
//更新转换变换链接 转换变换链接
public void UpdateTransFormForLink()
{
    //被隐藏且鼠标按着时不处理
    if (gmeObjMain.layer == LayerMask.NameToLayer("HideLayer") && Lab3D.mouseState == 1)
    {
        // While hidden and dragged, the object is not pulled back by its links.
        return;
    }
    //处理所有被链接实体
    IEnumerator enuLinkedBy = labObj.linkedTos.GetEnumerator();
    while (enuLinkedBy.MoveNext())
    {
        Lab3D.LinkedTo dj_linkedBy = (Lab3D.LinkedTo)enuLinkedBy.Current;

        GameObject dj_go_0 = null;
        if (dj_linkedBy.linkType != "线")
        {
            // For link types other than "线", the position becomes the linked property's position
            // plus the stored offset, minus LinkToCenter's local position.
            labObj.gmeObj.transform.position = dj_linkedBy.linkByProperty.position + dj_linkedBy.relativePosition - linkToCenter.transform.localPosition;
            continue;
        }
        // "线" links only align z with the linked object, and only when this object is on HideLayer
        // or has exactly one link.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer("HideLayer") || labObj.linkedTos.Count == 1)
        {
            dj_go_0 = Lab3D.FindLabObjectByGuid(dj_linkedBy.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, dj_go_0.transform.position.z);
        }
    }
}
}
