/*
 * Sets up a chemistry lab scene, then adjusts reaction speed in three tubes every frame. Start
 * sets the camera pose, field of view and background, and stores the scene names that CXSY later
 * reloads by. It then walks the shared Lab3D.labObjs list once, matching each entry's game object
 * against the six inspector-assigned objects to cache its LabObjectChem, lock menu entries and
 * preload reagents. Update passes the three cached tube objects to updateShiGuan each frame, so
 * all three must be matched in Start before the first Update runs.
 */
using UnityEngine;
using DG.Tweening;
using System.Runtime.CompilerServices;

public class chm_zenvano_047_S : MonoBehaviour
{
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiGuan_3;
    public GameObject gmeShiJiPing;
    public GameObject gmeGuangKouPing;
    public GameObject gmeXiKouPing;
    LabObjectChem labShiGuan_1;
    LabObjectChem labShiGuan_2;
    LabObjectChem labShiGuan_3;
    LabObjectChem labShiJiPing;
    LabObjectChem labGuangKouPing;
    LabObjectChem labXiKouPing;
    public GameObject buttonCXSY;
    int chjForSg;

    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.23f, -0.52f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.21f, -0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);
        // CXSY loads the scene by this name, so it must match the scene that holds this script.
        Lab3D.currentSceneName = "BaiFen_chm_zenvano_047_S";
        Lab3D.currentSceneTitleName = "百分之毒物研究";
        Lab3D.currentSceneNotesName = "chm_zenvano_047_S_Notes";
        Lab3D.titleNamePY = "By Lab SGaos";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        foreach (var labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan_1)
            {
                // For each tube, every menu entry except indices 5 and 6 gets state -1; with an
                // iCount of 8, entries 0 to 4 and 7 are set while 5 and 6 keep their state.
                for (int inu = 0; inu < labObj.labMenu.iCount; inu++)
                {
                    if (inu == 6 || inu == 5)
                        continue;
                    labObj.labMenu.iMenuState[inu] = -1;
                }
                labShiGuan_1 = labObj as LabObjectChem;
                // Halves the container's starting reaction speed; once liquid is present,
                // updateShiGuan overwrites fanYingSpeed with fixed values.
                labShiGuan_1.chemContainer.fanYingSpeed *= 0.5f;
            }
            if (labObj.gmeObj == gmeShiGuan_2)
            {
                for (int inu = 0; inu < labObj.labMenu.iCount; inu++)
                {
                    if (inu == 6 || inu == 5)
                        continue;
                    labObj.labMenu.iMenuState[inu] = -1;
                }
                labShiGuan_2 = labObj as LabObjectChem;
                labShiGuan_2.chemContainer.fanYingSpeed *= 0.5f;
            }
            if (labObj.gmeObj == gmeShiGuan_3)
            {
                for (int inu = 0; inu < labObj.labMenu.iCount; inu++)
                {
                    if (inu == 6 || inu == 5)
                        continue;
                    labObj.labMenu.iMenuState[inu] = -1;
                }
                labShiGuan_3 = labObj as LabObjectChem;
                labShiGuan_3.chemContainer.fanYingSpeed *= 0.5f;
            }
            if (labObj.gmeObj == gmeShiJiPing)
            {
                labShiJiPing = labObj as LabObjectChem;
                // Menu turned off and the container preloaded with 2.0 of AgCl and 0.06 of AgNO3
                // through AddYP.
                labShiJiPing.isMenuEnable = false;

                labShiJiPing.chemContainer.AddYP("AgCl", 2.0f);
                labShiJiPing.chemContainer.AddYP("AgNO3", 0.06f);
            }
            if (labObj.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = labObj as LabObjectChem;
                labGuangKouPing.isMenuEnable = false;

                labGuangKouPing.chemContainer.AddYP("Ag", 1.0f);
            }
            if (labObj.gmeObj == gmeXiKouPing)
            {
                // The loop starts at 2, so entries 0 and 1 keep their state and every later entry
                // gets -1.
                for (int inu = 2; inu < labObj.labMenu.iCount; inu++)
                {
                    labObj.labMenu.iMenuState[inu] = -1;
                }
                labXiKouPing = labObj as LabObjectChem;
                labXiKouPing.chemContainer.AddYP("O2", 1.0f);
                labXiKouPing.chemContainer.AddYP("AgCl", 1.0f);

                labXiKouPing.labRongQi.speedXiShuQD = 1;
            }
        }

        // mouseState is reset to 0 once every object has been configured.
        Lab3D.mouseState = 0;
    }

    void Update()
    {
        updateShiGuan(labShiGuan_1);
        updateShiGuan(labShiGuan_2);
        updateShiGuan(labShiGuan_3);
    }
    /// <summary>
    /// Acts only when the tube holds liquid and its container lists at least one reaction: the
    /// first reaction alone gives speed 0.03, the second alone gives 0.1, and both give 0.15.
    /// qi_pao_molB is multiplied by the same factor on every frame the case holds, so the reduction
    /// compounds; at 0.03, a value of 1 becomes 0.03 after one frame and 0.0009 after two, unless
    /// other code resets it.
    /// </summary>
    void updateShiGuan(LabObjectChem labShiGuan)
    {
        if (labShiGuan.labRongQi.liquidV > 0)
        {
            // A list with a single entry counts as only the first reaction running.
            if (labShiGuan.chemContainer.fcs.Count > 0)
            {
                // When neither reaction has moles left, no branch matches and speed stays as it
                // was.
                if (labShiGuan.chemContainer.fcs[0].fLastMol > 0 && (labShiGuan.chemContainer.fcs.Count == 1 || labShiGuan.chemContainer.fcs[1].fLastMol == 0))
                {
                    labShiGuan.chemContainer.fanYingSpeed = 0.03f;
                    labShiGuan.chemContainer.qi_pao_molB *= 0.03f;
                }
                else if (labShiGuan.chemContainer.fcs.Count > 1 && labShiGuan.chemContainer.fcs[1].fLastMol > 0)
                {
                    if (labShiGuan.chemContainer.fcs[0].fLastMol == 0)
                    {
                        labShiGuan.chemContainer.fanYingSpeed = 0.1f;
                        labShiGuan.chemContainer.qi_pao_molB *= 0.1f;
                    }
                    else if (labShiGuan.chemContainer.fcs[0].fLastMol > 0)
                    {
                        labShiGuan.chemContainer.fanYingSpeed = 0.15f;
                        labShiGuan.chemContainer.qi_pao_molB *= 0.15f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Once the container holds Ag (GetYPIndex not -1), tints the child named "HCl" near-black with
    /// alpha 220/255 and hides the child named "fuchu"; reading .material gives this renderer its
    /// own material instance.
    /// </summary>
    void updateColor(LabObjectChem labShiGuan)
    {
        if (labShiGuan.chemContainer.GetYPIndex("Ag") != -1)
        {
            Material m1 = Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "HCl").GetComponent<MeshRenderer>().material;
            m1.color = new Color(0, 0, 0, 220f / 255f);
            Lab3D.GetChildGameObjectByName(labShiGuan.gmeObj, "fuchu").SetActive(false);
        }
    }

    public void CXSY()
    {
        // Links and Lab3D state are reset before the scene is reloaded under the name stored in
        // Start.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        UnityEngine.SceneManagement.SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
