/*
 * Slides a UI element up and down between a rest position and a lowered one, and swaps which of
 * two buttons is visible. The click handlers set a direction flag. Update follows that flag each
 * frame until the element passes its target, then snaps it into place.
 */
using UnityEngine;

public partial class bly_Chu_mainstep : MonoBehaviour
{
    Vector3 yl;
    public GameObject btn_up;

    public GameObject btn_down;

    private RectTransform rectTransform;//目标对象

    public int step;//点击滑动距离
    private int UpOrDown;
    private Vector2 oldPos;
    void Start()
    {
        yl = transform.position;
        rectTransform = GetComponent<RectTransform>();
        // This starting position is the upper stop for both slides.
        oldPos = rectTransform.anchoredPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (UpOrDown == 1)
        {
            // The speed is 54 * step units per second over a distance of 27 * step, so each slide
            // takes about half a second. With step 2, for example, the element moves 108 units per
            // second over 54 units.
            rectTransform.anchoredPosition += new Vector2(0, (27 * step)) * Time.deltaTime * 2;
            Vector2 position = rectTransform.anchoredPosition;
            if (position.y > oldPos.y)
            {
                // Snapping removes the last frame's overshoot, and clearing the flag stops the
                // movement.
                rectTransform.anchoredPosition = oldPos;
                UpOrDown = 0;
            }
        }
        else if (UpOrDown == 2)
        {
            rectTransform.anchoredPosition += new Vector2(0, (-27 * step)) * Time.deltaTime * 2;
            Vector2 position = rectTransform.anchoredPosition;
            if (position.y < (oldPos.y - (27 * step)))
            {
                rectTransform.anchoredPosition = oldPos + new Vector2(0, (-27 * step));
                UpOrDown = 0;
            }
        }
    }

    /// <summary>
    /// 当成为顶点弄出下
    /// </summary>
    public void up()
    {
        btn_up.SetActive(false);
        btn_down.SetActive(true);
        GetComponent<Animator>().SetBool("UNREADABLE_16332", false);
        GetComponent<Animator>().SetBool("UNREADABLE_16340", false);
    }


    /// <summary>
    /// 当成为最下方弄出
    /// </summary>
    public void down()
    {
        btn_up.SetActive(true);
        btn_down.SetActive(false);

    }

    public void click_up()
    {
        btn_up.SetActive(false);
        btn_down.SetActive(true);
        UpOrDown = 1;
    }

    public void click_down()
    {
        btn_up.SetActive(true);
        btn_down.SetActive(false);
        UpOrDown = 2;
    }
}
