/*
 * Finishes one animation step by looking up the main canvas, clearing isMove, setting isFinsh,
 * putting the play sprite on the play/pause image, disabling the Animator cached in Start and
 * refreshing colors, while ReturnNum forwards numbers to the rules instance.
 */
using UnityEngine;

public class lordetia_RongQiKouSXJS : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;

    private void RongQiKouSXJS()
  {
    this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    this.canvasMain.isMove = false;
    this.canvasMain.isFinsh = true;
    this.canvasMain.playAndPauseImage.sprite = this.canvasMain.play;
    this.animator.enabled = false;
    lordetia_RulesSetting.instance.OnRefushColor();
  }

  private void ReturnNum(int num) {
    lordetia_RulesSetting.instance.OnRefushColor();
    lordetia_RulesSetting.instance.OnChangeColor(num);
  }

  private void Start() {
    this.animator = this.transform.GetComponent<Animator> ();
  }

  private void Update() {
  }
}
