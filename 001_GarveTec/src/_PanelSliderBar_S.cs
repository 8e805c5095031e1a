/*
 * Keeps a UI slider pinned at a screen-space offset from a world object and syncs its value both
 * ways with one of two float fields on labObject, chosen by strType. Start copies that field into
 * the slider, Update repositions it every frame, and OnSliderValueChange writes the slider back
 * into the same field.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 조명 3x1판넬에 장착된 제일 작은 슬라이더의 스크립트이다.
/// </summary>
public class _PanelSliderBar_S : MonoBehaviour
{
    public Vector2 relativePosition;

    public LabObject labObject;

    public GameObject gmeRelative;

    public GameObject gmeSlider;

    /// <summary>
    /// labObject.fSwitch1 표시용이면 982, labObject.fSwitch2 표시용이면 1026.
    /// </summary>
    public string strType;

    /// <summary>
    /// Without labObject, or with a strType matching neither key, the slider keeps its scene value;
    /// the same two checks make OnSliderValueChange do nothing.
    /// </summary>
    private void Start()
    {
        if (this.labObject == null)
        {
            return;
        }
        if (this.strType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(982))
        {
            this.gmeSlider.GetComponent<Slider>().value = this.labObject.fSwitch1;
        }
        else if (this.strType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1026))
        {
            this.gmeSlider.GetComponent<Slider>().value = this.labObject.fSwitch2;
        }
    }

    private void Update()
    {
        Vector3 screenPos = new Vector3(0f, 0f, 0f);
        if (this.gmeRelative != null)
        {
            screenPos = Camera.main.WorldToScreenPoint(this.gmeRelative.transform.position);
        }
        // With no gmeRelative the anchor is the screen origin, so relativePosition alone sets the
        // position; e.g. anchor at (400, 300) and offset (20, -10) gives (420, 290).
        base.transform.position = new Vector3(screenPos.x + this.relativePosition.x, screenPos.y + this.relativePosition.y, 0f);
    }

    public void OnSliderDown()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnSliderValueChange()
    {
        if (this.labObject == null)
        {
            return;
        }
        if (this.strType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(982))
        {
            this.labObject.fSwitch1 = this.gmeSlider.GetComponent<Slider>().value;
        }
        else if (this.strType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1026))
        {
            this.labObject.fSwitch2 = this.gmeSlider.GetComponent<Slider>().value;
        }
    }
}
