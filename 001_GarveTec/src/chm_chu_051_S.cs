/*
 * Sets up one chemistry scene: it places the camera, sets the scene titles and loads three
 * containers with fixed reagent amounts. Each container is matched by its GameObject among the
 * registered lab objects. The class also provides button handlers to show the later panel, reload
 * the scene and lock mouse control. The static State is reset to 0 in Awake, and DengDai sets it
 * to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_051_S : MonoBehaviour {

	public GameObject gmeShaoBeiH2O;
	public GameObject gmeShaoBeiYou;
    public GameObject gmeLvZhi;

    public GameObject gmePanelMonthsLater;

    public GameObject buttonNextWeek;

    public static int State;

    LabObjectChem LabShaoBeiH2O;
	LabObjectChem LabShaoBeiYou;
    LabObjectChem LabLvZhi;

    // Use this for initialization
    void Awake()
    {
        // State is static, so it would keep its value across scene loads; resetting it here means
        // a reload through CXSY starts again at 0.
        State = 0; 
    }
	void Start () {

        //位置
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        //角度
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);

        Lab3D.labScene.initfieldOfView1 = 60;

        Lab3D.labScene.backGroundColor1 =new Color( 80.0f/255, 80.0f/255, 80.0f/255, 1);

        // The camera is set up only after the index-1 position, look-at point, field of view and
        // colour are assigned.
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "化学实验模拟";
        Lab3D.currentSceneTitleName = "化学实验模拟";
        Lab3D.currentSceneNotesName = "制作聚四氯乙烯";

        Lab3D.titleNamePY = "制作聚四氯乙烯";

        // Only lab objects already in Lab3D.labObjs when Start runs can be matched and given
        // reagents.
        foreach(LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShaoBeiH2O)
            {
                LabShaoBeiH2O = labObject as LabObjectChem;

                LabShaoBeiH2O.chemContainer.AddYP_By_g("HCL", 200);
            }

            if (labObject.gmeObj == gmeShaoBeiYou)
            {
                LabShaoBeiYou= labObject as LabObjectChem;

                LabShaoBeiYou.chemContainer.AddYP_By_g("Cl2", 160);
            }
            
            if (labObject.gmeObj == gmeLvZhi)
            {
                LabLvZhi = labObject as LabObjectChem;

                LabLvZhi.chemContainer.AddYP_By_g("ZN", 5);
            }

        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void DengDai()
    {
        // This marks the waiting step, shows the panel, hides the next-week button and sets
        // isMouseCtrlButton.
        State = 1;

        gmePanelMonthsLater.SetActive(true);

        Lab3D.isMouseCtrlButton = true;

        buttonNextWeek.SetActive(false);
    }

    public void CXSY()
    {
        // Lab3D is reset before the scene is loaded again.
        Lab3D.Init1();

        SceneManager.LoadScene("化学实验模拟");
    }

    public void NoMove()
    {
        Lab3D.isMouseCtrlButton  = true;
    }

}
