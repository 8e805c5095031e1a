/*
 * Shows or hides the paopao object and forwards numbers to the shared rules instance, which gets a
 * color refresh followed by a change for the given number. On finishing it resets the main
 * canvas's isMove, isFinsh and play/pause sprite, then disables the Animator that Start cached.
 */
using UnityEngine;

public class lordetia_NongLiuSuanZQ : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    public GameObject paopao;

    private void NongLiuSuanZQ()
  {
    canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    canvasMain.isMove = false;
    canvasMain.isFinsh = true;
    canvasMain.playAndPauseImage.sprite = canvasMain.play;
    this.animator.enabled = false;
    lordetia_RulesSetting.instance.OnRefushColor();
  }

  private void PaoPaoOn() {
    this.paopao.SetActive(true);
  }

  private void PaoPaoOff() {
    this.paopao.SetActive(false);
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
