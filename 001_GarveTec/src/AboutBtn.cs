/*
 * Turns a button white while the pointer is over it. On enter, its own Image becomes opaque white,
 * and the first child's Text and second child's Image turn white. On exit, its Image goes
 * transparent and both children return to the grey NorCol.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class AboutBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    Color NorCol = new Color(0.592f, 0.592f, 0.592f, 1f);
    public void OnPointerEnter(PointerEventData eventData)
    {
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        transform.GetChild(0).GetComponent<Text>().color = Color.white;
        transform.GetChild(1).GetComponent<Image>().color = Color.white;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        transform.GetComponent<Image>().color = new Color(1, 1, 1, 0f);
        transform.GetChild(0).GetComponent<Text>().color = NorCol;
        transform.GetChild(1).GetComponent<Image>().color = NorCol;
    }
}
