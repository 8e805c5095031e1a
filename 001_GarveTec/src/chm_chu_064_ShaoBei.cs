/*
 * Moves a material from this object onto ShaBu, then lifts ShaBu and removes it. Once this object
 * has more than nine children, Update waits just over a second. It then moves a named child onto
 * ShaBu and swaps ShaBu's two display children. After that it raises ShaBu a little each frame
 * until ShaBu is destroyed.
 */
using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;
using UnityEngine;

public class chm_chu_064_ShaoBei : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public chm_chu_064_ShaoBei()
    {
        mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
    }

    public GameObject ShaBu;
    private GameObject ziCai;
    /// <summary>
    /// Set once and never cleared; it stops the hand-over from repeating and starts the lift.
    /// </summary>
    private bool isJiYa;
    /// <summary>
    /// Adds up seconds only on frames where the child count is above nine.
    /// </summary>
    private float timeJiShi;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        if (transform.childCount > 9 && !isJiYa)
        {
            if (ziCai == null)
            {
                ziCai = base.transform.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93438)).gameObject;
            }

            if (ziCai != null)
            {
                timeJiShi += Time.deltaTime;
                if (timeJiShi > 1)
                {
                    ziCai.transform.localScale = new Vector3(0.2f, 0.3f, 0.3f);
                    ziCai.transform.SetParent(ShaBu.transform);
                    // ShaBu needs at least two children: child 1 is shown and child 0 hidden.
                    ShaBu.transform.GetChild(1).gameObject.SetActive(true);
                    ShaBu.transform.GetChild(0).gameObject.SetActive(false);
                    isJiYa = true;
                }
            }
        }

        if (isJiYa && ShaBu != null)
        {
            // The rise is per frame, not per second: from y 0 it takes about 50 frames to pass
            // 0.02. After Destroy, Unity's null check on ShaBu turns false and this block stops.
            ShaBu.transform.localPosition += new Vector3(0, 0.0004f, 0);
            Vector3 vPosition = ShaBu.transform.localPosition;
            if (vPosition.y > 0.02f)
            {
                Destroy(ShaBu);
            }
        }
    }
}
