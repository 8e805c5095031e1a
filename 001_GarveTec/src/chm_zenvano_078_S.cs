/*
 * Runs one interactive chemistry scene. Start sets the camera and scene labels, matches each entry
 * of Lab3D.labObjs to an inspector GameObject, caches it as LabObjectChem and preloads reagents or
 * locks menu entries. Update moves a small state machine forward: first all four ShiGuan
 * containers must hold "q_lyjg_50040_n", then all four must sit in a parent liquid, then both
 * timing texts must be filled. In LateUpdate, CheckState ties each ShiGuan's reaction speed, gas
 * colour and the two stopwatches to its contents, and CheckShiGuanPos keeps the ShiGuan objects
 * from sinking into either ShaoBei. A coroutine slides the plane_Table panel between two heights.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_078_S : MonoBehaviour
{
    /// <summary>
    /// Scene objects assigned in the inspector; Start finds their LabObjectChem counterparts by
    /// comparing against LabObject.gmeObj.
    /// </summary>
    public GameObject gmeShiJiPing1, gmeShiJiPingDiGuan1, gmeShiJiPing2, gmeShiJiPingDiGuan2, gmeShiJiPing3, gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan, gmeShiGuan2, gmeShiGuan3, gmeShiGuan4;
    public GameObject gmeLiangTong2, gmeLiangTong3;
    public GameObject gmeShaoBei1, gmeShaoBei2;
    /// <summary>
    /// Filled in Start only when the matching GameObject appears in Lab3D.labObjs; Update and
    /// LateUpdate dereference them without null checks.
    /// </summary>
    LabObjectChem labShiJiPing1, labShiJiPingDiGuan1, labShiJiPing2, labShiJiPingDiGuan2, labShiJiPing3, labShiJiPingDiGuan3;
    LabObjectChem labShiGuan, labShiGuan2, labShiGuan3, labShiGuan4;
    LabObjectChem labLiangTong2, labLiangTong3;
    LabObjectChem labShaoBei1, labShaoBei2;

    public Text textXianXiang1, textXianXiang2, textJieLun;

    public GameObject gmeTime;
    public GameObject gmeClock1;
    /// <summary>
    /// clockS_1 times a run whose temperature stays below 19.95 and clockS_2 times the others, as
    /// chosen in CheckState.
    /// </summary>
    public chm_zenvano_MiaoBiao_S clockS_1;

    public GameObject gmeClock2;
    public chm_zenvano_MiaoBiao_S clockS_2;
    /// <summary>
    /// Copied into both stopwatches in Start and used to scale the reaction speed in CheckState.
    /// </summary>
    public int speed;
    /// <summary>
    /// Progress flag: 0 waits for the reagent in all four ShiGuan, 1 waits for all four to be in a
    /// parent liquid, 2 waits for both timing texts, and 3 means the conclusion has been shown.
    /// </summary>
    int state;
    public GameObject buttonCXSY;

    private void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.03f, 0.27f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.03f, 0.22f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);

        // The camera values set just above must be in place before initCamrea reads them for slot
        // 1.
        Lab3D.labScene.initCamrea(GameObject.Find("CamreaAll").GetComponent<Camera>(), 1);
        Lab3D.currentSceneNotesName = "79_释放区";
        Lab3D.currentSceneTitleName = "79-气体收集";
        // CXSY reloads the scene under this name, so it must match the scene's build name.
        Lab3D.currentSceneName = "CHM_zenvano_079_SFQ";
        Lab3D.titleNamePY = "分液漏斗";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = item as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 50f);
                labShiJiPing1.chemContainer.AddYP("shiji_a", 0.05f);
                // speedXiShuQD is set to 1 only on the three ShiJiPing objects, not on their
                // DiGuan partners.
                labShiJiPing1.labRongQi.speedXiShuQD = 1f;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = item as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 2f);
                labShiJiPingDiGuan1.chemContainer.AddYP("shiji_a", 0.002f);
            }
            else if (item.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = item as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 50f);
                labShiJiPing2.chemContainer.AddYP("shiji_b", 0.005f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = item as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("shiji_b", 0.0002f);
            }
            else if (item.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = item as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 50f);
                labShiJiPing3.chemContainer.AddYP("tongqi", 0.05f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            else if (item.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = item as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("tongqi", 0.002f);
            }
            else if (item.gmeObj == gmeShiGuan)
            {
                // Sets every menu entry from index 2 upward to -1 and leaves entries 0 and 1 as
                // they were; when iCount is 2 or less, nothing changes.
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = item as LabObjectChem;
                // Zeroed here, but CheckState recomputes it on the first LateUpdate.
                labShiGuan.chemContainer.fanYingSpeed = 0;
            }
            else if (item.gmeObj == gmeShiGuan2)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = item as LabObjectChem;
                labShiGuan2.chemContainer.fanYingSpeed = 0;
            }
            else if (item.gmeObj == gmeShiGuan3)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = item as LabObjectChem;
                labShiGuan3.chemContainer.fanYingSpeed = 0;
            }
            else if (item.gmeObj == gmeShiGuan4)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labShiGuan4 = item as LabObjectChem;
                labShiGuan4.chemContainer.fanYingSpeed = 0;
            }
            else if (item.gmeObj == gmeLiangTong2)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = item as LabObjectChem;
            }
            else if (item.gmeObj == gmeLiangTong3)
            {
                for (int i = 2; i < item.labMenu.iCount; i++)
                {
                    item.labMenu.iMenuState[i] = -1;
                }
                labLiangTong3 = item as LabObjectChem;
            }
            else if (item.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = item as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 200f);
                // These containers only receive 200 ml of the base liquid and take no menu
                // actions.
                labShaoBei1.isMenuEnable = false;
            }
            else if (item.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = item as LabObjectChem;
                labShaoBei2.chemContainer.AddYP_By_ml("q_lyjg_50040_n", 200f);
                labShaoBei2.isMenuEnable = false;
            }
        }
        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage("实验提示", "请按实验步骤完成实验。");
        clockS_1.speed = speed;
        clockS_2.speed = speed;
    }

    private void LateUpdate()
    {
        CheckState(labShiGuan);
        CheckState(labShiGuan2);
        CheckState(labShiGuan3);
        CheckState(labShiGuan4);
        CheckShiGuanPos(gmeShiGuan, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan2, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan3, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan4, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan2, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan3, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan4, gmeShaoBei2);
    }

    private void Update()
    {
        // Runs every frame in Update, before LateUpdate, so CheckState always sees this container
        // at temperature 0.
        labShaoBei2.chemContainer.wendu = 0;

        if (state == 0)
        {
            // GetYPIndex returns -1 when the substance is absent, so all four containers must hold
            // the liquid before the prompt appears.
            if (labShiGuan.chemContainer.GetYPIndex("q_lyjg_50040_n") != -1 && labShiGuan2.chemContainer.GetYPIndex("q_lyjg_50040_n") != -1
                && labShiGuan3.chemContainer.GetYPIndex("q_lyjg_50040_n") != -1 && labShiGuan4.chemContainer.GetYPIndex("q_lyjg_50040_n") != -1)
            {
                _MessageTiShi_S._instance.ShowMessage("提示", "试剂已加入，请继续实验。");
                state = 1;
            }
        }
        else if (state == 1)
        {
            if (labShiGuan.chemContainer.isInParentLiquid && labShiGuan2.chemContainer.isInParentLiquid
                && labShiGuan3.chemContainer.isInParentLiquid && labShiGuan4.chemContainer.isInParentLiquid)
            {
                state = 2;
                gmeTime.SetActive(true);
                _MessageTiShi_S._instance.ShowMessage("任务完成", "您成功完成实验，点击“重新实验”按钮完成新的实验！");
            }
        }

        // Checked on every frame but acts only once, because state moves to 3 immediately.
        if (textXianXiang1.text != string.Empty && textXianXiang2.text != string.Empty && state == 2)
        {
            state = 3;
            // The table slides only on the first frame the conclusion is written, while it is
            // still up; later frames find the text already set.
            if (TableState.up == tableState && textJieLun.text == string.Empty)
            {
                Click_TableMove();
            }
            textJieLun.text = "结论：氧化还原反应的特征是反应过程中元素的化合价发生变化。";
        }
    }
    /// <summary>
    /// Defaults to up, the first enum value, until TableMove finishes a slide.
    /// </summary>
    TableState tableState;
    enum TableState { up, down }
    Coroutine coro_Table;
    /// <summary>
    /// Called once per frame for each ShiGuan; it recomputes the speed, clears precipitate and
    /// reassigns the parent container every time, so these values never build up between frames.
    /// </summary>
    void CheckState(LabObjectChem lab)
    {
        // Mathf.Lerp clamps t to [0,1]. With speed 10, a temperature of 0 gives 0.015, 10 gives
        // 0.0175, and 20 or more gives 0.02.
        lab.chemContainer.fanYingSpeed = Mathf.Lerp(0.0015f * speed, 0.002f * speed, lab.chemContainer.wendu / 20f);
        for (int i = 0; i < lab.chemContainer.chendian_mol.Length; i++)
        {
            // Clearing chendian_mol every frame means no precipitate amount survives into the next
            // frame.
            lab.chemContainer.chendian_mol[i] = 0;
        }
        Material gas = Lab3D.GetChildGameObjectByName(lab.gmeObj, "GAS").GetComponent<MeshRenderer>().material;

        int indexxy = lab.chemContainer.GetYPIndex("xiyeA");
        int indextq = lab.chemContainer.GetYPIndex("tongqi");

        if (indexxy != -1 && indextq != -1)
        {
            // The concentration is mol / all_yeti_tiji * 1000. For example, 0.000005 mol in 1 unit
            // of volume gives 0.005, which is below 0.01 and takes this branch.
            if (lab.chemContainer.yp_mol[indexxy] / lab.chemContainer.all_yeti_tiji * 1000 < 0.01f)
            {
                for (int i = 0; i < lab.chemContainer.fcs.Count; i++)
                {
                    if (lab.chemContainer.fcs[i].name == "d1_dkbj_c_tq")
                    {
                        lab.chemContainer.fcs[i].isEnabled = false;
                        lab.chemContainer.fcs[i].fSpeed = 0.0001f;
                    }
                }

                // The temperature picks the stopwatch. Each one is started only once, while its
                // GameObject is still inactive.
                if (lab.chemContainer.wendu < 19.95f)
                {
                    if (!gmeClock1.activeSelf)
                    {
                        gmeClock1.SetActive(true);
                        clockS_1.startRun = true;
                    }
                }
                else
                {
                    if (!gmeClock2.activeSelf)
                    {
                        gmeClock2.SetActive(true);
                        clockS_2.startRun = true;
                    }
                }
            }
            else
            {
                int indexfzy = lab.chemContainer.GetYPIndex("fzya");
                if (indexfzy != -1)
                {
                    // t = concentration / 0.01, and Color.Lerp clamps it. A concentration of 0.005
                    // gives t = 0.5, halfway between the pale and blue colours; 0.01 or more gives
                    // the full blue.
                    gas.color = Color.Lerp(new Color(180 / 255f, 198 / 255f, 204 / 255f, 50 / 255f), new Color(33 / 255f, 86 / 255f, 178 / 255f, 120 / 255f), lab.chemContainer.yp_mol[indexfzy] / lab.chemContainer.all_yeti_tiji * 1000 / 0.01f);
                }

                // Above the threshold the reaction is turned back on, with the same fSpeed as in
                // the branch that disables it.
                for (int i = 0; i < lab.chemContainer.fcs.Count; i++)
                {
                    if (lab.chemContainer.fcs[i].name == "d1_dkbj_c_tq")
                    {
                        lab.chemContainer.fcs[i].isEnabled = true;
                        lab.chemContainer.fcs[i].fSpeed = 0.0001f;
                    }
                }

                // The ratio is compared against 0.8, so the stopwatch stops once the concentration
                // of "fzya" passes 0.008.
                if (indexfzy != -1 && lab.chemContainer.yp_mol[indexfzy] / lab.chemContainer.all_yeti_tiji * 1000 / 0.01f > 0.8f)
                {
                    if (lab.chemContainer.wendu < 19.95f)
                    {
                        clockS_1.startRun = false;
                        // The empty-text test lets the table slide only on the first qualifying
                        // frame. The text is then rewritten every frame with the stopped timer.
                        if (TableState.up == tableState && textXianXiang1.text == string.Empty)
                        {
                            Click_TableMove();
                        }
                        // Format "000.0" pads and rounds the value, so 12.34 becomes "012.3".
                        textXianXiang1.text = clockS_1.timer.ToString("000.0");
                    }
                    else
                    {
                        clockS_2.startRun = false;
                        if (TableState.up == tableState && textXianXiang2.text == string.Empty)
                        {
                            Click_TableMove();
                        }
                        textXianXiang2.text = clockS_2.timer.ToString("000.0");
                    }
                }
            }
        }

        // Finds which container the ShiGuan's world position falls in. The result is stored as
        // parentLabObj on every frame.
        LabObjectChem parent = LabRongQi.WorldPositionInWitchRongQi(lab.gmeObj.transform.position, out float xishu);
        lab.chemContainer.parentLabObj = parent;
    }

    /// <summary>
    /// Checks only whether the x positions are within 0.02. If the ShiGuan is less than 0.01 above
    /// the ShaoBei, or anywhere below it, its y is raised to 0.01 above the ShaoBei, and x and z
    /// are kept.
    /// </summary>
    void CheckShiGuanPos(GameObject gmeShiGuan, GameObject gmeShaoBei)
    {
        Vector3 posSG = gmeShiGuan.transform.position;
        if (Mathf.Abs(posSG.x - gmeShaoBei.transform.position.x) < 0.02f)
        {
            posSG = gmeShiGuan.transform.position;
            if (posSG.y - gmeShaoBei.transform.position.y < 0.01f)
            {
                gmeShiGuan.transform.position = new(gmeShiGuan.transform.position.x, gmeShaoBei.transform.position.y + 0.01f, gmeShiGuan.transform.position.z);
            }
        }
    }

    /// <summary>
    /// Stops any running slide before starting a new one, so only one TableMove coroutine moves the
    /// panel. Because tableState changes only when a slide ends, an interrupted slide resumes in
    /// the same direction.
    /// </summary>
    public void Click_TableMove()
    {
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }

    /// <summary>
    /// Moves the panel 800 units per second, scaled by frame time: down to y = -89 when the state
    /// is up, or up to y = 30 when it is down. It then snaps to the end value, flips tableState and
    /// clears coro_Table.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {
            if (TableState.up == tableState)
            {
                if (plane_Table.anchoredPosition.y > -89)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -89);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                if (plane_Table.anchoredPosition.y < 30)
                {
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 30);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }

    public RectTransform plane_Table;
    /// <summary>
    /// Clears links and resets Lab3D before loading the current scene again, which restarts this
    /// script from Start.
    /// </summary>
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
