/*
 * Turns a Scrollbar into a two-state switch: its value snaps to 0 or 1, switchState follows it,
 * and the Image tint is blue for on and grey for off. oldValue holds the last settled end, so
 * OnDown can tell which way the user pushed. Start seeds the scrollbar from switchState, Update
 * re-derives switchState each frame, and OnDown and OnUp snap the value on press and release.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 서브기능의 On/Off 스위치.
/// </summary>
public class _Switch_S : MonoBehaviour
{
    /// <summary>
    /// 이전 스크롤바의 값 (마우스를 떼어도 값이 초기화되지 않도록 만들어진 유틸리티).
    /// </summary>
    private float oldValue;

    public bool switchState;

    public _Switch_S()
    {
    }

    /// <summary>
    /// The first branch leaves the value at exactly 0 or 1, so the 0.5 check below takes the
    /// matching side and also sets oldValue and the tint.
    /// </summary>
    private void Start()
    {
        if (this.switchState)
        {
            base.gameObject.GetComponent<Scrollbar>().value = 1f;
        }
        else
        {
            base.gameObject.GetComponent<Scrollbar>().value = 0f;
        }
        if (base.gameObject.GetComponent<Scrollbar>().value > 0.5)
        {
            this.oldValue = 1f;
            base.gameObject.GetComponent<Scrollbar>().value = 1f;
            base.gameObject.GetComponent<Image>().color = new Color(0.3882353f, 0.79607844f, 1f);
        }
        else
        {
            this.oldValue = 0f;
            base.gameObject.GetComponent<Scrollbar>().value = 0f;
            base.gameObject.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
        }
        this.oldValue = base.gameObject.GetComponent<Scrollbar>().value;
    }

    private void Update()
    {
        // This uses >= 0.5 while OnUp uses > 0.5, so a value of exactly 0.5 reads as on until
        // release snaps it to 0.
        if (base.gameObject.GetComponent<Scrollbar>().value >= 0.5)
        {
            this.switchState = true;
            base.gameObject.GetComponent<Image>().color = new Color(0.3882353f, 0.79607844f, 1f);
            return;
        }
        this.switchState = false;
        base.gameObject.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
    }

    /// <summary>
    /// 마우스 버튼을 누를 때 호출되는 함수.
    /// </summary>
    public void OnDown()
    {
        Lab3D.isMouseCtrlButton = true;
        // From off (0) any rise snaps to on, and from on (1) any drop snaps to off; an unchanged
        // value leaves the switch as it is.
        if (base.gameObject.GetComponent<Scrollbar>().value < this.oldValue)
        {
            this.oldValue = 0f;
            base.gameObject.GetComponent<Scrollbar>().value = 0f;
            base.gameObject.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
            return;
        }
        if (base.gameObject.GetComponent<Scrollbar>().value > this.oldValue)
        {
            this.oldValue = 1f;
            base.gameObject.GetComponent<Scrollbar>().value = 1f;
            base.gameObject.GetComponent<Image>().color = new Color(0.3882353f, 0.79607844f, 1f);
        }
    }

    /// <summary>
    /// 마우스 버튼을 뗄 때 호출되는 함수이다.
    /// </summary>
    public void OnUp()
    {
        if (base.gameObject.GetComponent<Scrollbar>().value > 0.5)
        {
            base.gameObject.GetComponent<Image>().color = new Color(0.3882353f, 0.79607844f, 1f);
            this.oldValue = 1f;
            base.gameObject.GetComponent<Scrollbar>().value = 1f;
            return;
        }
        base.gameObject.GetComponent<Image>().color = new Color(0.8f, 0.8f, 0.8f);
        this.oldValue = 0f;
        base.gameObject.GetComponent<Scrollbar>().value = 0f;
    }
}
