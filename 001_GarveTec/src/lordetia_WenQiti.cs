/*
 * Wenqiti jumps the Animator into a state about 83% through on layer 0, sets a float parameter to
 * -1.5 and marks isReturn. The next Refush then resets the main canvas, restores the parameter to
 * 1.5, disables the Animator and refreshes colors.
 */
using UnityEngine;

public class lordetia_WenQiti : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    private bool isReturn;

    private void Wenqiti()
  {
    this.animator.Play(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9502), 0, 0.8333333f);
    this.animator.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9522), -1.5f);
    this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    this.isReturn = true;
  }

  private void Refush()
  {
    // Refush acts only once after each Wenqiti, which also ensures canvasMain was assigned before
    // it is used.
    if (!this.isReturn)
      return;
    this.isReturn = false;
    this.canvasMain.isMove = false;
    this.canvasMain.isFinsh = true;
    this.canvasMain.playAndPauseImage.sprite = this.canvasMain.play;
    this.animator.SetFloat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(9522), 1.5f);
    this.animator.enabled = false;
    lordetia_RulesSetting.instance.OnRefushColor();
  }

  private void ReturnNum(int num) {
    // Numbers are ignored between Wenqiti and the following Refush.
    if (this.isReturn)
      return;
    lordetia_RulesSetting.instance.OnRefushColor();
    lordetia_RulesSetting.instance.OnChangeColor(num);
  }

  private void Start() {
    this.animator = this.transform.GetComponent<Animator> ();
    this.isReturn = false;
  }

  private void Update() {
  }
}
