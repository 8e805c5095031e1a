/*
 * Runs a settings dialog that edits the shared lab render settings in Lab3D.labSetting, the
 * simulation speed factors in ChemCommon, and the blackboard notes. Start snapshots the current
 * settings and fills every widget from them. Most widget handlers write straight into
 * Lab3D.labSetting and then call RefreshNow, which pushes the values onto the scene lights,
 * quality settings and glass material, so changes show at once. The speed sliders and note texts
 * go back to ChemCommon only in OnOK, while OnCancel puts the snapshot back and reapplies it.
 */
using UnityEngine;
using UnityEngine.UI;

public class _LabSettingDialog_S : MonoBehaviour
{
    /// <summary>
    /// The three content panels for the tabs; the Show*Setting methods keep exactly one of them
    /// active.
    /// </summary>
    public GameObject gmePanelSystemSetting, gmePanelLabSetting, gmePanelBlackboard;

    public GameObject gmeButtonSystemSetting, gmeButtonLabSetting, gmeButtonBlackboard;

    public Toggle isLabRoom;
    public Toggle isHalfSphere;
    public Toggle isPureColor;

    public GameObject gmeBGColor;
    public Slider HJLight;
    public Slider SYLight;
    public Toggle isShadow;
    public Toggle isRefect;

    public Dropdown antiAliasing;

    public GameObject gmeglassColor;
    public Slider glassMetallic;
    public Slider glassSmoothness;
    
    /// <summary>
    /// Copy of Lab3D.labSetting taken in Start, before any widget is filled, so OnCancel can bring
    /// back the values the dialog opened with.
    /// </summary>
    private Color oldGlassColor;
    private LabSetting  oldLabSetting = new LabSetting();


    /// <summary>
    /// Each slider shows its factor on a two-part scale: positions below 10 are tenths and
    /// positions from 10 up are whole units. Start and OnOK convert between the two.
    /// </summary>
    public Slider sliderRunSpeed, sliderRongJieSpeed, sliderQingDaoSpeed, sliderQiPao, sliderFennerelDian;

    public InputField inputFieldText, inputFieldText1, inputFieldText2, inputFieldText3, inputFieldText4, inputFieldText5, inputFieldText6, inputFieldTextNotes;

    public Toggle ToggleIsShowLine;

    /// <summary>
    /// Panels 1 to 6 mark which text's notes inputFieldTextNotes is editing, and OnNotesEndEdit
    /// reads that choice back from them. gmePanelLine follows ToggleIsShowLine.
    /// </summary>
    public GameObject gmePanel1, gmePanel2, gmePanel3, gmePanel4, gmePanel5, gmePanel6, gmePanelLine;


    /// <summary>
    /// Working copy of the notes; edits collect here and reach ChemCommon.chemDiscoveryNotes only
    /// in OnOK.
    /// </summary>
    ChemDiscoveryNotes chemDiscoveryNotes = new ChemDiscoveryNotes();

    void Start()
    {
        ShowSystemSetting();

        // Snapshot is taken before the sliders and toggles below are assigned, so the saved state
        // is the one the dialog opened with.
        oldLabSetting.Copy(Lab3D.labSetting);

        //顶部光源，根据labSetting.fHJLight确定其亮度。
        //顶部光源，根据labSetting.fSYLight确定其亮度。
        HJLight.value = Lab3D.labSetting.fHJLight;
        SYLight.value = Lab3D.labSetting.fSYLight;

        // Factor to slider position: 1 or more maps to factor + 9, less maps to factor × 10. So
        // 0.5 gives 5, 1 gives 10 and 3 gives 12, which OnOK turns back into 0.5, 1 and 3.
        if (ChemCommon.fRunSpeed >= 1f) sliderRunSpeed.value = ChemCommon.fRunSpeed + 9f;
        else sliderRunSpeed.value = ChemCommon.fRunSpeed * 10f;

        if (ChemCommon.fRongJieSpeed >= 1f) sliderRongJieSpeed.value = ChemCommon.fRongJieSpeed + 9f;
        else sliderRongJieSpeed.value = ChemCommon.fRongJieSpeed * 10f;

        if (ChemCommon.fQingDaoSpeed >= 1f) sliderQingDaoSpeed.value = ChemCommon.fQingDaoSpeed + 9f;
        else sliderQingDaoSpeed.value = ChemCommon.fQingDaoSpeed * 10f;


        if (ChemCommon.fFennerelDianRate >= 1f) sliderFennerelDian.value = ChemCommon.fFennerelDianRate + 9f;
        else sliderFennerelDian.value = ChemCommon.fFennerelDianRate * 10f;

        if (ChemCommon.fQiPaoRate >= 1f) sliderQiPao.value = ChemCommon.fQiPaoRate + 9f;
        else sliderQiPao.value = ChemCommon.fQiPaoRate * 10f;






        // Texts and notes are loaded from this local copy, not from ChemCommon directly.
        chemDiscoveryNotes.Copy(ChemCommon.chemDiscoveryNotes);

        // Panel 1 is active at the start, matching the strText1_Notes loaded into
        // inputFieldTextNotes below.
        gmePanel1.SetActive(true);
        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);

        //三块黑板笔记
        inputFieldText.text = chemDiscoveryNotes.strTitle;
        inputFieldText1.text = chemDiscoveryNotes.strText1;
        inputFieldText2.text = chemDiscoveryNotes.strText2;
        inputFieldText3.text = chemDiscoveryNotes.strText3;
        inputFieldText4.text = chemDiscoveryNotes.strText4;

        inputFieldText5.text = chemDiscoveryNotes.strText5;
        inputFieldText6.text = chemDiscoveryNotes.strText6;

        inputFieldTextNotes.text = chemDiscoveryNotes.strText1_Notes;


        //设置显示light
        if (Lab3D.labSetting.isShadow)
        {
            isShadow.isOn = true;
        }
        else
        {
            isShadow.isOn = false;
        }
        

        //设置显示AntiAliasing
        if (Lab3D.labSetting.iAntiAliasing == 0)
        {
            // Dropdown index 0..3 stands for 0, 2, 4 and 8 antialiasing samples. Any other stored
            // value leaves the dropdown where it was.
            antiAliasing.value = 0;
        }
        else if (Lab3D.labSetting.iAntiAliasing == 2)
        {
            antiAliasing.value = 1;
        }
        else if (Lab3D.labSetting.iAntiAliasing == 4)
        {
            antiAliasing.value = 2;
        }
        else if (Lab3D.labSetting.iAntiAliasing == 8)
        {
            antiAliasing.value = 3;
        }


        //设置显示环境
        if(Lab3D.labSetting.strSurrounding == LabSetting.SURROUNDING_LABROOM)
        {
            // The three surrounding toggles are set as a group so exactly one is on. If
            // strSurrounding matches none of the constants, all three keep their scene state.
            isLabRoom.isOn = true;
            isHalfSphere.isOn = false;
            isPureColor.isOn = false;
        }
        else if(Lab3D.labSetting.strSurrounding == LabSetting.SURROUNDING_HALFSPHERE)
        {
            isLabRoom.isOn = false;
            isHalfSphere.isOn = true;
            isPureColor.isOn = false;
        }
        else if (Lab3D.labSetting.strSurrounding == LabSetting.SURROUNDING_PURECOLOR)
        {
            isLabRoom.isOn = false;
            isHalfSphere.isOn = false;
            isPureColor.isOn = true;
        }
        
        // The swatch Image colors also hold the current value, because Update compares them
        // against labSetting every frame.
        gmeBGColor.GetComponent<Image>().color = Lab3D.labSetting.colGB;



        //设置玻璃瓶参数
        gmeglassColor.GetComponent<Image>().color = Lab3D.labSetting.colGlass;
        glassMetallic.value = Lab3D.labSetting.fMetallicGlass;
        glassSmoothness.value = Lab3D.labSetting.fSmoothnessGlass;



        //设置是否显示线条
        if(chemDiscoveryNotes.isShowLine)
        {
            gmePanelLine.SetActive(true);
            ToggleIsShowLine.isOn = true;
        }
        else
        {
            gmePanelLine.SetActive(false);
            ToggleIsShowLine.isOn = false;
        }

        if (Lab3D.labSetting.isRefect)
            isRefect.isOn = true;
        else
            isRefect.isOn = false;
    }

    void Update()
    {
        // Checks for color changes by polling every frame. The color picker opened in
        // SetGlassColor or SetBGColor gets these swatch objects as gmeReturn, so any change to a
        // swatch Image is copied into labSetting here.
        bool isChanged = false;

        //要确认是显示笔记，还是有线的试剂瓶
        if (ToggleIsShowLine.isOn)
        {
            gmePanelLine.SetActive(true);
        }
        else
        {
            gmePanelLine.SetActive(false);
        }

        //确认玻璃瓶颜色是否有改变
        if (Lab3D.labSetting.colGlass != gmeglassColor.GetComponent<Image>().color)
        {
            Lab3D.labSetting.colGlass = gmeglassColor.GetComponent<Image>().color;
            //需要更改瓶子颜色
            isChanged = true;
        }

        //确认白板颜色是否有改变
        if (Lab3D.labSetting.colGB != gmeBGColor.GetComponent<Image>().color)
        {
            Lab3D.labSetting.colGB = gmeBGColor.GetComponent<Image>().color;
            isChanged = true;
        }

        // RefreshNow is called once, even when both colors changed in the same frame.
        if (isChanged)
            RefreshNow();
    }

    //刷新设置
    public void RefreshNow()
    {
        //有一次出现莫名其妙没有找到相应的物体。
        GameObject uiLight = GameObject.Find(Lab3D.STR_COMMONLIGHT);
        // Both light groups are looked up by name on every refresh. When a group is missing, its
        // intensity and shadow updates are skipped and the rest of the refresh still runs.
        GameObject hj = null, sy = null;

        if (uiLight != null)
            hj = Lab3D.GetChildGameObjectByName(uiLight, Lab3D.STR_HJLIGHTS);

        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_DIRECTIONLIGHT).GetComponent<Light>().intensity = 0.6f * Lab3D.labSetting.fHJLight;
        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT).GetComponent<Light>().intensity = 0.9f * Lab3D.labSetting.fHJLight;
        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fHJLight;
        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT2).GetComponent<Light>().intensity = 0.35f * Lab3D.labSetting.fHJLight;
        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT3).GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fHJLight;
        if (hj != null)
            Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT4).GetComponent<Light>().intensity = 0.4f * Lab3D.labSetting.fHJLight;

        // The second group is found with a top-level name search, not under the common light
        // object like hj.
        sy = GameObject.Find(Lab3D.STR_SYLIGHT);

        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_DIRECTIONLIGHT).GetComponent<Light>().intensity = 0.5f * Lab3D.labSetting.fSYLight;
        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT).GetComponent<Light>().intensity = 0.7f * Lab3D.labSetting.fSYLight;
        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().intensity = 0.75f * Lab3D.labSetting.fSYLight;
        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT2).GetComponent<Light>().intensity = 0.35f * Lab3D.labSetting.fSYLight;
        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT3).GetComponent<Light>().intensity = 0.4f * Lab3D.labSetting.fSYLight;
        if (sy != null)
            Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT4).GetComponent<Light>().intensity = 0.2f * Lab3D.labSetting.fSYLight;


        // Shadows switch only on three lights: two spotlights in the hj group and one in the sy
        // group. All other lights keep their shadow mode.
        if (Lab3D.labSetting.isShadow)
        {
            if (hj != null)
                Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT).GetComponent<Light>().shadows = LightShadows.Soft;
            if (hj != null)
                Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().shadows = LightShadows.Soft;
            if (sy != null)
                Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().shadows = LightShadows.Soft;
        }
        else
        {
            if (hj != null)
                Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT).GetComponent<Light>().shadows = LightShadows.None;
            if (hj != null)
                Lab3D.GetChildGameObjectByName(hj, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().shadows = LightShadows.None;
            if (sy != null)
                Lab3D.GetChildGameObjectByName(sy, Lab3D.STR_SPOTLIGHT1).GetComponent<Light>().shadows = LightShadows.None;
        }

        if (Lab3D.labSetting.isRefect)
            QualitySettings.realtimeReflectionProbes = true;
        else
            QualitySettings.realtimeReflectionProbes = false;

        // Values come from the dropdown mapping, so they are 0, 2, 4 or 8.
        QualitySettings.antiAliasing = Lab3D.labSetting.iAntiAliasing;

        // The material asset loaded from Resources is changed in place, so every renderer that
        // shares it shows the new color, metallic and smoothness.
        Material glassMat = Resources.Load(Lab3D.STR_RNATRIUMGLASSMATERIAL, typeof(Material)) as Material;
        glassMat.color = Lab3D.labSetting.colGlass;
        glassMat.SetFloat(Lab3D.STR_METALLIC, Lab3D.labSetting.fMetallicGlass);
        glassMat.SetFloat(Lab3D.STR_SMOOTHNESS, Lab3D.labSetting.fSmoothnessGlass);
    }

    //-----------------------各种事件-------------------

    /*当选择上空间时
     */
    public void OnIsLabClick()
    {
        //设置选中上空间后，刷新灯光设置
        isLabRoom.isOn = true;
        isHalfSphere.isOn = false;
        isPureColor.isOn = false;

        // Only the surrounding name is stored. RefreshNow reapplies lights, quality settings and
        // glass, and does not read strSurrounding.
        Lab3D.labSetting.strSurrounding = LabSetting.SURROUNDING_LABROOM;

        RefreshNow();
    }

    /*当选择半球时
     */
    public void OnHalfSphereClick()
    {
        //设置半球
        isLabRoom.isOn = false;
        isHalfSphere.isOn = true;
        isPureColor.isOn = false;

        Lab3D.labSetting.strSurrounding = LabSetting.SURROUNDING_HALFSPHERE;

        RefreshNow();
    }

    /*当选择纯色时
     */
    public void OnPureColorClick()
    {
        //设置纯色
        isLabRoom.isOn = false;
        isHalfSphere.isOn = false;
        isPureColor.isOn = true;

        Lab3D.labSetting.strSurrounding = LabSetting.SURROUNDING_PURECOLOR;

        RefreshNow();
    }

    public void OnHJLightValueChanged()
    {
        // Slider values are stored unscaled. The per-light weights are applied in RefreshNow.
        Lab3D.labSetting.fHJLight = HJLight.value;
        RefreshNow();
    }

    public void OnSYLightValueChanged()
    {
        Lab3D.labSetting.fSYLight = SYLight.value;
        RefreshNow();
    }

    //------------点击按钮
    public void OnCancel()
    {
        // Puts the snapshot object itself back in place as the global settings, then reapplies it.
        // The note and speed edits were never written to ChemCommon, so nothing else needs
        // undoing.
        Lab3D.labSetting = oldLabSetting;
        RefreshNow();
        // Destroy takes effect only at the end of the frame, so disabling first stops Update from
        // running again on this dialog in the meantime.
        this.enabled = false;
        GameObject.Destroy(this.gameObject);
    }

    /// <summary>
    /// The blackboard object is looked up before the notes are saved and is refreshed only if it
    /// exists.
    /// </summary>
    public void OnOK()
    {
        //确定全局参数
        GameObject gme = GameObject.Find(Lab3D.CONST_NAMESPACE + "._ChemProperty");


        //确定笔记本参数
        chemDiscoveryNotes.strText3 = inputFieldText3.text;

        chemDiscoveryNotes.strText1 = inputFieldText1.text;
        chemDiscoveryNotes.strText2 = inputFieldText2.text;
        chemDiscoveryNotes.strText5 = inputFieldText5.text;
        chemDiscoveryNotes.strText6 = inputFieldText6.text;
        chemDiscoveryNotes.strText4 = inputFieldText4.text;

        chemDiscoveryNotes.strTitle = inputFieldText.text;

        if (ToggleIsShowLine.isOn) chemDiscoveryNotes.isShowLine = true;
        else chemDiscoveryNotes.isShowLine = false;


        // Copies the finished notes into the shared ChemCommon copy, which the blackboard's
        // Refresh can then read.
        ChemCommon.chemDiscoveryNotes.Copy(chemDiscoveryNotes);
        if (gme != null)
            gme.GetComponent<_PlaneBlackboard_Discovery_S>().Refresh();


        //滑块参数
        if (sliderRunSpeed.value >= 10f) ChemCommon.fRunSpeed = sliderRunSpeed.value - 9f;
        else ChemCommon.fRunSpeed = sliderRunSpeed.value / 10f;

        if (sliderRongJieSpeed.value >= 10f) ChemCommon.fRongJieSpeed = sliderRongJieSpeed.value - 9f;
        else ChemCommon.fRongJieSpeed = sliderRongJieSpeed.value / 10f;

        if (sliderQingDaoSpeed.value >= 10f) ChemCommon.fQingDaoSpeed = sliderQingDaoSpeed.value - 9f;
        else ChemCommon.fQingDaoSpeed = sliderQingDaoSpeed.value / 10f;


        if (sliderFennerelDian.value >= 10f) ChemCommon.fFennerelDianRate = sliderFennerelDian.value - 9f;
        else ChemCommon.fFennerelDianRate = sliderFennerelDian.value / 10f;

        if (sliderQiPao.value >= 10f) ChemCommon.fQiPaoRate = sliderQiPao.value - 9f;
        else ChemCommon.fQiPaoRate = sliderQiPao.value / 10f;


        // Render settings were already written to Lab3D.labSetting by the widget handlers. This
        // call applies them once more before the dialog closes.
        RefreshNow();

        //关闭对话框
        GameObject.Destroy(this.gameObject);
    }

    public void OnIsShadowChanged()
    {
        // Copies the toggle state straight into labSetting. RefreshNow then switches the three
        // shadow-capable lights.
        if (isShadow.isOn)
            Lab3D.labSetting.isShadow = true;
        else
            Lab3D.labSetting.isShadow = false;

        RefreshNow();
    }

    public void OnIsRefectChanged()
    {
        if (isRefect.isOn)
            Lab3D.labSetting.isRefect = true;
        else
            Lab3D.labSetting.isRefect = false;

        RefreshNow();
    }

    public void OnDropdownAntiAliasingChanged()
    {
        // Inverse of the mapping in Start: index 0, 1, 2 or 3 becomes 0, 2, 4 or 8 samples. Any
        // other index keeps the previous value, and it is still reapplied.
        if (antiAliasing.value == 0)
        {
            Lab3D.labSetting.iAntiAliasing = 0;
        }
        else if (antiAliasing.value == 1)
        {
            Lab3D.labSetting.iAntiAliasing = 2;
        }
        else if (antiAliasing.value == 2)
        {
            Lab3D.labSetting.iAntiAliasing = 4;
        }
        else if (antiAliasing.value == 3)
        {
            Lab3D.labSetting.iAntiAliasing = 8;
        }

        RefreshNow();
    }

    public void OnGlassMetallicValueChanged()
    {
        // Stored in labSetting and set on the shared glass material by RefreshNow.
        Lab3D.labSetting.fMetallicGlass = glassMetallic.value;

        RefreshNow();
    }

    public void OnGlassSmoothnessValueChanged()
    {
        Lab3D.labSetting.fSmoothnessGlass = glassSmoothness.value;

        RefreshNow();
    }

    //---系装选择相应的设置----
    public void SetGlassColor()
    {
        // The picker is placed under a panel found by a fixed scene path and handed the swatch as
        // gmeReturn. The glass color changes later through Update's polling.
        GameObject gmePanel = GameObject.Find("CrazyCar/Canvas/gmePanelSetting");

        Rect r = gmePanel.GetComponent<RectTransform>().rect;

        // Created at the screen center. SetParent keeps the world transform, so the local scale is
        // reset to 1 afterwards.
        GameObject colorPicker = Instantiate(Resources.Load("DllPrefabs/ColorSetting_S"), new Vector3(Screen.width / 2, Screen.height / 2, 0), Quaternion.identity) as GameObject;
        colorPicker.transform.SetParent(gmePanel.transform);
        colorPicker.transform.localScale = new Vector3(1, 1, 1);
        // The picker starts from the swatch's current color.
        colorPicker.GetComponent<_ColorSetting_S>().color = gmeglassColor.GetComponent<Image>().color;
        colorPicker.GetComponent<_ColorSetting_S>().gmeReturn = gmeglassColor;
    }
    public void SetBGColor()
    {
        GameObject gmePanel = GameObject.Find("CrazyCar/Canvas/gmePanelSetting");

        Rect r = gmePanel.GetComponent<RectTransform>().rect;

        // Same as SetGlassColor but aimed at the background swatch, which Update copies into
        // labSetting.colGB.
        GameObject colorPicker = Instantiate(Resources.Load("DllPrefabs/ColorSetting_S"), new Vector3(Screen.width / 2, Screen.height / 2, 0), Quaternion.identity) as GameObject;
        colorPicker.transform.SetParent(gmePanel.transform);
        colorPicker.transform.localScale = new Vector3(1, 1, 1);
        colorPicker.GetComponent<_ColorSetting_S>().color = gmeBGColor.GetComponent<Image>().color;
        colorPicker.GetComponent<_ColorSetting_S>().gmeReturn = gmeBGColor;
    }

    public void ShowSystemSetting()
    {
        gmePanelSystemSetting.SetActive(true);
        gmePanelLabSetting.SetActive(false);
        gmePanelBlackboard.SetActive(false);

        // ColorBlock is a struct, so it is read, changed and assigned back. The same copy, with
        // normalColor set to white, is then given to the other two buttons, so they take on the
        // active button's other color states.
        ColorBlock cb = gmeButtonSystemSetting.GetComponent<Button>().colors;
        cb.normalColor = Lab3D.colorOrangeButton;
        gmeButtonSystemSetting.GetComponent<Button>().colors = cb;

        cb.normalColor = Color.white;
        gmeButtonLabSetting.GetComponent<Button>().colors = cb;

        gmeButtonBlackboard.GetComponent<Button>().colors = cb;
    }

    public void ShowLabSetting()
    {
        gmePanelSystemSetting.SetActive(false);
        gmePanelLabSetting.SetActive(true);
        gmePanelBlackboard.SetActive(false);

        // Same highlighting pattern as ShowSystemSetting: the active tab's button is orange and
        // the other two are white.
        ColorBlock cb = gmeButtonLabSetting.GetComponent<Button>().colors;
        cb.normalColor = Lab3D.colorOrangeButton;
        gmeButtonLabSetting.GetComponent<Button>().colors = cb;

        cb.normalColor = Color.white;
        gmeButtonSystemSetting.GetComponent<Button>().colors = cb;

        gmeButtonBlackboard.GetComponent<Button>().colors = cb;
    
    }

    public void ShowBlackboardSetting()
    {
        gmePanelSystemSetting.SetActive(false);
        gmePanelLabSetting.SetActive(false);
        gmePanelBlackboard.SetActive(true);

        // The blackboard tab's button turns orange and the other two take the white copy.
        ColorBlock cb = gmeButtonBlackboard.GetComponent<Button>().colors;
        cb.normalColor = Lab3D.colorOrangeButton;
        gmeButtonBlackboard.GetComponent<Button>().colors = cb;

        cb.normalColor = Color.white;
        gmeButtonSystemSetting.GetComponent<Button>().colors = cb;

        gmeButtonLabSetting.GetComponent<Button>().colors = cb;
    }



    public void OnInputFieldText1Down()
    {
        // Activates only panel 1 so OnNotesEndEdit knows which notes slot the shared notes field
        // belongs to. Then it loads that slot's text.
        gmePanel2.SetActive(false);        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);        gmePanel1.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText1_Notes;
    }
    public void OnInputFieldText2Down()
    {
        // Same pattern for text 2. The other OnInputFieldText*Down handlers do the same for their
        // own index.
        gmePanel1.SetActive(false);        gmePanel3.SetActive(false);
        gmePanel4.SetActive(false);        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);        gmePanel2.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText2_Notes;
    }
    public void OnInputFieldText3Down()
    {
        gmePanel1.SetActive(false);        gmePanel2.SetActive(false);
        gmePanel4.SetActive(false);        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);        gmePanel3.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText3_Notes;
    }
    public void OnInputFieldText4Down()
    {
        gmePanel1.SetActive(false);        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);        gmePanel5.SetActive(false);
        gmePanel6.SetActive(false);        gmePanel4.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText4_Notes;
    }
    public void OnInputFieldText5Down()
    {
        gmePanel1.SetActive(false);        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);        gmePanel4.SetActive(false);
        gmePanel6.SetActive(false);        gmePanel5.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText5_Notes;
    }
    public void OnInputFieldText6Down()
    {
        gmePanel1.SetActive(false);        gmePanel2.SetActive(false);
        gmePanel3.SetActive(false);        gmePanel4.SetActive(false);
        gmePanel5.SetActive(false);        gmePanel6.SetActive(true);

        inputFieldTextNotes.text = chemDiscoveryNotes.strText6_Notes;
    }

    //当输入结束的时候
    public void OnNotesEndEdit()
    {
        // Saves the notes field into the slot of the first active panel it finds. With no panel
        // active, nothing is saved.
        if(gmePanel1.activeSelf)        chemDiscoveryNotes.strText1_Notes = inputFieldTextNotes.text;
        else if (gmePanel2.activeSelf)  chemDiscoveryNotes.strText2_Notes = inputFieldTextNotes.text;
        else if (gmePanel3.activeSelf)  chemDiscoveryNotes.strText3_Notes = inputFieldTextNotes.text;
        else if (gmePanel4.activeSelf)  chemDiscoveryNotes.strText4_Notes = inputFieldTextNotes.text;
        else if (gmePanel5.activeSelf)  chemDiscoveryNotes.strText5_Notes = inputFieldTextNotes.text;
        else if (gmePanel6.activeSelf)  chemDiscoveryNotes.strText6_Notes = inputFieldTextNotes.text;
    }
}
