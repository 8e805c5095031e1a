/*
 * Shows a table of the substances in a lab chemistry container, one row for each substance above
 * 1e-30 mol, plus the container's temperature and pressure. Awake clears the row parent's
 * children, caches the UI parts, and binds to the lab object last selected in Lab3D. Start then
 * runs Update once, so the table is filled before the first frame. Each Update copies the object's
 * container, adds in its son container's amounts, sorts by moles, adds or removes rows to match,
 * writes the texts and resizes the panels. YPCount carries the number of rows from one frame to
 * the next.
 */
using UnityEngine.UI;
using UnityEngine;

/*
 * chm_zenvano_009
 * 化学物质容器（溶液/药品）内容面板
 */
public class chm_zenvano_009_PanelChemContainerYP_S : MonoBehaviour
{
    /// <summary>
    /// These layout pieces are located by child name in Awake and resized at the end of every
    /// Update from the row count.
    /// </summary>
    RectTransform RTPanelForControlTable;
    RectTransform RTPanelForControlScroll;
    RectTransform RTTableContent;
    RectTransform RTScrollViewTableBody;
    RectTransform RTPanelTable;
    /// <summary>
    /// Parent of the row objects. Each visible substance takes one child, in order, so the number
    /// of children must equal YPCount.
    /// </summary>
    GameObject gmeTableContent;
    public GameObject gmeWenDuYaQiang;
    public GameObject gmePanelTableTitle;
    public GameObject gmePanelTable;
    public LabObjectChem labObj;
    Text titleText;
    Text textWenDu;
    Text textYaQiang;
    /// <summary>
    /// Working container refreshed from labObj.chemContainer every frame. Merging and sorting act
    /// on it, so the sums below are written here rather than into labObj.chemContainer.
    /// </summary>
    ChemContainer chemContainer;
    /// <summary>
    /// Number of rows currently under gmeTableContent. It starts at 0 to match Awake emptying the
    /// table.
    /// </summary>
    int YPCount;
    /// <summary>
    /// 最大长度
    /// </summary>
    int YPCountLimit = 12;
    void Awake()
    {
        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Table_Content");
        // Any children left in the row parent are removed, so the row count starts at zero, as
        // YPCount does.
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
            Destroy(gmeTableContent.transform.GetChild(i).gameObject);
        titleText = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_Title").GetComponent<Text>();
        textWenDu = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_Titlewendu").GetComponent<Text>();
        textYaQiang = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_TitleYaQiang").GetComponent<Text>();

        RTPanelForControlTable = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlTable").GetComponent<RectTransform>();
        RTPanelForControlScroll = Lab3D.GetChildGameObjectStartsWith(gameObject, "PanelForControlScroll").GetComponent<RectTransform>();
        RTTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Table_Content").GetComponent<RectTransform>();
        RTScrollViewTableBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Scroll View_TableBody").GetComponent<RectTransform>();
        RTPanelTable = gmePanelTable.GetComponent<RectTransform>();

        // The panel binds once to whatever lab object was last selected. If that is not a
        // LabObjectChem, labObj stays null and chemContainer is never created. Update then skips
        // all content and only sizes the panels for zero rows.
        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObj != null)
        {
            titleText.text = labObj.showName;
            chemContainer = new ChemContainer();
        }
    }

    // Use this for initialization
    void Start()
    {
        // Filling the table here means it shows data on its first rendered frame instead of
        // waiting for the first Update call.
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        if (labObj != null)
        {
            chemContainer.Copy(labObj.chemContainer);

            if (!chemContainer.isShowWDAndQY)    // 是否显示温度压强
            {
                gmeWenDuYaQiang.SetActive(false);
                // Without temperature and pressure, the title, table and control panels move up to
                // take their place. The hidden case is the only one that sets these positions in
                // this class.
                gmePanelTableTitle.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -15.42f);
                gmePanelTable.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -39.52f);
                RTPanelForControlTable.anchoredPosition = new Vector2(0, -15.42f);
                RTPanelForControlScroll.anchoredPosition = new Vector2(314, -15.42f);
            }

            // Amounts from the nested son container are added into the entries with the same
            // symbol, so a substance present in both shows as one row.
            if (labObj.chemContainer.sonLabObj != null)
            {
                ChemContainer tmpContainer = labObj.chemContainer.sonLabObj.chemContainer as ChemContainer;

                for (int i = 0; i < tmpContainer.yp.Count; i++)
                {
                    int index = chemContainer.GetYPIndex(tmpContainer.yp[i].symbol);
                    // GetYPIndex returns -1 for a symbol not yet present. The substance is then
                    // appended, and its totals go to the last index.
                    if (index == -1)
                    {
                        chemContainer.yp.Add(tmpContainer.yp[i]);
                        index = chemContainer.yp.Count - 1;
                    }

                    chemContainer.yp_mol[index] += tmpContainer.yp_mol[i];
                    chemContainer.yp_tiji[index] += tmpContainer.yp_tiji[i];
                    chemContainer.yp_zhiliang[index] += tmpContainer.yp_zhiliang[i];
                }
            }

            // Bubble sort by moles, largest first. Every parallel list indexed like yp is swapped
            // together, so each row keeps its own mass, volume, ratios, type and precipitate
            // values. Example: moles [0.1, 0.5, 0.3] become [0.5, 0.3, 0.1] after two passes.
            for (int i = 0; i < chemContainer.yp.Count - 1; i++)
            {
                for (int j1 = 0; j1 < chemContainer.yp.Count - 1 - i; j1++)
                {
                    if (chemContainer.yp_mol[j1] < chemContainer.yp_mol[j1 + 1])
                    {
                        ChemYP tmp = chemContainer.yp[j1 + 1];
                        chemContainer.yp[j1 + 1] = chemContainer.yp[j1];
                        chemContainer.yp[j1] = tmp;

                        float a = chemContainer.yp_zhiliang[j1 + 1];
                        chemContainer.yp_zhiliang[j1 + 1] = chemContainer.yp_zhiliang[j1];
                        chemContainer.yp_zhiliang[j1] = a;

                        a = chemContainer.yp_tiji[j1 + 1];
                        chemContainer.yp_tiji[j1 + 1] = chemContainer.yp_tiji[j1];
                        chemContainer.yp_tiji[j1] = a;

                        a = chemContainer.yp_mol[j1 + 1];
                        chemContainer.yp_mol[j1 + 1] = chemContainer.yp_mol[j1];
                        chemContainer.yp_mol[j1] = a;

                        string b = chemContainer.yp_zhiliang_bl[j1 + 1];
                        chemContainer.yp_zhiliang_bl[j1 + 1] = chemContainer.yp_zhiliang_bl[j1];
                        chemContainer.yp_zhiliang_bl[j1] = b;

                        b = chemContainer.yp_mol_bl[j1 + 1];
                        chemContainer.yp_mol_bl[j1 + 1] = chemContainer.yp_mol_bl[j1];
                        chemContainer.yp_mol_bl[j1] = b;

                        int bTmp = chemContainer.iType[j1 + 1];
                        chemContainer.iType[j1 + 1] = chemContainer.iType[j1];
                        chemContainer.iType[j1] = bTmp;

                        a = chemContainer.chendian_mol[j1 + 1];
                        chemContainer.chendian_mol[j1 + 1] = chemContainer.chendian_mol[j1];
                        chemContainer.chendian_mol[j1] = a;

                        a = chemContainer.chendian_mol_add[j1 + 1];
                        chemContainer.chendian_mol_add[j1 + 1] = chemContainer.chendian_mol_add[j1];
                        chemContainer.chendian_mol_add[j1] = a;

                        a = chemContainer.chendian_mol_reduce[j1 + 1];
                        chemContainer.chendian_mol_reduce[j1 + 1] = chemContainer.chendian_mol_reduce[j1];
                        chemContainer.chendian_mol_reduce[j1] = a;
                    }
                }
            }

            titleText.text = labObj.showName;
            // F1 keeps one decimal, so 298 shows as "T=298.0(k)". E6 gives six mantissa digits, so
            // 101325 shows as "P=1.013250E+005".
            textWenDu.text = "\tT=" + chemContainer.wendu.ToString("F1") + "(k)";
            textYaQiang.text = "\tP=" + chemContainer.fPa.ToString("E6") + "\t(pa)";

            // Counts substances above the 1e-30 mol threshold. The same test selects the rows
            // filled below, so count must match the rows that loop writes.
            int count = 0;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp_mol[i] > 1e-30)
                {
                    count++;
                }
            }

            // Only the difference is added or removed; existing rows are reused and rewritten
            // below. Example: with 5 rows and 3 substances, the first 2 children are destroyed.
            if (count < YPCount)
            {
                int diff = YPCount - count;
                for (int k = 0; k < diff; k++)
                {
                    Destroy(gmeTableContent.transform.GetChild(k).gameObject);
                }
            }
            else if (count > YPCount)
            {
                int diff = count - YPCount;

                // 增加气体
                for (int k = 0; k < diff; k++)
                {
                    // New rows come from the CHModel_Container prefab. Parenting first and then
                    // resetting the scale keeps them at the table's scale, and for showModel
                    // "v.1.3.4" the local z is also set to 0.
                    GameObject gme = Instantiate(Resources.Load("Prefabs/UI_lab3d/ContainerHR/CHModel_Container"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gme.transform.SetParent(gmeTableContent.transform);
                    gme.transform.localScale = new Vector3(1, 1, 1);
                    if (Lab3D.showModel == "v.1.3.4")
                    {
                        gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
                    }
                }
            }
            YPCount = count;

            int j = 0;
            Text nameText;
            Text symbolText;
            Text massText;
            Text molText;
            string texiao;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp_mol[i] > 1e-30)
                {
                    // j walks the rows in order while i skips substances below the threshold. Row
                    // j therefore shows the j-th listed substance in the sorted order.
                    GameObject gme = gmeTableContent.transform.GetChild(j).gameObject;
                    nameText = Lab3D.GetChildGameObjectStartsWith(gme, "Text_Title0").GetComponent<Text>();
                    symbolText = Lab3D.GetChildGameObjectStartsWith(gme, "Text_Title1").GetComponent<Text>();
                    massText = Lab3D.GetChildGameObjectStartsWith(gme, "Text_Title2").GetComponent<Text>();
                    molText = Lab3D.GetChildGameObjectStartsWith(gme, "Text_Title3").GetComponent<Text>();

                    // The first letter of wutai picks the suffix: L for liquid, G for gas, S for
                    // solid. Anything else gets no suffix.
                    if (chemContainer.yp[i].wutai.StartsWith("L"))
                    {
                        texiao = " (液)";
                    }
                    else if (chemContainer.yp[i].wutai.StartsWith("G"))
                    {
                        texiao = " (气)";
                    }
                    else if (chemContainer.yp[i].wutai.StartsWith("S"))
                    {
                        texiao = " (固)";
                    }
                    else
                    {
                        texiao = "";
                    }

                    // The row object is renamed to the substance symbol every frame. After
                    // reordering, each row's name follows the substance it now shows.
                    gme.name = chemContainer.yp[i].symbol;
                    nameText.text = chemContainer.yp[i].name + texiao;
                    // The formula is the symbol up to its last space. A symbol with no space is
                    // converted whole.
                    int spaceIndex = chemContainer.yp[i].symbol.LastIndexOf(" ");
                    symbolText.text = ChemCommon.NormalSymbol_To_UpDownSymbol(spaceIndex >= 0 ? chemContainer.yp[i].symbol.Substring(0, spaceIndex) : chemContainer.yp[i].symbol);
                    // Mass and moles share Lab3D.strNumberRule as their format string.
                    massText.text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);
                    molText.text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);

                    j++;
                }
            }
        }

        // Each row is 19.5 high and the header strip is 23.3. With 5 rows the control panels are
        // 23.3 + 97.5 = 120.8 high and the body is 97.5. Beyond 12 rows they stay at 257.3 and
        // 234, while the content height keeps growing with YPCount, which lets the body scroll.
        if (YPCount > YPCountLimit)
        {
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + 19.5f * YPCountLimit);
            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + 19.5f * YPCountLimit);
            RTScrollViewTableBody.sizeDelta = new Vector2(326, 19.5f * YPCountLimit);
            RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;
            RTTableContent.sizeDelta = new Vector2(310, 19.5f * YPCount);
        }
        else
        {
            RTPanelForControlTable.sizeDelta = new Vector2(314, 23.3f + 19.5f * YPCount);
            RTPanelForControlScroll.sizeDelta = new Vector2(12, 23.3f + 19.5f * YPCount);
            RTScrollViewTableBody.sizeDelta = new Vector2(326, 19.5f * YPCount);
            RTPanelTable.sizeDelta = RTScrollViewTableBody.sizeDelta;
            RTTableContent.sizeDelta = new Vector2(310, 19.5f * YPCount);
        }
    }
}
