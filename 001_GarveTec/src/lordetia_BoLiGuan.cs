/*
 * BoLiGuan stops playback on the _CanvasMain_S found on "Sample_Fix", shows its play sprite,
 * disables this Animator and refreshes rule colors; ReturnNum refreshes colors, then calls
 * OnChangeColor(num).
 */
using UnityEngine;

public class lordetia_BoLiGuan : MonoBehaviour {

    Animator animator;
    _CanvasMain_S canvasMain;

    void BoLiGuan()
    {
        canvasMain=GameObject.Find("Sample_Fix").GetComponent<_CanvasMain_S>();
        canvasMain.isMove = false;
        canvasMain.isFinsh = true;
        canvasMain.playAndPauseImage.sprite = canvasMain.play;
        // Depends on Start having cached the Animator first.
        this.animator.enabled = false;
        lordetia_RulesSetting.instance.OnRefushColor();
    }
    private void ReturnNum(int num){
        lordetia_RulesSetting.instance.OnRefushColor();
        lordetia_RulesSetting.instance.OnChangeColor(num);
    }


	void Start () {
        animator = this.transform.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
