/*
 * Drives a lab scene in which reagents are poured into containers and a "Water" column is scaled
 * to follow the liquid level. Start fills the beaker, tube and cylinder containers and finds the
 * child objects it needs. Each frame, Update rescales the column from the gap between the tube's
 * cut plane and the column, and moves an integer state from waiting for links, to following the
 * level, to a phase after the level reaches zero. TestQiMiXing checks links and the level reading
 * from the latest Update, then sets startJC, after which Update grows the column and may play the
 * particle effect. LateUpdate flags the nail once its depth reading drops below -0.05, and CXSY
 * reloads the scene, since none of the flags is cleared here.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_095_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeJuZhiShiGuan;
    public GameObject gmeShaoBei;
    public GameObject gmeNieZi;
    public GameObject gmeDaoGuan;

    private LabObjectChem labShiGuan;
    private LabObjectChem labJuZhiShiGuan;
    private LabObjectChem labShaoBei;
    private LabObject labDaoGuan;
    public GameObject gmeTieDing;
    private GameObject gmeShapesV;
    private GameObject water;
    private chm_zenvano_086_TieDing tieDing_S;
    public ParticleSystem[] particlesTieXiu;
    /// <summary>
    /// Written by the lookup at the top of Update as the Water object's reading in the container it
    /// lies in; TestQiMiXing needs it below zero, with labParent equal to the tube.
    /// </summary>
    private float fWater;
    private LabObjectChem labParent;

    public GameObject gmeMiaoBiao;
    private time_pass miaoBiao_S;
    private bool showedTime;

    public GameObject buttonJCQMX;
    private GameObject gmeShou;

    /// <summary>
    /// Turned on only by TestQiMiXing and never turned off here; once true, every later Update
    /// frame that gets this far takes the growing branch and no longer advances state.
    /// </summary>
    private bool startJC = false;

    /// <summary>
    /// Seconds the hand object has stayed shown after the column reached zero in state 2; cleared
    /// whenever the level is above zero.
    /// </summary>
    private float timer = 0;
    //状态值
    private int state;


    // Start is called before the first frame update
    void Start()
    {
        

        // Both branches set the same scene name, which CXSY later reloads; they differ in prompts,
        // camera setup and demonstration flags.
        if (Lab3D.ifStudentJXZL)
        {
            _MessageTiShi_S._instance.ShowMessage("・ 准备", "(1) 将氨水 180 mL加入 烧杯中；\n(2) 用量简量取蒸馏水 1.1 mL倒入 铁丁量简 中；\n(3) 取 铁丁量简 ，待前盖子合进 量简 时加入约 8 mL蒸馏水，直至 量简 前盖子与铁丁对齐 ；（定容）");

            Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2f, -0.47f);//摄像机视角位置
            Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.18f, 0);//摄像机视角位置
            Lab3D.labScene.initfieldOfView1 = 60;
            Lab3D.labScene.initCamrea(GameObject.Find("SceneCamera_PY").GetComponent<Camera>(),1);
            Lab3D.currentSceneName = "first_jaz_inChina";
            Lab3D.currentSceneTitleName = "配制氨水溶液";
            Lab3D.titleNamePY = "（1）取下 量简 盖子，用 量简 将 氨水 倒入 烧杯 中，清洗 量筒，倒入 烧杯 中；\n（2）用 量简 取约 1 mL 的 蒸馏水 倒入 烧杯中；";
            Lab3D.currentSceneNotesName = "理论知识";
        }
        else
        {   
            Lab3D.ifStudentDemonstration = true;
             Lab3D.currentSceneNotesName = "操作步骤";
            Lab3D.currentSceneName = "first_jaz_inChina";
            Lab3D.currentSceneTitleName = "配制氨水溶液";
            Lab3D.titleNamePY = "（1）取下 量简 盖子，用 量简 将 氨水 倒入 烧杯 中，清洗 量筒，倒入 烧杯 中；\n（2）用 量简 取约 1 mL 的 蒸馏水 倒入 烧杯中；";
            Lab3D.mouseState = 0;
        }

       

        // Matches each registered lab object to a configured GameObject by reference and preloads
        // its container; objects that match none are skipped. Update uses these fields without
        // null checks, so each configured object must be in Lab3D.labObjs.
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShaoBei)
            {
                labShaoBei = lab as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml("NH3(l)", 180);
            }
            else if (lab.gmeObj == gmeShiGuan)
            {
                labShiGuan = lab as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_ml("H2O(l)", 8);
            }
            else if (lab.gmeObj == gmeJuZhiShiGuan)
            {
                labJuZhiShiGuan = lab as LabObjectChem;
                labJuZhiShiGuan.chemContainer.AddYP("H2O(l)", 1.1f);
                labJuZhiShiGuan.isMenuEnable = false;
                // This hand object is shown and hidden by Update and TestQiMiXing.
                gmeShou = Lab3D.GetChildGameObjectByName(gmeJuZhiShiGuan, "GmeShou");
            }
            else if (lab.gmeObj == gmeDaoGuan)
            {
                // Cast to LabObjectChem but stored in a LabObject field; only isMenuEnable is used
                // on it here.
                labDaoGuan = lab as LabObjectChem;
                water = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "Water");
                gmeShapesV = Lab3D.GetChildGameObjectByName(gmeDaoGuan, "ShapesV");

                if (Lab3D.ifStudentJXZL) { labDaoGuan.isMenuEnable = false; };
            }
            else
            {

                continue;
            }
        }

        tieDing_S = gmeTieDing.GetComponent<chm_zenvano_086_TieDing>();


        // The stopwatch script is fetched only outside JXZL mode, and its Miao child is hidden at
        // the start.
        if (Lab3D.ifStudentJXZL == false)
        {
            miaoBiao_S = gmeMiaoBiao.GetComponentInChildren<time_pass>();
            miaoBiao_S.Miao.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed before any early return, so TestQiMiXing always reads the values from the
        // latest frame.
        labParent = LabRongQi.WorldPositionInWitchRongQi(water.transform.position, out this.fWater);

        // State 0 holds the column at zero height until at least two objects link into the
        // cylinder, then moves to state 1.
        if (state == 0) {
            if (labJuZhiShiGuan.linkedBys.Count >= 2)
            {
                state = 1;
            }
            else
            {
                water.transform.localScale = new Vector3(1, 0, 1);
                return;
            }
        }

        // While the nail is parented to the cylinder, it is marked ready only after the check
        // starts; before that, the hand is hidden and the rest of the frame, including level
        // updates, is skipped.
        if ((gmeTieDing.transform.parent == gmeJuZhiShiGuan.transform)) {
            if (startJC) {
                tieDing_S.isReady = true;
            }
            else
            {
                gmeShou.SetActive(false);
                return;
            }
        }


        // showedTime makes the stopwatch activation happen once; canFuShi itself is set in
        // LateUpdate.
        if (tieDing_S.canFuShi)
        {
            if (showedTime == false)
            {
                gmeMiaoBiao.SetActive(true);
                showedTime = true;
            }
        }

        float fWater2 = labShiGuan.labRongQi.cutPlanePosition.y - water.transform.position.y +0.003f;//加一点点液体去修正位置
        // Turns the world-space gap into a Y scale: with a ShapesV Y scale of 10, the divisor is
        // 10 / 10 * 0.1 / 50 = 0.002, so a gap of 0.01 gives a scale of 5.
        float waterScaleY2 = fWater2 / (Mathf.Abs(gmeShapesV.transform.localScale.y) / 10 * 0.1f / 50);

        if (startJC)
        {
            gmeShou.SetActive(true);
            Vector3 water_scale = water.transform.localScale;
            // The column grows toward the target rather than jumping: from zero or below it rises
            // 0.5 per second, and above zero 0.1 per second.
            if (water_scale.y < waterScaleY2)
            {
                if (water_scale.y > 0)
                {
                    water.transform.localScale += new Vector3(0, 1, 0) * 0.1f * Time.deltaTime;
                }
                else
                {
                    water.transform.localScale += new Vector3(0, 0.5f, 0) * Time.deltaTime;
                }
            }
            else
            {
                if (state==0) {
                    water.transform.localScale = new Vector3(1, waterScaleY2, 1);
                }
              
            }
            ParticleSystem particle1 = null;
            ParticleSystem[] particles = particlesTieXiu;
            // Because of the break, only the first particle system is examined; it starts playing
            // when the tube holds less than 8 of NH3(l).
            for (int i = 0; i < particles.Length; i++)
            {
                particle1 = particles[i];
                if (labShiGuan.chemContainer.yp_tiji[labShiGuan.chemContainer.GetYPIndex("NH3(l)")] < 8)
                {
                    if (particle1.isPlaying == false) { particle1.Play(); }
                }
                break;
            }
            return;
        }
        else
        {
            // Only the first particle system is stopped while the check has not started.
            particlesTieXiu[0].Stop();
        }

        float fWater = labShiGuan.labRongQi.cutPlanePosition.y - water.transform.position.y+ 0.003f;//加一点点液体去修正位置
        float waterScaleY = fWater / (Mathf.Abs(gmeShapesV.transform.localScale.y) / 10 * 0.1f / 50);

        // Moves to state 2 once the target scale reaches zero, within a tolerance of 1e-7.
        if (state == 1)
        {
            if (waterScaleY - 0.0000001f <= 0) {
                state = 2;
            }
        }

        if (state == 0 || state == 1)
        {
            water.transform.localScale = new Vector3(1, waterScaleY, 1);
            return;
        }

        // In state 2, with the level at zero and the hand still shown, the column keeps rising 0.1
        // per second for 2 seconds, then snaps to the computed scale and the hand is hidden.
        if (waterScaleY < 0.0000001f)
        {
            if (gmeShou.activeSelf)
            {
                timer += Time.deltaTime;
                if (timer < 2)
                {
                    water.transform.localScale += new Vector3(0, 1, 0) * 0.1f * Time.deltaTime;
                }
                else
                {
                    water.transform.localScale = new Vector3(1, waterScaleY, 1);
                    gmeShou.SetActive(false);
                }
            }

            return;
        }
        else
        {
            // Resetting here restarts the 2-second window each time the level returns to zero.
            timer = 0;
        }

        water.transform.localScale = new Vector3(1, waterScaleY, 1);
    }

    /// <summary>
    /// Reads the nail's depth in whichever container holds it; a reading below -0.05 sets canFuShi,
    /// which is never cleared here.
    /// </summary>
    private void LateUpdate()
    {
        for (int i = 0; i < 5; i++)
        {
            labParent2 = LabRongQi.WorldPositionInWitchRongQi(gmeTieDing.transform.position, out fWater2);
            if (fWater2 < -0.05f)
            {
                tieDing_S.canFuShi = true;
                break;
            }
        }
    }

    private float fWater2;
    private LabObjectChem labParent2;

    /// <summary>
    /// Clears every link and reruns Lab3D.Init1 before loading the scene named in
    /// Lab3D.currentSceneName, which Start set; reloading recreates this component with its fields
    /// at their defaults.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// Runs its checks in order and stops at the first failure with a warning: an
    /// IventElectrodeLink from the cylinder, fewer than two objects linked into it, or a Water
    /// reading that is not below zero in the tube. On success, it shows the hand, sets startJC and
    /// hides the button.
    /// </summary>
    public void TestQiMiXing()
    {
        for (int i = 0; i < labJuZhiShiGuan.linkedTos.Count; i++)
        {
            if (labJuZhiShiGuan.linkedTos[i].linkType == "IventElectrodeLink")
            {
                WaringMessage._instance.ShowWarningMesssage("{请先将铁丁放入IVent5A量简}", 0, 1f);
                return;
            }
        }

        if (labJuZhiShiGuan.linkedBys.Count <= 1) { WaringMessage._instance.ShowWarningMesssage("{请先将氨水倒入量简}", 0, 1f); return; }

        if (labParent != labShiGuan || fWater >= 0)
        {
            WaringMessage._instance.ShowWarningMesssage("{请调整蒸馏水液面使之下降至刻度线附近}", 0, 1f);
            return;
        }

        gmeShou.SetActive(true);

        startJC = true;

        buttonJCQMX.SetActive(false);
    }
}
