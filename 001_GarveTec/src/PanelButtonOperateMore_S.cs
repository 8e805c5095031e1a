using UnityEngine;

public class PanelButtonOperateMore_S : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //鼠标-按下
    public void OnPointDown()
    {
        // Ignored while a dialog is open, so the extended menu never opens over it.
        if (Lab3D.isShowingDialog) return;
        Lab3D.isMouseCtrlButton = true; //全屏显示控制钮
        LabObjectChem obj3D = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        // Type 2 selects the extended view of the last selected item's menu; the cast result is
        // used unchecked.
        obj3D.labMenu.iShowType = 2; //显示更多
        Lab3D.menuLabObject.labMenu.isShowing = false;
    }//
}
