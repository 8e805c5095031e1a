/*
 * Manages water effects for one object: Start hides water and waterSG, their On/Off methods toggle
 * them, and waterSG follows waterPosition every frame. ShowClear reveals the canvas's showImage
 * unless isEnterBlack is set, and XiDiBLYQ hides it again, clears isShow, resets isMove, isFinsh
 * and the play sprite, then disables the Animator.
 */
using UnityEngine;

public class lordetia_XiDiBLYQ : MonoBehaviour
{
    private Animator animator;
    private _CanvasMain_S canvasMain;
    public GameObject water;
    public GameObject waterSG;
    public Transform waterPosition;

    private void XiDiBLYQ()
    {
      this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
      this.canvasMain.isMove = false;
      this.canvasMain.isFinsh = true;
      this.canvasMain.isShow = false;
      this.canvasMain.playAndPauseImage.sprite = this.canvasMain.play;
      this.animator.enabled = false;
      this.canvasMain.showImage.SetActive(false);
      lordetia_RulesSetting.instance.OnRefushColor();
    }

  private void ReturnNum(int num) {
    lordetia_RulesSetting.instance.OnRefushColor();
    lordetia_RulesSetting.instance.OnChangeColor(num);
  }

  private void WaterOn() {
    this.water.SetActive(true);
  }

  private void WaterOff() {
    this.water.SetActive(false);
  }

  private void WaterSGOn() {
    this.waterSG.SetActive(true);
  }

  private void WaterSGOff() {
    this.waterSG.SetActive(false);
  }

  private void ShowClear() {
    // canvasMain is looked up here as well, because Start does not assign it and only XiDiBLYQ
    // otherwise does.
    this.canvasMain = GameObject.Find(insert_string.a661af04cx).GetComponent<_CanvasMain_S>();
    if (!this.canvasMain.isEnterBlack)
      this.canvasMain.showImage.SetActive(true);
    // isShow becomes true even when isEnterBlack keeps the image hidden.
    this.canvasMain.isShow = true;
  }

  private void Start()
  {
    this.animator = this.transform.GetComponent<Animator> ();
    this.water.SetActive(false);
    this.waterSG.SetActive(false);
  }

  private void Update() {
    // waterPosition must be assigned, since this runs every frame.
    this.waterSG.transform.position = this.waterPosition.position;
  }
}
