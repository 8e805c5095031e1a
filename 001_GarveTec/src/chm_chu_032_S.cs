/*
 * Prepares a chemistry lab scene: Start writes titles and camera settings into Lab3D's shared
 * static state, initialises the 3D camera, then finds the two assigned objects in Lab3D.labObjs
 * and fills each container with reagent "PY01". CXSY resets Lab3D and reloads the scene by the
 * same name stored as currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_032_S : MonoBehaviour
{
    public GameObject gmeShaoBei100;
    public GameObject gmeShiGuan;

    LabObjectChem labShaoBei100;
    LabObjectChem labShiGuan;

    float waterDis;
    bool isStartSend;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.titleNamePY = "正确量取液体药品";
        Lab3D.currentSceneName = "化学实验";
        Lab3D.currentSceneTitleName = "化学实验";
        Lab3D.currentSceneNotesName = "化学实验";
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 1f);
        // Called after the four "1" camera fields are set, passing the same index 1.
        Lab3D.labScene.initCamrea(GameObject.Find("3DCamera").GetComponent<Camera>(), 1);
        foreach (LabObject lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeShaoBei100)
            {
                // `as` yields null if the match isn't a LabObjectChem, so the next line would
                // throw.
                labShaoBei100 = lab as LabObjectChem;
                labShaoBei100.chemContainer.AddYP("PY01", 0.5f);
            }
            else if (lab.gmeObj == gmeShiGuan)
            {
                labShiGuan = lab as LabObjectChem;
                // The test tube gets "PY01" by volume and mass, while the beaker above gets a
                // plain amount of 0.5.
                labShiGuan.chemContainer.AddYP_By_ml("PY01", 5f);
                labShiGuan.chemContainer.AddYP_By_g("PY01", 3.5f);
            }
        }
        isStartSend = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void CXSY()
    {
        // 重置状态
        Lab3D.Init1();
        // 重新加载场景
        SceneManager.LoadScene("化学实验");
    }
}
