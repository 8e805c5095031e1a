/*
 * Turns mouse-wheel input into movement of a vertical Scrollbar. UI_Slider reads the wheel axis
 * and moves the value by speed pixels, expressed as a fraction of the distance by which the
 * content is taller than the viewport, clamped to 0..1. If no scrollbar is assigned, Start takes
 * the viewport from child 0, the scrollbar from child 2 and the content from the viewport's first
 * child.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarVertical : MonoBehaviour
{

    public GameObject gmeScrollbarVertical; 
    public GameObject gmeContentItems;      
    public GameObject gmeViewPort;   
    public float speed = 40;


    void Start()
    {
        if (gmeScrollbarVertical == null)
        {
            // The viewport and content are looked up only when the scrollbar is unassigned;
            // assigning the scrollbar alone leaves them as set in the Inspector.
            gmeScrollbarVertical = transform.GetChild(2).gameObject;
            gmeViewPort = transform.GetChild(0).gameObject;
            gmeContentItems = gmeViewPort.transform.GetChild(0).gameObject;
        }

    }
    public void UI_Slider()
    {
         float delta = Input.GetAxis("Mouse ScrollWheel");

        if (delta > 0)
        {
            // The step is speed divided by the scrollable range. For example, content 1040 tall in
            // a 640 viewport gives a range of 400, so speed 40 moves the value 0.1 per wheel
            // notch.
            gmeScrollbarVertical.GetComponent<Scrollbar>().value += speed / ((gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height));
            if (gmeScrollbarVertical.GetComponent<Scrollbar>().value > 1f)
            {
                gmeScrollbarVertical.GetComponent<Scrollbar>().value = 1f;
            }
        }
        else if (delta < 0)
        {
            gmeScrollbarVertical.GetComponent<Scrollbar>().value -= speed / ((gmeContentItems.GetComponent<RectTransform>().rect.height - gmeViewPort.GetComponent<RectTransform>().rect.height));
            if (gmeScrollbarVertical.GetComponent<Scrollbar>().value < 0f)
            {
                gmeScrollbarVertical.GetComponent<Scrollbar>().value = 0;
            }
        }
    }
}
