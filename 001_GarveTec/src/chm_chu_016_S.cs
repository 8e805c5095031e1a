/*
 * Sets up the camera, pan limits and titles for this scene in Start, then on the first Update
 * refills the oxygen bottle object with a fixed amount of O2. OnDisable sets the pan limits back
 * to a wider range, and CSXY resets Lab3D and reloads this scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_016_S : MonoBehaviour
{

    public GameObject gmeJiQiPingO2;
    private bool isFirstUpdate = true;
    
   



    // Start is called before the first frame update
    void Start()
    {

        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.2373635f, -0.8736347f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.2373635f, 0.0f);

        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;   // 镜头缩放值
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 255 / 255.0f);  // 无论什么场景深灰色系


        Lab3D.labScene.initCamrea(GameObject.Find(Lab3D.STR_MainCamera).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = Lab3D.STR_chm_chu_016 ;
        Lab3D.currentSceneTitleName = Lab3D.SceneTitleNameDCZ ;
        Lab3D.currentSceneNotesName = Lab3D.TitleNoteJieSeCaoZuo;
        Lab3D.titleNamePY = Lab3D.STR_ChemicalNamePY;

        Lab3D.labScene.minCameraPosition1 = new Vector3(-6.8f, -0.6f, -7.15f);  // 轨道 Orbit 模式(按住左键拖动) 平移镜头时的时的镜头上下左右移动的最小范围
        Lab3D.labScene.maxCameraPosition1 = new Vector3(4.35f, 1.2f, 0.04f); ;  // 轨道 Orbit 模式(按住左键拖动) 平移镜头时的时的镜头上下左右移动的最大范围
    }

    void OnDisable()
    {

        // Restores the wider pan range when this script is disabled, replacing the narrower range
        // that Start set.
        Lab3D.labScene.minCameraPosition1 = new Vector3(-3.0f, -0.6f, -8.5f);
        Lab3D.labScene.maxCameraPosition1 = new Vector3(3.0f, 1.2f, 2.6f);

    }


    // Update is called once per frame
    void Update()
    {


        // Runs on the first Update, after every Start has run, so it replaces whatever the
        // bottle's own setup put in it.
        if (isFirstUpdate)
        {
            foreach (LabObject labObj in Lab3D.labObjs)
            {
                if (labObj.gmeObj == gmeJiQiPingO2)
                {
                    LabObjectChem labObjChem = labObj as LabObjectChem;
                    labObjChem.chemContainer.ClearYP();
                    // Moles come from dividing the volume by Lab3D.standardV and then scaling by
                    // the fixed factor.
                    labObjChem.chemContainer.AddYP(Lab3D.STR_O2, 0.29166666f / Lab3D.standardV * 0.9317755f);   //  标况下体积换算成摩尔


                }
            }
        }

        isFirstUpdate = false;
    }



    public void CSXY() //初始化仪器
    {
        // Lab3D's static state survives a scene reload, so Init1 is called before the load.
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.STR_chm_chu_016);
    }


  
}
