/*
 * Handles pointer events for an image tile in one of two layouts chosen by _model. In layout 0,
 * hover scales the tile to 1.1, enables its Outline and starts the second child's ScrollText. A
 * click either opens the R_L_I detail panel or calls StartProcess on the root's MyCanvasModule,
 * with child 0's name as the type. In any other layout, hover changes the alpha of child 0's
 * Image, and a click starts type "1" with the tile's own texture name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ImageBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler,IPointerUpHandler,IPointerClickHandler,IPointerDownHandler
{
    public int _model;
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_model == 0)
        {
            // Type "1" opens the detail panel in this order: scale R_L_I up, reset its tabs to tab
            // 0 through OnImageMove.ReSe, then pass the title text, a note key (child 2's name +
            // "_note") and the texture.
            if (transform.GetChild(0).name == "1")
            {
                transform.root.GetComponent<MyCanvasModule>().R_L_I.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutFlash);
                transform.root.GetComponent<MyCanvasModule>().R_L_I.transform.GetChild(0).GetComponent<OnImageMove>().ReSe();
                transform.root.GetComponent<MyCanvasModule>().R_L_I.GetComponent<R_D_I>().GetStr(
                transform.GetChild(1).GetChild(0).GetComponent<Text>().text,
                transform.GetChild(2).name + "_note",
                transform.GetChild(0).GetComponent<RawImage>().texture);
            }
            else
            {
                // When AllLoadImage.ModuleSta is 1, type "4" sends the texture name instead of the
                // title text.
                if (AllLoadImage.ModuleSta == 1 && transform.GetChild(0).name == "4")
                {
                    transform.root.GetComponent<MyCanvasModule>().StartProcess("4", transform.GetChild(0).GetComponent<RawImage>().texture.name);
                }
                else
                {
                    transform.root.GetComponent<MyCanvasModule>().StartProcess(transform.GetChild(0).name, transform.GetChild(1).GetChild(0).GetComponent<Text>().text);
                }
            }
        }
        else
        {
            // In this layout the tile itself carries the RawImage, not a child.
            transform.root.GetComponent<MyCanvasModule>().StartProcess("1", transform.GetComponent<RawImage>().texture.name);
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {

    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        if (_model == 0)
        {
            //大小变化
            transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f);
            //添加黑边
            transform.GetComponent<Outline>().enabled = true;
            if (transform.GetChild(1).GetComponent<ScrollText>())
            {
                transform.GetChild(1).GetComponent<ScrollText>().Beging = true;
            }
        }
        else
        {
            transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 0.8f);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (_model == 0)
        {
            //大小变化
            transform.DOScale(Vector3.one, 0.2f);
            //删除黑边
            transform.GetComponent<Outline>().enabled = false;
            if (transform.GetChild(1).GetComponent<ScrollText>())
            {
                transform.GetChild(1).GetComponent<ScrollText>().Beging = false;
                // Res returns the scroll to its start, so the next hover begins from the start of
                // the text.
                transform.GetChild(1).GetComponent<ScrollText>().Res();
            }
        }
        else
        {
            // The resting alpha is 131/255 ≈ 0.51, against 0.8 while hovered.
            transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 131f / 255);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {

    }

}
