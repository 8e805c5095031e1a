/*
 * Runs a two-sided reaction scene in which each side has a gmeFenYeLouDou, a gmeZhuiXingPing
 * holding Zn, a gmeZhuSheQi with a huosai plunger and a stopwatch. Start fills the containers and
 * caches objects, then Update reads the container contents every frame. H2 in a gmeZhuiXingPing
 * starts that side's stopwatch, and the H2 volume in the gmeZhuSheQi sets the plunger position.
 * When the plunger enters a narrow position window, that side writes its time and rate to Text
 * fields and stops its stopwatch, and the first side to do so lowers the table panel. LateUpdate
 * keeps each plunger from sinking below a fixed height after Update moves it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_075_S : MonoBehaviour
{
    public GameObject gmeFenYeLouDou1;
    public GameObject gmeFenYeLouDou2;
    public GameObject gmeZhuiXingPing1;
    public GameObject gmeZhuiXingPing2;
    public GameObject gmeMiaoBiao1;
    public GameObject gmeMiaoBiao2;
    public GameObject gmeZhuSheQi1;
    public GameObject gmeZhuSheQi2;
    public GameObject gmeTieJiaTai1;
    public GameObject gmeTieJiaTai2;

    private LabObjectChem labFenYeLouDou1;
    private LabObjectChem labFenYeLouDou2;

    private LabObjectChem labZhuiXingPing1;
    private LabObjectChem labZhuiXingPing2;

    private LabObjectChem labZhuSheQi1;
    private LabObjectChem labZhuSheQi2;

    private LabObject labTieJiaTai1;
    private LabObject labTieJiaTai2;

    private GameObject huoSai1;
    private GameObject huoSai2;

    public Text time1;
    public Text time4;
    public Text speed1;
    public Text speed4;
    public RectTransform plane_Table;
    //板子的上升下降标志
    private TableState tableState = TableState.up;
    private Coroutine coro_Table;

    //数据记录
    private int state = 0;
    private GameObject gmeZn1;
    private GameObject gmeZn2;

    //指示Zn大小
    private int indexZn_1 = -1;
    private int indexZn_2 = -1;

    //滑动条
    private GameObject gmeSlider;

    private bool isStop1 = false;
    private bool isStop2 = false;

    public GameObject buttonCXSY ;

    
    /// <summary>
    /// Sets the Lab3D camera and scene details, then binds each lab object to its inspector field
    /// by comparing gmeObj references.
    /// </summary>
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.02f, 0.34f, -0.76f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.02f, 0.26f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.environmentQiTi = "92,-350,";
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "Lab1_75_S_01";
        Lab3D.currentSceneTitleName = "锌粒和稀盐酸的反应";
        Lab3D.currentSceneNotesName = "教科书中用锌粒与稀硫酸的反应制取氢气，实验简便，反应速率适中，易于收集氢气，一般无需改动。本仿真实验中也采用锌粒和稀硫酸进行反应，培养学生利用氢气与氧化铜反应生成铜的实验技能。开始反应后，改变锌粒和稀硫酸的用量，可知纯度相同时，硫酸的量越多，反应越快。如果硫酸的浓度不大，锌粒匀速反应生成氢气的质量和与反应的时间呈线性关系。《普通高中化学课程标准》中指出通过其他同学评价老师的实验。这个过程能够训练学生的观察、评价、反思能力，能提高学生分析问题和解决问题的能力。";
        Lab3D.titleNamePY = "演示实验";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        // A lab object matching no field is ignored, but both gmeZhuiXingPing and both gmeZhuSheQi
        // must be found, since the lookups after the loop and every Update use them.
        foreach (var one in Lab3D.labObjs)
        {
            if (one.gmeObj == gmeFenYeLouDou1)
            {
                labFenYeLouDou1 = one as LabObjectChem;
                // Both funnels get the same 40 ml of H2S04, and only the added H2O differs: 0.04
                // here and 0.16 on side 2.
                labFenYeLouDou1.chemContainer.AddYP_By_ml("H2S04", 40);
                labFenYeLouDou1.chemContainer.AddYP("H2O", 0.04f);
                labFenYeLouDou1.isMenuEnable = false;
            }
            else if (one.gmeObj == gmeFenYeLouDou2)
            {
                labFenYeLouDou2 = one as LabObjectChem;
                labFenYeLouDou2.chemContainer.AddYP_By_ml("H2S04", 40);
                labFenYeLouDou2.chemContainer.AddYP("H2O", 0.16f);
                labFenYeLouDou2.isMenuEnable = false;
            }
            else if (one.gmeObj == gmeZhuiXingPing1)
            {
                labZhuiXingPing1 = one as LabObjectChem;
                labZhuiXingPing1.chemContainer.AddYP_By_g("Zn", 2);
                // Side 1 keeps 80% of its container's reaction speed factor, while side 2 keeps
                // its own unchanged.
                labZhuiXingPing1.chemContainer.fanYingSpeed *= .8f;
                labZhuiXingPing1.isMenuEnable = false;
            }
            else if (one.gmeObj == gmeZhuiXingPing2)
            {
                labZhuiXingPing2 = one as LabObjectChem;
                labZhuiXingPing2.chemContainer.AddYP_By_g("Zn", 2);
                labZhuiXingPing2.isMenuEnable = false;
            }
            else if (one.gmeObj == gmeZhuSheQi1)
            {
                labZhuSheQi1 = one as LabObjectChem;
                huoSai1 = Lab3D.GetChildGameObjectByName(gmeZhuSheQi1, "huosai");
            }
            else if (one.gmeObj == gmeZhuSheQi2)
            {
                labZhuSheQi2 = one as LabObjectChem;
                huoSai2 = Lab3D.GetChildGameObjectByName(gmeZhuSheQi2, "huosai");
            }
            else if (one.gmeObj == gmeTieJiaTai1)
            {
                labTieJiaTai1 = one;
                labTieJiaTai1.intDates[2] = 0;
            }
            else if (one.gmeObj == gmeTieJiaTai2)
            {
                labTieJiaTai2 = one;
                labTieJiaTai2.intDates[2] = 0;
            }
        }
        // These lookups come after the loop because they need the gmeObj of the matched
        // gmeZhuiXingPing objects.
        gmeZn1 = Lab3D.GetChildGameObjectByName(labZhuiXingPing1.gmeObj, "Zn");
        gmeZn2 = Lab3D.GetChildGameObjectByName(labZhuiXingPing2.gmeObj, "Zn");
        Lab3D.mouseState = 0;
    }
    /// <summary>
    /// LateUpdate runs after Update in the same frame, so this clamp at world y 0.0117 applies to
    /// the plunger drop made in Update, and the plunger is never drawn lower.
    /// </summary>
    private void LateUpdate()
    {
        Vector3 p1 = huoSai1.transform.position;
        if (p1.y < 0.0117f)
        {
			huoSai1.transform.position = new Vector3(huoSai1.transform.position.x, 0.0117f, huoSai1.transform.position.z);
		}
        Vector3 p2 = huoSai2.transform.position;
        if (p2.y < 0.0117f)
        {
			huoSai2.transform.position = new Vector3(huoSai2.transform.position.x, 0.0117f, huoSai2.transform.position.z);
		}
    }
    void Update()
    {
        // startRun is set again on every frame that H2 is present, and the isStop flag keeps the
        // stopwatch from restarting once that side has been measured.
        if (labZhuiXingPing1.chemContainer.GetYPIndex("H2") != -1 && !isStop1)
        {
            gmeMiaoBiao1.GetComponent<chm_zenvano_MiaoBiao_075_S>().startRun = true;
        }
        if (labZhuiXingPing2.chemContainer.GetYPIndex("H2") != -1 && !isStop2)
        {
            gmeMiaoBiao2.GetComponent<chm_zenvano_MiaoBiao_075_S>().startRun = true;
        }
        //容量计算
        int indexV1 = labZhuSheQi1.chemContainer.GetYPIndex("H2");
        int indexV4 = labZhuSheQi2.chemContainer.GetYPIndex("H2");
        if (indexV1 != -1)
        {
            if (huoSai1.transform.localPosition.z < 0.71f)
            {
                // Local z follows the H2 volume linearly as 0.079 + V/360*0.625, so V=0 gives
                // 0.079 and V=360 gives 0.704. Once z reaches 0.71 (V about 363.5), the plunger is
                // no longer set from volume and the else branch lowers it instead.
                huoSai1.transform.localPosition = new Vector3(-9.143353e-05f, 0, 0.079f + labZhuSheQi1.chemContainer.yp_tiji[indexV1] / 360f * 0.625f);
            }
            else if (huoSai1.transform.position.y > 0.0117f)
            {
                // Lowers the plunger 1 world unit per second until it reaches y 0.0117, and
                // LateUpdate clamps any overshoot.
                huoSai1.transform.position -= new Vector3(0, 1 * Time.deltaTime, 0);
            }
            // The z window 0.155 to 0.16 matches volumes of about 43.8 to 46.7. While z stays
            // inside it, the texts are rewritten every frame, but the values stay fixed because
            // the stopwatch stops on the first pass.
            if (huoSai1.transform.localPosition.z >= 0.155f && huoSai1.transform.localPosition.z < 0.16f)
            {
                // Only the first entry lowers the table: the time text is still empty and the
                // table is up. Side 2 checks its own time4, so it can move the table again if it
                // has been raised in between.
                if (time1.text == string.Empty && tableState == TableState.up)
                {
                    Click_TableMove();
                }
                //记录时间
                time1.text = (gmeMiaoBiao1.GetComponent<chm_zenvano_MiaoBiao_075_S>().timer / 60f).ToString("0.00");
                //计算速度
                speed1.text = (0.010204081f / (gmeMiaoBiao1.GetComponent<chm_zenvano_MiaoBiao_075_S>().timer / 60f)).ToString("0.00");
                gmeMiaoBiao1.GetComponent<chm_zenvano_MiaoBiao_075_S>().startRun = false;
                isStop1 = true;
            }
        }
        if (indexV4 != -1)
        {
            if (huoSai2.transform.localPosition.z < 0.71f)
            {
                huoSai2.transform.localPosition = new Vector3(-9.143353e-05f, 0, 0.079f + labZhuSheQi2.chemContainer.yp_tiji[indexV4] / 360f * 0.625f);
            }
            else if (huoSai2.transform.position.y > 0.0117f)
            {
                huoSai2.transform.position -= new Vector3(0, 1 * Time.deltaTime, 0);
            }
            if (huoSai2.transform.localPosition.z >= 0.155f && huoSai2.transform.localPosition.z < 0.16f)
            {
                if (time4.text == string.Empty && tableState == TableState.up)
                {
                    Click_TableMove();
                }
                //记录时间
                time4.text = (gmeMiaoBiao2.GetComponent<chm_zenvano_MiaoBiao_075_S>().timer / 60f).ToString("0.00");
                //计算速度
                speed4.text = (0.010204081f / (gmeMiaoBiao2.GetComponent<chm_zenvano_MiaoBiao_075_S>().timer / 60f)).ToString("0.00");
                gmeMiaoBiao2.GetComponent<chm_zenvano_MiaoBiao_075_S>().startRun = false;
                isStop2 = true;
            }
        }
        // The Zn index is looked up until it is found and then reused. Scale is mass / 2, so the
        // initial 2 g gives scale 1 and 1 g gives 0.5.
        if (indexZn_1 != -1)
        {
            gmeZn1.transform.localScale = Vector3.one * (labZhuiXingPing1.chemContainer.yp_zhiliang[indexZn_1] / 2f);
        }
        else
        {
            indexZn_1 = labZhuiXingPing1.chemContainer.GetYPIndex("Zn");
        }
        if (indexZn_2 != -1)
        {
            gmeZn2.transform.localScale = Vector3.one * (labZhuiXingPing2.chemContainer.yp_zhiliang[indexZn_2] / 2f);
        }
        else
        {
            indexZn_2 = labZhuiXingPing2.chemContainer.GetYPIndex("Zn");
        }
    }
    /// <summary>
    /// 初始实验场景
    /// </summary>
    public void CXSY()
    {
        // Clears links and resets Lab3D state before loading currentSceneName, the value Start
        // assigned.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    /// <summary>
    /// 实验台移动函数
    /// 上升、下降
    /// </summary>
    #region 实验台上升了下降
    public void Click_TableMove()
    {
        // Stops any running move so that two coroutines never drive the panel at once. tableState
        // flips only on arrival, so a call made mid-move goes on in the same direction.
        if (coro_Table != null)
        {
            StopCoroutine(coro_Table);
        }
        coro_Table = StartCoroutine(TableMove());
    }
    /// <summary>
    /// Moves the panel 800 units per second in anchored y. The up state descends to -28 and becomes
    /// down, and the down state rises to 60 and becomes up, so the 88-unit trip takes about 0.11 s.
    /// </summary>
    IEnumerator TableMove()
    {
        while (true)
        {
            Vector2 tempPos = plane_Table.anchoredPosition;
            if (tableState == TableState.up)
            {
                if (tempPos.y > -28)
                {
                    plane_Table.anchoredPosition -= new Vector2(0, Time.deltaTime * 800);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, -28);
                    tableState = TableState.down;
                    coro_Table = null;
                    yield break;
                }
            }
            else
            {
                if (tempPos.y < 60)
                {
                    plane_Table.anchoredPosition += new Vector2(0, Time.deltaTime * 800);
                }
                else
                {
                    plane_Table.anchoredPosition = new Vector2(plane_Table.anchoredPosition.x, 60);
                    tableState = TableState.up;
                    coro_Table = null;
                    yield break;
                }
            }
            // Yields once per frame, so each step uses that frame's deltaTime.
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// 实验台状态
    /// </summary>
    private enum TableState
    {
        /// <summary>
        /// up is 0, so a new TableState starts in up, matching the field's initial value.
        /// </summary>
        up = 0, down
    };
    #endregion
}
