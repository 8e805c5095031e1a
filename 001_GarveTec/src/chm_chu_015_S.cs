/*
 * Sets up the camera and scene titles for this scene, and on the first frame fills the container
 * of the object assigned to gmeJiQiPingO2 with a fixed amount of "Cl2". CSXY resets Lab3D and
 * reloads this scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Net.Sockets;
using UnityEngine.UI;
using System.Collections.Concurrent;

public class chm_chu_015_S : MonoBehaviour {

	// Use this for initialization
	public GameObject gmeJiQiPingO2;
    bool isFirstUpdate=true;
	void Start () {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.15f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(80.0f / 255, 80.0f / 255, 80.0f / 255, 1);
        // Sends the settings above to the camera named "camrea" as view 1.
        Lab3D.labScene.initCamrea(GameObject.Find("camrea").GetComponent<Camera>(), 1);
        // This name matches the scene that CSXY reloads.
        Lab3D.currentSceneName = "EXP2_6_Chm_S";
        Lab3D.titleNamePY = "实验2－6：电解法制氯气练习";
        Lab3D.currentSceneTitleName = "实验2－6 电解法制氯气练习";
        Lab3D.currentSceneNotesName = "实验2－6_电解法制氯气练习";
    }
	
	// Update is called once per frame

	void Update () {
        // This runs in the first Update instead of Start, because every Start has run by then, so
        // objects that add themselves to Lab3D.labObjs in Start are already listed.
        if (isFirstUpdate)
        {
            foreach (var labObject in Lab3D.labObjs)
            {
                LabObjectChem labObjChem = labObject as LabObjectChem;
                if (labObject.gmeObj == gmeJiQiPingO2)
                {
                    labObjChem.chemContainer.ClearYP();
                    // The amount is scaled by Lab3D.standardV.
                    labObjChem.chemContainer.AddYP("Cl2", 0.29166666f/Lab3D.standardV*0.9317755f) ;
                    labObjChem.isMenuEnable = false;
                }
            }
            isFirstUpdate = false;
        }
	}
    public void CSXY()
    {
        // Lab3D.Init1 runs before the reload.
        Lab3D.Init1();
        SceneManager.LoadScene("EXP2_6_Chm_S");
    }
    
}
