/*
 * Sets up one chemistry lab scene when it starts. It places the camera, stores scene strings
 * fetched by numeric key, and then walks Lab3D.labObjs once. Each lab object is matched against
 * the inspector-assigned GameObject fields, so the script can cache its LabObjectChem, fill its
 * container and restrict its menu. The branches are tested in order, so an object gets only the
 * first one it matches. CXSY later resets the static Lab3D state and reloads the scene by the same
 * key used for currentSceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using JLSGUbWRWlHBPFk832;
using UnityEngine.Rendering;

public class chm_chu_068_S : MonoBehaviour
{
    /// <summary>
    /// Start pairs these fields with lab objects by reference equality against each object's
    /// gmeObj.
    /// </summary>
    public GameObject gmeH2SO4 = null;
    public GameObject gmeHCl = null;
    public GameObject gmeShiRui = null;
    public GameObject gmeFenTai = null;
    public GameObject gmeShiGuan_1 = null;
    public GameObject gmeShiGuan_2 = null;
    public GameObject gmeShiGuan_3 = null;
    public GameObject gmeShiGuan_4 = null;
    public GameObject gmeShiGuan_5 = null;
    public GameObject gmeShiGuan_6 = null;

    public GameObject gmeDianDiBan = null;

    /// <summary>
    /// These are filled in Start; one stays null when no lab object's gmeObj matched its field.
    /// </summary>
    private LabObjectChem labH2SO4 = null;
    private LabObjectChem labHCl = null;
    private LabObjectChem labShiRui = null;
    private LabObjectChem labFenTai = null;
    private LabObjectChem labShiGuan_1 = null;
    private LabObjectChem labShiGuan_2 = null;
    private LabObjectChem labShiGuan_3 = null;
    private LabObjectChem labShiGuan_4 = null;
    private LabObjectChem labShiGuan_5 = null;
    private LabObjectChem labShiGuan_6 = null;

    public GameObject gmeShiJiPingDiGuan_1;
    public GameObject gmeShiJiPingDiGuan_2;
    public GameObject diGuan_1;
    public GameObject diGuan_2;
    private LabObjectChem labShiJiPingDiGuan_1 = null;
    private LabObjectChem labShiJiPingDiGuan_2 = null;
    // Use this for initialization
    void  Start()
    {
        // The view-slot-1 settings are written before initCamrea is called with index 1. The
        // background is a grey of 80/255 ≈ 0.314 per channel with full alpha.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.1f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255f, 80 / 255f, 80 / 255f, 255 / 255f);
        Lab3D.labScene.initCamrea(GameObject.Find("CamMy").GetComponent<Camera>(),1);

        // Key 94258 is reused by CXSY to reload this scene.
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94258);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94284);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94300);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94386);

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeH2SO4)
            {
                labH2SO4 = labObj as LabObjectChem;
                // Each of the two bottles gets a solute amount plus 100 ml of the key-29556
                // substance, and its speedXiShuQD is halved. Every menu state from index 2 up is
                // zeroed; with a length of 5, indices 2 to 4 become 0 and indices 0 and 1 keep
                // their values.
                labH2SO4.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92630), 0.44f);
                labH2SO4.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 100);
                labH2SO4.labRongQi.speedXiShuQD *= 0.5f;
                for (int i = 2; i < labH2SO4.labMenu.iMenuState.Length; i++) labH2SO4.labMenu.iMenuState[i] = 0;
            }
            else
            if (labObj.gmeObj == gmeHCl)
            {
                labHCl = labObj as LabObjectChem;
                labHCl.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.7f);
                labHCl.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 100);
                labHCl.labRongQi.speedXiShuQD *= 0.5f;
                for (int i = 2; i < labHCl.labMenu.iMenuState.Length; i++) labHCl.labMenu.iMenuState[i] = 0;
            }
            else
            if (labObj.gmeObj == gmeShiRui)
            {
                labShiRui = labObj as LabObjectChem;
                // Both small containers get 40 ml of the key-29556 substance and 0.05 of another,
                // and their menu is disabled entirely.
                labShiRui.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40);
                labShiRui.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71126), 0.05f);
                labShiRui.isMenuEnable = false;
            }
            else
            if (labObj.gmeObj == gmeFenTai)
            {
                labFenTai = labObj as LabObjectChem;
                labFenTai.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71142), 0.05f);
                labFenTai.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 40);
                labFenTai.isMenuEnable = false;
            }
            else
            if (labObj.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94402)))
            {
                LabObjectChem labChem = labObj as LabObjectChem;
                labChem.labRongQi.maxHeightQD += 0.03f;
                labChem.isMenuEnable = false;

                if (labObj.gmeObj == gmeShiGuan_3)
                {
                    labShiGuan_3 = labObj as LabObjectChem;
                    labShiGuan_3.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92808), 5);
                }
                else
                if (labObj.gmeObj == gmeShiGuan_6)
                {
                    labShiGuan_6 = labObj as LabObjectChem;
                    labShiGuan_6.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92808), 5);
                }
            }
            else
            if (labObj.gmeObj == gmeShiJiPingDiGuan_1) { labShiJiPingDiGuan_1 = labObj as LabObjectChem; }
            else
            if (labObj.gmeObj == gmeShiJiPingDiGuan_2) { labShiJiPingDiGuan_2 = labObj as LabObjectChem; }
            else
            if (labObj.gmeObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
            {
                labObj.isMenuEnable = false;
            }
        }

        Lab3D.mouseState = 0;

        // When both dropper GameObjects share position and rotation, the second one's Euler angles
        // are negated. For example, (0, 30, 0) becomes (0, -30, 0), which Unity reads back as (0,
        // 330, 0).
        if (diGuan_1.transform.position == diGuan_2.transform.position &&
            diGuan_1.transform.eulerAngles == diGuan_2.transform.eulerAngles)
        {
            diGuan_2.transform.eulerAngles = diGuan_1.transform.eulerAngles * -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    public void CXSY()
    {
        // Lab3D is static and survives a scene load, so its links and state are reset before the
        // scene reloads.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94258));
    }
}
