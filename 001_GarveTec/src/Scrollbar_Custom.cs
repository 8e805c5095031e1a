/*
 * Steps the attached Scrollbar with the left and right arrow keys, clamped to 0..1, and publishes
 * the value in static sbVal. The step is 8 divided by the number of items under the parent's first
 * grandchild. With 16 items, each press moves 0.5.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Scrollbar_Custom : MonoBehaviour
{

    public static float changeSpeed;

    public static float sbVal; //0-最左边 1-最右边
    private Scrollbar scb;
    private float childCounts;

    void Start()
    {
        for (int i = 0; i < base.transform.parent.GetChild(0).GetChild(0).childCount; i++)
        {
            childCounts++;
        }

        changeSpeed = 8 / childCounts;

        scb = transform.GetComponent<Scrollbar>();
        sbVal = scb.value;
    }

    void Update()
    {

        //方向键控制滚动条
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {

            // The value is re-read on each press so that mouse changes to the bar are kept.
            sbVal = scb.value;
            sbVal -= changeSpeed;
            if (sbVal < 0)
            {
                sbVal = 0;
            }
            scb.value = sbVal;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {

            sbVal = scb.value;
            sbVal += changeSpeed;
            if (sbVal > 1)
            {
                sbVal = 1;
            }
            scb.value = sbVal;
        }
    }
}
