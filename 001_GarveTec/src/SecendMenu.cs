/*
 * A second-level menu item that filters the image tiles in AllLoadImage.AllImageBtn. A click hides
 * the detail panel, then shows every tile if this item is named "All", otherwise only tiles whose
 * second child has this item's name. It counts the visible tiles in AllLoadImage.IconNum, sets
 * UpContent, and calls Check2 on the root AllLoadImage with the owning first menu and this label.
 * Hover handlers recolor the label and drive its ScrollText.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class SecendMenu : MonoBehaviour
{
    public bool IsChose;
    void Start()
    {
        // The listener passes this item's own transform, so _name is always this item.
        GetComponent<Button>().onClick.AddListener(delegate () { Check(transform); });
    }

    public void Check(Transform _name)
    {
        //选择时清除脚本上显示的图像
        transform.root.GetComponent<MyCanvasModule>().R_L_I.transform.DOScale(Vector3.zero, 0.2f).SetEase(Ease.OutFlash);
        // The count is reset before the loop so IconNum ends equal to the number of visible tiles.
        AllLoadImage.IconNum = 0;
        if (_name.name == "All")
        {
            foreach (Transform child in AllLoadImage.AllImageBtn)
            {
                AllLoadImage.IconNum++;
                child.gameObject.SetActive(true);
            }
        }
        else
        {
            foreach (Transform child in AllLoadImage.AllImageBtn)
            {
                if (_name.name != child.GetChild(1).name)
                {
                    child.gameObject.SetActive(false);
                }
                else
                {
                    child.gameObject.SetActive(true);
                    AllLoadImage.IconNum++;
                }
            }
        }
        AllLoadImage.UpContent = true;
        // transform.parent.parent is the FirstMenu that owns this item, because items are
        // instantiated under its second child.
        transform.root.GetComponent<AllLoadImage>().Check2(transform.parent.parent,transform.GetChild(0).GetComponent<Text>());
        // IsChose is set last so it holds after Check2; while it is true, UI_OnExit leaves the
        // label white.
        IsChose = true;
    }

    public void UI_OnExit()
    {
        if (!IsChose)
        {
            transform.GetChild(0).GetComponent<Text>().color = new Color(0.6f, 0.6f, 0.6f);
        }
        if (transform.GetComponent<ScrollText>())
        {
            transform.GetComponent<ScrollText>().Beging = false;
            transform.GetComponent<ScrollText>().Res();
        }
    }

    public void UI_OnEnter()
    {
        transform.GetChild(0).GetComponent<Text>().color = Color.white;
        if (transform.GetComponent<ScrollText>())
        {
            transform.GetComponent<ScrollText>().Beging = true;
        }
    }
}
