/*
 * Drives a Unity chemistry lab scene in which reagents are poured into a beaker. Awake sets the
 * singleton. Start sets up the camera and scene titles, then matches each entry of Lab3D.labObjs
 * to the inspector objects to fill reagent containers and set menu states. Each frame, Update
 * shows a message based on istate. It also watches the beaker: while both reagents are present, a
 * change in liquid volume swaps in the stirring rod and raises the reaction speed. CXSY reloads
 * the scene, and Click_TableMove slides a UI panel up or down with a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class chm_zenvano_043_S : MonoBehaviour
{
    /// <summary>
    /// Only the first instance is stored, so a later instance never replaces it.
    /// </summary>
    public  static chm_zenvano_043_S _instance;
    public GameObject gmeShaobei;
    public GameObject gmeLiangTong;
    public GameObject gmeLiangTong2;
    public GameObject gmeShiJiPingHCl;
    public GameObject gmeShiJiPingDiGuanHCl;
    public GameObject gmeShiJiPingNaOH;
    public GameObject gmeShiJiPingDiGuanNaOH;
    public GameObject gmeShiGuanZhiJia;
    public GameObject gmeBoLiBang;
    public GameObject gmeWenDuJi;

    /// <summary>
    /// Filled in Start by matching each lab object's gmeObj against the inspector fields; a handle
    /// stays null if no object matches.
    /// </summary>
    LabObjectChem labShaoBei,labLiangTong, labLiangTong2, labShiJiPingHCl, labShiJiPingNaOH, labShiJiPingDiGuanHCl, labShiJiPingDiGuanNaOH,labBoLiBang;

    LabObject labWenDuJi;

    /// <summary>
    /// While this is 1 or 2, Update shows its message again every frame; any other value shows
    /// nothing.
    /// </summary>
    public int istate;

    /// <summary>
    /// Rod model inside the beaker; it is hidden in Start and shown only on frames when the beaker
    /// volume changes.
    /// </summary>
    GameObject boLiBangInShaoBei;

    /// <summary>
    /// Starts at 0, so the first frame with both reagents and any nonzero volume counts as a
    /// change.
    /// </summary>
    float shaoBeiml;//假装去检测烧杯中体积的变化


    public GameObject buttonCXSY;

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        Lab3D.environmentQiTi =  JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }

    
     void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.2f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.16f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_zenvano_043";
        Lab3D.currentSceneTitleName = "金属与酸、碱溶液反应";
        Lab3D.currentSceneNotesName = "chm_zenvano_044";
        Lab3D.titleNamePY = "制取蒸馏水";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        // Menu loops start at index 2, so the first two entries of the cylinders and bottles keep
        // their state; the beaker's loop starts at 0 and sets every entry to -1.
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = a as LabObjectChem;
                labLiangTong2.labRongQi.speedXiShuQD = 5;
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = -1;
                }
            }
            else if (a.gmeObj == gmeShiJiPingHCl)
            {
                labShiJiPingHCl = a as LabObjectChem;
                // Each bottle holds 0.1 of solid and 50 ml of acid, and its dropper holds 0.004
                // and 2 ml. That is exactly 1/25 of each amount.
                labShiJiPingHCl.chemContainer.AddYP("面膜", 0.1f);
                labShiJiPingHCl.chemContainer.AddYP_By_ml("HCl(盐酸)", 50);
                labShiJiPingHCl.labRongQi.speedXiShuQD = 2;
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }
            }
            else if (a.gmeObj == gmeShiJiPingDiGuanHCl)
            {
                labShiJiPingDiGuanHCl = a as LabObjectChem;
                labShiJiPingDiGuanHCl.chemContainer.AddYP("面膜", 0.004f);
                labShiJiPingDiGuanHCl.chemContainer.AddYP_By_ml("HCl(盐酸)", 2);
            }
            else if (a.gmeObj == gmeShiJiPingNaOH)
            {
                labShiJiPingNaOH = a as LabObjectChem;
                labShiJiPingNaOH.chemContainer.AddYP("钾", 0.1f);
                labShiJiPingNaOH.chemContainer.AddYP_By_ml("HCl(盐酸)", 50);
                labShiJiPingNaOH.labRongQi.speedXiShuQD = 2;
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = 0;
                }
            }
            else if (a.gmeObj == gmeShiJiPingDiGuanNaOH)
            {
                labShiJiPingDiGuanNaOH = a as LabObjectChem;
                labShiJiPingDiGuanNaOH.chemContainer.AddYP("钾", 0.004f);
                labShiJiPingDiGuanNaOH.chemContainer.AddYP_By_ml("HCl(盐酸)", 2);
            }
            else if (a.gmeObj == gmeLiangTong)
            {
                labLiangTong = a as LabObjectChem;
                labLiangTong.labRongQi.speedXiShuQD = 5;
                for (int i = 2; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = -1;
                }
            }
            else if (a.gmeObj == gmeShaobei)
            {
                labShaoBei = a as LabObjectChem;
                // Looked up by child name; it is hidden until Update detects pouring.
                boLiBangInShaoBei = Lab3D.GetChildGameObjectByName(gmeShaobei, "bolibangzai烧杯");
                boLiBangInShaoBei.SetActive(false);
                for (int i = 0; i < a.labMenu.iCount; i++)
                {
                    a.labMenu.iMenuState[i] = -1;
                }
            }
            else if (a.gmeObj == gmeBoLiBang)
            {
                labBoLiBang = a as LabObjectChem;
            }
        }
        _MessageTiShi_S._instance.ShowMessage("干燥的铝和镁加入相同浓度的盐酸溶液会剧烈反应，用砝码比对质量的大小，取相同质量的铝和镁，分别加入相同浓度天盐酸溶液，会发现铝反应得较剧烈", "操作说明：操作说明：");
        Lab3D.mouseState = 0;
    }

    bool isThere;

    void Update()
    {
        if (istate == 1)
        {
            _MessageTiShi_S._instance.ShowMessage("烧杯的体积被改变", "烧杯的体积被改变");
        }

        if (istate == 2)
        {
            _MessageTiShi_S._instance.ShowMessage("烧杯的体积未被改变", "体积未变");
        }

        // GetYPIndex returns -1 when a substance is absent, so this branch runs only when both
        // solids are in the beaker.
        if (labShaoBei.chemContainer.GetYPIndex("钾") != -1 && labShaoBei.chemContainer.GetYPIndex("面膜") != -1)
        {
            // Exact float comparison. Example: a dropper adds 2 ml, so the volume goes from 0 to
            // 2. The rod is swapped in, shaoBeiml becomes 2, and stirring turns on. On the next
            // frame the volume still equals 2, so the else branch turns stirring off again.
            if (labShaoBei.chemContainer.all_yeti_tiji != shaoBeiml)
            {
                // Parks the free rod at y = 1000, out of view; isThere records this so the rod is
                // put back at y = 0.002 only once.
                gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 1000, gmeBoLiBang.transform.position.z);
                isThere = true;
                boLiBangInShaoBei.SetActive(true);
                shaoBeiml = labShaoBei.chemContainer.all_yeti_tiji;
                labShaoBei.labRongQi.isJiaoBan = true;
            }
            else
            {
                boLiBangInShaoBei.SetActive(false);
                if (isThere)
                {
                    gmeBoLiBang.transform.position = new Vector3(gmeBoLiBang.transform.position.x, 0.002f, gmeBoLiBang.transform.position.z);
                    isThere = false;
                }
                labShaoBei.labRongQi.isJiaoBan = false;
            }
        }

        // Runs every frame, even without reagents; the speed is 1 while stirring and 0.001
        // otherwise, a factor of 1000.
        if (labShaoBei.labRongQi.isJiaoBan)
        {
            labShaoBei.chemContainer.fanYingSpeed = 1;
        }
        else
        {
            labShaoBei.chemContainer.fanYingSpeed = 0.001f;
        }
    }

    public void CXSY()
    {
        // Clears links and resets Lab3D state before reloading, so the fresh scene starts empty.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene("chm_zenvano_043");
    }

    #region 桌子上移，下移
    Coroutine coro_Table;
    public RectTransform plane_Table;
    /// <summary>
    /// 桌子上下状态
    /// </summary>
    public TableState tableState;

    /// <summary>
    /// 移动方法
    /// </summary>
    public void Click_TableMove()
    {
        // Stopping the old coroutine keeps two movers off the panel at once. tableState only flips
        // when a move finishes, so a click mid-move restarts the move in the same direction.
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }

    /// <summary>
    /// Moves the panel 800 units per second between y = -22 (up) and y = -82 (down). The 60-unit
    /// trip takes about 0.075 s, and the position snaps to the exact limit on arrival.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {

            if (tableState == TableState.up)
            {
                if (plane_Table.anchoredPosition.y > -82)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                    // Yields once per frame, so each pass of the loop applies one frame's step.
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x,-82);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                if (plane_Table.anchoredPosition.y < -22)
                {
                    plane_Table.anchoredPosition += new Vector2(0,Time.deltaTime *800);
                    yield return new WaitForEndOfFrame();
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -22);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
        }
    }

    public enum TableState
    {
        up,
        down
    }
    #endregion
}
