/*
 * Sets up and runs one lab container object. Awake builds its LabObjectChem record (name, limits,
 * menu, link properties) and adds it to Lab3D.labObjs. Start fills the labRongQi shape tables, the
 * container capacity and the particle handles, then restores the saved pose. Each frame, Update
 * has labRongQi draw contents and effects, rebuilds the mass, sets the rigid-body state and moves
 * the object to follow its links, refreshing stored link positions before and after the move.
 * LateUpdate then corrects the particle systems. gmeLinkByCenter and psParticleSteam are never
 * assigned in this class, so they must be set from outside, for example in the Inspector.
 */
using UnityEngine;

//配氧瓶
public class _PeiYangMin_S : MonoBehaviour
{
  /// <summary>
  /// Each frame its world position is copied into linkByPropertys[0].position, so it marks the
  /// point where other objects link onto this one.
  /// </summary>
  public GameObject gmeLinkByCenter;

  /// <summary>
  /// Set to 1 in Awake, so every size constant multiplied by it keeps its literal value; for
  /// example, menuPosition becomes (30, 30, 0).
  /// </summary>
  float initMeshScale;   // 放大倍数
  GameObject gmeQingDaoPoint;
  GameObject gmeLiquidMesh;
  GameObject gmeGasMesh;
  GameObject gmeSolidMesh;
  GameObject gmeSolidMeshFenMo;
  /// <summary>
  /// Ten children, found by the prefix "GME_KeLiShuai" plus an index from 0 to 9, and passed by
  /// reference to DrawAll each frame.
  /// </summary>
  GameObject[] gmeSolidMeshKeLi;

  GameObject gmePSQiPaoTypeA;
  GameObject gmePSQiPaoTypeB;

  public ParticleSystem psParticleSteam;

  GameObject gmePSFennerelDianTypeA;
  GameObject gmePSFennerelDianTypeB;

  LabObjectChem labObj;
  string mlType;
  /// <summary>
  /// The object's position limits are pulled in by this amount from the desktop bounds on x and z.
  /// </summary>
  float halfR;

  /// <summary>
  /// Builds the LabObjectChem record that Start and Update rely on, and fills the link lists that
  /// the two Update*Propertys calls at the end need.
  /// </summary>
  void Awake()
  {
    int i;

    this.initMeshScale = 1f;

    this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GME_QiPingSiKuai");
    this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GME_QiPingSiFang");

    this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GME_RongQi");
    this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GME_FenMo");
    this.gmeSolidMeshKeLi = new GameObject[10];
    for (i = 0; i < 10; i++)
    {
      this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GME_KeLiShuai" + i);
    }

    this.gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_PaoA");
    this.gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_PaoB");

    this.gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_FennerelDianA");
    this.gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PS_FennerelDianB");

    // ObjNameNO is read and then incremented. With ObjNameNO = 4 the name is "LabObj_4" and the
    // counter becomes 5, which is why showName below uses ObjNameNO - 1 to get 4 again.
    this.gameObject.name = "LabObj_" + Lab3D.ObjNameNO++;

    this.labObj = new LabObjectChem();
    this.labObj.gmeObj = this.gameObject;
    this.labObj.name = this.gameObject.name;
    this.labObj.prefabName = "_CPrefab_PeiYangMin_S";
    this.labObj.settingDialogName = "_CDialog_PeiYangMin_S";

    // These three values hold the starting pose, which Start writes back to the transform.
    this.labObj.position0 = this.transform.position;
    this.labObj.eulerAngles0 = this.transform.eulerAngles;
    this.labObj.scale0 = this.transform.localScale;

    this.labObj.parentName = string.Empty;

    this.labObj.isSeparateXZ = true;

    halfR = 0.05f;

    // Example: with desktopMin.x = -1 and halfR = 0.05, the lowest allowed x is -0.95. The y bound
    // is not inset.
    this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
    this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);

    this.labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

    // Rigid-body settings are copied so Update can restore them after it suspends physics. Without
    // a Rigidbody, the record gets no gravity, is not kinematic, and has mass 1.
    Rigidbody rBody = this.labObj.gmeObj.GetComponent<Rigidbody>();
    if (rBody != null)
    {
      this.labObj.isRigidbody = true;

      this.labObj.mass = rBody.mass;
      this.labObj.isKinematic = rBody.isKinematic;
      this.labObj.isUseGravity = rBody.useGravity;
    }
    else
    {
      this.labObj.isRigidbody = false;
      this.labObj.isUseGravity = false;
      this.labObj.isKinematic = false;
      this.labObj.mass = 1f;
    }

    this.labObj.limitVXType = 1;
    this.labObj.limitVYType = 2;
    this.labObj.limitVZType = 1;

    this.labObj.limitMinVelocity = new Vector3(0, -10, 0);
    this.labObj.limitMaxVelocity = new Vector3(0, 0, 0);

    this.labObj.limitEXType = 1;
    this.labObj.limitEYType = 1;
    this.labObj.limitEZType = 0;

    this.labObj.limitPXType = 2;
    this.labObj.limitPYType = 2;
    this.labObj.limitPZType = 2;

    this.labObj.isCastShadows = true;

    this.labObj.type = "PeiYangMin_S";

    this.labObj.isMenuEnable = true;
    this.labObj.labMenu = new LabMenu();
    // strMenu and iMenuState are parallel arrays of length iCount, so an entry's index must match
    // in both.
    this.labObj.labMenu.menuPosition = new Vector3(30 * this.initMeshScale, 30 * this.initMeshScale, 0);
    this.labObj.labMenu.iCount = 7;
    this.labObj.labMenu.strMenu = new string[7];
    this.labObj.labMenu.iMenuState = new int[7];
    this.labObj.labMenu.strMenu[0] = "配气瓶";
    this.labObj.labMenu.iMenuState[0] = 1;
    this.labObj.labMenu.strMenu[1] = "设置";
    this.labObj.labMenu.iMenuState[1] = 1;
    this.labObj.labMenu.strMenu[2] = "测试";
    this.labObj.labMenu.iMenuState[2] = 2;
    this.labObj.labMenu.strMenu[3] = "铁架";
    this.labObj.labMenu.iMenuState[3] = 2;
    this.labObj.labMenu.strMenu[4] = "通风";
    this.labObj.labMenu.iMenuState[4] = 2;
    this.labObj.labMenu.strMenu[5] = "点燃";
    this.labObj.labMenu.iMenuState[5] = 2;
    this.labObj.labMenu.strMenu[6] = "熄灭";
    this.labObj.labMenu.iMenuState[6] = 2;

    this.labObj.showName = "rongQi_" + (Lab3D.ObjNameNO - 1);

    this.labObj.chemContainer.labObj = this.labObj;

    // This is the link area offered to other objects: a box of ±0.04 on x and z and ±0.03 on y
    // around the point, taking up to 10 links. It must stay the first entry, since
    // UpdateLinkByPropertys writes only index 0.
    Lab3D.LinkByProperty lbp = new Lab3D.LinkByProperty();
    lbp.rangeMin.x = -0.04f;
    lbp.rangeMin.y = -0.03f;
    lbp.rangeMin.z = -0.04f;
    lbp.rangeMax.x = 0.04f;
    lbp.rangeMax.y = 0.03f;
    lbp.rangeMax.z = 0.04f;
    lbp.linkType = "PeiYangMin_S";
    lbp.linkNameSW = "all";
    lbp.maxLinkCount = 10;
    this.labObj.linkByPropertys.Add(lbp);

    // Seven link-to entries follow, one for each LinkMode type, each with its own rangeMin offset.
    // UpdateLinkToPropertys refreshes all of their positions together.
    Lab3D.LinkToProperty lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.xRevType = 1;
    lp.yRevType = 1;
    lp.zRevType = 1;
    lp.rangeMin.x = 0;
    lp.rangeMin.y = 0;
    lp.rangeMin.z = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_PaoYangMin;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.yRevType = 1;
    lp.ryRevType = 1;
    lp.rangeMin.y = 0.002f;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_TieJia;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.yRevType = 1;
    lp.rangeMin.y = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_JiaZi;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.xRevType = 1;
    lp.yRevType = 1;
    lp.zRevType = 1;
    lp.rangeMin.x = 0;
    lp.rangeMin.y = -0.0018f;
    lp.rangeMin.z = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_DaoGuan;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.xRevType = 1;
    lp.yRevType = 1;
    lp.zRevType = 1;
    lp.rangeMin.x = 0;
    lp.rangeMin.y = -0.004f;
    lp.rangeMin.z = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_SaiZi;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.xRevType = 1;
    lp.yRevType = 1;
    lp.zRevType = 1;
    lp.rangeMin.x = 0;
    lp.rangeMin.y = -0.006f;
    lp.rangeMin.z = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_ShiGuan;
    this.labObj.linkToPropertys.Add(lp);
    lp = new Lab3D.LinkToProperty();
    lp.position = new Vector3(0, 0, 0);
    lp.yRevType = 1;
    lp.rangeMin.y = 0;
    lp.linkNameSW = "PeiYangMin_S";
    lp.linkType = LinkMode.LinkType_JiuJingDeng;
    this.labObj.linkToPropertys.Add(lp);

    Lab3D.AddTCBoxA(this.labObj, "PeiYangMin_S");

    Lab3D.labObjs.Add(this.labObj);

    // Fills the link positions now so they are set before the first Update.
    this.UpdateLinkByPropertys();
    this.UpdateLinkToPropertys();
  }
  /// <summary>
  /// Fills the container geometry and capacity, caches the particle handles, restores the pose
  /// saved in Awake and ends with one Update pass.
  /// </summary>
  void Start()
  {
    // Starts stopped; afterwards only DrawZhengQi in Update drives it.
    psParticleSteam.Stop();

    // Three HRStep rows of two values each, with both columns scaled by initMeshScale. They are
    // all set before CreatInitMesh is called.
    this.labObj.labRongQi.HRCount = 3;
    this.labObj.labRongQi.degStep = 3f;
    this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
    this.labObj.labRongQi.HRStep[0, 0] = 0.001f * this.initMeshScale;
    this.labObj.labRongQi.HRStep[0, 1] = 0.0475f * this.initMeshScale;

    this.labObj.labRongQi.HRStep[1, 0] = 0.005f * this.initMeshScale;
    this.labObj.labRongQi.HRStep[1, 1] = 0.048f * this.initMeshScale;

    this.labObj.labRongQi.HRStep[2, 0] = 0.017f * this.initMeshScale;
    this.labObj.labRongQi.HRStep[2, 1] = 0.048f * this.initMeshScale;

    labObj.labRongQi.CreatInitMesh(true, true, true);

    this.labObj.labRongQi.qingDaoPoint = new Vector3(-0.050341f * this.initMeshScale, 0.007185f * this.initMeshScale, 0);

    this.labObj.labRongQi.QDSolidCount = 3;
    this.labObj.labRongQi.QDSolidStep = new float[this.labObj.labRongQi.QDSolidCount, 2];
    this.labObj.labRongQi.QDSolidStep[0, 0] = -90;
    this.labObj.labRongQi.QDSolidStep[0, 1] = 0.04f * initMeshScale;

    this.labObj.labRongQi.QDSolidStep[1, 0] = 0;
    this.labObj.labRongQi.QDSolidStep[1, 1] = 0;

    this.labObj.labRongQi.QDSolidStep[2, 0] = 90;
    this.labObj.labRongQi.QDSolidStep[2, 1] = -0.04f * initMeshScale;

    this.labObj.labRongQi.yBottomQD = 0.00105f * this.initMeshScale;

    // With initMeshScale at 1 this is 0.00105 + 0.05 = 0.05105. Only the first term is scaled.
    this.labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

    this.labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.001f * initMeshScale, 0);
    this.labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.017f * initMeshScale, 0);
    this.labObj.labRongQi.daoGuanAxisR = 0.048f * initMeshScale;

    // Eight HVStep rows. The first column rises from 0.001 to 0.017 and is scaled by
    // initMeshScale; the second is not scaled. The last row's first value equals HRStep[2, 0] and
    // daoGuanAxisMax.y.
    this.labObj.labRongQi.HVCount = 8;
    this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
    this.labObj.labRongQi.HVStep[0, 0] = 0.001f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[0, 1] = 0f;

    this.labObj.labRongQi.HVStep[1, 0] = 0.002f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[1, 1] = 15.7f;

    this.labObj.labRongQi.HVStep[2, 0] = 0.003f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[2, 1] = 23.56f;

    this.labObj.labRongQi.HVStep[3, 0] = 0.004f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[3, 1] = 31.41f;

    this.labObj.labRongQi.HVStep[4, 0] = 0.005f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[4, 1] = 39.27f;

    this.labObj.labRongQi.HVStep[5, 0] = 0.010f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[5, 1] = 78.54f;

    this.labObj.labRongQi.HVStep[6, 0] = 0.012f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[6, 1] = 94.25f;

    this.labObj.labRongQi.HVStep[7, 0] = 0.017f * this.initMeshScale;
    this.labObj.labRongQi.HVStep[7, 1] = 133.52f;

    // Five QDStep rows of three values. The first column falls from 12 to 3, the second rises from
    // 0 to 15.05, and the third stays 0.
    this.labObj.labRongQi.QDCount = 5;
    this.labObj.labRongQi.QDStep = new float[this.labObj.labRongQi.QDCount, 3];
    this.labObj.labRongQi.QDStep[0, 0] = 12f;
    this.labObj.labRongQi.QDStep[0, 1] = 0f;
    this.labObj.labRongQi.QDStep[0, 2] = 0f;

    this.labObj.labRongQi.QDStep[1, 0] = 9f;
    this.labObj.labRongQi.QDStep[1, 1] = 3f;
    this.labObj.labRongQi.QDStep[1, 2] = 0f;

    this.labObj.labRongQi.QDStep[2, 0] = 6f;
    this.labObj.labRongQi.QDStep[2, 1] = 6f;
    this.labObj.labRongQi.QDStep[2, 2] = 0f;

    this.labObj.labRongQi.QDStep[3, 0] = 4.5f;
    this.labObj.labRongQi.QDStep[3, 1] = 10f;
    this.labObj.labRongQi.QDStep[3, 2] = 0f;

    this.labObj.labRongQi.QDStep[4, 0] = 3f;
    this.labObj.labRongQi.QDStep[4, 1] = 15.05f;
    this.labObj.labRongQi.QDStep[4, 2] = 0f;

    this.labObj.chemContainer.fMaxV = 0.00013352f; // 20cm * 4cm * 0.167cm*100 
    this.labObj.chemContainer.fMaxSolidV = 0.0001f; // 0.0001 - 10

    // Runs after fMaxV and fMaxSolidV are set on the same chemContainer.
    LabRongQi.initGasDX(this.labObj.chemContainer);

    this.labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.004f, 0);
    this.labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.004f, 0);
    this.labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.005f, 0);
    this.labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.005f, 0);

    // Emission and shape are Unity module handles into the same ParticleSystem, cached so
    // labRongQi can change them later. Each of the four systems is stopped so none emits at the
    // start.
    this.labObj.labRongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
    this.labObj.labRongQi.emSolidQiPao = this.labObj.labRongQi.psSolidQiPao.emission;
    this.labObj.labRongQi.shapeSolidQiPao = this.labObj.labRongQi.psSolidQiPao.shape;
    labObj.labRongQi.psSolidQiPao.Stop();

    this.labObj.labRongQi.psLiquidQiPao = this.gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
    this.labObj.labRongQi.emLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.emission;
    this.labObj.labRongQi.shapeLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.shape;
    labObj.labRongQi.psLiquidQiPao.Stop();

    this.labObj.labRongQi.psFennerelDianTypeA = this.gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
    this.labObj.labRongQi.emFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.emission;
    this.labObj.labRongQi.shapeFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.shape;
    labObj.labRongQi.psFennerelDianTypeA.Stop(); // 一开始都没有火花

    this.labObj.labRongQi.psFennerelDianTypeB = this.gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
    this.labObj.labRongQi.emFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.emission;
    this.labObj.labRongQi.shapeFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.shape;
    labObj.labRongQi.psFennerelDianTypeB.Stop();

    // Rotation is reset to identity before Rotate, so the saved Euler angles are applied from
    // scratch instead of on top of the current rotation.
    labObj.gmeObj.transform.position = labObj.position0;
    labObj.gmeObj.transform.rotation = Quaternion.identity;
    labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
    labObj.gmeObj.transform.localScale = labObj.scale0;

    // Reapplies the gravity and kinematic flags captured in Awake.
    if (labObj.isRigidbody)
    {
      labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
      labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
    }

    // Clamps position and velocity to the limits set in Awake.
    Lab3D.FixPosition(this.labObj);
    Lab3D.FixVelocity(this.labObj);

    UpdateLinkByPropertys();
    UpdateLinkToPropertys();

    // Runs one frame's update straight away, so meshes, effects and link positions match the state
    // just set up.
    Update();
  }
  /// <summary>
  /// LateUpdate runs after every Update of the frame, so each particle system is corrected once
  /// this object and its links have moved. The last argument is 0 for both bubble systems, and 1
  /// and 2 for the two spark systems.
  /// </summary>
  void LateUpdate()
  {
    LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
    LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
  }
  void Update()
  {
    Rigidbody rBody;

    // isMiFeng is cleared each frame. Steam is drawn only if it is still false after DrawAll,
    // DrawQiPao and DrawFennerelDian have run.
    this.labObj.chemContainer.isMiFeng = false;

    labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh
          , ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

    labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
    labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
    if (!labObj.chemContainer.isMiFeng)
    {
      labObj.labRongQi.DrawZhengQi(psParticleSteam);
    }

    // DealQingDao runs before the rigid-body block below, which reads labRongQi.isQingDao to
    // decide whether to freeze the body.
    labObj.labRongQi.DealQingDao(labObj, 0);
    labObj.labRongQi.DealYiChu(labObj);

    // Mass is rebuilt from scratch each frame: body mass, plus all_zhi_liang times 0.001, minus
    // all_fuli, plus linked objects. Example: body 0.2, all_zhi_liang 50 and all_fuli 0.01 give
    // 0.2 + 0.05 - 0.01 = 0.24 before links.
    labObj.mass = 0;
    rBody = labObj.gmeObj.GetComponent<Rigidbody>();
    if (rBody != null)
    {
      labObj.mass = rBody.mass;
    }
    labObj.mass = labObj.mass + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

    // Each object linked onto this one adds its mass. Objects on the LabWallInvisible layer are
    // skipped while mouseState is 1.
    foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
    {
      LabObject lo;

      lo = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
      if (Lab3D.mouseState == 1 && lo.gmeObj.layer == LayerMask.NameToLayer("LabWallInvisible"))
      {
        continue;
      }
      else
      {
        this.labObj.mass += lo.mass;
      }
    }

    // Physics is suspended while this object is on LabWallInvisible with mouseState 1, or while
    // isQingDao is set: gravity off, body asleep, velocity zeroed. Otherwise the Awake flags
    // return, the body wakes, and horizontal velocity is dropped so only vertical motion
    // continues.
    if ((this.gameObject.layer == LayerMask.NameToLayer("LabWallInvisible") && Lab3D.mouseState == 1)
      || labObj.labRongQi.isQingDao)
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

    // Link positions are refreshed before UpdateLinkTos so it works from this frame's position.
    // They are refreshed again at the end because UpdateTransFormForLink and FixPosition may have
    // moved the object.
    UpdateLinkByPropertys();
    UpdateLinkToPropertys();

    Lab3D.UpdateLinkTos(this.labObj);

    UpdateTransFormForLink();

    Lab3D.FixPosition(this.labObj);
    Lab3D.FixVelocity(this.labObj);

    UpdateLinkByPropertys();
    UpdateLinkToPropertys();
  }

  /// <summary>
  /// Assumes linkByPropertys[0] is the entry added in Awake. It follows gmeLinkByCenter rather than
  /// the object's own origin.
  /// </summary>
  public void UpdateLinkByPropertys()
  {
    this.labObj.linkByPropertys[0].position = this.gmeLinkByCenter.transform.position;
  }
  /// <summary>
  /// Every link-to entry takes the object's origin as its position.
  /// </summary>
  public void UpdateLinkToPropertys()
  {
    foreach (Lab3D.LinkToProperty ltp in this.labObj.linkToPropertys)
    {
      ltp.position = this.labObj.gmeObj.transform.position;
    }
  }
  /// <summary>
  /// Moves the object to follow whatever it is linked to. Does nothing while the object is on
  /// LabWallInvisible and mouseState is 1.
  /// </summary>
  public void UpdateTransFormForLink()
  {
    GameObject gmeLinkByGO = null;

    if (this.gameObject.layer == LayerMask.NameToLayer("LabWallInvisible") && Lab3D.mouseState == 1) { return; }

    foreach (Lab3D.LinkedTo lb in this.labObj.linkedTos)
    {
      // For any link other than LinkType_Create, the bottle becomes kinematic and snaps to the
      // linking point plus its stored offset.
      if (lb.linkType != LinkMode.LinkType_Create)
      {
        if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
          this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

        this.labObj.gmeObj.transform.position
          = lb.linkByProperty.position + lb.relativePosition;
        continue;
      }

      // A LinkType_Create link is followed only when the object is on LabWallInvisible or has
      // exactly one link.
      if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabWallInvisible") && labObj.linkedTos.Count != 1)
      {
        continue;
      }
      // A link whose object can no longer be found by guid is skipped.
      if (Lab3D.FindLabObjectByGuid(lb.guid) == null)
      {
        continue;
      }

      gmeLinkByGO = Lab3D.FindLabObjectByGuid(lb.guid).gmeObj;

      // Only z is taken from the linked object; x and y keep their current values.
      this.labObj.gmeObj.transform.position = new Vector3(
          this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y
          , gmeLinkByGO.transform.position.z);
    }
  }
}
