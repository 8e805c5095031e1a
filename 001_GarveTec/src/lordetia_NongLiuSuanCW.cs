/*
 * Toggles effect objects, forwards numbers to the shared rules instance for recoloring, and on
 * finishing resets the main canvas's flags and play/pause sprite and stops this object's Animator.
 * The Animator is cached in Start, so the finishing method depends on Start having run first.
 */
using UnityEngine;

public class lordetia_NongLiuSuanCW : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    public GameObject paopao;
    public GameObject hotWater;
    public GameObject waterFJ;

    private void NongLiuSuanCW()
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

  private void PaoPaoOn() {
    // waterFJ is switched on here, but PaoPaoOff leaves it on; only HotWaterOff switches it off
    // again.
    this.paopao.SetActive(true);
    this.waterFJ.SetActive(true);
  }

  private void PaoPaoOff() {
    this.paopao.SetActive(false);
  }

  private void HotWaterOn() {
    this.hotWater.SetActive(true);
  }

  private void HotWaterOff() {
    this.hotWater.SetActive(false);
    this.waterFJ.SetActive(false);
  }

  private void Start() {
    this.animator = this.transform.GetComponent<Animator> ();
  }

  private void Update() {
  }
}
