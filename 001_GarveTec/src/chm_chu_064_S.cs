/*
 * Sets up a chemistry lab scene when it starts and reloads it on request. Start first sets the
 * camera start values and the scene name strings on Lab3D. It then walks each object in
 * Lab3D.labObjs once. Objects that match the inspector-assigned GameObjects are cached as
 * LabObjectChem and filled with starting reagents, and some objects have their menus or behaviour
 * changed by name prefix. CXSY calls Lab3D.Init1 and then loads the scene whose name is also
 * stored in currentSceneName, which rebuilds this scene.
 */
using System;
using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_064_S : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public chm_chu_064_S()
    {
        mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
    }

    /// <summary>
    /// Scene objects assigned in the inspector; Start compares each lab object's gmeObj against
    /// them by reference to decide which one to fill.
    /// </summary>
    public GameObject gmeXiKouPing;
    public GameObject gmeShaoBei;
    public GameObject gmeShiGuanBC_1;
    public GameObject gmeShiGuanYS_1;
    public GameObject gmeShiGuanSHS_1;
    public GameObject gmeShiGuanQYHN_1;
    public GameObject gmeShiGuanJiuJing_1;
    /// <summary>
    /// LabObjectChem wrappers for the matching GameObjects, set during Start; each stays null if no
    /// lab object matches its GameObject.
    /// </summary>
    private LabObjectChem labShiGuanBC_1;
    private LabObjectChem labShiGuanYS_1;
    private LabObjectChem labShiGuanSHS_1;
    private LabObjectChem labShiGuanQYHN_1;
    private LabObjectChem labShiGuanJiuJing_1;
    /// <summary>
    /// A second set of tubes; each _2 tube gets the same contents as its _1 partner.
    /// </summary>
    public GameObject gmeShiGuanBC_2;
    public GameObject gmeShiGuanYS_2;
    public GameObject gmeShiGuanSHS_2;
    public GameObject gmeShiGuanQYHN_2;
    public GameObject gmeShiGuanJiuJing_2;
    private LabObjectChem labShiGuanBC_2;
    private LabObjectChem labShiGuanYS_2;
    private LabObjectChem labShiGuanSHS_2;
    private LabObjectChem labShiGuanQYHN_2;
    private LabObjectChem labShiGuanJiuJing_2;
    private LabObjectChem labXiKouPing;
    private LabObjectChem labShaoBei;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Camera start values are written before initCamrea is called, and the camera is passed
        // with index 1, matching the 1 suffix on these fields.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.1f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1);
        Lab3D.labScene.initCamrea(GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        // The scene name stored here comes from the same string that CXSY loads, so a reload
        // returns to this scene.
        Lab3D.currentSceneName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93266);
        Lab3D.currentSceneTitleName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93292);
        Lab3D.currentSceneNotesName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93310);
        Lab3D.titleNamePY = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93396);

        foreach (LabObject labObj in Lab3D.labObjs)
        {
            // Objects with this prefix keep only menu entries 0 and 1: for a menu of length 5,
            // entries 2, 3 and 4 are set to 0.
            if (labObj.gmeObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
            {
                for (int i = 2; i < labObj.labMenu.iMenuState.Length; i++)
                {
                    labObj.labMenu.iMenuState[i] = 0;
                }

                // continue skips both the reference matching below and the later prefix checks, so
                // these objects never get reagents or the changes made there.
                continue;
            }

            // Each of these four tube kinds gets a small amount of its own reagent plus 0.5 of a
            // reagent they all share; the cast result is used at once, so the assigned object must
            // be a LabObjectChem.
            if (labObj.gmeObj == gmeShiGuanBC_1)
            {
                labShiGuanBC_1 = labObj as LabObjectChem;
                labShiGuanBC_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93200), 0.1f);
                labShiGuanBC_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanQYHN_1)
            {
                labShiGuanQYHN_1 = labObj as LabObjectChem;
                labShiGuanQYHN_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.1f);
                labShiGuanQYHN_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanSHS_1)
            {
                labShiGuanSHS_1 = labObj as LabObjectChem;
                // This tube takes 0.07 of its own reagent, less than the 0.1 used by the other
                // paired tubes.
                labShiGuanSHS_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 0.07f);
                labShiGuanSHS_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanYS_1)
            {
                labShiGuanYS_1 = labObj as LabObjectChem;
                labShiGuanYS_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.1f);
                labShiGuanYS_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeXiKouPing)
            {
                labXiKouPing = labObj as LabObjectChem;
                // Unlike the tubes, this container is filled by volume, 200 through AddYP_By_ml,
                // and its menu is cut down to the first two entries, like the prefixed objects
                // above.
                labXiKouPing.chemContainer.AddYP_By_ml(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62626), 200);
                for (int e = 2; e < labXiKouPing.labMenu.iMenuState.Length; e++)
                {
                    labXiKouPing.labMenu.iMenuState[e] = 0;
                }
            }
            else if (labObj.gmeObj == gmeShiGuanBC_2)
            {
                labShiGuanBC_2 = labObj as LabObjectChem;
                labShiGuanBC_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93200), 0.1f);
                labShiGuanBC_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanQYHN_2)
            {
                labShiGuanQYHN_2 = labObj as LabObjectChem;
                labShiGuanQYHN_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.1f);
                labShiGuanQYHN_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanSHS_2)
            {
                labShiGuanSHS_2 = labObj as LabObjectChem;
                labShiGuanSHS_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82396), 0.07f);
                labShiGuanSHS_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanYS_2)
            {
                labShiGuanYS_2 = labObj as LabObjectChem;
                labShiGuanYS_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.1f);
                labShiGuanYS_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 0.5f);
            }
            else if (labObj.gmeObj == gmeShiGuanJiuJing_1)
            {
                labShiGuanJiuJing_1 = labObj as LabObjectChem;
                // These tubes hold a single reagent, 0.15, with no shared second one.
                labShiGuanJiuJing_1.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414), 0.15f);
            }
            else if (labObj.gmeObj == gmeShiGuanJiuJing_2)
            {
                labShiGuanJiuJing_2 = labObj as LabObjectChem;
                labShiGuanJiuJing_2.chemContainer.AddYP(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93414), 0.15f);
            }

            // The prefix checks run for every object that did not hit continue, whether or not it
            // matched a field above.
            if (labObj.gmeObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606)))
            {
                // Objects with this prefix lose their menu and have their container flagged with
                // isHydrogenion.
                labObj.isMenuEnable = false;
                LabObjectChem labChem = labObj as LabObjectChem;
                labChem.chemContainer.isHydrogenion = true;
            }
            else if (labObj.gmeObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54294)))
            {
                // This loop is bounded by iCount rather than by the array length, so only entries
                // from 2 up to iCount - 1 are cleared.
                for (int j = 2; j < labObj.labMenu.iCount; j++)
                {
                    labObj.labMenu.iMenuState[j] = 0;
                }

                LabObjectChem labChem = labObj as LabObjectChem;
                // Multiplies the existing value, so 0.2 becomes 1.0; this happens once per Start.
                labChem.labRongQi.speedXiShuQD *= 5;
            }
        }

        Lab3D.mouseState = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
    }

    //这个方法需要绑定到界面按扭上，因为实验面板需要由界面按扭触发生成
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Init1 is called before LoadScene, so whatever it sets on Lab3D is in place when the
        // reloaded scene's Start runs.
        Lab3D.Init1();
        SceneManager.LoadScene(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(93266));
    }
}
