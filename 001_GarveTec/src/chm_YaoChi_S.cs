/*
 * Drives a lab spoon in a Unity chemistry scene: it registers a LabObjectChem for the spoon, lets
 * the user drag it onto an object whose name starts with HeHuoQi to scoop a solid, or onto a
 * container to pour that solid out, and draws what it carries. While the spoon is dragged, Update
 * picks a target and parks the detached YaoChiInChild object at the pose the spoon would take. On
 * mouse release the spoon snaps to that pose and starts GetYP, DelYP or DelYPToShaoBei, which
 * tween with iTween and time the particle system. While the particle system plays, Update moves
 * substance from the spoon's chemContainer into the target's, and LateUpdate removes particles
 * that leave the target. Awake must run before Start, which fills the mesh tables that the
 * per-frame DrawAll reads.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 药匙
/// </summary>
public class chm_YaoChi_S : MonoBehaviour
{
    //基础参数
    private GameObject gmeObjMain;
    /// <summary>
    /// The spoon's registered record: its chemContainer holds what the spoon carries, its labRongQi
    /// draws that content, and its mass is recomputed every frame.
    /// </summary>
    private LabObjectChem labObj;

    //组件引用
    private GameObject gmeBody;
    private GameObject gmeChild;
    /// <summary>
    /// Whether this system is playing is the switch for per-frame transfer in Update and for
    /// particle trimming in LateUpdate.
    /// </summary>
    public ParticleSystem PS;
    private string YPname;
    /// <summary>
    /// Mass of the carried substance, read on the first pouring frame and used as the per-second
    /// transfer rate; each pour coroutine resets it to 0 so the next pour reads it again.
    /// </summary>
    private float YPZhiLiangInYC;
    /// <summary>
    /// One-shot scoop request, set while dragging and consumed on the first frame with mouseState
    /// 0.
    /// </summary>
    private bool isAddYP;
    private bool isDelYP;
    private GameObject gmeRongQi;//当前碰撞的容器
    /// <summary>
    /// Record of the pour target; during a pour it receives the substance every frame.
    /// </summary>
    private LabObjectChem labAddYPByYC;//当前碰撞的容器
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granule meshes, looked up in Awake from children whose names start with "Solid_0" to
    /// "Solid_9", and handed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    /// <summary>
    /// Marks that a preview pose is set. If contact is lost while still dragging, it triggers a
    /// single reset of the pending flags and hides the preview. Pouring clears it, so losing
    /// contact mid-pour does not reset anything.
    /// </summary>
    private bool isFirstChangePosition;

    /// <summary>
    /// Name prefixes matched with StartsWith. Later code uses fixed indices: 0, 6, 7 and 8 are
    /// shallow pour targets, 1 is the tiltable target, and 5 is the scooping source.
    /// </summary>
    private string[] CanAddYPByYC = new string[9];

    private GameObject Controller_right;
    private GameObject Controller_left;
    /// <summary>
    /// Preview object that shows where the spoon will go. It is detached in Awake and only its pose
    /// is read when the mouse is released.
    /// </summary>
    private GameObject YaoChiInChild;
    /// <summary>
    /// Public and never assigned in this class; it is read only while the spoon is dragged.
    /// </summary>
    public GameObject CollideByYaoChi;
    private bool isFirstChose;
    public bool isNeedQingXie;
    public bool isQingLi;
    /// <summary>
    /// Source of the last scoop. Once a scoop clears isQingLi, only this same object is accepted as
    /// a source again until isQingLi is set true.
    /// </summary>
    private GameObject lastGet;
    /// <summary>
    /// Running total poured into a shallow target during the current pour, used to cap that pour at
    /// YPZhiLiangInYC.
    /// </summary>
    private float zhiLiang;

    void Awake()
    {
        // 场景中的物体的名字
        gmeObjMain = base.gameObject;
        // The counter is post-incremented, so each spoon gets a distinct name: a counter of 3
        // gives "YaoChi_3" and leaves 4.
        gmeObjMain.name = "YaoChi_" + Lab3D.ObjNameNO++;

        #region 可用于容器添加药剂的碰撞体名称
        CanAddYPByYC[0] = "YaoChi";
        CanAddYPByYC[1] = "PengZhuang";
        CanAddYPByYC[2] = "Controller_right";
        CanAddYPByYC[3] = "Controller_left";
        CanAddYPByYC[4] = "SheYaoBei";
        CanAddYPByYC[5] = "HeHuoQi";
        CanAddYPByYC[6] = "RongQi";
        CanAddYPByYC[7] = "Quan";
        CanAddYPByYC[8] = "DrinkButton";
        #endregion

        #region 定制参数
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Render");
        gmeChild = gmeObjMain.transform.GetChild(0).gameObject;
        YaoChiInChild = Lab3D.GetChildGameObjectByName(base.gameObject, "YaoChiInChild");
        YaoChiInChild.SetActive(false);
        // Unparenting lets the preview sit in world space at another object's pose without
        // following the spoon.
        YaoChiInChild.transform.SetParent(null);
        // Stopped before any pour so the isPlaying check in LateUpdate returns early until a pour
        // starts.
        PS.Stop();
        #endregion

        #region 网格信息
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");

        #region 固体参数
        //固体参数
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_xiuzheng");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid_" + i);
        }
        #endregion
        #endregion

        #region 基础参数
        //生成药剂类
        labObj = new LabObjectChem();

        //复制功能使用
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = "chm_YaoChi";
        labObj.type = "YaoChi";//类别

        //第一次位置
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        //标准检测和刚体属性
        labObj.isCastShadows = true;//默认投射阴影
        labObj.isRigidbody = false;//刚体
        labObj.isUseGravity = false;//是否有施加重力
        labObj.isKinematic = false;//物理运动
        labObj.mass = 0;//质量

        //网格范围
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only the lower y bound differs from the desktop box: it sits 0.003 above the desktop
        // minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        #endregion

        #region 物理参数
        //物理碰撞和渲染模型的关系
        Lab3D.LinkToProperty linkToPropertyTemp = new Lab3D.LinkToProperty();
        linkToPropertyTemp.linkType = "model";//当前数据表明用给定名称的模型来展示当前的装载内容
        linkToPropertyTemp.linkNameSW = "PengZhuang";
        linkToPropertyTemp.position = gameObject.transform.position;
        linkToPropertyTemp.xRevType = 1;
        linkToPropertyTemp.yRevType = 1;//y轴向修正
        linkToPropertyTemp.zRevType = 1;
        linkToPropertyTemp.rangeMin = new Vector3(0f, 0f, 0f);
        linkToPropertyTemp.isCheckByColliderTrigger = false;//是由碰撞体进行判断
        // UpdateLinkToPropertys sets this entry's position to the spoon's position again every
        // frame.
        labObj.linkToPropertys.Add(linkToPropertyTemp);
        #endregion

        Lab3D.AddTCBoxA(labObj, "YaoChi");

        #region 菜单设置
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        // Two menu slots are allocated, but only slot 0 gets a label and a state here.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "旋转容器";
        labObj.labMenu.iMenuState[0] = 1;
        #endregion

        // Registering makes the spoon findable through Lab3D lookups such as
        // FindLabObjectByGameObject.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Uses the labObj built in Awake. It fills the tables the renderer needs, restores the pose
    /// saved in Awake, and runs one Update so the spoon is drawn and positioned before its first
    /// frame.
    /// </summary>
    void Start()
    {
        //设置药剂参数
        labObj.labRongQi.HRCount = 5;//半径数量
        labObj.labRongQi.degStep = 6f;//角度步长
        //设置用于计算渲染网格的参数数组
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
        //生成初始图形
        labObj.labRongQi.CreatInitMesh(true, true, true);
        //设置高度数组
        labObj.labRongQi.HVCount = 6;
        // Column 0 holds six rising heights, column 1 six rising values paired with them. The last
        // row's second value also sets fMaxV.
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        for (int i = 0; i < labObj.labRongQi.HVCount; i++)
        {
            if (i == 0)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.0013f;
            }
            else if (i == 1)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.002f;
            }
            else if (i == 2)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.003f;
            }
            else if (i == 3)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.0035f;
            }
            else if (i == 4)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.0042f;
            }
            else if (i == 5)
            {
                labObj.labRongQi.HVStep[i, 0] = 0.0045f;
            }
        }
        for (int i = 0; i < labObj.labRongQi.HVCount; i++)
        {
            if (i == 0)
            {
                labObj.labRongQi.HVStep[i, 1] = 0.1f;
            }
            else if (i == 1)
            {
                labObj.labRongQi.HVStep[i, 1] = 0.3f;
            }
            else if (i == 2)
            {
                labObj.labRongQi.HVStep[i, 1] = 1.5f;
            }
            else if (i == 3)
            {
                labObj.labRongQi.HVStep[i, 1] = 2.7f;
            }
            else if (i == 4)
            {
                labObj.labRongQi.HVStep[i, 1] = 4.2f;
            }
            else if (i == 5)
            {
                labObj.labRongQi.HVStep[i, 1] = 7.5f;
            }
        }
        // 7.5 * 1e-6 = 7.5e-6, taken from the last HVStep row, so editing that table changes the
        // spoon's capacity.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        //更新索引图形渲染参数
        LabRongQi.initGasDX(labObj.chemContainer);
        PS.Stop();
        PS.Clear();

        // Rotation is reset to identity before rotating by the saved Euler angles; otherwise the
        // rotation would add to whatever pose the object already had.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;//当刚体开启的时候会导致缩放大小变化，手动修正
        // Awake sets isRigidbody false, so this block is skipped unless something changes it
        // between Awake and Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        //设置参数时候生效
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update directly runs one frame's logic now, so meshes and links are correct
        // before the first render.
        Update();
    }


    /// <summary>
    /// Runs after Update, so particles emitted during a pour are trimmed before they are drawn. It
    /// only acts while PS plays, which is when gmeRongQi names the pour target.
    /// </summary>
    void LateUpdate()
    {
        if (!PS.isPlaying)
        {
            return;
        }
        FenMoXiuZhengInRongQi(PS, gmeRongQi);

    }

    #region 粉末在容器内的修正
    /// <summary>
    /// Removes powder particles that should not show: outside every container when the target is
    /// tipped, or below the emitter in the target's local frame otherwise.
    /// </summary>
    private void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        LabObjectChem labObjRQ = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        //发射点在容器中的局部坐标
        Vector3 localPosition = labObjRQ.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current particleCount; GetParticles returns how many it
        // filled, and only that many are written back.
        ParticleSystem.Particle[] _particles = new ParticleSystem.Particle[ps.particleCount];
        int numberOfParticlesAlive = ps.GetParticles(_particles);
        for (int i = 0; i < numberOfParticlesAlive; i++)
        {
            Vector3 particlePosition = labObjRQ.gmeObj.transform.InverseTransformPoint(_particles[i].position);
            float height = particlePosition.y;

            // For a container flagged isQingDao, a particle survives only while
            // WorldPositionInWitchRongQi finds a container at its position; the radius output is
            // ignored.
            if (labObjRQ.labRongQi.isQingDao)
            {
                float radii;
                if (LabRongQi.WorldPositionInWitchRongQi(_particles[i].position, out radii) == null)
                {
                    // Moving the particle far away and zeroing its remaining lifetime removes it
                    // when SetParticles applies, with no visible frame.
                    _particles[i].position = new Vector3(0, 0, 10000);
                    _particles[i].remainingLifetime = 0;
                }
            }
            else if (height < localPosition.y)
            {
                _particles[i].position = new Vector3(0, 0, 1000);
                _particles[i].remainingLifetime = 0;
            }
        }
        ps.SetParticles(_particles, numberOfParticlesAlive);
    }
    #endregion

    #region 链接属性辅助
    //路由更新
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// Copies the spoon's world position into every link entry. Update calls this both before and
    /// after the position fixes so the entries match the final pose.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        //链接渲染对当前碰撞体的影响
        foreach (Lab3D.LinkToProperty linkToPropertyTemp in labObj.linkToPropertys)
        {
            linkToPropertyTemp.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// While linked to another object, the spoon's pose follows that object. Nothing happens while
    /// the spoon itself is selected and mouseState is 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObject"))
            if (Lab3D.mouseState == 1)//移动的时候不允许修正绑定关系
                return;
        foreach (Lab3D.LinkedTo linkedToTemp in labObj.linkedTos)
        {
            // A spoon holding any solid volume leaves the loop at once and keeps its own pose. An
            // empty one snaps to the linker's position plus the stored offset and is tilted to z
            // 80.
            if (linkedToTemp.linkType != "BoxColliderCenter")
            {
                if (labObj.chemContainer.all_guti_tiji > 0)
                {
                    break;
                }
                labObj.gmeObj.transform.position = linkedToTemp.linkByProperty.position + linkedToTemp.relativePosition;
                labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 80);
            }
            else
            {
                // BoxColliderCenter links only align the z coordinate with the linked object. They
                // are skipped when the spoon is not the selected LabObject and has more than one
                // link.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabObject") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                GameObject goTemp = Lab3D.FindLabObjectByGuid(linkedToTemp.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, goTemp.transform.position.z);
            }
        }
    }
    #endregion


    /// <summary>
    /// Given to DOTween as OnComplete for the container tilt tween. It detaches the spoon, which
    /// was parented to the container during the tween, so it stops following it.
    /// </summary>
    private void ra()
    {
        if (null != transform.parent)
        {
            transform.SetParent(null);
        }
    }
    /// <summary>
    /// Each frame it picks a target while dragging, runs the pending scoop or pour on release,
    /// moves substance while the particles play, then redraws content, recomputes mass and settles
    /// links and position.
    /// </summary>
    void Update()
    {
        //动画移动中的物体不参与选择
        if (base.transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
            if (ShowLine.UseObj == base.gameObject)
            {
                ShowLine.IsResUse = true;
            }
            if (gmeRongQi != null)
            {
                gmeRongQi.layer = 0;
                if (ShowLine.UseObj == gmeRongQi)
                {
                    ShowLine.IsResUse = true;
                }
            }
        }

        // In VR the controllers are found by name, and only while both references are still null.
        if (CameraMain_S.IsVR && Controller_right == null && Controller_left == null)
        {
            Controller_left = GameObject.Find("Controller_left");
            Controller_right = GameObject.Find("Controller_right");
        }

        // Targets are chosen only while the spoon is the selected LabObject and mouseState is 1;
        // in every other state the preview is hidden.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabObject") && Lab3D.mouseState == 1)
        {
            if (isFirstChose)
            {
                gmeObjMain.transform.eulerAngles = new Vector3(0f, 0f, 80f);
                isFirstChose = false;
            }

            LabObjectChem labObjCollide = null;
            if (null != CollideByYaoChi)
            {
                // Only the Players entry that equals CollideByYaoChi is handled, and the break
                // after it ends the loop, so a collider not found in Players is ignored.
                foreach (GameObject go in Lab3D.Players)
                {
                    if (CollideByYaoChi != go)
                    {
                        continue;
                    }

                    bool isFound = false;
                    // YaoChiInChild is excluded explicitly because it would match prefix 0
                    // ("YaoChi") but is only the preview.
                    for (int g = 0; g < CanAddYPByYC.Length; g++)
                    {
                        if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[g]) && !CollideByYaoChi.name.StartsWith("YaoChiInChild"))
                        {
                            labObjCollide = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                            isFound = true;
                            break;
                        }
                    }

                    // The !isFound test comes first, so labObjCollide is never read when no prefix
                    // matched. A sealed target (isMiFeng) cancels any pending action.
                    if (!isFound || labObjCollide.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    else if (isHaveSolid())
                    {
                        //药匙中有固体，向容器中倒药
                        if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[0])
                            || CollideByYaoChi.name.StartsWith(CanAddYPByYC[6])
                            || CollideByYaoChi.name.StartsWith(CanAddYPByYC[7])
                            || CollideByYaoChi.name.StartsWith(CanAddYPByYC[8]))
                        {
                            // localEulerAngles returns values from 0 to 360, so this accepts only
                            // targets turned 0 to 0.01 degrees; a target at 359.995 is rejected.
                            Vector3 vecRot = CollideByYaoChi.transform.localEulerAngles;
                            if (Math.Abs(vecRot.z) <= 0.01f)
                            {
                                Vector3 vecPos = Vector3.zero;
                                Vector3 vecCollide = CollideByYaoChi.transform.position;
                                if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[0]))
                                {
                                    // For YaoChi targets the height offset scales with the child's
                                    // x scale relative to 0.513: a scale of 1.026 gives scaleRate
                                    // 2 and a preview 0.24 above the target. x is offset by -0.013
                                    // and z is forced to 0.
                                    float scaleRate = CollideByYaoChi.transform.Find(CanAddYPByYC[0]).localScale.x / 0.513f;
                                    vecPos = new Vector3(vecCollide.x - 0.013f, scaleRate * 0.12f + vecCollide.y, 0f);
                                }
                                else if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[6]))
                                {
                                    vecPos = new Vector3(vecCollide.x - 0.013f, vecCollide.y + 0.02f, 0f);
                                }
                                else if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[8]))
                                {
                                    vecPos = new Vector3(vecCollide.x - 0.013f, vecCollide.y + 0.04f, 0f);
                                }
                                else
                                {
                                    vecPos = new Vector3(vecCollide.x - 0.013f, vecCollide.y + 0.02f, 0f);
                                }
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                                YaoChiInChild.transform.position = vecPos;
                                // The preview is tilted 15 degrees about z. isDelYP queues the
                                // pour for the moment the mouse is released.
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0f, 0f, 15f);
                                YaoChiInChild.SetActive(true);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                gmeRongQi = CollideByYaoChi;
                            }
                        }
                        else if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[1])
                            && Mathf.Abs(CollideByYaoChi.transform.rotation.z) < 0.01f
                            && isNeedQingXie)
                        {
                            // The message object under "End" is reused if it exists and created
                            // from Resources otherwise, so repeated contacts do not stack copies.
                            GameObject gmeMessage = Lab3D.GetChildGameObjectByName(GameObject.Find("End"), "WitchParticleSystem(Clone)");
                            if (gmeMessage == null)
                            {
                                gmeMessage = Instantiate(Resources.Load("WitchParticleSystem")) as GameObject;
                                gmeMessage.transform.SetParent(GameObject.Find("End").transform);
                            }
                            gmeMessage.GetComponent<_Message_S>().ShowMessage("燃烧反应，生成碳酸钠", 0);
                        }
                        else
                        {
                            // For any other target, the preview goes to the target's child whose
                            // name starts with "RongQi".
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "RongQi").transform.position;
                            gmeRongQi = CollideByYaoChi;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            // A tipped target, or a PengZhuang target at z ≤ 90, gets y 180 and z
                            // = 90 minus the target's z (target z 30 gives (0, 180, 60)).
                            // Otherwise z = target z + 90 (30 gives 120).
                            if (labObjCollide.labRongQi.isQingDao
                                || (labObjCollide.gmeObj.name.StartsWith(CanAddYPByYC[1]) && labObjCollide.gmeObj.transform.localEulerAngles.z <= 90f))
                            {
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0f, 180f, 90f - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else
                            {
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0f, 0f, gmeRongQi.transform.localEulerAngles.z + 90f);
                            }
                            isDelYP = true;
                            YaoChiInChild.SetActive(true);
                        }
                    }
                    else if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[5]))
                    {
                        //药匙为空，从容器中取药
                        if (isQingLi || lastGet == CollideByYaoChi)
                        {
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "RongQi").transform.position;
                            // The scoop preview is tilted 70 degrees about z.
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0f, 0f, 70f);
                            YaoChiInChild.SetActive(true);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            gmeRongQi = CollideByYaoChi;
                        }
                        else
                        {
                            GameObject gmeMessage = Lab3D.GetChildGameObjectByName(GameObject.Find("End"), "WitchParticleSystem(Clone)");
                            if (gmeMessage == null)
                            {
                                gmeMessage = Instantiate(Resources.Load("WitchParticleSystem")) as GameObject;
                                gmeMessage.transform.SetParent(GameObject.Find("End").transform);
                            }
                            gmeMessage.GetComponent<_Message_S>().ShowMessage("撞击引爆，钠和红磷反应生成氯化钠和五氯化磷", 0);
                        }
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

        // On release, each pending request runs once and clears its own flag.
        if (Lab3D.mouseState == 0)
        {
            #region 取药
            if (isAddYP)
            {
                // The spoon snaps to the preview pose. The source is lifted by (-0.01, 0.02, 0),
                // tilted to z -20 and made kinematic for the scoop.
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0f);
                gmeRongQi.transform.eulerAngles = new Vector3(0f, 0f, -20f);
                LabObjectChem labObjGet = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
                labObjGet.isKinematic = true;
                lastGet = gmeRongQi;
                Vector3 vecDir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // The spoon moves over 1 s to a point 0.008 short of the source's center along the
                // line between them, which matches the 1 s wait at the start of GetYP.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - vecDir.normalized * 0.008f, 1f);
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            #endregion

            #region 倒药
            if (isDelYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                if (gmeRongQi.name.StartsWith(CanAddYPByYC[0])
                    || gmeRongQi.name.StartsWith(CanAddYPByYC[6])
                    || gmeRongQi.name.StartsWith(CanAddYPByYC[7])
                    || gmeRongQi.name.StartsWith(CanAddYPByYC[8]))
                {
                    // Shallow targets: the spoon turns to x -40 over 1 s while DelYPToShaoBei
                    // starts pouring at once.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                    StartCoroutine("DelYPToShaoBei");
                }
                else
                {
                    Vector3 vecDir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    LabObjectChem labObjRQ = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                    // Other targets: the spoon stops 0.005 plus the target's cutPlanePosition.y
                    // short of its center; a cut plane y of 0.02 gives a stop 0.025 short.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - vecDir.normalized * (0.005f + labObjRQ.labRongQi.cutPlanePosition.y), 1f);
                    StartCoroutine("DelYP");
                }
                isDelYP = false;
            }
            #endregion
        }

        // While particles play, substance moves from the spoon to the target every frame.
        if (PS.isPlaying)
        {
            // Cleared so that losing contact during a pour does not run the reset branch.
            isFirstChangePosition = false;
            // The mass is read only on the first playing frame in which the spoon still holds the
            // substance, and stays fixed until the coroutine sets it back to 0.
            if (YPZhiLiangInYC == 0f && labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
            }
            // Sends "KClO3" at 1.5 per second scaled by frame time, whatever the spoon carries.
            LabRongQi.SendYaoPin("KClO3", labObj.chemContainer, null, 1.5f * Time.deltaTime);
            int ypIndex = labObj.chemContainer.GetYPIndex(YPname);
            if (ypIndex != -1)
            {
                // The spoon's amount drops by dt * 0.01 * mass / midu each frame: mass 2, midu 2
                // and dt 0.02 give 0.0002.
                labObj.chemContainer.yp_mol[ypIndex] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[ypIndex].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);
            }

            if (gmeRongQi.name.StartsWith(CanAddYPByYC[0])
                || gmeRongQi.name.StartsWith(CanAddYPByYC[6])
                || gmeRongQi.name.StartsWith(CanAddYPByYC[7])
                || gmeRongQi.name.StartsWith(CanAddYPByYC[8]))
            {
                // Adds the mass per second. If the running total passes the mass, the overshoot is
                // added back as a negative amount: at 1.96 with dt 0.04, 0.08 is added, the total
                // reaches 2.04, then -0.04 brings it to 2.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0f);
                zhiLiang += YPZhiLiangInYC * Time.deltaTime;
                if (zhiLiang > YPZhiLiangInYC)
                {
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC - zhiLiang);
                    zhiLiang = YPZhiLiangInYC;
                }
            }
            else
            {
                // Other targets get twice the rate with no cap; two scene names add an extra
                // substance as well.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2f);
                if (Lab3D.currentSceneName == "timePlusSystem_Ball")
                {
                    labAddYPByYC.chemContainer.AddYP("H2O", 0.0001f * Time.deltaTime);
                }
                else if (Lab3D.currentSceneName == "timePlusSystem_Ball_en")
                {
                    labAddYPByYC.chemContainer.AddYP("Na2CO3", 0.0006f * Time.deltaTime);
                }

                // The spoon turns 70 degrees per second about x, in a direction set by whether the
                // target's z is below 90.
                if (gmeRongQi.transform.eulerAngles.z < 90f)
                {
                    gmeObjMain.transform.Rotate(new Vector3(70f, 0f, 0f) * Time.deltaTime);
                }
                else
                {
                    gmeObjMain.transform.Rotate(new Vector3(-70f, 0f, 0f) * Time.deltaTime);
                }

                if (gmeRongQi.name.StartsWith(CanAddYPByYC[1]) && isNeedQingXie)
                {
                    #region 倾斜容器
                    // A quaternion z under 0.001 is within about 0.11 degrees: the target is
                    // zeroed exactly and the spoon unparented.
                    if (Mathf.Abs(gmeRongQi.transform.rotation.z) < 0.001f)
                    {
                        gmeRongQi.transform.eulerAngles = Vector3.zero;
                        base.transform.SetParent(null);
                        Debug.Log("YaoChi QingXie");
                    }
                    else
                    {
                        // The spoon is parented to the target so it tilts along while the target
                        // is tweened upright over 0.5 s; ra detaches it when the tween ends.
                        base.transform.SetParent(gmeRongQi.transform);
                        gmeRongQi.transform.DORotate(Vector3.zero, 0.5f, RotateMode.Fast).OnComplete(ra);
                        float rongQiZ = gmeRongQi.transform.eulerAngles.z;
                        // Stores the tilt as a signed degree: 30 stays 30, 350 becomes -10, 200
                        // becomes -160.
                        if (rongQiZ >= 0f && rongQiZ <= 95f)
                        {
                            labAddYPByYC.intDates[0] = (int)Mathf.Round(rongQiZ);
                        }
                        if (rongQiZ > 95f && rongQiZ <= 360f)
                        {
                            labAddYPByYC.intDates[0] = (int)Mathf.Round(rongQiZ - 360f);
                        }
                        LabObjectChem labObjRQ = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                        if (labObjRQ != null)
                        {
                            // The target redraws its content at the same forced angle, fully.
                            labObjRQ.intDates[0] = labAddYPByYC.intDates[0];
                            labObjRQ.labRongQi.forceDeg = labAddYPByYC.intDates[0];
                            labObjRQ.labRongQi.isForceDeg = true;
                            labObjRQ.labRongQi.isReDrawAll = true;
                        }
                        else
                        {
                            Debug.Log("YaoChi QingXie");
                        }
                    }
                    // The spoon keeps the target's rotation plus 90 degrees about z.
                    gmeObjMain.transform.eulerAngles = gmeRongQi.transform.eulerAngles + new Vector3(0f, 0f, 90f);
                    #endregion
                }
                else
                {
                    // This branch uses the same test as the 70 degree turn above, so the total is
                    // 110 degrees per second in one direction.
                    if (gmeRongQi.transform.eulerAngles.z < 90f)
                    {
                        gmeObjMain.transform.Rotate(new Vector3(40f, 0f, 0f) * Time.deltaTime);
                    }
                    else
                    {
                        gmeObjMain.transform.Rotate(new Vector3(-40f, 0f, 0f) * Time.deltaTime);
                    }
                }
            }
        }

        #region 渲染选项
        // The shadow is cast when the global flag is set or the spoon is selected.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("LabObject"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        #endregion

        // The content meshes are rebuilt from chemContainer every frame.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        #region 质量
        // Mass is rebuilt from zero each frame: rigidbody mass, if there is one, plus
        // all_zhi_liang * 0.001 minus all_fuli, plus linked objects. A rigidbody of 0.05 with
        // all_zhi_liang 2 and all_fuli 0 gives 0.052.
        labObj.mass = 0f;
        Rigidbody rigidbodyTemp = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbodyTemp != null)
        {
            labObj.mass = rigidbodyTemp.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedByTemp in labObj.linkedBys)
        {
            LabObject labObjLinked = Lab3D.FindLabObjectByGuid(linkedByTemp.linkByGuid);
            // Linked objects that are being dragged are left out of the mass.
            if (Lab3D.mouseState == 1 && labObjLinked.gmeObj.layer == LayerMask.NameToLayer("LabObject"))
            {
                continue;
            }
            labObj.mass += labObjLinked.mass;
        }
        #endregion

        // Links are refreshed, the pose follows links, the position and velocity are fixed, then
        // the link entries are refreshed again so they match the final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    #region 从容器中取药
    /// <summary>
    /// After the approach, the spoon takes a scene-specific amount of the first solid in the
    /// source, at most what the source holds, and the source loses that amount. It only takes
    /// anything if that solid has at least 1 g. Only the first solid found is used.
    /// </summary>
    IEnumerator GetYP()
    {
        // Waits out the 1 s approach tween started in Update.
        yield return new WaitForSeconds(1f);

        // Transform.Find needs the exact child name "RongQi", unlike the StartsWith lookups used
        // elsewhere.
        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("RongQi").position, 1f);
        LabObjectChem labObjRQ = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        for (int i = 0; i < labObjRQ.chemContainer.yp.Count; i++)
        {
            if (labObjRQ.chemContainer.yp[i].wutai == "guti")
            {
                if (labObjRQ.chemContainer.yp_zhiliang[i] >= 1f)
                {
                    YPname = labObjRQ.chemContainer.yp[i].symbol;
                    int spoonIndex = labObj.chemContainer.GetYPIndex(YPname);
                    // The amount held before the add is kept so the amount added can be measured
                    // as a difference, whether the scene adds by ml or by g.
                    float molBefore = spoonIndex == -1 ? 0f : labObj.chemContainer.yp_mol[spoonIndex];
                    // The dose depends on the scene name; unlisted scenes use AddYP_By_ml with 5.
                    if (Lab3D.currentSceneName == "timePlusSystem_Ball")
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene01")
                        labObj.chemContainer.AddYP_By_ml(YPname, 1f);
                    else if (Lab3D.currentSceneName == "timePlusSystem_Ball_en")
                        labObj.chemContainer.AddYP_By_g(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene02")
                        labObj.chemContainer.AddYP_By_g(YPname, 2.95f);
                    else if (Lab3D.currentSceneName == "ChemScene03")
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene04")
                        labObj.chemContainer.AddYP_By_g(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene05")
                        labObj.chemContainer.AddYP_By_g(YPname, 5f);
                    else if (Lab3D.currentSceneName == "ChemScene06")
                        labObj.chemContainer.AddYP_By_g(YPname, 3f);
                    else if (Lab3D.currentSceneName == "ChemScene07")
                        labObj.chemContainer.AddYP_By_g(YPname, 2f);
                    else if (Lab3D.currentSceneName == "ChemScene08")
                        labObj.chemContainer.AddYP_By_g(YPname, 2f);
                    else if (Lab3D.currentSceneName == "ChemScene09")
                        labObj.chemContainer.AddYP_By_g(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene10")
                        labObj.chemContainer.AddYP_By_g(YPname, 0.5f);
                    else if (Lab3D.currentSceneName == "ChemScene11")
                        labObj.chemContainer.AddYP_By_g(YPname, 2f);
                    else if (Lab3D.currentSceneName == "ChemScene12")
                        labObj.chemContainer.AddYP_By_g(YPname, 2f);
                    else if (Lab3D.currentSceneName == "ChemScene13")
                        labObj.chemContainer.AddYP_By_g(YPname, 1.5f);
                    else if (Lab3D.currentSceneName == "ChemScene14")
                        labObj.chemContainer.AddYP_By_g(YPname, 3f);
                    else if (Lab3D.currentSceneName == "ChemScene15")
                        labObj.chemContainer.AddYP_By_ml(YPname, 0.2f);
                    else
                        labObj.chemContainer.AddYP_By_ml(YPname, 5f);

                    // The jar loses what the spoon got, and the spoon gets no more than the jar held.
                    spoonIndex = labObj.chemContainer.GetYPIndex(YPname);
                    // Example: the spoon held 0.01, the add raises it to 0.06 (0.05 added), and
                    // the source holds 0.03; molTaken is 0.03, so the spoon ends at 0.04 and the
                    // source at 0.
                    float molTaken = Mathf.Min(labObj.chemContainer.yp_mol[spoonIndex] - molBefore, labObjRQ.chemContainer.yp_mol[i]);
                    labObj.chemContainer.yp_mol[spoonIndex] = molBefore + molTaken;
                    labObjRQ.chemContainer.yp_mol[i] -= molTaken;
                    LabRongQi.UpdateChemContainer(labObjRQ.chemContainer, 0f);
                    // With isQingLi false, only lastGet passes the scoop check in Update.
                    isQingLi = false;
                }
                break;
            }
        }

        yield return new WaitForSeconds(0.5f);

        // After 0.5 s the source shifts 0.01 in x, its rotation is zeroed and it stops being
        // kinematic; the spoon turns to z 13.
        gmeRongQi.transform.position += new Vector3(0.01f, 0f, 0f);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        labObjRQ.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0f, 0f, 13f), 0.5f);
    }

    /// <summary>
    /// Returns true at the first substance whose wutai is "guti"; an empty list, or one with no
    /// such entry, gives false. Update uses this to choose between pouring and scooping.
    /// </summary>
    private bool isHaveSolid()
    {
        bool retu = false;
        for (int mpIndex = 0; mpIndex < labObj.chemContainer.yp.Count; mpIndex++)
        {
            if (labObj.chemContainer.yp[mpIndex].wutai == "guti")
            {
                retu = true;
                break;
            }
        }
        return retu;
    }
    #endregion

    #region 向容器中倒药
    /// <summary>
    /// After the 1 s approach, particles play for 0.5 s while Update moves the substance. Then the
    /// spoon's whole content is cleared, whatever reached the target, and the spoon returns to the
    /// target's RongQi child and tilts to z 70.
    /// </summary>
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);

        // Reset before Play so the running total of this pour starts from 0.
        zhiLiang = 0f;
        PS.Play();
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);

        PS.Stop();
        PS.Clear();
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0f;
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "RongQi").transform.position, 1f);
        yield return new WaitForSeconds(0.8f);

        iTween.RotateTo(gmeObjMain, new Vector3(0f, 0f, 70f), 0.5f);
    }

    /// <summary>
    /// Starts at once, alongside the 1 s rotation tween. Particles take the carried substance's
    /// RGBA colour and live 0.1 s for prefixes 6, 7 and 8, or 0.2 s for YaoChi targets. Pouring
    /// lasts 1 s, so at one mass per second the transfer reaches about the full mass, with zhiLiang
    /// capping it.
    /// </summary>
    IEnumerator DelYPToShaoBei()
    {
        zhiLiang = 0f;
        PS.Play();
        if (labObj.chemContainer.GetYPIndex(YPname) != -1)
        {
            ChemYP ypTemp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(ypTemp.color_R, ypTemp.color_G, ypTemp.color_B, ypTemp.color_A);
        }
        if (gmeRongQi.name.StartsWith(CanAddYPByYC[6])
            || gmeRongQi.name.StartsWith(CanAddYPByYC[7])
            || gmeRongQi.name.StartsWith(CanAddYPByYC[8]))
        {
            PS.startLifetime = 0.1f;
        }
        else
        {
            PS.startLifetime = 0.2f;
        }
        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        YPZhiLiangInYC = 0f;
        iTween.RotateTo(gmeObjMain, new Vector3(0f, 0f, 70f), 1f);
        // Whatever remains in the spoon is cleared after the pour.
        labObj.chemContainer.ClearYP();
    }

    #endregion
}
