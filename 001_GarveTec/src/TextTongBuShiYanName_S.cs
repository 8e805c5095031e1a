/*
 * Acts as one lab entry in a scrolling list. Start looks up the object's name in Chm_Chu_Labs to
 * decide whether the entry can be chosen, and the hover and click handlers react only for entries
 * that can. Dragging the entry scrolls the shared content list that otherScript holds. A click
 * records the entry's name as Chm_Chu_Labs.currentScene and updates otherScript's panel, notes and
 * arrow buttons. The isDrag flag is set when a drag begins and cleared when it ends, so a click is
 * ignored while a drag is in progress.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TextTongBuShiYanName_S : MonoBehaviour, IBeginDragHandler, IEndDragHandler,IDragHandler
{
    public GameObject GmeCanvasHomeTongBu;    
    public _CanvasHomeTongBu_S otherScript;
    bool isLabEnable;
    bool isDrag;

    Vector2 downPos;
    Vector2 movePos;
    float startValue;

    // Start is called before the first frame update
    void Start()
    {
        isLabEnable = false;
        // Matching is by exact object name. If no entry matches, the entry stays disabled and its
        // text colour and raycast setting are left as they were.
        for (int i=0; i < Chm_Chu_Labs.labCount; i++)
        {
            if(name==Chm_Chu_Labs.strUnityNO[i])
            {
                isLabEnable = Chm_Chu_Labs.isDemo[i];
                if (!isLabEnable)
                {
                    Lab3D.GetChildGameObjectStartsWith(gameObject, "_TextName").GetComponent<UnityEngine.UI.Text>().color = new Color32(80, 80, 80, 255);
                    GetComponent<Image>().raycastTarget=false;
                }
                else
                {
                    Lab3D.GetChildGameObjectStartsWith(gameObject, "_TextName").GetComponent<UnityEngine.UI.Text>().color = new Color32(148, 148, 148, 255);
                }
                return;
            }
        }
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void OnEnter()
    { 
        if (isLabEnable)
        {
            Lab3D.GetChildGameObjectStartsWith(gameObject, "_TextName").GetComponent<UnityEngine.UI.Text>().color = Lab3D.colorOrange;
        }
    }
    public void OnExit()
    {
        if (isLabEnable)
        {
            Lab3D.GetChildGameObjectStartsWith(gameObject, "_TextName").GetComponent<UnityEngine.UI.Text>().color = new Color32(148, 148, 148, 255);
        }
    }
    public void OnClick()
    {
        if (isLabEnable)
        {
            // A drag sets isDrag, and only OnEndDrag clears it.
            if (!isDrag)
            {
                Chm_Chu_Labs.currentScene = gameObject.name;
                otherScript.gmePanelItems.SetActive(false);
                otherScript.RefreshNotes();
                otherScript.gmeArrowRight.GetComponent<Button>().interactable = true;
                otherScript.gmeArrowLeft.GetComponent<Button>().interactable = true;
            }
        }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        // While CameraMain_S.IsChange is set, the drag start is ignored, so downPos, startValue
        // and isDrag keep their earlier values.
        if (CameraMain_S.IsChange)
        {
            return;
        }

        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out downPos);
        startValue = otherScript.gmeContentItems.transform.localPosition.y;
        isDrag = true;
    }
    public void OnDrag(PointerEventData eventData)
    {
        if (CameraMain_S.IsChange)
        {
            return;
        }

        RectTransformUtility.ScreenPointToLocalPointInRectangle(otherScript.gmeViewPort.GetComponent<RectTransform>(), eventData.position, eventData.pressEventCamera, out movePos);
        // Only y moves, by the pointer's travel since the drag began. For example, startValue 100,
        // downPos.y 20 and movePos.y 50 give 130. No limits are applied.
        otherScript.gmeContentItems.transform.localPosition = new Vector3(otherScript.gmeContentItems.transform.localPosition.x, startValue + (movePos.y - downPos.y), otherScript.gmeContentItems.transform.localPosition.z);
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }
}
