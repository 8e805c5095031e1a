/*
 * Sets up a scene with two gas bottles. Start configures the Lab3D camera and scene names. The
 * first Update replaces each bottle's contents with a single gas, O2 in one and CO2 in the other.
 * CXSY resets Lab3D and loads the scene named "chm_chu_006_S".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class chm_chu_005_S : MonoBehaviour
{
    //烧杯
    public GameObject gmeJiQiPingO2;
    public GameObject gmeJiQiPingCO2;

    bool isFirstUpdate = true;


    // Start is called before the first frame update
    void Start()
    {

        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.15f, 0);

        Lab3D.labScene.initfieldOfView1 = Lab3D.labScene.initFieldOfView1Value;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.0f);
        Lab3D.labScene.initCamrea(GameObject.Find("Main Camera").GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = "chm_chu_006_S";
        Lab3D.currentSceneTitleName = "实验03 验证CO2是否收集满";

        Lab3D.currentSceneNotesName = "chm_chu_005_S";

        Lab3D.titleNamePY = "实验03 验证CO2是否收集满";
    }

    // Update is called once per frame
    void Update()
    {
        // The filling runs only once, because the flag is cleared after the loop and later frames
        // do nothing.
        if (isFirstUpdate)
        {
            foreach (var item in Lab3D.labObjs)
            {

                //集气瓶中有氧气
                if (item.gmeObj == gmeJiQiPingO2)
                {
                    LabObjectChem jpo2;
                    jpo2 = item as LabObjectChem;
                    // ClearYP runs first, so the gas replaces the container's contents instead of
                    // adding to them.
                    jpo2.chemContainer.ClearYP();
                    // Both bottles get the same molar amount, built from the same constants
                    // divided by Lab3D.standardV, so a larger standardV gives fewer moles.
                    jpo2.chemContainer.AddYP("O2", 0.29166666f / Lab3D.standardV * 0.9317755f);
                }
                //集气瓶有二氧化碳
                if (item.gmeObj == gmeJiQiPingCO2)
                {
                    LabObjectChem jpco2;
                    jpco2 = item as LabObjectChem;
                    jpco2.chemContainer.ClearYP();
                    jpco2.chemContainer.AddYP("CO2", 0.29166666f / Lab3D.standardV * 0.9317755f);
                }
            }
            isFirstUpdate = false;
        }
    }

    public void CXSY()
    {
        // Lab3D's static state persists across scene loads, so Init1 runs before the load.
        Lab3D.Init1();
        SceneManager.LoadScene("chm_chu_006_S");
    }
}
