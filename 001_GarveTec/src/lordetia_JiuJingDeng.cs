/*
 * JiuJingDeng ends playback on the "Sample_Fix" canvas, disables this Animator and refreshes rule
 * colors. The other methods toggle huoMiao and huoChaiHM; turning huoChaiHM on also sets isFollow,
 * which makes Update move huoChaiHMP onto huoChaiTouP each frame until HuoChaiHMOff clears it.
 */
using UnityEngine;

public class lordetia_JiuJingDeng : MonoBehaviour
{
    public GameObject huoMiao;
    public GameObject huoChaiHM;
    public Transform huoChaiTouP;
    public Transform huoChaiHMP;


    Animator animator;
    _CanvasMain_S canvasMain;
    /// <summary>
    /// True only between HuoChaiHMOn and HuoChaiHMOff; read in Update.
    /// </summary>
    bool isFollow;


    void JiuJingDeng()
    {
        canvasMain = GameObject.Find("Sample_Fix").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        this.animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    private void HuoMiaoOn()
    {
        huoMiao.SetActive(true);
    }
    private void HuoMiaoOff()
    {
        huoMiao.SetActive(false);
    }
    private void HuoChaiHMOn()
    {
        huoChaiHM.SetActive(true);
        isFollow = true;

    }
    private void HuoChaiHMOff()
    {
        huoChaiHM.SetActive(false);
        isFollow = false;
    }
    private void ReturnNum(int num)
    {
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(num);
    }


    void Start()
    {
        animator = this.transform.GetComponent<Animator>();
        // Both effects start hidden and following starts off, whatever the scene set.
        huoMiao.SetActive(false);
        huoChaiHM.SetActive(false);
        isFollow = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFollow)
        {
            // Copies position only, not rotation.
            huoChaiHMP.position = huoChaiTouP.position;

        }
    }
}
