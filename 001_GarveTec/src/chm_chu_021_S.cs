/*
 * Runs a staged lab scene in which a test tube is heated and the gas is collected in two bottles.
 * Start sets up the camera and scene labels, matches each registered lab object to the inspector
 * references and seeds reagents. Update then runs each frame as a numbered state machine (0 to 6)
 * that changes the on-screen hint and moves to the next stage once links, heating, reagent amounts
 * and the bottles' gas fractions meet fixed thresholds. Buttons call CSXY to reload the scene and
 * JCQMX to start a timed reagent-adding window shown by the _Shou object.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class chm_chu_021_S : MonoBehaviour
{
    /// <summary>
    /// ys is the burner's starting position, taken inside Start's loop over Lab3D.labObjs, so it
    /// stays zero if that list is empty; mukuai_position is written back to MuKuai every frame.
    /// </summary>
    Vector3 ys, mukuai_position;
    public GameObject gmeShiGuan;
    public GameObject gmeTieJiaTaiV;
    public GameObject gmeJiQiPing1;
    public GameObject gmeJiQiPing2;
    public GameObject gmeXiKouPing;
    public GameObject gmeZenvanoMengSuanJia;
    public GameObject gmeJiuJingDeng;
    public GameObject MuKuai;
    public GameObject GmeMianHua;
    public GameObject GmeYaoShao;
    public GameObject GmeMuTan;
    public GameObject GmeTieSi;
    public GameObject GmeButtonJC;
    public GameObject GmeMukuai_NO;
    private GameObject BiaoQian_Xikouping;
    private GameObject linkByCenterShiGuanKou;
    public LabObjectChem labShiGuan;
    public LabObject labTieJiaTaiV;
    public LabObjectChem labJiQiPing1;
    public LabObjectChem labJiQiPing2;
    public LabObjectChem labXiKouPing;
    public LabObjectChem labZenvanoMengSuanJia;
    private LabObject LabJiuJinDeng;
    public ParticleSystem P11;
    public ParticleSystem P12;
    public ParticleSystem P21;
    public ParticleSystem P22;
    /// <summary>
    /// Stage counter that only Update and its helpers change; higher values unlock more draggable
    /// objects at the end of Update.
    /// </summary>
    private int State;
    /// <summary>
    /// One timestamp is added per frame during the State 3 sweep; the gap between the first and
    /// last entries ends the sweep at 10 seconds.
    /// </summary>
    private List<float> _time = new List<float>();
    private GameObject _Shou;
    public GameObject _MessageBox;
    private Text TiShitext;
    private bool _JcAnNiu;
    private bool _Continue;
    public GameObject GmeButtonCXSY;
    /// <summary>
    /// Time taken in Awake; the restart button appears and clicks are accepted only 2 seconds
    /// later.
    /// </summary>
    private float _cxsyButtton;
    private bool _canBeClick;
    private bool _JS;
    /// <summary>
    /// These bound the window in which Update adds reagent to the tube after JCQMX arms _QM and
    /// _JS.
    /// </summary>
    private float _oldtime;
    private float _newtime;
    private bool _CanBeJC;
    private bool _QM;
    private bool _JiShi_Shou;
    /// <summary>
    /// These time the separate 6-second hide of _Shou after JCQMX shows it.
    /// </summary>
    private float _TimeOld;
    private float _TimeNew;
    /// <summary>
    /// Direction flag for JiuJinDenMove: true steps right and false steps left.
    /// </summary>
    private bool _Move;

    private void Awake()
    {
        _cxsyButtton = Time.time;
        GmeButtonCXSY.SetActive(false);
    }

    private void Start()
    {
        // Camera slot 1 values are set before initCamrea so that the call uses them.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.35f, -0.8f);
        Lab3D.labScene.initLookAtPosition1 = Lab3D.labScene.initLookAtPosition1Value;
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera [Hand]").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_021";
        Lab3D.currentSceneTitleName = "氧气的实验室制取(加热法)";
        Lab3D.currentSceneNotesName = "Lab_pYq";
        Lab3D.titleNamePY = "";
        // Children are found by name prefix; _Shou is shown by JCQMX and hidden by the two timers
        // in Update.
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "OtherPart_0");
        _Shou = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "Shougan").gameObject;

        // References are matched by GameObject identity. Update reads labShiGuan, labXiKouPing and
        // both bottles every frame, so each of them must be resolved here or set in the inspector.
        foreach (var item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiGuan)
            {
                labShiGuan = item as LabObjectChem;
                // The tube's menu is not auto-controlled, so its iMenuState entries are set by
                // hand after the loop.
                labShiGuan.chemContainer.isDissolving = true;
                labShiGuan.isMenuAutoControl = false;
            }

            if (item.gmeObj == gmeJiQiPing1)
                labJiQiPing1 = item as LabObjectChem;

            if (item.gmeObj == gmeJiQiPing2)
                labJiQiPing2 = item as LabObjectChem;

            if (item.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = item as LabObjectChem;
                // Two species are added by amount, then the container is converted with
                // ToStandardAPGasDX before dissolving is turned off.
                labXiKouPing.chemContainer.AddYP("乙醚", 5f);
                labXiKouPing.chemContainer.AddYP("氢氧化钠", 0.05f);
                LabRongQi.ToStandardAPGasDX(labXiKouPing.chemContainer);
                labXiKouPing.chemContainer.isDissolving = false;
            }

            if (item.gmeObj == gmeTieJiaTaiV)
            {
                labTieJiaTaiV = item;
                labTieJiaTaiV.intDates[0] = 1;
                labTieJiaTaiV.intDates[1] = 0;
                labTieJiaTaiV.intDates[2] = 0;
            }

            if (item.gmeObj == gmeJiuJingDeng)
                LabJiuJinDeng = item;

            if (item.gmeObj == gmeZenvanoMengSuanJia)
            {
                labZenvanoMengSuanJia = item as LabObjectChem;
                // This reagent is added by mass (80 g) through AddYP_By_g.
                labZenvanoMengSuanJia.chemContainer.AddYP_By_g("高锰酸钾", 80f);
            }

            ys = gmeJiuJingDeng.transform.position;
        }

        // The message box stays hidden until the State 0 hint turns it on.
        TiShitext = Lab3D.GetChildGameObjectStartsWith(_MessageBox, "Text").gameObject.GetComponent<Text>();
        _MessageBox.SetActive(false);
        labShiGuan.labMenu.iMenuState[0] = 0;
        labShiGuan.labMenu.iMenuState[1] = 0;
        labShiGuan.labMenu.iMenuState[2] = 0;
        labShiGuan.labMenu.iMenuState[5] = 1;
        labShiGuan.labMenu.iMenuState[7] = 1;
        // The starting position is stored so that Update can pin MuKuai in place every frame.
        mukuai_position = MuKuai.transform.position;
        BiaoQian_Xikouping = Lab3D.GetChildGameObjectStartsWith(gmeXiKouPing, "BiaoQian");
    }


    private void Update()
    {
        // The reaction only runs at 220 or above (speed 2) and stops below that. With the clamp
        // that follows, the working range is 220 to 240; for example, 219.9 gives speed 0.
        if (labShiGuan.chemContainer.wendu >= 220f)
        {
            labShiGuan.chemContainer.fanYingSpeed = 2f;
        }
        else
        {
            labShiGuan.chemContainer.fanYingSpeed = 0f;
        }

        if (labShiGuan.chemContainer.wendu > 240f)
        {
            labShiGuan.chemContainer.wendu = 240f;
        }

        // The label turns 270 degrees about Y while the isQingDao flag is set and resets to zero
        // otherwise.
        if (labXiKouPing.labRongQi.isQingDao)
        {
            BiaoQian_Xikouping.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        }
        else
        {
            BiaoQian_Xikouping.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        // Writing the stored position back every frame undoes any drag on MuKuai, and the stand is
        // forced onto the non-clickable layer.
        MuKuai.transform.position = mukuai_position;
        gmeTieJiaTaiV.layer = LayerMask.NameToLayer("NoBeClick");

        // Once 2 seconds have passed, this stays true, so the button is reactivated every frame.
        if (Time.time - _cxsyButtton > 2f)
        {
            _canBeClick = true;
            GmeButtonCXSY.SetActive(true);
        }

        // _CanBeJC is set only when the tube has no incoming links and no outgoing link of the
        // checked type. JCQMX clears it after use, so re-arming needs those links removed.
        bool linkedToGuan = false;
        for (int b = 0; b < labShiGuan.linkedTos.Count; b++)
        {
            if (labShiGuan.linkedTos[b].linkType == "过氧化钠")
            {
                linkedToGuan = true;
            }
        }

        if (labShiGuan.linkedBys.Count <= 0 && !linkedToGuan)
        {
            _CanBeJC = true;
        }

        // The first frame after arming stamps _oldtime. For 1.2 seconds each frame adds 5e-7 to
        // the tube and forces State 2; at 60 fps that is about 72 frames and about 3.6e-5 in
        // total. After 6 seconds the hand hides and _QM clears, and nothing happens in between.
        if (_QM && _Shou.activeSelf)
        {
            if (_JS)
            {
                _oldtime = Time.time;
                _JS = false;
            }

            _newtime = Time.time;
            if (_newtime - _oldtime < 1.2f)
            {
                State = 2;
                labShiGuan.chemContainer.AddYP("MnO2", 5e-07f);
            }
            else if (_newtime - _oldtime > 6f)
            {
                _Shou.SetActive(false);
                _QM = false;
            }
        }

        // The opening hint appears only until the JC button has been pressed.
        if (State == 0 && !_JcAnNiu)
        {
            TiShitext.text = "点击酒精灯来点燃试管";
            _MessageBox.SetActive(true);
        }

        if (Lab3D.mouseState == 1 && State == 0)
        {
            TiShitext.text = "点击酒精灯，从左向右点燃装有高锰酸钾的试管";
            State = 1;
        }

        // Selecting any lab object also moves State 0 to 1, unless the button has already been
        // pressed.
        if (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) != null)
        {
            if (State == 0 && !_JcAnNiu)
            {
                TiShitext.text = "点击酒精灯，从左向右点燃装有高锰酸钾的试管";
                State = 1;
            }

            if (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName).name == gmeShiGuan.name)
            {
                if (State == 0 || State == 1)
                {
                    TiShitext.text = "点击酒精灯，从左向右点燃装有高锰酸钾的试管";
                }
            }
        }

        // Stage 2 moves to 3 once the tube has an OtherPart_15 child and still holds more than
        // 1e-10 mol of the checked reagent.
        if (State == 2)
        {
            bool hasZenvanoMengSuanJia = false;
            TiShitext.text = "点击酒精喷灯，开始预热试管";
            for (int e = 0; e < labShiGuan.chemContainer.yp.Count; e++)
            {
                if (labShiGuan.chemContainer.yp[e].symbol == "高锰酸钾" && labShiGuan.chemContainer.yp_mol[e] > 1e-10)
                {
                    hasZenvanoMengSuanJia = true;
                }
            }

            if (Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "OtherPart_15") != null && hasZenvanoMengSuanJia)
            {
                State = 3;
            }
        }

        if (State == 3)
        {
            TiShitext.text = "观察气体收集情况，集满后取出";
        }

        // While the child returned by this lookup is active, the burner sweeps for 10 seconds. It
        // then snaps to MuKuai's x at its starting height and depth, and State moves to 4.
        if (State == 3 && Lab3D.GetChildGameObjectStartsWith(gmeJiuJingDeng, "").gameObject.activeSelf)
        {
            _time.Add(Time.time);
            if (_time[_time.Count - 1] - _time[0] < 10f)
            {
                JiuJinDenMove();
                _Continue = false;
            }
            else
            {
                Vector3 muKuaiPosition = MuKuai.transform.position;
                gmeJiuJingDeng.transform.position = new Vector3(muKuaiPosition.x, ys.y, ys.z);
                State = 4;
            }
        }

        if (State == 4)
        {
            TiShitext.text = "观察气体收集情况，集满后取出";
        }

        // Both bottles must have a gas fraction above 0.22 and at least 0.003 mol, and neither can
        // be isDaoZhi. For example, 0.004 of 0.015 gives 0.267 and passes, but 0.004 of 0.02 gives
        // 0.2 and fails. The fraction check only passes when GetYPIndex finds the entry, so the
        // direct indexing below always gets a found index.
        if (State != 5)
        {
            float percent1 = fpersentO2(labJiQiPing1);
            float percent2 = fpersentO2(labJiQiPing2);
            if (percent1 > 0.22f && percent2 > 0.22f && (State == 4 || State == 3))
            {
                if (!labJiQiPing1.labRongQi.isDaoZhi && !labJiQiPing2.labRongQi.isDaoZhi)
                {
                    float mol1 = labJiQiPing1.chemContainer.yp_mol[labJiQiPing1.chemContainer.GetYPIndex("MnO2")];
                    float mol2 = labJiQiPing2.chemContainer.yp_mol[labJiQiPing2.chemContainer.GetYPIndex("MnO2")];
                    if (mol1 > 0.003f && mol2 > 0.003f)
                    {
                        State = 5;
                    }
                }
            }
        }

        // Bottle 2 is checked only when bottle 1 has no entry with the symbol at all. If bottle 1
        // has the entry at 0 mol, this frame does not advance. The inner loops keep the last
        // matching entry.
        if (State == 5)
        {
            TiShitext.text = "不断旋转A型气球, 在尾气导管处快速收集氧气";
            if (HaveYP(labJiQiPing1, ""))
            {
                float mol = 0f;
                for (int p = 0; p < labJiQiPing1.chemContainer.yp.Count; p++)
                {
                    if (labJiQiPing1.chemContainer.yp[p].symbol == "")
                    {
                        mol = labJiQiPing1.chemContainer.yp_mol[p];
                    }
                }

                if (mol > 0f)
                {
                    State = 6;
                }
            }
            else if (HaveYP(labJiQiPing2, ""))
            {
                float mol = 0f;
                for (int s = 0; s < labJiQiPing2.chemContainer.yp.Count; s++)
                {
                    if (labJiQiPing2.chemContainer.yp[s].symbol == "")
                    {
                        mol = labJiQiPing2.chemContainer.yp_mol[s];
                    }
                }

                if (mol > 0f)
                {
                    State = 6;
                }
            }
        }

        if (State == 6)
        {
            TiShitext.text = "加热结束，先将导管移出水槽，再熄灭热源";
        }

        // _TimeOld starts at zero, so before JCQMX ever stamps it, _Shou is hidden every frame
        // once 6 seconds of game time have passed.
        if (_JiShi_Shou)
        {
            _TimeOld = Time.time;
            _JiShi_Shou = false;
        }

        _TimeNew = Time.time;
        if (_TimeNew - _TimeOld > 6f)
        {
            _Shou.SetActive(false);
        }

        // Thresholds lock items by stage: the cotton and spoon below 2, MuTan below 5 and TieSi
        // below 6.
        if (State < 2)
        {
            CantMove(GmeMianHua);
            CantMove(GmeYaoShao);
        }

        if (State < 5)
        {
            CantMove(GmeMuTan);
        }

        if (State < 6)
        {
            CantMove(GmeTieSi);
        }
    }

    /// <summary>
    /// Init1 runs before the reloaded scene appears, because LoadScene finishes on the next frame.
    /// </summary>
    public void CSXY()
    {
        if (_canBeClick)
        {
            SceneManager.LoadScene("chm_chu_021");
            Lab3D.Init1();
        }
    }

    /// <summary>
    /// Setting _JcAnNiu first hides the State 0 hint even when this call does nothing else. Arming
    /// needs an incoming link and _CanBeJC; without an incoming link, the hint asks the user to
    /// connect the tube.
    /// </summary>
    public void JCQMX()
    {
        _JcAnNiu = true;
        if (labShiGuan.linkedBys.Count > 0)
        {
            if (_CanBeJC)
            {
                _QM = true;
                _JS = true;
                _CanBeJC = false;
            }
        }
        else
        {
            TiShitext.text = "请用连接线连接好试管和导管";
        }

        bool hasNa2O2Link = false;
        for (int m = 0; m < labShiGuan.linkedTos.Count; m++)
        {
            if (labShiGuan.linkedTos[m].linkType == "过氧化钠")
                hasNa2O2Link = true;
        }

        // With outgoing links present, the call returns early if one is of the checked type or the
        // hand is already shown. With no outgoing links, both checks are skipped.
        if (labShiGuan.linkedTos.Count != 0)
        {
            if (hasNa2O2Link)
                return;
            if (_Shou.activeSelf)
                return;
        }

        // The hand shows only while one of the four particle systems plays; this starts its
        // 6-second timer and hides the JC button.
        if (P11.isPlaying || P12.isPlaying || P21.isPlaying || P22.isPlaying)
        {
            _JiShi_Shou = true;
            _Shou.SetActive(true);
            GmeButtonJC.SetActive(false);
        }
    }

    /// <summary>
    /// The burner moves back and forth 0.001 per frame between MuKuai.x − 0.0197 and MuKuai.x +
    /// 0.023. With MuKuai at x = 0, one pass covers 0.0427, about 43 frames, so the speed depends
    /// on frame rate.
    /// </summary>
    private void JiuJinDenMove()
    {
        if (gmeJiuJingDeng.transform.position.x >= MuKuai.transform.position.x + 0.023f)
        {
            _Move = false;
        }

        if (gmeJiuJingDeng.transform.position.x <= MuKuai.transform.position.x - 0.031f + 0.0113f)
        {
            _Move = true;
        }

        Vector3 position = gmeJiuJingDeng.transform.position;
        if (_Move)
        {
            gmeJiuJingDeng.transform.position = new Vector3(position.x + 0.001f, position.y, position.z);
        }
        else
        {
            gmeJiuJingDeng.transform.position = new Vector3(position.x - 0.001f, position.y, position.z);
        }
    }

    /// <summary>
    /// This only sets Lab3D.isMouseCtrlButton to true.
    /// </summary>
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Returns true on the first exact symbol match and false for an empty list.
    /// </summary>
    private bool HaveYP(LabObjectChem _chem, string _Symbol)
    {
        for (int b = 0; b < _chem.chemContainer.yp.Count; b++)
        {
            if (_chem.chemContainer.yp[b].symbol == _Symbol)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Gives the moles of the MnO2 entry divided by total gas moles, for example 0.003 / 0.01 =
    /// 0.3. It returns 0 when the entry is missing or the total is below 1e-10, which avoids
    /// dividing by zero.
    /// </summary>
    private float fpersentO2(LabObjectChem _chem)
    {
        float fPercent = 0f;
        float fMol = 0f;
        int mnO2Index = _chem.chemContainer.GetYPIndex("MnO2");
        if (mnO2Index != -1)
        {
            fMol = _chem.chemContainer.yp_mol[mnO2Index];
        }

        if (_chem.chemContainer.all_qiti_mol < 1e-10)
        {
            fPercent = 0f;
        }
        else
        {
            fPercent = fMol / _chem.chemContainer.all_qiti_mol;
        }

        return (fPercent);
    }

    /// <summary>
    /// Moving an object to the NoBeClick layer is how Update locks items until their stage is
    /// reached.
    /// </summary>
    private void CantMove(GameObject game)
    {
        game.layer = LayerMask.NameToLayer("NoBeClick");
    }
}
