/*
 * Runs a lab scene in which the heated flask's liquid evaporates and drips through the condenser
 * into whichever container sits below the outlet. Start wires the scene's lab objects to the
 * inspector fields and fills the flask with 100 ml of liquid (45 + 20 + 20 + 15). Update caps the
 * flask temperature and calls ControllT every frame to change the heating rate and advance `state`
 * through 0, 1 and 2. Every 0.4 s Update checks for a flask-to-condenser pipe and, once that has
 * held for five ticks, spawns drops and starts CreatWater. CreatWater raycasts below the outlet
 * and moves 0.5 of 药品E from the flask into a container under the outlet, using volume limits that
 * depend on `state`.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_097_S : MonoBehaviour
{
    // 铁架台
    public GameObject gmeTieJiaTai;
    public GameObject gmeTieJiaTaiV;
    // 烧瓶
    public GameObject gmeShaoPing;
    // 锥形瓶
    public GameObject gmeZhuiXingPing;
    // 锥形瓶2
    public GameObject gmeZhuiXingPing2;
    // 锥形瓶3
    public GameObject gmeZhuiXingPing3;
    // 冷凝管
    public GameObject gmeLengNingGuan;

    // 烧瓶
    private LabObjectChem labShaoPing;
    // 锥形瓶
    private LabObjectChem labZhuiXingPing;
    // 锥形瓶2
    private LabObjectChem labZhuiXingPing2;
    // 锥形瓶3
    private LabObjectChem labZhuiXingPing3;
    // 冷凝管
    private LabObjectChem labLengNingGuan;

    /// <summary>
    /// gmeWater is where CreatWater spawns the falling drop and casts its ray from, while
    /// gmeOutPutWater is where Update spawns the short drip drop.
    /// </summary>
    public GameObject gmeWater;
    public GameObject gmeOutPutWater;
    // 水滴
    public GameObject gmeShuiDi;

    public GameObject gmeShuiHen;

    /// <summary>
    /// The flask's "液体" child, found in Start. ControllT reads its CanBeFired_S to change
    /// HeartSpeed.
    /// </summary>
    private GameObject canBeFire;
    // 时间运动
    public GameObject timeRun;

    // 状态
    private int state = 0;
    /// <summary>
    /// temp1 is the container that received liquid while `state` was 0. In state 1 that container
    /// gets no more until its volume falls below 5. temp2 plays the same role in state 2.
    /// </summary>
    private LabObjectChem temp1;
    private LabObjectChem temp2;
    private bool isNeedAutoXiMie = false;
    
    // 酒精灯
    public GameObject gmeJiuJingDeng;
    public GameObject gmeJiuJingDengGai;
    private LabObject labJiuJingDengGai;
    private _JiuJingDeng_S jiuJingDeng_S;

    /// <summary>
    /// isLinkedTo is true only if the current 0.4 s tick found a matching pipe.
    /// </summary>
    private bool isMoving = false;
    private Boolean isLinkedTo = false;
    /// <summary>
    /// Collects frame time so the pipe check and drip spawning run about every 0.4 s instead of
    /// every frame.
    /// </summary>
    private float timeForShuiDi = 0;

    /// <summary>
    /// Debounce counter for the pipe check, held between 0 and 5. Drips begin only when it reaches
    /// 5.
    /// </summary>
    private float timeForToLink = 0;

    //--------------------------------------------------------------------------
    void Start()
    {
        // The camera position, look-at point, field of view and background colour must be set
        // before initCamrea applies them to the main camera.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.34f, -0.76f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.27f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "水浴蒸发过程演示_Lab";
        Lab3D.currentSceneTitleName = "锥形瓶1溶液水浴蒸发过程演示";
        Lab3D.currentSceneNotesName = "03蒸发(蒸馏水浴)";
        Lab3D.titleNamePY = "浓缩蒸发冷却结晶分相过滤萃取洗涤粗品干燥沉淀回流滴定";

        // Matches each registered lab object to an inspector field by GameObject reference.
        // Objects that match no field are left unchanged.
        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeTieJiaTai)
            {
                continue;
            }
            else if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labObj.intDates[2] = 0;
                labObj.intDates[1] = 0;
            }
            else if (labObj.gmeObj == gmeShaoPing)
            {
                labShaoPing = labObj as LabObjectChem;
                // The four additions total 100 ml. ControllT's volume limits of 80 and 20 are
                // measured against this starting amount.
                labShaoPing.chemContainer.AddYP_By_ml("药品A", 45f);
                labShaoPing.chemContainer.AddYP_By_ml("药品B", 20f);
                labShaoPing.chemContainer.AddYP_By_ml("药品C", 20f);
                labShaoPing.chemContainer.AddYP_By_ml("药品D", 15f);
                // Scales the flask's reaction speed down to 5% of its current value.
                labShaoPing.chemContainer.fanYingSpeed *= 0.05f;
                canBeFire = Lab3D.GetChildGameObjectByName(gmeShaoPing, "液体");
            }
            else if (labObj.gmeObj == gmeZhuiXingPing)
            {
                labZhuiXingPing = labObj as LabObjectChem;
                // Each receiving flask has speedXiShuQD scaled to 30% and every entry in its
                // labMenu state array set to 0.
                labZhuiXingPing.labRongQi.speedXiShuQD *= 0.3f;
                for (int i = 0; i < labZhuiXingPing.labMenu.iCount; i++)
                {
                    labZhuiXingPing.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeZhuiXingPing2)
            {
                labZhuiXingPing2 = labObj as LabObjectChem;
                labZhuiXingPing2.labRongQi.speedXiShuQD *= 0.3f;
                for (int i = 0; i < labZhuiXingPing2.labMenu.iCount; i++)
                {
                    labZhuiXingPing2.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeZhuiXingPing3)
            {
                labZhuiXingPing3 = labObj as LabObjectChem;
                labZhuiXingPing3.labRongQi.speedXiShuQD *= 0.3f;
                for (int i = 0; i < labZhuiXingPing3.labMenu.iCount; i++)
                {
                    labZhuiXingPing3.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeLengNingGuan)
            {
                labLengNingGuan = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeJiuJingDengGai)
            {
                labJiuJingDengGai = labObj;
            }
        }

        Lab3D.mouseState = 0;
        // The starting heating rate of 3 lasts until ControllT overwrites it in the first Update.
        gmeShaoPing.transform.Find("液体").GetComponent<CanBeFired_S>().HeartSpeed = 3f;
        jiuJingDeng_S = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();
        _MessageTiShi_S._instance.ShowMessage("在蒸发皿内加热溶液，可以通过蒸发、结晶的方式分离物质；",
            "实验完毕，整理器材。");
        timeRun.SetActive(false);
    }

    void Update()
    {
        // Clamps the flask temperature at 101 so the >79 branch of ControllT stays the top band.
        if (labShaoPing.chemContainer.wendu > 101)
        {
            labShaoPing.chemContainer.wendu = 101;
        }

        // Runs only once the flag is set and the flask is empty. Clearing the flag first stops a
        // second tween from starting on later frames.
        if (isNeedAutoXiMie && labShaoPing.labRongQi.liquidV <= 0)
        {
            isNeedAutoXiMie = false;
            Vector3[] arr = new Vector3[4];
            // The lamp cap follows four points in order: across to the lamp's x at 0.1 above it,
            // down to 0.067, then back up to 0.1. All points have z = 0. The tween runs over 3 s.
            arr[0] = new Vector3(gmeJiuJingDengGai.transform.position.x, gmeJiuJingDeng.transform.position.y + 0.1f, 0);
            arr[1] = new Vector3(gmeJiuJingDeng.transform.position.x, gmeJiuJingDeng.transform.position.y + 0.1f, 0);
            arr[2] = new Vector3(gmeJiuJingDeng.transform.position.x, gmeJiuJingDeng.transform.position.y + 0.067f, 0);
            arr[3] = new Vector3(gmeJiuJingDeng.transform.position.x, gmeJiuJingDeng.transform.position.y + 0.1f, 0);

            gmeJiuJingDengGai.transform.DOPath(arr, 3f, PathType.Linear, PathMode.Full3D, 10)
                .OnStart(() =>
                {
                    isMoving = true;
                    // While the cap moves, its links are removed and all its link properties
                    // except "背地" are disabled. OnComplete enables the same set again.
                    Lab3D.RemoveLinkTos(labJiuJingDengGai,true);
                    foreach (var linkTo in labJiuJingDengGai.linkToPropertys)
                    {
                        if (linkTo.linkType == "背地") continue;
                        linkTo.isEnable = false;
                        
                    }

                }).OnComplete(() =>
                {
                    isMoving = false;
                    foreach (var linkTo in labJiuJingDengGai.linkToPropertys)
                    {
                        if (linkTo.linkType == "背地") continue;
                        linkTo.isEnable = true;

                    }
                });
        }

        // The flask is marked unsealed on every frame.
        labShaoPing.chemContainer.isMiFeng = false;
        // ControllT runs every frame, before the 0.4 s throttle below.
        ControllT();

        if (timeForShuiDi < 0.4f)
        {
            timeForShuiDi += Time.deltaTime;
            return;
        }
        timeForShuiDi = 0;

        isLinkedTo = false;
        // Drips are possible only if four things hold: the flask is at 64.7 or above, it has at
        // least one linked object, the condenser has at least two, and the flask still holds
        // liquid.
        if (labShaoPing.chemContainer.wendu >= 64.7f && labShaoPing.linkedBys.Count >= 1
            && labLengNingGuan.linkedBys.Count >= 2 && labShaoPing.labRongQi.liquidV > 0)
        {
            // Each matching pipe adds 1 to timeForToLink and each non-matching pipe subtracts 1.
            // For example, with a single matching pipe the counter goes 1, 2, 3, 4, 5 over five
            // ticks (about 2 s). After that, isLinkedTo && timeForToLink >= 5 holds and drips
            // start.
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                // A pipe counts in either direction: one end's name starts with "烧瓶_标_19-02_置" and
                // the other's with "图片A".
                if (ChemCommon.logicDaoGuans[i].labObj1 != null && ChemCommon.logicDaoGuans[i].labObj2 != null
                    && ((ChemCommon.logicDaoGuans[i].labObj1.gmeObj.name.StartsWith("烧瓶_标_19-02_置")
                         && ChemCommon.logicDaoGuans[i].labObj2.gmeObj.name.StartsWith("图片A"))
                        || (ChemCommon.logicDaoGuans[i].labObj2.gmeObj.name.StartsWith("烧瓶_标_19-02_置")
                            && ChemCommon.logicDaoGuans[i].labObj1.gmeObj.name.StartsWith("图片A"))))
                {
                    isLinkedTo = true;
                    timeForToLink++;
                    if (timeForToLink >= 5)
                    {
                        timeForToLink = 5;
                    }
                }
                else
                {
                    timeForToLink--;
                    if (timeForToLink <= 0)
                    {
                        timeForToLink = 0;
                    }
                }
            }
        }
        else
        {
            // When the conditions fail, the counter drains by 1 per tick. A full counter needs
            // five failing ticks to reach 0.
            timeForToLink--;
            if (timeForToLink <= 0)
            {
                timeForToLink = 0;
            }
        }

        if (isLinkedTo && timeForToLink >= 5)
        {
            if (!gmeShuiHen.activeSelf)
            {
                gmeShuiHen.SetActive(true);
            }
            // Each qualifying tick spawns one drip that moves 0.007 down from the outlet and
            // starts one CreatWater coroutine.
            GameObject shuiDi = Instantiate(gmeShuiDi, gmeOutPutWater.transform.position, Quaternion.identity);
            shuiDi.SetActive(true);
            chm_zenvano_003_ShuiDi shuiDi_S = shuiDi.GetComponent<chm_zenvano_003_ShuiDi>();
            shuiDi_S.startPos = gmeOutPutWater.transform.position;
            shuiDi_S.endPos = shuiDi_S.startPos + new Vector3(0, -0.007f, 0);
            StartCoroutine(CreatWater());
        }
        else
        {
            gmeShuiHen.SetActive(false);
        }

        // Hides timeRun once the flask runs dry, even if CreatWater turned it on.
        if (timeRun.activeSelf && labShaoPing.labRongQi.liquidV <= 0)
        {
            timeRun.SetActive(false);
        }
    }

    void LateUpdate()
    {
        // Sets ShowLine.IsResUse only in VR while timeRun is shown. This method never sets it
        // back.
        if (CameraMain_S.IsVR && timeRun.activeSelf)
        {
            ShowLine.IsResUse = true;
        }
    }

    IEnumerator CreatWater()
    {
        // The 0.3 s delay lets the drip spawned in Update appear before the falling drop and the
        // transfer.
        yield return new WaitForSeconds(0.3f);

        Ray ray = new Ray(gmeWater.transform.position, Vector3.down);
        RaycastHit hit;
        // If nothing lies within 0.5 below gmeWater, no drop is spawned and nothing is
        // transferred.
        if (!Physics.Raycast(ray, out hit, 0.5f))
        {
            yield break;
        }

        GameObject rootObj = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        LabObjectChem labObj = Lab3D.FindLabObjectByGameObject(rootObj) as LabObjectChem;
        Color liquidColor = labShaoPing.labRongQi.liquidColor;
        // If the hit object is not a chemistry lab object, a drop still falls to the hit point.
        // Its target is a new empty LabObjectChem, and no transfer happens.
        if (labObj == null)
        {
            GameObject drop = Instantiate(Resources.Load("ShuiDiPrefab"), gmeWater.transform.position, Quaternion.identity) as GameObject;
            drop.GetComponent<MeshRenderer>().material.color = new Color(liquidColor.r, liquidColor.g, liquidColor.b, 0.5f);
            _ShuiDi_S drop_S = drop.GetComponent<_ShuiDi_S>();
            drop_S.startPosition = gmeWater.transform.position;
            drop_S.endPosition = hit.point;
            drop_S.from = labShaoPing;
            drop_S.to = new LabObjectChem();
            yield break;
        }

        GameObject water = Instantiate(Resources.Load("ShuiDiPrefab"), gmeWater.transform.position, Quaternion.identity) as GameObject;
        water.GetComponent<MeshRenderer>().material.color = new Color(liquidColor.r, liquidColor.g, liquidColor.b, 0.5f);
        _ShuiDi_S water_S = water.GetComponent<_ShuiDi_S>();
        water_S.startPosition = gmeWater.transform.position;
        // The drop ends at the hit x and z, but at the height of the target's cut plane in world
        // space.
        water_S.endPosition = new Vector3(hit.point.x,
            labObj.gmeObj.transform.TransformPoint(labObj.labRongQi.cutPlanePosition).y, hit.point.z);
        water_S.from = labShaoPing;
        water_S.to = labObj;

        // State 0 accepts a target holding more than 1 and less than 19 that is not isQingDao,
        // while the flask still has liquid. For example, a target at 10 receives 0.5 of 药品E and
        // timeRun is shown, while a target at 20 gets nothing and timeRun is hidden.
        if (state == 0)
        {
            temp1 = labObj;
            if (labObj.chemContainer.all_yeti_tiji > 1 && labObj.chemContainer.all_yeti_tiji < 19
                && !labObj.labRongQi.isQingDao && labShaoPing.chemContainer.all_yeti_tiji > 0)
            {
                LabRongQi.SendYaoPin("药品E", labShaoPing.chemContainer, labObj.chemContainer, 0.5f);
                timeRun.SetActive(true);
            }
            else
            {
                timeRun.SetActive(false);
            }
        }
        else if (state == 1)
        {
            // In state 1 the container filled during state 0 is skipped unless its volume is under
            // 5. After that, temp1 is cleared and the upper limit rises to 59.
            if (labObj == temp1)
            {
                if (!(labObj.chemContainer.all_yeti_tiji < 5))
                {
                    // This early exit happens after the drop was spawned, so the drop still falls
                    // but no liquid is transferred.
                    yield break;
                }
                temp1 = null;
            }
            if (labObj.chemContainer.all_yeti_tiji > 1 && labObj.chemContainer.all_yeti_tiji < 59
                && !labObj.labRongQi.isQingDao && labShaoPing.chemContainer.all_yeti_tiji > 0)
            {
                LabRongQi.SendYaoPin("药品E", labShaoPing.chemContainer, labObj.chemContainer, 0.5f);
                timeRun.SetActive(true);
            }
            else
            {
                timeRun.SetActive(false);
            }
        }
        else if (state == 2)
        {
            // State 2 repeats the state 1 check against temp2, with the upper limit back at 19.
            if (labObj == temp2)
            {
                if (!(labObj.chemContainer.all_yeti_tiji < 5))
                {
                    yield break;
                }
                temp2 = null;
            }
            if (labObj.chemContainer.all_yeti_tiji > 1 && labObj.chemContainer.all_yeti_tiji < 19
                && !labObj.labRongQi.isQingDao && labShaoPing.chemContainer.all_yeti_tiji > 0)
            {
                LabRongQi.SendYaoPin("药品E", labShaoPing.chemContainer, labObj.chemContainer, 0.5f);
                timeRun.SetActive(true);
            }
            else
            {
                timeRun.SetActive(false);
            }
        }
    }

    void ControllT()
    {
        // Temperature bands, checked in order: above 64.7 and below 66, above 77 and below 79, and
        // above 79. Anything else, including 66 to 77 and exactly 79, resets HeartSpeed to 1. For
        // example, at 65 with 90 in the flask HeartSpeed becomes 0.01, and with 50 it becomes 1.
        if (labShaoPing.chemContainer.wendu > 64.7f && labShaoPing.chemContainer.wendu < 66)
        {
            if (labShaoPing.chemContainer.all_yeti_tiji > 80)
            {
                canBeFire.GetComponent<CanBeFired_S>().HeartSpeed = 0.01f;
            }
            else
            {
                canBeFire.GetComponent<CanBeFired_S>().HeartSpeed = 1;
            }
        }
        else if (labShaoPing.chemContainer.wendu > 77 && labShaoPing.chemContainer.wendu < 79)
        {
            if (labShaoPing.chemContainer.all_yeti_tiji > 20)
            {
                // In this band HeartSpeed drops to 0.001 while the flask holds more than 20.
                canBeFire.GetComponent<CanBeFired_S>().HeartSpeed = 0.001f;
            }
            else
            {
                canBeFire.GetComponent<CanBeFired_S>().HeartSpeed = 1;
            }

            // Entering this band with state 0 shows the warning once and moves to state 1, so the
            // band does not fire again.
            if (state == 0)
            {
                WaringMessage._instance.ShowWarningMesssage("学员正在进行蒸发！可通过液面高度观测遇蒸发作用而消耗的溶剂量",
                    0, 4.0f);
                state = 1;
            }
        }
        else if (labShaoPing.chemContainer.wendu > 79)
        {
            // Above 79, HeartSpeed keeps its last value. The only effect is the single move from
            // state 1 to state 2 with the same warning.
            if (state == 1)
            {
                WaringMessage._instance.ShowWarningMesssage("学员正在进行蒸发！可通过液面高度观测遇蒸发作用而消耗的溶剂量",
                    0, 4.0f);
                state = 2;
            }
        }
        else
        {
            canBeFire.GetComponent<CanBeFired_S>().HeartSpeed = 1;
        }
    }

    /// <summary>  
    /// 实验结束，场景重置  
    /// </summary>  
    public void CXSY()
    {
        // Links are removed and Lab3D is reset before the reload. The scene name reloaded is the
        // one Start stored in Lab3D.currentSceneName.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
