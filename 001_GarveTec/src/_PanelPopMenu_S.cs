/*
 * Rebuilds this panel's children from labObj.labMenu. It clears the old entries, creates a prefab
 * from Resources for each menu slot whose state suits the current show type, then sizes the
 * panel's RectTransform from how many entries it created.
 */
using System;
using UnityEngine;

public class _PanelPopMenu_S : MonoBehaviour
{
    public _PanelPopMenu_S()
    {
    }

    public void ReSetRect()
    {
        int i;
        // Destroy is deferred to the end of the frame, so childCount does not shrink during this
        // loop and index i reaches each old child.
        for (i = 0; i < base.gameObject.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(base.gameObject.transform.GetChild(i).gameObject);
        }
        int shownCount = 0;
        if (this.labObj != null)
        {
            for (int j = 0; j < this.labObj.labMenu.iCount; j++)
            {
                GameObject entry;
                // Show type 1 takes states 1 and 3, and show type 2 takes states 1 and 2. State 1
                // appears in both. Any other show type creates no entries.
                if (this.labObj.labMenu.iShowType == 1)
                {
                    if (this.labObj.labMenu.iMenuState[j] == 1 || this.labObj.labMenu.iMenuState[j] == 3)
                    {
                        entry = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.labObj.labMenu.strMenu[j]), Vector3.zero, Quaternion.identity);
                        entry.transform.SetParent(base.transform);
                        entry.transform.localScale = new Vector3(1f, 1f, 1f);
                        // Keeps the x and y the entry has after SetParent and zeroes only its
                        // local z.
                        entry.transform.localPosition = new Vector3(entry.transform.localPosition.x, entry.transform.localPosition.y, 0f);
                        shownCount++;
                    }
                }
                else if (this.labObj.labMenu.iShowType == 2)
                {
                    if (this.labObj.labMenu.iMenuState[j] == 1 || this.labObj.labMenu.iMenuState[j] == 2)
                    {
                        entry = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(this.labObj.labMenu.strMenu[j]), Vector3.zero, Quaternion.identity);
                        entry.transform.SetParent(base.transform);
                        entry.transform.localScale = new Vector3(1f, 1f, 1f);
                        entry.transform.localPosition = new Vector3(entry.transform.localPosition.x, entry.transform.localPosition.y, 0f);
                        shownCount++;
                    }
                }
            }
        }
        this.RT = base.gameObject.GetComponent<RectTransform>();
        // Width is 50 per entry up to four, so 3 entries give 150x50. Five to eight entries give
        // 200x100, and nine to twelve give 200x150. Above twelve the size is left as it was.
        if (shownCount == 0)
        {
            this.RT.sizeDelta = new Vector2(0f, 0f);
        }
        else if (shownCount <= 4)
        {
            this.RT.sizeDelta = new Vector2(50 * shownCount, 50f);
        }
        else if (shownCount <= 8)
        {
            this.RT.sizeDelta = new Vector2(200f, 100f);
        }
        else if (shownCount <= 12)
        {
            this.RT.sizeDelta = new Vector2(200f, 150f);
        }
    }

    public LabObject labObj;

    private RectTransform RT;
}
