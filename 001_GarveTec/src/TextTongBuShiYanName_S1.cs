/*
 * Drives one item in a horizontal list. Start wires the button and fits the icon in child 1 into a
 * 64-unit box. A click stores child 0's text in the static _CanvasHomeTongBu_S.prefabname, hides
 * gmePanelItems and calls RefreshNotes. Dragging the item pans otherScript.qiCaiContent sideways;
 * drag events are ignored while CameraMain_S.IsChange is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextTongBuShiYanName_S1 : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    public GameObject GmeCanvasHomeTongBu;
    public _CanvasHomeTongBu_S otherScript;
    private bool isDrag = false;
    private Vector2 downPos;
    private Vector2 movePos;
    private float startValue = 0;

    void Start()
    {
        base.gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClick();
        });

        Transform icon = base.transform.GetChild(1);
        icon.GetComponent<Image>().SetNativeSize();
        float k = 64 / icon.GetComponent<RectTransform>().sizeDelta.x;
        float m = 64 / icon.GetComponent<RectTransform>().sizeDelta.y;
        float n = 0;
        // The smaller ratio wins so both sides fit: a 128x32 icon gives k 0.5, m 2 and n 0.5, so
        // it shows at 64x16.
        if (k > m)
        {
            n = m;
        }
        else
        {
            n = k;
        }
        // Shifts the icon down by half the unused height, here -0.5 * (64 - 16) = -24.
        icon.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, -0.5f * (64 - icon.GetComponent<RectTransform>().sizeDelta.y * n), 0);
        icon.GetComponent<RectTransform>().localScale = new Vector3(n, n, 1);
    }
    public void OnClick()
    {
        // Clicks are ignored between OnBeginDrag and OnEndDrag.
        if (!isDrag)
        {
            _CanvasHomeTongBu_S.prefabname = base.transform.GetChild(0).GetComponent<Text>().text.ToString();
            otherScript.gmePanelItems.SetActive(false);
            otherScript.RefreshNotes();
        }
    }
    public void OnEnter()
    {
    }
    public void OnEixt()
    {
    }

    void fun1(float value)
    {
        transform.GetComponent<RectTransform>().localScale = new Vector3(value, value, 1);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }
        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.qiCaiViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out downPos);
        startValue = otherScript.qiCaiContent.transform.localPosition.x;
        isDrag = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }
        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.qiCaiViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out movePos);
        // Content x follows the pointer from where the drag began: start 100, pressed at x 50 and
        // now at 20 gives 70.
        otherScript.qiCaiContent.transform.localPosition = new Vector3(startValue + (movePos.x - downPos.x), otherScript.qiCaiContent.transform.localPosition.y, otherScript.qiCaiContent.transform.localPosition.z);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

    void ar()
    {
        // Goes through the same isDrag check as a button click.
        OnClick();
    }
}
