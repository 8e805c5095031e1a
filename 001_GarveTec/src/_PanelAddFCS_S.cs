/*
 * Builds a scrollable table of chemical reactions from ChemCommon.all_fcs and lets the user add
 * the highlighted one to chemContainer.fcs. OnShowShaiXuanClick and OnShowAll set the filter mode
 * and recolour the two buttons, then call RefreshFCS, which rebuilds every row and highlights the
 * first. Update turns mouse-wheel input into scrollbar steps and, when the content has moved,
 * hides rows outside a fixed vertical band. AddFCS checks for a duplicate by row name, appends the
 * matching entry and tells gmeParent through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelAddFCS_S : MonoBehaviour
{
	public GameObject gmeTableContentFCS;
	public GameObject gmeSrollBarV;
	public GameObject gmeShaiXuan;
	public GameObject gmeShowAll;
	public ChemContainer chemContainer;
	public GameObject gmeParent;

    /// <summary>
    /// Set by RefreshFCS to the first row it builds; AddFCS uses this row's name to find the
    /// reaction to add.
    /// </summary>
    public GameObject currentLineFCS = null;

    /// <summary>
    /// 1 keeps only rows that pass the filter in RefreshFCS; 0 shows every reaction.
    /// </summary>
    int iFindType;
    /// <summary>
    /// Last content y seen by OnVScrollbarChanged, so rows are culled again only after the content
    /// actually moves.
    /// </summary>
    float topTableContent = 0;
    int iRowCount = 0; //方程式个数
    void Awake()
    {
        gameObject.name = this.GetType().Name;
    }
    // Use this for initialization
    void Start ()
	{
        OnShowShaiXuanClick();
    }

	// Update is called once per frame
	void Update () {

        float fMouseScroll;
        fMouseScroll = Input.GetAxis("Mouse ScrollWheel");
        if (fMouseScroll < 0)
        {
            // Each wheel notch moves the scrollbar by one row's share of its range; with 20 rows
            // that is 0.05.
            gmeSrollBarV.GetComponent<Scrollbar>().value -= (1.0f / (iRowCount));
        }
        else if (fMouseScroll > 0)
        {
            gmeSrollBarV.GetComponent<Scrollbar>().value += (1.0f / (iRowCount));
        }
        // Runs every frame, but the 0.001 threshold inside skips the row loop while the content is
        // still.
        OnVScrollbarChanged();
    }

	void OnVScrollbarChanged()
	{

        //当滚动条变化时，修改表格行提示文字
        float newTopTableContent = gmeTableContentFCS.GetComponent<RectTransform>().anchoredPosition.y;
        if(Mathf.Abs(newTopTableContent - topTableContent) > 0.001)
        {
            topTableContent = newTopTableContent;
            for (int i = 0;i < gmeTableContentFCS.transform.childCount;i++)
            {
                GameObject gmeLine;
                gmeLine = gmeTableContentFCS.transform.GetChild(i).gameObject;
                Vector2 vec;
                vec = gmeLine.GetComponent<RectTransform>().anchoredPosition;

                // Rows are kept between y = 40 - top and y = -247 - top. With top = 0 and rows at
                // 19 - 19n, rows 1 to 14 are shown, since row 14 sits exactly at -247.
                if (vec.y > (40 - topTableContent)) {
                    gmeLine.SetActive(false);
                    continue;
                }
                RectTransform rectTransform;
                rectTransform = gmeLine.gameObject.GetComponent<RectTransform>();
                Vector2 vecPos;
                vecPos = rectTransform.anchoredPosition;
                if (vecPos.y < (-247 - topTableContent))
                {
                    gmeLine.SetActive(false);
                    continue;
                }
                gmeLine.SetActive(true);
            }
        }

    }

	public void AddFCS()
	{
        if (gmeParent != null) {
            if (currentLineFCS != null)
            {
                for (int i = 0; i < chemContainer.fcs.Count; i++)
                {
                    // A duplicate is detected by name only, so re-adding the same reaction just
                    // logs and returns.
                    if (currentLineFCS.name == (chemContainer.fcs[i].name))
                    {
                        Debug.Log("FCS already added");
                        return;
                    }
                }
                // The row name was set to the reaction name in RefreshFCS, so it maps back to the
                // matching all_fcs entry.
                chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(currentLineFCS.name)]);
                gmeParent.SendMessage("_AddFCS_S", "Add");
                Debug.Log("FCS added");
            }
            else
            {
                Debug.Log("currentLineFCS is NULL");
            }
        }
        else
        {
            Debug.Log("gmeParent is NULL");
        }
    }

    public void RefreshFCS()
	{
        if (chemContainer == null)
        {
            return;
        }

		//显示表内容
        GameObject gmeLine = null;
        for (int i = 0; i < gmeTableContentFCS.transform.childCount; i++)
        {
            // DestroyImmediate removes the child at once, so childCount shrinks. The i-- keeps the
            // index at 0 until the table is empty.
            DestroyImmediate(gmeTableContentFCS.transform.GetChild(i).gameObject);
            i--;
        }
        // Resets the cached top so the next OnVScrollbarChanged sees a difference, unless the
        // content sits at exactly -10.
        topTableContent = -10;

        iRowCount = 0;//表格的行数

        //遍历所有化学方程式
        for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
        {
            //如果i不匹配过滤条件，则continue
			if (iFindType == 1)
			{ 
                // In filter mode a reaction is kept if the FYW check passes, or else if the SCW
                // check passes and strBalanceType is "1".
                if(ChemCommon.isAllFYW_In_FCS(chemContainer, ChemCommon.all_fcs[i])== false)
                {
                    if (ChemCommon.isAllSCW_In_FCS(chemContainer, ChemCommon.all_fcs[i]) == false || ChemCommon.all_fcs[i].strBalanceType != "1")
                    {
                        continue;
                    }
                }
            }
            iRowCount++;

            gmeLine = Instantiate(Resources.Load("Prefabs/_Lab3D/1_UI/LineFCSInAddFCS_S"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
            gmeLine.name = ChemCommon.all_fcs[i].name;

            gmeLine.transform.SetParent(gmeTableContentFCS.transform);
            gmeLine.transform.localScale = new Vector3(1, 1, 1);

            // Rows are stacked 19 units apart: the first at y 0, the second at -19, and so on.
            gmeLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0.0f, 19.0f - iRowCount * 19.0f);

			gmeLine.GetComponent<TableLineFCSInAddFCS_S>().chemContainer = chemContainer;

			GameObject gmeRectangle;
			GameObject gmeTextContent;
			GameObject gmeInputCondition;
			GameObject gmeInputBalance;
			GameObject gmeInputHeat;
			GameObject gmeSpeed;
			string text;
			string replaceText;

			gmeTextContent = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Text_Formula");
			gmeInputCondition = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Text_Condition");
			gmeSpeed = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Input_Speed");
			gmeInputBalance = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Input_Balance");
			gmeInputHeat = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Input_Heat");

			//化学式
			text = string.Empty;
			bool bGasInReactant = false;
			bool bSolidInReactant = false;
			for (int j = 0; j < ChemCommon.all_fcs[i].reactantCount; j++)
			{
				// These flags record whether any reactant carries a [g] suffix, or an [s] or [p]
				// suffix. Products later get ↑ or ↓ only when no reactant has the same kind of
				// suffix.
				if (ChemCommon.all_fcs[i].strReactant[j].EndsWith("[g]")) {
					bGasInReactant = true;
				}
				if (ChemCommon.all_fcs[i].strReactant[j].EndsWith("[s]") || ChemCommon.all_fcs[i].strReactant[j].EndsWith("[p]")) {
					bSolidInReactant = true;
				}
				// A coefficient of 1 is left out, so coefficients 2 and 1 read as "2A +B =" before
				// symbol conversion.
				if (ChemCommon.all_fcs[i].iReactant[j] != 1) {
					text += ChemCommon.all_fcs[i].iReactant[j];
				}
				// The Substring cuts off everything from the last '[', removing the bracketed
				// suffix from the displayed formula.
				text += ChemCommon.NormalSymbol_To_UpDownSymbol(ChemCommon.all_fcs[i].strReactant[j].Substring(0, ChemCommon.all_fcs[i].strReactant[j].LastIndexOf('[')));
				text += " ";
				if (j < ChemCommon.all_fcs[i].reactantCount-1) {
					text += "+";
				}
			}
			text += "=";
			for (int j = 0; j < ChemCommon.all_fcs[i].productCount; j++)
			{
				if (ChemCommon.all_fcs[i].iProduct[j] != 1) {
					text += ChemCommon.all_fcs[i].iProduct[j];
				}
				text += ChemCommon.NormalSymbol_To_UpDownSymbol(ChemCommon.all_fcs[i].strProduct[j].Substring(0, ChemCommon.all_fcs[i].strProduct[j].LastIndexOf('[')));
				if (bGasInReactant == false && ChemCommon.all_fcs[i].strProduct[j].EndsWith("[g]")) {
					text += "↑";
				}
				if (bSolidInReactant == false && (ChemCommon.all_fcs[i].strProduct[j].EndsWith("[s]") || ChemCommon.all_fcs[i].strProduct[j].EndsWith("[p]"))) {
					text += "↓";
				}
				text += " ";
				if (j < ChemCommon.all_fcs[i].productCount-1) {
					text += "+";
				}
			}
			gmeTextContent.GetComponent<Text>().text = text;

			//反应条件
            replaceText = ChemCommon.all_fcs[i].strCondition;
            // Collapses doubled slashes and swaps ▲ for △ before the condition is shown.
            replaceText = replaceText.Replace("//", "/");
            replaceText = replaceText.Replace("▲", "△");
            replaceText = replaceText.Replace("●", "●");
            gmeInputCondition.GetComponent<InputField>().text = replaceText;

            // Speed, balance and heat are all formatted with the same Lab3D.strNumberRule.
            gmeSpeed.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fSpeed.ToString(Lab3D.strNumberRule);
            gmeInputBalance.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fBalance.ToString(Lab3D.strNumberRule);
            gmeInputHeat.GetComponent<InputField>().text = ChemCommon.all_fcs[i].fHeat.ToString(Lab3D.strNumberRule);

            // Only the first row built is selected and coloured, so after every refresh AddFCS
            // targets the top row.
            if (iRowCount == 1)
            {
                currentLineFCS = gmeLine;
                gmeRectangle = Lab3D.GetChildGameObjectStartsWith(gmeLine, "Rectangle");
                gmeRectangle.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeInputCondition.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeSpeed.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeInputBalance.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeInputHeat.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }
        // Content height grows by 19 per row so the scrollbar range matches the row count.
        // Resetting the position returns the view to the top.
        gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f, 19.0f * iRowCount);
        gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);

    }
	

	public void OnShowShaiXuanClick()
	{
        ColorBlock clrblkFindFCS;
		// ColorBlock is a struct, so this is a copy that has to be assigned back. Reusing it gives
		// ShowAll the same non-normal colours as ShaiXuan.
		clrblkFindFCS = gmeShaiXuan.GetComponent<Button>().colors;
		clrblkFindFCS.normalColor = Lab3D.colorOrangeButton;
		gmeShaiXuan.GetComponent<Button>().colors = clrblkFindFCS;

		clrblkFindFCS.normalColor = Color.white;
		gmeShowAll.GetComponent<Button>().colors = clrblkFindFCS;

		// Setting the mode before RefreshFCS matters, because RefreshFCS reads iFindType.
		iFindType = 1;
        
		RefreshFCS();
    }

	public void OnShowAll()
	{
		ColorBlock clrblkFindFCS;
		clrblkFindFCS = gmeShaiXuan.GetComponent<Button>().colors;
		clrblkFindFCS.normalColor = Color.white;
		gmeShaiXuan.GetComponent<Button>().colors = clrblkFindFCS;

		// Same swap as in OnShowShaiXuanClick, but with the orange colour moved to the ShowAll
		// button.
		clrblkFindFCS.normalColor = Lab3D.colorOrangeButton;
		gmeShowAll.GetComponent<Button>().colors = clrblkFindFCS;

		iFindType = 0;
        
		RefreshFCS();
    }
}
