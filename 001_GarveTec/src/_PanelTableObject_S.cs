/*
 * Builds and maintains an on-screen table of recorded values in one of two layouts: one row per
 * record with the columns side by side, or, when the object's name starts with
 * "_PanelTableObject_H", one 65-wide strip per record with the columns stacked downward. Awake
 * creates and registers the LabObjectTable model. Start clears both layouts and rebuilds the
 * active one from that model, while OnButtonRecordClick appends a single record read from
 * LabProgram variables and builds only its line. Line operations find a line by its child index,
 * which matches its record index because lines are created and removed together with records.
 * Update writes position and size back each frame, clamps scrolling and redraws the grid lines.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// 单独建信用户面板对象时,相关的挂接程序处理脚本
/// </summary>
public class _PanelTableObject_S : MonoBehaviour
{
    public Text textTitle; // 把标题存放在这里面,与对象transform相关
    /// <summary>
    /// References for the row-per-record layout, used when strType is Lab3D.ObjectTypes[8]. The
    /// matching _H fields below serve the strip-per-record layout (ObjectTypes[7]). Both sets are
    /// cleared on every Start, but only the active set is filled.
    /// </summary>
    public GameObject gmeScrollView;
    public GameObject gmeViewPort;
    public GameObject gmeTableContent;
    public GameObject gmePanelTableTop;
    public GameObject gmePanelTableXuHao;
    public GameObject gmePanelTableTopGroup;
    public GameObject gmePanelTopLine;
    public GameObject gmePanelBottomLine;
    public GameObject gmePanelVLines;
    public GameObject gmePanelVLineSource;
    public Text textTitleXuHao;
    // horizontal
    public GameObject gmeScrollView_H;
    /// <summary>
    /// Horizontal-layout counterparts of the fields above; their scroll view is shown only when
    /// strType is Lab3D.ObjectTypes[7].
    /// </summary>
    public GameObject gmeViewPort_H;
    public GameObject gmeTableContent_H;
    public GameObject gmePanelTableTop_H;
    public GameObject gmePanelTableXuHao_H;
    public GameObject gmePanelTableTopGroup_H;
    public GameObject gmePanelBottomLine_H;
    /// <summary>
    /// Together with gmePanelBottomLine_H, these are the three full-height border lines of the
    /// horizontal layout, placed by DealTopBottomLine at x = 0, x = -79.5 and the right edge of the
    /// content.
    /// </summary>
    public GameObject gmePanelBottomLine_H1; 
    public GameObject gmePanelBottomLine_H2;
    public GameObject gmePanelVLines_H;
    public GameObject gmePanelVLineSource_H;
    public Text textTitleXuHao_H;

    /// <summary>
    /// The table model: columns, their per-record data, colours and layout type. The same reference
    /// is handed to every line, every cell and the settings panel, so edits made through any of
    /// them act on this one object.
    /// </summary>
    public LabObjectTable labObjTable;
    /// <summary>
    /// True only while Start rebuilds the view; ChangeToggle returns at once while it is set.
    /// </summary>
    bool isStarting;

    /// <summary>
    /// Runs before Start, so strType and the registration in Lab3D.labObjs already exist when Start
    /// and Update read them.
    /// </summary>
    private void Awake()
    {
        labObjTable = new LabObjectTable();
        labObjTable.strClassName = "LabObjectTable";
        // The layout is chosen from the object's name, so this check must run before the rename
        // two steps below, which removes the "_H" marker.
        if (gameObject.name.StartsWith("_PanelTableObject_H"))
        {
            labObjTable.strType = Lab3D.ObjectTypes[7];
        }
        else
        {
            labObjTable.strType = Lab3D.ObjectTypes[8];
        }
        // After this rename both layouts share the same object name, and Start renames it again to
        // labObjTable.name.
        gameObject.name = "_PanelTableObject";
        labObjTable.gmeObj = gameObject;
        // Captures the initial panel size; Update refreshes fWidth and fHeight every frame
        // afterwards.
        Rect   tRect;
        tRect = gameObject.GetComponent<RectTransform>().rect;
        labObjTable.fWidth = tRect.width;
        tRect = gameObject.GetComponent<RectTransform>().rect;
        labObjTable.fHeight = tRect.height;
        // Registers the model globally; OnDestroy removes it again.
        Lab3D.labObjs.Add(labObjTable);
    }

    /// <summary>
    /// Rebuilds the whole visible table from labObjTable. DeleteAllLine calls it again to redraw an
    /// emptied table, so it clears old content itself before building anything.
    /// </summary>
    public void Start()
    {
        int i, j, k, m;
        float fAlpha;
        GameObject gmeColumn;
        GameObject gmeLine;
        GameObject gmeCell;
        GameObject gmeText;
        GameObject obj;
        string tStr;
        Image image;

        // Restores the panel position held in the model; Update writes the live position back, so
        // the value round-trips between model and view.
        gameObject.GetComponent<RectTransform>().anchoredPosition = labObjTable.anchoredPosition;
        // Guards ChangeToggle, so that setting Toggle.isOn on freshly built lines below does not
        // write back into the records.
        isStarting = true;
        labObjTable.gmeObj.name = labObjTable.name;
        textTitle.text = labObjTable.showName;

        // Only one scroll view is active at a time, according to the layout type.
        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            gmeScrollView.SetActive(true);
            gmeScrollView_H.SetActive(false);
        }
        else
        {
            gmeScrollView.SetActive(false);
            gmeScrollView_H.SetActive(true);
        }

        // 清除已有的标题与内容
        for (i = 0; i < gmePanelTableTopGroup.transform.childCount; i++)
        {
            DestroyImmediate(gmePanelTableTopGroup.transform.GetChild(i).gameObject);
            // DestroyImmediate detaches the child at once and childCount drops by one, so stepping
            // i back keeps removing index 0 until the container is empty. The same pattern is used
            // for every clearing loop in this class.
            i--;
        }
        for (i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            DestroyImmediate(gmeTableContent.transform.GetChild(i).gameObject);
            i--;
        }
        // The horizontal containers are cleared as well, so switching layout type and calling
        // Start again leaves no stale lines in the hidden view.
        for (i = 0; i < gmePanelTableTopGroup_H.transform.childCount; i++)
        {
            DestroyImmediate(gmePanelTableTopGroup_H.transform.GetChild(i).gameObject);
            i--;
        }
        for (i = 0; i < gmeTableContent_H.transform.childCount; i++)
        {
            DestroyImmediate(gmeTableContent_H.transform.GetChild(i).gameObject);
            i--;
        }

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            // fAlpha becomes the smallest alpha among the title background, the serial-number
            // background and every column background. For example, alphas 0.8, 0.6 and a column at
            // 0.4 give 0.4. It is then applied to the panel and viewport images, so the frame is
            // never more opaque than the most transparent part of the table.
            fAlpha = labObjTable.ColTitleBG.a;
            if (fAlpha > labObjTable.ColXuHaoBG.a)
            {
                fAlpha = labObjTable.ColXuHaoBG.a;
            }
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                if (fAlpha > labObjTable.columns[i].ColBG.a)
                {
                    fAlpha = labObjTable.columns[i].ColBG.a;
                }
            }
            // Only the alpha changes; the image keeps its existing RGB.
            image = GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, fAlpha);
            gmePanelTableXuHao.GetComponent<Image>().color = labObjTable.ColTitleBG;
            textTitleXuHao.color = labObjTable.ColTitleFont;

            // 列标题
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                // One header cell is built per column. Its child "BlockLine&" holds the column
                // name and its child "PanelTableObjectDW" holds strShowDW, and both use the title
                // font colour.
                gmeColumn = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectTitle"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gmeColumn.name = "PanelTableObjectTitle" + i;
                gmeColumn.transform.SetParent(gmePanelTableTopGroup.transform);
                gmeColumn.transform.localScale = new Vector3(1, 1, 1);
                gmeColumn.GetComponent<Image>().color = labObjTable.ColTitleBG;
                Lab3D.GetChildGameObjectByName(gmeColumn, "BlockLine&").GetComponent<Text>().text = labObjTable.columns[i].strShowName;
                Lab3D.GetChildGameObjectByName(gmeColumn, "BlockLine&").GetComponent<Text>().color = labObjTable.ColTitleFont;
                Lab3D.GetChildGameObjectByName(gmeColumn, "PanelTableObjectDW").GetComponent<Text>().text = labObjTable.columns[i].strShowDW;
                Lab3D.GetChildGameObjectByName(gmeColumn, "PanelTableObjectDW").GetComponent<Text>().color = labObjTable.ColTitleFont;
            }

            // The viewport receives the same minimum alpha as the panel.
            image = gmeViewPort.GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, fAlpha);

            // 填入内容
            if (labObjTable.columns.Count > 0)
            {
                // The row count comes from column 0 alone. Every column is then indexed with the
                // same j, so all columns are expected to hold the same number of records.
                for (j = 0; j < labObjTable.columns[0].recordDatas.Count; j++)
                {
                    gmeLine = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectLine"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeLine.name = "PanelTableObjectLine" + j;
                    gmeLine.transform.SetParent(gmeTableContent.transform);
                    gmeLine.transform.localScale = new Vector3(1, 1, 1);
                    // Each line script receives the panel object, its record index and the shared
                    // model.
                    gmeLine.GetComponent<PanelTableObjectLine_S>().gmeContent = gameObject;
                    gmeLine.GetComponent<PanelTableObjectLine_S>().index = j;
                    gmeLine.GetComponent<PanelTableObjectLine_S>().labObjTable = labObjTable;
                    // With grid lines on, the line's bottom border is the title font colour at 80%
                    // RGB with the same alpha; white (1,1,1,1) gives (0.8,0.8,0.8,1). With grid
                    // lines off, the border is made fully transparent rather than removed.
                    if (labObjTable.isDrawLine)
                    {
                        Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(
                            labObjTable.ColTitleFont.r * 0.8f,
                            labObjTable.ColTitleFont.g * 0.8f,
                            labObjTable.ColTitleFont.b * 0.8f,
                            labObjTable.ColTitleFont.a);
                    }
                    else
                    {
                        Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                    }
                    // A line's checked state comes from column 0's record; ChangeToggle keeps all
                    // columns' copies of isOn in step.
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineToggle").GetComponent<Toggle>().isOn = labObjTable.columns[0].recordDatas[j].isOn;
                    // Serial numbers are 1-based: record 0 shows "1".
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().text = (j + 1).ToString();
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHaoBG").GetComponent<Image>().color = labObjTable.ColXuHaoBG;

                    for (k = 0; k < labObjTable.columns.Count; k++)
                    {
                        gmeCell = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectCellBG"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        gmeCell.name = "BlockLineBG" + k;
                        gmeCell.transform.SetParent(gmeLine.transform);
                        gmeCell.transform.localScale = new Vector3(1, 1, 1);
                        // Cells start 55 units in, after the serial-number column, and each column
                        // is 65 wide. Column k = 2 sits at x = 55 + 130 = 185. The background sits
                        // 0.5 lower than the text.
                        gmeCell.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(55 + k * 65, -10.5f);
                        gmeCell.GetComponent<Image>().color = labObjTable.columns[k].ColBG;

                        gmeText = UnityEngine.Object.Instantiate(Resources.Load("PanelTableLine_TextData"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        // The column index is encoded in the object name, and the colour pass
                        // below and ChangeToggle recover it from the text after the last '&'.
                        gmeText.name = "BlockLine&" + k;
                        gmeText.transform.SetParent(gmeLine.transform);
                        gmeText.transform.localScale = new Vector3(1, 1, 1);
                        gmeText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(55 + k * 65, -10f);
                        // Values are written here with the default float formatting, whereas lines
                        // added by OnButtonRecordClick use two decimals.
                        gmeText.GetComponent<Text>().text = labObjTable.columns[k].recordDatas[j].fData.ToString();
                        // The cell script gets its line, row, column and the model, so an edit to
                        // the cell can be traced back to the exact record.
                        gmeText.GetComponent<PanelTableLine_TextData_S>().gmeTableLine = gmeLine;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().iRow = j;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().iCol = k;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().labObjTable = labObjTable;
                        gmeText.GetComponent<Text>().color = labObjTable.columns[k].ColFont;
                    }

                    // Recolours the line's Text children by checked state. Checked lines give the
                    // serial number ColXuHaoFont and each "BlockLine&k" text its column's ColFont.
                    // Unchecked lines turn every Text child mid-grey. Text children with other
                    // names keep their colour when checked.
                    for (m = 0; m < gmeLine.transform.childCount; m++)
                    {
                        obj = gmeLine.transform.GetChild(m).gameObject;
                        if (obj.GetComponent<Text>() != null)
                        {
                            if (labObjTable.columns[0].recordDatas[j].isOn)
                            {
                                if (obj.name == "BlockLineXuHao")
                                {
                                    obj.GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                                }
                                else if (obj.name.StartsWith("BlockLine&"))
                                {
                                    // Takes everything after the last '&'. For "BlockLine&3",
                                    // LastIndexOf gives 9, the start is 10 and the length is 11 -
                                    // 9 - 1 = 1, which yields "3" and so column 3.
                                    tStr = obj.name.Substring(obj.name.LastIndexOf("&") + 1, obj.name.Length - obj.name.LastIndexOf("&") - 1);
                                    obj.GetComponent<Text>().color = labObjTable.columns[int.Parse(tStr)].ColFont;
                                }
                            }
                            else
                            {
                                // Grey (0.5, 0.5, 0.5) with full alpha marks a record that is
                                // switched off.
                                obj.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f);
                            }
                        }
                    }
                }
            }

            // Content is as wide as the serial-number column plus every data column and as tall as
            // the lines. With 3 columns and 4 lines it becomes 55 + 195 = 250 by 4 × 19.5 = 78.
            gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(55 + 65 * labObjTable.columns.Count, gmeTableContent.transform.childCount * 19.5f);
            // The grid cell is one full line, so the GridLayoutGroup stacks the lines vertically
            // at a 19.5 pitch.
            gmeTableContent.GetComponent<GridLayoutGroup>().cellSize = new Vector2(55 + labObjTable.columns.Count * 65, 19.5f);
            // Scrolls back to the top-left, so both line helpers below measure from the origin.
            gmeTableContent.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            // Both helpers read the content size and position set just above, so they must run
            // after them.
            DealTopBottomLine();
            DealPanelVLine();
        }
        else if (labObjTable.strType == Lab3D.ObjectTypes[7])
        {
            // The horizontal layout uses the same minimum-alpha rule as the vertical one.
            fAlpha = labObjTable.ColTitleBG.a;
            if (fAlpha > labObjTable.ColXuHaoBG.a)
            {
                fAlpha = labObjTable.ColXuHaoBG.a;
            }
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                if (fAlpha > labObjTable.columns[i].ColBG.a)
                {
                    fAlpha = labObjTable.columns[i].ColBG.a;
                }
            }
            image = GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, fAlpha);
            gmePanelTableXuHao_H.GetComponent<Image>().color = labObjTable.ColTitleBG;
            textTitleXuHao_H.color = labObjTable.ColTitleFont;

            // 标题表格设置PanelTableObjectTitle_H
            GameObject gmeTitle1;
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                gmeTitle1 = UnityEngine.Object.Instantiate(
                    Resources.Load("PanelTableObjectTitle_H"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gmeTitle1.name = "PanelTableObjectTitle_H" + i;
                gmeTitle1.transform.SetParent(gmePanelTableTopGroup_H.transform);
                gmeTitle1.transform.localScale = new Vector3(1, 1, 1); 
                gmeTitle1.GetComponent<Image>().color = labObjTable.ColTitleBG;
                // The horizontal header has a single text per column, so name and unit are joined
                // with no separator.
                Lab3D.GetChildGameObjectByName(gmeTitle1, "BlockLine&").
                    GetComponent<Text>().text = labObjTable.columns[i].strShowName + labObjTable.columns[i].strShowDW;
                Lab3D.GetChildGameObjectByName(gmeTitle1, "BlockLine&").
                    GetComponent<Text>().color = labObjTable.ColTitleFont;
            }

            image = gmeViewPort_H.GetComponent<Image>();
            image.color = new Color(image.color.r, image.color.g, image.color.b, fAlpha);

            if (labObjTable.columns.Count > 0)
            {
                // In this layout each record becomes one 65-wide strip, and the columns run down
                // inside it.
                for (j = 0; j < labObjTable.columns[0].recordDatas.Count; j++)
                {
                    gmeLine = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectLine_H"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeLine.name = "PanelTableObjectLine_H" + j;
                    gmeLine.transform.SetParent(gmeTableContent_H.transform);
                    gmeLine.transform.localScale = new Vector3(1, 1, 1);
                    gmeLine.GetComponent<PanelTableObjectLine_S>().gmeContent = gameObject;
                    gmeLine.GetComponent<PanelTableObjectLine_S>().index = j;
                    gmeLine.GetComponent<PanelTableObjectLine_S>().labObjTable = labObjTable;
                    if (labObjTable.isDrawLine)
                    {
                        Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(
                            labObjTable.ColTitleFont.r * 0.8f,
                            labObjTable.ColTitleFont.g * 0.8f,
                            labObjTable.ColTitleFont.b * 0.8f,
                            labObjTable.ColTitleFont.a);
                    }
                    else
                    {
                        Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                    }
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineToggle").GetComponent<Toggle>().isOn = labObjTable.columns[0].recordDatas[j].isOn;
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().text = (j + 1).ToString();
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHaoBG").GetComponent<Image>().color = labObjTable.ColXuHaoBG;

                    for (k = 0; k < labObjTable.columns.Count; k++)
                    {
                        gmeCell = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectCellBG"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        gmeCell.name = "BlockLineBG" + k;
                        gmeCell.transform.SetParent(gmeLine.transform);
                        gmeCell.transform.localScale = new Vector3(1, 1, 1);
                        // Column k sits one 19.5 step further down per column, after a first step
                        // of 19.5. For example, k = 0 gives y = -30 and k = 1 gives y = -49.5. The
                        // text sits 0.5 higher than its background.
                        gmeCell.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -19.5f * (k + 1) - 10.5f);
                        gmeCell.GetComponent<Image>().color = labObjTable.columns[k].ColBG;

                        gmeText = UnityEngine.Object.Instantiate(Resources.Load("PanelTableLine_TextData"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                        gmeText.name = "BlockLine&" + k;
                        gmeText.transform.SetParent(gmeLine.transform);
                        gmeText.transform.localScale = new Vector3(1, 1, 1);
                        gmeText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -19.5f * (k + 1) - 10f);
                        // As in the vertical branch, the value is written with default float
                        // formatting.
                        gmeText.GetComponent<Text>().text = labObjTable.columns[k].recordDatas[j].fData.ToString();
                        gmeText.GetComponent<PanelTableLine_TextData_S>().gmeTableLine = gmeLine;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().iRow = j;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().iCol = k;
                        gmeText.GetComponent<PanelTableLine_TextData_S>().labObjTable = labObjTable;
                        gmeText.GetComponent<Text>().color = labObjTable.columns[k].ColFont;
                    }

                    // Same colour pass as in the vertical branch, so a switched-off record's whole
                    // strip turns grey.
                    for (m = 0; m < gmeLine.transform.childCount; m++)
                    {
                        obj = gmeLine.transform.GetChild(m).gameObject;
                        if (obj.GetComponent<Text>() != null)
                        {
                            if (labObjTable.columns[0].recordDatas[j].isOn)
                            {
                                if (obj.name == "BlockLineXuHao")
                                {
                                    obj.GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                                }
                                else if (obj.name.StartsWith("BlockLine&"))
                                {
                                    tStr = obj.name.Substring(obj.name.LastIndexOf("&") + 1, obj.name.Length - obj.name.LastIndexOf("&") - 1);
                                    obj.GetComponent<Text>().color = labObjTable.columns[int.Parse(tStr)].ColFont;
                                }
                            }
                            else
                            {
                                obj.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f);
                            }
                        }
                    }
                }
            }

            // Width is one 65-unit strip per record. Height gives each column a 19.5 band plus one
            // extra band above the first cell, matching the (k + 1) offsets; with 3 columns this
            // is 4 × 19.5 = 78.
            gmeTableContent_H.GetComponent<RectTransform>().sizeDelta = new Vector2(
                    gmeTableContent_H.transform.childCount * 65f, (labObjTable.columns.Count + 1) * 19.5f);
            // Each grid cell is one full strip, so records line up side by side.
            gmeTableContent_H.GetComponent<GridLayoutGroup>().cellSize = new Vector2(65f, (labObjTable.columns.Count + 1) * 19.5f);
            gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
            DealTopBottomLine();
            DealPanelVLine();
        }

        // From here on, toggle changes write through to the records again.
        isStarting = false;
    }

    /// <summary>
    /// Runs every frame. It keeps the model's position, rotation and size in sync with the panel,
    /// stops the scrolled content from leaving empty space inside the scroll view, keeps the header
    /// aligned with the content, and rebuilds all grid lines.
    /// </summary>
    private void Update()
    {
        RectTransform rtContent;
        RectTransform rtScroll;

        // This is the reverse of Start, which reads the same field, so the panel position survives
        // a rebuild.
        labObjTable.anchoredPosition = gameObject.GetComponent<RectTransform>().anchoredPosition;

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            rtContent = gmeTableContent.GetComponent<RectTransform>();
            rtScroll = gmeScrollView.GetComponent<RectTransform>();
            // 右边超出了,整过去
            if (rtContent.rect.width + rtContent.anchoredPosition.x < rtScroll.rect.width)
            {
                // If the content's right edge has moved inside the scroll view, the content is
                // pushed back so its right edge lines up. With a view 300 wide, content 500 wide
                // and x = -250, the edge is 250 < 300, so x becomes -200.
                rtContent.anchoredPosition = new Vector2(rtScroll.rect.width - rtContent.rect.width, rtContent.anchoredPosition.y);
                // Content narrower than the view is pinned to x = 0 instead. Content 200 wide in a
                // 300 view would otherwise get x = 100.
                if (rtContent.rect.width < rtScroll.rect.width)
                {
                    rtContent.anchoredPosition = new Vector2(0f, rtContent.anchoredPosition.y);
                }
            }
            if (rtContent.rect.height - rtContent.anchoredPosition.y < rtScroll.rect.height)
            {
                // Same rule vertically: y is limited to content height minus view height. If the
                // content is shorter than the view (78 against 200), y = -122 is replaced by 0 in
                // the next step.
                rtContent.anchoredPosition = new Vector2(rtContent.anchoredPosition.x, -rtScroll.rect.height + rtContent.rect.height);
                if (rtContent.rect.height < rtScroll.rect.height)
                {
                    rtContent.anchoredPosition = new Vector2(rtContent.anchoredPosition.x, 0f);
                }
            }
            // The header follows the content's horizontal scroll but keeps its own y, so column
            // titles stay above their columns.
            gmePanelTableTop.GetComponent<RectTransform>().anchoredPosition = new Vector2(gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, gmePanelTableTop.GetComponent<RectTransform>().anchoredPosition.y); //表格标题可动态变化
        }
        else if (labObjTable.strType == Lab3D.ObjectTypes[7])
        {
            rtContent = gmeTableContent_H.GetComponent<RectTransform>();
            rtScroll = gmeScrollView_H.GetComponent<RectTransform>();
            // Same clamping as the vertical branch, applied to the horizontal content and scroll
            // view.
            if (rtContent.rect.width + rtContent.anchoredPosition.x < rtScroll.rect.width)
            {
                rtContent.anchoredPosition = new Vector2(rtScroll.rect.width - rtContent.rect.width, rtContent.anchoredPosition.y);
                if (rtContent.rect.width < rtScroll.rect.width)
                {
                    rtContent.anchoredPosition = new Vector2(0f, rtContent.anchoredPosition.y);
                }
            }
            if (rtContent.rect.height - rtContent.anchoredPosition.y < rtScroll.rect.height)
            {
                rtContent.anchoredPosition = new Vector2(rtContent.anchoredPosition.x, -rtScroll.rect.height + rtContent.rect.height);
                if (rtContent.rect.height < rtScroll.rect.height)
                {
                    rtContent.anchoredPosition = new Vector2(rtContent.anchoredPosition.x, 0f);
                }
            }
            // Here the header is pinned at x = -80, the same offset the horizontal grid lines use,
            // and follows the content's vertical scroll.
            gmePanelTableTop_H.GetComponent<RectTransform>().anchoredPosition =         
                new Vector2(-80f, gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y);
        }

        // Both helpers run every frame, and DealPanelVLine destroys and re-instantiates all its
        // line objects each time.
        DealPanelVLine();
        DealTopBottomLine();

        // Stores the panel's world position and rotation in the model alongside its size.
        labObjTable.position0 = transform.position;
        labObjTable.eulerAngles0 = transform.eulerAngles;
        Rect tRect;
        tRect = gameObject.GetComponent<RectTransform>().rect;
        labObjTable.fWidth = tRect.width;
        tRect = gameObject.GetComponent<RectTransform>().rect;
        labObjTable.fHeight = tRect.height;
    }

    /// <summary>
    /// Acts only on the vertical layout's content. It gives every line the unselected background of
    /// 36/255 grey at about half alpha and clears its isSelected flag.
    /// </summary>
    public void SelectNull()
    {
        int i;

        for (i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            // Every line is recoloured, selected or not, so exactly this colour marks the
            // unselected state.
            gmeTableContent.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(36f / 255, 36f / 255, 36f / 255, 128f / 255); //0.5f
            gmeTableContent.transform.GetChild(i).gameObject.GetComponent<PanelTableObjectLine_S>().isSelected = false;
        }
    }

    /// <summary>
    /// Removes at most one line, the first selected one in the vertical layout's content, together
    /// with its record in every column. The remaining lines are then renumbered.
    /// </summary>
    public void DeleteSelectedLine()
    {
        int i, j;
        for (i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            // The child index doubles as the record index, which relies on lines being kept in
            // record order.
            if (gmeTableContent.transform.GetChild(i).gameObject.GetComponent<PanelTableObjectLine_S>().isSelected)
            {
                DestroyImmediate(gmeTableContent.transform.GetChild(i).gameObject);
                for (j = 0; j < labObjTable.columns.Count; j++)
                {
                    // The record is removed from every column so all columns keep the same count
                    // that Start relies on.
                    labObjTable.columns[j].recordDatas.RemoveAt(i);
                }
                // Stops after the first hit, because the destroy above has already shifted the
                // indices of all later lines.
                break;
            }
        }

        for (j = 0; j < gmeTableContent.transform.childCount; j++)
        {
            Lab3D.GetChildGameObjectByName(gmeTableContent.transform.GetChild(j).gameObject, "BlockLineXuHao").GetComponent<Text>().text = (j + 1).ToString();
            Lab3D.GetChildGameObjectByName(gmeTableContent.transform.GetChild(j).gameObject, "BlockLineXuHao").GetComponent<Text>().color = labObjTable.ColXuHaoFont;
            gmeTableContent.transform.GetChild(j).GetComponent<PanelTableObjectLine_S>().index = j;
            foreach (PanelTableLine_TextData_S cell in gmeTableContent.transform.GetChild(j).GetComponentsInChildren<PanelTableLine_TextData_S>(true))
            {
                cell.iRow = j;
            }
        }

        // Shrinks the content height to the new line count, then redraws the borders and grid
        // lines to match.
        gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(55 + 65 * labObjTable.columns.Count, gmeTableContent.transform.childCount * 19.5f);
        DealTopBottomLine();
        DealPanelVLine();
    }

    /// <summary>
    /// Removes every line from both layouts, empties every column's records, then calls Start to
    /// redraw the header and an empty body.
    /// </summary>
    public void DeleteAllLine()
    {
        int i, k, m;

        for (i = 0; i < gmeTableContent.transform.childCount; i++)
        {
            DestroyImmediate(gmeTableContent.transform.GetChild(i).gameObject);
            i--;
        }

        // The horizontal content is cleared too, whichever layout is active.
        for (m = 0; m < gmeTableContent_H.transform.childCount; m++)
        {
            DestroyImmediate(gmeTableContent_H.transform.GetChild(m).gameObject);
            m--;
        }

        // The columns themselves stay; only their records are cleared.
        for (k = 0; k < labObjTable.columns.Count; k++)
        {
            labObjTable.columns[k].recordDatas.Clear();
        }

        // Start clears the containers again and rebuilds from the now empty records, so only
        // headers, borders and the serial-number column lines remain.
        Start();
    }

    /// <summary>
    /// Sets the checked state of record index in every column and recolours that record's line in
    /// the active layout. Calls made while Start is running are ignored.
    /// </summary>
    public void ChangeToggle(int index, bool isOn)
    {
        int i, j, k;
        GameObject obj; string tStr;
        GameObject obj2; string tStr2;
        // Returning here keeps toggles set during a rebuild from rewriting the records Start is
        // reading.
        if (isStarting == true) { return; }

        for (i = 0; i < labObjTable.columns.Count; i++)
        {
            // isOn is stored per column, so it is written to all of them; Start reads it from
            // column 0.
            labObjTable.columns[i].recordDatas[index].isOn = isOn;
        }

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            // The line to recolour is found by child position, so index must match the line's
            // place in the content.
            for (j = 0; j < gmeTableContent.transform.GetChild(index).gameObject.transform.childCount; j++)
            {
                obj = gmeTableContent.transform.GetChild(index).gameObject.transform.GetChild(j).gameObject;
                if (obj.GetComponent<Text>() != null)
                {
                    if (isOn)
                    {
                        if (obj.name == "BlockLineXuHao")
                        {
                            obj.GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                        }
                        else if (obj.name.StartsWith("BlockLine&"))
                        {
                            tStr = obj.name.Substring(obj.name.LastIndexOf("&") + 1, obj.name.Length - obj.name.LastIndexOf("&") - 1);
                            obj.GetComponent<Text>().color = labObjTable.columns[int.Parse(tStr)].ColFont;
                        }
                    }
                    else
                    {
                        // Unchecked records turn every Text child grey, the same rule Start
                        // applies.
                        obj.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }
            }
        }
        else if (labObjTable.strType == Lab3D.ObjectTypes[7])
        {
            // The horizontal branch repeats the same recolouring on the strip at position index.
            for (k = 0; k < gmeTableContent_H.transform.GetChild(index).gameObject.transform.childCount; k++)
            {
                obj2 = gmeTableContent_H.transform.GetChild(index).gameObject.transform.GetChild(k).gameObject;
                if (obj2.GetComponent<Text>() != null)
                {
                    if (isOn)
                    {
                        if (obj2.name == "BlockLineXuHao")
                        {
                            obj2.GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                        }
                        else if (obj2.name.StartsWith("BlockLine&"))
                        {
                            tStr2 = obj2.name.Substring(obj2.name.LastIndexOf("&") + 1, obj2.name.Length - obj2.name.LastIndexOf("&") - 1);
                            obj2.GetComponent<Text>().color = labObjTable.columns[int.Parse(tStr2)].ColFont;
                        }
                    }
                    else
                    {
                        obj2.GetComponent<Text>().color = new Color(0.5f, 0.5f, 0.5f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the table settings panel under "UICanvas" and hands it this table's model and panel
    /// object. If a panel whose name starts with "_PanelTableSetting" already exists there, nothing
    /// is created or changed.
    /// </summary>
    public void OnButtonSettingClick()
    {
        GameObject obj; GameObject parent;

        parent = GameObject.Find("UICanvas");
        // This lookup allows only one settings panel at a time, whichever table opened it.
        obj = Lab3D.GetChildGameObjectStartsWith(parent, "_PanelTableSetting");
        if (obj == null)
        {
            obj = UnityEngine.Object.Instantiate(Resources.Load("PanelTableSetting"), Vector3.zero, Quaternion.identity) as GameObject;
            obj.name = "_PanelTableSetting";
            obj.transform.SetParent(parent.transform);
            // The scale is the ratio of the two global scale values, applied equally on all axes;
            // a base of 1 with a scale of 2 gives 0.5.
            obj.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale,
                Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale,
                Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
            //为唤起表格设置位置居中更合适
            obj.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            // The settings panel gets the shared model and this panel object, so changes it makes
            // land in the same LabObjectTable this view draws from.
            obj.GetComponent<_PanelTableObjectSetting_S>().labObjTable = labObjTable;
            obj.GetComponent<_PanelTableObjectSetting_S>().gmePanelTableObject = gameObject;
        }
    }

    /// <summary>
    /// Appends one record to every column, taken from the current value of the program variable
    /// each column names. It then builds a single new line in the active layout, instead of
    /// rebuilding the whole table through Start.
    /// </summary>
    public void OnButtonRecordClick()
    {
        LabObjectTable.Column.RecordData recordData;
        GameObject gmeLine = null;
        GameObject gmeCell;
        GameObject gmeText;
        int iCount = 0;
        int i, j, iBL;
        float fValue;

        // 记录当前各列的值
        for (i = 0; i < labObjTable.columns.Count; i++)
        {
            recordData = new LabObjectTable.Column.RecordData();
            // A column whose variable name is not found (index -1) records 0; a value that does
            // not parse as a float also records 0.
            iBL = LabProgram.NameToIndex(labObjTable.columns[i].strBLName);
            if (iBL == -1)
            {
                recordData.fData = 0f;
            }
            else if (float.TryParse(LabProgram.BLs[iBL].strValue, out fValue))
            {
                // The variable's text value is parsed into the recorded number.
                recordData.fData = fValue;
            }
            else
            {
                recordData.fData = 0f;
            }
            // New records always start checked, so no grey pass is needed for the new line.
            recordData.isOn = true;
            labObjTable.columns[i].recordDatas.Add(recordData);
            // iCount is the record count after this append, which is also the new line's 1-based
            // serial number. With 4 existing records it is 5, and the line's record index is 4.
            if (i == 0)
            {
                iCount = labObjTable.columns[0].recordDatas.Count;
            }
        }

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            if (labObjTable.columns.Count > 0)
            {
                // Only the active layout receives the new line; the hidden one is rebuilt from the
                // records on the next Start.
                gmeLine = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectLine"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                // The line name and index use the new record's zero-based position.
                gmeLine.name = "PanelTableObjectLine" + (labObjTable.columns[0].recordDatas.Count - 1);
                gmeLine.transform.SetParent(gmeTableContent.transform);
                gmeLine.transform.localScale = new Vector3(1, 1, 1);
                gmeLine.GetComponent<PanelTableObjectLine_S>().gmeContent = gameObject;
                gmeLine.GetComponent<PanelTableObjectLine_S>().index = labObjTable.columns[0].recordDatas.Count - 1;
                gmeLine.GetComponent<PanelTableObjectLine_S>().labObjTable = labObjTable;
                if (labObjTable.isDrawLine)
                {
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(
                        labObjTable.ColTitleFont.r * 0.8f,
                        labObjTable.ColTitleFont.g * 0.8f,
                        labObjTable.ColTitleFont.b * 0.8f,
                        labObjTable.ColTitleFont.a);
                }
                else
                {
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
                // The toggle is set directly to true, matching the record set above.
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineToggle").GetComponent<Toggle>().isOn = true;
                // The serial label is iCount, which is one more than the record index.
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().text = iCount.ToString();
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHaoBG").GetComponent<Image>().color = labObjTable.ColXuHaoBG;

                for (j = 0; j < labObjTable.columns.Count; j++)
                {
                    gmeCell = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectCellBG"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeCell.name = "BlockLineBG" + j;
                    gmeCell.transform.SetParent(gmeLine.transform);
                    gmeCell.transform.localScale = new Vector3(1, 1, 1);
                    gmeCell.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(55 + j * 65, -10.5f);
                    gmeCell.GetComponent<Image>().color = labObjTable.columns[j].ColBG;

                    gmeText = UnityEngine.Object.Instantiate(Resources.Load("PanelTableLine_TextData"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeText.name = "BlockLine&" + j;
                    gmeText.transform.SetParent(gmeLine.transform);
                    gmeText.transform.localScale = new Vector3(1, 1, 1);
                    gmeText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(55 + j * 65, -10f);
                    // Recorded values are shown with two decimals, so 3.14159 appears as "3.14".
                    gmeText.GetComponent<Text>().text = labObjTable.columns[j].recordDatas[iCount - 1].fData.ToString("0.00");
                    gmeText.GetComponent<PanelTableLine_TextData_S>().gmeTableLine = gmeLine;
                    // The cell points at the appended record, at position iCount - 1.
                    gmeText.GetComponent<PanelTableLine_TextData_S>().iRow = iCount - 1;
                    gmeText.GetComponent<PanelTableLine_TextData_S>().iCol = j;
                    gmeText.GetComponent<PanelTableLine_TextData_S>().labObjTable = labObjTable;
                    gmeText.GetComponent<Text>().color = labObjTable.columns[j].ColFont;
                }
            }
            // Runs even when there are no columns; the height then stays at the existing line
            // count.
            gmeTableContent.GetComponent<RectTransform>().sizeDelta = new Vector2(55 + 65 * labObjTable.columns.Count, gmeTableContent.transform.childCount * 19.5f);
        }
        else if (labObjTable.strType == Lab3D.ObjectTypes[7])
        {
            if (labObjTable.columns.Count > 0)
            {
                // In the horizontal layout the new record becomes a new strip on the right.
                gmeLine = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectLine_H"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gmeLine.name = "PanelTableObjectLine_H" + (labObjTable.columns[0].recordDatas.Count - 1);
                gmeLine.transform.SetParent(gmeTableContent_H.transform);
                gmeLine.transform.localScale = new Vector3(1, 1, 1);
                gmeLine.GetComponent<PanelTableObjectLine_S>().gmeContent = gameObject;
                gmeLine.GetComponent<PanelTableObjectLine_S>().index = labObjTable.columns[0].recordDatas.Count - 1;
                gmeLine.GetComponent<PanelTableObjectLine_S>().labObjTable = labObjTable;
                if (labObjTable.isDrawLine)
                {
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(
                        labObjTable.ColTitleFont.r * 0.8f,
                        labObjTable.ColTitleFont.g * 0.8f,
                        labObjTable.ColTitleFont.b * 0.8f,
                        labObjTable.ColTitleFont.a);
                }
                else
                {
                    Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineBottom").GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                }
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineToggle").GetComponent<Toggle>().isOn = true;
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().text = iCount.ToString();
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHao").GetComponent<Text>().color = labObjTable.ColXuHaoFont;
                Lab3D.GetChildGameObjectByName(gmeLine, "BlockLineXuHaoBG").GetComponent<Image>().color = labObjTable.ColXuHaoBG;

                for (j = 0; j < labObjTable.columns.Count; j++)
                {
                    gmeCell = UnityEngine.Object.Instantiate(Resources.Load("PanelTableObjectCellBG"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeCell.name = "BlockLineBG" + j;
                    gmeCell.transform.SetParent(gmeLine.transform);
                    gmeCell.transform.localScale = new Vector3(1, 1, 1);
                    // Same vertical stacking as in Start: column j sits at -19.5 × (j + 1) - 10.5.
                    gmeCell.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -19.5f * (j + 1) - 10.5f);
                    gmeCell.GetComponent<Image>().color = labObjTable.columns[j].ColBG;

                    gmeText = UnityEngine.Object.Instantiate(Resources.Load("PanelTableLine_TextData"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                    gmeText.name = "BlockLine&" + j;
                    gmeText.transform.SetParent(gmeLine.transform);
                    gmeText.transform.localScale = new Vector3(1, 1, 1);
                    gmeText.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -19.5f * (j + 1) - 10f);
                    gmeText.GetComponent<Text>().text = labObjTable.columns[j].recordDatas[iCount - 1].fData.ToString("0.00");
                    gmeText.GetComponent<PanelTableLine_TextData_S>().gmeTableLine = gmeLine;
                    gmeText.GetComponent<PanelTableLine_TextData_S>().iRow = iCount - 1;
                    gmeText.GetComponent<PanelTableLine_TextData_S>().iCol = j;
                    gmeText.GetComponent<PanelTableLine_TextData_S>().labObjTable = labObjTable;
                    gmeText.GetComponent<Text>().color = labObjTable.columns[j].ColFont;
                }
            }
            // Widens the content by one 65-unit strip and reapplies the strip height for the
            // current column count.
            gmeTableContent_H.GetComponent<RectTransform>().sizeDelta = new Vector2(
                gmeTableContent_H.transform.childCount * 65f, (labObjTable.columns.Count + 1) * 19.5f);
            gmeTableContent_H.GetComponent<GridLayoutGroup>().cellSize = new Vector2(65f, (labObjTable.columns.Count + 1) * 19.5f);
        }

        // Borders and grid lines are recomputed for the new size.
        DealTopBottomLine();
        DealPanelVLine();
    }

    /// <summary>
    /// Places the outer border lines of the active layout and moves the other layout's borders
    /// aside. The vertical layout uses a bottom and a top line; the horizontal one uses three
    /// full-height lines. Line colour is always the title font colour at 80% RGB.
    /// </summary>
    private void DealTopBottomLine()
    {
        Vector2 tPos;
        float tY;
        Rect tRect;

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            if (labObjTable.isDrawLine)
            {
                // bottom
                gmePanelBottomLine.GetComponent<RectTransform>().sizeDelta = new Vector2(gmeTableContent.GetComponent<RectTransform>().rect.width, 1);
                // The bottom line sits at the content's bottom edge: tY = -(y + height). For
                // example, y = 0 with height 78 gives -78.
                tPos = gmeTableContent.GetComponent<RectTransform>().anchoredPosition;
                tRect = gmeTableContent.GetComponent<RectTransform>().rect;
                tY = -(tPos.y + tRect.height);
                // If the content extends below the viewport, the line is held at the viewport's
                // bottom edge instead. Content 400 high in a 200 viewport gives -400, which is
                // replaced by -200.
                if (tY < -gmeViewPort.GetComponent<RectTransform>().rect.height)
                {
                    tRect = gmeViewPort.GetComponent<RectTransform>().rect;
                    tY = -tRect.height;
                }
                gmePanelBottomLine.GetComponent<RectTransform>().
                    anchoredPosition = new Vector2(gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, tY);
                gmePanelBottomLine.GetComponent<Image>().color = new Color(labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);

                // top
                gmePanelTopLine.GetComponent<RectTransform>().sizeDelta = new Vector2(gmeTableContent.GetComponent<RectTransform>().rect.width, 1);
                // The top line spans the content width at a fixed y of 30 and follows the
                // horizontal scroll.
                gmePanelTopLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, 30f);
                gmePanelTopLine.GetComponent<Image>().color = new Color(labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);
            }
            else
            {
                // With grid lines off, both lines are moved to (0, 100) rather than being
                // deactivated.
                gmePanelBottomLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
                gmePanelTopLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
            }

            // In the vertical layout the horizontal layout's three lines are parked at x = -100.
            gmePanelBottomLine_H.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
            gmePanelBottomLine_H1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
            gmePanelBottomLine_H2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
        }
        else if (labObjTable.strType == Lab3D.ObjectTypes[7]) // type of table 
        {
            if (labObjTable.isDrawLine)
            {
                // Each of the three lines is 1 wide, and its height is the content's y offset plus
                // its height, so it reaches the content's lower edge from the top.
                gmePanelBottomLine_H.GetComponent<RectTransform>().sizeDelta = new Vector2(1,
                    gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y +
                    gmeTableContent_H.GetComponent<RectTransform>().rect.height);
                gmePanelBottomLine_H.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                gmePanelBottomLine_H.GetComponent<Image>().color = new Color(labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);

                //B1
                gmePanelBottomLine_H1.GetComponent<RectTransform>().sizeDelta = new Vector2(1
                                                                                    , gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y +
                    gmeTableContent_H.GetComponent<RectTransform>().rect.height);
                // The second line stands at x = -79.5, next to the header strip at -80.
                gmePanelBottomLine_H1.GetComponent<RectTransform>().
                    anchoredPosition = new Vector2(-79.5f,0f);
                gmePanelBottomLine_H1.GetComponent<Image>().color = new Color(labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);

                //B2
                gmePanelBottomLine_H2.GetComponent<RectTransform>().sizeDelta = new Vector2(1
                                                                                    , gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y +
                    gmeTableContent_H.GetComponent<RectTransform>().rect.height);
                // The third line marks the right edge: content x plus content width. With x = 0
                // and 4 strips, it sits at 260.
                gmePanelBottomLine_H2.GetComponent<RectTransform>().anchoredPosition =  new Vector2(gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.x + 
                    gmeTableContent_H.GetComponent<RectTransform>().rect.width, 0);
                gmePanelBottomLine_H2.GetComponent<Image>().color = new Color(labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);
            }
            else
            {
                // With grid lines off, the three lines are parked at x = -100 instead.
                gmePanelBottomLine_H.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
                gmePanelBottomLine_H1.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
                gmePanelBottomLine_H2.GetComponent<RectTransform>().anchoredPosition = new Vector2(-100f, 0f);
            }

            // The vertical layout's top and bottom lines are moved away in horizontal mode.
            gmePanelBottomLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
            gmePanelTopLine.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 100f);
        }
    }

    /// <summary>
    /// Rebuilds the inner grid lines from scratch on every call, and Update calls it every frame.
    /// The old copies are destroyed first, then count + 2 new copies of the source line are
    /// instantiated for the active layout.
    /// </summary>
    private void DealPanelVLine()
    {
        int i; GameObject obj; float fWidth; float fHeight;

        // 删除旧的竖线
        for (i = 0; i < gmePanelVLines.transform.childCount; i++)
        {
            DestroyImmediate(gmePanelVLines.transform.GetChild(i).gameObject);
            // Both containers are emptied each time, so switching layout or turning grid lines off
            // leaves nothing behind.
            i--;
        }
        for (i = 0; i < gmePanelVLines_H.transform.childCount; i++)
        {
            DestroyImmediate(gmePanelVLines_H.transform.GetChild(i).gameObject);
            i--;
        }

        if (labObjTable.strType == Lab3D.ObjectTypes[8])
        {
            // Returning after the clearing above is what removes the lines when isDrawLine is off.
            if (!labObjTable.isDrawLine) { return; }

            // Lines span the 30-unit header plus every data line. With 4 lines this is 30 + 78 =
            // 108.
            fHeight = 30f + gmeTableContent.transform.childCount * 19.5f;
            fWidth = 0.8f;
            // The length is capped at the scroll view height plus the header. With 20 lines (390)
            // and a 200 view, it becomes 230.
            if (fHeight - 30f > gmeScrollView.GetComponent<RectTransform>().rect.height)
            {
                fHeight = 30f + gmeScrollView.GetComponent<RectTransform>().rect.height;
            }

            // 序号列左侧竖线
            obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource, Vector3.zero, gmePanelVLineSource.transform.rotation);
            obj.transform.SetParent(gmePanelVLines.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<Image>().color = new Color(
                labObjTable.ColTitleFont.r * 0.8f,
                labObjTable.ColTitleFont.g * 0.8f,
                labObjTable.ColTitleFont.b * 0.8f,
                labObjTable.ColTitleFont.a);
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, fHeight);
            // The first line sits at the content's left edge and moves with the horizontal scroll.
            obj.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, 30f);

            // 各列竖线
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource, Vector3.zero, gmePanelVLineSource.transform.rotation);
                obj.transform.SetParent(gmePanelVLines.transform);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.GetComponent<Image>().color = new Color(
                    labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, fHeight);
                // Line i marks the left edge of column i, after the 55-wide serial-number column.
                // With i = 2 and no scroll, it sits at x = 185.
                obj.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(55 + 65 * i + gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, 30f);
            }

            // 最右侧竖线
            obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource, Vector3.zero, gmePanelVLineSource.transform.rotation);
            obj.transform.SetParent(gmePanelVLines.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<Image>().color = new Color(
                labObjTable.ColTitleFont.r * 0.8f,
                labObjTable.ColTitleFont.g * 0.8f,
                labObjTable.ColTitleFont.b * 0.8f,
                labObjTable.ColTitleFont.a);
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fWidth, fHeight);
            // The last line closes the final column at 55 + 65 × column count.
            obj.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(55 + 65 * labObjTable.columns.Count + gmeTableContent.GetComponent<RectTransform>().anchoredPosition.x, 30f);
        }

        // This is a separate if rather than an else. The vertical branch above returns only when
        // lines are off, so with lines on it falls through here and this test is false.
        if (labObjTable.strType == Lab3D.ObjectTypes[7])
        {
            if (!labObjTable.isDrawLine) { return; }

            // Line length covers the 80-unit header strip plus one 65-unit strip per record. With
            // 4 records this is 80 + 260 = 340.
            fWidth = 80f + gmeTableContent_H.transform.childCount * 65f;
            fHeight = 0.8f;
            // The cap reads the rect width of gmeScrollView, the vertical layout's scroll view,
            // plus the 80-unit header strip.
            if (fWidth - 80f > gmeScrollView.GetComponent<RectTransform>().rect.width)
            {
                fWidth = 80f + gmeScrollView.GetComponent<RectTransform>().rect.width;
            }

            // 顶部横线
            obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource_H, Vector3.zero, gmePanelVLineSource_H.transform.rotation);
            obj.transform.SetParent(gmePanelVLines_H.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<Image>().color = new Color(
                labObjTable.ColTitleFont.r * 0.8f,
                labObjTable.ColTitleFont.g * 0.8f,
                labObjTable.ColTitleFont.b * 0.8f,
                labObjTable.ColTitleFont.a);
            // The size is given as (0.8, fWidth), with thickness first and length second, and each
            // copy keeps the source line's rotation from the Instantiate call.
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fHeight, fWidth);
            // The first line follows the content's vertical scroll at x = -80.
            obj.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(-80f, gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y);

            // 各列横线
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource_H, Vector3.zero, gmePanelVLineSource_H.transform.rotation);
                obj.transform.SetParent(gmePanelVLines_H.transform);
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.GetComponent<Image>().color = new Color(
                    labObjTable.ColTitleFont.r * 0.8f,
                    labObjTable.ColTitleFont.g * 0.8f,
                    labObjTable.ColTitleFont.b * 0.8f,
                    labObjTable.ColTitleFont.a);
                obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fHeight, fWidth);
                // Line i sits one 19.5 band per column below the content top. With 3 columns and y
                // = 0, the lines fall at -19.5, -39 and -58.5.
                obj.GetComponent<RectTransform>().anchoredPosition =
                    new Vector2(-80f, -19.5f * (i + 1) + gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y);
            }

            // 最下侧横线
            obj = UnityEngine.Object.Instantiate<GameObject>(gmePanelVLineSource_H, Vector3.zero, gmePanelVLineSource_H.transform.rotation);
            obj.transform.SetParent(gmePanelVLines_H.transform);
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.GetComponent<Image>().color = new Color(
                labObjTable.ColTitleFont.r * 0.8f,
                labObjTable.ColTitleFont.g * 0.8f,
                labObjTable.ColTitleFont.b * 0.8f,
                labObjTable.ColTitleFont.a);
            obj.GetComponent<RectTransform>().sizeDelta = new Vector2(fHeight, fWidth);
            // The last line closes the final band at -19.5 × (column count + 1); with 3 columns
            // this is -78.
            obj.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(-80f, -19.5f * (labObjTable.columns.Count + 1) + gmeTableContent_H.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    /// <summary>
    /// Copies the table to the system clipboard as tab-separated text. The first line is "No."
    /// followed by the column names. Each record follows as its 1-based number and its values
    /// formatted with Lab3D.strNumberRule. Lines end in CRLF, with none after the last record.
    /// </summary>
    public void OnButtonCopyClick()
    {
        int i, j;
        // Unity's TextEditor is used only as a carrier: its text is filled here and then copied
        // out.
        TextEditor textEditor = new TextEditor();
        textEditor.text = string.Empty;

        // With no columns the text stays empty, and an empty string is copied.
        if (labObjTable.columns.Count > 0)
        {
            // 标题行
            textEditor.text += "No.\t";
            // Names are joined with tabs and no trailing tab, so two columns A and B give
            // "No.\tA\tB".
            for (i = 0; i < labObjTable.columns.Count; i++)
            {
                if (i == labObjTable.columns.Count - 1)
                {
                    textEditor.text += labObjTable.columns[i].strShowName;
                }
                else
                {
                    textEditor.text = textEditor.text + labObjTable.columns[i].strShowName + "\t";
                }
            }
            textEditor.text += "\r\n";

            // 数据行
            for (j = 0; j < labObjTable.columns[0].recordDatas.Count; j++)
            {
                // Each data line starts with its 1-based number and a tab, so its values line up
                // under the column names.
                textEditor.text = textEditor.text + (j + 1) + "\t";
                for (i = 0; i < labObjTable.columns.Count; i++)
                {
                    if (i == labObjTable.columns.Count - 1)
                    {
                        // The number format comes from the global Lab3D.strNumberRule, so it can
                        // differ from the two decimals shown in recorded lines.
                        textEditor.text += labObjTable.columns[i].recordDatas[j].fData.ToString(Lab3D.strNumberRule);
                    }
                    else
                    {
                        textEditor.text = textEditor.text + labObjTable.columns[i].recordDatas[j].fData.ToString(Lab3D.strNumberRule) + "\t";
                    }
                }
                // Only lines before the last get a CRLF, so the copied text does not end in an
                // empty line.
                if (j != labObjTable.columns[0].recordDatas.Count - 1)
                {
                    textEditor.text += "\r\n";
                }
            }
        }

        // OnFocus selects all of the editor's text, and Copy then writes that selection to the
        // system clipboard.
        textEditor.OnFocus();
        textEditor.Copy();
    }

    /// <summary>
    /// Undoes the global registration made in Awake, so a destroyed panel leaves no entry in
    /// Lab3D's lists.
    /// </summary>
    private void OnDestroy()
    {
        // The panel object is also removed from Lab3D.PlayerControllers.
        Lab3D.PlayerControllers.Remove(labObjTable.gmeObj);
        Lab3D.labObjs.Remove(labObjTable);
    }
}
