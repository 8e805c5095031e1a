/*
 * Keeps a UI slider in sync with one of two switch values on the lab object that owns this
 * GameObject. Start copies the stored value into the slider, value-change events write the slider
 * back, and pressing the slider raises a shared mouse-control flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class chm_FaMen : MonoBehaviour
{
    public GameObject gmeSlider;
    public string strType;
    private LabObject labObject = null;
    void Start()
    {
        // If no lab object matches, labObject stays null and later slider changes are ignored.
        labObject = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(this.gameObject, 1));
        if (labObject != null)
        {
            // Any strType other than "param1" or "param2" links the slider to neither value.
            if (strType == "param1")
            {
                gmeSlider.GetComponent<Slider>().value = labObject.fSwitch1;
            }
            else if (strType == "param2")
            {
                gmeSlider.GetComponent<Slider>().value = labObject.fSwitch2;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnSliderDown()
    {
        // Only sets the shared flag; nothing in this class clears it.
        Lab3D.isMouseCtrlButton = true;
    }
    //滑动滑动条时的事件处理函数
    public void OnSliderValueChange()
    {
        if (labObject == null)
        {
            return;
        }
        if (strType == "param1")
        {
            labObject.fSwitch1 = gmeSlider.GetComponent<Slider>().value;
        }
        else if (strType == "param2")
        {
            labObject.fSwitch2 = gmeSlider.GetComponent<Slider>().value;
        }
    }
}
