/*
 * Edits a working copy of a LabObjectTable: its name, edge-line flag, header and XuHao colors, and
 * its list of columns with their records. Start saves the global play and edit states, deep-copies
 * every column into colums, fills the format dropdown, builds one row per column inside gmeContent
 * and selects the first. The Add, Delete and Modify buttons change only colums and the matching
 * rows, with index as the shared selection, and SelectGme loads the selected column into the input
 * fields, swatches and dropdown. OnButtonOKClick checks the name against the other lab objects,
 * writes everything back to the table, reruns the table panel's Start and destroys this panel,
 * whose OnDisable restores the saved play state. Any color whose alpha is below 0.01 is raised to
 * 0.01 before it is stored.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _PanelTableObjectSetting_S : MonoBehaviour {

    #region 字段
    public GameObject gmePanelLayer;
    public InputField inputTableName;
    public Image imageTitleBGColor;//表头背景颜色
    public Image imageTitleFontColor;//表头字体颜色
    public Image imageXuHaoBGColor;//序号背景颜色
    public Image imageXuHaoFontColor;//序号字体颜色
    public Image imageBGColor;//本列背景颜色
    public Image imageFontColor;//本列字体颜色
    public Toggle toggleIsDrawLine;//是否画边线
    public Dropdown dropDownBL;//渲染颜色格式类型下拉列表
    public GameObject gmeContent;//列容器
    public InputField inputFieldName;//名称
    public InputField inputFieldDW;//单位
    /// <summary>
    /// Start reads this directly, so it must be assigned before Start runs.
    /// </summary>
    public LabObjectTable labObjTable;//当前正在设置的LabObjTable
    public GameObject gmePanelTableObject;
    /// <summary>
    /// Working copies made in Start. The table keeps its own columns until OK, which puts these
    /// same Column objects into labObjTable.columns.
    /// </summary>
    public List<LabObjectTable.Column> colums = new List<LabObjectTable.Column>();//临时的列尺寸修改
    /// <summary>
    /// Taken from the first column's record count in Start, and stays 0 when the table has no
    /// columns. Each column added here gets this many records.
    /// </summary>
    public int recordCount;//行数
    /// <summary>
    /// Serves both as the position in colums and as the child index of the row in gmeContent, so
    /// the two lists must stay in the same order.
    /// </summary>
    private int index;//当前选择的列（Column）
    /// <summary>
    /// True while code sets dropDownBL.value, so that OnValueChangeFordropDownBL ignores those
    /// changes and leaves the name and unit fields alone.
    /// </summary>
    private bool isSelectingGme=false;//是否在选择列

    private bool isModified = false;
    /// <summary>
    /// The value Lab3D.iPlayStation had before this panel opened, which OnDisable puts back.
    /// </summary>
    private int iPlayStation;
    #endregion

    #region Unity_Aheak
    // Use this for initialization
    void Start() {
        // Saved before it may be switched to 2, so that OnDisable restores the earlier state and
        // not the edit state.
        iPlayStation = Lab3D.iPlayStation;
        if (Lab3D.iPlayStation == 1) {
            Lab3D.iPlayStation=2;//编辑状态
        }
        Lab3D.iEditStation = 0;
        gmePanelLayer.SetActive(true);
        inputTableName.text = labObjTable.showName;

        #region 初始化Toggle,ColorPicker
        toggleIsDrawLine.isOn = labObjTable.isDrawLine;
        imageTitleBGColor.color = labObjTable.ColTitleBG;
        imageTitleFontColor.color = labObjTable.ColTitleFont;
        imageXuHaoBGColor.color = labObjTable.ColXuHaoBG;
        imageXuHaoFontColor.color = labObjTable.ColXuHaoFont;
        #endregion

        // Each column and each record is copied field by field, so edits made here leave the table
        // untouched until OK.
        for (int i = 0; i < labObjTable.columns.Count; i++) {
            #region 复制列
            if (i == 0) {
                recordCount = labObjTable.columns[i].recordDatas.Count;
            }
            LabObjectTable.Column column = new LabObjectTable.Column();
            column.strShowName = labObjTable.columns[i].strShowName;
            column.strShowDW = labObjTable.columns[i].strShowDW;
            column.strBLName = labObjTable.columns[i].strBLName;
            column.ColBG = labObjTable.columns[i].ColBG;
            column.ColFont = labObjTable.columns[i].ColFont;
            for (int j = 0; j < labObjTable.columns[i].recordDatas.Count; j++) {
                LabObjectTable.Column.RecordData record = new LabObjectTable.Column.RecordData();
                record.fData = labObjTable.columns[i].recordDatas[j].fData;
                record.strFormat = labObjTable.columns[i].recordDatas[j].strFormat;
                record.isOn = labObjTable.columns[i].recordDatas[j].isOn;
                column.recordDatas.Add(record);
            }
            colums.Add(column);
            #endregion
        }

        #region 清空列容器
        // Destroy only takes effect at the end of the frame, so childCount and GetChild(i) stay
        // stable while the loop runs.
        for (int i = 0; i < gmeContent.transform.childCount; i++) {
            Destroy(gmeContent.transform.GetChild(i).gameObject);
        }
        #endregion

        #region 初始化dropDownBL  
        // Option 0 is a blank entry. It is shown when a column's strBLName matches no format, and
        // OnValueChangeFordropDownBL ignores it.
        dropDownBL.options.Clear();
        Dropdown.OptionData optionData0 = new Dropdown.OptionData();
        optionData0.text = "";    
        dropDownBL.options.Add(optionData0);
        for (int i = 0; i < LabProgram.BLs.Count; i++) {
            Dropdown.OptionData optionData = new Dropdown.OptionData();
            optionData .text = LabProgram.BLs[i].name;
            dropDownBL.options.Add(optionData);
        }
        #endregion

        // Builds one row per column, named "gmeColumn" plus its position, with the column's name
        // shown on the row's bg/txt label.
        for (int i = 0; i < colums.Count; i++) {
            #region 添加列
            GameObject gmeCol;        
            gmeCol = Instantiate(
                Resources.Load("prefabs/_PanelTableSettingObjectLine"), new Vector3(0, 0, 0), Quaternion.identity)
                as GameObject;
            gmeCol.name = "gmeColumn" + i;          
            // SetParent keeps the world transform, so the local scale is reset to 1 afterwards to
            // undo the parent's scaling.
            gmeCol.transform.SetParent(gmeContent.transform);
            gmeCol.transform.localScale = new Vector3(1, 1, 1);
            // Hands the row a reference to this panel's GameObject.
            gmeCol.GetComponent<_PanelTableObjectSettingLine_S>().gmePanelTableObjectSetting = this.gameObject;
            Lab3D.GetChildGameObjectByName(gmeCol, "bg/txt").GetComponent<Text>().text = colums[i].strShowName;
            #endregion

            #region 选择第一列
            // Does the same work as SelectGme for the first row, and sets the flag around the
            // dropdown change in the same way.
            if (i == 0) {
                index = i;
                gmeCol.GetComponent<Image>().color = new Color(249f / 255f, 199f / 255f, 156f / 255f, 1);//选择
                inputFieldName.text = colums[i].strShowName;
                inputFieldDW.text = colums[i].strShowDW;
                imageBGColor.color = colums[i].ColBG;
                imageFontColor.color = colums[i].ColFont;
                isSelectingGme = true;
                dropDownBL.value = 0;
                for (int j = 0; j < dropDownBL.options.Count; j++) {
                    if (dropDownBL.options[j].text == colums[i].strBLName) {
                        dropDownBL.value = j;
                        break;
                    }
                }
                isSelectingGme = false;
            }
            #endregion
        }

        #region 设置Content尺寸与位置
        // Each row is 19.5 units tall, so with 4 columns the content is 98 by 78.
        gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(98, 19.5f * colums.Count);
        gmeContent.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        #endregion
    }

    private void OnDisable() {
        Lab3D.iPlayStation = iPlayStation;       
        // Leaves the global edit state at 1 whenever the panel is disabled, including when
        // OnButtonOKClick destroys it.
        Lab3D.iEditStation = 1;//显示状态
    }
    // Update is called once per frame
    void Update() {

    }
    #endregion



    #region 列选择框响应事件
    #region 列组件响应方法
    /// <summary>
    /// 行组件响应方法：选择某行
    /// </summary>
    /// <param name="gme"></param>
    public void SelectGme(GameObject gme) {
        isSelectingGme = true;

        #region 切换其他行
        // Colors every other row grey and the clicked row orange. index becomes the clicked row's
        // child position, and stays unchanged if gme is not a child of gmeContent.
        for (int i = 0; i < gmeContent.transform.childCount; i++) {
            if (gmeContent.transform.GetChild(i).gameObject != gme) {
                gmeContent.transform.GetChild(i).gameObject.GetComponent<Image>().color = new Color(238 / 255f, 238 / 255f, 238 / 255f, 1);
                continue;
            }
            index = i;
            gme.GetComponent<Image>().color = new Color(249f / 255f, 199f / 255f, 156f / 255f, 1);//选择

            #region 设置本列文本信息
            inputFieldName.text = colums[i].strShowName;
            inputFieldDW.text = colums[i].strShowDW;
            #endregion

            #region 设置本列颜色
            imageBGColor.color = colums[i].ColBG;
            imageFontColor.color = colums[i].ColFont;
            #endregion

            #region 设置本列渲染颜色类型
            // Starts at the blank option so that a strBLName with no match shows blank. The first
            // option whose text matches wins.
            dropDownBL.value = 0;
            for (int j = 0; j < dropDownBL.options.Count; j++) {
                if (dropDownBL.options[j].text == colums[i].strBLName) {
                    dropDownBL.value = j;
                    break;
                }
            }
            #endregion
        }
        #endregion
        isSelectingGme = false;
    }
    #endregion

    #region 按钮响应方法
    /// <summary>
    /// 新增按钮响应方法
    /// </summary>
    public void OnButtonAddClick() {
        #region 设置新列名称
        // Builds the new column from whatever is currently in the name and unit fields, the two
        // column swatches and the dropdown.
        LabObjectTable.Column newColumn = new LabObjectTable.Column();
        //数据项Name。 
        newColumn.strShowName = inputFieldName.text;
        //数据项值单位。 
        newColumn.strShowDW = inputFieldDW.text;
        //本数据项对应的字体颜色。
        if (imageFontColor.color.a < 0.01f)
        {
            // The swatch itself is changed too. For example, (1, 0, 0, 0) becomes (1, 0, 0, 0.01)
            // both here and in the stored column.
            imageFontColor.color = new Color(imageFontColor.color.r, imageFontColor.color.g, imageFontColor.color.b, 0.01f);
        }
        newColumn.ColFont = imageFontColor.color;
        //本数据项对应的背景颜色。
        if (imageBGColor.color.a < 0.01f) {
            imageBGColor.color = new Color(imageBGColor.color.r, imageBGColor.color.g, imageBGColor.color.b, 0.01f);
        }
        newColumn.ColBG = imageBGColor.color;
        //。渲染颜色格式类型名称
        newColumn.strBLName = dropDownBL .options [dropDownBL .value].text;
        #endregion

        #region 添加传感器值
        // Fills recordCount zero-valued records. Each record copies isOn from the same record of
        // the first column, so every column shows the same rows, and all records are on when there
        // are no columns yet.
        for (int i = 0; i < recordCount; i++) {
            LabObjectTable.Column.RecordData record = new LabObjectTable.Column.RecordData();
            record.fData = 0;
            record.strFormat = string.Empty;
            if (colums.Count > 0) {
                record.isOn = colums[0].recordDatas[i].isOn;
            }
            else {
                record.isOn = true;
            }
            newColumn.recordDatas.Add(record);
        }
        #endregion

        #region 添加named新导管
        colums.Add(newColumn);
        #endregion

        #region 添加界面列

        GameObject gmeCol;
        gmeCol = Instantiate(Resources.Load("prefabs/_PanelTableSettingObjectLine"), new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
        gmeCol.name = "gmeColumn" + colums.Count;
        
        gmeCol.GetComponent<_PanelTableObjectSettingLine_S>().gmePanelTableObjectSetting = this.gameObject;
        Lab3D.GetChildGameObjectByName(gmeCol, "bg/txt").GetComponent<Text>().text = newColumn.strShowName;
        // Parented after its label is set; as the last child its position matches the new last
        // entry in colums.
        gmeCol.transform.SetParent(gmeContent.transform);
        gmeCol.transform.localScale = new Vector3(1, 1, 1);
        #endregion

        #region 设置Content尺寸与位置
        gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 19.5f * colums.Count);
        #endregion

        // Selecting the new row sets index to colums.Count - 1 and loads its values back into the
        // fields.
        SelectGme(gmeCol);
        isModified = true;
    }
    /// <summary>
    /// 删除按钮响应方法
    /// </summary>
    public void OnButtonDeleteClick() {
        // index is -1 once every column has been deleted, so Delete and Modify do nothing until a
        // column is added and selected.
        if (index < 0 || index >= colums.Count) {
            return;
        }
        isModified = true;
        colums.RemoveAt(index);
        // DestroyImmediate removes the row at once, so GetChild(index) below already points to the
        // row that followed it. A deferred Destroy would still find the deleted row there.
        DestroyImmediate(gmeContent.transform.GetChild(index).gameObject);

        // Keeps the selection in range. For example, deleting index 2 of 3 columns leaves 2
        // columns, and index becomes 1.
        if (index >= colums.Count) {
            index = colums.Count - 1;
        }
        if (index >= 0) {
            SelectGme(gmeContent.transform.GetChild(index).gameObject);
        }

        #region 设置Content尺寸与位置
        gmeContent.GetComponent<RectTransform>().sizeDelta = new Vector2(98, 19.5f * colums.Count);
        #endregion
    }
    /// <summary>
    /// 修改按钮响应方法
    /// </summary>
    public void OnButtonModifyClick() {
        // Only the selected column changes. Its record data are kept as they are.
        if (index < 0 || index >= colums.Count) {
            return;
        }
        isModified = true;

        #region 设置列信息
        //数据项Name。
        colums[index].strShowName = inputFieldName.text;
        //数据项值单位。
        colums[index].strShowDW = inputFieldDW.text;
        //本数据项对应的字体颜色。
        if (imageFontColor.color.a < 0.01f) {
            imageFontColor.color = new Color(imageFontColor.color.r, imageFontColor.color.g, imageFontColor.color.b, 0.01f);
        }
        colums[index].ColFont = imageFontColor.color;
        //本数据项对应的背景颜色。
        if (imageBGColor.color.a < 0.01f)
        {
            imageBGColor.color = new Color(imageBGColor.color.r, imageBGColor.color.g, imageBGColor.color.b, 0.01f);              
        }
        colums[index].ColBG = imageBGColor.color;
        //。渲染颜色格式类型名称
        colums[index].strBLName = dropDownBL.options[dropDownBL.value].text;

        #endregion

        #region 更新面板值
        // Renames only the row's label; the row's GameObject name is left unchanged.
        GameObject gmeCol = gmeContent.transform.GetChild(index).gameObject;
        Lab3D.GetChildGameObjectByName(gmeCol, "bg/txt").GetComponent<Text>().text = inputFieldName.text;
        #endregion
    }
    /// <summary>
    /// 确认按钮响应方法
    /// </summary>
    public void OnButtonOKClick() {
        #region 表名字非重复检查

        // Compares the new name with every other lab object's showName, skipping this table by
        // reference. On a duplicate it shows the message and returns before anything is written,
        // so the panel stays open.
        for (int i = 0; i < Lab3D.labObjs.Count; i++) {
            {
                if (Lab3D.labObjs[i] != labObjTable && inputTableName.text ==Lab3D.labObjs[i].showName) {
                    #region 若表列表中重复，则不保存
                    Lab3D.ShowMessageBox("提示", "表名重复！请输出不重复的表名！"
                        ,0, inputTableName);
                    return;
                    #endregion
                }

            }
        }
        #endregion

        #region 设置表名
        labObjTable.showName = inputTableName.text;
        #endregion

        #region 设置边线
        labObjTable.isDrawLine = toggleIsDrawLine.isOn;
        #endregion

        #region 设置标题、序号背景颜色
        // Same alpha floor as for the column colors, applied to each of the four table colors.
        if (imageTitleBGColor.color.a < 0.01f) {

            imageTitleBGColor.color = new Color(imageTitleBGColor.color.r, imageTitleBGColor.color.g, imageTitleBGColor.color.b, 0.01f);

        }
        labObjTable.ColTitleBG = imageTitleBGColor.color;
        if (imageTitleFontColor.color.a < 0.01f) {
            imageTitleFontColor.color = new Color(imageTitleFontColor.color.r, imageTitleFontColor.color.g, imageTitleFontColor.color.b, 0.01f);
        }
        labObjTable.ColTitleFont = imageTitleFontColor.color;
        if (imageXuHaoBGColor.color.a < 0.01f) {
            imageXuHaoBGColor.color = new Color(imageXuHaoBGColor.color.r, imageXuHaoBGColor.color.g, imageXuHaoBGColor.color.b, 0.01f);
        }
        labObjTable.ColXuHaoBG = imageXuHaoBGColor.color;
        if (imageXuHaoFontColor.color.a < 0.01f) {
            imageXuHaoFontColor.color = new Color(imageXuHaoFontColor.color.r, imageXuHaoFontColor.color.g, imageXuHaoFontColor.color.b, 0.01f);
        }
        labObjTable.ColXuHaoFont = imageXuHaoFontColor.color;
        #endregion

        #region 设置列
        // Clear and refill rather than replacing the list object, so that anything holding
        // labObjTable.columns sees the new columns.
        labObjTable.columns.Clear();
        for (int i = 0; i < colums.Count; i++) {
            labObjTable.columns.Add(colums[i]);
        }       
        #endregion

        // Reruns Start on the table panel's component once the new settings have been written.
        gmePanelTableObject.GetComponent<_PanelTableObject_S>().Start();

        // Destroying the panel also runs OnDisable, which restores the saved play state.
        Destroy(this.gameObject);//释放资源
    }


    /// <summary>
    /// 取消按钮响应方法
    /// </summary>
    public void OnButtonCancelClick() {
       
    }
    #endregion

    #region Color选择框
    /// <summary>
    /// 打开颜色设置对话框
    /// </summary>
    /// <param name="image"></param>
    private void SetColor(Image image) {
        #region 创建对话框
        // Looks up the container by absolute path and opens a color dialog only if no child whose
        // name starts with "_ColorSetting(" is already there; otherwise the click does nothing.
        GameObject gmePanelColorSetting = GameObject.Find("/_CompScripts/_C_PanelObjectList");

        GameObject gmeColorSetting = Lab3D.GetChildGameObjectStartsWith(gmePanelColorSetting, "_ColorSetting(");
        if (gmeColorSetting == null) {
            Lab3D.lastSelectedGmeObjName = null;
            gmeColorSetting = Instantiate(Resources.Load("_PanelColorSetting"), Vector3.zero, Quaternion.identity) as GameObject;
            gmeColorSetting.transform.SetParent(gmePanelColorSetting.transform);
            // Every axis gets PanelFormScaleBase / PanelFormScale. For example, 1 and 2 give a
            // scale of 0.5.
            gmeColorSetting.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);

            RectTransform rt = gmePanelColorSetting.GetComponent<RectTransform>();
            Rect baseRect = rt.rect;
            // Places the dialog half of the container's width to the left of its anchor.
            gmeColorSetting.GetComponent<RectTransform>().anchoredPosition = new Vector2(-baseRect.width / 2, 0);

            // The dialog is given the swatch's current color as its starting color and the
            // swatch's GameObject as gmeReturn.
            gmeColorSetting.GetComponent<_ColorSetting_S>().color = image.color;
            gmeColorSetting.GetComponent<_ColorSetting_S>().gmeReturn = image.gameObject;

            // In 3D or VR, the local z is set to 0 so the dialog lies in the container's plane.
            if (CameraMain_S.Is3D == true || CameraMain_S.IsVR) {
                gmeColorSetting.transform.localPosition = new Vector3(gmeColorSetting.transform.localPosition.x, gmeColorSetting.transform.localPosition.y, 0);
            }
        }
        #endregion


    }

    /// <summary>
    /// 点击事件响应方法，设置标题背景颜色
    /// </summary>
    public void OnColorTitleBGDown() {
        // Each color handler passes its own swatch. The color on that swatch is what OK, Add or
        // Modify later reads and stores.
        SetColor(imageTitleBGColor);
    }
    /// <summary>
    /// 点击事件响应方法，设置标题文字颜色
    /// </summary>
    public void OnColorTitleFontDown() {
        SetColor(imageTitleFontColor);
    }
    /// <summary>
    /// 点击事件响应方法，设置序号背景颜色
    /// </summary>
    public void OnColorXuHaoBGDown() {
        SetColor(imageXuHaoBGColor);
    }
    /// <summary>
    /// 点击事件响应方法，设置序号文字颜色
    /// </summary>
    public void OnColorXuHaoFontDown() {
        SetColor(imageXuHaoFontColor);
    }
    /// <summary>
    /// 点击事件响应方法，设置列背景颜色
    /// </summary>
    public void OnColorBGDown() {
        SetColor(imageBGColor);
    }
    /// <summary>
    /// 点击事件响应方法，设置列文字颜色
    /// </summary>
    public void OnColorFontDown() {
        SetColor(imageFontColor);
    }
    #endregion

    #region DropDown响应事件 
    /// <summary>
    /// 选择匹配的渲染方式
    /// </summary>
    public void OnValueChangeFordropDownBL() {
        // Changes made by SelectGme or Start are skipped, so only a user's pick fills in the name
        // and unit.
        if (isSelectingGme) {
            return;
        }
        string sValue = dropDownBL.options[dropDownBL.value].text;
        if (sValue == "") {
            return;
        }

        // These two literal option texts fill fixed name and unit values and skip the parsing
        // below.
        if (sValue == " ~") {
            inputFieldDW.text = "℃";
            inputFieldName.text = "温度";
            return;
        }
        if (sValue.EndsWith(" %;A")) {
            inputFieldDW.text = "%";
            inputFieldName.text = "湿度";
            return;
        }


        #region 计算原有的ColumnDW与ColumnName
        // Takes the text between the first and last double quote. For example, a"abc=1"b gives
        // abc=1.
        string oldColumnDWAndName = sValue.Substring(sValue.IndexOf("\"") + 1, sValue.LastIndexOf("\"") - sValue.IndexOf("\"") - 1);//原有的设置
        #endregion

        #region 计算替换后的ColumnDW与ColumnName
        string newColumnDWAndName;
        // Only the first matching branch is applied, so the order of the checks decides the
        // result. Each branch removes or rewrites a format token, and the last branch keeps
        // everything before the final '=', so abc=1 becomes abc.
        if (oldColumnDWAndName.Contains("%1.1f;V")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%1.1f;V", "");
        }
        else if (oldColumnDWAndName.Contains("%1.1f;V;")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%1.1f;V;", ";");
        }
        else if (oldColumnDWAndName.Contains("%5.1f")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%5.1f", "%1.1f");
        }
        else if (oldColumnDWAndName.Contains("%.1f")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%.1f", "%1.1f");
        }
        else if (oldColumnDWAndName.Contains("%.2d")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%.2d", "%1.d");
        }
        else if (oldColumnDWAndName.Contains("%d")) {
            newColumnDWAndName = oldColumnDWAndName.Replace("%d", "");
        }
        else {
            newColumnDWAndName = oldColumnDWAndName.Substring(0, oldColumnDWAndName.LastIndexOf("="));
        }
        #endregion

        inputFieldName.text = newColumnDWAndName;

        // Any value ending in '.' clears the unit field; otherwise the unit field keeps its text.
        if (sValue.EndsWith("..")) {
            inputFieldDW.text = "";
        }
        else if (sValue.EndsWith(".")) {
            inputFieldDW.text = "";
        }
        else if (sValue.EndsWith("...")) {
            inputFieldDW.text = "";
        }
    }
    #endregion
    #endregion
}
