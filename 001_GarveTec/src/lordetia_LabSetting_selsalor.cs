/*
 * Finds the notes canvas on Awake so that HideNotes can later deactivate it. On Start it sets the
 * shared lab scene background to mid grey and chooses a camera setup from the pending scene name.
 * It then clears the scene name, title and notes name and resets the field of view.
 */
using UnityEngine;

public class lordetia_LabSetting_selsalor : MonoBehaviour {
    GameObject Notes;
    // Use this for initialization
    void Awake()
    {
        // GameObject.Find returns null when no active object has this name, and HideNotes would
        // then throw.
        Notes = GameObject.Find("CanvasForNotes");
    }

    void Start()
    {
        //场景的背景颜色
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1f);
        Lab3D.titleNamePY = "";
        // The floor scenes keep their camera settings unchanged, and any name not listed gets the
        // default camera and look-at positions.
        switch (Lab3D.currentSceneName)
        {
            case "syxGuanSHY105":
            case "syxGuanSHY201":
                {
                    Lab3D.labScene.initCamrea(GameObject.Find("CameraRight").GetComponent<Camera>(), 1);
                    break;
                }
            case "syxFloor23321":
            case "syxFloor23322":
            case "syxFloor23323":
                {

                    break;
                }
            default:
                {
                    Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.3f, -0.75f);
                    Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.2f, 0f);  //校正位置
                    break;
                }
        }
        // This is cleared only after the switch, because the switch reads it first.
        Lab3D.currentSceneName = "";
        Lab3D.currentSceneTitleName = "";
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.currentSceneNotesName = "";
    }
    // Update is called once per frame
    void Update () {
	
	}
    public void HideNotes()
    {
        Notes.SetActive(false);
    }
}
