/*
 * Highlights one of five Text labels at a time: each StepN call first resets all five to
 * translucent gray through HuiFuColor, then paints its own label opaque orange through
 * ChangeTextColor.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextColorChange : MonoBehaviour
{
    public GameObject tt1;
    public GameObject tt2;
    public GameObject tt3;
    public GameObject tt4;
    public GameObject tt5;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Step1()
    {
        HuiFuColor();
        ChangeTextColor(tt1);
        // Only Step1 also clears the Animator bool "s"; this needs an Animator on the same
        // GameObject.
        this.GetComponent<Animator>().SetBool("s", false);
    }
    public void Step2()
    {
        HuiFuColor();
        ChangeTextColor(tt2);
    }
    public void Step3()
    {
        HuiFuColor();
        ChangeTextColor(tt3);
    }
    public void Step4()
    {
        HuiFuColor();
        ChangeTextColor(tt4);
    }
    public void Step5()
    {
        HuiFuColor();
        ChangeTextColor(tt5);
    }
    void ChangeTextColor(GameObject T)
    {
        // Orange is RGB 241, 143, 55 divided by 255 into Unity's 0 to 1 range, with full alpha.
        T.GetComponent<Text>().color = new Color(241 / 255f, 143 / 255f, 55 / 255f, 1);
    }
    void HuiFuColor()
    {
        // Gray 184/255 with alpha 184/255, about 0.72, so labels that are not selected stay partly
        // see-through.
        tt1.GetComponent<Text>().color = new Color(184 / 255f, 184 / 255f, 184 / 255f, 184 / 255f);
        tt2.GetComponent<Text>().color = new Color(184 / 255f, 184 / 255f, 184 / 255f, 184 / 255f);
        tt3.GetComponent<Text>().color = new Color(184 / 255f, 184 / 255f, 184 / 255f, 184 / 255f);
        tt4.GetComponent<Text>().color = new Color(184 / 255f, 184 / 255f, 184 / 255f, 184 / 255f);
        tt5.GetComponent<Text>().color = new Color(184 / 255f, 184 / 255f, 184 / 255f, 184 / 255f);
    }
}
