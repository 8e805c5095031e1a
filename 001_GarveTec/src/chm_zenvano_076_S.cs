/*
 * Runs a two-tube timing lab scene. Start sets up the camera and scene names, finds the lab
 * objects that match the inspector references, puts starting amounts into their containers and
 * locks some of their menu entries. Each LateUpdate first passes both tubes to CheckState, which
 * sets the reaction speed and records a one-time nd value. It then watches how much "磷酸二氢钠" is
 * left in each tube to start and stop that tube's stopwatch. Finished times go into one of two
 * result rows, chosen by nd. Once both rows are filled, the conclusion is shown and state becomes
 * 1, which stops the result logic. The results panel slides down through a coroutine the first
 * time each text appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_076_S : MonoBehaviour
{
    #region 公共变量
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong2;
    public GameObject gmeLiangTong3;
    #endregion
    #region 私有变量

    /// <summary>
    /// Each field is filled in Start by matching a LabObject's gmeObj against the inspector
    /// references; any without a match stays null.
    /// </summary>
    private LabObjectChem labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3, labShiJiPingDiGuan3, labShiGuan, labShiGuan2, labLiangTong2, labLiangTong3;

    public Text textXianXiang1, textXianXiang2, textTime1, textTime2, textJieLun;
    /// <summary>
    /// Copies of each stopwatch's elapsed time, taken on every frame after that tube's "磷酸二氢钠" runs
    /// out.
    /// </summary>
    private float timer1, timer2;
    public GameObject gmeClock1;
    public chm_zenvano_MiaoBiao_S clockS_1;
    public GameObject gmeClock2;
    public chm_zenvano_MiaoBiao_S clockS_2;
    /// <summary>
    /// The value CheckState records for each tube at the moment "刚产生的氢气" first appears; above 1.1
    /// sends that tube's result to row 2, otherwise to row 1.
    /// </summary>
    private float nd_1, nd_2;
    /// <summary>
    /// Stays 0 until both result rows are filled, then becomes 1 and LateUpdate skips everything
    /// after the CheckState calls.
    /// </summary>
    private int state;

    public GameObject buttonCXSY;
    #endregion

    #region 协程变量
    public RectTransform plane_Table;
    /// <summary>
    /// Holds the running panel coroutine so a new click can stop it; TableMove sets it back to null
    /// on arrival.
    /// </summary>
    Coroutine coro_Table;
    enum TableState
    {
        up = 0,
        down = 1,
    }

    /// <summary>
    /// Starts at its default value up (0) and flips only when the panel reaches an end position.
    /// </summary>
    TableState tableState;
    #endregion


    private void Start()
    {
        #region 初始化执行
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.20f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.18f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "A_71_双氧水实验";
        Lab3D.currentSceneTitleName = "A_71_第1章第2节_《无机非金属材料的主角-硅》妙趣横生的化学实验";
        Lab3D.currentSceneNotesName = "实验";
        Lab3D.titleNamePY = "椎";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Objects are matched by reference, so a lab object whose gmeObj matches none of the eight
        // fields is ignored.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = a as LabObjectChem;
                // The second bottle and dropper are given twice the "刚产生的氢气" of the first pair
                // (0.1 vs 0.05, 0.004 vs 0.002) in the same liquid volume.
                labShiJiPing2.chemContainer.AddYP_By_ml("试剂A", 50f);
                labShiJiPing2.chemContainer.AddYP("刚产生的氢气", 0.05f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = a as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("试剂A", 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("刚产生的氢气", 0.002f);
            }
            else if (a.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = a as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("试剂A", 50f);
                labShiJiPing3.chemContainer.AddYP("刚产生的氢气", 0.1f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            else if (a.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = a as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("试剂A", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("刚产生的氢气", 0.004f);
            }
            else if (a.gmeObj == gmeShiGuan)
            {
                // Every menu entry of both tubes is set to -1, while the two cylinders below keep
                // their first two entries as they were.
                for (int b = 0; b < a.labMenu.iCount; b++)
                {
                    a.labMenu.iMenuState[b] = -1;
                }
                labShiGuan = a as LabObjectChem;
                labShiGuan.chemContainer.AddYP_By_ml("试剂A", 4f);
                labShiGuan.chemContainer.AddYP("磷酸二氢钠", 0.0004f);
                labShiGuan.chemContainer.AddYP("试剂B", 0.0008f);
                // A speed of 0 lets CheckState record nd on the first frame "刚产生的氢气" is present,
                // because only later in that call does the ratio set a nonzero speed.
                labShiGuan.chemContainer.fanYingSpeed = 0;
            }
            else if (a.gmeObj == gmeShiGuan2)
            {
                for (int b = 0; b < a.labMenu.iCount; b++)
                {
                    a.labMenu.iMenuState[b] = -1;
                }
                labShiGuan2 = a as LabObjectChem;
                labShiGuan2.chemContainer.AddYP_By_ml("试剂A", 4f);
                labShiGuan2.chemContainer.AddYP("磷酸二氢钠", 0.0004f);
                labShiGuan2.chemContainer.AddYP("试剂B", 0.0008f);
                labShiGuan2.chemContainer.fanYingSpeed = 0;
            }
            else if (a.gmeObj == gmeLiangTong2)
            {
                for (int b = 2; b < a.labMenu.iCount; b++)
                {
                    a.labMenu.iMenuState[b] = -1;
                }
                labLiangTong2 = a as LabObjectChem;
                labLiangTong2.chemContainer.fanYingSpeed = 0;
            }
            else if (a.gmeObj == gmeLiangTong3)
            {
                for (int b = 2; b < a.labMenu.iCount; b++)
                {
                    a.labMenu.iMenuState[b] = -1;
                }
                labLiangTong3 = a as LabObjectChem;
                labLiangTong3.chemContainer.fanYingSpeed = 0;
            }
        }

        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage("提示", "迷你-课本中的化学实验均配有视频讲解：【搜索】→【输入：迷你-课本实验标题】→【搜索结果：根据最相近的名字点击视频编辑】。");
        clockS_1.speed = 3;
        clockS_2.speed = 3;
        #endregion
    }

    private void LateUpdate()
    {
        #region 实时刷新
        // CheckState runs every frame, even after state becomes 1, so reaction speed keeps being
        // driven by the ratio.
        CheckState(labShiGuan, ref nd_1);
        CheckState(labShiGuan2, ref nd_2);
        if (state != 0)
            return;

        if (labShiGuan.chemContainer.GetYPIndex("刚产生的氢气") != -1)
        {
            // While "磷酸二氢钠" remains, the stopwatch is started once; the activeSelf check keeps it
            // from being restarted every frame.
            if (labShiGuan.chemContainer.yp_mol[labShiGuan.chemContainer.GetYPIndex("磷酸二氢钠")] > 0)
            {
                if (!gmeClock1.activeSelf)
                {
                    gmeClock1.SetActive(true);
                    clockS_1.startRun = true;
                }
            }
            else
            {
                clockS_1.startRun = false;
                timer1 = clockS_1.timer;
                // Row choice example: with 0.002 of "刚产生的氢气" and a total volume of 6 when first
                // seen, nd = 0.002 / (6 - 4) * 1000 = 1.0, giving row 1; with 0.004 it is 2.0,
                // giving row 2.
                if (nd_1 > 1.1f)
                {
                    // The panel slides only while it is up and the row is still empty, so it moves
                    // on the first result, not on every frame.
                    if (tableState == TableState.up && textXianXiang2.text == string.Empty)
                        Click_TableMove();
                    textXianXiang2.text = "点两下显现";
                    textTime2.text = timer1.ToString("f2");
                }
                else
                {
                    if (tableState == TableState.up && textXianXiang1.text == string.Empty)
                        Click_TableMove();
                    textXianXiang1.text = "点两下显现";
                    textTime1.text = timer1.ToString("f2");
                }
            }
        }

        if (labShiGuan2.chemContainer.GetYPIndex("刚产生的氢气") != -1)
        {
            if (labShiGuan2.chemContainer.yp_mol[labShiGuan2.chemContainer.GetYPIndex("磷酸二氢钠")] > 0)
            {
                if (!gmeClock2.activeSelf)
                {
                    gmeClock2.SetActive(true);
                    clockS_2.startRun = true;
                }
            }
            else
            {
                clockS_2.startRun = false;
                timer2 = clockS_2.timer;
                if (nd_2 > 1.1f)
                {
                    if (tableState == TableState.up && textXianXiang2.text == string.Empty)
                        Click_TableMove();
                    textXianXiang2.text = "点两下显现";
                    textTime2.text = timer2.ToString("f2");
                }
                else
                {
                    if (tableState == TableState.up && textXianXiang1.text == string.Empty)
                        Click_TableMove();
                    textXianXiang1.text = "点两下显现";
                    textTime1.text = timer2.ToString("f2");
                }
            }
        }

        // Both rows must hold text; the checks below slide the panel only for the first
        // conclusion.
        if (textXianXiang2.text != string.Empty && textXianXiang1.text != string.Empty)
        {
            if (tableState == TableState.up && textJieLun.text == string.Empty)
                Click_TableMove();
            textJieLun.text = "结论 锥形瓶B中的氢气的速率比锥形瓶A中的大";
            state = 1;
        }
        #endregion
    }

    /// <summary>
    /// 重新体验实验
    /// </summary>
    public void CXSY()
    {
        // Clears links and reinitialises Lab3D before reloading the scene named in Start, so the
        // new scene begins from fresh object state.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// 检查反应状态
    /// </summary>
    private void CheckState(LabObjectChem lab, ref float nongdu_CS)
    {
        int yiti_index, yeti_index;
        float ratio = 0;

        #region 切换执行
        // Both lookups return -1 when the container has no such entry, and nothing changes until
        // "刚产生的氢气" is present.
        yeti_index = lab.chemContainer.GetYPIndex("刚产生的氢气");
        yiti_index = lab.chemContainer.GetYPIndex("磷酸二氢钠");
        if (yeti_index != -1)
        {
            if (yiti_index == -1)
                ratio = lab.chemContainer.yp_mol[yeti_index] / lab.chemContainer.all_yeti_tiji * 1000.0f;
            else
            {
                _MessageTiShi_S._instance.ShowMessage("反应太剧烈", "将30%的双氧水滴加为3%");
                ratio = lab.chemContainer.yp_mol[yeti_index] / (lab.chemContainer.all_yeti_tiji / 1000 - lab.chemContainer.yp_mol[yiti_index] / 0.1f);

                // Lerp factor is the remaining "磷酸二氢钠" divided by the 0.0004 put in at Start, so
                // the tube begins at the second colour and moves toward the first as it is used
                // up; Color.Lerp clamps the factor to 0..1.
                if (lab.chemContainer.yp_mol[yiti_index] > 0)
                    Lab3D.GetChildGameObjectByName(lab.gmeObj, "中部").GetComponent<MeshRenderer>().material.color =
                        Color.Lerp(new Color(181.0f / 255, 189.0f / 255, 192.0f / 255, 54.0f / 255), new Color(172.0f / 255, 118.0f / 255, 184.0f / 255, 83.0f / 255), lab.chemContainer.yp_mol[yiti_index] / 0.0004f);
            }

            if (lab.chemContainer.fanYingSpeed == 0)
            {
                // The 4 subtracted matches the 4 ml put into each tube in Start; once the speed
                // below becomes nonzero, this value is never updated again.
                nongdu_CS = lab.chemContainer.yp_mol[yeti_index] / (lab.chemContainer.all_yeti_tiji - 4) * 1000.0f;
            }
        }

        // Example: a ratio of 2 gives speed 0.05 and halves qi_pao_molB. A ratio of 0.3 gives the
        // fixed speed 0.012 and scales it by 0.1. These factors apply again on every frame the
        // ratio stays positive. A ratio of 0 or below leaves both unchanged.
        if (ratio > 0.5f)
        {
            lab.chemContainer.fanYingSpeed = ratio * 0.025f;
            lab.chemContainer.qi_pao_molB *= 0.5f;
        }
        else if (ratio > 0)
        {
            lab.chemContainer.fanYingSpeed = 0.012f;
            lab.chemContainer.qi_pao_molB *= 0.1f;
        }
        #endregion
    }

    #region 协程

    /// <summary>
    /// 面板移动操作
    /// </summary>
    public void Click_TableMove()
    {
        // Only one move runs at a time; because tableState flips only on arrival, an interrupted
        // move restarts in the same direction.
        if (coro_Table != null)
            StopCoroutine(coro_Table);

        coro_Table = StartCoroutine(TableMove());
    }

    /// <summary>
    /// Moves the panel at 800 units per second between y = 29 (up) and y = -90 (down), a 119-unit
    /// trip of about 0.15 s.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {
            #region 切换执行
            if (tableState == TableState.up)
            {
                if (plane_Table.anchoredPosition.y > -90)
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                else
                {
                    // Snaps to the exact end, since the last step usually overshoots, then flips
                    // the state and ends the coroutine.
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -90);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                if (plane_Table.anchoredPosition.y < 29)
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 29);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
            // One step per frame; deltaTime keeps the speed independent of frame rate.
            yield return new WaitForEndOfFrame();
            #endregion
        }
    }

    #endregion


}
