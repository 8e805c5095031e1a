/*
 * FenMoQY ends playback on the _CanvasMain_S of "Sample_Fix", disables this Animator and refreshes
 * rule colors; four private methods show or hide yaofen and yaofenSG separately, and ReturnNum
 * refreshes colors before calling OnChangeColor(num).
 */
using UnityEngine;

public class lordetia_FenMoQY : MonoBehaviour
{

    Animator animator;
    _CanvasMain_S canvasMain;

    public GameObject yaofen;
    public GameObject yaofenSG;

    void FenMoQY()
    {
        canvasMain = GameObject.Find("Sample_Fix").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        // Depends on Start having cached the Animator.
        this.animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    /// <summary>
    /// Nothing here hides yaofen or yaofenSG at start, so their first state is whatever the scene
    /// sets.
    /// </summary>
    private void YaoFenOn()
    {
        yaofen.SetActive(true);
    }
    private void YaoFenOff()
    {
        yaofen.SetActive(false);
    }
    private void YaoFenSGOn()
    {
        yaofenSG.SetActive(true);
    }
    private void YaoFenSGOff()
    {
        yaofenSG.SetActive(false);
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
