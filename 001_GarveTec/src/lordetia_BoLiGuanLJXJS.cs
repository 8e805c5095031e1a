/*
 * BoLiGuanLJXJS marks playback finished on the "Sample_Fix" canvas, disables this Animator and
 * refreshes rule colors; ReturnNum refreshes, then passes num to OnChangeColor.
 */
using UnityEngine;

public class lordetia_BoLiGuanLJXJS : MonoBehaviour
{

    Animator animator;
    _CanvasMain_S canvasMain;

    void BoLiGuanLJXJS()
    {
        // The canvas is looked up by name on each call rather than in Start, so "Sample_Fix" must
        // exist whenever this runs.
        canvasMain = GameObject.Find("Sample_Fix").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        this.animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    private void ReturnNum(int num)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(num);
    }


    void Start()
    {
        animator = this.transform.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
