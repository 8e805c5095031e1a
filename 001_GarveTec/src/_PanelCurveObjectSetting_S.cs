/*
 * Edits one curve object's settings in a modal panel. Start copies labObjCurve's fields into the
 * widgets, clones its curve list into curves, builds one row per curve from a prefab and selects
 * the first row. Add, Modify and Delete change only that working list and the matching rows in
 * gmeContent, so index can address both. SetSelectedIndex and OnDataSourceTypeChanged refill the
 * X/Y link dropdowns from table columns in Lab3D.labObjs or from program variables in
 * LabProgram.BLs. OK writes everything back to labObjCurve, reruns the curve panel's Start and
 * destroys this panel; Cancel only destroys it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using OptionData = UnityEngine.UI.Dropdown.OptionData;

//******************************************
// 不同显示方式时，设置曲线（两列数据的点线面、饼状图等）的对象的控制类
//******************************************

public class _PanelCurveObjectSetting_S : MonoBehaviour {

  public GameObject gmePanelLayer;
  
  public InputField inputCurveName;  //曲线的名称
  public InputField inputFieldScaleX; //X/Y比例尺设置
  public InputField inputFieldScaleY;

  public Image imageBGColor; //背景色、前景色、单个图形的颜色
  public Image imageFrontColor;
  public Image imageDrawColor;

  public Toggle toggleIsDrawLine; //是否使用网格线、分格线
  public Toggle toggleIsDrawSubLine;

  public InputField inputFieldOneName; //单个图形的名称
  public InputField inputFieldStrX; //X/Y取值范围的表达式
  public InputField inputFieldStrY;
  /// <summary>
  /// Value 0 stands for table data, stored as "数表2D"; value 1 stands for program variables, stored
  /// as "DataFromProgramVar".
  /// </summary>
  public Dropdown dropdownDataSource; //数据源
  public Dropdown dropdownLinkX; //单个图形要链接到的表格数据
  public Dropdown dropdownLinkY;
  /// <summary>
  /// Option order 0, 1, 2 maps to "Bar", "Line" and "Pie" in SetSelectedIndex, OnButtonAddClick and
  /// OnButtonModifyClick.
  /// </summary>
  public Dropdown dropdownDrawType; //单个图形的绘制类型

  /// <summary>
  /// Values 0 to 4 map both ways to the five strShowWhere strings in Start and OnButtonOKClick.
  /// </summary>
  public Dropdown dropdownListShow; //坐标轴、单图形的下拉列表是否显示

  /// <summary>
  /// Holds one row per curve, in the same order as curves, so child i is the row for curves[i].
  /// </summary>
  public GameObject gmeContent;  //滚动条
  public LabObjectCurve labObjCurve;
  public GameObject gmePanelCurveObject;
  /// <summary>
  /// This is the working list. Start appends to whatever the list already holds, and OK moves its
  /// entries into labObjCurve.curves.
  /// </summary>
  public List<LabObjectCurve.Curve> curves;
  /// <summary>
  /// Holds the selected curve and row, or -1 when none is selected. Delete and Modify return at
  /// once while it is negative.
  /// </summary>
  private int index;
  /// <summary>
  /// True only while SelectGme is running.
  /// </summary>
  private bool isSelectingGme;
  /// <summary>
  /// Set by Add, Delete and Modify.
  /// </summary>
  private bool isModified; //是否是曲线的名称或数量发生了变化

  /// <summary>
  /// Keeps the Lab3D.iPlayStation value found when the panel opened, so OnDisable can restore it.
  /// </summary>
  private int iPlayStation;

  void Start()
  {
    // While the panel is open, play station 1 becomes 2 and the edit station is 0. OnDisable sets
    // the edit station back to 1.
    iPlayStation = Lab3D.iPlayStation;
    if (Lab3D.iPlayStation == 1)
      Lab3D.iPlayStation = 2;
    Lab3D.iEditStation = 0;

    gmePanelLayer.SetActive(true);

    inputCurveName.text = labObjCurve.showName;
    inputFieldStrX.text = labObjCurve.strX;
    inputFieldStrY.text = labObjCurve.strY;
    inputFieldScaleX.text = labObjCurve.fScaleX.ToString();
    inputFieldScaleY.text = labObjCurve.fScaleY.ToString();
    imageBGColor.color = labObjCurve.colBG;
    imageFrontColor.color = labObjCurve.colFront;
    toggleIsDrawLine.isOn = labObjCurve.isShowGrid;
    toggleIsDrawSubLine.isOn = labObjCurve.isShowSubGrid;

    // Any other strShowWhere value leaves the dropdown at its current value.
    if (labObjCurve.strShowWhere == "Always")
      dropdownListShow.value = 0;
    else if (labObjCurve.strShowWhere == "IgnoreObjsDropdownList")
      dropdownListShow.value = 1;
    else if (labObjCurve.strShowWhere == "IgnoreObjsDropdownList3D")
      dropdownListShow.value = 2;
    else if (labObjCurve.strShowWhere == "IgnoreObjsDropdownList3D_VR")
      dropdownListShow.value = 3;
    else if (labObjCurve.strShowWhere == "IgnoreObjsDropdownListVR")
      dropdownListShow.value = 4;

    // The list holds copies of the Curve entries (sharing their recorded points), so Modify
    // changes labObjCurve only when OK hands the copies over, and Cancel leaves it as it was.
    for (int i = 0; i < labObjCurve.curves.Count; i++) //复制要编辑的曲线数据（对副本进行编辑影响原对象）
      curves.Add(new LabObjectCurve.Curve { strShowName = labObjCurve.curves[i].strShowName, strDataSourceType = labObjCurve.curves[i].strDataSourceType,
        strNameX = labObjCurve.curves[i].strNameX, strNameY = labObjCurve.curves[i].strNameY, strDrawType = labObjCurve.curves[i].strDrawType,
        colFront = labObjCurve.curves[i].colFront, isShow = labObjCurve.curves[i].isShow, curveDatas = labObjCurve.curves[i].curveDatas });

    // Destroy takes effect at the end of the frame, so childCount and GetChild(i) still walk the
    // original children during this loop.
    for (int i = 0; i < gmeContent.transform.childCount; i++) //清除原有的曲线控制显示区
      Destroy(gmeContent.transform.GetChild(i).gameObject);

    // With no curves there is nothing to select. The link dropdowns are filled with table columns
    // to match data source 0.
    if (curves.Count == 0)
    {
      index = -1;
      dropdownDataSource.value = 0;

      //--- 坐标轴、单个图形X/Y的名称和链接的表格控制的下拉菜单--------------------------
      dropdownLinkX.options.Clear();
      dropdownLinkY.options.Clear();
      LabObjectTable labObjTable = null;
      OptionData optionData;

      optionData = new OptionData();
      // "无" is always option 0 and means no link. Add and Modify store it as an empty string.
      optionData.text = "无";
      dropdownLinkX.options.Add(optionData);
      dropdownLinkY.options.Add(optionData);

      // Only objects whose strClassName is "LabObjectTable" contribute. Each column becomes one
      // option, and the same entries go into both X and Y.
      for (int i = 0; i < Lab3D.labObjs.Count; i++)
      {
        if (Lab3D.labObjs[i].strClassName == "LabObjectTable") //如果对象是表格
        {
          labObjTable = Lab3D.labObjs[i] as LabObjectTable;
          for (int j = 0; j < labObjTable.columns.Count; j++)
          {
            optionData = new OptionData();
            // Option text is "tableShowName.columnShowName", the form the curve panel reads. This
            // exact text is stored in strNameX/strNameY and matched back by text in SetSelectedIndex.
            optionData.text = labObjTable.showName + "." + labObjTable.columns[j].strShowName;
            dropdownLinkX.options.Add(optionData);
            dropdownLinkY.options.Add(optionData);
          }
        }
      }
    }
    else
    {
      // Rows are created in list order, which keeps row i paired with curves[i].
      for(int i = 0; i < curves.Count; i++) //创建曲线控制的显示区
      {
        GameObject gme = Instantiate(Resources.Load("Prefabs/PanelCurveObjectSettingLine"), 
          new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
        gme.name = "PanelCurveObjectSettingLine" + i;
        gme.transform.SetParent(gmeContent.transform);
        gme.transform.localScale = new Vector3(1f, 1f, 1f);
        // Gives the row a reference back to this panel's GameObject.
        gme.GetComponent<_PanelCurveObjectSettingLine_S>().gmePanelCurveObjectSetting = this.gameObject;

        Lab3D.GetChildGameObjectByName(gme, "Text").GetComponent<Text>().text = curves[i].strShowName;

        if (i == 0) //默认选中第一条曲线
        {
          index = i;
          // This is the same highlight colour SelectGme gives to the selected row; the other rows
          // get light grey.
          gme.GetComponent<Image>().color = new Color(0.9764706f, 0.78039217f, 0.6117647f);
          SetSelectedIndex(i);
        }
      }
    }

    // Each row is 19.5 units high, so 4 curves give a content height of 78. The width is 98 here
    // and in Delete, and 100 in Add.
    gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(98f, 19.5f * curves.Count); //设置合适的滚动条落差
    gmeContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
  }

  /// <summary>
  /// Unity calls OnDisable when the panel is destroyed by OK or Cancel, so the saved play station
  /// and edit station 1 come back on either path.
  /// </summary>
  void OnDisable()
  {
    Lab3D.iPlayStation = iPlayStation;
    Lab3D.iEditStation = 1;
  }

  void Update()
  {
    
  }

  /// <summary>
  /// Runs when the data source changes. It rebuilds both link lists for the new source, resets both
  /// selections to "无", and sets the draw type to 2 (Pie) for tables or 1 (Line) for program data.
  /// </summary>
  public void OnDataSourceTypeChanged()
  {
    OptionData optionData;
    LabObjectTable labObjTable = null;
    // 根据是从数据库相应表格还是从程序说变量获取数据，设置可链接的下拉列表
    dropdownLinkX.options.Clear();
    dropdownLinkY.options.Clear();

    optionData = new OptionData();
    optionData.text = "无";
    dropdownLinkX.options.Add(optionData);
    dropdownLinkY.options.Add(optionData);

    if (dropdownDataSource.value == 0) //如果是从数据库数据表格等获取数据
    {
      dropdownDrawType.value = 2;

      for (int i = 0; i < Lab3D.labObjs.Count; i++)
      {
        if (Lab3D.labObjs[i].strClassName == "LabObjectTable") //如果对象是表格
        {
          labObjTable = Lab3D.labObjs[i] as LabObjectTable;
          for (int j = 0; j < labObjTable.columns.Count; j++)
          {
            optionData = new OptionData();
            optionData.text = labObjTable.showName + "." + labObjTable.columns[j].strShowName;
            dropdownLinkX.options.Add(optionData);
            dropdownLinkY.options.Add(optionData);
          }
        }
      }
    }
    else
    { //如果是从程序数据获取数据
      dropdownDrawType.value = 1;

      optionData = new OptionData();
      // For program data, "常数" is option 1, so the variable at BLs[k] lands at option k+2.
      optionData.text = "常数";
      dropdownLinkX.options.Add(optionData);
      dropdownLinkY.options.Add(optionData);

      for (int i = 0; i < LabProgram.BLs.Count; i++)
      { // Program Item From Program List.
        optionData = new OptionData();
        optionData.text = LabProgram.BLs[i].name;
        dropdownLinkX.options.Add(optionData);
        dropdownLinkY.options.Add(optionData);
      }
    }

    dropdownLinkX.value = 0;
    dropdownLinkY.value = 0;
  }

  //--- 根据选择的曲线设置表格列、程序变量、绘制类型的下拉列表--------------------------
  void SetSelectedIndex(int i)
  {
    // Loads curves[i] into the editor, so i must be a valid index. The link lists are built from
    // the curve's stored source type rather than from the dropdown's value.
    inputFieldOneName.text = curves[i].strShowName;

    // Any value other than "数表2D" is treated as program data.
    if (curves[i].strDataSourceType == "数表2D") // 0==It's Mysql
      dropdownDataSource.value = 0;
    else // 1==Data from program variable.
      dropdownDataSource.value = 1;

    OptionData optionData;
    LabObjectTable labObjTable = null;

    dropdownLinkX.options.Clear(); //根据选择的图形获取显示可链接的数据列表
    dropdownLinkY.options.Clear();

    optionData = new OptionData();
    optionData.text = "无";
    dropdownLinkX.options.Add(optionData);
    dropdownLinkY.options.Add(optionData);

    if (curves[i].strDataSourceType == "数表2D")
    {
      for (int m = 0; m < Lab3D.labObjs.Count; m++)
      {
        if (Lab3D.labObjs[m].strClassName == "LabObjectTable") //如果对象是表格
        {
          labObjTable = Lab3D.labObjs[m] as LabObjectTable;
          for (int n = 0; n < labObjTable.columns.Count; n++)
          {
            optionData = new OptionData();
            optionData.text = labObjTable.showName + "." + labObjTable.columns[n].strShowName;
            dropdownLinkX.options.Add(optionData);
            dropdownLinkY.options.Add(optionData);
          }
        }
      }
    }
    else
    {
      optionData = new OptionData();
      optionData.text = "常数";
      dropdownLinkX.options.Add(optionData);
      dropdownLinkY.options.Add(optionData);

      for (int m = 0; m < LabProgram.BLs.Count; m++)
      { // Fill list of X/Y value with all program variable defined. 填写所有已定义的程序变量内容
        optionData = new OptionData();
        optionData.text = LabProgram.BLs[m].name;
        dropdownLinkX.options.Add(optionData);
        dropdownLinkY.options.Add(optionData);
      }
    }

    // The stored name is matched by its text. For example, strNameX "T1.time" selects the option
    // with that text. An empty name, or a table column that has since been renamed, finds no match
    // and leaves option 0 "无" selected.
    dropdownLinkX.value = 0;
    for (int j = 0; j < dropdownLinkX.options.Count; j++)
    {
      if (dropdownLinkX.options[j].text == curves[i].strNameX)
      {
        dropdownLinkX.value = j;
        break;
      }
    }

    dropdownLinkY.value = 0;
    for (int k = 0; k < dropdownLinkY.options.Count; k++)
    {
      if (dropdownLinkY.options[k].text == curves[i].strNameY)
      {
        dropdownLinkY.value = k;
        break;
      }
    }

    // An unknown draw type leaves the dropdown at whatever value it held before.
    if (curves[i].strDrawType == "Bar")
    { // 三种显示类型的全局设置：条形图
      dropdownDrawType.value = 0;
    }
    else if (curves[i].strDrawType == "Line")
    { // 三种显示类型的全局设置：点线面图
      dropdownDrawType.value = 1;
    }
    else if (curves[i].strDrawType == "Pie")
    { // 三种显示类型的全局设置：饼状图
      dropdownDrawType.value = 2;
    }

    // The swatch shows the curve's colour, and clicking it opens the picker through SetColor.
    imageDrawColor.color = curves[i].colFront;
  }

  //--- 选择左侧显示区域要设置显示的曲线--------------------------
  public void SelectGme(GameObject gme)
  {
    // Highlights the row that is gme and greys every other row, then loads the matching curve. If
    // gme is not a child of gmeContent, index stays unchanged and every row turns grey.
    isSelectingGme = true;
    for (int i = 0; i < gmeContent.transform.childCount; i++)
    {
      if (gmeContent.transform.GetChild(i).gameObject == gme)
      {
        index = i;
        gme.GetComponent<Image>().color = new Color(0.9764706f, 0.78039217f, 0.6117647f);
        SetSelectedIndex(i); //根据选择的曲线设置显示其编辑菜单
      }
      else
      {
        gmeContent.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(0.93333334f, 0.93333334f, 0.93333334f);
      }
    }
    isSelectingGme = false;
  }

  //--- 点击"增加曲线"的添加曲线按钮--------------------------
  public void OnButtonAddClick() //增加曲线
  {
    // Builds a new curve from the current editor state, appends it and its row, then selects it.
    isModified = true;

    LabObjectCurve.Curve curve = new LabObjectCurve.Curve();
    curve.strShowName = inputFieldOneName.text;
    curve.isShow = true;

    if(dropdownDataSource.value == 0)
    {
      curve.strDataSourceType = "数表2D";
    }
    else if(dropdownDataSource.value == 1)
    {
      curve.strDataSourceType = "DataFromProgramVar";
    }

    // Storing "无" as an empty string lets SetSelectedIndex map it back to option 0.
    if (dropdownLinkX.options[dropdownLinkX.value].text == "无")
    {
      curve.strNameX = string.Empty;
    }
    else
    {
      curve.strNameX = dropdownLinkX.options[dropdownLinkX.value].text;
    }

    if (dropdownLinkX.options[dropdownLinkY.value].text == "无")
    {
      curve.strNameY = string.Empty;
    }
    else
    {
      curve.strNameY = dropdownLinkX.options[dropdownLinkY.value].text;
    }

    if(dropdownDrawType.value == 0)
    {
      curve.strDrawType = "Bar";
    }
    else if(dropdownDrawType.value == 1)
    {
      curve.strDrawType = "Line";
    }
    else if(dropdownDrawType.value == 2)
    {
      curve.strDrawType = "Pie";
    }

    // An alpha below 0.01 is raised to 0.01 both on the swatch and in the stored colour, so alpha
    // 0 is saved as 0.01.
    Color col = imageDrawColor.color;
    if(col.a < 0.01f)
      imageDrawColor.color = new Color(col.r, col.g, col.b, 0.01f);

    curve.colFront = imageDrawColor.color;

    curves.Add(curve);

    // The row is appended last, in step with curves.Add, so it sits at child Count-1.
    GameObject gme = Instantiate(Resources.Load("Prefabs/PanelCurveObjectSettingLine"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
    gme.name = "PanelCurveObjectSettingLine" + curves.Count;
    gme.transform.SetParent(gmeContent.transform);
    gme.transform.localScale = new Vector3(1f, 1f, 1f);
    gme.GetComponent<_PanelCurveObjectSettingLine_S>().gmePanelCurveObjectSetting = this.gameObject;

    Lab3D.GetChildGameObjectByName(gme, "Text").GetComponent<Text>().text = curve.strShowName;

    gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 19.5f * curves.Count); //设置合适的滚动条落差

    // SelectGme moves index to the new row and reloads the editor from the curve just stored.
    SelectGme(gme);
  }

  //--- 点击"删除曲线"的删除曲线按钮--------------------------
  // "删除曲线"时将指定的曲线从显示的曲线列表和页面左侧滚动条中数据移除
  public void OnButtonDeleteClick() //删除曲线
  {
    // Removes the selected curve and its row, then selects a neighbour if one is left.
    if (index < 0)
      return;

    isModified = true;

    curves.RemoveAt(index);
    // DestroyImmediate takes the row out of the hierarchy at once, so GetChild(index) below
    // already sees the shifted rows. A deferred Destroy would still return the removed row.
    DestroyImmediate(gmeContent.transform.GetChild(index).gameObject);

    // Removing the last entry selects the one before it. With 3 curves and index 2, the count
    // drops to 2 and index becomes 1. An empty list leaves index at -1, and nothing is selected.
    if (index >= curves.Count)
      index = curves.Count - 1;

    if (index >= 0)
      SelectGme(gmeContent.transform.GetChild(index).gameObject);

    gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(98f, 19.5f * curves.Count); //设置合适的滚动条落差
  }

  //--- 点击"修改曲线"的修改曲线按钮--------------------------
  //修改左侧数据列表中选中曲线的参数数值
  public void OnButtonModifyClick() //修改曲线
  {
    // Overwrites the selected working curve with the editor's values, using the same mappings as
    // Add.
    if (index < 0)
      return;

    isModified = true;

    curves[index].strShowName = inputFieldOneName.text;

    if(dropdownDataSource.value == 0)
    {
      curves[index].strDataSourceType = "数表2D";
    }
    else if(dropdownDataSource.value == 1)
    {
      curves[index].strDataSourceType = "DataFromProgramVar";
    }

    if(dropdownLinkX.options[dropdownLinkX.value].text == "无")
    {
      curves[index].strNameX = string.Empty;
    }
    else
    {
      curves[index].strNameX = dropdownLinkX.options[dropdownLinkX.value].text;
    }

    if(dropdownLinkX.options[dropdownLinkY.value].text == "无")
    {
      curves[index].strNameY = string.Empty;
    }
    else
    {
      curves[index].strNameY = dropdownLinkX.options[dropdownLinkY.value].text;
    }

    if(dropdownDrawType.value == 0)
    {//根据选择的不同显示方式修改参数
      curves[index].strDrawType = "Bar";
    }
    else if(dropdownDrawType.value == 1)
    {
      curves[index].strDrawType = "Line";
    }
    else if(dropdownDrawType.value == 2)
    {
      curves[index].strDrawType = "Pie";
    }

    Color col = imageDrawColor.color;
    if(col.a < 0.01f)
      imageDrawColor.color = new Color(col.r, col.g, col.b, 0.01f);

    curves[index].colFront = imageDrawColor.color;

    // Keeps the row label in step with the new name.
    Lab3D.GetChildGameObjectByName(gmeContent.transform.GetChild(index).gameObject, "Text").GetComponent<Text>().text = inputFieldOneName.text;
  }

  //--- 点击"确定设置"的继续曲线按钮--------------------------
  public void OnButtonOKClick()
  {
    // 检查名字是否重复
    foreach(LabObject curve in Lab3D.labObjs) 
    {
      // Compares the name with every lab object except the one being edited. On a duplicate it
      // returns before writing anything, and the panel stays open.
      if(inputCurveName.text == curve.showName && curve != labObjCurve) 
        {
        Lab3D.ShowMessageBox("提示", "，该名称已经存在，请更换一个名称。", 0, inputCurveName);
        return;
        }
    }


    labObjCurve.showName = inputCurveName.text;

    labObjCurve.strX = inputFieldStrX.text;
    labObjCurve.strY = inputFieldStrY.text;

    // If parsing fails, the old scale is kept and a message is shown, but saving goes on with the
    // remaining fields.
    if (float.TryParse(inputFieldScaleX.text, out float fl))
    {
      labObjCurve.fScaleX = fl;
    }
    else
    {
      Lab3D.ShowMessageBox("提示", "x比例尺格式错误。", 0, inputFieldScaleX);
    }

    if (float.TryParse(inputFieldScaleY.text, out fl))
    {
      labObjCurve.fScaleY = fl;
    }
    else
    {
      Lab3D.ShowMessageBox("提示", "y比例尺格式错误。", 0, inputFieldScaleY);
    }

    // Applies the same 0.01 minimum alpha used for curve colours to the background and foreground
    // colours.
    Color col = imageBGColor.color;
    if (col.a < 0.01f)
      imageBGColor.color = new Color(col.r, col.g, col.b, 0.01f);
    col = imageFrontColor.color;
    if (col.a < 0.01f)
      imageFrontColor.color = new Color(col.r, col.g, col.b, 0.01f);
    labObjCurve.colBG = imageBGColor.color;
    labObjCurve.colFront = imageFrontColor.color;

    labObjCurve.isShowGrid = toggleIsDrawLine.isOn;
    labObjCurve.isShowSubGrid = toggleIsDrawSubLine.isOn;

    if (dropdownListShow.value == 0)
    {
      labObjCurve.strShowWhere = "Always";
    }
    else if (dropdownListShow.value == 1)
    {
      labObjCurve.strShowWhere = "IgnoreObjsDropdownList";
    }
    else if (dropdownListShow.value == 2)
    {
      labObjCurve.strShowWhere = "IgnoreObjsDropdownList3D";
    }
    else if(dropdownListShow.value == 3)
    {
      labObjCurve.strShowWhere = "IgnoreObjsDropdownList3D_VR";
    }
    else if(dropdownListShow.value == 4)
    {
      labObjCurve.strShowWhere = "IgnoreObjsDropdownListVR";
    }

    // Hands the working Curve objects themselves to labObjCurve, replacing its previous list.
    labObjCurve.curves.Clear(); //控制曲线的显示对象使用编辑的对象副本
    for (int i = 0; i < curves.Count; i++)
      labObjCurve.curves.Add(curves[i]);
    
    // Calls the curve panel's Start again so it rebuilds its display from the new settings.
    gmePanelCurveObject.GetComponent<_PanelCurveObject_S>().Start(); //引用控制创建显示曲线区域的脚本
    UnityEngine.Object.Destroy(this.gameObject);
  }

  // 点击"取消"的取消按钮
  public void OnButtonCancelClick()
  {
    // labObjCurve is left unchanged here, because all curve edits were made on the working copies.
    UnityEngine.Object.Destroy(this.gameObject);
  }

  //设置点击编辑按钮后弹出的新界面脚本
  private void SetColor(Image image)
  {
    // Opens the colour picker for image. If a "ContainerColorSetting_" panel already exists under
    // Canvas, it does nothing. The picker gets the current colour and the image's GameObject as
    // its return target.
    GameObject gme = GameObject.Find("Canvas");
    GameObject gmePanelColorSetting = Lab3D.GetChildGameObjectStartsWith(gme, "ContainerColorSetting_");
    if (gmePanelColorSetting != null) //颜色设置界面已经打开
      return;

    Lab3D.lastSelectedGmeObjName = null;

    gmePanelColorSetting = Instantiate(Resources.Load("Prefabs/MenuPanelForm_2"),
     Vector3.zero, Quaternion.identity) as GameObject;
    gmePanelColorSetting.transform.SetParent(gme.transform);
    // The scale is the inverse ratio to PanelFormScale, so a base of 1 and a scale of 2 give 0.5
    // on every axis.
    gmePanelColorSetting.transform.localScale = 
      new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale,
		Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);

    //是否将window放到屏幕中间  
    RectTransform tfPanelColorSetting = gmePanelColorSetting.GetComponent<RectTransform>();
    Rect rctRelative = gme.GetComponent<RectTransform>().rect;
    // Shifts the picker left by half of the canvas width.
    tfPanelColorSetting.anchoredPosition = new Vector2(-rctRelative.width / 2, 0f);

    gmePanelColorSetting.GetComponent<_ColorSetting_S>().color = image.color;
    gmePanelColorSetting.GetComponent<_ColorSetting_S>().gmeReturn = image.gameObject;

    // In 3D or VR the local z is set to 0, which keeps the picker in the canvas plane.
    if (CameraMain_S.Is3D || CameraMain_S.IsVR)
    {
      gmePanelColorSetting.transform.localPosition =
        new Vector3(gmePanelColorSetting.transform.localPosition.x,
          gmePanelColorSetting.transform.localPosition.y, 0f);
    }
  }
  /// <summary>
  /// Each of the three handlers opens the picker for its own swatch.
  /// </summary>
  public void OnImageBGColorDown()
  {
    SetColor(imageBGColor);
  }
  public void OnImageFrontColorDown()
  {
    SetColor(imageFrontColor);
  }
  public void OnImageDrawColorDown()
  {
    SetColor(imageDrawColor);
  }

}
