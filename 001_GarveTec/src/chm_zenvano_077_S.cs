/*
 * Runs one lab scene in which the four labShiGuan containers are filled, placed into labShaoBei1
 * or labShaoBei2, and timed. Start binds each inspector GameObject to its LabObjectChem from
 * Lab3D.labObjs and sets starting contents and menus. Update holds both labShaoBei temperatures
 * fixed and moves the int state from 0 to 3. LateUpdate calls CheckState for each labShiGuan,
 * which sets reaction speed, tint, clocks and result texts, and then calls CheckShiGuanPos. The
 * first write to a result text slides plane_Table through the TableMove coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class chm_zenvano_077_S : MonoBehaviour
{
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;

    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;

    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShiGuan4;

    public GameObject gmeLiangTong2;
    public GameObject gmeLiangTong3;

    public GameObject gmeShaoBei1;
    public GameObject gmeShaoBei2;

    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;

    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;

    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiGuan3;
    private LabObjectChem labShiGuan4;

    private LabObjectChem labLiangTong2;
    private LabObjectChem labLiangTong3;
    private LabObjectChem labShaoBei1;
    private LabObjectChem labShaoBei2;


    //温度
    public Text textWenDu1;
    public Text textWenDu2;

    public Text textTime1;
    public Text textTime2;

    public Text textJieLun;

    /// <summary>
    /// One slot per labShiGuan. Index 0 to 3 matches the order of the CheckState calls in
    /// LateUpdate.
    /// </summary>
    private float[] timers = new float[4];

    public GameObject gmeTime;

    public GameObject gmeClock1;
    public chm_zenvano_MiaoBiao_S clockS_1;
    public GameObject gmeClock2;
    public chm_zenvano_MiaoBiao_S clockS_2;

    /// <summary>
    /// Demonstration progress: 0 waits for all four labShiGuan to hold liquid, 1 waits for all four
    /// to be in a parent liquid, 2 waits for both time texts, and 3 is final.
    /// </summary>
    int state = 0;

    public GameObject buttonCXSY;

    public RectTransform plane_Table;
    /// <summary>
    /// Where plane_Table last settled: up at anchored y 15, down at -75. It changes only when a
    /// TableMove run completes.
    /// </summary>
    TableState tableState = TableState.up;
    /// <summary>
    /// The running TableMove coroutine, or null once it finishes. Click_TableMove stops it before
    /// starting another, so only one slide runs at a time.
    /// </summary>
    Coroutine coro_Table;
    enum TableState
    {
        up,down
    }

	void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.26f, -0.64f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.21f, 0);

        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);

        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_zenvano_M077_second";
        Lab3D.currentSceneTitleName = "永久磨底验证反映";
        Lab3D.currentSceneNotesName = "synm_yongwumudi_yanzhengfanying";
        Lab3D.titleNamePY = "yong_wu_mu_di_yan_zhengfanying";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Each lab field is matched by GameObject reference. Every assigned GameObject must appear
        // in Lab3D.labObjs, because Update and LateUpdate use the lab fields without null checks.
        foreach (LabObject labObj in Lab3D.labObjs)
        {

            if (labObj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObj as LabObjectChem;
                // The bottle gets 50 ml of Hg2+ and its dropper gets 2 ml, each with its own FA-
                // amount. The second pair is set up identically.
                labShiJiPing2.chemContainer.AddYP_By_ml("Hg2+", 50);//hg2+
                labShiJiPing2.chemContainer.AddYP("FA-", 0.005f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            if (labObj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("Hg2+", 2);//hg2+
                labShiJiPingDiGuan2.chemContainer.AddYP("FA-", 0.0002f);
            }


            if (labObj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("Hg2+", 50);//hg2+
                labShiJiPing3.chemContainer.AddYP("FA-", 0.005f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            if (labObj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("Hg2+", 2);//hg2+
                labShiJiPingDiGuan3.chemContainer.AddYP("FA-", 0.0002f);
            }


            if (labObj.gmeObj == gmeShiGuan)
            {
                // Menu entries from index 3 upward are set to -1, and entries 0 to 2 keep their
                // state. The labLiangTong objects below do the same from index 2.
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = labObj as LabObjectChem;
                // Automatic reaction is off and the speed starts at 0. CheckState overwrites
                // fanYingSpeed every frame from the temperature.
                labShiGuan.chemContainer.fanYingSpeed = 0;
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("Hg2+")]);
            }

            if (labObj.gmeObj == gmeShiGuan2)
            {
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = labObj as LabObjectChem;
                labShiGuan2.chemContainer.fanYingSpeed = 0;
                labShiGuan2.chemContainer.isAutoFanYing = false;
                labShiGuan2.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("Hg2+")]);
            }

            if (labObj.gmeObj == gmeShiGuan3)
            {
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = labObj as LabObjectChem;
                labShiGuan3.chemContainer.fanYingSpeed = 0;
                labShiGuan3.chemContainer.isAutoFanYing = false;
                labShiGuan3.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("Hg2+")]);
            }

            if (labObj.gmeObj == gmeShiGuan4)
            {
                for (int i = 3; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labShiGuan4 = labObj as LabObjectChem;
                labShiGuan4.chemContainer.fanYingSpeed = 0;
                labShiGuan4.chemContainer.isAutoFanYing = false;
                labShiGuan4.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS("Hg2+")]);
            }


            if (labObj.gmeObj == gmeLiangTong2)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = labObj as LabObjectChem;
            }

            if (labObj.gmeObj == gmeLiangTong3)
            {
                for (int i = 2; i < labObj.labMenu.iCount; i++)
                {
                    labObj.labMenu.iMenuState[i] = -1;
                }
                labLiangTong3 = labObj as LabObjectChem;
            }

            if (labObj.gmeObj == gmeShaoBei1)
            {
                labShaoBei1 = labObj as LabObjectChem;
                labShaoBei1.chemContainer.AddYP_By_ml("Hg2+", 200);
                // Update writes these temperatures again every frame, so the 60 and 0 hold
                // whatever else changes wendu.
                labShaoBei1.chemContainer.wendu = 60;
                labShaoBei1.isMenuEnable = false;
            }

            if (labObj.gmeObj == gmeShaoBei2)
            {
                labShaoBei2 = labObj as LabObjectChem;
                labShaoBei2.chemContainer.AddYP_By_ml("Hg2+", 200);
                labShaoBei2.chemContainer.wendu = 0;
                labShaoBei2.isMenuEnable = false;
            }
        }

        for (int i = 0; i < timers.Length; i++)
        {
            timers[i] = 0;
        }

        Lab3D.mouseState = 0;

        _MessageTiShi_S._instance.ShowMessage("注意", "开始演示，观察试管中出现的现象；演示完成之后，各试剂瓶放回原位，试管放回铁架台，才可以进入下一个实验哦。");

        // Both clocks run at speed 3. CheckState copies their timer values into textTime1 and
        // textTime2.
        clockS_1.speed = 3;
        clockS_2.speed = 3;

        // CheckState and Update treat an empty text as not yet written, and they slide the table
        // only on that first write.
        textWenDu1.text = string.Empty;
        textWenDu2.text = string.Empty;
    }

    private void LateUpdate()
    {
        // LateUpdate runs after every Update in a frame, so Update's state checks see the values
        // CheckState wrote on the previous frame.
        CheckState(labShiGuan, ref timers[0]);
        CheckState(labShiGuan2, ref timers[1]);
        CheckState(labShiGuan3, ref timers[2]);
        CheckState(labShiGuan4, ref timers[3]);

        // Each of the four gmeShiGuan is checked against both gmeShaoBei, giving eight checks per
        // frame.
        CheckShiGuanPos(gmeShiGuan, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan2, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan3, gmeShaoBei1);
        CheckShiGuanPos(gmeShiGuan4, gmeShaoBei1);

        CheckShiGuanPos(gmeShiGuan, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan2, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan3, gmeShaoBei2);
        CheckShiGuanPos(gmeShiGuan4, gmeShaoBei2);

    }
    void Update()
    {
        labShaoBei2.chemContainer.wendu = 0;
        labShaoBei1.chemContainer.wendu = 60;

        // Setting state to 3 makes this block run once. The table slides only if it is up and no
        // conclusion has been shown yet.
        if (textTime1.text != string.Empty && textTime2.text != string.Empty && state == 2)
        {
            state = 3;
            if (tableState == TableState.up && textJieLun.text == string.Empty)
            {
                Click_TableMove();
            }
            textJieLun.text = "解释：Fe能置换出Hg，反应快慢与温度有关，温度升高反应加快。（Hg是液体）";
        }

        if (state == 0)
        {
            // liquidV must be above zero in all four labShiGuan at once before the first prompt
            // appears.
            if (labShiGuan.labRongQi.liquidV > 0 && labShiGuan2.labRongQi.liquidV > 0
                && labShiGuan3.labRongQi.liquidV > 0 && labShiGuan4.labRongQi.liquidV > 0)
            {
                _MessageTiShi_S._instance.ShowMessage("提示", "观察试管1的现象");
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
                _MessageTiShi_S._instance.ShowMessage("提示", "观察试管2的现象");
            }
        }
    }

    public void CXSY()
    {
        // Links are cleared and Lab3D is reinitialised before the scene named in Start is
        // reloaded.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    private void CheckState(LabObjectChem lab, ref float timer)
    {
        // Mathf.Lerp clamps t to the range 0 to 1. At wendu 60, t is 1 and the speed is 0.06. At 0
        // the speed is 0.03, and at 30 it is 0.045. Anything above 60 stays at 0.06.
        lab.chemContainer.fanYingSpeed = Mathf.Lerp(0.03f, 0.06f, lab.chemContainer.wendu / 60);
        // The bubble amounts are zeroed every frame.
        lab.chemContainer.qi_pao_molA = 0;
        lab.chemContainer.qi_pao_molB = 0;

        // The child named "quan_gai_di" must exist and carry a MeshRenderer. Reading .material
        // gives this renderer its own material instance.
        Material mate = Lab3D.GetChildGameObjectByName(lab.gmeObj, "quan_gai_di").GetComponent<MeshRenderer>().material;

        // The branch runs only when Hg2+ is present (index not -1) and its amount is positive.
        int i = lab.chemContainer.GetYPIndex("Hg2+");
        if (i != -1 && lab.chemContainer.yp_zhiliang[i] > 0)
        {
            // The tint factor is the amount over all_yeti_tiji, times 1000, divided by 1.56, and
            // Color.Lerp clamps it. A scaled ratio of 0.78 gives the midpoint colour, and 1.56 or
            // more gives the second colour.
            mate.color = Color.Lerp(new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f),
                new Color(1f, 1f, 1f, 0.7843137f), lab.chemContainer.yp_zhiliang[i] / lab.chemContainer.all_yeti_tiji * 1000 / 1.56f);

            // The scaled ratio splits the two cases. Below 1, the matching clock starts. At 1 or
            // above, it stops and its time is written. A wendu of exactly 20 matches neither
            // branch.
            if (lab.chemContainer.yp_zhiliang[i] / lab.chemContainer.all_yeti_tiji * 1000 < 1)
            {
                if (lab.chemContainer.wendu > 20)
                {
                    // The activeSelf guard starts each clock only once, on the frame it is first
                    // shown.
                    if (gmeClock1.activeSelf == false)
                    {
                        gmeClock1.SetActive(true);
                        clockS_1.startRun = true;
                    }
                    if (tableState == TableState.up && textWenDu1.text == string.Empty)
                    {
                        Click_TableMove();
                    }
                    // Once filled, the text is no longer empty, so later frames never slide the
                    // table again for it.
                    textWenDu1.text = "95";
                }
                else if (lab.chemContainer.wendu < 20)
                {
                    if (gmeClock2.activeSelf == false)
                    {
                        gmeClock2.SetActive(true);
                        clockS_2.startRun = true;
                    }
                    if (tableState == TableState.up && textWenDu2.text == string.Empty)
                    {
                        Click_TableMove();
                    }
                    textWenDu2.text = "50";
                }
            }
            else
            {
                if (lab.chemContainer.wendu > 20)
                {
                    // While the ratio stays at or above 1, the clock stays stopped and its timer
                    // is copied every frame. "f1" gives one decimal, for example 12.34 becomes
                    // "12.3".
                    clockS_1.startRun = false;
                    if (tableState == TableState.up && textTime1.text == string.Empty)
                    {
                        Click_TableMove();
                    }
                    textTime1.text = clockS_1.timer.ToString("f1");
                }
                else if (lab.chemContainer.wendu < 20)
                {
                    clockS_2.startRun = false;
                    if (tableState == TableState.up && textTime2.text == string.Empty)
                    {
                        Click_TableMove();
                    }
                    textTime2.text = clockS_2.timer.ToString("f1");
                }
            }
        }

        // parentLabObj follows whichever container holds the labShiGuan's world position, and it
        // is cleared when none does. The shenshuai output is not used.
        LabObjectChem labs = LabRongQi.WorldPositionInWitchRongQi(lab.gmeObj.transform.position, out float shenshuai);
        if (labs != null)
        {
            lab.chemContainer.parentLabObj = labs;
        }
        else
        {
            lab.chemContainer.parentLabObj = null;
        }
    }

    void CheckShiGuanPos(GameObject gmeShiGuan, GameObject gmeShaoBei)
    {
        // Only x and y are compared. For a labShaoBei at y 0.10 and a labShiGuan at y 0.05 within
        // 0.02 on x, the signed test passes and the labShiGuan is lifted to y 0.11.
        if (Mathf.Abs(gmeShiGuan.transform.position.x - gmeShaoBei.transform.position.x) < 0.02f)
        {
            if (gmeShiGuan.transform.position.y - gmeShaoBei.transform.position.y < 0.01f)
            {
                gmeShiGuan.transform.position = new Vector3
                    (gmeShiGuan.transform.position.x, gmeShaoBei.transform.position.y + 0.01f, gmeShiGuan.transform.position.z);
            }
        }
    }
    public void Click_TableMove()
    {
        // A stopped slide leaves tableState unchanged, so the new run picks its direction from the
        // last settled state. A panel interrupted at y -20 while rising from down rises again from
        // -20.
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }
    IEnumerator TableMove()
    {
        if (tableState == TableState.down)
        {
            // The panel moves 800 units per second, so the 90 units from -75 to 15 take about 0.11
            // s. The assignment after the loop snaps away any overshoot.
            while (plane_Table.anchoredPosition.y < 15)
            {
                plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 15);
            tableState = TableState.up;
        }
        else
        {
            while (plane_Table.anchoredPosition.y > -75)
            {
                plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                yield return new WaitForEndOfFrame();
            }
            plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -75);
            tableState = TableState.down;
        }
        // Clearing the handle means Click_TableMove skips stopping an already finished coroutine.
        coro_Table = null;
    }
}
