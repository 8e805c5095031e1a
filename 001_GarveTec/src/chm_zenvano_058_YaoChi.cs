/*
 * Drives a scene object that scoops a solid out of one container and pours it into another,
 * showing a hidden copy of itself, YaoChiInChild, as a placement preview. Awake builds and
 * registers its LabObjectChem. Start sets up its drawing and volume tables and finds the two
 * linked LvZhi objects. While Lab3D.mouseState is 1, Update reads CollideByYaoChi and picks a take
 * or pour target. When mouseState returns to 0 it starts GetYP, DelYP or DelYPToShaoBei, and the
 * particle block in Update moves mass into labAddYPByYC while PS plays. The flags isAddYP, isDelYP
 * and isFirstChangePosition, plus gmeRongQi, carry that choice from the mouseState 1 frames to the
 * mouseState 0 frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System.Runtime.CompilerServices;

/// <summary>
/// 药匙
/// </summary>
public class chm_zenvano_058_YaoChi : MonoBehaviour
{
    /// <summary>
    /// LvZhi_1 and LvZhi_2 are set in the inspector and resolved to their LabObjectChem in Start. A
    /// pour aimed at one of them can be redirected to the other.
    /// </summary>
    public GameObject LvZhi_1;
    public GameObject LvZhi_2;
    LabObjectChem labLvZhi_1, labLvZhi_2;

    GameObject gmeObjMain;
    LabObjectChem labObj; //药匙的实验对象
    GameObject gmeBody;
    public ParticleSystem PS;

    /// <summary>
    /// YPname is set when GetYP takes a solid. It stays set after the contents are cleared, so
    /// later pours look up and add this same name.
    /// </summary>
    string YPname = ""; //添加的药品
    /// <summary>
    /// This holds the grams present when pouring began, captured once while it is 0. The particle
    /// block uses it as a rate in grams per second; DelYP and DelYPToShaoBei reset it to 0.
    /// </summary>
    float YPZhiLiangInYC; //当前药匙的原药品的质量
    bool isAddYP = false; //是否加药
    bool isDelYP = false; //是否减药
    GameObject gmeRongQi;   //容器指针
    LabObjectChem labAddYPByYC;   //药匙指针

    GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    bool isFirstChangePosition = false; //是否第一次放置时的无指针
    /// <summary>
    /// These are the name prefixes of objects this one may interact with. A collided object whose
    /// name matches none of them cancels any pending add or pour.
    /// </summary>
    string[] CanAddYPByYC = new string[7]; //该药匙可以添加的指针

    GameObject gmeChild, YaoChiInChild;

    public GameObject CollideByYaoChi = null; //靠近的容器
    [HideInInspector]
    public bool isQingLi = false; //是否已经倒入容器

    /// <summary>
    /// This is the last container a take was made from. Taking again from that same container is
    /// allowed without isQingLi being true.
    /// </summary>
    GameObject lastGet = null; //上一次获取的容器
    /// <summary>
    /// This is the running total poured into a chm_zenvano_066 target. It caps the total at
    /// YPZhiLiangInYC.
    /// </summary>
    float zhiLiang; //已倒出的药品质量

    //Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = this.gameObject;
        // Lab3D.ObjNameNO is post-incremented, so each instance gets a distinct numbered name.
        gmeObjMain.name = "Reagent Bottle" + Lab3D.ObjNameNO++;

        CanAddYPByYC[0] = "chemical/chm_zenvano_062";
        CanAddYPByYC[1] = "chemical/chm_zenvano_058";
        CanAddYPByYC[2] = "chemical/chm_zenvano_063";
        CanAddYPByYC[3] = "chemical/chm_zenvano_064";
        CanAddYPByYC[4] = "chemical/chm_zenvano_060";
        CanAddYPByYC[5] = "chemical/chm_zenvano_061";
        CanAddYPByYC[6] = "chemical/chm_zenvano_066";

        // The body renderer found here is the one whose shadow casting Update switches.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder");
        // The particle system must be idle at load, because Update treats PS.isPlaying as "a pour
        // is in progress".
        PS.Stop();

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;

        {
            //你可以修改
            labObj.name = gmeObjMain.name; //容器名称,用于储存
            labObj.parentName = string.Empty;    //父节点名称
            labObj.prefabName = "chm_zenvano_059";               //Resource里的预制体名称,用于CS储存
            labObj.type = "chm_zenvano_058";

            labObj.position0 = transform.position; //初始位置
            labObj.eulerAngles0 = transform.eulerAngles;   //初始角度
            labObj.scale0 = transform.localScale;                //初始比例

            labObj.isCastShadows = true;//开启阴影
            labObj.isRigidbody = false;  //是否启用物理
            labObj.isUseGravity = false;  //是否使用重力
            labObj.isKinematic = false;   //是否运动学
            labObj.mass = 0;

            // The lower Y limit is lifted 0.006 above the desktop so the object rests on the
            // surface rather than in it.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y+0.006f,    Lab3D.labScene.desktopMin.z); //X,Y,Z位置最小值
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y,    Lab3D.labScene.desktopMax.z); //X,Y,Z位置最大值
            labObj.limitPXType = 2; // 0:Null ; 1:Velocity; 2:Position
            labObj.limitPYType = 2; // 0:Null ; 1:Velocity; 2:Position
            labObj.limitPZType = 2; // 0:Null ; 1:Velocity; 2:Position

            Lab3D.AddTCBoxA(labObj, "chm_zenvano_058");

            labObj.isMenuEnable = true;       // 允许弹出菜单
            labObj.labMenu = new LabMenu();
            labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
            labObj.labMenu.iCount = 4;
            labObj.labMenu.strMenu = new string[] { "删除", "悬浮开", "悬浮", "移动" };
            // There is one state entry per menu string. iCount must match both arrays, which have
            // 4 entries.
            labObj.labMenu.iMenuState = new int[] { 2, 0, 0, 0 };
        }

        // Registering in Awake means the object is in Lab3D.labObjs before any Start runs. Start's
        // search for LvZhi_1 and LvZhi_2 depends on this.
        Lab3D.labObjs.Add(labObj);
    }

    //Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        gmeChild = Lab3D.GetChildGameObjectStartsWith(gameObject, "Crimp 4"); //容器顶端组件
        YaoChiInChild = Lab3D.GetChildGameObjectByName(gameObject, "YaoChi");
        YaoChiInChild.SetActive(false);
        // The preview is detached so it stays where Update places it. Update copies its pose onto
        // this object, and as a child it would move along with it.
        YaoChiInChild.transform.SetParent(null);

        foreach (LabObject tempLo in Lab3D.labObjs)
        {
            if (tempLo.gmeObj == LvZhi_1)
                labLvZhi_1 = tempLo as LabObjectChem;
            else if (tempLo.gmeObj == LvZhi_2)
                labLvZhi_2 = tempLo as LabObjectChem;
        }

        // The table has five (radius, height) rows, from 0.001/0.0041 up to 0.005/0.0135.
        // CreatInitMesh turns it into the content meshes.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6; //容器画面划分的段数
        //初始化容器数据结构,成组数据(半径,高度)
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        //第0组
        labObj.labRongQi.HRStep[0, 0] = 0.001f; //半径
        labObj.labRongQi.HRStep[0, 1] = 0.0041f; //高
        //第1组
        labObj.labRongQi.HRStep[1, 0] = 0.002f; //半径
        labObj.labRongQi.HRStep[1, 1] = 0.006f;//高
        //第2组
        labObj.labRongQi.HRStep[2, 0] = 0.003f; //半径
        labObj.labRongQi.HRStep[2, 1] = 0.0081f; //高
        //第3组
        labObj.labRongQi.HRStep[3, 0] = 0.004f; //半径
        labObj.labRongQi.HRStep[3, 1] = 0.0112f; //高
        //第4组
        labObj.labRongQi.HRStep[4, 0] = 0.005f; //半径
        labObj.labRongQi.HRStep[4, 1] = 0.0135f; //高

        labObj.labRongQi.CreatInitMesh(true, true, true); //根据数据生成绘画数据

        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        //第0组
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0.6f;
        //第1组
        labObj.labRongQi.HVStep[1, 0] = 0.003f;
        labObj.labRongQi.HVStep[1, 1] = 1.5f;
        //第2组
        labObj.labRongQi.HVStep[2, 0] = 0.0035f;
        labObj.labRongQi.HVStep[2, 1] = 2.7f;
        //第3组
        labObj.labRongQi.HVStep[3, 0] = 0.0042f;
        labObj.labRongQi.HVStep[3, 1] = 4.2f;
        //第4组
        labObj.labRongQi.HVStep[4, 0] = 0.0045f;
        labObj.labRongQi.HVStep[4, 1] = 7.5f;

        // The last volume row caps the capacity: 7.5 × 1e-06 = 7.5e-06.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        LabRongQi.initGasDX(labObj.chemContainer);

        // The object is reset to the pose saved in Awake. Rotation is cleared first so that Rotate
        // applies eulerAngles0 from identity.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Update runs once here so the contents are drawn and the mass and links are set before
        // the first frame.
        Update();
    }

    //Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // An iTween component exists only while an iTween animation is running. During that time
        // this object and its target are kept on layer 0, and ShowLine.IsResUse is raised if
        // either one is ShowLine.UseObj.
        if (transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
            if (ShowLine.UseObj == this.gameObject)
                ShowLine.IsResUse = true;
            if (gmeRongQi != null)
            {
                gmeRongQi.layer = 0;
                if (ShowLine.UseObj == gmeRongQi)
                    ShowLine.IsResUse = true;
            }
        }

        // Target selection happens only when this object is on the Default layer and
        // Lab3D.mouseState is 1.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            // A Y rotation within 0.1° of 90 is snapped back to zero.
            if (Mathf.Abs(transform.eulerAngles.y - 90) < 0.1f)
                transform.localEulerAngles = Vector3.zero;

            LabObjectChem labCollide = null;
            if (CollideByYaoChi != null)
            {
                // The collided object counts only if it is one of Lab3D.Players. The break at the
                // end stops the loop after the first match.
                foreach (GameObject item in Lab3D.Players)
                {
                    if (CollideByYaoChi.transform != item.transform)
                        continue;

                    bool isCanAdd = false;
                    for (int i = 0; i < CanAddYPByYC.Length; i++)
                    {
                        if (CollideByYaoChi.name.StartsWith(CanAddYPByYC[i]))
                        {
                            labCollide = Lab3D.FindLabObjectByGameObject(CollideByYaoChi) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }

                    if (!isCanAdd)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                    }
                    else if (!labCollide.chemContainer.isMiFeng)
                    {
                        // When this object holds a solid it prepares to pour. Otherwise it can
                        // only take, and only from a chm_zenvano_061 container.
                        if (isHaveSolid()) //药匙里有固体,准备倒出
                        {
                            if (CollideByYaoChi.name.StartsWith("chemical/chm_zenvano_062") || CollideByYaoChi.name.StartsWith("chemical/chm_zenvano_066"))
                            {
                                // The 062 and 066 targets accept a pour only while their local Z
                                // rotation is level, within 0.01°.
                                if (Mathf.Abs(CollideByYaoChi.transform.localEulerAngles.z) <= 0.01f)
                                {
                                    Vector3 pos = Vector3.zero;
                                    if (CollideByYaoChi.name.StartsWith("chemical/chm_zenvano_062"))
                                    {
                                        Vector3 temp = CollideByYaoChi.transform.Find("chemical/chm_zenvano_062").localScale;
                                        float x = temp.x / 0.513f;
                                        // The height offset grows with the target child's X scale.
                                        // For example, a scale of 0.513 gives x = 1, so the
                                        // preview sits 0.12 above the target and 0.013 to its
                                        // left.
                                        pos = new Vector3(CollideByYaoChi.transform.position.x - 0.013f, x * 0.12f + CollideByYaoChi.transform.position.y, 0);
                                    }
                                    else if (CollideByYaoChi.name.StartsWith("CSZS"))
                                    {
                                        pos = new Vector3(CollideByYaoChi.transform.position.x - 0.013f, CollideByYaoChi.transform.position.y + 0.02f, 0);
                                    }
                                    else
                                    {
                                        pos = new Vector3(CollideByYaoChi.transform.position.x - 0.013f, CollideByYaoChi.transform.position.y + 0.05f, 0);
                                    }
                                    YaoChiInChild.transform.position = pos;
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 15);
                                    YaoChiInChild.SetActive(true);
                                    isDelYP = true;
                                    isFirstChangePosition = true;
                                    gmeRongQi = CollideByYaoChi;
                                }
                            }
                            else
                            {
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "finalRongQi").transform.position - new Vector3(0, 0.02f, 0);
                                gmeRongQi = CollideByYaoChi;
                                isFirstChangePosition = true;
                                // If the target is tipped over, or is another chm_zenvano_058
                                // tilted no more than 90° about Z, the preview is mirrored with Y
                                // at 180. Otherwise its Z follows the target's tilt plus 90.
                                if (labCollide.labRongQi.isQingDao ||
                                    (labCollide.gmeObj.name.StartsWith("chemical/chm_zenvano_058") && labCollide.gmeObj.transform.localEulerAngles.z <= 90))
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                                }
                                else
                                {
                                    YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                                }
                                isDelYP = true;
                                YaoChiInChild.SetActive(true);
                            }
                        }
                        else if (CollideByYaoChi.name.StartsWith("chemical/chm_zenvano_061")) //可取药的容器
                        {
                            // Taking is allowed only after isQingLi is set, or from the same
                            // container as the previous take. Otherwise a warning is shown once,
                            // while the panel is not already open.
                            if (isQingLi || lastGet == CollideByYaoChi)
                            {
                                YaoChiInChild.transform.position = Lab3D.GetChildGameObjectStartsWith(CollideByYaoChi, "finalRongQi").transform.position;
                                YaoChiInChild.transform.localEulerAngles = new Vector3(0, 0, 70);
                                YaoChiInChild.SetActive(true);
                                isAddYP = true;
                                isFirstChangePosition = true;
                                gmeRongQi = CollideByYaoChi;
                            }
                            else if (!WaringMessage._instance.waringPanel.activeSelf)
                            {
                                WaringMessage._instance.ShowMessageTiShi("请先清洗药匙");
                            }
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
                Lab3D.isMouseCtrlButton = false;
                YaoChiInChild.SetActive(false);
            }
        }
        else
        {
            YaoChiInChild.SetActive(false);
        }

        // The action chosen while mouseState was 1 runs once when mouseState is 0. Each flag is
        // cleared after use so the coroutine starts only once.
        if (Lab3D.mouseState == 0)
        {
            if (isAddYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;
                // The source container is raised and tilted to -20° and made kinematic for the
                // take. GetYP later undoes the X shift and the tilt.
                gmeRongQi.transform.position += new Vector3(-0.01f, 0.02f, 0);
                gmeRongQi.transform.eulerAngles = new Vector3(0, 0, -20);
                LabObjectChem labRongQiObj = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
                labRongQiObj.isKinematic = true;
                lastGet = gmeRongQi;
                Vector3 diff = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // The move stops 0.008 short of the container's origin, along the line from this
                // object to it.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - diff.normalized * 0.008f, 1);

                StartCoroutine("GetYP");
                isAddYP = false;
            }

            if (isDelYP)
            {
                gmeObjMain.transform.position = YaoChiInChild.transform.position;
                gmeObjMain.transform.eulerAngles = YaoChiInChild.transform.eulerAngles;

                // This redirects the pour between the two linked objects, based on the isCaiJian
                // state of the first one. It assumes both were found in Start and that LvZhi_1 has
                // chm_zenvano_058_isCJ.
                if (gmeRongQi == LvZhi_1 && labLvZhi_2.linkedBys.Count > 0 && LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
                {
                    gmeRongQi = LvZhi_2;
                }
                else if (gmeRongQi == LvZhi_2 && labLvZhi_2.linkedBys.Count > 0 && !LvZhi_1.GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
                {
                    gmeRongQi = LvZhi_1;
                }

                // For a LengNingGuan target with chm_zenvano_067, half the target's solidV times
                // 0.52 is added to its "inner" child, and the pour is aimed at that child. For
                // example, solidV 2 gives 1 × 0.52 = 0.52 ml. With no solid, the pour falls back
                // to the target itself.
                if (gmeRongQi.name.StartsWith("LengNingGuan") && YPname == "chemical/chm_zenvano_067")
                {
                    float solidV = (Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem).labRongQi.solidV / 2f;
                    if (solidV > 0)
                    {
                        labAddYPByYC = Lab3D.FindLabObjectByGameObject(Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "inner")) as LabObjectChem;
                        labAddYPByYC.chemContainer.AddYP_By_ml(YPname, solidV * 0.52f);
                    }
                    else
                    {
                        labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                    }
                }
                else
                {
                    labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                }

                // The 062 and 066 targets are poured into by rotating in place to -40° X. Every
                // other target is approached first and then poured into by DelYP.
                if (gmeRongQi.name.StartsWith("chemical/chm_zenvano_062") || gmeRongQi.name.StartsWith("chemical/chm_zenvano_066"))
                {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1);
                    StartCoroutine("DelYPToShaoBei");
                }
                else
                {
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position, 1);
                    StartCoroutine("DelYP");
                }
                isDelYP = false;
            }
        }

        // Mass is transferred only while the particles play. Clearing isFirstChangePosition stops
        // the cancel branch from firing during the pour.
        if (PS.isPlaying)
        {
            isFirstChangePosition = false;
            if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
            }
            LabRongQi.SendYaoPin("chemical/chm_zenvano_033", labObj.chemContainer, null, 1.5f * Time.deltaTime);

            // At YPZhiLiangInYC grams per second, the 1-second play in DelYPToShaoBei moves
            // roughly the whole amount into a chm_zenvano_062 target.
            if (gmeRongQi.name.StartsWith("chemical/chm_zenvano_062"))
            {
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
            }
            else if (gmeRongQi.name.StartsWith("chemical/chm_zenvano_066"))
            {
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
                LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);
                zhiLiang += YPZhiLiangInYC * Time.deltaTime;
                // The overshoot is taken back. For example, with 3 g held and 1.2 g added per
                // frame, the totals go 1.2, 2.4, 3.6, and then -0.6 g is added, leaving exactly 3
                // g.
                if (zhiLiang > YPZhiLiangInYC)
                {
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC - zhiLiang);
                    zhiLiang = YPZhiLiangInYC;
                }
            }
            else
            {
                // The rate is doubled to match DelYP's 0.5-second play. This object keeps tipping
                // at 70°/s, in a direction that depends on whether the target's Z angle is under
                // 90.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2);
                if (gmeRongQi.transform.eulerAngles.z < 90)
                    gmeObjMain.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);
                else
                    gmeObjMain.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
            }
        }

        // Shadows are cast only on the Default layer, unless Lab3D.isAlwaysShowShadow forces them
        // on.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else //最前面图层显示，关闭阴影
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        //计算质量
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
            labObj.mass = rb.mass;
        // The contents' all_zhi_liang is scaled by 0.001 and added to the rigidbody mass, less
        // all_fuli.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkBy in labObj.linkedBys)
        {
            LabObject linkObj = Lab3D.FindLabObjectByGuid(linkBy.linkByGuid);
            // A linked object on the Default layer adds no mass while mouseState is 1.
            if (Lab3D.mouseState == 1 && linkObj.gmeObj.layer == LayerMask.NameToLayer("Default"))
                continue;
            labObj.mass += linkObj.mass;
        }

        // The link properties are refreshed both before and after the position fixes. This way
        // linked objects see the pose both before and after it is clamped.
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
    /// 开始取药
    /// </summary>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator GetYP()
    {
        // The wait matches the 1-second MoveTo started in Update, so the scoop begins only after
        // the approach ends.
        yield return new WaitForSeconds(1f);

        iTween.MoveTo(gmeObjMain, gmeRongQi.transform.Find("finalRongQi").position, 1);
        LabObjectChem labRongQiObj = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;
        for (int i = 0; i < labRongQiObj.chemContainer.yp.Count; i++)
        {
            // Only the first solid entry is considered. The loop breaks there even when less than
            // 1 g is present, in which case nothing is taken.
            if (labRongQiObj.chemContainer.yp[i].wutai == "solid")
            {
                YPname = labRongQiObj.chemContainer.yp[i].symbol;
                if (labRongQiObj.chemContainer.yp_zhiliang[i] >= 1)
                {
                    // 添加药品
                    float taken = 3f;
                    if (YPname == "chemical/chm_zenvano_067")
                        taken = 4f;
                    else if (YPname == "chemical/chm_zenvano_068")
                        taken = 4f;
                    else if (YPname == "chemical/chm_zenvano_069")
                        taken = 5f;
                    // The take is capped by what the container holds. For example, a container
                    // with 2.5 g of a substance whose default is 3 g gives up 2.5 g.
                    taken = Mathf.Min(taken, labRongQiObj.chemContainer.yp_zhiliang[i]);
                    labObj.chemContainer.AddYP_By_g(YPname, taken);

                    // The same mass that was put on the spatula above is taken off the jar, so
                    // the jar's moles and the spatula's grams are kept in step.
                    labRongQiObj.chemContainer.yp_mol[i] -= taken / labRongQiObj.chemContainer.yp[i].fenziliang;
                    LabRongQi.UpdateChemContainer(labRongQiObj.chemContainer, 0);
                    // Emptying happens through ClearYP in DelYP and DelYPToShaoBei. isQingLi is
                    // cleared here and is not set again within this class.
                    isQingLi = false;
                }
                break;
            }
        }

        yield return new WaitForSeconds(0.5f);
        // This reverses the -0.01 X shift and the -20° tilt applied in Update before the take.
        // After that the container is given back to physics.
        gmeRongQi.transform.position += new Vector3(0.01f, 0, 0);
        gmeRongQi.transform.eulerAngles = Vector3.zero;
        labRongQiObj.isKinematic = false;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator DelYP()
    {
        yield return new WaitForSeconds(1f);

        // The running total is reset so the 066 cap in Update starts from zero.
        zhiLiang = 0;
        PS.Play();
        if (labObj.chemContainer.GetYPIndex(YPname) != -1)
        {
            ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            // The particles take the held substance's RGBA colour when it is still listed.
            PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
        }
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);

        PS.Stop();
        PS.Clear();
        // The contents are cleared once the 0.5-second pour ends. Update has already added the
        // matching mass to the target during that time.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;
        Vector3 diff = gmeRongQi.transform.position - gmeObjMain.transform.position;
        // The move backs off along the approach line by 0.04 times this object's X scale from the
        // target's finalRongQi point.
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "finalRongQi").transform.position - diff.normalized * 0.04f * gmeObjMain.transform.localScale.x, 1);
        yield return new WaitForSeconds(0.8f);

        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 0.5f);
    }

    /// <summary>
    /// 将药匙中的药品倒入容器
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    IEnumerator DelYPToShaoBei()
    {
        zhiLiang = 0;
        yield return new WaitForSeconds(0.1f);

        PS.Play();
        if (labObj.chemContainer.GetYPIndex(YPname) != -1)
        {
            ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
        }
        if (gmeRongQi.name.StartsWith("chemical/chm_zenvano_066"))
        {
            // The shorter particle lifetime applies only to chm_zenvano_066 targets.
            PS.startLifetime = 0.1f;
        }
        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 70), 1);
        // This object is emptied after its 1-second pour. Clearing YPZhiLiangInYC first makes the
        // next pour capture a fresh amount.
        labObj.chemContainer.ClearYP();
    }

    /// <summary>
    /// 药匙中是否有固体
    /// </summary>
    bool isHaveSolid()
    {
        // The method returns true at the first solid entry, and false for an empty list.
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "solid")
                return true;
        }
        return false;
    }

    //修正在容器的位置
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        // The local labObj here is the other object's record, and it hides the field of the same
        // name.
        LabObjectChem labObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        ParticleSystem.Particle[] m_Particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(m_Particles);
        for (int i = 0; i < count; ++i)
        {
            Vector3 localPos = labObj.gmeObj.transform.InverseTransformPoint(m_Particles[i].position); //世界坐标转本地坐标
            float posY = localPos.y;

            // For a tipped-over container, particles that are outside every container are removed.
            // Otherwise, particles below the first radius value in the container's local Y are
            // removed. In both cases the particle is moved far away with no lifetime left.
            if (labObj.labRongQi.isQingDao)
            {
                float height;
                if (LabRongQi.WorldPositionInWitchRongQi(m_Particles[i].position, out height) == null)
                {
                    m_Particles[i].position = new Vector3(0, 0, 10000);
                    m_Particles[i].remainingLifetime = 0;
                }
            }
            else
            {
                if (posY < labObj.labRongQi.HRStep[0, 0])
                {
                    m_Particles[i].position = new Vector3(0, 0, 1000);
                    m_Particles[i].remainingLifetime = 0;
                }
            }
        }
        ps.SetParticles(m_Particles, count); //修改喷出药物后顶端
    }

    /// <summary>
    /// 更新与我相关的连接体
    /// </summary>
    public void UpdateLinkByPropertys()
    {

    }

    /// <summary>
    /// 更新我的连接体数据
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Each outgoing link property takes this object's current world position.
        foreach (var link in labObj.linkToPropertys)
        {
            link.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 更新我的坐标
    /// </summary>
    public void UpdateTransFormForLink()
    {

        // While this object is being dragged on the Default layer with mouseState 1, links do not
        // move it.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            if (Lab3D.mouseState == 1) return;
        }

        foreach (var link in labObj.linkedTos)
        {
            // Non-Rigid6d links set the position to the linked property plus its stored offset.
            // The last such link in the list wins.
            if (link.linkType != "Rigid6d")
            {
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                continue;
            }

            // A Rigid6d link copies only the linked object's Z. It applies on the Default layer,
            // or when it is the only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Default") && labObj.linkedTos.Count != 1) continue;

            GameObject gmeO = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeO.transform.position.z);
        }
    }
}
