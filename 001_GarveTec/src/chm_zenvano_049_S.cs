/*
 * Sets up and runs a chemistry scene with two tube objects, a water trough, two gas cylinders and
 * a sleeve object. Start binds the scene's lab objects to the inspector GameObjects and seeds both
 * tubes with "pt" at zero reaction speed. It also schedules TianChongYP one second later to fill
 * the cylinders and tubes. Every frame, Update runs FanYin on each tube, which tops up a submerged
 * tube and drives its particle effects from its contents. The shared timers then raise the
 * reaction speed, while CheckShiGuan and the sleeve link check can force it back to zero.
 * LateUpdate clamps tube heights over the trough, and CXSY reloads the scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_049_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShuiCao;
    public GameObject gmeYaSuoQiPing1;
    public GameObject gmeYaSuoQiPing2;
    public GameObject gmeShiGuanTao;

    /// <summary>
    /// Set in Start by matching each entry of Lab3D.labObjs against the public GameObjects. A field
    /// stays null if nothing matches, and the `as` casts give null if the entry is not a
    /// LabObjectChem.
    /// </summary>
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObject labShuiCao;
    private LabObjectChem labYaSuoQiPing1;
    private LabObjectChem labYaSuoQiPing2;
    private LabObject labShiGuanTao;
    /// <summary>
    /// timer1 and timer2 count the seconds each tube has held both pingshi and hjin, and are passed
    /// by ref to FanYin. timer grows only while both tubes do so at once.
    /// </summary>
    private float timer1;
    private float timer2;
    private float timer;

    private int istate;
    private bool showTishi;


    public GameObject buttonCXSY;
    // Use this for initialization
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.32f, -0.72f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.26f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        // 0x50 / 255 is about 0.314 for each channel, giving an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(0x50 / 255f, 0x50 / 255f, 0x50 / 255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("LabCamera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "zenvano_049";
        Lab3D.currentSceneTitleName = "氨的催化氧化（黑色试剂管）";
        Lab3D.currentSceneNotesName = "chm_zenvano_049_notes";
        Lab3D.titleNamePY = ChemCommon.keLiuYan;
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShuiCao)
            {
                labShuiCao = labObj;
                labObj.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labObj as LabObjectChem;
                // Tubes start frozen, with speed 0 and auto reaction off; Update raises the speed
                // later from the timers.
                labShiGuan1.chemContainer.fanYingSpeed = 0;
                labShiGuan1.chemContainer.isAutoFanYing = false;
                labShiGuan1.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("pt")]);
            }
            else if (labObj.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.chemContainer.fanYingSpeed = 0;
                labShiGuan2.chemContainer.isAutoFanYing = false;
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("pt")]);
            }
            else if (labObj.gmeObj == gmeYaSuoQiPing1)
            {
                labYaSuoQiPing1 = labObj as LabObjectChem;
                labYaSuoQiPing1.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeYaSuoQiPing2)
            {
                labYaSuoQiPing2 = labObj as LabObjectChem;
                labYaSuoQiPing2.isMenuEnable = false;
            }
            else if (labObj.gmeObj == gmeShiGuanTao)
            {
                labShiGuanTao = labObj;
                labObj.isMenuEnable = false;
            }
        }
        // Invoked by method name, so renaming TianChongYP without changing this string would
        // silently stop the filling.
        Invoke("TianChongYP", 1);

        _MessageTiShi_S._instance.ShowMessage("图1是常温常压下， 没有催化剂时的化学反应。待右侧试管上方形成很多液滴时， 在放有少量P2O5固体的左侧试管中添加催化剂Pt。 最终会出现右侧试管上方液滴下落的现象， 且Pt催化剂表面有大量白烟[图2]。", "");

        Lab3D.mouseState = 0;
    }

    void LateUpdate()
    {
        // Runs after every Update, so the clamp acts on each tube's final position for the frame.
        LimitShiGuanPos(labShiGuan1);
        LimitShiGuanPos(labShiGuan2);
    }

    int i = 0;
    // Update is called once per frame
    void Update()
    {
        bool fanYing1 = FanYin(labShiGuan1, ref timer1);
        bool fanYing2 = FanYin(labShiGuan2, ref timer2);

        // Speed is raised first and zeroed afterwards by CheckShiGuan and the sleeve check, so
        // zeroing wins in the same frame. After 10 s of joint reaction both tubes get 0.005; past
        // 200 s, one tube can start on its own timer alone.
        if (timer > 10)
        {
            labShiGuan1.chemContainer.fanYingSpeed = 0.005f;
            labShiGuan2.chemContainer.fanYingSpeed = 0.005f;
        }
        if (timer1 > 200)
        {
            labShiGuan1.chemContainer.fanYingSpeed = 0.005f;
        }
        if (timer2 > 200)
        {
            labShiGuan2.chemContainer.fanYingSpeed = 0.005f;
        }

        CheckShiGuan(labShiGuan1);
        CheckShiGuan(labShiGuan2);

        // With more than one link on the sleeve, every linked chem object has its speed forced to
        // 0 each frame.
        if (labShiGuanTao.linkedTos.Count > 1)
        {
            foreach (Lab3D.LinkedTo to in labShiGuanTao.linkedTos)
            {
                LabObjectChem lo = Lab3D.FindLabObjectByGuid(to.guid) as LabObjectChem;
                // Links to objects that are not LabObjectChem are skipped.
                if (lo == null)
                    continue;
                lo.chemContainer.fanYingSpeed = 0;
                showTishi = false;
                if (i != 1)
                    continue;
                WaringMessage._instance.ShowWarningMesssage(ChemCommon.kayinan4ShuiCao4_0, 0, 3);
                i = 2;
            }
        }

        if (fanYing1 && fanYing2)
        {
            timer += Time.deltaTime;
            // Sent every frame while both tubes hold both reagents, not just once.
            _MessageTiShi_S._instance.ShowMessage(ChemCommon.kp4ShuiCao5, ChemCommon.kp4ShuiCao3);

            if (labShiGuanTao.linkedTos.Count <= 1 && showTishi)
            {
                WaringMessage._instance.ShowWarningMesssage(ChemCommon.kp4ShuiCao6, 0, 3);
            }
        }
    }

    public void CXSY()
    {
        // Links and Lab3D state are reset before the reload because Lab3D is accessed statically
        // and outlives the scene.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);

    }

    void TianChongYP()
    {
        // Cleared first, so each cylinder ends up holding exactly one reagent with an amount of 1.
        labYaSuoQiPing1.chemContainer.ClearYP();
        labYaSuoQiPing2.chemContainer.ClearYP();
        labYaSuoQiPing1.chemContainer.AddYP(ChemCommon.hjin, 1);
        labYaSuoQiPing2.chemContainer.AddYP(ChemCommon.pingshi, 1);
        ZhuShui(labShiGuan1);
        ZhuShui(labShiGuan2);
    }

    void CheckShiGuan(LabObjectChem labShiGuan)
    {
        // Matches when the tube is within 0.008 of the sleeve in x and its height difference lies
        // between -0.03 and 0.01. For example, a tube 0.02 below the sleeve gives dy = -0.02,
        // which is inside the window, so its speed becomes 0.
        if (Mathf.Abs(labShiGuan.gmeObj.transform.position.x - gmeShiGuanTao.transform.position.x) < 0.008f
            && labShiGuan.gmeObj.transform.position.y - gmeShiGuanTao.transform.position.y < 0.01f
            && labShiGuan.gmeObj.transform.position.y - gmeShiGuanTao.transform.position.y > -0.03f)
        {
            labShiGuan.chemContainer.fanYingSpeed = 0;
        }
    }

    /// <summary>
    /// Returns true when the tube holds more than 0.00001 mass of both pingshi and hjin. It also
    /// sets the tube's isDaoZhiAndInWater flag and its particle states. The local showTishi shadows
    /// the field.
    /// </summary>
    bool FanYin(LabObjectChem labobj, ref float timer)
    {
        bool showTishi = false;
        ParticleSystem psBase;
        ParticleSystem psPq;
        ParticleSystem[] psYans;
        Vector3 pos;

        if (labobj.labRongQi.isDaoZhi)
        {
            // Converts the "qipao" child's world position into the trough's local space. It is
            // then tested against a box where y < 0.056, |x| < 0.092 and |z| < 0.063.
            pos = labShuiCao.gmeObj.transform.InverseTransformPoint(Lab3D.GetChildGameObjectByName(labobj.gmeObj, "qipao").transform.position);

            if (pos.y < 0.056f && pos.x > -0.092f && pos.x < 0.092f && pos.z > -0.063f && pos.z < 0.063f)
            {
                labobj.labRongQi.isDaoZhiAndInWater = true;

                // Adds dans at 1 ml per second of frame time, but only while the tube is unsealed
                // and below 101325 Pa.
                if (!labobj.chemContainer.isMiFeng && labobj.chemContainer.fPa < 101325f)
                {
                    labobj.chemContainer.AddYP_By_ml(ChemCommon.dans, 1 * Time.deltaTime);
                }
            }
            else
            {
                labobj.labRongQi.isDaoZhiAndInWater = false;
            }
        }
        else
        {
            labobj.labRongQi.isDaoZhiAndInWater = false;
        }

        psPq = Lab3D.GetChildGameObjectByName(labobj.gmeObj, "pengzhang").GetComponent<ParticleSystem>();
        psBase = Lab3D.GetChildGameObjectByName(labobj.gmeObj, "doZhi_qipao").GetComponent<ParticleSystem>();
        psYans = Lab3D.GetChildGameObjectByName(labobj.gmeObj, "bainhuangqiTihe").GetComponentsInChildren<ParticleSystem>();

        if (labobj.chemContainer.GetYPIndex(ChemCommon.pingshi) != -1 && labobj.chemContainer.yp_zhiliang[labobj.chemContainer.GetYPIndex(ChemCommon.pingshi)] > 0.00001f &&
            labobj.chemContainer.GetYPIndex(ChemCommon.hjin) != -1 && labobj.chemContainer.yp_zhiliang[labobj.chemContainer.GetYPIndex(ChemCommon.hjin)] > 0.00001f)
        {
            timer += Time.deltaTime;
            showTishi = true;
            // Sets the first menu state entry to -1 while both reagents are present.
            labobj.labMenu.iMenuState[0] = -1;

            // At speed 0 every effect is paused or stopped. Otherwise effects start only above
            // 0.0003 mol NH3, and "pengzhang" starts only above 0.0005 mol. Between 0.0003 and
            // 0.0005 mol the smoke plays without it. At or below 0.0003 mol with nonzero speed,
            // the effects keep their previous state.
            if (labobj.chemContainer.fanYingSpeed == 0)
            {
                foreach (ParticleSystem ps in psYans)
                {
                    ps.Pause();
                }
                psPq.Pause();
                psBase.Stop();
            }
            else if (labobj.chemContainer.GetYPIndex(ChemCommon.NH3) != -1 && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(ChemCommon.NH3)] > 0.0003f)
            {
                foreach (ParticleSystem ps in psYans)
                {
                    if (!ps.isPlaying)
                        ps.Play();
                }

                if (labobj.labRongQi.isDaoZhiAndInWater)
                {
                    if (!psBase.isPlaying)
                        psBase.Play();
                }
                else if (psBase.isPlaying)
                {
                    psBase.Stop();
                }

                if (labobj.chemContainer.GetYPIndex(ChemCommon.NH3) != -1 && labobj.chemContainer.yp_mol[labobj.chemContainer.GetYPIndex(ChemCommon.NH3)] > 0.0005f && !psPq.isPlaying)
                {
                    psPq.Play();
                }
            }
        }
        else
        {
            foreach (ParticleSystem ps in psYans)
            {
                ps.Pause();
            }
            psPq.Pause();
            psBase.Stop();
        }

        // Final guard, so the base bubbles never keep running outside the water, whichever branch
        // ran above.
        if (!labobj.labRongQi.isDaoZhiAndInWater)
        {
            psBase.Stop();
        }
        return showTishi;
    }
    void LimitShiGuanPos(LabObjectChem labShiGuan)
    {
        // Only tubes within ±0.096 of the trough's x are lifted, and z is ignored. For example,
        // with the trough at x 0 and a tube at x 0.05, y -0.01, the tube's y is set to 0.005.
        if(labShiGuan.gmeObj.transform.position.x<gmeShuiCao.transform.position.x+0.096f && labShiGuan.gmeObj.transform.position.x > gmeShuiCao.transform.position.x-0.096f && labShiGuan.gmeObj.transform.position.y < 0.005f)
        {
            labShiGuan.gmeObj.transform.position = new Vector3(labShiGuan.gmeObj.transform.position.x, 0.005f, labShiGuan.gmeObj.transform.position.z);
        }
    }

    void ZhuShui(LabObjectChem labObj)
    {
        float ShuiZL=0;

        labObj.chemContainer.ClearYP();
        // Takes column 1 of the last HVStep row and subtracts 0.1. Dividing by the dans molecular
        // weight turns it into the amount passed to AddYP.
        ShuiZL = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] - 0.1f;
        labObj.chemContainer.AddYP(ChemCommon.dans, ShuiZL/ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index (ChemCommon.dans)].fenziliang);
        LabRongQi.ToStandardAPGasDX(labObj.chemContainer);
        // Flags the container for a full redraw after its contents were replaced.
        labObj.labRongQi.isReDrawAll = true;
    }
}
