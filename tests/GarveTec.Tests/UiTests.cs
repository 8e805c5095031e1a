using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The editor UI: camera, apparatus box, panels, dialogs, blackboard, notes and menus.</summary>
public class UiTests : System.IDisposable
{
    readonly TestHost host = new TestHost();

    readonly string sceneName = Lab3D.currentSceneName, titleName = Lab3D.currentSceneTitleName, notesName = Lab3D.currentSceneNotesName;

    readonly Vector3 mouse = Input.mousePosition;

    public UiTests() { Lab3D.Init(); }

    public void Dispose()
    {
        foreach (string path in provided) Resources.Provide(path, null);
        Lab3D.currentSceneName = sceneName;
        Lab3D.currentSceneTitleName = titleName;
        Lab3D.currentSceneNotesName = notesName;
        Input.mousePosition = mouse;
        host.Dispose();
    }

    static GameObject Child(GameObject parent, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        go.transform.SetParent(parent.transform, false);
        return go;
    }

    readonly List<string> provided = new List<string>();

    /// <summary>An asset as the program's Resources folders would ship it, for this test only.</summary>
    void Provide(string path, Object asset)
    {
        Resources.Provide(path, asset);
        provided.Add(path);
    }

    GameObject Prefab(string path, string name, params System.Type[] components)
    {
        GameObject go = new GameObject(name, components);
        Provide(path, go);
        return go;
    }

    /// <summary>
    /// Fills a panel's inspector fields as its prefab does: each GameObject field gets a child with
    /// the usual UI components, each component field a child carrying that component.
    /// </summary>
    static void Wire(MonoBehaviour panel)
    {
        foreach (System.Reflection.FieldInfo f in panel.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
        {
            if (f.GetValue(panel) as Object != null) continue;
            if (f.FieldType == typeof(GameObject))
                f.SetValue(panel, Child(panel.gameObject, f.Name, typeof(RectTransform), typeof(Image), typeof(Text), typeof(Button), typeof(Toggle)));
            else if (typeof(Component).IsAssignableFrom(f.FieldType))
                f.SetValue(panel, Child(panel.gameObject, f.Name, typeof(RectTransform), f.FieldType).GetComponent(f.FieldType));
        }
    }

    /// <summary>The editor camera as its scene holds it: tagged main, above the desk, looking down at it.</summary>
    static CameraMain_S MainCamera()
    {
        GameObject main = new GameObject("Main Camera", typeof(Camera));
        main.tag = "MainCamera";
        main.transform.position = new Vector3(0.2f, 1f, -1f);
        main.transform.LookAt(new Vector3(0.2f, 0f, 0f));
        return main.AddComponent<CameraMain_S>();
    }

    static _PanelCurveObject_S CurvePanel()
    {
        _PanelCurveObject_S panel = new GameObject("PanelCurveObject", typeof(RectTransform), typeof(Image)).AddComponent<_PanelCurveObject_S>();
        Wire(panel);
        panel.labObjCurve.fScalePixelX = 50f;
        panel.labObjCurve.fScalePixelY = 50f;
        return panel;
    }

    [Fact]
    public void CameraTakesThePresetViewsAndTheHeadsetTurnsTheView()
    {
        GameObject main = new GameObject("Main Camera", typeof(Camera));
        Camera camera = main.GetComponent<Camera>();

        // The overview preset: the camera stands at (1.4, 0.9, 0) and is turned to the desk centre.
        Lab3D.labScene.initFieldOfView1Value = 40f;
        InitCam.InitSj();
        Assert.Equal(new Vector3(1.4f, 0.9f, 0f), main.transform.position);
        Assert.Equal(40f, camera.fieldOfView);
        Vector3 toCentre = (new Vector3(0f, 0.1f, 0f) - main.transform.position).normalized;
        Assert.True(Vector3.Distance(toCentre, main.transform.forward) < 1e-4f);
        Assert.Equal(Vector3.Distance(new Vector3(1.4f, 0.9f, 0f), new Vector3(0f, 0.1f, 0f)), Lab3D.labScene.cameraDistance31, 4);

        // The close-up preset zooms in: nearer, narrower field of view, still on the centre.
        InitCam.SetSj();
        Assert.Equal(24f, camera.fieldOfView);
        Assert.Equal(new Vector3(0f, 0.1f, 0f), Lab3D.labScene.lookAtPositionNow1);
        toCentre = (new Vector3(0f, 0.1f, 0f) - main.transform.position).normalized;
        Assert.True(Vector3.Distance(toCentre, main.transform.forward) < 1e-4f);

        // MouseLook turns its object with the headset's eye anchor, frame by frame.
        GameObject eye = new GameObject("CenterEyeAnchor");
        eye.transform.rotation = Quaternion.Euler(10f, 30f, 0f);
        MouseLook look = TestHost.Spawn<MouseLook>("Pointer");
        host.Frames(1);
        Assert.True(Quaternion.Angle(eye.transform.rotation, look.transform.rotation) < 0.01f);
        eye.transform.rotation = Quaternion.Euler(0f, -45f, 0f);
        host.Frames(1);
        Assert.True(Quaternion.Angle(eye.transform.rotation, look.transform.rotation) < 0.01f);
    }

    [Fact]
    public void PopMenuFollowsTheSelectedObjectAndItsDeleteButtonRemovesItAndClosesTheMenu()
    {
        Prefab("PanelButtonDelete", "ButtonDelete", typeof(RectTransform), typeof(PanelButtonDelete_S));
        CameraMain_S cameraMain = MainCamera();
        cameraMain.gmePanelPopMenu = new GameObject(Lab3D.OBJ_ITEM_UI_CONTROL, typeof(RectTransform), typeof(_PanelPopMenu_S));
        LabMenu labMenu = new LabMenu { iCount = 1, strMenu = new[] { "PanelButtonDelete" }, iMenuState = new[] { 1 } };
        LabObject beaker = new LabObject { name = "ShaoBei0", gmeObj = new GameObject("ShaoBei0"), labMenu = labMenu, isMenuEnable = true };
        Lab3D.labObjs.Add(beaker);
        // Picked and released: the object is selected and on the layer whose menu is shown.
        Lab3D.lastSelectedGmeObjName = "ShaoBei0";
        Lab3D.isMouseSelected = true;
        beaker.gmeObj.layer = LayerMask.NameToLayer("PopMenuLayer");
        host.Frames(1);

        // The menu opens beside the mouse with its entry, then keeps its place by the object as it moves.
        Transform menu = cameraMain.gmePanelPopMenu.transform;
        Assert.True(menu.gameObject.activeSelf);
        Assert.Equal(Input.mousePosition + new Vector3(15f, 0f, 0f), menu.position);
        Camera camera = cameraMain.GetComponent<Camera>();
        Vector3 before = camera.WorldToScreenPoint(beaker.gmeObj.transform.position);
        beaker.gmeObj.transform.position += new Vector3(0.1f, 0f, 0.05f);
        host.Frames(1);
        Vector3 moved = camera.WorldToScreenPoint(beaker.gmeObj.transform.position) - before;
        Assert.True(moved.magnitude > 10f);
        Assert.True(Vector3.Distance(Input.mousePosition + new Vector3(15f, 0f, 0f) + moved, menu.position) < 1e-3f);

        // Its delete entry removes the object and closes the menu.
        menu.GetChild(0).GetComponent<PanelButtonDelete_S>().OnButtonDeleteDown();
        host.Frames(1);
        Assert.Empty(Lab3D.labObjs);
        Assert.False(menu.gameObject.activeSelf);
        Assert.False(Lab3D.isMouseSelected);
        Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void InitButtonPutsTheCameraBackToItsFirstView()
    {
        CameraMain_S cameraMain = MainCamera();
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.5f, -0.8f);
        Lab3D.labScene.initfieldOfView1 = 45f;
        cameraMain.OnCameraInit();
        host.Frames(1);
        Assert.Equal(new Vector3(0f, 0.5f, -0.8f), cameraMain.transform.position);
        Assert.Equal(45f, cameraMain.GetComponent<Camera>().fieldOfView);
        Assert.False(Lab3D.isCameraInit);
    }

    [Fact]
    public void DialogHeldByItsHandleFollowsTheMouseInsideTheCanvasAndStaysWhenReleased()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform), typeof(Canvas));
        canvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1600f, 900f);
        GameObject dialog = Child(canvas, "PanelSetting", typeof(RectTransform), typeof(_PanelShow_S));
        RectTransform rect = dialog.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(200f, 100f);
        rect.anchoredPosition = new Vector2(-300f, 0f);
        MainCamera();
        host.Frames(1);

        // Pressed, the dialog follows the mouse by as much as it moves.
        dialog.GetComponent<_PanelShow_S>().OnMouseDown();
        Input.mousePosition += new Vector3(40f, -25f, 0f);
        host.Frames(1);
        Assert.Equal(new Vector2(-260f, -25f), rect.anchoredPosition);

        // Moved past the canvas's edge, it is kept 1 inside it (its anchor at the right edge).
        Input.mousePosition += new Vector3(400f, -500f, 0f);
        host.Frames(1);
        Assert.Equal(new Vector2(-101f, -400f), rect.anchoredPosition);

        // Released, it stays where it is.
        dialog.GetComponent<_PanelShow_S>().OnMouseUp();
        Input.mousePosition += new Vector3(-300f, 200f, 0f);
        host.Frames(1);
        Assert.Equal(new Vector2(-101f, -400f), rect.anchoredPosition);
        Assert.DoesNotContain(host.Log, l => l.Contains("Exception"));
    }

    [Fact]
    public void FirstMenuBuildsOneItemPerEntryAndScrollsOnlyLongNames()
    {
        GameObject item = new GameObject("Item", typeof(RectTransform), typeof(ScrollRect));
        Child(item, "Label", typeof(RectTransform), typeof(Text));

        GameObject menu = new GameObject("化学实验", typeof(RectTransform));
        Child(menu, "Title", typeof(RectTransform), typeof(Text));
        GameObject list = Child(menu, "List", typeof(RectTransform));
        FirstMenu first = menu.AddComponent<FirstMenu>();
        first.itemRect = item;
        first.AllChild = new[] { "氧气的制取", "二氧化碳的制取与性质检验实验" };
        host.Frames(1);

        // The header label is sized from the menu's own name: 4 characters give 4*18+36 = 108.
        Assert.Equal("  化学实验", menu.transform.GetChild(0).GetComponent<Text>().text);
        Assert.Equal(108f, menu.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);

        Assert.Equal(2, list.transform.childCount);
        GameObject shortItem = first.childs[0], longItem = first.childs[1];
        Assert.Equal("氧气的制取", shortItem.name);
        Assert.Equal("  氧气的制取", shortItem.transform.GetChild(0).GetComponent<Text>().text);
        host.Frames(1);
        Assert.Null(shortItem.GetComponent<ScrollRect>());
        // A name over 12 characters gets a wider label, a mask and a scrolling text.
        Assert.NotNull(longItem.GetComponent<ScrollText>());
        Assert.NotNull(longItem.GetComponent<Mask>());
        Assert.Equal(14 * 17 + 34, longItem.transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x);
        // The list is filled, then closed.
        Assert.False(list.activeSelf);
    }

    [Fact]
    public void ApparatusBoxLaysOutItsTabAndAPlacingStartedThereCreatesTheApparatusOnTheDesk()
    {
        // The item's prefab; its own Awake registered it, which a shipped prefab has not done.
        Prefab("LabObjPrefabs/LvZhi", "LvZhi", typeof(LvZhi_SY));
        Lab3D.labObjs.Clear();
        GameObject btnPrefab = Prefab("QJXBtns/Btn-ShaoBei", "Btn-ShaoBei", typeof(RectTransform));
        btnPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(60f, 60f);
        Child(btnPrefab, "_ImageBG", typeof(RectTransform), typeof(Image));
        Lab3D.labQJX.buttons.Add(new LabQJX.QJXButton { prefabBtnName = "QJXBtns/Btn-ShaoBei", gmeObjPrefabName = "LabObjPrefabs/LvZhi", subPanelQJX = "化学燃气", Count0 = 2, type = 1 });
        Lab3D.labQJX.buttons.Add(new LabQJX.QJXButton { prefabBtnName = "QJXBtns/Btn-ShaoBei", subPanelQJX = "药品", Count0 = 1, type = 1 });

        GameObject canvasMain = new GameObject("Canvas_Main", typeof(RectTransform), typeof(Canvas));
        GameObject box = new GameObject("PanelQiJianXiang", typeof(RectTransform));
        box.transform.SetParent(canvasMain.transform, false);
        GameObject strip = Child(box, "_PanelQJXButtons", typeof(RectTransform));
        strip.GetComponent<RectTransform>().sizeDelta = new Vector2(400f, 100f);
        GameObject scrollbar = Child(box, "_ScrollbarQJX", typeof(RectTransform), typeof(Scrollbar));
        _PanelQiJianXiang_S panel = box.AddComponent<_PanelQiJianXiang_S>();
        panel.scrollCurrentValueQJX = new float[2];
        host.Frames(1);

        // The first tab shows its one item: 20 in from the strip's left edge (-200), named after the
        // prefab's last '-' part and the running number; the strip is narrower than the view, so it
        // is centred and the scrollbar hidden.
        Assert.Equal("化学燃气", Lab3D.labQJX.currentSubPanelQJX);
        Assert.Equal(1, strip.transform.childCount);
        GameObject button = strip.transform.GetChild(0).gameObject;
        Assert.Equal("ShaoBei0", button.name);
        Assert.Equal(new Vector2(-150f, 53f), button.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(-200f + 20f + 60f + 200f + 20f, Lab3D.labQJX.width);
        Assert.False(scrollbar.activeSelf);
        Assert.Equal(new Vector2(150f, 0f), strip.GetComponent<RectTransform>().anchoredPosition);

        // Pressing the item under the cursor hands it to the camera, which starts placing it: the
        // item is marked as being created and leaves the box for the main canvas, to follow the
        // cursor onto the desk.
        CameraMain_S cameraMain = MainCamera();
        cameraMain.gme_CanvasMain = canvasMain;
        cameraMain.gmePanelQiJianXiang = box;
        button.transform.position = Input.mousePosition;
        panel.OnPanelQJXButtonsMouseDown();
        LabQJX.QJXButton placing = Lab3D.labQJX.buttons[0];
        Assert.True(placing.isCreating);
        Assert.False(Lab3D.labQJX.buttons[1].isCreating);
        Assert.Same(canvasMain.transform, button.transform.parent);
        Assert.True(Lab3D.isMouseCtrlButton);

        // Released (no button is held here), the apparatus is created where the mouse ray meets
        // the desk (its Awake records that point), one fewer is left, and the button goes back to
        // its place in the box.
        host.Frames(1);
        LabObject placed = Assert.Single(Lab3D.labObjs);
        Assert.True(Vector3.Distance(new Vector3(0.2f, 0f, 0f), placed.gmeObj.transform.position) < 1e-4f);
        Assert.True(Vector3.Distance(new Vector3(0.2f, 0f, 0f), placed.position0) < 1e-4f);
        Assert.Equal(1, placing.Count);
        Assert.False(placing.isCreating);
        Assert.Same(strip.transform, button.transform.parent);
        Assert.Equal(new Vector2(-150f, 53f), button.GetComponent<RectTransform>().anchoredPosition);
    }

    [Fact]
    public void AddChemicalPanelListsTheChemicalsAndFillsTheSelectedContainer()
    {
        List<ChemYP> keep = new List<ChemYP>(ChemCommon.all_yp);
        ChemCommon.all_yp.Clear();
        ChemCommon.all_yp.Add(new ChemYP { name = "二氧化碳", symbol = "CO2_g", wutai = "气", i_wutai = ChemCommon.WUTAI_QITI, fenziliang = 44f, strFenLei = "氧化物" });
        ChemCommon.all_yp.Add(new ChemYP { name = "氯化钠", symbol = "NaCl_s", wutai = "固", fenziliang = 58.5f, strFenLei = "盐" });
        try
        {
            // The container the user selected on the desk.
            LabObjectChem beaker = new LabObjectChem { name = "JiQiPing1" };
            Lab3D.labObjs.Add(beaker);
            Lab3D.lastSelectedGmeObjName = "JiQiPing1";

            // One table row as the prefab ships it.
            GameObject line = Prefab("Prefabs/PanelAddChemicalTextLine", "Line", typeof(RectTransform));
            foreach (string text in new[] { "Text_Name", "Text_Symbol", "Text_Id", "Text_FenZhi_Fenliang" })
                Child(line, text, typeof(RectTransform), typeof(Text));
            foreach (string cell in new[] { "Text_ZhiLiang", "Text_Nongdu", "Text_Dai_Mol_NongDu", "Text_TiJi" })
                Child(line, cell, typeof(RectTransform), typeof(Image));

            GameObject panel = new GameObject("PanelAddChemical(Clone)", typeof(RectTransform));
            Child(panel, "Text_InfoAdd", typeof(RectTransform), typeof(Text));
            GameObject table = Child(panel, "Table_content", typeof(RectTransform));
            foreach (string sub in new[] { "Panel_ZhiLiangAdd", "Panel_MolAdd", "Panel_ZhiLiangFenShuAdd", "Panel_MolNongDuAdd" })
                Child(panel, sub, typeof(RectTransform));
            GameObject volumePanel = Child(panel, "Panel_TiJiAdd", typeof(RectTransform));
            GameObject volumeField = Child(volumePanel, "InputField_TiJi", typeof(RectTransform), typeof(InputField));
            Text volume = Child(volumeField, "Text_Input_Value_TiJi", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
            GameObject filter = new GameObject("Label", typeof(RectTransform), typeof(Text));
            filter.GetComponent<Text>().text = "全部";
            _PanelAddChemical_S add = panel.AddComponent<_PanelAddChemical_S>();
            add.gmeLabelDropdown = filter;
            add.gmeScrollVertical = new GameObject("Scrollbar", typeof(RectTransform), typeof(Scrollbar));
            host.Frames(1);

            // Both chemicals are listed, 19.5 apart; the first row, the gas, is selected and offers
            // mass, moles and volume.
            Assert.Equal("Panel_AddChemical", panel.name);
            Assert.Equal(2, table.transform.childCount);
            Assert.Equal("CO2_g", add.currentLine.name);
            Assert.Equal("气体", add.currentLine.transform.Find("Text_Id").GetComponent<Text>().text);
            Assert.Equal(new Vector2(0f, -19.5f), table.transform.GetChild(1).GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal("二氧化碳 气体", panel.transform.Find("Text_InfoAdd").GetComponent<Text>().text);
            Assert.True(volumePanel.activeSelf);

            // 2240 ml of gas at 22.4 l/mol is 0.1 mol, 4.4 g; a second add goes to the same slot.
            volume.text = "2240";
            add.AddTiJi();
            ChemContainer container = beaker.chemContainer;
            Assert.Single(container.yp);
            Assert.Equal("CO2_g", container.yp[0].symbol);
            Assert.Equal(0.1f, container.yp_mol[0], 5);
            Assert.Equal(4.4f, container.yp_zhiliang[0], 4);
            Assert.Equal(2240f, container.yp_tiji[0]);
            Assert.True(container.isAutoFanYingNeedUpdate);
            add.AddTiJi();
            Assert.Single(container.yp);
            Assert.Equal(0.2f, container.yp_mol[0], 5);

            // A volume that is not a number is refused with a message and adds nothing.
            volume.text = "abc";
            add.AddTiJi();
            Assert.Contains(host.Log, l => l.Contains("The volume is non value, unable to calculate!"));
            Assert.Equal(0.2f, container.yp_mol[0], 5);

            // The show-all category, with no search typed yet, lists every chemical.
            filter.GetComponent<Text>().text = "Zhi liang";
            add.OnDropDownChange();
            Assert.Equal(2, table.transform.childCount);
        }
        finally
        {
            ChemCommon.all_yp.Clear();
            ChemCommon.all_yp.AddRange(keep);
        }
    }

    [Fact]
    public void ContainerPanelListsWhatTheSelectedVesselHolds()
    {
        LabObjectChem beaker = new LabObjectChem { name = "ShaoBei1", showName = "烧杯1" };
        beaker.chemContainer.yp.Add(new ChemYP { name = "氯化钠", symbol = "NaCl_(aq)", wutai = "溶液", fenziliang = 58.5f });
        beaker.chemContainer.yp_mol[0] = 0.1f;
        beaker.chemContainer.yp_zhiliang[0] = 5.85f;
        Lab3D.labObjs.Add(beaker);
        Lab3D.lastSelectedGmeObjName = "ShaoBei1";

        // One table row and the panel as their prefabs ship them.
        GameObject row = Prefab("TableRow_Item", "Row", typeof(RectTransform));
        foreach (string cell in new[] { "名称", "分子式", "m(g)", "n(mol)" })
            Child(row, cell, typeof(RectTransform), typeof(Text));
        GameObject panel = new GameObject("PanelChemContainerYP", typeof(RectTransform));
        panel.SetActive(false);
        foreach (string part in new[] { "Content", "TextWenDu", "TextYaQiang", "PanelForControlTable", "PanelForControlScroll", "ScrollViewTableBody", "表头" })
            Child(panel, part, typeof(RectTransform), typeof(Text));
        Wire(panel.AddComponent<_PanelChemContainerYP_S>());
        panel.SetActive(true);
        host.Frames(1);

        // The salt, which has no gas arrow in its symbol, gets its row filled.
        Transform content = panel.transform.Find("Content");
        Assert.Equal(1, content.childCount);
        Assert.Equal("NaCl_(aq)", content.GetChild(0).name);
        Assert.Equal("5.85", content.GetChild(0).Find("m(g)").GetComponent<Text>().text);
        Assert.Equal("0.10", content.GetChild(0).Find("n(mol)").GetComponent<Text>().text);
    }

    [Fact]
    public void ReactionPanelShowsItsRowWithoutScrollingWhileItFits()
    {
        LabObjectChem beaker = new LabObjectChem { name = "ShaoBei1", showName = "烧杯1" };
        Lab3D.labObjs.Add(beaker);
        Lab3D.lastSelectedGmeObjName = "ShaoBei1";

        // One table row and the panel as their prefabs ship them.
        GameObject row = Prefab(TestHost.S(26262), "Row", typeof(RectTransform));
        Child(row, TestHost.S(24044), typeof(RectTransform), typeof(Text));
        Child(row, TestHost.S(26416), typeof(RectTransform), typeof(Image));
        GameObject panel = new GameObject("PanelChemContainerFCS", typeof(RectTransform));
        panel.SetActive(false);
        foreach (int part in new[] { 25980, 26012, 26056, 23462, 26102 })
            Child(panel, TestHost.S(part), typeof(RectTransform));
        Child(panel, TestHost.S(26144), typeof(RectTransform), typeof(Text));
        panel.AddComponent<_PanelChemContainerFCS_S>();
        panel.SetActive(true);
        host.Frames(1);

        // With no reaction yet, the one row holding the empty message is seen: the body is one row (19.5) high.
        Assert.Equal(19.5f, panel.transform.Find(TestHost.S(26102)).GetComponent<RectTransform>().sizeDelta.y, 3);
    }

    [Fact]
    public void CurveSettingDialogWritesTheCurveAndRefusesATakenNameOrAnEmptyScale()
    {
        _PanelCurveObject_S panel = CurvePanel();
        LabObjectCurve curve = panel.labObjCurve;
        curve.showName = "曲线1";
        curve.fScaleX = 1f;
        curve.fScaleY = 2f;
        Lab3D.labObjs.Add(new LabObjectTable { showName = "表格1" });

        _PanelCurveObjectSetting_S dialog = new GameObject("objCSetting_", typeof(RectTransform)).AddComponent<_PanelCurveObjectSetting_S>();
        Wire(dialog);
        dialog.curves = new List<LabObjectCurve.Curve>();
        dialog.labObjCurve = curve;
        dialog.gmePanelCurveObject = panel.gameObject;
        for (int i = 0; i < 5; i++) dialog.dropdownListShow.options.Add(new Dropdown.OptionData { text = i.ToString() });
        host.Frames(1);

        // The dialog opens on the curve's own values.
        Assert.Equal("曲线1", dialog.inputCurveName.text);
        Assert.Equal("1", dialog.inputFieldScaleX.text);
        Assert.Equal("2", dialog.inputFieldScaleY.text);

        // A name another lab object already has is refused and nothing is written.
        dialog.inputCurveName.text = "表格1";
        dialog.OnButtonOKClick();
        Assert.Contains(host.Log, l => l.Contains("该名称已经存在"));
        Assert.Equal("曲线1", curve.showName);

        // An empty x scale is refused with a message and the old scale kept; the other values are
        // written, and the curve panel is rebuilt from them.
        dialog.inputCurveName.text = "温度曲线";
        dialog.inputFieldScaleX.text = "";
        dialog.inputFieldScaleY.text = "0.5";
        dialog.toggleIsDrawLine.isOn = true;
        dialog.dropdownListShow.value = 2;
        dialog.OnButtonOKClick();
        Assert.Contains(host.Log, l => l.Contains("x比例尺格式错误。"));
        Assert.Equal("温度曲线", curve.showName);
        Assert.Equal(1f, curve.fScaleX);
        Assert.Equal(0.5f, curve.fScaleY);
        Assert.True(curve.isShowGrid);
        Assert.Equal("IgnoreObjsDropdownList3D", curve.strShowWhere);
        // The rebuilt panel now draws the grid lines the dialog switched on.
        bool grid = false;
        foreach (Transform t in panel.transform) grid |= t.name.StartsWith("panelGridX_");
        Assert.True(grid);
        host.Frames(1);
        Assert.True(dialog == null);
    }

    [Fact]
    public void TablePanelShowsAndEditsItsTableAndTheCurvePanelPlotsTheTableColumns()
    {
        GameObject title = Prefab("PanelTableObjectTitle", "Title", typeof(RectTransform), typeof(Image));
        Child(title, "BlockLine&", typeof(RectTransform), typeof(Text));
        Child(title, "PanelTableObjectDW", typeof(RectTransform), typeof(Text));
        GameObject line = Prefab("PanelTableObjectLine", "Line", typeof(RectTransform), typeof(Image), typeof(PanelTableObjectLine_S));
        Child(line, "BlockLineBottom", typeof(RectTransform), typeof(Image));
        Child(line, "BlockLineToggle", typeof(RectTransform), typeof(Toggle));
        Child(line, "BlockLineXuHao", typeof(RectTransform), typeof(Text));
        Child(line, "BlockLineXuHaoBG", typeof(RectTransform), typeof(Image));
        Prefab("PanelTableObjectCellBG", "Cell", typeof(RectTransform), typeof(Image));
        Prefab("PanelTableLine_TextData", "Data", typeof(RectTransform), typeof(Text), typeof(PanelTableLine_TextData_S));
        Prefab("Prefab/UI/Panel/TableLineInputField", "Input", typeof(RectTransform), typeof(InputField), typeof(PanelTableLine_InputField_S));

        // A two-column table of three readings.
        _PanelTableObject_S tablePanel = new GameObject("_PanelTableObject", typeof(RectTransform), typeof(Image)).AddComponent<_PanelTableObject_S>();
        Wire(tablePanel);
        tablePanel.gmeTableContent.AddComponent<GridLayoutGroup>();
        LabObjectTable table = tablePanel.labObjTable;
        table.name = "Table1";
        table.showName = "表格1";
        table.isDrawLine = true;
        float[][] readings = { new[] { 0f, 1f, 2f }, new[] { 20f, 25f, 31f } };
        string[] names = { "时间", "温度" };
        for (int c = 0; c < 2; c++)
        {
            LabObjectTable.Column column = new LabObjectTable.Column { strShowName = names[c], strShowDW = c == 0 ? "s" : "℃" };
            foreach (float f in readings[c]) column.recordDatas.Add(new LabObjectTable.Column.RecordData { fData = f, isOn = true });
            table.columns.Add(column);
        }
        host.Frames(1);

        // The panel shows the title, one header per column and one line per reading, each cell
        // 65 wide after the 55-wide number column.
        Assert.Equal("表格1", tablePanel.textTitle.text);
        Assert.Equal(2, tablePanel.gmePanelTableTopGroup.transform.childCount);
        Assert.Equal("温度", tablePanel.gmePanelTableTopGroup.transform.GetChild(1).Find("BlockLine&").GetComponent<Text>().text);
        Assert.Equal(3, tablePanel.gmeTableContent.transform.childCount);
        Transform row2 = tablePanel.gmeTableContent.transform.GetChild(1);
        Assert.Equal("2", row2.Find("BlockLineXuHao").GetComponent<Text>().text);
        Text cell = row2.Find("BlockLine&1").GetComponent<Text>();
        Assert.Equal("25", cell.text);
        Assert.Equal(new Vector2(55 + 65, -10f), cell.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(new Vector2(55 + 2 * 65, 3 * 19.5f), tablePanel.gmeTableContent.GetComponent<RectTransform>().sizeDelta);

        // Pressing a cell opens an input over it; a number typed there goes into the table, text
        // that is not a number is refused and the reading kept.
        cell.GetComponent<PanelTableLine_TextData_S>().OnPointDown();
        PanelTableLine_InputField_S input = row2.Find("TextData").GetComponent<PanelTableLine_InputField_S>();
        Assert.Equal("25", input.GetComponent<InputField>().text);
        input.GetComponent<InputField>().text = "26.5";
        input.OnEndEdit();
        Assert.Equal(26.5f, table.columns[1].recordDatas[1].fData);
        Assert.Equal("26.5", cell.text);
        Assert.True(table.isChanged);
        cell.GetComponent<PanelTableLine_TextData_S>().OnPointDown();
        input = row2.Find("TextData").GetComponent<PanelTableLine_InputField_S>();
        input.GetComponent<InputField>().text = "热";
        input.OnEndEdit();
        Assert.Contains(host.Log, l => l.Contains("输入内容不是浮点类型"));
        Assert.Equal(26.5f, table.columns[1].recordDatas[1].fData);

        // A curve fed from the table takes one point per reading, time against temperature.
        _PanelCurveObject_S curvePanel = CurvePanel();
        LabObjectCurve.Curve curve = new LabObjectCurve.Curve { strShowName = "温度", strDataSourceType = "数表2D", strNameX = "表格1.时间", strNameY = "表格1.温度", strDrawType = "Line", isShow = true };
        curvePanel.labObjCurve.curves.Add(curve);
        host.Frames(1);
        Assert.Equal(3, curve.curveDatas.Count);
        Assert.Equal(2f, curve.curveDatas[2].fDataX);
        Assert.Equal(26.5f, curve.curveDatas[1].fDataY);
        Assert.Equal(31f, curve.curveDatas[2].fDataY);
    }

    [Fact]
    public void TableSettingDialogListsAnAddedColumnAndSelectsIt()
    {
        GameObject line = Prefab("prefabs/_PanelTableSettingObjectLine", "Line", typeof(RectTransform), typeof(Image), typeof(_PanelTableObjectSettingLine_S));
        Child(Child(line, "bg", typeof(RectTransform)), "txt", typeof(RectTransform), typeof(Text));
        _PanelTableObjectSetting_S dialog = new GameObject("_PanelTableObjectSetting", typeof(RectTransform)).AddComponent<_PanelTableObjectSetting_S>();
        Wire(dialog);
        dialog.labObjTable = new LabObjectTable { showName = "表格1" };
        dialog.labObjTable.columns.Add(new LabObjectTable.Column { strShowName = "时间" });
        host.Frames(1);
        Transform first = dialog.gmeContent.transform.GetChild(0);
        Assert.Equal("时间", first.Find("bg/txt").GetComponent<Text>().text);

        // A column named in the edit fields gets its own row in the list, which becomes the selected one.
        dialog.inputFieldName.text = "温度";
        dialog.OnButtonAddClick();
        Transform added = dialog.gmeContent.transform.GetChild(1);
        Assert.Equal("温度", added.Find("bg/txt").GetComponent<Text>().text);
        Assert.Equal(new Color(249f / 255f, 199f / 255f, 156f / 255f, 1), added.GetComponent<Image>().color);
        Assert.Equal(new Color(238 / 255f, 238 / 255f, 238 / 255f, 1), first.GetComponent<Image>().color);
    }

    [Fact]
    public void CurveSettingDialogLinksACurveToTwoTableColumnsAndTheCurvePanelPlotsThem()
    {
        Child(Prefab("Prefabs/PanelCurveObjectSettingLine", "Line", typeof(RectTransform), typeof(Image), typeof(_PanelCurveObjectSettingLine_S)), "Text", typeof(RectTransform), typeof(Text));
        // A table panel as the lab makes one (its drawing is not needed here), holding three readings.
        _PanelTableObject_S tablePanel = new GameObject("_PanelTableObject", typeof(RectTransform)).AddComponent<_PanelTableObject_S>();
        tablePanel.enabled = false;
        LabObjectTable table = tablePanel.labObjTable;
        table.showName = "表格1";
        foreach (string name in new[] { "时间", "温度" }) table.columns.Add(new LabObjectTable.Column { strShowName = name });
        for (int k = 0; k < 3; k++)
        {
            table.columns[0].recordDatas.Add(new LabObjectTable.Column.RecordData { fData = k, isOn = true });
            table.columns[1].recordDatas.Add(new LabObjectTable.Column.RecordData { fData = 20 + 5 * k, isOn = true });
        }

        _PanelCurveObject_S panel = CurvePanel();
        Child(panel.gmeToggleIsShow, "text", typeof(RectTransform), typeof(Text));
        _PanelCurveObjectSetting_S dialog = new GameObject("objCSetting_", typeof(RectTransform)).AddComponent<_PanelCurveObjectSetting_S>();
        Wire(dialog);
        dialog.curves = new List<LabObjectCurve.Curve>();
        dialog.labObjCurve = panel.labObjCurve;
        dialog.gmePanelCurveObject = panel.gameObject;
        host.Frames(1);

        // The link lists offer the table's columns; curves of temperature against time and of time
        // against temperature are added and kept, on scales of 1 and 10.
        Assert.Equal(new[] { "无", "表格1.时间", "表格1.温度" }, dialog.dropdownLinkX.options.ConvertAll(o => o.text));
        dialog.inputFieldOneName.text = "温度";
        dialog.dropdownLinkX.value = 1;
        dialog.dropdownLinkY.value = 2;
        dialog.OnButtonAddClick();
        dialog.inputFieldOneName.text = "时间";
        dialog.dropdownLinkX.value = 2;
        dialog.dropdownLinkY.value = 1;
        dialog.OnButtonAddClick();
        dialog.inputFieldScaleX.text = "1";
        dialog.inputFieldScaleY.text = "10";
        dialog.OnButtonOKClick();
        LabObjectCurve.Curve curve = panel.labObjCurve.curves[0];
        Assert.Equal(new[] { 0f, 1f, 2f }, curve.curveDatas.ConvertAll(d => d.fDataX));
        Assert.Equal(new[] { 20f, 25f, 30f }, curve.curveDatas.ConvertAll(d => d.fDataY));

        // The panel draws both curves: a dot per reading at value * 50 pixels / scale.
        List<string> dots = new List<string>();
        foreach (Transform t in panel.gmePanelBody.transform)
            if (t.name.StartsWith("pixel_")) dots.Add(t.name);
        Assert.Equal(6, dots.Count);
        for (int k = 0; k < 3; k++)
        {
            Assert.Equal(new Vector2(50 * k, 5 * (20 + 5 * k)), panel.gmePanelBody.transform.Find("pixel_温度_" + k).GetComponent<RectTransform>().anchoredPosition);
            Assert.Equal(new Vector2(50 * (20 + 5 * k), 5 * k), panel.gmePanelBody.transform.Find("pixel_时间_" + k).GetComponent<RectTransform>().anchoredPosition);
        }
    }

    [Fact]
    public void CurveSettingDialogCancelledAfterAModifyLeavesTheCurveAsItWas()
    {
        Child(Prefab("Prefabs/PanelCurveObjectSettingLine", "Line", typeof(RectTransform), typeof(Image), typeof(_PanelCurveObjectSettingLine_S)), "Text", typeof(RectTransform), typeof(Text));
        _PanelCurveObject_S panel = CurvePanel();
        LabObjectCurve.Curve curve = new LabObjectCurve.Curve { strShowName = "温度", strDataSourceType = "数表2D", strDrawType = "Line", colFront = Color.red, isShow = true };
        panel.labObjCurve.curves.Add(curve);
        _PanelCurveObjectSetting_S dialog = new GameObject("objCSetting_", typeof(RectTransform)).AddComponent<_PanelCurveObjectSetting_S>();
        Wire(dialog);
        dialog.curves = new List<LabObjectCurve.Curve>();
        dialog.labObjCurve = panel.labObjCurve;
        dialog.gmePanelCurveObject = panel.gameObject;
        host.Frames(1);

        // The first curve is selected; it is renamed and recoloured, then the dialog is cancelled.
        dialog.inputFieldOneName.text = "时间";
        dialog.imageDrawColor.color = Color.blue;
        dialog.OnButtonModifyClick();
        dialog.OnButtonCancelClick();
        Assert.Same(curve, Assert.Single(panel.labObjCurve.curves));
        Assert.Equal("温度", curve.strShowName);
        Assert.Equal(Color.red, curve.colFront);
    }

    [Fact]
    public void BlackboardAndNotesShowTheSectionsOfTheLabNotes()
    {
        // The lab's notes text as the program ships it: each section between its two markers, the
        // marker and one following character skipped, one character before the closing marker
        // dropped.
        Provide("Notes/O2", new TextAsset(
            "#SYMDzhuban1:学习实验室制取氧气的方法。:#SYMDzhuban2\r\n" +
            "#SYYLzhuban1:加热高锰酸钾分解放出氧气。:#SYYLzhuban2\r\n" +
            "xmdk_________认识氧气的性质。:#zmd"));
        Lab3D.currentSceneNotesName = "Notes/O2";
        Lab3D.currentSceneTitleName = "氧气的制取";

        // The 3D blackboard: tabs are chosen by the layer of their objects, aim (SYMD) first.
        GameObject board = new GameObject("PlaneBlackboard");
        _PlaneBlackboard_S blackboard = board.AddComponent<_PlaneBlackboard_S>();
        foreach (string tab in new[] { "gmeSYMD", "gmeSYYL", "gmeSYQC", "gmeSYBZ", "gmeSYJL", "gmeBack" })
        {
            GameObject go = Child(board, tab, typeof(MeshRenderer));
            go.layer = LayerMask.NameToLayer("UI");
            typeof(_PlaneBlackboard_S).GetField(tab).SetValue(blackboard, go);
        }
        blackboard.gme3DTextNameOfShiYan = Child(board, "Title", typeof(TextMesh));
        blackboard.gmeTextNote = Child(board, "TextNote", typeof(RectTransform), typeof(Text));
        blackboard.gmeRawImageMask = Child(board, "Mask", typeof(RectTransform));
        blackboard.gmeScrollBar = Child(board, "Scrollbar", typeof(RectTransform), typeof(Scrollbar));
        Child(board, "CanvasNotesSub1", typeof(RectTransform), typeof(Canvas));
        host.Frames(1);
        Text note = blackboard.gmeTextNote.GetComponent<Text>();
        Assert.Equal("氧气的制取", blackboard.gme3DTextNameOfShiYan.GetComponent<TextMesh>().text);
        Assert.Equal(25, blackboard.gme3DTextNameOfShiYan.GetComponent<TextMesh>().fontSize);
        Assert.Equal("SYMD", blackboard.strCurrent);
        Assert.Equal("学习实验室制取氧气的方法。", note.text);

        // Turning to the principle tab shows that section.
        blackboard.gmeSYMD.layer = LayerMask.NameToLayer("UI");
        blackboard.gmeSYYL.layer = LayerMask.NameToLayer("Default");
        host.Frames(1);
        Assert.Equal("SYYL", blackboard.strCurrent);
        Assert.Equal("加热高锰酸钾分解放出氧气。", note.text);

        // The notes canvas: its aim page shows the text between "xmdk" and "#zmd".
        GameObject notes = new GameObject("CanvasNotes", typeof(RectTransform));
        foreach (string part in new[] { "Panel_top", "Panel_sub1_view" })
            Child(notes, part, typeof(RectTransform), typeof(Canvas));
        foreach (string part in new[] { "RawImage_background", "RawImage_background_sub", "Panel_sysc", "Panel_sysc_mask", "Text_experimentname", "RawImage_mask", "Text_syfp" })
            Child(notes, part, typeof(RectTransform), typeof(Image));
        Child(notes, "Scrollbar1", typeof(RectTransform), typeof(Scrollbar));
        Text noteText = Child(notes, "text_note", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        _CanvasNotes_S canvasNotes = notes.AddComponent<_CanvasNotes_S>();
        host.Frames(1);
        Assert.Equal("canvas_notes", notes.name);
        canvasNotes.ShowSYMD();
        Assert.Equal("认识氧气的性质。", noteText.text);
        Assert.True(notes.transform.Find("Panel_sub1_view").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void BlackboardPutsTheSymbolsOfEachSectionOverItsMarkers()
    {
        Provide("Notes/O2", new TextAsset(
            "#SYMDzhuban1:学习#实验室●制取氧气。:#SYMDzhuban2\r\n" +
            "#SYYLzhuban1:加热#SYYLzhenzhu1高锰酸钾●分解#SYYLzhenzhu0放出氧气。:#SYYLzhuban2"));
        foreach (string icon in new[] { "SYMD-shu", "SYMD-dot", "SYYLzhenzhu1yellow" })
            Prefab(icon, icon, typeof(RectTransform));
        Lab3D.currentSceneNotesName = "Notes/O2";
        Lab3D.currentSceneTitleName = "氧气的制取";
        GameObject board = new GameObject("PlaneBlackboard");
        _PlaneBlackboard_S blackboard = board.AddComponent<_PlaneBlackboard_S>();
        foreach (string tab in new[] { "gmeSYMD", "gmeSYYL", "gmeSYQC", "gmeSYBZ", "gmeSYJL", "gmeBack" })
        {
            GameObject go = Child(board, tab, typeof(MeshRenderer));
            go.layer = LayerMask.NameToLayer("UI");
            typeof(_PlaneBlackboard_S).GetField(tab).SetValue(blackboard, go);
        }
        blackboard.gme3DTextNameOfShiYan = Child(board, "Title", typeof(TextMesh));
        blackboard.gmeTextNote = Child(board, "TextNote", typeof(RectTransform), typeof(Text));
        blackboard.gmeRawImageMask = Child(board, "Mask", typeof(RectTransform));
        blackboard.gmeScrollBar = Child(board, "Scrollbar", typeof(RectTransform), typeof(Scrollbar));
        Child(board, "CanvasNotesSub1", typeof(RectTransform), typeof(Canvas));
        Text note = blackboard.gmeTextNote.GetComponent<Text>();

        // The aim's symbols, the first "#" and the dot, stay on the board after the frame.
        host.Frames(2);
        Assert.Equal("学习[II]实验室  制取氧气。", note.text);
        Assert.Equal(2, note.transform.childCount);

        // The principle's own markers: a symbol, and the line break put back, besides the dot.
        blackboard.gmeSYMD.layer = LayerMask.NameToLayer("UI");
        blackboard.gmeSYYL.layer = LayerMask.NameToLayer("Default");
        host.Frames(2);
        Assert.Equal("加热[II]高锰酸钾  分解\n放出氧气。", note.text);
        Assert.Equal(2, note.transform.childCount);
    }

    [Fact]
    public void CanvasBlackboardOpensOnItsFirstSectionWithItsSealPlaced()
    {
        // The section between "${Png@" and "$]", seven characters after the first marker skipped
        // and one before the last dropped; its own marker stands where the seal goes.
        Provide("Notes/O2", new TextAsset("${Png@资料01}$:学习${资料}$实验室，\r\n制取氧气。:$]\r\n"));
        Prefab("fuHao/201703月溫/[resize]seal-symbol", "seal-symbol", typeof(RectTransform));
        Lab3D.currentSceneNotesName = "Notes/O2";
        GameObject notes = new GameObject("CanvasNotesSub1", typeof(RectTransform), typeof(Canvas));
        _CanvasBlackboard_S_WebGL board = Child(notes, "CanvasBlackboard", typeof(RectTransform)).AddComponent<_CanvasBlackboard_S_WebGL>();
        board.gmeScrollBar = Child(board.gameObject, "Scrollbar", typeof(RectTransform), typeof(Scrollbar));
        board.list_AddMouseCtrl = new List<GameObject>();
        Wire(board);
        host.Frames(1);

        Assert.Equal("资料", board.title.text);
        Assert.Equal("学习实验室，\n制取氧气。", board.gmeTextNote.GetComponent<Text>().text);
        Assert.Equal(1, board.gmeTextNote.transform.childCount);
        Assert.StartsWith("seal-symbol", board.gmeTextNote.transform.GetChild(0).name);
    }

    [Fact]
    public void FilePanelListsTheSavedLabsAndOpensTheOneTicked()
    {
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "GarveTecUiTests");
        System.IO.Directory.CreateDirectory(dir);
        string oxygen = System.IO.Path.Combine(dir, "氧气.chs"), carbon = System.IO.Path.Combine(dir, "二氧化碳.chs");

        // Two labs saved by the lab's own saver.
        RunChemLab_S run = new GameObject("实验室场景").AddComponent<RunChemLab_S>();
        new GameObject("RunChemLab_A");
        ChemCommon.chemDiscoveryNotes.Init();
        Lab3D.labScene.name = "实验室";
        Lab3D.labScene.instruction = Lab3D.labScene.sType = Lab3D.labScene.desktopName = "";
        Lab3D.currentSceneName = "chm_001";
        Lab3D.currentSceneTitleName = "氧气的制取";
        run.SaveToFileKernel(oxygen);
        ChemCommon.chemDiscoveryNotes.strTitle = "我的记录";
        Lab3D.currentSceneName = "chm_002";
        Lab3D.currentSceneTitleName = "二氧化碳的制取";
        run.SaveToFileKernel(carbon);
        Lab3D.currentSceneName = "";
        Lab3D.currentSceneTitleName = "";
        ChemCommon.chemDiscoveryNotes.Init();

        // One line of the list as the prefab ships it.
        GameObject linePrefab = Prefab("_OneUIFun/Prefab/_TableLineFile", "_TableLineFile", typeof(RectTransform));
        linePrefab.AddComponent<TableLineFile>().toggle = Child(linePrefab, "Toggle", typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>();
        Child(Child(linePrefab, "内容", typeof(RectTransform)), "文件名", typeof(RectTransform), typeof(Text));

        _PanelLoadFile panel = new GameObject("PanelLoadFile", typeof(RectTransform)).AddComponent<_PanelLoadFile>();
        panel.gmeContentFileName = Child(panel.gameObject, "Content", typeof(RectTransform));
        panel.filesName = new List<string> { oxygen, carbon };
        panel.Refresh();
        host.Frames(1);

        // Each saved lab is a line, 20 apart, named without its extension, none ticked.
        Transform list = panel.gmeContentFileName.transform;
        Assert.Equal(2, list.childCount);
        Assert.Equal(System.IO.Path.Combine(dir, "二氧化碳"), list.GetChild(1).Find("内容").Find("文件名").GetComponent<Text>().text);
        Assert.Equal(new Vector2(0f, -20f), list.GetChild(1).GetComponent<RectTransform>().anchoredPosition);
        Assert.False(list.GetChild(0).GetComponent<TableLineFile>().toggle.isOn);

        // Ticking one line clears the others; OK opens the ticked lab and closes the panel.
        list.GetChild(0).GetComponent<TableLineFile>().OnClick();
        list.GetChild(1).GetComponent<TableLineFile>().OnClick();
        Assert.False(list.GetChild(0).GetComponent<TableLineFile>().toggle.isOn);
        panel.OK();
        Assert.Equal("chm_002", Lab3D.currentSceneName);
        Assert.Equal("二氧化碳的制取", Lab3D.currentSceneTitleName);
        Assert.Equal("我的记录", ChemCommon.chemDiscoveryNotes.strTitle);
        Assert.False(Lab3D.isLoading);
        Assert.True(panel == null);
    }

    [Fact]
    public void TickingAnotherFileLineMovesTheTickToIt()
    {
        // Three lines of the file list; each toggle reports its changes to its line, as the prefab wires it.
        GameObject list = new GameObject("Content", typeof(RectTransform));
        List<TableLineFile> lines = new List<TableLineFile>();
        for (int i = 0; i < 3; i++)
        {
            TableLineFile line = Child(list, "_TableLineFile", typeof(RectTransform)).AddComponent<TableLineFile>();
            line.toggle = Child(line.gameObject, "Toggle", typeof(RectTransform), typeof(Toggle)).GetComponent<Toggle>();
            line.toggle.onValueChanged.AddListener(on => line.ToggleOnValueChange());
            lines.Add(line);
        }
        host.Frames(1);

        lines[0].toggle.OnPointerClick(null);
        lines[1].toggle.OnPointerClick(null);
        Assert.False(lines[0].toggle.isOn);
        Assert.True(lines[1].toggle.isOn);
        Assert.False(lines[2].toggle.isOn);
    }

    [Fact]
    public void APanelMadeFromATemplateHasAListOfItsOwn()
    {
        _PanelLoadFile template = new GameObject("PanelLoadFile", typeof(RectTransform)).AddComponent<_PanelLoadFile>();
        template.filesName = new List<string> { "氧气.chs" };
        Object.Instantiate(template).filesName.Add("二氧化碳.chs");
        Assert.Single(template.filesName);
    }

    [Fact]
    public void AClonePlacedAtAPointWakesThereAndItsListHoldsItsOwnChildren()
    {
        // A rack created at a point records that point in its Awake.
        GameObject rack = new GameObject("ShiGuanJia", typeof(_ShiGuanJia_S));
        Vector3 point = new Vector3(0.3f, 0f, 0.1f);
        GameObject placed = Object.Instantiate(rack, point, Quaternion.identity);
        Assert.Equal(point, Lab3D.FindLabObjectByGameObject(placed).position0);

        // A blackboard listing its own button gives a copy listing the copy's button.
        _CanvasBlackboard_S_WebGL board = new GameObject("CanvasBlackboard", typeof(RectTransform)).AddComponent<_CanvasBlackboard_S_WebGL>();
        board.list_AddMouseCtrl = new List<GameObject> { Child(board.gameObject, "ButtonNote", typeof(RectTransform), typeof(Button)) };
        _CanvasBlackboard_S_WebGL copy = Object.Instantiate(board);
        Assert.Same(copy.transform.GetChild(0).gameObject, Assert.Single(copy.list_AddMouseCtrl));
    }

    [Fact]
    public void ConcentrationDialogFillsTheBottleAndRefusesAnEmptyOrOutOfRangeValue()
    {
        List<ChemYP> keep = new List<ChemYP>(ChemCommon.all_yp);
        ChemCommon.all_yp.Clear();
        ChemCommon.all_yp.Add(new ChemYP { name = "氯化钠", symbol = ChemCommon.Nacl, wutai = "固", fenziliang = 58.5f, d_rongjiedu = 36f });
        try
        {
            GameObject eye = new GameObject("Camera", typeof(Camera));
            eye.tag = "MainCamera";
            GameObject bottle = new GameObject("ShiJiPing1");
            LabObjectChem labBottle = new LabObjectChem { name = "ShiJiPing1", gmeObj = bottle };
            Lab3D.labObjs.Add(labBottle);

            GameObject panel = new GameObject("PanelNongDu", typeof(RectTransform));
            _PanelNongDu_Setting_S dialog = panel.AddComponent<_PanelNongDu_Setting_S>();
            Wire(dialog);
            dialog.chemName = ChemCommon.Nacl;
            dialog.ShowName = "氯化钠溶液";
            dialog.gmeRelative = bottle;
            dialog.TiShi.SetActive(false);
            host.Frames(1);

            // Salt water is limited to 0 to 21 %.
            Assert.Equal(0f, dialog.minNongDu);
            Assert.Equal(0.21f, dialog.maxNongDu);

            // An empty field shows the hint and adds nothing.
            dialog.gmeTextZhiLiang.text = "";
            dialog.OnEndZhiLiangTextExit();
            Assert.True(dialog.TiShi.activeSelf);
            Assert.Empty(labBottle.chemContainer.yp);

            // A value over the limit is pulled back to it, slider at the end, nothing added.
            dialog.gmeTextZhiLiang.text = "30";
            dialog.OnEndZhiLiangTextExit();
            Assert.Equal("21", dialog.gmeTextZhiLiang.text);
            Assert.Equal(1f, dialog.gmeSlider.value);
            Assert.Empty(labBottle.chemContainer.yp);

            // 10 % of salt in 90 g of water is 10 g, 10/58.5 mol, put into the bottle; the dialog
            // then closes.
            dialog.gmeTextZhiLiang.text = "10";
            dialog.OnEndZhiLiangTextExit();
            Assert.Equal(10f / 21f, dialog.gmeSlider.value, 4);
            Assert.Single(labBottle.chemContainer.yp);
            Assert.Equal(ChemCommon.Nacl, labBottle.chemContainer.yp[0].symbol);
            Assert.Equal(10f / 58.5f, labBottle.chemContainer.yp_mol[0], 4);
            host.Frames(2);
            Assert.True(dialog == null);
        }
        finally
        {
            ChemCommon.all_yp.Clear();
            ChemCommon.all_yp.AddRange(keep);
        }
    }
}
