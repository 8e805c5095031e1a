/*
 * JianChaQMX ends playback on the _CanvasMain_S of "Sample_Fix", disables this Animator and
 * refreshes rule colors; PaoPaoOn and PaoPaoOff toggle the paopao object, and ReturnNum refreshes
 * colors before calling OnChangeColor(num).
 */
using UnityEngine;

public class lordetia_JianChaQMX : MonoBehaviour
{

    Animator animator;
    _CanvasMain_S canvasMain;

    public GameObject paopao;

    void JianChaQMX()
    {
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
    private void PaoPaoOn()
    {
        // paopao is not hidden in Start, so its initial visibility comes from the scene.
        paopao.SetActive(true);
    }
    private void PaoPaoOff()
    {
        paopao.SetActive(false);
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
