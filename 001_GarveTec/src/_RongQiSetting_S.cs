/*
 * Builds a settings dialog for the lab object last selected in Lab3D, and edits a working copy of
 * its chemistry container before writing it back. Awake clones the object's container, merges in
 * the amounts from its son container and sorts the entries by yp_mol, largest first. Start fills
 * the name, text and reaction controls and rebuilds the yp and fcs tables. The Add, Delete and
 * Refresh methods edit those tables against the same working copy. OnApply checks the name, copies
 * the copy back onto the object and zeroes the son's amounts. Global play/edit station values are
 * changed in Start and restored in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;

public class _RongQiSetting_S : MonoBehaviour
{
    /// <summary>
    /// Tab panels and their tab buttons. Exactly one panel is active at a time, and its button is
    /// tinted orange by the ShowPanel methods.
    /// </summary>
    public GameObject gmePanelBase;

    public GameObject gmeBaseButton;
    public GameObject gmePanelChemContainer;
    public GameObject gmeChemContainerButton;

    public GameObject gmePanelChemReactant;
    public GameObject gmeChemReactantButton;

    /// <summary>
    /// Column header of the fcs table. Update keeps its x tied to the fcs content so the header
    /// follows horizontal scrolling.
    /// </summary>
    public GameObject gmePanelTableTitleFCS;

    /// <summary>
    /// Content objects whose children are the table rows. They are emptied and rebuilt by RefreshYP
    /// and RefreshFCS and resized at 19 units per row.
    /// </summary>
    public GameObject gmeTableContentYP;
    public GameObject gmeTableContentFCS;

    /// <summary>
    /// Scrollbars moved by the mouse wheel in Update, one row's share per notch.
    /// </summary>
    public GameObject gmeScrollbarVerticalYP;
    public GameObject gmeScrollbarVerticalFCS;

    /// <summary>
    /// Rows currently selected in each table. They are set to the highlighted row by the Refresh
    /// methods, and DeleteYP / DeleteFCS remove them and move to a neighbour.
    /// </summary>
    public GameObject currentLineYP;
    public GameObject currentLineFCS;

    public InputField ShowNameInputField;
    public InputField textInputField;

    public Toggle toggleIsTextShadow;

    public GameObject gmePanelTextColor;

    public Slider sliderTextFontSize;

    public Toggle toggleIsAuto;
    public Toggle toggleIsManual;

    public Toggle toggleIsHydronium;
    public Toggle toggleIsDissolve;
    public Slider sliderSpeed;

    /// <summary>
    /// Lab object being edited. It is found by Lab3D.lastSelectedGmeObjName in Awake and looked up
    /// again in Start.
    /// </summary>
    LabObjectChem labObj;
    /// <summary>
    /// Working copy that every table and add panel edits. Changes reach labObj.chemContainer only
    /// through OnApply.
    /// </summary>
    public ChemContainer chemContainer;

    /// <summary>
    /// Row counts from the last refresh. Update uses them to size one mouse-wheel step as 1 / count
    /// of the scrollbar range.
    /// </summary>
    int iRowCountYP, iRowCountFCS;

    /// <summary>
    /// Value of Lab3D.iPlayStation saved in Start and written back in OnDisable.
    /// </summary>
    int iPlayStation;
    /// <summary>
    /// Arrow sprite that RefreshFCS puts on each row when ChemCommon.FcsStyle is 2.
    /// </summary>
    public Sprite JianTou;
    void Awake()
    {
        // Renames the dialog object so it can be found by this fixed name.
        gameObject.name = "化学仪器设置";

        labObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (labObj != null)
        {
            // A fresh container filled by Copy, so edits in the dialog do not touch the lab object
            // until OnApply copies back.
            chemContainer = new ChemContainer();
            chemContainer.Copy(labObj.chemContainer);

            // A son container's contents are shown merged into this one. OnApply later zeroes the
            // son's amounts, so the merged totals are not counted twice.
            if (labObj.chemContainer.sonLabObj != null)
            {
                ChemContainer chemContainerSon = labObj.chemContainer.sonLabObj.chemContainer;

                int k;
                for (k = 0; k < chemContainerSon.yp.Count; k++)
                {
                    // GetYPIndex returns -1 when the symbol is not yet in the copy. A matching
                    // symbol sums zhiliang, tiji and mol into the existing slot.
                    int index = chemContainer.GetYPIndex(chemContainerSon.yp[k].symbol);
                    if (index != -1)
                    {
                        chemContainer.yp_zhiliang[index] += chemContainerSon.yp_zhiliang[k];
                        chemContainer.yp_tiji[index] += chemContainerSon.yp_tiji[k];
                        chemContainer.yp_mol[index] += chemContainerSon.yp_mol[k];
                    }
                    else
                    {
                        // The new entry goes to the end of yp. The parallel arrays are then
                        // written at index yp.Count - 1, so they must already have room for that
                        // slot.
                        chemContainer.yp.Add(chemContainerSon.yp[k]);

                        chemContainer.yp_zhiliang[chemContainer.yp.Count - 1] += chemContainerSon.yp_zhiliang[k];
                        chemContainer.yp_tiji[chemContainer.yp.Count - 1] += chemContainerSon.yp_tiji[k];
                        chemContainer.yp_mol[chemContainer.yp.Count - 1] += chemContainerSon.yp_mol[k];
                    }
                }
            }


            // Bubble sort by yp_mol, descending. Every parallel array is swapped along with yp so
            // each index still describes the same entry. Example with mols [0.5, 2, 1]: pass j=0
            // swaps at i=0 to [2, 0.5, 1], then at i=1 to [2, 1, 0.5]; pass j=1 makes no swap.
            // Equal mols are never swapped, so their order stays.
            int i, j;
            for (j = 0; j < chemContainer.yp.Count - 1; j++)
                for (i = 0; i < chemContainer.yp.Count - 1 - j; i++)
                    if (chemContainer.yp_mol[i] < chemContainer.yp_mol[i + 1])
                    {
                        ChemYP temp2 = chemContainer.yp[i + 1];

                        chemContainer.yp[i + 1] = chemContainer.yp[i];
                        chemContainer.yp[i] = temp2;



                        float temp1 = chemContainer.yp_mol[i + 1];

                        chemContainer.yp_mol[i + 1] = chemContainer.yp_mol[i];
                        chemContainer.yp_mol[i] = temp1;



                        temp1 = chemContainer.yp_tiji[i + 1];

                        chemContainer.yp_tiji[i + 1] = chemContainer.yp_tiji[i];
                        chemContainer.yp_tiji[i] = temp1;



                        temp1 = chemContainer.yp_zhiliang[i + 1];

                        chemContainer.yp_zhiliang[i + 1] = chemContainer.yp_zhiliang[i];
                        chemContainer.yp_zhiliang[i] = temp1;






                        // The chendian arrays are kept in step with the yp order as well.
                        temp1 = chemContainer.chendian_mol[i + 1];

                        chemContainer.chendian_mol[i + 1] = chemContainer.chendian_mol[i];
                        chemContainer.chendian_mol[i] = temp1;


                        temp1 = chemContainer.chendian_mol_add[i + 1];

                        chemContainer.chendian_mol_add[i + 1] = chemContainer.chendian_mol_add[i];
                        chemContainer.chendian_mol_add[i] = temp1;


                        temp1 = chemContainer.chendian_mol_reduce[i + 1];

                        chemContainer.chendian_mol_reduce[i + 1] = chemContainer.chendian_mol_reduce[i];
                        chemContainer.chendian_mol_reduce[i] = temp1;






                        // The string arrays yp_mol_bl and yp_zhiliang_bl travel with their rows.
                        string temps = chemContainer.yp_mol_bl[i + 1];

                        chemContainer.yp_mol_bl[i + 1] = chemContainer.yp_mol_bl[i];
                        chemContainer.yp_mol_bl[i] = temps;




                        temps = chemContainer.yp_zhiliang_bl[i + 1];

                        chemContainer.yp_zhiliang_bl[i + 1] = chemContainer.yp_zhiliang_bl[i];
                        chemContainer.yp_zhiliang_bl[i] = temps;




                        // iType is the last parallel array swapped. Any new per-entry array would
                        // need the same swap here to stay aligned.
                        int tempi = chemContainer.iType[i + 1];

                        chemContainer.iType[i + 1] = chemContainer.iType[i];
                        chemContainer.iType[i] = tempi;
                    }
        }
    }
    void Start()
    {
        // Saves the global play station and switches it from 1 to 2 while the dialog is open.
        // OnDisable puts the saved value back and sets iEditStation to 1.
        iPlayStation = Lab3D.iPlayStation;
        if (Lab3D.iPlayStation == 1)
        {
            Lab3D.iPlayStation = 2;
        }

        Lab3D.iEditStation = 0;

        // Opens on the base tab each time.
        ShowPanelBase();


        // Looks the lab object up again by name in Lab3D.labObjs. If it is missing, nothing is
        // filled in and the tables are not built.
        foreach (LabObject labo in Lab3D.labObjs)
            if (labo.name == Lab3D.lastSelectedGmeObjName)
            {
                labObj = labo as LabObjectChem;

                break;
            }

        if (labObj == null)
            return;

        ShowNameInputField.text = labObj.showName;

        textInputField.text = labObj.textString;

        toggleIsTextShadow.isOn = labObj.isTextShadow;

        gmePanelTextColor.GetComponent<Image>().color = labObj.textColor;

        // The slider holds textSize divided by 100, and OnApply multiplies it back. For example, a
        // textSize of 36 shows as 0.36.
        sliderTextFontSize.value = labObj.textSize / 100f;


        // 液体
        //////////////////////////////////////////////////////
        if(chemContainer.isAutoFanYing)
        {
            // The auto and manual toggles are kept as a pair with exactly one on. The same rule is
            // enforced by OnIsAutoClick and OnIsManualClick.
            toggleIsAuto.isOn = true;
            toggleIsManual.isOn = false;
        }
        else
        {
            toggleIsAuto.isOn = false;
            toggleIsManual.isOn = true;
        }
        /////////////////////////////////////////////////////

        toggleIsHydronium.isOn = chemContainer.isHydrogenion;
        // The reaction flags and speed come from the working copy, not from labObj, so they
        // include any merge done in Awake.
        toggleIsDissolve.isOn = chemContainer.isDissolving;

        sliderSpeed.value = chemContainer.fanYingSpeed;

        // An empty type highlights the first row of each table and leaves both at the top.
        RefreshYP(string.Empty);
        RefreshFCS(string.Empty);
    }

    void OnDisable()
    {
        Lab3D.iPlayStation = iPlayStation;

        Lab3D.iEditStation = 1;
    }
    // Update is called once per frame
    void Update()
    {
        // While the fcs tab is open, the fcs header x is pinned 239 units left of the content x so
        // it scrolls sideways with the rows. The z of 1 under "ShowModelYP" and 0 otherwise
        // follows the same pattern the tables use.
        if (gmePanelChemReactant.activeSelf)
        {
            if (Lab3D.showModel == "ShowModelYP")
            {
                gmePanelTableTitleFCS.transform.localPosition = new Vector3(gmeTableContentFCS.transform.localPosition.x - 239, gmePanelTableTitleFCS.transform.localPosition.y, 1);
            }
            else
            {
                gmePanelTableTitleFCS.transform.localPosition = new Vector3(gmeTableContentFCS.transform.localPosition.x - 239, gmePanelTableTitleFCS.transform.localPosition.y, 0);
            }
        }


        // Each wheel notch moves the active table's scrollbar by one row's fraction. For example,
        // with 20 rows the scrollbar moves by 0.05.
        float fScroll = Input.GetAxis("Mouse ScrollWheel");
        if (gmePanelChemContainer.activeSelf)
        {
            if (fScroll > 0)
            {
                gmeScrollbarVerticalYP.GetComponent<Scrollbar>().value += 1f / iRowCountYP;
            }
            else if (fScroll < 0)
            {
                gmeScrollbarVerticalYP.GetComponent<Scrollbar>().value -= 1f / iRowCountYP;
            }
        }
        else if (gmePanelChemReactant.activeSelf)
        {
            if (fScroll > 0)
            {
                gmeScrollbarVerticalFCS.GetComponent<Scrollbar>().value += 1f / iRowCountFCS;
            }
            else if (fScroll < 0)
            {
                gmeScrollbarVerticalFCS.GetComponent<Scrollbar>().value -= 1f / iRowCountFCS;
            }
        }
    }

    /// <summary>
    /// Shows the base panel and hides the other two. The tab highlight works the same way in all
    /// three ShowPanel methods.
    /// </summary>
    public void ShowPanelBase()
    {
        gmePanelBase.SetActive(true);
        gmePanelChemContainer.SetActive(false);
        gmePanelChemReactant.SetActive(false);

        // ColorBlock is a struct, so it is copied, edited and assigned back. Only normalColor
        // differs between the chosen tab (orange) and the others (white).
        ColorBlock colorBlock = gmeBaseButton.GetComponent<Button>().colors;

        colorBlock.normalColor = Lab3D.colorOrangeButton;
        gmeBaseButton.GetComponent<Button>().colors = colorBlock;

        colorBlock.normalColor = Color.white;
        gmeChemContainerButton.GetComponent<Button>().colors = colorBlock;
        gmeChemReactantButton.GetComponent<Button>().colors = colorBlock;
    }

    public void ShowPanelChemContainer()
    {
        gmePanelBase.SetActive(false);
        gmePanelChemContainer.SetActive(true);
        gmePanelChemReactant.SetActive(false);

        ColorBlock colorBlock = gmeChemContainerButton.GetComponent<Button>().colors;

        colorBlock.normalColor = Lab3D.colorOrangeButton;
        gmeChemContainerButton.GetComponent<Button>().colors = colorBlock;

        colorBlock.normalColor = Color.white;
        gmeBaseButton.GetComponent<Button>().colors = colorBlock;
        gmeChemReactantButton.GetComponent<Button>().colors = colorBlock;
    }

    public void ShowPanelChemReactant()
    {
        gmePanelBase.SetActive(false);
        gmePanelChemContainer.SetActive(false);
        gmePanelChemReactant.SetActive(true);

        ColorBlock colorBlock = gmeChemReactantButton.GetComponent<Button>().colors;

        colorBlock.normalColor = Lab3D.colorOrangeButton;
        gmeChemReactantButton.GetComponent<Button>().colors = colorBlock;

        colorBlock.normalColor = Color.white;
        gmeBaseButton.GetComponent<Button>().colors = colorBlock;
        gmeChemContainerButton.GetComponent<Button>().colors = colorBlock;
    }

    /// <summary>
    /// Opens a color picker over the dialog. The picker starts from the current swatch color and
    /// receives the swatch object as gmeReturn.
    /// </summary>
    public void SetTextColor()
    {
        GameObject gmeChildColor;
        gmeChildColor = null;

        // The picker's parent is "ChemObj" in "3D" mode and "Left" in "科普" mode. For any other
        // mode no parent is found.
        if (Lab3D.LabModel == "3D")
        {
            gmeChildColor = GameObject.Find("ChemObj");
        }
        else if (Lab3D.LabModel == "科普")
        {
            gmeChildColor = GameObject.Find("Left");
        }

        Rect rect = gmeChildColor.GetComponent<RectTransform>().rect;

        Vector3 pos = Vector3.zero;
        // Under "ShowModelYP" the picker is placed at screen centre. For the other two show models
        // it is placed at the parent's position.
        if (Lab3D.showModel == "ShowModelYP")
        {
            pos = new Vector3(Screen.width / 2, Screen.height / 2);
        }
        else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
        {
            pos = new Vector3(gmeChildColor.transform.position.x, gmeChildColor.transform.position.y, 0);
        }


        GameObject gmeNew = GameObject.Instantiate(Resources.Load("ColorSetting/Panel_ColorPicker"),
            pos, Quaternion.identity) as GameObject;


        // SetParent keeps the world position given to Instantiate. The scale is then reset to 1 so
        // the picker is not resized by the parent.
        gmeNew.transform.SetParent(gmeChildColor.transform);
        gmeNew.transform.localScale = new Vector3(1f, 1f, 1f);
        gmeNew.GetComponent<_ColorSetting_S>().color = gmePanelTextColor.GetComponent<Image>().color;
        gmeNew.GetComponent<_ColorSetting_S>().gmeReturn = gmePanelTextColor;
    }

    ////////////////////////////////////////////////////////

    public void OnApplyClick()
    {
        OnApply();
    }
    /// <summary>
    /// Checks the name and then commits every field. It returns false at the first failed check,
    /// after showing a message box tied to the name field and refocusing it, and nothing is written
    /// in that case. It returns true after the container is copied back.
    /// </summary>
    public bool OnApply()
    {
        // The empty check runs on the raw text, before Trim.
        if (ShowNameInputField.text == string.Empty)
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为空。", 0, ShowNameInputField);
            return false;
        }

        ShowNameInputField.text = ShowNameInputField.text.Trim();

        // Names may not start with any of these reserved words. The Contains checks below cover
        // further reserved words anywhere in the name.
        if (ShowNameInputField.text.StartsWith("烧杯"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为烧杯开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.StartsWith("集气瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为集气瓶开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.StartsWith("试管"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为试管开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.StartsWith("锥形瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为锥形瓶开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.StartsWith("平底烧瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为平底烧瓶开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.StartsWith("量筒"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能为量筒开头。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }

        ///////////////////////////////////////////////////

        if (ShowNameInputField.text.Contains("量筒"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含量筒字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("缓冲器"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含缓冲器字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("分离器"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含分离器字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("干燥器"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含干燥器字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("搅拌器"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含搅拌器字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }


        /////////////////////////////////////////////////////////

        if (ShowNameInputField.text.Contains("锥形瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含锥形瓶字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("平底烧瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含平底烧瓶字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("集气瓶"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含集气瓶字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }


        ////////////////////////////////////////////////////////

        if (ShowNameInputField.text.Contains("试管"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含试管字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("加热器"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含加热器字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }
        else if (ShowNameInputField.text.Contains("加热板"))
        {
            Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能包含加热板字符。", 0, ShowNameInputField);
            ShowNameInputField.ActivateInputField();
            return false;
        }


        //////////////////////////////////////////////////

        int i;
        // Names must be unique among all lab objects. The object being edited is skipped so it can
        // keep its own name.
        for (i = 0; i < Lab3D.labObjs.Count; i++)
            if (Lab3D.labObjs[i].Equals(labObj))
            {
                continue;
            }
            else if (ShowNameInputField.text == Lab3D.labObjs[i].showName)
            {
                Lab3D.ShowMessageBox("操作提示", "实验仪器名称不能相同。", 0, ShowNameInputField);
                ShowNameInputField.ActivateInputField();
                return false;
            }


        // Writing starts only after every check has passed. The slider value is scaled back by 100
        // to get the font size.
        labObj.showName = ShowNameInputField.text;
        labObj.textString = textInputField.text;
        labObj.isTextShadow = toggleIsTextShadow.isOn;
        labObj.textColor = gmePanelTextColor.GetComponent<Image>().color;
        labObj.textSize = sliderTextFontSize.value * 100f;

        // The reaction settings go into the working copy first and reach the lab object through
        // the Copy call below.
        chemContainer.isAutoFanYing = toggleIsAuto.isOn;
        chemContainer.isHydrogenion = toggleIsHydronium.isOn;
        chemContainer.isDissolving = toggleIsDissolve.isOn;
        chemContainer.fanYingSpeed = sliderSpeed.value;

        // The son's amounts were merged into the copy in Awake, so they are zeroed here. Otherwise
        // the parent and the son would both hold the same quantities.
        if (labObj.chemContainer.sonLabObj != null)
        {
            ChemContainer chemContainerChild = labObj.chemContainer.sonLabObj.chemContainer;

            for (i = 0; i < chemContainerChild.yp.Count; i++)
            {
                chemContainerChild.yp_zhiliang[i] = 0f;
                chemContainerChild.yp_tiji[i] = 0f;
                chemContainerChild.yp_mol[i] = 0f;
            }
        }

        // Copies the edited container onto the lab object, then has LabRongQi update it with a
        // time step of 0.
        labObj.chemContainer.Copy(chemContainer);

        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);

        return true;
    }



    /// <summary>
    /// Closes the dialog only when OnApply succeeds. Destroying the object triggers OnDisable,
    /// which restores the station values.
    /// </summary>
    public void OnOK()
    {
        if (OnApply() == true)
            Destroy(gameObject);
    }
    /////////////////////////////////////////////////////////////////////////////
    public void OnIsAutoClick()
    {
        if (toggleIsAuto.isOn)
        {
            toggleIsManual.isOn = false;
        }
        else
        {
            toggleIsManual.isOn = true;
        }
    }

    /// <summary>
    /// The mirror of OnIsAutoClick: the auto toggle always ends up opposite to manual.
    /// </summary>
    public void OnIsManualClick()
    {
        if (toggleIsManual.isOn == false)
        {
            toggleIsAuto.isOn = true;
        }
        else
        {
            toggleIsAuto.isOn = false;
        }
    }



    /////////////////////
    public void AddYP()
    {
        GameObject gme;
        gme = GameObject.Instantiate(Resources.Load("RongQiSetting/Panel_ChemYPInRongQiSetting"),
            new Vector3(0, 0, 0), Quaternion.identity) as GameObject;


        GameObject gme2;


        if (Lab3D.LabModel == "3D")
        {
            gme2 = GameObject.Find("ChemObj");

            gme.transform.SetParent(gme2.transform);
            gme.transform.localScale = new Vector3(1f, 1f, 1f);

            // Offsets the panel left by half its width and down by half the height difference. For
            // example, a 400×300 panel in a 600-high parent gets (-200, -150). The z is then set
            // to 0.
            gme.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gme.GetComponent<RectTransform>().rect.width / 2, -(gme2.GetComponent<RectTransform>().rect.height - gme.GetComponent<RectTransform>().rect.height) / 2);

            gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
        }
        else if (Lab3D.LabModel == "科普")
        {
            gme2 = GameObject.Find("Left");

            gme.transform.SetParent(gme2.transform);

            gme.transform.localScale = new Vector3(1f, 1f, 1f);
            gme.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gme.GetComponent<RectTransform>().rect.width / 2, -(gme2.GetComponent<RectTransform>().rect.height - gme.GetComponent<RectTransform>().rect.height) / 2);

            gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
        }



        gme.GetComponent<_PanelAddChemical_S>().gmeParent = gameObject;


        // The same ChemContainer object, not a clone, is passed to the panel.
        gme.GetComponent<_PanelAddChemical_S>().tmpChemContainer = chemContainer;
    }

    /// <summary>
    /// Same as AddYP, but opens the fcs panel and hands it the working copy as chemContainer.
    /// </summary>
    public void AddFCS()
    {
        GameObject gme;
        gme = GameObject.Instantiate(Resources.Load("RongQiSetting/Panel_ChemFCSInRongQiSetting"),
            new Vector3(0, 0, 0), Quaternion.identity) as GameObject;


        GameObject gme2;

        if (Lab3D.LabModel == "3D")
        {
            gme2 = GameObject.Find("ChemObj");

            gme.transform.SetParent(gme2.transform);
            gme.transform.localScale = new Vector3(1f, 1f, 1f);

            gme.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gme.GetComponent<RectTransform>().rect.width / 2, -(gme2.GetComponent<RectTransform>().rect.height - gme.GetComponent<RectTransform>().rect.height) / 2);

            gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
        }
        else if (Lab3D.LabModel == "科普")
        {
            gme2 = GameObject.Find("Left");

            gme.transform.SetParent(gme2.transform);

            gme.transform.localScale = new Vector3(1f, 1f, 1f);
            gme.GetComponent<RectTransform>().anchoredPosition = new Vector2(-gme.GetComponent<RectTransform>().rect.width / 2, -(gme2.GetComponent<RectTransform>().rect.height - gme.GetComponent<RectTransform>().rect.height) / 2);

            gme.transform.localPosition = new Vector3(gme.transform.localPosition.x, gme.transform.localPosition.y, 0);
        }

        gme.GetComponent<_PanelAddFCS_S>().gmeParent = gameObject;


        gme.GetComponent<_PanelAddFCS_S>().chemContainer = chemContainer;
    }

    //////////////////////////////////


    public void DeleteYP()
    {
        if (currentLineYP != null)
        {
            string symbol;
            symbol = currentLineYP.name;

            int i;
            int iDeleted = 0;
            for (i = 0; i < chemContainer.yp.Count; i++)
                if (symbol == chemContainer.yp[i].symbol)
                {
                    // iDeleted keeps the index of the removed entry so the row that moved into its
                    // place can be selected next.
                    chemContainer.yp.RemoveAt(i);

                    iDeleted = i;
                }


            // The row is destroyed immediately so the child search below cannot find it.
            DestroyImmediate(currentLineYP);


            if (chemContainer.yp.Count > 0)
            {
                // The selection moves to the entry now at the deleted index, or to the last entry
                // when the deleted one was last. For example, deleting index 2 of 3 leaves Count
                // 2, and 2 >= 2 selects index 1.
                if (iDeleted >= chemContainer.yp.Count)
                    symbol = chemContainer.yp[chemContainer.yp.Count - 1].symbol;
                else
                    symbol = chemContainer.yp[iDeleted].symbol;

                currentLineYP = Lab3D.GetChildGameObjectStartsWith(gameObject, symbol);

                // OnPointDown on the row applies the row's own selection handling.
                currentLineYP.GetComponent<_PanelTableLineInRongQiSetting_S>().OnPointDown();
            }
            else
            {
                currentLineYP = null;
            }


            // Rows are 19 units high and the view shows 135, so up to 7 rows (133) fit without
            // scrolling.
            gmeTableContentYP.GetComponent<RectTransform>().sizeDelta = new Vector2(465, 19f * chemContainer.yp.Count);


            // If the list fits, it is reset to the top. If instead the part below the scroll
            // offset is 135 or less, the offset is pinned so the last row sits at the bottom. For
            // example, 10 rows give height 190; at y 60, 190 - 60 = 130, so y becomes 55.
            if (19f * chemContainer.yp.Count <= 135)
            {
                if (Lab3D.showModel == "ShowModelYP")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 1);
                }
                else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
            else if (gmeTableContentYP.GetComponent<RectTransform>().rect.height - gmeTableContentYP.transform.localPosition.y <= 135)
            {
                if (Lab3D.showModel == "ShowModelYP")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0,
                        gmeTableContentYP.GetComponent<RectTransform>().rect.height - 135f, 1);
                }
                else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
                {
                    gmeTableContentYP.transform.localPosition = new Vector3(0,
                        gmeTableContentYP.GetComponent<RectTransform>().rect.height - 135f, 0);
                }
            }
        }
    }
    /// <summary>
    /// Mirror of DeleteYP for the fcs table. Rows are keyed by fcs name, and the content is 467.1
    /// wide.
    /// </summary>
    public void DeleteFCS()
    {
        if (currentLineFCS != null)
        {
            string strName;
            strName = currentLineFCS.name;

            int i;
            int iDeleted = 0;
            // Every fcs entry whose name matches the row name is taken as the deleted one.
            for (i = 0; i < chemContainer.fcs.Count; i++)
                if (strName == chemContainer.fcs[i].name)
                {
                    chemContainer.fcs.RemoveAt(i);

                    iDeleted = i;
                }


            DestroyImmediate(currentLineFCS);


            // Selects the entry now at the deleted index, or the last one if the deleted entry was
            // at the end.
            if (chemContainer.fcs.Count > 0)
            {
                if (iDeleted >= chemContainer.fcs.Count)
                    strName = chemContainer.fcs[chemContainer.fcs.Count - 1].name;
                else
                    strName = chemContainer.fcs[iDeleted].name;

                currentLineFCS = Lab3D.GetChildGameObjectStartsWith(gameObject, strName);

                currentLineFCS.GetComponent<_PanelTableLineFCSInRongQiSetting_S>().OnPointDown();
            }
            else
            {
                currentLineFCS = null;
            }


            gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f, 19f * chemContainer.fcs.Count);


            // Uses the same 19-unit row and 135-unit view fit as DeleteYP.
            if (19f * chemContainer.fcs.Count <= 135)
            {
                if (Lab3D.showModel == "ShowModelYP")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 1);
                }
                else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);
                }
            }
            else if (gmeTableContentFCS.GetComponent<RectTransform>().rect.height - gmeTableContentFCS.transform.localPosition.y <= 135)
            {
                if (Lab3D.showModel == "ShowModelYP")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0,
                        gmeTableContentFCS.GetComponent<RectTransform>().rect.height - 135f, 1);
                }
                else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
                {
                    gmeTableContentFCS.transform.localPosition = new Vector3(0,
                        gmeTableContentFCS.GetComponent<RectTransform>().rect.height - 135f, 0);
                }
            }
        }
    }


    /// <summary>
    /// Rebuilds the yp table from the working copy. A sType of "火焰" highlights the last row and
    /// scrolls to the bottom; any other value highlights the first row and leaves the table at the
    /// top.
    /// </summary>
    public void RefreshYP(string sType)
    {

        GameObject gmeNew;
        GameObject gmeImg1, gmeImg2;
        GameObject gmeName, gmeBL1, gmeBL2;



        int i;
        // DestroyImmediate removes the child at once and shifts the later children down, so i is
        // stepped back to read index 0 again until the content is empty.
        for (i = 0; i < gmeTableContentYP.transform.childCount; i++)
        {
            gmeNew = gmeTableContentYP.transform.GetChild(i).gameObject;

            DestroyImmediate(gmeNew);

            i--;
        }



        for (i = 0; i < chemContainer.yp.Count; i++)
        {
            gmeNew = GameObject.Instantiate(Resources.Load("RongQiSetting/Panel_ChemYPLineInRongQiSetting"),
            new Vector3(0, 0, 0), Quaternion.identity) as GameObject;


            // The row is named by its symbol. DeleteYP and GetChildGameObjectStartsWith depend on
            // this name.
            gmeNew.name = chemContainer.yp[i].symbol;


            gmeNew.transform.SetParent(gmeTableContentYP.transform);
            gmeNew.transform.localScale = new Vector3(1f, 1f, 1f);

            // Each row gets the working copy so edits in its fields go to the same container.
            gmeNew.GetComponent<_PanelTableLineInRongQiSetting_S>().chemContainer = chemContainer;


            gmeImg1 = Lab3D.GetChildGameObjectStartsWith(gmeNew, "分子类型CanvasText");
            gmeName = Lab3D.GetChildGameObjectStartsWith(gmeNew, "化学物质");
            gmeBL1 = Lab3D.GetChildGameObjectStartsWith(gmeNew, "数量InputField");
            gmeImg2 = Lab3D.GetChildGameObjectStartsWith(gmeNew, "分子类型Zhiliang");
            gmeBL2 = Lab3D.GetChildGameObjectStartsWith(gmeNew, "质量InputField");



            gmeName.GetComponent<Text>().text = chemContainer.yp[i].name;


            // The mark shown for each row is chosen by the prefix of wutai. A wutai that matches
            // none of the four prefixes leaves the prefab's text unchanged.
            if (chemContainer.yp[i].wutai.StartsWith("气体"))
            {
                gmeImg1.GetComponent<Text>().text = "∵";
            }
            else if (chemContainer.yp[i].wutai.StartsWith("液体"))
            {
                gmeImg1.GetComponent<Text>().text = "⊙";
            }
            else if (chemContainer.yp[i].wutai.StartsWith("固体"))
            {
                gmeImg1.GetComponent<Text>().text = "#";
            }
            else if (chemContainer.yp[i].wutai.StartsWith("等离子体"))
            {
                gmeImg1.GetComponent<Text>().text = "→";
            }


            gmeImg2.GetComponent<Text>().text = chemContainer.yp[i].fenziliang.ToString();

            // Mol and zhiliang are formatted with Lab3D.strNumberRule.
            gmeBL1.GetComponent<InputField>().text = chemContainer.yp_mol[i].ToString(Lab3D.strNumberRule);
            gmeBL2.GetComponent<InputField>().text = chemContainer.yp_zhiliang[i].ToString(Lab3D.strNumberRule);


            // The highlighted row becomes currentLineYP. This is row 0 normally, or the last row
            // for "火焰".
            if ((i == 0 && sType != "火焰") || (i == chemContainer.yp.Count - 1 && sType == "火焰"))
            {
                currentLineYP = gmeNew;

                gmeBL2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeBL1.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }


        gmeTableContentYP.GetComponent<RectTransform>().sizeDelta = new Vector2(465, 19f * chemContainer.yp.Count);

        if (Lab3D.showModel == "ShowModelYP")
        {
            gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 1);
        }
        else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
        {
            gmeTableContentYP.transform.localPosition = new Vector3(0, 0, 0);
        }

        // Stored for the mouse-wheel step in Update.
        iRowCountYP = chemContainer.yp.Count;

        // For "火焰" with more rows than fit, the content is raised by 19n - 135. For example, 10
        // rows give 190 - 135 = 55, which shows the last 7 rows with the highlighted last row in
        // view.
        if (sType == "火焰" && 19f * chemContainer.yp.Count > 135)
        {
            if (Lab3D.showModel == "ShowModelYP")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 19f * chemContainer.yp.Count - 135, 1);
            }
            else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
            {
                gmeTableContentYP.transform.localPosition = new Vector3(0, 19f * chemContainer.yp.Count - 135, 0);
            }
        }
    }

    /// <summary>
    /// Rebuilds the fcs table from the working copy. It writes each reaction's reactant and product
    /// text, positions the arrow, fills the condition and numeric fields, and applies the same
    /// highlight and scroll rules as RefreshYP.
    /// </summary>
    public void RefreshFCS(string sType)
    {

        GameObject gmeNew;
        GameObject gmeNewFCS;

        GameObject gmeName, gmeBL2, gmeSudu, gmeWendu, gmeImgFO;
        string s;

        int i;

        int k;

        string strTemp;


        // Same empty-the-content loop as RefreshYP. The index is stepped back after each immediate
        // destroy.
        for (i = 0; i < gmeTableContentFCS.transform.childCount; i++)
        {
            gmeNew = gmeTableContentFCS.transform.GetChild(i).gameObject;

            DestroyImmediate(gmeNew);

            i--;
        }



        for (i = 0; i < chemContainer.fcs.Count; i++)
        {
            gmeNewFCS = GameObject.Instantiate(Resources.Load("RongQiSetting/Panel_ChemFCSLineInRongQiSetting"),
           new Vector3(0, 0, 0), Quaternion.identity) as GameObject;

            // Rows are named by fcs name, the key that DeleteFCS searches for.
            gmeNewFCS.name = chemContainer.fcs[i].name;

            gmeNewFCS.transform.SetParent(gmeTableContentFCS.transform);
            gmeNewFCS.transform.localScale = new Vector3(1f, 1f, 1f);

            gmeNewFCS.GetComponent<_PanelTableLineFCSInRongQiSetting_S>().chemContainer = chemContainer;


            if (ChemCommon.FcsStyle == 2)
            {
                Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "反应物箭头").GetComponent<Image>().sprite = JianTou;
            }


            gmeImgFO = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "反应条件InputField");
            gmeSudu = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "速度InputField");
            gmeBL2 = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "时间InputField");
            gmeWendu = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "吸热放热InputField");

            /////////////////////////////////////////
            s = "";
            // Joins the reactants. A coefficient of 1 is left out. A symbol ending in "•" is cut
            // at the last "•" and converted by NormalSymbol_To_UpDownSymbol. For example,
            // iReactant [2, 1] with "H2" and "O2" gives "2H2 + O2" under "ShowModelYP", and
            // "2H2＋O2" otherwise.
            for (k = 0; k < chemContainer.fcs[i].reactantCount; k++)
            {

                if (chemContainer.fcs[i].iReactant[k] != 1)
                {
                    s += chemContainer.fcs[i].iReactant[k];
                }


                if (chemContainer.fcs[i].strReactant[k].EndsWith("•"))
                {
                    s += ChemCommon.NormalSymbol_To_UpDownSymbol(chemContainer.fcs[i].strReactant[k].Substring(0, chemContainer.fcs[i].strReactant[k].LastIndexOf("•")));
                }
                else
                {
                    s += chemContainer.fcs[i].strReactant[k];
                }
                // No separator is added after the last reactant.
                if (k < chemContainer.fcs[i].reactantCount - 1)
                {
                    if (Lab3D.showModel == "ShowModelYP")
                        s += " + ";
                    else
                        s += "＋";
                }
            }


            gmeName = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "CanvasReactant");
            gmeName.GetComponent<Text>().text = s;

            /////////////////////////////////////////
            s = "";
            // Builds the product side by the same rules as the reactants.
            for (k = 0; k < chemContainer.fcs[i].productCount; k++)
            {

                if (chemContainer.fcs[i].iProduct[k] != 1)
                {
                    s += chemContainer.fcs[i].iProduct[k];
                }


                if (chemContainer.fcs[i].strProduct[k].EndsWith("•"))
                {
                    s += ChemCommon.NormalSymbol_To_UpDownSymbol(chemContainer.fcs[i].strProduct[k].Substring(0, chemContainer.fcs[i].strProduct[k].LastIndexOf("•")));
                }
                else
                {
                    s += chemContainer.fcs[i].strProduct[k];
                }
                if (k < chemContainer.fcs[i].productCount - 1)
                {
                    if (Lab3D.showModel == "ShowModelYP")
                        s += " + ";
                    else
                        s += "＋";
                }
            }

            gmeName = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "CanvasProduct");
            gmeName.GetComponent<Text>().text = s;


            // The arrow is placed left of the product text by that text's preferred width,
            // measured from the Panel_ChemFCSLine child. At this point gmeName is the product
            // label.
            RectTransform rectTransform = Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "反应物箭头").GetComponent<RectTransform>();
            rectTransform.anchoredPosition = new Vector2(
                Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "Panel_ChemFCSLine").GetComponent<RectTransform>().anchoredPosition.x - gmeName.GetComponent<Text>().preferredWidth,
                Lab3D.GetChildGameObjectStartsWith(gmeNewFCS, "Panel_ChemFCSLine").GetComponent<RectTransform>().anchoredPosition.y);


            // Replaces the bracketed tokens in the condition with display text. Both "[FE2O3]" and
            // "[CATALYST]" become the same string.
            strTemp = chemContainer.fcs[i].strCondition;
            strTemp = strTemp.Replace("[C]", "△");
            strTemp = strTemp.Replace("[P]", "P");
            strTemp = strTemp.Replace("[U]", "Δ");
            strTemp = strTemp.Replace("[FE2O3]", "FeO₃");
            strTemp = strTemp.Replace("[CATALYST]", "FeO₃");
            strTemp = strTemp.Replace("[PB]", "Pb");

            gmeImgFO.GetComponent<InputField>().text = strTemp;

            // Speed, balance and heat use the same number format as the yp table.
            gmeSudu.GetComponent<InputField>().text = chemContainer.fcs[i].fSpeed.ToString(Lab3D.strNumberRule);
            gmeBL2.GetComponent<InputField>().text = chemContainer.fcs[i].fBalance.ToString(Lab3D.strNumberRule);
            gmeWendu.GetComponent<InputField>().text = chemContainer.fcs[i].fHeat.ToString(Lab3D.strNumberRule);


            // The highlighted row gets its LightLine image and its four input fields tinted, and
            // becomes currentLineFCS.
            if ((i == 0 && sType != "火焰") || (i == chemContainer.fcs.Count - 1 && sType == "火焰"))
            {
                currentLineFCS = gmeNewFCS;

                gmeNewFCS.transform.Find("Panel_ChemFCSLine/LightLine").gameObject.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;

                gmeImgFO.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeSudu.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeBL2.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
                gmeWendu.GetComponent<Image>().color = Lab3D.colorOrangeHighLight;
            }
        }


        // Resets the fcs content to the top with a height of 19 per row.
        gmeTableContentFCS.GetComponent<RectTransform>().sizeDelta = new Vector2(467.1f, 19f * chemContainer.fcs.Count);

        if (Lab3D.showModel == "ShowModelYP")
        {
            gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 1);
        }
        else if (Lab3D.showModel == "ShowModelFCS" || Lab3D.showModel == "ShowAll")
        {
            gmeTableContentFCS.transform.localPosition = new Vector3(0, 0, 0);
        }


        iRowCountFCS = chemContainer.fcs.Count;

        // For "火焰" with overflow, scrolls to the bottom by 19n - 135, as RefreshYP does.
        if (sType == "火焰" && 19f * chemContainer.fcs.Count > 135)
        {
            if (Lab3D.showModel == "ShowModelYP")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 19f * chemContainer.fcs.Count - 135, 1);
            }
            else if (Lab3D.showModel == "ShowAll" || Lab3D.showModel == "ShowModelFCS")
            {
                gmeTableContentFCS.transform.localPosition = new Vector3(0, 19f * chemContainer.fcs.Count - 135, 0);
            }
        }
    }


    public void OnScrollbarH_FCS_Change()
    {
    }
}
