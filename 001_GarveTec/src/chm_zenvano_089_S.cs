/*
 * Sets up a three-tube oxygen experiment scene and keeps each tube's glass color in step with the
 * O##2 it holds. Start configures the camera and scene labels in Lab3D. It then finds the
 * LabObjectChem wrappers for the inspector-assigned objects in Lab3D.labObjs, fills their
 * containers and caches each tube's glass material. LateUpdate recolors those materials every
 * frame from the tubes' O##2 amount, and CXSY resets Lab3D and reloads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class chm_zenvano_089_S : MonoBehaviour
{
    /// <summary>
    /// Each GameObject is matched by reference against Lab3D.labObjs in Start to find its
    /// LabObjectChem below. They form three numbered groups, each with a ShiJiPing, a
    /// ShiJiPingDiGuan and a ShiGuan.
    /// </summary>
    public GameObject gmeShiJiPing;
    public GameObject gmeShiJiPingDiGuan;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeShiGuan;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    LabObjectChem labShiJiPing;
    LabObjectChem labShiJiPingDiGuan;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    LabObjectChem labShiGuan;
    LabObjectChem labShiGuan2;
    LabObjectChem labShiGuan3;
    /// <summary>
    /// Taken from each ShiGuan's "玻璃" child in Start, so LateUpdate must not run before Start has
    /// finished.
    /// </summary>
    Material color_ShiGuan1;
    Material color_ShiGuan2;
    Material color_ShiGuan3;
    int state = 0;
    public GameObject buttonCXSY;
    // Start is called before the first frame update
    void Start()
    {
        // These values are written into labScene before initCamrea applies index 1 to the camera
        // found under "CameraLook".
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.21f, -0.53f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.18f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.environmentQiTi = "O2";
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find("CameraLook").GetComponent<Camera>(), 1);
        // CXSY reloads whatever scene this names, so it has to match this scene's name.
        Lab3D.currentSceneName = "chm_zenvano_089_S";
        Lab3D.currentSceneTitleName = "氧气的性质-硫";
        Lab3D.currentSceneNotesName = "experiment16";
        Lab3D.titleNamePY = "实验28-14F 氧气的性质-硫（加强版）";
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);
        //按钮初始化
        foreach (LabObject lab in Lab3D.labObjs)
        {
            // The cast with as assumes each matched object is a LabObjectChem. The continue
            // statements only skip the remaining comparisons once a match is found.
            if (lab.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = lab as LabObjectChem;
                // Each of the three flasks gets 50 ml of O##2 and each DiGuan gets 2 ml. Groups 2
                // and 3 also get 0.5 of Reagent2 or Reagent3 in the flask and 0.02 in the DiGuan.
                labShiJiPing.chemContainer.AddYP_By_ml("O##2", 50f);
                continue;
            }
            else if (lab.gmeObj == gmeShiJiPingDiGuan)
            {
                labShiJiPingDiGuan = lab as LabObjectChem;
                labShiJiPingDiGuan.chemContainer.AddYP_By_ml("O##2", 2f);
                continue;
            }
            else if (lab.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = lab as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml("O##2", 50f);
                labShiJiPing2.chemContainer.AddYP("Reagent2", 0.5f);
                continue;
            }
            else if (lab.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = lab as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml("O##2", 2f);
                labShiJiPingDiGuan2.chemContainer.AddYP("Reagent2", 0.02f);
                continue;
            }

            else if (lab.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = lab as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml("O##2", 50f);
                labShiJiPing3.chemContainer.AddYP("Reagent3", 0.5f);
                continue;
            }
            else if (lab.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = lab as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml("O##2", 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP("Reagent3", 0.02f);
                continue;
            }
            else if (lab.gmeObj == gmeShiGuan)
            {
                // Every menu entry up to iCount is set to -1 for the three ShiGuan.
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiGuan = lab as LabObjectChem;
                // The 0.005 added here is the same figure CheckShiGuan divides by, so the ratio
                // used for the color starts out at 1 or more.
                labShiGuan.chemContainer.AddYP("O##2", 0.005f);
                labShiGuan.chemContainer.AddYP_By_ml("O##2", 2f);
                continue;
            }
            else if (lab.gmeObj == gmeShiGuan2)
            {
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiGuan2 = lab as LabObjectChem;
                labShiGuan2.chemContainer.AddYP("O##2", 0.005f);
                labShiGuan2.chemContainer.AddYP_By_ml("O##2", 2f);
                continue;
            }
            else if (lab.gmeObj == gmeShiGuan3)
            {
                for (int i = 0; i < lab.labMenu.iCount; i++)
                {
                    lab.labMenu.iMenuState[i] = -1;
                }
                labShiGuan3 = lab as LabObjectChem;
                labShiGuan3.chemContainer.AddYP("O##2", 0.005f);
                labShiGuan3.chemContainer.AddYP_By_ml("O##2", 2f);
                continue;
            }
        }
        Lab3D.mouseState = 0;

        //色阶1;
        color_ShiGuan1 = Lab3D.GetChildGameObjectByName(gmeShiGuan, "玻璃").GetComponent<MeshRenderer>().material;
        //色阶2;
        color_ShiGuan2 = Lab3D.GetChildGameObjectByName(gmeShiGuan2, "玻璃").GetComponent<MeshRenderer>().material;
        //色阶3;
        color_ShiGuan3 = Lab3D.GetChildGameObjectByName(gmeShiGuan3, "玻璃").GetComponent<MeshRenderer>().material;
    }
    
    /// <summary>
    /// Runs after every Update in the frame, so the colors reflect that frame's container changes.
    /// </summary>
    void LateUpdate()
    {
        CheckShiGuan(labShiGuan, color_ShiGuan1);
        CheckShiGuan(labShiGuan2, color_ShiGuan2);
        CheckShiGuan(labShiGuan3, color_ShiGuan3);
    }
    void CheckShiGuan(LabObjectChem labShiGuan, Material material)
    {
        // An index of -1 means the tube holds no O##2 entry, and its material then keeps its last
        // color.
        int ypIndex = labShiGuan.chemContainer.GetYPIndex("O##2");
        if (ypIndex != -1)
        {
            // Color.Lerp clamps its ratio to 0..1. At 0.005 mol or more the glass is white at
            // alpha 150/255. At 0.0025 mol the ratio is 0.5, which gives the midpoint, and at 0
            // mol it shows the grey-blue color at alpha 50/255.
            material.color = Color.Lerp(new Color(180 / 255.0f, 198 / 255.0f, 204 / 255.0f, 50 / 255.0f), new Color(255 / 255.0f, 255 / 255.0f, 255 / 255.0f, 150 / 255.0f),
        labShiGuan.chemContainer.yp_mol[ypIndex] / 0.005f);

        }
    }

    public void CXSY()
    {
        // Links are cleared and Init1 runs before the reload, so the reloaded scene starts from a
        // reset Lab3D.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
