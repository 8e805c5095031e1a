/*
 * Builds a first-level menu. The header label comes from this GameObject's own name, and one
 * itemRect is instantiated per AllChild entry under the second child, which stays hidden until
 * opened. Names longer than 12 characters get a Mask and a ScrollText so they can scroll; shorter
 * ones lose their ScrollRect. ChangeChildBtn recolors every item's label and clears its
 * SecendMenu.IsChose.
 */
using UnityEngine;
using UnityEngine.UI;

public class FirstMenu : MonoBehaviour
{
    public string[] AllChild;
    public GameObject itemRect;

    GameObject childMenu;
    int count;
    public GameObject[] childs;
    public bool isOpening;

    void Start()
    {
        ChangeTextValue();

        count = AllChild.Length;
        childs = new GameObject[count];

        childMenu = transform.GetChild(1).gameObject;
        for (int i = 0; i < count; i++)
        {
            childs[i] = Instantiate(itemRect, childMenu.transform);
            childs[i].name = AllChild[i];
            childs[i].transform.GetChild(0).GetComponent<Text>().text = "  " + childs[i].name;
            // Long labels are widened to fit all their text, for example 15 characters → 15*17+34
            // = 289 wide by 35 high, and are then clipped by the Mask.
            if (AllChild[i].Length > 12)
            {
                //width:字符长度*17+34
                childs[i].transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(AllChild[i].Length*17+34 , 35);
                childs[i].AddComponent<Mask>();
                childs[i].AddComponent<ScrollText>();
			    // NeedRe is set right after AddComponent and before ScrollText.Start runs, so
			    // Start resets the scroll position.
			    childs[i].GetComponent<ScrollText>().NeedRe = true;
            }
            else
            {
                // Short labels keep no ScrollRect, so they stay fixed in place.
                Destroy(childs[i].GetComponent<ScrollRect>());
            }
            
        }
        childMenu.SetActive(false);
    }

    void ChangeTextValue()
    {
        // The header is sized from the name length, for example 5 characters → 5*18+36 = 126 wide,
        // and shifted right by a quarter of that width (31.5).
        transform.GetChild(0).GetComponent<RectTransform>().sizeDelta = new Vector2(transform.name.Length * 18 + 36, 20);
        transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition = new Vector2((transform.GetChild(0).GetComponent<RectTransform>().sizeDelta.x * 0.25f), 0f); ;
        transform.GetChild(0).GetComponent<Text>().raycastTarget = false;
        transform.GetChild(0).GetComponent<Text>().horizontalOverflow = HorizontalWrapMode.Overflow;
        transform.GetChild(0).GetComponent<Text>().text = "  " + transform.name ;
    }

    public void ChangeChildBtn(Color sta)
    {
        for (int i = 0; i < childs.Length; i++)
        {
            childs[i].transform.GetChild(0).GetComponent<Text>().color = sta;
            // Each item is assumed to carry a SecendMenu; an item without one would throw here.
            childs[i].transform.GetComponent<SecendMenu>().IsChose = false;
        }
    }
}
