/*
 * While Beging is true, scrolls a ScrollRect horizontally by 1 normalized unit per second and
 * wraps back to 0 once the position passes 2. Res snaps it back to the start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ScrollText : MonoBehaviour
{
    public bool Beging;
    public bool NeedRe;
    ScrollRect rect;
    private float _moveSpeed = 1;

    void Start()
    {
        rect = GetComponent<ScrollRect>();
        if (NeedRe)
        {
            // FirstMenu sets NeedRe when it adds this component, so the label starts at its left
            // edge.
            Res();
        }
  
    }
    void Update()
    {
        if (Beging)
        {
        ScrollValue();
        }
    }
    private void ScrollValue()
    {
        // The position runs from 0 to past 2 before wrapping, so at speed 1 one cycle takes about
        // two seconds.
        if (rect.horizontalNormalizedPosition>2)
        {
         rect.horizontalNormalizedPosition = 0; 
        }
            rect.horizontalNormalizedPosition += _moveSpeed * Time.deltaTime;
    }
    public void Res()
    {
        rect.horizontalNormalizedPosition = 0;
    }
}
