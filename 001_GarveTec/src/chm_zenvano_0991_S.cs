/*
 * Prepares a scene with a reagent bottle, its dropper and six test tubes. Start sets the camera
 * and the shared Lab3D scene names, then matches each entry of Lab3D.labObjs to the
 * inspector-assigned GameObjects and loads its container. The bottle and dropper get Lab3D.chem by
 * volume, and each tube gets 0.02 of a different chem value, with tubes 2 to 6 marked as
 * dissolving. Update is empty, so no per-frame checks run here. CXSY restarts the scene using the
 * name that Start stored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class chm_zenvano_0991_S : MonoBehaviour
{
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShiGuan4;
    public GameObject gmeShiGuan5;
    public GameObject gmeShiGuan6;
    /// <summary>
    /// Set only in Start, when a lab object's gmeObj equals the matching public GameObject; an
    /// unmatched field stays null.
    /// </summary>
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiGuan;
    LabObjectChem labShiGuan2;
    LabObjectChem labShiGuan3;
    LabObjectChem labShiGuan4;
    LabObjectChem labShiGuan5;
    LabObjectChem labShiGuan6;
    int state;
    // Start is called before the first frame update
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.11f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
        // The fields ending in 1 are assigned before initCamrea is called with index 1.
        // GameObject.Find returns null if no active CenterEyeAnchor exists, and GetComponent would
        // then throw.
        Lab3D.labScene.initCamrea(GameObject.Find("CenterEyeAnchor").GetComponent<Camera>(), 1);

        // CXSY uses this value as the scene name to reload.
        Lab3D.currentSceneName = "099-1";
        Lab3D.currentSceneTitleName = "钡盐的生成";
        Lab3D.currentSceneNotesName = "多余的m(NaHSO3)";
        Lab3D.titleNamePY = "Bèi yán De Shēng Chéng";

        foreach (LabObject labTemp in Lab3D.labObjs)
        {
            // This is an if/else-if chain, so each lab object fills at most one field. A failed
            // `as` cast would leave null, and the container call would throw.
            if (labTemp.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labTemp as LabObjectChem;
                // The bottle receives 50 ml and the dropper 2 ml, both of Lab3D.chem.
                labShiJiPing.chemContainer.AddYP_By_ml(Lab3D.chem, 50);
            }
            else if (labTemp.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = labTemp as LabObjectChem;

                labShiJiPingDiGuan.chemContainer.AddYP_By_ml(Lab3D.chem, 2);
            }
            else if (labTemp.gmeObj == gmeShiGuan)
            {
                labShiGuan = labTemp as LabObjectChem;
                // The first tube gets chem11 but, unlike tubes 2 to 6, does not have isDissolving
                // set.
                labShiGuan.chemContainer.AddYP(Lab3D.chem11, 0.02f);
                
            }
            else if (labTemp.gmeObj == gmeShiGuan2)
            {
                labShiGuan2 = labTemp as LabObjectChem;
                labShiGuan2.chemContainer.AddYP(Lab3D.chem6,0.02f);
                // isDissolving is set after the amount has been added to the container.
                labShiGuan2.chemContainer.isDissolving = true;
            }
            else if (labTemp.gmeObj == gmeShiGuan3)
            {
                labShiGuan3 = labTemp as LabObjectChem;
                labShiGuan3.chemContainer.AddYP(Lab3D.chem8, 0.02f);
                labShiGuan3.chemContainer.isDissolving = true;
            }
            else if (labTemp.gmeObj == gmeShiGuan4)
            {
                labShiGuan4 = labTemp as LabObjectChem;
                labShiGuan4.chemContainer.AddYP(Lab3D.chem9, 0.02f);
                labShiGuan4.chemContainer.isDissolving = true;
            }
            else if (labTemp.gmeObj == gmeShiGuan5)
            {
                labShiGuan5 = labTemp as LabObjectChem;
                labShiGuan5.chemContainer.AddYP(Lab3D.chem10, 0.02f);
                labShiGuan5.chemContainer.isDissolving = true;
            }
            else if (labTemp.gmeObj == gmeShiGuan6)
            {
                labShiGuan6 = labTemp as LabObjectChem;
                labShiGuan6.chemContainer.AddYP(Lab3D.chem12, 0.02f);
                labShiGuan6.chemContainer.isDissolving = true;
            }
        }

        // The message is shown once, after all containers are filled, and mouseState is then reset
        // to 0.
        _MessageTiShi_S._instance.ShowMessage(Lab3D.messageTitle, "注意：测定完毕后，直接进行。");
        Lab3D.mouseState = 0;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void CXSY()
    {
        // Resets Lab3D, whose static fields survive SceneManager.LoadScene, then reloads the scene
        // named in Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
