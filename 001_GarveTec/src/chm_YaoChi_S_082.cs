/*
 * Runs a lab object that, while dragged, checks which listed container it touches, stages a target
 * pose on a detached preview object, and on mouse release animates either taking solid from a
 * source or pouring its solid into a target. Awake builds and registers a LabObjectChem with
 * position limits, one link property and a menu, and Start fills the container geometry tables and
 * restores the spawn pose. Each Update runs, in order, the drag check, the release handling that
 * starts one of three coroutines, the per-frame transfer while the particle system plays, then
 * redraw, mass and link updates. The flags isAddYP and isDelYP and the targets gmeRongQi and
 * labAddYPByYC are set during the drag and read by the release branch and the coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_YaoChi_S_082 : MonoBehaviour {

    //物体
    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;//实体
    private GameObject gmeChild;//转换容器
    public ParticleSystem PS;//水滴溅射

    //载入
    private string YPname = string.Empty;//药品名
    private List<float> YPZhiLiangInYCs = new List<float>();
    /// <summary>
    /// Scratch sum of solid masses left when a pour is stopped; reset to 0 right after each check
    /// so it never carries into the next stop.
    /// </summary>
    private float fRemainInYC = 0;
    /// <summary>
    /// Set while dragging when a pickup pose is staged; the first mouse-up frame consumes it and
    /// clears it.
    /// </summary>
    private bool isAddYP;//移除药匙上的药，也就是倒入
    private bool isDelYP;//移除容器中的药，倾倒
    /// <summary>
    /// Target found during the drag; read by the release handling, the pouring branch and every
    /// coroutine.
    /// </summary>
    private GameObject gmeRongQi;//特效喷向的容器
    /// <summary>
    /// Record of the pour target; assigned only on the pouring paths, and the per-frame transfer in
    /// Update sends into its container.
    /// </summary>
    private LabObjectChem labAddYPByYC;
    //显示部分
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake from children whose names start with GuTi0 to GuTi9, passed by ref
    /// to DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// True once a pose has been staged in the current drag; lets the no-contact branch reset state
    /// and hide the preview once, and is cleared while pouring.
    /// </summary>
    private bool isFirstChangePosition;

    /// <summary>
    /// Name prefixes this object reacts to, tested with StartsWith in index order; entry 8 is a
    /// prefix of entry 0, so any name matching entry 0 also matches entry 8.
    /// </summary>
    private string[] CanAddYPByYC = new string[9];

    //药匙
    private GameObject Controller_right;
    private GameObject Controller_left;
    /// <summary>
    /// Preview object detached from this hierarchy in Awake; on release this object snaps to its
    /// position and angles.
    /// </summary>
    private GameObject YaoChiInChild;
    /// <summary>
    /// Public and only read here; Update acts on it only when the same object is also in
    /// Lab3D.Players.
    /// </summary>
    public GameObject CollideByYaoChi;

    private float fAddAllYPMol;

    bool bIsFirstPlay = true;
    /// <summary>
    /// Pour coroutines set this false when they start the spray; while PS plays, a true value makes
    /// Update halt the pour.
    /// </summary>
    public bool bIsStopSend;


    void Awake()
    {
        //设置Obj
        gmeObjMain = gameObject;
        // Post-increment, so each instance takes the current counter value and the next one gets a
        // different suffix.
        gmeObjMain.name = "chm_YaoChi_S_082" + Lab3D.ObjNameNO++;

        //药匙可接触的容器
        CanAddYPByYC[0] = "Chm_YaoChi_YaoPinZaiPai_S_082_001_MeterialABS";
        CanAddYPByYC[1] = "Jinshu-Xijinhuxiugai-liangtongshu_MeterialABS";
        CanAddYPByYC[2] = "Yaopin-Yagao1_MeterialPorcelain";
        CanAddYPByYC[3] = "Chm_YaoChi_YaoPinZaiPai_S_082_003_MeterialABS";
        CanAddYPByYC[4] = "Chm_YaoChi_YaoPinZaiPai_S_082_004_MeterialABS";
        CanAddYPByYC[5] = "JinShu_ShuZhuangTongQiu_LiangTongShu003_MeterialABS";
        CanAddYPByYC[6] = "MBS_G";
        CanAddYPByYC[7] = "CPP-J_B";
        CanAddYPByYC[8] = "Chm_YaoChi_YaoPinZaiPai_S_082_001";

        //实体
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShiTi");

        //设置父物体
        gmeChild = gmeObjMain.transform.GetChild(0).gameObject;

        //药匙
        YaoChiInChild = Lab3D.GetChildGameObjectByName(this.gameObject, "YaoChi_Gai");
        // Hidden, then unparented while keeping its world pose, so moving this object does not
        // move the staged pose.
        YaoChiInChild.SetActive(false);
        YaoChiInChild.transform.SetParent(null);
        // Particles stay off until a pour coroutine plays them.
        PS.Stop();

        //显示部分
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Yetizhijia");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhuangQiti");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhuangYao");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ZhuangFenmo");
        for (int j = 0; j < 10; j++)
        {
            gmeSolidMeshKeLi[j] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GuTi" + j);
        }

        //输入Name
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;//设置父name
        labObj.prefabName = "chm_YaoChi_S_082";
        labObj.type = "chm_YaoChi_S_082";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        //输入碰撞属性
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0.01f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);//+0.006f,解决瓶子固体移动时不能动的问题
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        //联动属性
        //药匙联动
        Lab3D.LinkToProperty linkToProperty1 = new Lab3D.LinkToProperty();
        linkToProperty1.linkType = "Chm_YaoChi_YaoPinZaiPai_S_082_001";
        linkToProperty1.linkNameSW = "Jinshu-Xijinhuxiugai-liangtongshu_MeterialABS";
        linkToProperty1.position = gameObject.transform.position;
        linkToProperty1.xRevType = 1;
        linkToProperty1.yRevType = 1;
        linkToProperty1.zRevType = 1;
        linkToProperty1.rangeMin = new Vector3(0, 0, 0);
        linkToProperty1.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty1);

        Lab3D.AddTCBoxA(labObj, "chm_YaoChi_S_082");

        //输入Menu
        labObj.isMenuEnable = true;
        // Two entries; strMenu and iMenuState are both sized to iCount and filled by index.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "操作手册";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "3DMax导出";
        labObj.labMenu.iMenuState[1] = -1;

        //添加LabObj
        Lab3D.labObjs.Add(labObj);
    }


    // Use this for initialization
    void Start()
    {
        // Five rows of paired values filled before CreatInitMesh, which runs right after and reads
        // them.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.0012f;
        labObj.labRongQi.HRStep[0, 1] = 0.0035f;
        labObj.labRongQi.HRStep[1, 0] = 0.002f;
        labObj.labRongQi.HRStep[1, 1] = 0.006f;
        labObj.labRongQi.HRStep[2, 0] = 0.003f;
        labObj.labRongQi.HRStep[2, 1] = 0.0081f;
        labObj.labRongQi.HRStep[3, 0] = 0.004f;
        labObj.labRongQi.HRStep[3, 1] = 0.0112f;
        labObj.labRongQi.HRStep[4, 0] = 0.005f;
        labObj.labRongQi.HRStep[4, 1] = 0.0135f;

        //
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0.6f;
        labObj.labRongQi.HVStep[1, 0] = 0.003f;
        labObj.labRongQi.HVStep[1, 1] = 1.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0035f;
        labObj.labRongQi.HVStep[2, 1] = 2.7f;
        labObj.labRongQi.HVStep[3, 0] = 0.0042f;
        labObj.labRongQi.HVStep[3, 1] = 4.2f;
        labObj.labRongQi.HVStep[4, 0] = 0.0045f;
        labObj.labRongQi.HVStep[4, 1] = 6.5f;
        // Volume limit comes from the last HVStep row: 6.5 * 0.000001 = 0.0000065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // Runs after fMaxV is set, since it takes the same chemContainer.
        LabRongQi.initGasDX(labObj.chemContainer);
        PS.Stop();
        PS.Clear();

        //
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Calling Update directly here makes meshes, mass and link data current before the first
        // frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
        bIsFirstPlay = true;
    }
    void LateUpdate()
    {

    }

    void Update()
    {
        // While an iTween component is present, layer 0 is forced, which keeps the drag branch
        // below from running during an animation.
        if (transform.GetComponent<iTween>() != null)
            gmeObjMain.layer = 0;

        //找到手柄对象
        if (CameraMain_S.IsVR && Controller_right == null && Controller_left == null)
        {
            Controller_left = GameObject.Find("Controller (left)");
            Controller_right = GameObject.Find("Controller (right)");
        }

        // Contact handling runs only while this object is on the ShuBiao layer and mouseState is
        // 1; otherwise the preview is hidden.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ShuBiao") && Lab3D.mouseState == 1)
        {
            LabObjectChem labObjYC = null;

            if (CollideByYaoChi != null)
            {
                // The loop skips every entry except the one equal to CollideByYaoChi and breaks
                // after it, so contact is handled at most once per frame.
                foreach (GameObject colliders in Lab3D.Players)
                {
                    if (CollideByYaoChi != colliders)
                        continue;

                    //判断是否为可接触的容器
                    bool isCanAdd = false;
                    // First matching prefix wins; a name starting with entry 8 is then refused
                    // when that object's isQingDao flag is set.
                    for (int j = 0; j < CanAddYPByYC.Length; j++)
                    {
                        if (CollideByYaoChi.transform.gameObject.name.StartsWith(CanAddYPByYC[j]))
                        {
                            labObjYC = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                            isCanAdd = true;
                            if (CollideByYaoChi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001") && labObjYC.labRongQi.isQingDao)
                                isCanAdd = false;
                            break;
                        }
                    }

                    // An unmatched name or a container with isMiFeng set falls to the reset
                    // branch, which clears both flags and the target.
                    if (isCanAdd && !labObjYC.chemContainer.isMiFeng)
                    {
                        // With solid loaded, the touched object becomes the pour target; with
                        // none, only the two source prefixes below stage a pickup.
                        if (isHaveSolid())
                        {
                            //药匙中有药，倒出
                            if (CollideByYaoChi.transform.gameObject.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001_MeterialABS"))
                            {
                                // Only accepted when local z is within 0.01; localEulerAngles runs
                                // 0 to 360, so a slight negative tilt reads near 359.99 and stages
                                // nothing.
                                if (Mathf.Abs(CollideByYaoChi.transform.localEulerAngles.z) <= 0.01f)
                                {
                                    Vector3 scaleTemp = CollideByYaoChi.transform.Find("Chm_YaoChi_YaoPinZaiPai_S_082_001_MeterialABS").localScale;
                                    // Height scales with the child's x scale against 0.513: at x
                                    // scale 0.513, t = 1 and the preview sits 0.12 + 0.015 = 0.135
                                    // above the target, 0.005 left of it, at z 0.
                                    float t = scaleTemp.x / 0.513f;
                                    YaoChiInChild.transform.position = new Vector3(
                                        CollideByYaoChi.transform.position.x - 0.005f,
                                        t * 0.12f + 0.015f + CollideByYaoChi.transform.position.y,
                                        0);
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15f);
                                    YaoChiInChild.SetActive(true);
                                    isDelYP = true;
                                    isFirstChangePosition = true;
                                    gmeRongQi = CollideByYaoChi;
                                    labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                }
                            }
                            else
                            {
                                // Preview placed at the target's HeKouCenter child.
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "HeKouCenter").transform.position;
                                gmeRongQi = CollideByYaoChi;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                isFirstChangePosition = true;
                                // A target with isQingDao set, or the named cylinder at local z up
                                // to 90, gets the mirrored pose: target z 30 gives (0, 180, 60);
                                // the last branch would give z 120 for the same angle.
                                if (labObjYC.labRongQi.isQingDao
                                    || (labObjYC.gmeObj.name.StartsWith("Jinshu-Xijinhuxiugai-liangtongshu_MeterialABS")
                                        && labObjYC.gmeObj.transform.localEulerAngles.z <= 90))
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                                }
                                else if (labObjYC.gmeObj.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001"))
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15f);
                                }
                                else
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                                }
                                isDelYP = true;
                                YaoChiInChild.SetActive(true);
                            }
                        }
                        else if (CollideByYaoChi.name.StartsWith("JinShu_ShuZhuangTongQiu_LiangTongShu003_MeterialABS"))
                        {
                            //药匙中无药，取药
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "HeKouCenter").transform.position;
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70f);
                            YaoChiInChild.SetActive(true);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi;
                        }
                        else if (CollideByYaoChi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001"))
                        {
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "HeKouCenter").transform.position;
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15f);
                            YaoChiInChild.SetActive(true);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi;
                        }
                    }
                    else
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    break;
                }
            }
            else if (isFirstChangePosition)
            {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                YaoChiInChild.SetActive(false);
            }
        }
        else
        {
            YaoChiInChild.SetActive(false);
        }

        //松开鼠标后处理
        if (Lab3D.mouseState == 0)
        {
            if (isAddYP)//接收到碰撞
            {
                // Snap to the staged pose, then lift the source by (-0.01, 0.02, 0), tilt it to z
                // -20 and make it kinematic; GetYP undoes exactly these steps at its end.
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0);
                gmeRongQi.transform.eulerAngles = new Vector3(0, 0, -20f);
                LabObjectChem ji = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
                ji.isKinematic = true;
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1f);
                //播放动画
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                // Targets with these prefixes get a tilt to x -40 and the DelYPToShaoBei spray;
                // the spray's gravity modifier depends on the target prefix.
                if (gmeRongQi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001_MeterialABS")
                    || gmeRongQi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001")
                    || gmeRongQi.name.StartsWith("MBS_G"))
                {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                    if (gmeRongQi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001") || gmeRongQi.name.StartsWith("MBS_G"))
                        PS.gravityModifier = 0.02f;
                    else
                        PS.gravityModifier = 0.5f;
                    StartCoroutine("DelYPToShaoBei");
                    isDelYP = false;
                }
                else
                {
                    // Other targets: move to 0.005 short of the target centre, along the line from
                    // this object toward it.
                    Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - dir.normalized * 0.005f, 1f);
                    //播放动画
                    StartCoroutine("DelYP");
                    isDelYP = false;
                }
            }
        }

        //倾倒中
        if (PS.isPlaying)
        {
            // Moved to Ignore Raycast while the spray plays, so raycasts skip it.
            gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
            // Stop request: end the spray, cancel running coroutines, rotate to z 13 and back off
            // 0.05 in x over one second.
            if (bIsStopSend)
            {
                PS.Stop();
                PS.Clear();
                StopAllCoroutines();
                iTween.RotateTo(gameObject, new Vector3(0, 0, 13f), 1f);
                iTween.MoveTo(gameObject, gameObject.transform.position + new Vector3(0.05f, 0, 0), 1f);
                // Leftover solid mass is summed and cleared when under 0.02: 0.015 left is
                // discarded, 0.03 stays.
                for (int k = 0; k < labObj.chemContainer.yp.Count; k++)
                {
                    if (labObj.chemContainer.yp[k].wutai == "固体")
                        fRemainInYC += labObj.chemContainer.yp_zhiliang[k];
                }
                if (fRemainInYC < 0.02f)
                    labObj.chemContainer.ClearYP();
                fRemainInYC = 0;
            }
            else
            {
                isFirstChangePosition = false;
                // Transfer runs at 3 per second for these prefixes and twice that otherwise: at
                // 0.02 s per frame, 0.06 versus 0.12 per frame.
                if (gmeRongQi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001_MeterialABS")
                    || gmeRongQi.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001")
                    || gmeRongQi.name.StartsWith("MBS_G"))
                    LabRongQi.SendYaoPin("YC_KeGuTi_ZiDong", labObj.chemContainer, labAddYPByYC.chemContainer, 3f * Time.deltaTime);
                else
                    LabRongQi.SendYaoPin("YC_KeGuTi_ZiDong", labObj.chemContainer, labAddYPByYC.chemContainer, 3f * Time.deltaTime * 2f);

                // Tilts 70 degrees per second about x, with the sign chosen by whether the
                // target's world z angle is below 90.
                if (gmeRongQi.transform.eulerAngles.z < 90)
                    gmeObjMain.transform.Rotate(new Vector3(70f, 0, 0) * Time.deltaTime);
                else
                    gmeObjMain.transform.Rotate(new Vector3(-70f, 0, 0) * Time.deltaTime);
            }
        }

        //阴影
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("ShuBiao"))
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        //
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        //计算质量
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
            labObj.mass = rigidbody.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == 1 && linkByObj.gmeObj.layer == LayerMask.NameToLayer("ShuBiao"))
                continue;
            labObj.mass += linkByObj.mass;
        }

        //联动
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
    /// 药匙中加药
    /// </summary>
    IEnumerator GetYP()
    {
        // Waits out the one-second move started on release before moving to the source's
        // HeKouCenter.
        yield return new WaitForSeconds(1f);
        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("HeKouCenter").position, 1f);
        //药品加药
        LabObjectChem ji = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        // Moves an amount of 3 from the source container into this one in one call.
        LabRongQi.SendYaoPin("YC_KeGuTi_ZiDong", ji.chemContainer, labObj.chemContainer, 3f);
        // For 082_001 sources, y is taken from the HeKouCenter child and z is set to 0.
        if (gmeRongQi.gameObject.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001"))
        {
            gmeObjMain.transform.position = new Vector3(transform.position.x, gmeRongQi.transform.Find("HeKouCenter").position.y, 0);
        }
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
        yield return new WaitForSeconds(0.5f);
        if (gmeRongQi.gameObject.name.StartsWith("Chm_YaoChi_YaoPinZaiPai_S_082_001"))
        {
            iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find("HeKouCenter").position.y, 0), 0.5f);
            yield return new WaitForSeconds(0.5f);
        }
        //容器归位
        gmeRongQi.transform.position += new Vector3(0.01f, -0.02f, 0);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        ji.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    }
    /// <summary>
    /// 药匙中的药倒入容器
    /// </summary>
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);
        // Update's per-frame send into the target runs while the spray plays here.
        PS.Play();
        bIsStopSend = false;
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        // After half a second of spray the contents are emptied; any amount the per-frame send did
        // not move in that time is discarded.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYCs.Clear();
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "HeKouCenter").transform.position, 1f);
        yield return new WaitForSeconds(0.8f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
    }

    /// <summary>
    /// 向烧杯中倾倒
    /// </summary>
    /// <returns></returns>
    IEnumerator DelYPToShaoBei()
    {
        PS.Play();
        bIsStopSend = false;
        // Spray colour comes from the first substance; staging a pour required a solid, so the
        // list held at least one entry then.
        ChemYP yp = labObj.chemContainer.yp[0];
        PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);

        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1f);
        labObj.chemContainer.ClearYP();
    }

    /// <summary>
    /// 药匙中是否有固体
    /// </summary>
    bool isHaveSolid()
    {
        // Returns true on the first entry whose wutai equals 固体; an empty list gives false.
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "固体")
                return true;
        }
        return false;
    }

    /// <summary>
    /// 修正容器中的粉末粒子
    /// </summary>
    private void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        LabObjectChem otherLabObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);
        for (int i = 0; i < count; i++)
        {
            Vector3 localPosition = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            if (otherLabObj.labRongQi.isQingDao)
            {
                float h;
                if (LabRongQi.WorldPositionInWitchRongQi(particles[i].position, out h) == null)
                {
                    particles[i].position = new Vector3(0, 0, 10000f);
                    particles[i].remainingLifetime = 0f;
                }
            }
            else if (localPosition.y < otherLabObj.labRongQi.HRStep[0, 0])
            {
                particles[i].position = new Vector3(0, 0, 1000f);
                particles[i].remainingLifetime = 0f;
            }
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Keeps every outgoing link property at this object's current position; Update calls it both
    /// before and after clamping.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // No link-driven placement while this object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ShuBiao") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "TieJiaTai")
            {
                // Any solid volume held stops the whole loop, so later links get no placement in
                // that frame.
                if (labObj.chemContainer.all_guti_tiji > 0f)
                    break;
                // Snaps to the linked property position plus the stored offset, shifted -0.01 in x
                // and turned to z 80.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(-0.01f, 0, 0);
                labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 80f);
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("ShuBiao") || labObj.linkedTos.Count == 1)
            {
                // TieJiaTai links copy only z from the linked object, when on the ShuBiao layer or
                // when this is the only link.
                GameObject linkGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    linkGmeObj.transform.position.z);
            }
        }
    }
}
