/*
 * GuTiQY stops playback on the "Sample_Fix" canvas, swaps in the play sprite, disables this
 * Animator and refreshes rule colors; ReturnNum refreshes colors, then calls OnChangeColor(num).
 */
using UnityEngine;

public class lordetia_GuTiQY : MonoBehaviour
{

    Animator animator;
    _CanvasMain_S canvasMain;

    void GuTiQY()
    {
        canvasMain = GameObject.Find("Sample_Fix").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        this.animator.enabled = false;
        // Runs after the Animator is disabled, so the color refresh happens once playback has
        // already stopped.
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
