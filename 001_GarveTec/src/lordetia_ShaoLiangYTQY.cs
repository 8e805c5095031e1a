/*
 * On finishing, resets the main canvas flags and play/pause sprite, disables the Animator that
 * Start cached and refreshes colors through the shared rules instance.
 */
using UnityEngine;

public class lordetia_ShaoLiangYTQY : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;

    private void ShaoLiangYTQY()
  {
    this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    this.canvasMain.isMove = false;
    this.canvasMain.isFinsh = true;
    this.canvasMain.playAndPauseImage.sprite = this.canvasMain.play;
    this.animator.enabled = false;
    lordetia_RulesSetting.instance.OnRefushColor();
  }

  private void ReturnNum(int num) {
    // Each call first refreshes colors, then applies the change for num.
    lordetia_RulesSetting.instance.OnRefushColor();
    lordetia_RulesSetting.instance.OnChangeColor(num);
  }

  private void Start() {
    this.animator = this.transform.GetComponent<Animator> ();
  }

  private void Update() {
  }
}
