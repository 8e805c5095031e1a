/*
 * Runs one chemistry lab scene: Start sets the camera and scene text, finds this scene's objects
 * in Lab3D.labObjs, fills their containers and looks up the particle objects. Update holds several
 * containers at 20 degrees every frame. Every 0.8 seconds it checks whether the hot flask is
 * joined by a tube, and once that has held for five checks it spawns a falling drop. Each drop
 * starts CreatWater, which raycasts below gmeWater to find the receiving container and sets up a
 * _ShuiDi_S transfer from labShaoPing. JianCeWater keeps two particle systems at the tubes' liquid
 * surfaces and plays them when a shaken tube holds "H2", and CXSY clears links and reloads the
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The public GameObject fields are scene references; Start compares each one with every lab
/// object's gmeObj to find its LabObjectChem.
/// </summary>
public class chm_zenvano_003_S : MonoBehaviour
{
    /// <summary>
    /// gmeTieJiaTai is matched in Start but left unchanged.
    /// </summary>
    public GameObject gmeTieJiaTai;
    /// <summary>
    /// For gmeTieJiaTaiV, Start sets intDates[1] and intDates[2] to 0.
    /// </summary>
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeShaoPing;
    public GameObject gmeZhuiXingPing;
    public GameObject gmeLengNingGuan;
    public GameObject gmeFeiZaoShui;
    public GameObject gmeShiGuanWeiZhengLiu;
    public GameObject gmeShiGuanZhengLiu;
    public GameObject gmeShiJiPingHNO3;
    public GameObject gmeShaoBei;



    /// <summary>
    /// These stay null if no lab object matches; Update reads labZhuiXingPing, labShaoBei, both
    /// tube fields, labShaoPing and labLengNingGuan, so those objects must be in Lab3D.labObjs when
    /// Start runs.
    /// </summary>
    private LabObjectChem labShaoPing;
    private LabObjectChem labZhuiXingPing;
    private LabObjectChem labLengNingGuan;
    private LabObjectChem labFeiZaoShui;
    private LabObjectChem labShiGuanWeiZhengLiu;
    private LabObjectChem labShiGuanZhengLiu;
    private LabObjectChem labShiJiPingHNO3;
    private LabObjectChem labShaoBei;

    /// <summary>
    /// gmeWater is where CreatWater's raycast and the landing mark start, and gmeOutPutWater is
    /// where each copy of gmeShuiDi is spawned.
    /// </summary>
    public GameObject gmeWater;
    public GameObject gmeOutPutWater;
    public GameObject gmeShuiDi;


    /// <summary>
    /// Start finds these children by name prefix; JianCeWater moves them.
    /// </summary>
    private GameObject PsYin;
    private GameObject PsRuan;
    private GameObject Rposition;

    private ParticleSystem PsR;
    private ParticleSystem PsY;


    /// <summary>
    /// Shown while drops are being made and hidden on any check that makes none.
    /// </summary>
    public GameObject gmeShuiHen;

    public GameObject buttonCXSY;

    /// <summary>
    /// Cleared at the start of each 0.8 second check, so a match from an earlier check never
    /// carries over.
    /// </summary>
    private bool isLinkedTo;
    private float timeForShuiDi;
    /// <summary>
    /// Counts checks rather than seconds and is clamped to the range 0 to 5.
    /// </summary>
    private float timeForToLink;
    /// <summary>
    /// Set to true once a particle system reaches its target count; after that, the no-shaking
    /// branches stop moving it to the liquid surface.
    /// </summary>
    private bool _RuanCount;
    private bool _YinCount;
    private int Rs;
    private int Ys;



    // Use this for initialization
    void Start()
    {
        //相机初始化
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.32f, -0.6f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.27f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);

        // CXSY reloads the scene by this name.
        Lab3D.currentSceneName = "Vchm_zenvano_003Scene";
        Lab3D.currentSceneTitleName = "薛定鄂的银环实验";
        Lab3D.currentSceneNotesName = "未知反应物首次反应后，溶液呈银白色。放置一片时间后，银白色消失？oh，no！这是怎么一回事？赶快拿出银环，洗干净，放回殷家！[ 音频]https://www.BaiduMusic.com/song/3289322";

        Lab3D.titleNamePY = "[  AgCl + H2 ====光照==== HCl + Ag ]";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f,0);



        //试剂初始化
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // Each lab object is tested against the references in turn, and objects that match
            // none of them are skipped.
            if (labObj.gmeObj == gmeTieJiaTai)
            {
                //铁架台不做处理
            }
            else if (labObj.gmeObj == gmeTieJiaTaiV)
            {
                labObj.intDates[2] = 0;//温度
                labObj.intDates[1] = 0;
            }
            else if (labObj.gmeObj == gmeShaoPing)
            {
                labShaoPing = labObj as LabObjectChem;
                // The flask gets its liquid, its fanYingSpeed is cut to 5% of its value (1 becomes
                // 0.05), and its menu is turned off.
                labShaoPing.chemContainer.AddYP("h2o",5);//水初始
                labShaoPing.chemContainer.AddYP("H2O",1);
                //反应速度设置
                labShaoPing.chemContainer.fanYingSpeed *= 0.05f;
                labShaoPing.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeZhuiXingPing)
            {
                labZhuiXingPing = labObj as LabObjectChem;
                // The speed value is cut to 30% of its value, and every menu entry is set to state
                // 0.
                labZhuiXingPing.labRongQi.speedXiShuQD *= 0.3f;
                //dropDowmMenu设置
                for (int i = 0; i < labZhuiXingPing.labMenu.iCount; i++)
                {
                    labZhuiXingPing.labMenu.iMenuState[i] = 0;
                }
            }
            else if (labObj.gmeObj == gmeLengNingGuan)
            {
                labLengNingGuan = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeFeiZaoShui)
            {
                labFeiZaoShui = labObj as LabObjectChem;
                labFeiZaoShui.chemContainer.AddYP("h2o",1.8f);
                labFeiZaoShui.chemContainer.AddYP("H2O",0.1f);
            }
            else if (labObj.gmeObj == gmeShiJiPingHNO3)
            {
                labShiJiPingHNO3 = labObj as LabObjectChem;
                labShiJiPingHNO3.chemContainer.AddYP("h2o",1.8f);
                labShiJiPingHNO3.chemContainer.AddYP("H+",0.1f);
            }
            else if (labObj.gmeObj == gmeShiGuanWeiZhengLiu)
            {
                // Menu entries from index 3 up are set to -1 and the first three keep their state;
                // if iCount is 3 or less, nothing changes.
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuanWeiZhengLiu = labObj as LabObjectChem;
                labShiGuanWeiZhengLiu.chemContainer.AddYP("h2o",0.4f);
                // The "H2" added here is the symbol JianCeWater looks for before it plays this
                // tube's particles.
                labShiGuanWeiZhengLiu.chemContainer.AddYP("H2",0.0005f);
            }
            else if (labObj.gmeObj == gmeShiGuanZhengLiu)
            {
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuanZhengLiu = labObj as LabObjectChem;
            }
            else if (labObj.gmeObj == gmeShaoBei)
            {
                labShaoBei = labObj as LabObjectChem;
                labShaoBei.isMenuEnable = false;
            }
        }

        Lab3D.mouseState = 0;

        //加热与冷却速度设置
        gmeShaoPing.transform.Find("SX_BoLi_JingTouShangSi/Model/AnimModel").GetComponent<CanBeFired_S>().HeartSpeed = 10f;
        // HeartSpeed on the line above and ColdSpeed here are both set on the CanBeFired_S
        // component found at the same child path.
        gmeShaoPing.transform.Find("SX_BoLi_JingTouShangSi/Model/AnimModel").GetComponent<CanBeFired_S>().ColdSpeed = 10f;

        //得到粒子
        PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanWeiZhengLiu, "Psyin");
        // PsYin comes from the unshaken tube, and PsRuan and Rposition come from the other tube.
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "Psruan");
        Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanZhengLiu, "Rposition");
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY  = PsYin.GetComponent<ParticleSystem>();

        _MessageTiShi_S._instance.ShowMessage("点击试剂进行操作", "（右键放置试剂，选中并按下“R”键删除元素）");
    }



    // Update is called once per frame
    void Update()
    {
        // These run every frame, before the 0.8 second throttle below, so the 20 degree values and
        // isMiFeng are reapplied even on frames that skip the check.
        labZhuiXingPing.chemContainer.wendu = 20f;
        labShaoBei.chemContainer.wendu = 20f;
        labShiGuanWeiZhengLiu.chemContainer.wendu = 20f;
        labShiGuanZhengLiu.chemContainer.wendu = 20f;
        labShaoPing.chemContainer.isMiFeng = false;

        //每0.8秒检测一次
        if (timeForShuiDi < 0.8f)
        {
            // Time adds up until 0.8 seconds have passed, then resets to 0 instead of keeping the
            // extra time, so a check can come a little later than every 0.8 seconds.
            timeForShuiDi += Time.deltaTime;
            return;
        }
        timeForShuiDi = 0;

        // Tubes are only checked when the flask is at 100 degrees or more, has at least one
        // linkedBys entry, and labLengNingGuan has at least two.
        isLinkedTo = false;

        //烧瓶被加热且冷凝管已连接
        if (labShaoPing.chemContainer.wendu >= 100 && labShaoPing.linkedBys.Count >= 1 && labLengNingGuan.linkedBys.Count >= 2)
        {
            //检查所有管道
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                // Every tube is checked, with no early exit, and a single match is enough.
                LabObject labObj1 = ChemCommon.logicDaoGuans[i].labObj1;
                LabObject labObj2 = ChemCommon.logicDaoGuans[i].labObj2;

                // A tube counts only when it joins an object whose name starts with "SX" to one
                // whose name starts with "Chem", in either order. The counter moves up or down by
                // one per tick, depending on whether any tube matched.
                if (labObj1 != null && labObj2 != null
                    && ((labObj1.gmeObj.name.StartsWith("SX") && labObj2.gmeObj.name.StartsWith("Chem"))
                    || (labObj2.gmeObj.name.StartsWith("SX") && labObj1.gmeObj.name.StartsWith("Chem"))))
                {
                    isLinkedTo = true;
                }
            }
            if (isLinkedTo)
            {
                timeForToLink += 1;
                // Starting at 0, five matching checks in a row (about 4 seconds) reach 5; one
                // check with no match drops it to 4, which stops drops until the next match.
                if (timeForToLink >= 5)
                {
                    timeForToLink = 5;
                }
            }
            else
            {
                timeForToLink -= 1;
                if (timeForToLink <= 0)
                {
                    timeForToLink = 0;
                }
            }
        }
        else
        {
            // If the flask is not hot or not linked, the count falls by one per check, so drops
            // stop at once because isLinkedTo is false.
            timeForToLink -= 1;
            if (timeForToLink <= 0)
            {
                timeForToLink = 0;
            }
        }

        //连接保持足够时间后，创造出水滴
        if (isLinkedTo && timeForToLink >= 5)
        {
            // isLinkedTo confirms that this check matched, since the count can still be 5 after a
            // check that did not.
            if (!gmeShuiHen.activeSelf)
            {
                gmeShuiHen.SetActive(true);
            }

            // One drop is made per passing check, roughly every 0.8 seconds.
            GameObject ShuiDi = Instantiate(gmeShuiDi, gmeOutPutWater.transform.position, Quaternion.identity);
            ShuiDi.SetActive(true);

            //开始坠落
            chm_zenvano_003_ShuiDi ShuiDiScript = ShuiDi.GetComponent<chm_zenvano_003_ShuiDi>();
            ShuiDiScript.startPos = gmeOutPutWater.transform.position;
            // The drop falls 0.007 units straight down from where it spawns.
            ShuiDiScript.endPos = ShuiDiScript.startPos + new Vector3(0, -0.007f, 0);

            // A new coroutine starts for each drop, so several can run at the same time.
            StartCoroutine(CreatWater());

            //锥形瓶收集到足够液体
            if (labZhuiXingPing.chemContainer.all_yeti_tiji >= 1f)
            {
                // This message appears again on every drop once the collected liquid reaches 1.
                _MessageTiShi_S._instance.ShowMessage("锥形瓶中已收集到液体", "（点击“重新实验”可重新开始）");
            }
        }
        else
        {
            gmeShuiHen.SetActive(false);
        }
    }

    /// <summary>
    /// Waits 0.6 seconds while the drop falls, then looks up to 0.5 units below gmeWater for where
    /// it lands.
    /// </summary>
    IEnumerator CreatWater()
    {
        yield return new WaitForSeconds(0.6f);

        //向下检测水滴落点
        Ray ray = new Ray(gmeWater.transform.position, Vector3.down);

        RaycastHit hitInfo;

        if (!Physics.Raycast(ray, out hitInfo, 0.5f))
        {
            // If nothing is hit, no mark is made and nothing is transferred.
            yield break;
        }

        // The hit collider is traced up to its root object (level 1) and mapped to a lab object;
        // the "as" cast gives null if that object is not a LabObjectChem.
        LabObjectChem waterDest = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(hitInfo.transform.gameObject, 1)) as LabObjectChem;

        GameObject ShuiHen = Instantiate(Resources.Load("ShuiDi"), gmeWater.transform.position, Quaternion.identity) as GameObject;
        // The mark uses the flask's liquid colour at half opacity.
        ShuiHen.GetComponent<MeshRenderer>().material.color = new Color(labShaoPing.labRongQi.liquidColor.r, labShaoPing.labRongQi.liquidColor.g, labShaoPing.labRongQi.liquidColor.b, 0.5f);

        _ShuiDi_S outputShuiDi = ShuiHen.GetComponent<_ShuiDi_S>();
        outputShuiDi.startPosition = gmeWater.transform.position;

        // If a container was hit, the mark lands at the hit x and z and at the world height of the
        // container's cutPlanePosition, which is its liquid surface.
        if (waterDest != null)
        {
            //落至容器液面
            outputShuiDi.endPosition = new Vector3(hitInfo.point.x, waterDest.gmeObj.transform.TransformPoint(waterDest.labRongQi.cutPlanePosition).y, hitInfo.point.z);
            outputShuiDi.from = labShaoPing;
            outputShuiDi.to = waterDest;
        }
        else
        {
            // If nothing usable was hit, the mark lands at the hit point and the destination is a
            // new, empty LabObjectChem.
            outputShuiDi.endPosition = hitInfo.point;
            outputShuiDi.from = labShaoPing;
            outputShuiDi.to = new LabObjectChem();
        }
    }
    /// <summary>
    /// Keeps both particle systems at their tubes' liquid surfaces, slows them once they reach a
    /// set count, and plays them while a tube holding "H2" is being shaken.
    /// </summary>
    private void JianCeWater()

    {
        //使粒子跟随水面
        if (!labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            // The height is liquidHeight plus the tube's y, minus a small fixed offset, and
            // Rposition is moved to the same height.
            PsRuan.transform.position = new Vector3(PsRuan.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, PsRuan.transform.position.z);
            Rposition.transform.position = new Vector3(Rposition.transform.position.x, PsRuan.transform.position.y, Rposition.transform.position.z);
        }
        if (!labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            FixPs(gmeShiGuanWeiZhengLiu, PsYin);
        }

        // The counts must match exactly, and because of the else-if, PsY is only checked on calls
        // where PsR is not at 900.
        if (PsR.particleCount == 900)
        {
            _RuanCount = true;
            PsR.playbackSpeed = 0.1f;
            PsR.loop = false;
            Rs = 1;
        }
        else if (PsY.particleCount == 216)
        {
            _YinCount = true;
            PsY.playbackSpeed = 0.1f;
            PsY.loop = false;
            Ys = 1;
        }

        // After PsR's limit is hit, while it has between 1 and 314 particles, it sinks by
        // 0.0000009 per call and snaps to the tube's x and z.
        if (Rs == 1 && PsR.particleCount < 315 && PsR.particleCount > 0)
        {
            float newY = PsRuan.transform.position.y - 0.0000009f;
            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, newY, gmeShiGuanZhengLiu.transform.position.z);
        }

        if (labShiGuanZhengLiu.labRongQi.isZhenDang)
        {
            // Every ingredient is scanned for the exact symbol "H2".
            bool hasH2 = false;

            for (int o = 0; o <= labShiGuanZhengLiu.chemContainer.yp.Count - 1; o++)
            {
                if (labShiGuanZhengLiu.chemContainer.yp[o].symbol == "H2")
                {
                    hasH2 = true;
                }
            }

            if (hasH2)
            {
                // Full speed is restored and PsRuan is placed at Rposition's x and z, on the
                // liquid surface.
                PsR.playbackSpeed = 1f;
                PsRuan.transform.position = new Vector3(Rposition.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, Rposition.transform.position.z);
                PsR.Play();
            }
        }
        else if (!_RuanCount)
        {
            // Until the latch is set, PsRuan follows the liquid surface at the tube's x and z.
            PsRuan.transform.position = new Vector3(gmeShiGuanZhengLiu.transform.position.x, labShiGuanZhengLiu.labRongQi.liquidHeight + gmeShiGuanZhengLiu.transform.position.y - 0.00075141f, gmeShiGuanZhengLiu.transform.position.z);
            PsY.playbackSpeed = 0.1f;
        }

        if (labShiGuanWeiZhengLiu.labRongQi.isZhenDang)
        {
            bool x = false;

            for (int y = 0; y <= labShiGuanWeiZhengLiu.chemContainer.yp.Count - 1; y++)
            {
                if (labShiGuanWeiZhengLiu.chemContainer.yp[y].symbol == "H2")
                {
                    x = true;
                }
            }

            if (x)
            {
                // The reaction runs at 0.001 only while this tube is shaken and holds "H2";
                // otherwise its speed is set to 0.
                labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0.001f;
                PsY.playbackSpeed = 1f;
                PsY.Play();
            }
        }
        else
        {
            labShiGuanWeiZhengLiu.chemContainer.fanYingSpeed = 0;
            if (!_YinCount)
            {
                PsYin.transform.position = new Vector3(gmeShiGuanWeiZhengLiu.transform.position.x, labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuanWeiZhengLiu.transform.position.y, gmeShiGuanWeiZhengLiu.transform.position.z);
                PsY.playbackSpeed = 0.1f;
            }
        }
    }


    /// <summary>
    /// Places Ps at gmeShiGuan's x and z, at labShiGuanWeiZhengLiu's liquidHeight plus gmeShiGuan's
    /// y; the only call passes that same tube.
    /// </summary>
    void FixPs(GameObject gmeShiGuan, GameObject Ps)
    {
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x,labShiGuanWeiZhengLiu.labRongQi.liquidHeight + gmeShiGuan.transform.position.y, gmeShiGuan.transform.position.z);
    }

    /// <summary>
    /// Clears all links and calls Init1 before reloading the scene named in Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);//加载场景
    }
}
