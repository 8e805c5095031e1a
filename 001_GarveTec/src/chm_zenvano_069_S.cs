/*
 * Sets up one chemistry scene and watches its test tube. Start points the scene camera, records
 * the scene's name and titles on the shared Lab3D state, then walks Lab3D.labObjs to bind each
 * inspector-assigned GameObject to its LabObjectChem and fill its container. Update polls the test
 * tube each frame; once the tube holds Lab3D.chem and has been shaken, it shows a message and
 * seeds chem3 once. CXSY restarts the scene by reloading the name that Start stored, so Start must
 * have run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class chm_zenvano_069_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    /// <summary>
    /// Filled only in Start, by matching Lab3D.labObjs. A field stays null if no lab object carries
    /// the matching GameObject, and Update reads labShiGuan1 without a null check.
    /// </summary>
    LabObjectChem labShiGuan1;
    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;

    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.25f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.22f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        // The fields ending in 1 are assigned before initCamrea is called with index 1.
        Lab3D.labScene.initCamrea(GameObject.Find("CenterEyeAnchor").GetComponent<Camera>(), 1);

        // CXSY reloads the scene by this name, so it must match the scene's name in the build.
        Lab3D.currentSceneName = "069";
        Lab3D.currentSceneTitleName = "60°C以下(热)";
        Lab3D.currentSceneNotesName = "并排放置；有沉淀，沉淀的组成：热的硫代硫酸钡";
        Lab3D.titleNamePY = "Shì sū Suǒ Yǐ xià Rè De Liú Dài Suān Bèi";

        // Each lab object is tested against the five GameObjects in turn. The `as` cast gives null
        // for an object that is not a LabObjectChem, and the container call that follows would
        // then throw.
        foreach (LabObject labTemp in Lab3D.labObjs)
        {
            int i;
            if (labTemp.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labTemp as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml(Lab3D.chem, 50);
            }
            else if (labTemp.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labTemp as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml(Lab3D.chem, 2);
            }
            else if (labTemp.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labTemp as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml(Lab3D.chem, 50);
                labShiJiPing2.chemContainer.AddYP(Lab3D.chem6, 1);

            }
            else if (labTemp.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labTemp as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(Lab3D.chem, 2);
                labShiJiPingDiGuan2.chemContainer.AddYP(Lab3D.chem6, 0.04f);

            }
            else if (labTemp.gmeObj == gmeShiGuan1)
            {
                labShiGuan1 = labTemp as LabObjectChem;
                // Sets every menu entry of the test tube to -1 except index 2, which keeps its
                // state. For example, with iCount 4, entries 0, 1 and 3 become -1.
                for (i = 0; i < labTemp.labMenu.iCount; i++)
                {
                    if (i == 2)
                    {
                        continue;
                    }
                    labTemp.labMenu.iMenuState[i] = -1;
                }
                labShiGuan1.chemContainer.AddYP_By_g("Ba2S2O3", 0.50f);
                labShiGuan1.chemContainer.AddYP_By_g("H2O", 0.50f);
                
            }
        }

        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage("概述", "用勺子向下压蓝色粒子放入试管。");
    }

    // Update is called once per frame
    void Update()
    {
        // These nested checks run every frame. Adding chem3 below makes the second check fail on
        // later frames, so the message and the addition happen once while chem3 stays in the tube.
        if (labShiGuan1.chemContainer.GetYPIndex(Lab3D.chem) != -1)
        {
            if (labShiGuan1.chemContainer.GetYPIndex(Lab3D.chem3) == -1)
            {
                if (labShiGuan1.labRongQi.isZhenDang)
                {
                    _MessageTiShi_S._instance.ShowMessage("JīËsuàn bèi", "K2Cr2O7");
                    // A tiny amount is enough, because only the presence of chem3 (an index other
                    // than -1) is tested.
                    labShiGuan1.chemContainer.AddYP(Lab3D.chem3,0.00001f);
                }
            }
        }

    }
    public void CXSY()
    {
        // Lab3D's static fields are not reset by a scene load, so links are cleared and Init1 runs
        // before the reload.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
