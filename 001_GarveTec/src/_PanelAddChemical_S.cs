/*
 * Lists chemicals from ChemCommon.all_yp in a scrollable table and adds a chosen amount of the
 * current row's chemical to the ChemContainer of the last selected lab object. Awake finds the
 * child panels and that container, and RefreshYP rebuilds the rows from the dropdown label, the
 * search text and whether liquids are allowed. RefreshYP also makes the first row current and
 * shows only the input panels that fit its displayed state. Each Add method reads the current
 * row's name and state text and parses its inputs, converting among grams, moles and volume with
 * fenziliang, midu or 22400 per mole. It then either accumulates into an existing container entry
 * or appends a new one within a 300-entry cap, refreshes the container and notifies gmeParent;
 * Update meanwhile drives wheel scrolling and hides rows outside the visible band.
 */
using UnityEngine;
using UnityEngine.UI;

//追加化学品
public class _PanelAddChemical_S : MonoBehaviour
{
    /// <summary>
    /// Found in Awake by name prefix. RefreshYP destroys and recreates its children, and
    /// OnVScrollbarChanged reads its anchored y.
    /// </summary>
    GameObject gmeTableContent;//表滚动区域
    /// <summary>
    /// Read by Update and RefreshYP for its Scrollbar, but never assigned in this class.
    /// </summary>
    public GameObject gmeScrollVertical;//垂直滚动条
    /// <summary>
    /// The row whose name (the full symbol) and state text the Add methods read. RefreshYP sets it
    /// to the first listed row.
    /// </summary>
    public GameObject currentLine;//当前行
    public GameObject gmePanelAddChemical;
    public GameObject gmeTextToAdd;
    /// <summary>
    /// Awake overwrites the panel fields from children. The dropdown, its label and the search text
    /// are not assigned in this class, and Start refreshes at once, so the label must be set before
    /// then.
    /// </summary>
    public GameObject gmeDropDown,gmeLabelDropdown,gmePanelZhiLiangAdd,
        gmePanelMolAdd,gmePanelTiJiAdd,gmePanelZhiLiangFenShuAdd,
        gmePanelMolNongDuAdd,gmeTextForSearch;
    /// <summary>
    /// Space-stripped search text kept between refreshes. RefreshYP filters by it only while the
    /// dropdown label reads "Zhi liang".
    /// </summary>
    string strSearch = string.Empty;
    /// <summary>
    /// Set by whichever search handler ran last and read only by RefreshYP.
    /// </summary>
    int iSearchType;//0 模糊搜索，1整字搜索
    public GameObject gmeParent;
    /// <summary>
    /// Stays null unless Awake finds that the last selected object is a LabObjectChem. Every Add
    /// method writes into it without a null check.
    /// </summary>
    public ChemContainer tmpChemContainer = null;

    //PanelChemAdd field
    bool isSolidEnable = false;
    /// <summary>
    /// Becomes true only when the selected object's name starts with "Chem_LabRongQi". While false,
    /// RefreshYP hides rows whose wutai is 液, 溶, 其 or 稀.
    /// </summary>
    bool isLiquidEnable = false;
    bool isGasEnabled = false;

    /// <summary>
    /// Rows built by the last RefreshYP. It sets both the content height and the wheel step of
    /// 1/iRowCount.
    /// </summary>
    int iRowCount=0;//行数
    /// <summary>
    /// Compared with the content's y each frame, so rows are culled again only after the content
    /// has moved.
    /// </summary>
    float topTableContent = 0;//上次刷新时表 content 区域的位置
    /// <summary>
    /// Runs before Start, so the child panels and the container are in place when Start's first
    /// refresh and later Add calls use them.
    /// </summary>
    void Awake()
    {
        // Child lookups use name prefixes. RefreshYP looks Text_InfoAdd up again for the info line
        // rather than using gmeTextToAdd.
        gmeTextToAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Text_InfoAdd");
        gmeTableContent = Lab3D.GetChildGameObjectStartsWith(gameObject, "Table_content");
        gmePanelZhiLiangAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_ZhiLiangAdd");
        gmePanelMolAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_MolAdd");
        gmePanelTiJiAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_TiJiAdd");
        gmePanelZhiLiangFenShuAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_ZhiLiangFenShuAdd");
        gmePanelMolNongDuAdd = Lab3D.GetChildGameObjectStartsWith(gameObject, "Panel_MolNongDuAdd");

        //查找ChemContainer
        LabObject labobj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labobj != null)
        {
            tmpChemContainer = (Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem).chemContainer;
        }
        if (labobj != null && labobj.name.StartsWith("Chem_LabRongQi"))
        {
            isLiquidEnable = true;
        }
        // Gives the instance this fixed name whatever its prefab was called.
        gameObject.name = "Panel_AddChemical";
    }

    void Start()
    {
        // Builds the first list after Awake has located the table content and the panels.
        RefreshYP();
    }
    void Update()
    {
        // Each nonzero wheel reading moves the scrollbar by one row's share of its range, e.g. by
        // 0.05 with 20 rows. Unity's Scrollbar keeps its value within 0 to 1.
        float delta = Input.GetAxis("Mouse ScrollWheel");
        if (delta > 0)
        {
            gmeScrollVertical.GetComponent<Scrollbar>().value += 1.0f / iRowCount;
        }
        else if (delta < 0)
        {
            gmeScrollVertical.GetComponent<Scrollbar>().value -= 1.0f / iRowCount;
        }
        // Called every frame, but it only changes row visibility when the content has actually
        // moved.
        OnVScrollbarChanged();
    }

    //搜索
    public void OnSearchMoHu()
    {
        // Substring search (type 0). All spaces are removed first, so "Na Cl" searches for "NaCl".
        strSearch = gmeTextForSearch.GetComponent<Text>().text;
        //去掉空格
        strSearch = strSearch.Replace(" ", string.Empty);
        // The field is already overwritten at this point. An empty box therefore clears the search
        // term for the next refresh, while returning without one.
        if(strSearch == string.Empty)
        {
            return;
        }
        iSearchType = 0;

        //如果不是显示所有不同化学品
        if (gmeDropDown.GetComponent<Dropdown>().value != 11)
        {
            // Changing a Dropdown's value raises its change event, and the refresh is left to that
            // listener. This path therefore returns instead of calling RefreshYP itself.
            gmeDropDown.GetComponent<Dropdown>().value = 11;
            return;
        }
        // When the dropdown is already on index 11 no change event fires, so the list is rebuilt
        // directly.
        RefreshYP();
    }
    public void OnSearchEndEdit()
    {
        // Searches only when Return or keypad Enter went down in this frame; any other way of
        // ending the edit does nothing.
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            OnSearch();
        }
    }

    /// <summary>
    /// Same flow as OnSearchMoHu, but it selects whole-word matching (type 1): the name or the
    /// stripped symbol must equal the term.
    /// </summary>
    public void OnSearch()
    {
        strSearch = gmeTextForSearch.GetComponent<Text>().text;
        //去掉空格
        strSearch = strSearch.Replace(" ", string.Empty);
        if (strSearch == string.Empty)
        {
            return;
        }
        iSearchType = 1;
        //如果不是显示所有不同化学品
        if (gmeDropDown.GetComponent<Dropdown>().value != 11)
        {
            gmeDropDown.GetComponent<Dropdown>().value = 11;
            return;
        }
        RefreshYP();
    }
    void OnVScrollbarChanged()
    {
        // Rows sit at y = 19.5 - n*19.5 inside the content, and the content's y is how far it has
        // scrolled.
        float contentY = gmeTableContent.GetComponent<RectTransform>().anchoredPosition.y;
        // The 0.001 tolerance keeps a list that has not moved from being culled again every frame.
        if (Mathf.Abs(contentY - topTableContent) > 0.001)
        {
            topTableContent = contentY;
            for (int i = 0; i < gmeTableContent.transform.childCount; i++)
            {
                GameObject gmeTmp = gmeTableContent.transform.GetChild(i).gameObject;
                Vector2 anchorPos = gmeTmp.GetComponent<RectTransform>().anchoredPosition;
                // The visible band runs from 40 - contentY down to -136.5 - contentY. With
                // contentY 100, row 4 (y -58.5) is above -60 and hidden, rows 5 to 13 (y -78 to
                // -234) are shown, and row 14 (y -253.5) is below -236.5 and hidden.
                if (anchorPos.y > 40.0f - contentY)
                {
                    gmeTmp.SetActive(false);
                    continue;
                }
                Vector2 anchorPos_2 = gmeTmp.gameObject.GetComponent<RectTransform>().anchoredPosition;
                if(anchorPos_2.y < -136.5f - contentY)
                {
                    gmeTmp.SetActive(false);
                }
                else
                {
                    gmeTmp.SetActive(true);
                }
            }
        }
    }
    public void OnMoved()
    {
        
    }

    public void NoMove()
    {
        // Sets the shared Lab3D.isMouseCtrlButton flag, the same flag every Add method sets first.
        Lab3D.isMouseCtrlButton = true;
    }

    //刷新
    public void RefreshYP()
    {
        //删除当前的line
        GameObject gmeCurrentLine = null; 
        // DestroyImmediate detaches the child at once, so childCount drops and index 0 holds the
        // next row. The i-- keeps the loop on index 0 until no rows are left; without it every
        // other row would survive.
        for (int i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            gmeCurrentLine = gmeTableContent.transform.GetChild(i).gameObject;
            DestroyImmediate(gmeCurrentLine);
            i--;
        }
        // Makes the next frame's comparison differ, so the new rows get culled, unless the content
        // sits at exactly -10.
        topTableContent = -10.0f;

        GameObject gmeLineNew = null,gmeSymbolText,gmeNameText,gmeWuTaiText,
            gmeFenZiLiangText,gmeZhiLiangText,gmePeiFangNongDuText,
            gmeMolNongDutext,gmeTiJiText,gmeInfoText;
        string strWuTai;

        //选定的化学品类型
        string strChemFenLeiSelected = gmeLabelDropdown.GetComponent<Text>().text;

        // The category comes from the dropdown's label text, not its index, so the comparisons
        // below depend on those exact label strings. A label not listed applies no category
        // filter.
        iRowCount = 0;
        for (int i = 0; i < ChemCommon.all_yp.Count; i++)
        {
            // Entries with iDengJi -1 are never listed, under any category or search.
            if (ChemCommon.all_yp[i].iDengJi == -1)
            {
                continue;
            }

            //显示所有化学品时按关键字搜索
            if (strChemFenLeiSelected == "Zhi liang" && strSearch != string.Empty)
            {
                //模糊搜索
                if (iSearchType == 0)
                {
                    // A row matches when the upper-cased term occurs in the name or in the symbol
                    // up to its last underscore; e.g. symbol "ABC_2" is searched as "ABC". Every
                    // symbol needs an underscore, since LastIndexOf gives -1 and Substring(0, -1)
                    // throws. Under other labels the stored term is ignored.
                    if (ChemCommon.all_yp[i].name.ToUpper().IndexOf(strSearch.ToUpper()) == -1
                        && ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("_")).ToUpper().IndexOf(strSearch.ToUpper()) == -1)
                        continue;
                }
                //整字搜索
                else if (iSearchType == 1)
                {
                    // Whole-word mode requires equality, ignoring case, with either the name or
                    // the stripped symbol.
                    if (ChemCommon.all_yp[i].name.ToUpper() != strSearch.ToUpper()
                        && ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("_")).ToUpper() != strSearch.ToUpper())
                        continue;
                }
            }
            else if(strChemFenLeiSelected == "Molar mass")
            {
                // This label selects by iDengJi 2 rather than by strFenLei.
                if(ChemCommon.all_yp[i].iDengJi != 2)
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Tiji")
            {
                // Each remaining label keeps only entries whose strFenLei equals one fixed string.
                if(ChemCommon.all_yp[i].strFenLei != "溶液")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Solute")
            {
                if(ChemCommon.all_yp[i].strFenLei != "溶剂")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Mass")
            {
                if(ChemCommon.all_yp[i].strFenLei != "酸")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Vapor pressure")
            {
                if(ChemCommon.all_yp[i].strFenLei != "碱")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Gas-liquid sequence")
            {
                if(ChemCommon.all_yp[i].strFenLei != "盐")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Solid")
            {
                if(ChemCommon.all_yp[i].strFenLei != "氧化物")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Gas")
            {
                if(ChemCommon.all_yp[i].strFenLei != "单质")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Liquid")
            {
                if(ChemCommon.all_yp[i].strFenLei != "稀")
                {
                    continue;
                }
            }
            else if(strChemFenLeiSelected == "Empty Column")
            {
                if(ChemCommon.all_yp[i].strFenLei != "气")
                {
                    continue;
                }
            }

            // Applied after the category filter. A category can therefore list fewer rows when the
            // selected object's name lacks the "Chem_LabRongQi" prefix.
            if (!isLiquidEnable)
            {
                if (ChemCommon.all_yp[i].wutai == "液"
                    || ChemCommon.all_yp[i].wutai == "溶"
                    || ChemCommon.all_yp[i].wutai == "其"
                    || ChemCommon.all_yp[i].wutai == "稀")
                {
                    continue;
                }
            }

            //添加一行
            iRowCount++;
            // Each row is a fresh instance of the Prefabs/PanelAddChemicalTextLine resource, so
            // that prefab must exist under a Resources folder.
            gmeLineNew = Instantiate(Resources.Load("Prefabs/PanelAddChemicalTextLine"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            gmeLineNew.transform.SetParent(gmeTableContent.transform);
            // Reset to scale 1 after reparenting. SetParent keeps world scale by default, which
            // would otherwise rescale the row under a scaled canvas.
            gmeLineNew.transform.localScale = new Vector3(1, 1, 1);
            // Rows step down by 19.5: row 1 sits at 0, row 2 at -19.5 and row 10 at -175.5.
            gmeLineNew.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 19.5f - iRowCount * 19.5f);
            // The row takes the full symbol, suffix included, as its name. The Add methods pass
            // currentLine.name to the lookups, so this name is the chemical's key.
            gmeLineNew.name = ChemCommon.all_yp[i].symbol;

            gmeNameText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_Name");
            gmeSymbolText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_Symbol");
            gmeWuTaiText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_Id");
            gmeFenZiLiangText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_FenZhi_Fenliang");

            gmeNameText.GetComponent<Text>().text = ChemCommon.all_yp[i].name;
            // The displayed symbol drops everything from the last underscore on, and
            // ChemCommon.NormalSymbol_To_UpDownSymbol converts what remains.
            gmeSymbolText.GetComponent<Text>().text = ChemCommon.NormalSymbol_To_UpDownSymbol(ChemCommon.all_yp[i].symbol.Substring(0, ChemCommon.all_yp[i].symbol.LastIndexOf("_")));

            //物态
            if (ChemCommon.all_yp[i].wutai.StartsWith("固"))
            {
                // The first wutai prefix that matches picks the state text; with no match the
                // prefab's own text stays. This displayed text is what the panel choice below and
                // every Add method branch on.
                gmeWuTaiText.GetComponent<Text>().text = "固体";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("粉"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "粉末";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("液"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "液体";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("气"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "气体";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("溶"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "水溶液";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("其"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "其他";
            }
            else if (ChemCommon.all_yp[i].wutai.StartsWith("稀"))
            {
                gmeWuTaiText.GetComponent<Text>().text = "Liquid";
            }

            gmeFenZiLiangText.GetComponent<Text>().text = ChemCommon.all_yp[i].fenziliang.ToString();//分子量无需单位

            //如果是添加第1行
            if (iRowCount == 1)
            {
                //选择第1行为当前行
                currentLine = gmeLineNew;

                // Only the first row gets the highlight, the info text and the panel choice, and
                // it is the row the Add methods act on.
                gmeZhiLiangText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_ZhiLiang");
                gmeZhiLiangText.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmePeiFangNongDuText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_Nongdu");
                gmePeiFangNongDuText.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeMolNongDutext = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_Dai_Mol_NongDu");
                gmeMolNongDutext.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeTiJiText = Lab3D.GetChildGameObjectStartsWith(gmeLineNew, "Text_TiJi");
                gmeTiJiText.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;

                gmeInfoText = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_InfoAdd");
                gmeInfoText.GetComponent<Text>().text = gmeNameText.GetComponent<Text>().text + " " + gmeWuTaiText.GetComponent<Text>().text;

                // Panels follow the displayed state: solids show the mass and mole inputs, liquids
                // and gases add volume, and solutions show mass fraction and molar concentration.
                // Any other state text leaves the panels as they were.
                strWuTai = gmeWuTaiText.GetComponent<Text>().text;
                //固体: 质量和摩尔
                if (strWuTai == "晶体" || strWuTai == "粉末" || strWuTai == "固体")
                {
                    gmePanelZhiLiangAdd.SetActive(true);
                    gmePanelMolAdd.SetActive(true);
                    gmePanelTiJiAdd.SetActive(false);
                    gmePanelZhiLiangFenShuAdd.SetActive(false);
                    gmePanelMolNongDuAdd.SetActive(false);
                    // Visible panels stack 38 units apart, at -218, -256 and -294.
                    gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);
                    gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
                }
                //液体和气体: 质量、摩尔和体积
                else if (strWuTai == "液体" || strWuTai == "气体")
                {
                    gmePanelZhiLiangAdd.SetActive(true);
                    gmePanelMolAdd.SetActive(true);
                    gmePanelTiJiAdd.SetActive(true);
                    gmePanelZhiLiangFenShuAdd.SetActive(false);
                    gmePanelMolNongDuAdd.SetActive(false);
                    gmePanelZhiLiangAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -218);
                    gmePanelMolAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -256);
                    gmePanelTiJiAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
                }
                //溶液: 质量分数和物质的量浓度
                else if (strWuTai == "水溶液" || strWuTai == "Liquid")
                {
                    gmePanelZhiLiangAdd.SetActive(false);
                    gmePanelMolAdd.SetActive(false);
                    gmePanelTiJiAdd.SetActive(false);
                    gmePanelZhiLiangFenShuAdd.SetActive(true);
                    gmePanelMolNongDuAdd.SetActive(true);
                    // The two solution panels sit at -231 and -294.
                    gmePanelZhiLiangFenShuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -231);
                    gmePanelMolNongDuAdd.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -294);
                }
            }
        }

        //调整表格内容高度
        gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(336, 19.5f * iRowCount);
        // Content height is 19.5 per row, so 12 rows give 336 by 234 and the scroll range matches
        // the list. The bar is reset to value 1 after every rebuild.
        gmeScrollVertical.GetComponent<Scrollbar>().value = 1.0f;
    }


    public void OnDropDownChange()
    {
        // Rebuilds with whatever search term and type are stored, so a term set by a search is
        // applied on this rebuild too.
        RefreshYP();
    }

    //添加体积
    public void AddTiJi()
    {
        // Adds to the container only for rows shown as 液体 or 气体. For other states nothing happens
        // beyond setting the flag.
        Lab3D.isMouseCtrlButton = true;
        GameObject gmeObj, gmeWuTai;
        string strName = string.Empty;
        int index = 0, indexInContainer;
        float tmpZhiLiang = 0, tmpVolumn = 0, tmpMolNongDu = 0;
        InputField inputField;
        // The value is parsed from a Text component's string with float.TryParse, which uses the
        // current culture.
        gmeObj = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_TiJi");

        strName = currentLine.name;
        gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_Id");

        //液体
        if (gmeWuTai.GetComponent<Text>().text == "液体")
        {
            // The row name must be found in all_yp; on a miss a message box is shown and nothing
            // changes.
            index = ChemCommon.allyp_symbol_to_index(strName);
            if (index == -1)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
                return;
            }
            // A failed parse points the message box at InputField_TiJi and returns before the
            // container is touched.
            if (!float.TryParse(gmeObj.GetComponent<Text>().text, out tmpVolumn))
            {
                inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_TiJi").GetComponent<InputField>();
                Lab3D.ShowMessageBox(MC.APP_VERSION, "The volume is non value, unable to calculate!", 0, inputField);
                return;
            }
            // Mass is volume times density and moles are mass / fenziliang. For example, a volume
            // of 10 with midu 1.0 and fenziliang 18 gives 10 g and about 0.556 mol.
            tmpZhiLiang = tmpVolumn * ChemCommon.all_yp[index].midu;
            tmpMolNongDu = tmpZhiLiang / ChemCommon.all_yp[index].fenziliang;

            //如果化学容器里已有这个化学品就累加
            indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
            // yp, yp_mol, yp_zhiliang and yp_tiji are parallel: the entry at one index of yp owns
            // the same index in the three arrays. An existing entry gets all three amounts added.
            if (indexInContainer != -1)
            {
                tmpChemContainer.yp_mol[indexInContainer] += tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
                tmpChemContainer.yp_tiji[indexInContainer] += tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            else
            {
                // The cap is checked before Add, so these methods never grow yp past 300 entries.
                // The new entry's amounts go into index Count - 1 right after the Add.
                if (tmpChemContainer.yp.Count >= 300)
                {
                    Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                    return;
                }
                tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
                tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;
                tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            // Refreshes the container after the change, then notifies gmeParent through
            // SendMessageToParent.
            LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);
            SendMessageToParent();
        }

        //气体，按标准状况 22.4L/mol 计算
        if (gmeWuTai.GetComponent<Text>().text == "气体")
        {
            index = ChemCommon.allyp_symbol_to_index(strName);
            if (index == -1)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
                return;
            }
            if (!float.TryParse(gmeObj.GetComponent<Text>().text, out tmpVolumn))
            {
                inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_TiJi").GetComponent<InputField>();
                Lab3D.ShowMessageBox(MC.APP_VERSION, "The volume is non value, unable to calculate!", 0, inputField);
                return;
            }
            // Gas is taken at 22400 per mole, so with the 22.4 L/mol note the input is in mL. For
            // example, 448 gives 0.02 mol, which at fenziliang 44 is 0.88 g.
            tmpMolNongDu = tmpVolumn / 22400f;
            tmpZhiLiang = tmpMolNongDu * ChemCommon.all_yp[index].fenziliang;

            indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
            if (indexInContainer != -1)
            {
                tmpChemContainer.yp_mol[indexInContainer] += tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
                tmpChemContainer.yp_tiji[indexInContainer] += tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            else
            {
                if (tmpChemContainer.yp.Count >= 300)
                {
                    Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                    return;
                }
                tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
                tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;
                tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);
            SendMessageToParent();
        }
    }

    //添加质量
    public void AddZhiLiang()
    {
        // Accepts only rows shown as 液体, 粉末, 固体 or 气体; solution rows return before any parsing.
        Lab3D.isMouseCtrlButton = true;
        GameObject gmeObj, gmeWuTai;
        string strName = string.Empty, symbol = string.Empty, strWuTai;
        int index = 0, indexInContainer;
        float tmpZhiLiang = 0, tmpMolNongDu = 0, tmpVolumn = 0;
        InputField inputField;
        gmeObj = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_ZhiLiang");

        strName = currentLine.name;
        gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_Id");
        strWuTai = gmeWuTai.GetComponent<Text>().text;
        if (strWuTai != "液体" && strWuTai != "粉末" && strWuTai != "固体" && strWuTai != "气体")
        {
            return;
        }

        symbol = string.Empty;
        // Uses the two-argument lookup with an empty symbol, and passes the same empty symbol to
        // the container lookup below.
        index = ChemCommon.allyp_symbol_to_index(strName, symbol);
        if (index == -1)
        {
            Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
            return;
        }

        if (!float.TryParse(gmeObj.GetComponent<Text>().text, out tmpZhiLiang))
        {
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_ZhiLiang").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The mass is non value, unable to calculate!", 0, inputField);
            return;
        }

        // Moles are mass / fenziliang, e.g. 5.85 g at 58.5 gives 0.1 mol. Gases then take 0.1 x
        // 22400 = 2240 as volume; other states use mass / midu.
        tmpMolNongDu = tmpZhiLiang / ChemCommon.all_yp[index].fenziliang;
        //气体按标准状况 22.4L/mol 计算体积
        if (strWuTai == "气体")
        {
            tmpVolumn = tmpMolNongDu * 22400f;
        }
        else
        {
            tmpVolumn = tmpZhiLiang / ChemCommon.all_yp[index].midu;
        }

        //更新盛放固体的盛器中固体的高度
        LabObjectChem labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // The selected object is looked up again here and must be a LabObjectChem with a
        // labRongQi, or this line throws. The flag is set before the 300 cap check, so it stays
        // set even when the add is refused.
        labObj.labRongQi.isNeedInitSolid = true;

        //如果化学容器里已有这个化学品就累加
        indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName, symbol);
        if (indexInContainer != -1)
        {
            tmpChemContainer.yp_mol[indexInContainer] += tmpMolNongDu;
            tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
            tmpChemContainer.yp_tiji[indexInContainer] += tmpVolumn;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }
        else
        {
            if (tmpChemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                return;
            }
            tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
            tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolNongDu;
            tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;
            tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpVolumn;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);//添加液体后到液面位置需要处理
        SendMessageToParent();
    }

    //添加摩尔
    public void AddMol()
    {
        // Takes a mole input. Solid, powder and liquid rows derive mass from fenziliang and volume
        // from midu, gases use 22400 per mole, and other states do nothing.
        Lab3D.isMouseCtrlButton = true;
        GameObject gmeObj, gmeWuTai;
        string strName = string.Empty;
        int index = 0, indexInContainer;
        float tmpZhiLiang = 0, tmpVolumn = 0, tmpMolNongDu = 0;
        InputField inputField;
        gmeObj = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_MolMass");

        strName = currentLine.name;
        gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_Id");

        //液体和固体，按密度计算体积
        if (gmeWuTai.GetComponent<Text>().text == "液体"
            || gmeWuTai.GetComponent<Text>().text == "粉末"
            || gmeWuTai.GetComponent<Text>().text == "固体")
        {
            index = ChemCommon.allyp_symbol_to_index(strName);
            if (index == -1)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
                return;
            }
            if (!float.TryParse(gmeObj.GetComponent<Text>().text, out tmpMolNongDu))
            {
                inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_MolMass").GetComponent<InputField>();
                Lab3D.ShowMessageBox(MC.APP_VERSION, "The mol is non value, unable to calculate!", 0, inputField);
                return;
            }
            // For example, 0.5 mol at fenziliang 40 gives 20 g, which at midu 2.0 is a volume of
            // 10.
            tmpZhiLiang = tmpMolNongDu * ChemCommon.all_yp[index].fenziliang;
            tmpVolumn = tmpZhiLiang / ChemCommon.all_yp[index].midu;

            indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
            if (indexInContainer != -1)
            {
                tmpChemContainer.yp_mol[indexInContainer] += tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
                tmpChemContainer.yp_tiji[indexInContainer] += tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            else
            {
                if (tmpChemContainer.yp.Count >= 300)
                {
                    Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                    return;
                }
                tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
                tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolNongDu;//浓度
                tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;
                tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);//添加液体后到液面位置需要处理
            SendMessageToParent();
        }

        //气体，按标准状况 22.4L/mol 计算体积
        if (gmeWuTai.GetComponent<Text>().text == "气体")
        {
            index = ChemCommon.allyp_symbol_to_index(strName);
            if (index == -1)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
                return;
            }
            if (!float.TryParse(gmeObj.GetComponent<Text>().text, out tmpMolNongDu))
            {
                inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_MolMass").GetComponent<InputField>();
                Lab3D.ShowMessageBox(MC.APP_VERSION, "The mol is non value, unable to calculate!", 0, inputField);
                return;
            }
            tmpZhiLiang = tmpMolNongDu * ChemCommon.all_yp[index].fenziliang;
            // 0.5 mol of gas gives 0.5 x 22400 = 11200 as volume, whatever its fenziliang is.
            tmpVolumn = tmpMolNongDu * 22400f;

            indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
            if (indexInContainer != -1)
            {
                tmpChemContainer.yp_mol[indexInContainer] += tmpMolNongDu;
                tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
                tmpChemContainer.yp_tiji[indexInContainer] += tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            else
            {
                if (tmpChemContainer.yp.Count >= 300)
                {
                    Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                    return;
                }
                tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
                tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolNongDu;//浓度
                tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;
                tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpVolumn;
                tmpChemContainer.isAutoFanYingNeedUpdate = true;
            }
            LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);
            SendMessageToParent();
        }
    }

    //添加溶液质量分数
    public void AddRongYeZLFS()
    {
        // Splits a solution given by total mass and mass percentage into water and solute, and
        // adds both. Only rows shown as 水溶液 are handled.
        Lab3D.isMouseCtrlButton = true;
        int index = 0, indexInContainer;
        GameObject gmeConcentration, gmeRongYeZhiLiang, gmeWuTai;
        float tmpRongYeZhiLiang = 0;
        float dbRongQiH2OTiJi = 0;
        float tmpRongYeZhongShu = 0;
        float tmpZhiLiangH2O, tmpMolH2O;
        float tmpZhiLiang, tmpMol;
        InputField inputField;
        gmeConcentration = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_ZhiLiangFenShu");
        gmeRongYeZhiLiang = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_RongYeZhiLiang");

        string strName = string.Empty;
        strName = currentLine.name;
        gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_Id");
        if (gmeWuTai.GetComponent<Text>().text != "水溶液")
        {
            return;
        }

        index = ChemCommon.allyp_symbol_to_index(strName);
        if (index == -1)
        {
            Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
            return;
        }

        // Both inputs must parse before anything is added, so a bad value leaves the container
        // unchanged.
        if (!float.TryParse(gmeConcentration.GetComponent<Text>().text, out tmpRongYeZhongShu))
        {
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_ZhiLiangFenShu").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The mass percentage of the solution is non value, unable to calculate!", 0, inputField);
            return;
        }
        //质量分数必须在 0 到 100 之间
        if (tmpRongYeZhongShu >= 100 || tmpRongYeZhongShu < 0)
        {
            // Rejects values of 100 or more and values below 0. Zero is accepted and adds only
            // water, while exactly 100 is refused.
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_ZhiLiangFenShu").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The mass percentage of the solution is non value, unable to calculate!", 0, inputField);
            return;
        }
        if (!float.TryParse(gmeRongYeZhiLiang.GetComponent<Text>().text, out tmpRongYeZhiLiang))
        {
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_RongYeDensity").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The concentration of the solution is a non value, unable to calculate!", 0, inputField);
            return;
        }

        //添加溶剂(水)
        tmpZhiLiangH2O = tmpRongYeZhiLiang * (1 - tmpRongYeZhongShu / 100);
        // Water mass is the total less the solute share. For example, 200 g at 10% gives 180 g of
        // water, which is 10 mol at a water fenziliang of 18 and a volume of 180 / midu.
        tmpMolH2O = tmpZhiLiangH2O / ChemCommon.yp_shui.fenziliang;
        dbRongQiH2OTiJi = tmpZhiLiangH2O / ChemCommon.yp_shui.midu;
        // Water is looked up by ChemCommon.yp_shui.symbol, the same key form as the row names.
        indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, ChemCommon.yp_shui.symbol);
        if (indexInContainer != -1)
        {
            tmpChemContainer.yp_mol[indexInContainer] += tmpMolH2O;
            tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiangH2O;
            tmpChemContainer.yp_tiji[indexInContainer] += dbRongQiH2OTiJi;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }
        else
        {
            // Water is committed before the solute. If the cap then stops the solute, the water
            // stays in the container and the update and parent notice are skipped.
            if (tmpChemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                return;
            }
            tmpChemContainer.yp.Add(ChemCommon.yp_shui);
            tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMolH2O;//浓度
            tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiangH2O;//质量
            tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = dbRongQiH2OTiJi; //体积
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }

        //添加溶质
        tmpZhiLiang = tmpRongYeZhiLiang * tmpRongYeZhongShu / 100; //多少克
        // The solute share is the total times the percentage / 100, which is 20 g in the example,
        // and its moles come from fenziliang.
        tmpMol = tmpZhiLiang / ChemCommon.all_yp[index].fenziliang;
        indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
        // The solute adds no volume: an existing entry's yp_tiji is left alone and a new one
        // starts at 0. The solution's volume therefore comes from the water alone.
        if (indexInContainer != -1)
        {
            tmpChemContainer.yp_mol[indexInContainer] += tmpMol;
            tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }
        else
        {
            if (tmpChemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                return;
            }
            tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
            tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMol;//浓度
            tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;//质量
            tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = 0; //体积
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);
        SendMessageToParent();
    }

    //添加溶液物质的量的浓度计算
    public void AddRongYeMolND()
    {
        // Takes a molar concentration and a solution volume in mL. Only rows shown as 水溶液 are
        // handled.
        Lab3D.isMouseCtrlButton = true;
        GameObject gmeWuTai, gmeConcentration, gmeVolumn;
        float tmpRongYeNongDu = 0;
        float tmpRongYeVoMl = 0;
        float tmpZhiLiang = 0;
        float tmpMol = 0;
        int index = 0, indexInContainer;
        string strName = string.Empty;
        InputField inputField;

        gmeConcentration = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_MolNongDu");
        gmeVolumn = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Text_Input_Value_RongYeTiJi");

        strName = currentLine.name;
        gmeWuTai = Lab3D.GetChildGameObjectStartsWith(currentLine, "Text_Id");
        if (gmeWuTai.GetComponent<Text>().text != "水溶液")
        {
            return;
        }

        index = ChemCommon.allyp_symbol_to_index(strName);
        if (index == -1)
        {
            Lab3D.ShowMessageBox(MC.APP_VERSION, strName + " is not in the chemical list!", 0, null);
            return;
        }

        // Both values must parse before anything is added, so a bad value leaves the container
        // unchanged.
        if (!float.TryParse(gmeConcentration.GetComponent<Text>().text, out tmpRongYeNongDu))
        {
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputField_MolNongDu").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The concentration of the solution is a non value, unable to calculate!", 0, inputField);
            return;
        }

        //获取溶液体积(ml)
        if (!float.TryParse(gmeVolumn.GetComponent<Text>().text, out tmpRongYeVoMl))
        {
            inputField = Lab3D.GetChildGameObjectByName(base.gameObject, "InputFieldVolume").GetComponent<InputField>();
            Lab3D.ShowMessageBox(MC.APP_VERSION, "The density of the solution is a non value, unable to calculate!", 0, inputField);
            return;
        }

        //添加溶剂(水)，体积按溶液体积计算
        tmpZhiLiang = tmpRongYeVoMl * ChemCommon.yp_shui.midu;
        // The whole solution volume is counted as water. For example, 250 mL at a water midu of 1
        // gives 250 g, whose moles come from water's fenziliang, and 250 goes into yp_tiji.
        tmpMol = tmpZhiLiang / ChemCommon.yp_shui.fenziliang;
        indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, ChemCommon.yp_shui.symbol);
        if (indexInContainer != -1)
        {
            tmpChemContainer.yp_mol[indexInContainer] += tmpMol;
            tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
            tmpChemContainer.yp_tiji[indexInContainer] += tmpRongYeVoMl;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }
        else
        {
            if (tmpChemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                return;
            }
            tmpChemContainer.yp.Add(ChemCommon.yp_shui);
            tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMol;//浓度
            tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;//质量
            tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = tmpRongYeVoMl; //体积
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }

        //使用浓度和溶液体积求得溶质的物质的量和质量
        tmpMol = tmpRongYeVoMl / 1000 * tmpRongYeNongDu;
        // Solute moles are the volume in litres times the concentration. For example, 250 mL at
        // 0.4 gives 0.1 mol, which is 5.85 g at fenziliang 58.5.
        tmpZhiLiang = tmpMol * ChemCommon.all_yp[index].fenziliang;
        indexInContainer = ChemCommon.ypname_to_index_in_ChemContainer(tmpChemContainer, strName);
        if (indexInContainer != -1)
        {
            // As in AddRongYeZLFS, the solute carries no volume of its own, and water is committed
            // before the solute's cap check.
            tmpChemContainer.yp_mol[indexInContainer] += tmpMol;
            tmpChemContainer.yp_zhiliang[indexInContainer] += tmpZhiLiang;
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }
        else
        {
            if (tmpChemContainer.yp.Count >= 300)
            {
                Lab3D.ShowMessageBox(MC.APP_VERSION, "最多添加 300 种化学品到容器中!", 0, null);
                return;
            }
            tmpChemContainer.yp.Add(ChemCommon.all_yp[index]);
            tmpChemContainer.yp_mol[tmpChemContainer.yp.Count - 1] = tmpMol;//浓度
            tmpChemContainer.yp_zhiliang[tmpChemContainer.yp.Count - 1] = tmpZhiLiang;//质量
            tmpChemContainer.yp_tiji[tmpChemContainer.yp.Count - 1] = 0; //体积
            tmpChemContainer.isAutoFanYingNeedUpdate = true;
        }

        LabRongQi.UpdateChemContainer(tmpChemContainer, 0f);
        SendMessageToParent();
    }
    public void SendMessageToParent()
    {
        // Without a parent the add still happens; only the notice is skipped.
        if (gmeParent != null)
        {
            // Unity's SendMessage calls PanelAddChemicalButtonClicked on the parent's components
            // with the string argument. Under the default options, a missing receiver logs an
            // error.
            gmeParent.SendMessage("PanelAddChemicalButtonClicked", "SendMessageToParent");
        }

    }

}
