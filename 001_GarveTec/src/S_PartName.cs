/*
 * Each frame lays out child 2 and child 3 from the length of child 2's text, so both widen with
 * the name. With 5 characters, child 2 sits at x 88.4 and is 70 wide, and child 3 is 249 wide.
 */
using UnityEngine;

public class S_PartName : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        string contents;

        contents = base.transform.GetChild(2).GetComponent<UnityEngine.UI.Text>().text;
        base.transform.GetChild(2).GetComponent<RectTransform>().anchoredPosition = new Vector2(53.4f + 7 * contents.Length, 41);
        base.transform.GetChild(3).GetComponent<RectTransform>().anchoredPosition = new Vector2(52.6f + 7 * contents.Length, 32.28f);

        base.transform.GetChild(2).GetComponent<RectTransform>().sizeDelta = new Vector2(14 * contents.Length, 16);

        base.transform.GetChild(3).GetComponent<RectTransform>().sizeDelta = new Vector2(19 + 46 * contents.Length, 104.36f);
        // Child 2 also takes this object's rotation.
        base.transform.GetChild(2).GetComponent<RectTransform>().localEulerAngles = base.transform.localEulerAngles;
    }
}
