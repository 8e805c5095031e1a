/*
 * Sets up a lab scene when it starts, then adjusts reaction settings on two containers every
 * frame. Start sets the camera, the scene names and the restart button, then walks Lab3D.labObjs.
 * It matches each object against the assigned GameObjects, caches its LabObjectChem, loads
 * reagents and marks menu entries. LateUpdate relies on labShiGuan and labShiGuan2 being found
 * there. CXSY reloads the scene by the name that Start stored.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class chm_zenvano_079_S : MonoBehaviour
{
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeLiangTong1;
    public GameObject gmeLiangTong2;
    public GameObject gmeLiangTong3;

    private LabObjectChem labShiJiPing1;
    private LabObjectChem labShiJiPingDiGuan1;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;
    private LabObjectChem labShiGuan;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labLiangTong1;
    private LabObjectChem labLiangTong2;
    private LabObjectChem labLiangTong3;
    private int state = 0;
    public GameObject buttonCXSY;

    void Start()
    {
        // These four values, all with the 1 suffix, are set before initCamrea is called with index
        // 1.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.08f, 0.22f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.08f, 0.17f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraDefalut").GetComponent<Camera>(), 1);
        // CXSY later reloads the scene by this name.
        Lab3D.currentSceneName = "chm_zenvano_079";
        Lab3D.currentSceneTitleName = "chm_zenvano_079_S";
        Lab3D.currentSceneNotesName = "chm_zenvano_079_S";
        Lab3D.titleNamePY = "铁丝在氯气中的燃烧";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        // Each object is compared by reference against the fields, and only the first matching
        // branch runs. A field that matches no object stays null, and the as cast also gives null
        // for an object that is not a LabObjectChem.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObject as LabObjectChem;
                // Each reagent goes in by two calls. The vessels get 50 ml and then 0.005, and the
                // small tubes 1 ml and then 0.00011.
                labShiJiPing1.chemContainer.AddYP_By_ml("液-氯气", 50f);
                labShiJiPing1.chemContainer.AddYP("液-氯气", 0.005f);
                labShiJiPing1.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labObject as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml("液-氯气", 1f);
                labShiJiPingDiGuan1.chemContainer.AddYP("液-氯气", 0.00011f);
            }
            else if (labObject.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObject as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("液-氯气", 50f);
                labShiJiPing2.chemContainer.AddYP("液-氯气", 0.005f);
                labShiJiPing2.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObject as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("液-氯气", 1f);
                labShiJiPingDiGuan2.chemContainer.AddYP("固-NaOH", 0.00011f);
            }
            else if (labObject.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObject as LabObjectChem;
                // Iron wire is loaded by weight in two parts, 47.5 g and 2.5 g, which makes 50 g
                // here. The tube below gets 1.9 g and 0.1 g, which makes 2 g.
                labShiJiPing3.chemContainer.AddYP_By_g("铁丝", 47.5f);
                labShiJiPing3.chemContainer.AddYP_By_g("铁丝", 2.5f);
                labShiJiPing3.labRongQi.speedXiShuQD = 1f;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObject as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_g("铁丝", 1.9f);
                labShiJiPingDiGuan3.chemContainer.AddYP_By_g("铁丝", 0.1f);
            }
            else if (labObject.gmeObj == gmeShiGuan)
            {
                // Every menu entry except index 2 is set to -1, so index 2 is the only entry left
                // as it was.
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeShiGuan2)
            {
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    if (i != 2)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                }
                labShiGuan2 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeLiangTong1)
            {
                // Entries from index 2 upward are set to -1, which leaves indices 0 and 1 as they
                // were.
                for (int i = 2; i < labObject.labMenu.iCount; i++)
                {
                    labObject.labMenu.iMenuState[i] = -1;
                }
                labLiangTong1 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeLiangTong2)
            {
                for (int i = 2; i < labObject.labMenu.iCount; i++)
                {
                    labObject.labMenu.iMenuState[i] = -1;
                }
                labLiangTong2 = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeLiangTong3)
            {
                for (int i = 2; i < labObject.labMenu.iCount; i++)
                {
                    labObject.labMenu.iMenuState[i] = -1;
                }
                labLiangTong3 = labObject as LabObjectChem;
            }
        }

        Lab3D.mouseState = 0;
    }

    void LateUpdate()
    {
        // Both references must have been found in Start. Otherwise these calls throw on every
        // frame.
        UpdateShiGuan(labShiGuan);
        UpdateShiGuan(labShiGuan2);
    }

    /// <summary>
    /// Checks which reagent the container holds and sets its reaction speed and bubble amount to
    /// match. The "液-氯气" branch is checked first, so it wins when both reagents are present. When
    /// neither is present, nothing changes.
    /// </summary>
    void UpdateShiGuan(LabObjectChem labShiGuan)
    {
        int index1;
        int index2;

        index1 = labShiGuan.chemContainer.GetYPIndex("液-氯气");
        index2 = labShiGuan.chemContainer.GetYPIndex("固-NaOH");

        // GetYPIndex is compared with -1 to check whether the reagent is present.
        if (index1 != -1)
        {
            labShiGuan.chemContainer.fanYingSpeed = 0.01f;
            // The value is multiplied again on every frame, so the reduction compounds. After
            // three frames it is 0.1 × 0.1 × 0.1, which is 0.001 of its start value.
            labShiGuan.chemContainer.qi_pao_molB *= 0.1f;
        }
        else if (index2 != -1)
        {
            labShiGuan.chemContainer.fanYingSpeed = 0.003f;
            // In this branch the factor is 0.01 per frame, so two frames leave 0.0001 of the start
            // value.
            labShiGuan.chemContainer.qi_pao_molB *= 0.01f;
        }

    }

    public void CXSY()
    {
        // Links are cleared and Lab3D is reset before the reload, so the new scene starts from the
        // initial setup again.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
