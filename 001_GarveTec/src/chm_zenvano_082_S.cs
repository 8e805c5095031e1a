/*
 * Sets up a lab scene and keeps two test tubes' liquid color in step with their reagents. Start
 * fills the shared Lab3D globals and camera, then walks Lab3D.labObjs to cache each matched
 * LabObjectChem, load reagents into the bottles and droppers, and disable menu entries. Every
 * LateUpdate, ChangeColor recolors both tubes; the first time a reagent threshold is crossed it
 * fills a label and lowers the panel. The panel slides through one coroutine tracked in
 * coro_Table, which flips tableState on arrival. CXSY clears links, resets Lab3D and reloads the
 * current scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_082_S : MonoBehaviour
{
    /// <summary>
    /// Which end the panel last settled at; TableMove reads it to choose a direction and flips it
    /// only on arrival.
    /// </summary>
    private enum TableState
    {
        up, down
    }

    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong;

    private LabObjectChem labShiJiPing;
    private LabObjectChem labShiJiPingDiGuan;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;
    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labLiangTong;
    public Text textChange1;
    public Text textChange2;

    private int state = 0;

    public GameObject buttonCXSY;
    public RectTransform plane_Table;
    /// <summary>
    /// Starts at up, the enum's default, so the first Click_TableMove slides the panel down.
    /// </summary>
    TableState tableState;
    /// <summary>
    /// Handle of the slide in progress, or null when the panel is at rest.
    /// </summary>
    Coroutine coro_Table;
    void Awake()
    {
        // Awake runs before any Start in the scene, so other components reading this in their own
        // Start see the value whatever order those Start methods run in.
        Lab3D.environmentQiTi = "一次性手套(1)";
    }
    void Start()
    {
        #region 场景标题

        Lab3D.currentSceneTitleName = "神经元传导";
        Lab3D.titleNamePY = "Shénjīngyuán chuándǎo";

        #endregion
        #region 场景公共属性
        Lab3D.currentSceneName = "chm_zenvano_082_S";
        Lab3D.currentSceneNotesName = "NotesAll_chm_zenvano_082_S";
        Lab3D.environmentQiTi = "一次性手套(1)";
        //场景背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1);
        #endregion
        #region 摄像机位置与角度
        //摄像机初始视野
        Lab3D.labScene.initfieldOfView1 = 60f;
        //鼠标状态
        Lab3D.mouseState = 0;
        #endregion
        //仪器浮窗位置
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        #region 视角
        //视角位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.21f, -0.5f);
        //视角注视点
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.19f, 0);
        // Runs after the slot-1 camera position and look-at point are assigned, and uses the same
        // index 1.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
        #endregion

        #region 仪器实验

        // Each object is compared by reference with the inspector fields; the else-if chain lets
        // one object fill at most one field.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObject as LabObjectChem;
                // The dropper below gets the same ratio: 0.005 / 50 and 0.0002 / 2 are both 0.0001
                // per ml.
                labShiJiPing.chemContainer.AddYP_By_ml("溶液", 50f);
                labShiJiPing.chemContainer.AddYP("亚甲蓝", 0.005f);
                labShiJiPing.labRongQi.speedXiShuQD = 1;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = labObject as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("溶液", 2f);
                labShiJiPingDiGuan.chemContainer.AddYP("亚甲蓝", 0.0002f);
            }
            else if (labObject.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObject as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("乙酰胆碱", 50f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObject as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("乙酰胆碱", 2f);
            }
            else if (labObject.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObject as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("溶液", 50f);
                // Again the dropper matches: 0.3 / 50 and 0.012 / 2 are both 0.006 per ml.
                labShiJiPing3.chemContainer.AddYP("氯化钠", 0.3f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObject as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("溶液", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("氯化钠", 0.012f);
            }
            else if (labObject.gmeObj == gmeShiGuan)
            {
                // Every menu entry except index 2 gets state -1, leaving one action on this tube.
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiGuan2)
            {
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan2 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeLiangTong)
            {
                // Entries from index 2 upward get state -1, so only entries 0 and 1 stay as they
                // were.
                for (int i = 2; i < labObject.labMenu.iCount; i++)
                {
                    labObject.labMenu.iMenuState[i] = -1;
                }
                labLiangTong = labObject as LabObjectChem;
            }
        }
        #endregion

        _MessageTiShi_S._instance.ShowMessage("注：实验设置参数中氯化钾浓度为40mmol/L，乙酰胆碱浓度为0.01 mmol/L", "注：实验设置参数中氯化钾浓度为40mmol/L，乙酰胆碱浓度为0.01 mmol/L");

    }
    void LateUpdate()
    {
        // LateUpdate runs after every Update, so reagent changes made earlier in the same frame
        // are shown this frame.
        ChangeColor(labShiGuan);
        ChangeColor(labShiGuan2);
    }

    /// <summary>
    /// 重新实验按钮
    /// </summary>
    public void CXSY()
    {
        //清除连线
        Lab3D.RemoveAllLinkeds();

        //复位
        Lab3D.Init1();

        //读取场景
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /// <summary>
    /// 根据试剂含量改变试管颜色
    /// </summary>
    void ChangeColor(LabObjectChem lab)
    {
        // Reading .material gives this renderer its own material instance, so the color change
        // touches only this tube.
        Material mat_yt = Lab3D.GetChildGameObjectByName(lab.gmeObj, "main_yt_Yt_In").GetComponent<MeshRenderer>().material;

        // A tube without the dye reagent keeps whatever color it has.
        if (lab.chemContainer.GetYPIndex("亚甲蓝") == -1)
        {
            return;
        }
        int iYpIndex_YXJD = lab.chemContainer.GetYPIndex("乙酰胆碱");
        int iYpIndex_YHN = lab.chemContainer.GetYPIndex("氯化钠");

        //乙酰胆碱
        if (iYpIndex_YXJD != -1 && lab.chemContainer.yp_mol[iYpIndex_YXJD] > 0)
        {
            _MessageTiShi_S._instance.ShowMessage("请把试剂盘放下", "Qǐng bǎ shìjìpán fàngxià");
            // Color.Lerp clamps t to 0..1, so 0.005 mol gives the halfway color and 0.01 or more
            // gives the second color; the message is shown again every frame this holds.
            mat_yt.color = Color.Lerp(new Color(210 / 255f, 100 / 255f, 35 / 255f, 150 / 255f), new Color(255 / 255f, 60 / 255f, 0, 150 / 255f), lab.chemContainer.yp_mol[iYpIndex_YXJD] / 0.01f);
            // The empty-label check makes the panel move and label text happen once; it lowers the
            // panel only if it is up.
            if (textChange1.text == string.Empty)
            {
                if (tableState == TableState.up)
                {
                    Click_TableMove();
                }
                textChange1.text = "移液器";
            }
        }

        //氯化钠
        if (iYpIndex_YHN != -1 && lab.chemContainer.yp_mol[iYpIndex_YHN] > 0.0024f)
        {
            mat_yt.color = Color.Lerp(new Color(210 / 255f, 100 / 255f, 35 / 255f, 150 / 255f), new Color(255 / 255f, 255 / 255f, 0 / 255f, 150 / 255f), (lab.chemContainer.yp_mol[iYpIndex_YHN] - 0.0024f) / 0.0036f);
            if (textChange2.text == string.Empty)
            {
                if (tableState == TableState.up)
                {
                    Click_TableMove();
                }
                textChange2.text = "手柄轴";
            }
            // Returning keeps the base color below from overwriting the color just set.
            return;
        }

        // A tube colored by the first branch keeps that color; only when neither branch applied
        // does the base color get set.
        if (iYpIndex_YXJD != -1 && lab.chemContainer.yp_mol[iYpIndex_YXJD] > 0)
        {
            return;
        }
        // Same color as both Lerp starting points, so the tint does not jump when a reagent first
        // crosses its threshold.
        mat_yt.color = new Color(210 / 255f, 100 / 255f, 35 / 255f, 150 / 255f);
    }
    #region 面板移动
    public void Click_TableMove()
    {
        // A running slide is stopped before a new one starts so only one coroutine moves the
        // panel. tableState flips only on arrival, so a click mid-slide continues the same
        // direction.
        if (coro_Table == null)
        {
            coro_Table = StartCoroutine(TableMove());
        }
        else
        {
            StopCoroutine(coro_Table);
            coro_Table = StartCoroutine(TableMove());
        }
    }
    IEnumerator TableMove()
    {
        while (true)
        {
            if (tableState == TableState.up)
            {
                // At 800 units a second, the 60-unit trip between -22 and -82 takes about 0.075 s.
                if (plane_Table.anchoredPosition.y > -82)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    // Snapping to -82 removes the last frame's overshoot before the state flips.
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -82);
                    tableState = TableState.down;
                    // Clearing the handle lets the next click start a slide without stopping
                    // anything.
                    coro_Table = null;
                    yield break;
                }
            }
            else if (tableState == TableState.down)
            {
                if (plane_Table.anchoredPosition.y < -22)
                {
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    // Snaps to the top end, -22, then marks the panel up so the next slide goes
                    // down.
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -22);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
        }
    }
    #endregion

}
