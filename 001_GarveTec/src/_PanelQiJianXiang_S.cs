/*
 * Shows a horizontal strip of buttons for one category, with button data and layout kept in the
 * static Lab3D.labQJX. Each category handler sets currentSubPanelQJX and a scroll slot index, and
 * then CreatButtons clears the strip, lays out the matching buttons from left to right and
 * measures their total width. If the content fits, the scrollbar is hidden and the strip is
 * centred. While the scrollbar is held, Update eases the stored scroll value toward the scrollbar
 * and moves the strip. The mouse handlers set Lab3D flags that other code reads.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class _PanelQiJianXiang_S : MonoBehaviour
{
    private void Awake()
    {
        this.gmePanelQJXButtons = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "_PanelQJXButtons");
        if (this.gmePanelQJXButtons != null)
        {
            // The scrollbar is looked up only when the button strip exists. Start depends on that
            // strip being non-null.
            this.gmeScrollbarQJX = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "_ScrollbarQJX");
        }
    }

    private void Start()
    {
        if (this.gmePanelQJXButtons != null)
        {
            // Opens the first category by default.
            this.OnButtonChem_HXRQDown();
        }
    }

    private void Update()
    {
        if (!this.isScrollBarDown)
        {
            return;
        }
        Scrollbar scrollbar = this.gmeScrollbarQJX.GetComponent<Scrollbar>();
        // Each frame moves the stored value a third of the remaining gap. For example, 0 toward
        // 0.9 goes 0.3, then 0.5, and so on. It snaps to the target once the strip would move less
        // than one pixel.
        if (Mathf.Abs(this.scrollCurrentValueQJX[this.currentPanelQJXIndex] - scrollbar.value) > 1E-06)
        {
            RectTransform rtQJXButtons = this.gmePanelQJXButtons.GetComponent<RectTransform>();
            float width = rtQJXButtons.rect.width;
            // Offset is -(content width - viewport width) * value, so 0 shows the left edge. With
            // content 1000 and viewport 400, a value of 0.5 gives -300.
            float oldPosition = -(Lab3D.labQJX.width - width) * this.scrollCurrentValueQJX[this.currentPanelQJXIndex];
            this.scrollCurrentValueQJX[this.currentPanelQJXIndex] += (scrollbar.value - this.scrollCurrentValueQJX[this.currentPanelQJXIndex]) / 3f;
            float newPosition = -(Lab3D.labQJX.width - width) * this.scrollCurrentValueQJX[this.currentPanelQJXIndex];
            rtQJXButtons.anchoredPosition = new Vector2(newPosition, 0f);
            if (Mathf.Abs(newPosition - oldPosition) < 1f)
            {
                this.scrollCurrentValueQJX[this.currentPanelQJXIndex] = scrollbar.value;
                rtQJXButtons.anchoredPosition = new Vector2(-(Lab3D.labQJX.width - width) * scrollbar.value, 0f);
            }
        }
    }

    private void CreatButtons()
    {
        int i;
        // Destroy is deferred, so the old children are still counted while this loop runs.
        for (i = 0; i < this.gmePanelQJXButtons.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.gmePanelQJXButtons.transform.GetChild(i).gameObject);
        }
        RectTransform rtQJXButtons = this.gmePanelQJXButtons.GetComponent<RectTransform>();
        float width = rtQJXButtons.rect.width;
        // Layout starts at the viewport's left edge in centred coordinates. Each button then adds
        // a 20-pixel gap and its own width.
        Lab3D.labQJX.left = -width / 2f;
        foreach (LabQJX.QJXButton qjxbutton in Lab3D.labQJX.buttons)
        {
            if (qjxbutton.subPanelQJX != Lab3D.labQJX.currentSubPanelQJX)
            {
                continue;
            }
            // Count is reset from Count0, and buttons whose count is zero get no entry.
            qjxbutton.Count = qjxbutton.Count0;
            if (qjxbutton.Count == 0)
            {
                continue;
            }
            Lab3D.labQJX.left += 20f;
            GameObject button = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(qjxbutton.prefabBtnName), Vector3.zero, Quaternion.identity);
            // The name is the text after the last '-' in the prefab name plus a global counter, so
            // "A-Beaker" with counter 5 gives "Beaker5". With no '-', the whole prefab name is
            // used.
            qjxbutton.gmeObjBtnName = qjxbutton.prefabBtnName.Substring(qjxbutton.prefabBtnName.LastIndexOf("-") + 1) + Lab3D.QJXBtnNO++;
            button.name = qjxbutton.gmeObjBtnName;
            button.transform.SetParent(this.gmePanelQJXButtons.transform);
            button.transform.localScale = new Vector3(1f, 1f, 1f);
            GameObject imageBG = Lab3D.GetChildGameObjectByName(button, "_ImageBG");
            if (imageBG != null)
            {
                // The background image is shown only for buttons of type -1.
                if (qjxbutton.type == -1)
                {
                    imageBG.GetComponent<Image>().enabled = true;
                }
                else
                {
                    imageBG.GetComponent<Image>().enabled = false;
                }
            }
            RectTransform buttonRT = button.GetComponent<RectTransform>();
            // The anchor sits at the button's centre, at a fixed height of 53.
            buttonRT.anchoredPosition = new Vector2(Lab3D.labQJX.left + buttonRT.rect.width / 2f, 53f);
            qjxbutton.anchoredPosition = buttonRT.anchoredPosition;
            Lab3D.labQJX.left += buttonRT.rect.width;
        }
        // Measures the content from the viewport's left edge and adds a 20-pixel trailing margin.
        // With a 400 viewport and two 100-wide buttons, left ends at 40 and width is 260, so the
        // scrollbar is hidden and the offset is 70.
        Lab3D.labQJX.width = Lab3D.labQJX.left + width / 2f + 20f;
        if (Lab3D.labQJX.width < width)
        {
            this.gmeScrollbarQJX.SetActive(false);
            rtQJXButtons.anchoredPosition = new Vector2((width - Lab3D.labQJX.width) / 2f, 0f);
            return;
        }
        Scrollbar scrollbarQJX = this.gmeScrollbarQJX.GetComponent<Scrollbar>();
        // The handle size is the visible fraction of the content, with a minimum of 0.07.
        scrollbarQJX.size = width / Lab3D.labQJX.width;
        if (scrollbarQJX.size < 0.07f)
        {
            scrollbarQJX.size = 0.07f;
        }
        // Restores the slot's stored value, so scrollCurrentValueQJX needs at least two entries.
        // The categories after the first all share slot 1.
        scrollbarQJX.value = this.scrollCurrentValueQJX[this.currentPanelQJXIndex];
        this.gmeScrollbarQJX.SetActive(true);
        rtQJXButtons.anchoredPosition = new Vector2(-(Lab3D.labQJX.width - rtQJXButtons.rect.width) * scrollbarQJX.value, 0f);
    }

    public void OnMouseDown()
    {
        // Marks this panel as the pressed panel control in shared Lab3D state.
        Lab3D.isPanelControlDown = true;
        Lab3D.isMouseCtrlButton = true;
        Lab3D.gmePanelControlDown = base.gameObject;
    }

    public void OnMouseUp()
    {
        Lab3D.isPanelControlDown = false;
        Lab3D.gmePanelControlDown = null;
    }

    public void OnClose()
    {
        // Saves the panel's position into labQJX before hiding it.
        Lab3D.labQJX.AnchoredPosition = base.gameObject.GetComponent<RectTransform>().anchoredPosition;
        base.gameObject.SetActive(false);
    }

    public void OnPanelQJXButtonsMouseDown()
    {
        Debug.Log("场景中没有‘Main Camera’对象!!!");
        GameObject.Find("Main Camera").GetComponent<CameraMain_S>().OnPanelQJXButtonsMouseDown();
    }

    public void OnScrollBarMouseDown()
    {
        // Update eases only while this flag is set.
        this.isScrollBarDown = true;
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnScrollBarMouseUp()
    {
        this.isScrollBarDown = false;
        Lab3D.isMouseCtrlButton = false;
    }

    public void OnButtonChem_HXRQDown()
    {
        Lab3D.isMouseCtrlButton = true;
        // Buttons appear only when their subPanelQJX exactly equals this string.
        Lab3D.labQJX.currentSubPanelQJX = "化学燃气";
        this.currentPanelQJXIndex = 0;
        this.CreatButtons();
    }

    public void OnButtonChem_FZQCDown()
    {
        Lab3D.labQJX.currentSubPanelQJX = "非正汽车";
        this.currentPanelQJXIndex = 1;
        Lab3D.isMouseCtrlButton = true;
        this.CreatButtons();
    }

    public void OnButtonChem_ZHZZDown()
    {
        Lab3D.isMouseCtrlButton = true;
        Lab3D.labQJX.currentSubPanelQJX = "综合着装";
        this.currentPanelQJXIndex = 1;
        this.CreatButtons();
    }

    public void OnButtonChem_YaoPinDown()
    {
        Lab3D.isMouseCtrlButton = true;
        Lab3D.labQJX.currentSubPanelQJX = "药品";
        this.currentPanelQJXIndex = 1;
        this.CreatButtons();
    }

    public void OnButtonChem_ShiJiDown()
    {
        Lab3D.isMouseCtrlButton = true;
        Lab3D.labQJX.currentSubPanelQJX = "试剂20100714";
        this.currentPanelQJXIndex = 1;
        this.CreatButtons();
    }

    private GameObject gmePanelQJXButtons;

    private GameObject gmeScrollbarQJX;

    /// <summary>
    /// Holds one stored scroll value from 0 to 1 per slot, indexed by currentPanelQJXIndex.
    /// </summary>
    public float[] scrollCurrentValueQJX;

    public int currentPanelQJXIndex;

    private bool isScrollBarDown;
}
