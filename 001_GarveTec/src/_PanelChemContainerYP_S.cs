/*
 * Shows the chemical contents of the last selected lab object as a table of components with their
 * name, formula, mass and moles, plus temperature and pressure. Awake finds the child UI elements
 * once and looks up the lab object. Every frame, Update reloads the object's container into a
 * local ChemContainer and folds in a child container's components. It then sorts by moles, largest
 * first, and grows or shrinks the table rows to match the components present. Finally it sizes the
 * panels, showing at most twelve rows before the table scrolls.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class _PanelChemContainerYP_S : MonoBehaviour
{

    RectTransform RTPanelForControlTable, RTPanelForControlScroll, RTTableContent, RTScrollViewTableBody,RTPanelTable;


    GameObject gmeTableContent;

    public GameObject gmeWenDuYaQiang, gmePanelTableTitle, gmePanelTable;

    LabObjectChem labObj;

    Text titleText, textWenDu, textYaQiang;

    ChemContainer chemContainer;

    /// <summary>
    /// Number of rows the table holds; it starts at 0 and after each Update equals the count of
    /// components with more than 1e-30 mol.
    /// </summary>
    int YPCount;        // 当前所含要素个数
    /// <summary>
    /// Past this many rows the panels stop growing, while the content keeps its full height so the
    /// extra rows are reached by scrolling.
    /// </summary>
    int YPCountLimit = 12;    // 限制要素表格的行数

    // Use this for initialization
    void Awake()
    {
        // Child lookups match by name prefix; the existing children of Content are destroyed so
        // the table starts empty, in line with YPCount being 0.
        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Content");

        //清空表格子对象
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
            GameObject.Destroy(gmeTableContent.transform.GetChild(i).gameObject);

        textWenDu = Lab3D.GetChildGameObjectStartsWith(gameObject, "TextWenDu").GetComponent<Text>();

        textYaQiang = Lab3D.GetChildGameObjectStartsWith(gameObject, "TextYaQiang").GetComponent<Text>();

        RTPanelForControlTable = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlTable").GetComponent<RectTransform>();

        RTPanelForControlScroll = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlScroll").GetComponent<RectTransform>();

        RTTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Content").GetComponent<RectTransform>();

        RTScrollViewTableBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "ScrollViewTableBody").GetComponent<RectTransform>();

        // gmePanelTable is a public field, so it must be assigned in the Inspector before Awake
        // runs.
        RTPanelTable = gmePanelTable.GetComponent<RectTransform>();

        titleText = Lab3D.GetChildGameObjectStartsWith(gameObject, "表头").GetComponent<Text>();

        // Null if the selected object is missing or is not a LabObjectChem; Update then skips all
        // data work and only sizes the panels for zero rows.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;

        if (labObj != null)
        {
            // Temporary title; Update replaces it every frame with the name plus a suffix.
            titleText.text = labObj.showName;

            // 获取 Chem容器

            chemContainer = new ChemContainer();
        }

    }

    // Use this for initialization
    void Start()
    {
        transform.localEulerAngles = Vector3.zero;
        // Runs one Update straight away so the table is filled and sized as soon as the panel
        // starts.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        if (labObj != null)
        {
            #region ---------------【加载要素数据】---------------

            // Reloaded every frame, so additions and reactions in the lab object show up live in
            // the table.
            chemContainer.Copy(labObj.chemContainer);

            // With temperature and pressure hidden, the title, table and control panels are moved
            // up to fixed positions that close the gap.
            if (!chemContainer.isShowWDAndQY)//如果不显示温度压强的项目
            {
                gmeWenDuYaQiang.SetActive(false);
                gmePanelTableTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -15.42f);
                gmePanelTable.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -39.52f);
                RTPanelForControlTable.anchoredPosition = new Vector2(0f, -15.42f);
                RTPanelForControlScroll.anchoredPosition = new Vector2(314, -15.42f);
            }

            //如果是复合试剂
            if (labObj.chemContainer.sonLabObj != null)
            {
                // Merges the child container's components by symbol. GetYPIndex returns -1 for a
                // new symbol, which is appended and has its values added into the slot at the new
                // last index. A known symbol is summed in place, so 0.2 mol here plus 0.1 mol in
                // the child gives 0.3 mol.
                ChemContainer subSubLabObj = labObj.chemContainer.sonLabObj.chemContainer;
                for (int subIndex = 0; subIndex < subSubLabObj.yp.Count; subIndex++)
                {
                    int addIndex = chemContainer.GetYPIndex(subSubLabObj.yp[subIndex].symbol);
                    //添加料  
                    if (addIndex == -1)
                    {
                        chemContainer.yp.Add(subSubLabObj.yp[subIndex]);
                        chemContainer.yp_mol[chemContainer.yp.Count - 1] += subSubLabObj.yp_mol[subIndex];
                        chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] += subSubLabObj.yp_zhiliang[subIndex];
                        chemContainer.yp_tiji[chemContainer.yp.Count - 1] += subSubLabObj.yp_tiji[subIndex];
                    }
                    //加料加、减料
                    else
                    {
                        chemContainer.yp_mol[addIndex] += subSubLabObj.yp_mol[subIndex];
                        chemContainer.yp_zhiliang[addIndex] += subSubLabObj.yp_zhiliang[subIndex];
                        chemContainer.yp_tiji[addIndex] += subSubLabObj.yp_tiji[subIndex];
                    }
                }// 此循环结束，就  将子容器的要素都整合到 chemContainer实例了（新添加的要素，放到了下面）。
            }

            #endregion

            #region ---------------【按摩尔量从大到小排序】---------------
            // Bubble sort by moles, largest first. Every parallel array is swapped together so
            // each index keeps describing one component, and any new per-component array must be
            // swapped here too. The strict < keeps equal amounts in their current order. For
            // example, [0.1, 0.5, 0.3] becomes [0.5, 0.1, 0.3] and then [0.5, 0.3, 0.1] in the
            // first pass.
            for (int pass = 0; pass < chemContainer.yp.Count - 1; pass++)
            {
                for (int i = 0; i < chemContainer.yp.Count - 1 - pass; i++)
                {
                    if (chemContainer.yp_mol[i] < chemContainer.yp_mol[i + 1])
                    {
                        float f;
                        int iType;
                        string strBL;

                        // 【按摩尔量排序】【摩尔质量】
                        f = chemContainer.yp_mol[i];
                        chemContainer.yp_mol[i] = chemContainer.yp_mol[i + 1];
                        chemContainer.yp_mol[i + 1] = f;

                        // 【按摩尔量排序】【质量】
                        f = chemContainer.yp_zhiliang[i];
                        chemContainer.yp_zhiliang[i] = chemContainer.yp_zhiliang[i + 1];
                        chemContainer.yp_zhiliang[i + 1] = f;

                        // 【按摩尔量排序】【体积】
                        f = chemContainer.yp_tiji[i];
                        chemContainer.yp_tiji[i] = chemContainer.yp_tiji[i + 1];
                        chemContainer.yp_tiji[i + 1] = f;

                        // 【按摩尔量排序】【摩尔质量变化】
                        strBL = chemContainer.yp_mol_bl[i];
                        chemContainer.yp_mol_bl[i] = chemContainer.yp_mol_bl[i + 1];
                        chemContainer.yp_mol_bl[i + 1] = strBL;

                        // 【按摩尔量排序】【质量变化】
                        strBL = chemContainer.yp_zhiliang_bl[i];
                        chemContainer.yp_zhiliang_bl[i] = chemContainer.yp_zhiliang_bl[i + 1];
                        chemContainer.yp_zhiliang_bl[i + 1] = strBL;

                        // 【按摩尔量排序】【沉淀物质量】
                        f = chemContainer.chendian_mol[i];
                        chemContainer.chendian_mol[i] = chemContainer.chendian_mol[i + 1];
                        chemContainer.chendian_mol[i + 1] = f;

                        // 【按摩尔量排序】【沉淀物减少量】
                        f = chemContainer.chendian_mol_reduce[i];
                        chemContainer.chendian_mol_reduce[i] = chemContainer.chendian_mol_reduce[i + 1];
                        chemContainer.chendian_mol_reduce[i + 1] = f;

                        // 【按摩尔量排序】【沉淀物增加量】
                        f = chemContainer.chendian_mol_add[i];
                        chemContainer.chendian_mol_add[i] = chemContainer.chendian_mol_add[i + 1];
                        chemContainer.chendian_mol_add[i + 1] = f;

                        // 【按摩尔量排序】【沉淀、气体类型】
                        iType = chemContainer.iType[i];
                        chemContainer.iType[i] = chemContainer.iType[i + 1];
                        chemContainer.iType[i + 1] = iType;

                        // 【按摩尔量排序】【要素顺序】
                        ChemYP yp = chemContainer.yp[i];
                        chemContainer.yp[i] = chemContainer.yp[i + 1];
                        chemContainer.yp[i + 1] = yp;
                    }
                }
            }
            #endregion

            titleText.text = labObj.showName + "<title-suffix>";

            #region ---------------【温度、压强】---------------

            //温度
            textWenDu.text = "T:" + chemContainer.wendu.ToString("f0") + "°c";

            //压强
            textYaQiang.text = "P:" + chemContainer.fPa.ToString("f0") + "kPa";

            #endregion

            #region ---------------【再往表格中添加各种行】---------------
            // 先【计算  有效要素个数】
            int yinXiaoCount = 0;
            // Amounts of 1e-30 mol or less count as absent. The fill loop below uses the same
            // test, so the row count must match the rows it fills.
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp_mol[i] > 1e-30)
                    yinXiaoCount++;
            }

            // Surplus rows are taken from the front; because every row is rewritten by position
            // below, it does not matter which ones go.
            if (yinXiaoCount < YPCount)
            {
                // 删除多余的行
                int delCount = YPCount - yinXiaoCount;
                for (int i = 0; i < delCount; i++)
                    GameObject.Destroy(gmeTableContent.transform.GetChild(i).gameObject);
            }
            else if (yinXiaoCount > YPCount)
            {
                // 补充缺少的行
                int addCount = yinXiaoCount - YPCount;
                for (int i = 0; i < addCount; i++)
                {
                    // Each row is built from the TableRow_Item prefab in Resources.
                    GameObject gme_item = Instantiate(Resources.Load("TableRow_Item"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

                    gme_item.transform.SetParent(gmeTableContent.transform);
                    // The scale is reset to 1 after reparenting so the row keeps its prefab size
                    // inside the table.
                    gme_item.transform.localScale = new Vector3(1, 1, 1);

                    // In 3D or VR camera modes the local z is set to 0 so the row lies in the
                    // panel plane.
                    if (CameraMain_S.Is3D || CameraMain_S.IsVR)
                        gme_item.transform.localPosition = new Vector3(gme_item.transform.localPosition.x, gme_item.transform.localPosition.y, 0);

                    gme_item.transform.localEulerAngles = Vector3.zero;
                }
            }
            YPCount = yinXiaoCount;

            // 填写各行内容
            int row = 0;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp_mol[i] > 1e-30)
                {
                    // row advances only for shown components, so skipped entries leave no empty
                    // rows between filled ones.
                    GameObject gme_item = gmeTableContent.transform.GetChild(row).gameObject;

                    // The z reset is repeated every frame for every shown row, whatever the camera
                    // mode.
                    gme_item.transform.localPosition = new Vector3(gme_item.transform.localPosition.x, gme_item.transform.localPosition.y, 0);
                    row++;

                    //要素
                    Text textYPName = Lab3D.GetChildGameObjectStartsWith(gme_item, "名称").GetComponent<Text>();

                    Text textYPSymbol = Lab3D.GetChildGameObjectStartsWith(gme_item, "分子式").GetComponent<Text>();

                    Text textYPZhiLiang = Lab3D.GetChildGameObjectStartsWith(gme_item, "m(g)").GetComponent<Text>();

                    Text textYPMol = Lab3D.GetChildGameObjectStartsWith(gme_item, "n(mol)").GetComponent<Text>();

                    // 物态后缀
                    string strWuTai = string.Empty;
                    // Picks a display suffix from the physical-state prefix; <wutai-7> shares
                    // <suffix-5>, and an unmatched state gets no suffix.
                    string wutai = chemContainer.yp[i].wutai;
                    if (wutai.StartsWith("<wutai-1>"))
                        strWuTai = "<suffix-1>";
                    else if (wutai.StartsWith("<wutai-2>"))
                        strWuTai = "<suffix-2>";
                    else if (wutai.StartsWith("<wutai-3>"))
                        strWuTai = "<suffix-3>";
                    else if (wutai.StartsWith("<wutai-4>"))
                        strWuTai = "<suffix-4>";
                    else if (wutai.StartsWith("<wutai-5>"))
                        strWuTai = "<suffix-5>";
                    else if (wutai.StartsWith("<wutai-6>"))
                        strWuTai = "<suffix-6>";
                    else if (wutai.StartsWith("<wutai-7>"))
                        strWuTai = "<suffix-5>";

                    // The row object is renamed to the formula of the component it now shows, so
                    // its name follows the sort order.
                    gme_item.name = chemContainer.yp[i].symbol;

                    textYPName.text = chemContainer.yp[i].name + strWuTai;

                    // The formula is cut at the last "↑" before conversion. A symbol with no "↑"
                    // is converted whole.
                    int upIndex = chemContainer.yp[i].symbol.LastIndexOf("↑");
                    textYPSymbol.text = ChemCommon.NormalSymbol_To_UpDownSymbol(upIndex >= 0 ? chemContainer.yp[i].symbol.Substring(0, upIndex) : chemContainer.yp[i].symbol);

                    // Mass and moles use the shared number format from Lab3D.strNumberRule.
                    textYPZhiLiang.text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);

                    textYPMol.text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
                }
            }

            #endregion
        }

        #region ---------------【设置面板控制大小】---------------
        // Sizes the panels at 19.5 per row plus a 23.3 header. With 5 rows the control panels are
        // 120.8 high and the body 97.5. With 20 rows they are capped at 12 rows, giving 257.3 and
        // 234.
        if (YPCount > YPCountLimit)
        {
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + 19.5f * YPCountLimit);

            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + 19.5f * YPCountLimit);

            //表格大小
            RTScrollViewTableBody.sizeDelta = new Vector2(326, 19.5f * YPCountLimit);
        }
        else
        {
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + 19.5f * YPCount);

            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + 19.5f * YPCount);

            //表格大小
            RTScrollViewTableBody.sizeDelta = new Vector2(326, 19.5f * YPCount);
        }

        //大长方形背景大小
        RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;

        // The background matches the visible body size, while the content holds every row; with 20
        // rows it is 390 high, so the body scrolls through it.
        RTTableContent.sizeDelta = new Vector2(310, 19.5f * YPCount);
        #endregion


    }
}
