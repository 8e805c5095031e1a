/*
 * Lets four sliders edit an RGBA colour shown live on a preview panel, and copies the final colour
 * to a return object's Image when this object is disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class _ColorSetting_S : MonoBehaviour
{
    public Color color;

    public GameObject gmePanelColor;
    public Slider sliderR, sliderG, sliderB, sliderA;
    public GameObject gmeReturn;

    /// <summary>
    /// Stays false until the first Update, so OnSliderChanger calls fired while Start sets the
    /// sliders one by one cannot rebuild color from partly updated values.
    /// </summary>
    bool isCanSlider;
    private void Start()
    {
        sliderR.value = color.r;
        sliderG.value = color.g;
        sliderB.value = color.b;
        sliderA.value = color.a;

        gmePanelColor.GetComponent<Image>().color = color;
        // In these two display modes the local z is reset to 0, keeping x and y.
        if (Lab3D.showModel == "清实验界面" || Lab3D.showModel == "MODE_PLACEHOLDER")
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        isCanSlider = true;
    }

    public void OnSliderChanger()
    {
        if (isCanSlider)
        {
            color = new Color(sliderR.value, sliderG.value, sliderB.value, sliderA.value);
            gmePanelColor.GetComponent<Image>().color = color;
        }
    }

    /// <summary>
    /// If gmeReturn is assigned, it receives whatever colour was last accepted.
    /// </summary>
    public void OnDisable()
    {
        if(gmeReturn != null)
            gmeReturn.GetComponent<Image>().color = color;
    }

}
