/*
 * Sets the Lab3D scene names and the first camera view when the scene starts, and lets CXSY reset
 * Lab3D and reload the same scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_011_S : MonoBehaviour
{
    void Start()
    {
        //Lab3D
        Lab3D.currentSceneName = "chu_011";
        Lab3D.currentSceneTitleName = "CaiKuangJi";
        Lab3D.currentSceneNotesName = "chm_chu_011_Notes";
        Lab3D.titleNamePY = "chaiWuXian";
        //===1
        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.2f, -0.3f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        // Every channel is 80 of 255, which gives an opaque mid grey.
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 255f / 255f);
        // The settings above must be assigned before initCamrea reads them for view 1.
        Lab3D.labScene.initCamrea(GameObject.Find("MainCamera").GetComponent<Camera>(), 1);
    }

    void Update()
    {

    }

    //==========
    public void CXSY()
    {
        // Lab3D.Init1 runs before the reload of "chu_011", the name Start assigns to
        // currentSceneName.
        Lab3D.Init1();
        SceneManager.LoadScene("chu_011");
    }
}
