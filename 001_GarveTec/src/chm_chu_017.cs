/*
 * Sets up one chemistry scene. Start configures the camera and the scene titles in Lab3D. The
 * first Update loads the container linked in the Inspector with its starting contents, and every
 * later Update forces several of that container's menu entries to state 0. CSXY reinitialises
 * Lab3D and reloads the scene.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_chu_017 : MonoBehaviour
{
    private LabObjectChem labO2;
    private bool isFirstUpdate = true;
    private Camera ca;
    /// <summary>
    /// Assigned in the Inspector and matched by reference against each registered LabObject's
    /// gmeObj.
    /// </summary>
    public GameObject gmeJiQiPingO2;
    public GameObject TieJiaA;
    public GameObject TieJiaB;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(+0.000f, +0.200f, -0.500f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.15f, 0);
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(Lab3D.curXiuGai.CSXG(@"Main Camera")).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = @"chm_chu_017";
        Lab3D.currentSceneTitleName = Lab3D.curXiuGai.CSXG(@"C009-钠与水反应(1)");
        Lab3D.currentSceneNotesName = Lab3D.curXiuGai.CSXG(@"chm020-中学化学虚拟实验-“钠与水反应”实验说明");
        Lab3D.titleNamePY = Lab3D.curXiuGai.CSXG(@"<b>C009 钠与水反应(1)</b>");
        ca = Camera.main;
    }

    void Update()
    {
        // The first frame fills the oxygen jar, once.
        if (isFirstUpdate)
        {
            // If several records point to the same object, the last one processed wins; if none
            // match, labO2 stays null.
            foreach (LabObject lab in Lab3D.labObjs)
            {
                if (lab.gmeObj == gmeJiQiPingO2)
                {
                    labO2 = lab as LabObjectChem;
                    // Clearing first makes the contents exactly these two amounts, rather than
                    // adding them to whatever the container held.
                    labO2.chemContainer.ClearYP();
                    labO2.chemContainer.AddYP(Lab3D.curXiuGai.CSXG(@"水"), 1f);
                    labO2.chemContainer.AddYP(Lab3D.curXiuGai.CSXG(@"钠"), 0.27364665f / Lab3D.standardV * 0.9317755f);
                    labO2.isMenuAutoControl = true;
                }
            }
            isFirstUpdate = false;
        }

        // This runs every frame, so it overrides any state set elsewhere. The menu needs at least
        // nine entries, and entries 5 and 6 are left as they are.
        labO2.labMenu.iMenuState[0] = 0;
        labO2.labMenu.iMenuState[1] = 0;
        labO2.labMenu.iMenuState[2] = 0;
        labO2.labMenu.iMenuState[3] = 0;
        labO2.labMenu.iMenuState[4] = 0;
        labO2.labMenu.iMenuState[7] = 0;
        labO2.labMenu.iMenuState[8] = 0;
    }

    public void CSXY()
    {
        // Shared Lab3D state is reinitialised before the scene is loaded again by name.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_017");
    }
}
