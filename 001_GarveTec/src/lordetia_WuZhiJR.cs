/*
 * Shows and hides the paopao and hotWater objects independently and forwards numbers to the shared
 * rules instance. On finishing it resets the main canvas's isMove, isFinsh and play/pause sprite,
 * disables the Animator cached in Start and refreshes colors.
 */
using UnityEngine;

public class lordetia_WuZhiJR : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    public GameObject paopao;
    public GameObject hotWater;

    private void WuZhiJR()
  {
    this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    this.canvasMain.isMove = false;
    this.canvasMain.isFinsh = true;
    this.canvasMain.playAndPauseImage.sprite = this.canvasMain.play;
    // The animator field is only set in Start, so calling WuZhiJR before Start would hit a null
    // reference.
    this.animator.enabled = false;
    lordetia_RulesSetting.instance.OnRefushColor();
  }

  private void PaoPaoOn() {
    this.paopao.SetActive(true);
  }

  private void PaoPaoOff() {
    this.paopao.SetActive(false);
  }

  private void HotWaterOn() {
    this.hotWater.SetActive(true);
  }

  private void HotWaterOff() {
    this.hotWater.SetActive(false);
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
