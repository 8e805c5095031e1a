/*
 * Runs a lab spoon in the chemistry scene. Awake registers the spoon with Lab3D as a LabObjectChem
 * that carries its own small container, and Start sets that container's mesh and volume steps.
 * Update tracks what the held spoon touches and shows a preview copy at that container. On release
 * it starts a scoop or a pour, using the isAddYP and isDelYP flags set while the spoon was held.
 * The started coroutines move the spoon, fill ypInYC from a supply container, or run the particle
 * system. While the particles play, Update moves the recorded masses into the target container and
 * LateUpdate removes stray particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class chm_zenvano_YaoChi_S : MonoBehaviour
{
	GameObject gmeObjMain;//药匙主体
    LabObjectChem labObj;//此对象的LabObject
    GameObject gmeBody;//药匙主体网格物体，用于设置阴影
    GameObject gmeChild;//药匙子对象
    public ParticleSystem PS;//倾倒药品时的粒子系统
    string YPname;//用药匙取出的药品名
    float YPZhiLiangInYC;//记录药匙中的药品质量
    bool isAddYP;//是否从容器中取药品的标识位
    bool isDelYP;//是否把药匙中的药品倒出的标识位
    GameObject gmeRongQi;//碰撞到的容器对象
    LabObjectChem labAddYPByYC;//碰撞到的容器的LabObject
    GameObject gmeLiquidMesh;//记录液体Mesh物体
    GameObject gmeGasMesh;//记录气体Mesh物体
    GameObject gmeSolidMesh;//记录容器中固体物体Mesh（粉末化状态）
    GameObject gmeSolidMeshFenMo;//记录容器中固体粉末物体
    /// <summary>
    /// Awake fills all ten slots by looking up children whose names start with one prefix followed
    /// by the digits 0 to 9.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];//记录容器中固体块物体
    bool isFirstChangePosition = false;//药匙第一次是否碰撞到了容器的标识位
    /// <summary>
    /// The index matters in Update: a match at index 5 is the only target for scooping, and indices
    /// 0, 6, 7 and 8 take the upright drop path. Index 1 is also used for the washing message, the
    /// flip test and the container-return tilt.
    /// </summary>
    string[] CanAddYPByYC = new string[9];//药匙可以碰撞的对象名前缀的数组
    GameObject Controller_right;
    GameObject Controller_left;
    GameObject YaoChiInChild;//玩家拿着的VR药匙
    public GameObject CollideByYaoChi;//碰撞到的对象
    bool isFirstChose = false;//是否第一次选择药匙
    public bool isNeedQingXie = false;//是否需要清洗
    /// <summary>
    /// Keys come from dicKey++ starting at 0, so they stay 0..Count-1. Update depends on that when
    /// it reads ypInYC[a] for a &lt; Count, which means dicKey must be reset whenever the
    /// dictionary is cleared.
    /// </summary>
    Dictionary<int, KeyValuePair<string, float>> ypInYC = new Dictionary<int, KeyValuePair<string, float>>();//药匙里的药品记录字典，int：字典Key；KeyValuePair<string,float>：string：药匙里的药品名；float：药品质量
    int dicKey;//字典计数
    /// <summary>
    /// Total grams taken in one scoop, split among the supply's solids by volume share in GetYP.
    /// </summary>
    public float GetYPZhiLiang;//每次取药的质量

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
	{
        //获取药匙主体对象
        gmeObjMain = gameObject;
        // Renaming with a shared counter makes the name unique, so later name lookups and prefix
        // tests find this spoon and not a copy.
        gmeObjMain.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54308) + Lab3D.ObjNameNO++;
        //药匙可以碰撞的物体名称保存下来用于判断是否可以取药。
        CanAddYPByYC[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966);
        CanAddYPByYC[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        CanAddYPByYC[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(41314);
        CanAddYPByYC[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54326);
        CanAddYPByYC[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28860);
        CanAddYPByYC[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34368);
        CanAddYPByYC[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988);
        CanAddYPByYC[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540);
        CanAddYPByYC[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294);
        //获取主体网格物体
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30992));
        //获取药匙子对象
        gmeChild = gmeObjMain.transform.GetChild(0).gameObject;
        //获取玩家拿着的VR药匙
        YaoChiInChild = Lab3D.GetChildGameObjectByName(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85526));
        //VR药匙一开始不激活显示
        YaoChiInChild.SetActive(false);
        //玩家拿着的VR药匙与其父对象断开
        YaoChiInChild.transform.SetParent(null);
        //粒子系统初始为停止状态
        PS.Stop();
        //获取液体、气体、固体的网格物体
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // Looks up each numbered child as the prefix plus the digit 0 to 9, so a child numbered 10
        // or higher is never picked up.
        for (int a = 0; a < 10; a++)
        {
            gmeSolidMeshKeLi[a] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + a);
        }
        //创建LabObject的派生类LabObjectChem
        labObj = new LabObjectChem();
        //设置主体对象
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85542);
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54396);
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        //设置物理效果
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        //设置移动最小范围
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x,
            Lab3D.labScene.desktopMin.y + 0.003f,
            Lab3D.labScene.desktopMin.z);
        //设置移动最大范围
        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z);
        //添加连接属性
        Lab3D.LinkToProperty linkToProp = new Lab3D.LinkToProperty();
        // Link property that other objects can attach to; its linkNameSW uses the same prefix as
        // CanAddYPByYC[1].
        linkToProp.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        linkToProp.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkToProp.position = gameObject.transform.position;
        linkToProp.xRevType = 1;
        linkToProp.yRevType = 1;
        linkToProp.zRevType = 1;
        linkToProp.rangeMin = new Vector3(0, 0, 0);
        linkToProp.isCheckByColliderTrigger = false;
        // UpdateLinkToPropertys keeps this entry's position equal to the spoon's position every
        // frame.
        labObj.linkToPropertys.Add(linkToProp);
        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54396));
        //创建菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20378);
        labObj.labMenu.iMenuState[0] = 2;
        //将此LabObject添加到labObjs里集中管理。
        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
	{
        //设置容器网格的半径分段参数
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6f;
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
        //初始化容器的网格数据
        labObj.labRongQi.CreatInitMesh(true, true, true);
        //设置容器网格的体积分段参数
        labObj.labRongQi.HVCount = 6;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int a = 0;
        labObj.labRongQi.HVStep[a, 0] = 0.0013f;
        labObj.labRongQi.HVStep[a, 1] = 0.3f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.002f;
        labObj.labRongQi.HVStep[a, 1] = 0.6f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.003f;
        labObj.labRongQi.HVStep[a, 1] = 1.5f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.0035f;
        labObj.labRongQi.HVStep[a, 1] = 2.7f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.0042f;
        labObj.labRongQi.HVStep[a, 1] = 4.2f;
        a++;
        labObj.labRongQi.HVStep[a, 0] = 0.0045f;
        labObj.labRongQi.HVStep[a, 1] = 6.5f;
        a++;
        //最大容积
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);
        //粒子系统初始为停止状态
        PS.Stop();
        PS.Clear();
        //恢复位置
        labObj.gmeObj.transform.position = labObj.position0;
        //恢复角度
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        //恢复形状
        labObj.gmeObj.transform.localScale = labObj.scale0;
        //设置物理效果
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
		//设置移动、旋转约束
		Lab3D.FixPosition(labObj);
		//设置速度约束
		Lab3D.FixVelocity(labObj);
        //更新连接关系
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // One manual Update call draws the contents, computes the mass and applies the constraints
        // before the first real frame.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        //若粒子系统处于运行状态，则开始修正那些穿透容器的粒子。
        if (PS.isPlaying)
            FenMoXiuZhengInRongQi(PS, gmeRongQi);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        //iTween动画进行中时设为默认层
        if (GetComponent<iTween>() != null)
            gmeObjMain.layer = 0;

        //VR模式下查找左右手柄VR控制器
        if (CameraMain_S.IsVR && Controller_right == null && Controller_left == null)
        {
            Controller_left = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85610));
            Controller_right = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85648));
        }

        //药匙被玩家拿着时
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
            && Lab3D.mouseState == 1)
        {
            if (isFirstChose)
            {
                gmeObjMain.transform.eulerAngles = new Vector3(0, 0, 80);
                isFirstChose = false;
            }

            LabObjectChem labx = null;
            if (CollideByYaoChi != null)
            {
                // Acts only when the collided object is in Lab3D.Players, and the break at the end
                // handles just the first match.
                foreach (GameObject player in Lab3D.Players)
                {
                    if (CollideByYaoChi != player)
                        continue;

                    //判断碰撞物体是否为可以取药的对象
                    bool isCanGetYP = false;
                    // The first matching prefix wins. A name that also starts with the excluded
                    // prefix never qualifies, so labx stays null and isCanGetYP stays false.
                    for (int g = 0; g < CanAddYPByYC.Length; g++)
                    {
                        if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[g])
                            && !CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85688)))
                        {
                            labx = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                            isCanGetYP = true;
                            break;
                        }
                    }

                    // A sealed container, or an object that failed the prefix test, falls to the
                    // else branch, which cancels any pending scoop or pour.
                    if (isCanGetYP && !labx.chemContainer.isMiFeng)
                    {
                        // A spoon holding any solid can only pour. A spoon holding no solid can
                        // only scoop, and only from a container matching prefix 5.
                        if (isHaveSolid())
                        {
                            //药匙中有固体，准备倒出
                            if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966))
                                || CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988))
                                || CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
                                || CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
                            {
                                //容器竖直时才可倒入
                                if (Math.Abs(CollideByYaoChi.transform.localEulerAngles.z) <= 0.01f)
                                {
                                    Vector3 posRongQi = CollideByYaoChi.transform.position;
                                    Vector3 posYaoChi;
                                    if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
                                    {
                                        // Scales the preview height with the named child's x scale
                                        // against 0.513. For example, a scale of 1.026 gives k =
                                        // 2, a y offset of 0.24 above the container, and x set
                                        // 0.013 to the left.
                                        float k = CollideByYaoChi.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)).localScale.x / 0.513f;
                                        posYaoChi = new Vector3(posRongQi.x - 0.013f, k * 0.12f + posRongQi.y, 0f);
                                    }
                                    else if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988)))
                                    {
                                        posYaoChi = new Vector3(posRongQi.x - 0.013f, posRongQi.y + 0.02f, 0f);
                                    }
                                    else if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
                                    {
                                        posYaoChi = new Vector3(posRongQi.x - 0.013f, posRongQi.y + 0.04f, 0f);
                                    }
                                    else
                                    {
                                        posYaoChi = new Vector3(posRongQi.x - 0.013f, posRongQi.y + 0.02f, 0f);
                                    }
                                    labAddYPByYC = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                                    YaoChiInChild.transform.position = posYaoChi;
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                                    YaoChiInChild.SetActive(true);
                                    isDelYP = true;
                                    isFirstChangePosition = true;
                                    gmeRongQi = CollideByYaoChi;
                                }
                            }
                            else if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838))
                                && Mathf.Abs(CollideByYaoChi.transform.rotation.z) < 0.01f
                                && isNeedQingXie)
                            {
                                //显示需要清洗的提示信息
                                GameObject gmeMessage = Lab3D.GetChildGameObjectByName(
                                    GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)),
                                    JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28428));
                                if (gmeMessage == null)
                                {
                                    //创建消息预设体
                                    gmeMessage = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28532))) as GameObject;
                                    //绑定消息预设体的父对象
                                    gmeMessage.transform.SetParent(GameObject.Find(
                                        JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)).transform);
                                }
                                //设置消息预设体的信息
                                gmeMessage.GetComponent<_Message_S>().
                                ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85712), 0);
                            }
                            else
                            {
                                //药匙移至容器口
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(
                                    CollideByYaoChi,
                                    JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014)).transform.position;
                                gmeRongQi = CollideByYaoChi;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                                isFirstChangePosition = true;
                                //根据容器的倾斜状态设置药匙的朝向
                                if (labx.labRongQi.isQingDao
                                    || (labx.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838))
                                        && labx.gmeObj.transform.localEulerAngles.z <= 90f))
                                {
                                    YaoChiInChild.transform.localEulerAngles =
                                        new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                                }
                                else
                                {
                                    YaoChiInChild.transform.localEulerAngles =
                                        new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                                }
                                isDelYP = true;
                                YaoChiInChild.SetActive(true);
                            }
                        }
                        else if (CollideByYaoChi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(34368)))
                        {
                            //药匙为空，从药品瓶中取药
                            YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(
                                CollideByYaoChi,
                                JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014)).transform.position;
                            YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70);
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
                //离开容器后复位
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                YaoChiInChild.SetActive(false);
            }
        }
        else
        {
            // When the spoon is not held, only the preview is hidden. The flags are kept, so the
            // release block below still sees them.
            YaoChiInChild.SetActive(false);
        }

        //玩家松开药匙后执行取药或倒药
        if (Lab3D.mouseState == 0)
        {
            //从药品瓶中取药
            if (isAddYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                // Lifts and tilts the supply container and makes it kinematic. Moving back along
                // x, leveling, and clearing kinematic happen in GetYP after its waits.
                gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0f);
                gmeRongQi.transform.eulerAngles = new Vector3(0, 0, -20);
                LabObjectChem labYP = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
                labYP.isKinematic = true;
                // The spoon moves over 1 s, and the coroutine started next waits that long before
                // reaching into the container.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1f);
                StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54422));
                isAddYP = false;
            }
            //把药匙中的药品倒出
            if (isDelYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                if (gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
                {
                    // Upright drop targets: the spoon tips to -40 on x over 1 s before the
                    // particles are played.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40,
                        gmeObjMain.transform.localEulerAngles.y,
                        gmeObjMain.transform.localEulerAngles.z), 1f);
                    StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54436));
                }
                else
                {
                    // Stops short of the container center along the spoon-to-container line. For a
                    // cut plane y of 0.02, the spoon ends 0.025 back from the container position.
                    Vector3 dir = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    LabObjectChem labRongQi = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position
                        - dir.normalized * (0.005f + labRongQi.labRongQi.cutPlanePosition.y), 1f);
                    StartCoroutine(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54468));
                }
                isDelYP = false;
            }
        }

        //倾倒过程中把药匙中的药品转移到容器里
        if (PS.isPlaying)
        {
            isFirstChangePosition = false;
            for (int a = 0; a < ypInYC.Count; a++)
            {
                // Computed per entry, so with two entries the spoon's Rotate calls below run twice
                // per frame and it turns twice as fast.
                bool isYPPing = gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
                    || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294));
                labAddYPByYC.chemContainer.AddYP_By_g(ypInYC[a].Key, ypInYC[a].Value * Time.deltaTime);
                labObj.chemContainer.AddYP_By_g(ypInYC[a].Key, -Time.deltaTime * ypInYC[a].Value);
                if (!isYPPing)
                {
                    // Tilt direction follows the container's z angle, so the spoon turns toward
                    // the side the container leans.
                    if (gmeRongQi.transform.eulerAngles.z < 90f)
                        gmeObjMain.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
                    else
                        gmeObjMain.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);

                    if (gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
                    {
                        //容器逐渐回到竖直状态
                        Vector3 angles_rq = gmeRongQi.transform.eulerAngles;
                        // Turns a tilted container back toward upright at 95 degrees per second
                        // and snaps it to zero once the quaternion z is under 0.03.
                        if (angles_rq.z < 90f)
                            gmeRongQi.transform.Rotate(new Vector3(0, 0, -95) * Time.deltaTime);
                        else if (angles_rq.z > 90f)
                            gmeRongQi.transform.Rotate(new Vector3(0, 0, 95) * Time.deltaTime);
                        if (Mathf.Abs(gmeRongQi.transform.rotation.z) < 0.03f)
                            gmeRongQi.transform.eulerAngles = Vector3.zero;
                        //记录容器角度
                        angles_rq = gmeRongQi.transform.eulerAngles;
                        // Stores a signed whole angle. An angle of 30 stays 30, and 350 becomes
                        // -10. Values above 95 are read as negative tilts.
                        if (angles_rq.z >= 0f && angles_rq.z <= 95f)
                            labAddYPByYC.intDates[0] = (int)Mathf.Round(angles_rq.z);
                        if (angles_rq.z > 95f && angles_rq.z <= 360f)
                            labAddYPByYC.intDates[0] = (int)Mathf.Round(angles_rq.z - 360f);
                        // Sets the spoon to the container angle plus 90, which replaces the Rotate
                        // done earlier this frame.
                        gmeObjMain.transform.eulerAngles = gmeRongQi.transform.eulerAngles + new Vector3(0, 0, 90);
                    }
                    else
                    {
                        if (gmeRongQi.transform.eulerAngles.z < 90f)
                            gmeObjMain.transform.Rotate(new Vector3(40, 0, 0) * Time.deltaTime);
                        else
                            gmeObjMain.transform.Rotate(new Vector3(-40, 0, 0) * Time.deltaTime);
                    }
                }
            }
        }

        //设置阴影
        if (Lab3D.isAlwaysShowShadow
            || gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        //绘制药匙中的药品
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);
        //计算质量
        labObj.mass = 0f;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
            labObj.mass = rb.mass;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        // Adds the mass of each object linked to the spoon, except one that is being dragged on
        // the held layer.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labLinkBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1
                || labLinkBy.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
                labObj.mass += labLinkBy.mass;
        }
        //更新连接关系
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
		//设置移动、旋转约束
        Lab3D.FixPosition(labObj);
		//设置速度约束
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator GetYP()
    {
        // Waits for the 1 s MoveTo started in Update before reaching into the supply container.
        yield return new WaitForSeconds(1f);
        //药匙移至药品瓶口
        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014)).position, 1f);
        LabObjectChem labYP = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        //取出药品瓶中的固体药品
        for (int a = 0; a < labYP.chemContainer.yp.Count; a++)
        {
            if (labYP.chemContainer.yp[a].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
            {
                // Overwritten on each solid, so after the loop YPname is the last solid's symbol,
                // and DelYPToShaoBei colors its particles by that name.
                YPname = labYP.chemContainer.yp[a].symbol;
                float zhiLiang = GetYPZhiLiang * (labYP.chemContainer.yp_tiji[a] / labYP.chemContainer.all_guti_tiji);
                //记录药匙中的药品
                ypInYC.Add(dicKey++, new KeyValuePair<string, float>(YPname, zhiLiang));
                //药匙中添加药品
                labObj.chemContainer.AddYP_By_g(YPname, zhiLiang);
                //扣除药品瓶中相应物质的质量
                labYP.chemContainer.yp_zhiliang[a] -= zhiLiang;
                LabRongQi.UpdateChemContainer(labYP.chemContainer, 0f);
            }
        }
        yield return new WaitForSeconds(0.5f);
        //药品瓶复位
        gmeRongQi.transform.position += new Vector3(0.01f, 0f, 0f);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        labYP.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelYP()
    {
        // Waits for the 1 s tilt started in Update, then plays tiny particles for 1 s while Update
        // transfers the recorded masses.
        yield return new WaitForSeconds(1f);
        PS.Play();
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(1f);
        PS.Stop();
        PS.Clear();
        //清空药匙中的药品
        labObj.chemContainer.ClearYP();
        dicKey = 0;
        ypInYC.Clear();
        YPZhiLiangInYC = 0f;
        // Returns the spoon to the container mouth, then sets it back to the 70-degree rest tilt.
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014)).transform.position, 1f);
        yield return new WaitForSeconds(0.8f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelYPToShaoBei()
    {
        // Plays at once, while the 1 s MoveTo from Update is still running, so the pour overlaps
        // the approach.
        PS.Play();
        //粒子颜色取药品的颜色
        if (labObj.chemContainer.GetYPIndex(YPname) != -1)
        {
            ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
        }
        // The three named container types get a 0.1 s particle lifetime; all others get 0.2 s.
        if (gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29988))
            || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39540))
            || gmeRongQi.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
            PS.startLifetime = 0.1f;
        else
            PS.startLifetime = 0.2f;
        yield return new WaitForSeconds(1f);
        PS.Stop();
        PS.Clear();
        //清空药匙中的药品记录
        dicKey = 0;
        ypInYC.Clear();
        YPZhiLiangInYC = 0f;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1f);
        labObj.chemContainer.ClearYP();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    bool isHaveSolid()
    {
        //判断里面是否存在固体
        bool r = false;
        // Linear scan that stops at the first entry whose state matches the solid string that
        // GetYP also filters on.
        for (int a = 0; a < labObj.chemContainer.yp.Count; a++)
        {
            if (labObj.chemContainer.yp[a].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
            {
                r = true;
                break;
            }
        }
        return r;
    }

    //修正那些穿透容器的粒子
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        //寻找到容器类物体的LabObject
        LabObjectChem fp = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        //记录粒子系统在容器局部坐标系中的坐标
        Vector3 rqposLocal = fp.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The buffer is sized from particleCount, and GetParticles returns how many live particles
        // it filled.
        ParticleSystem.Particle[] pts = new ParticleSystem.Particle[ps.particleCount];
        var count = ps.GetParticles(pts);
        int idx = 0;
        float wy;
        //遍历活的那些粒子
        while (idx < count)
        {
            //获取其局部坐标
            Vector3 ppLocal = fp.gmeObj.transform.InverseTransformPoint(pts[idx].position);
            float yy = ppLocal.y;
            // While the container is pouring, any particle outside every container is removed.
            // Otherwise only particles below the emitter's local height are removed.
            if (fp.labRongQi.isQingDao)
            {
                //不在任何容器中的粒子提前死亡
                if (LabRongQi.WorldPositionInWitchRongQi(pts[idx].position, out wy) == null)
                {
                    // Zero lifetime removes the particle, and moving it far away keeps it from
                    // drawing this frame.
                    pts[idx].position = new Vector3(0, 0, 10000f);
                    pts[idx].remainingLifetime = 0.0f;
                }
            }
            else if (yy < rqposLocal.y)
            {
                //低于粒子系统的粒子提前死亡
                pts[idx].position = new Vector3(0, 0, 1000f);
                pts[idx].remainingLifetime = 0.0f;
            }
            idx++;
        }
        //矫正那些粒子的属性
        ps.SetParticles(pts, count);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Each link property follows the spoon's current position, so objects linked to it read a
        // fresh point.
        foreach (Lab3D.LinkToProperty prop in labObj.linkToPropertys)
        {
            prop.position = labObj.gmeObj.transform.position;
        }
    }

    //此方法是连接的模型跟随此控制对象的接口。
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // A held spoon does not follow its links.
        if (gmeObjMain.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
            && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // For any other link type, a spoon with solid inside stays where it is. The return
            // ends the whole loop, not just this link. An empty spoon snaps to the link point plus
            // its offset at an 80-degree tilt.
            if (linkTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.chemContainer.all_guti_tiji > 0f)
                {
                    return;
                }
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                labObj.gmeObj.transform.eulerAngles = new Vector3(0, 0, 80);
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinkTo = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeLinkTo.transform.position.z);
            }
        }
    }
}
