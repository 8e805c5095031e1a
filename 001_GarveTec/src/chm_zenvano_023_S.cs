/*
 * Sets up a lab scene with two test tubes and a reagent bottle, then fades the liquid in the
 * second tube to a new colour. Start configures camera slot 1, stores the name strings, gives each
 * tube and the bottle two AddYP calls, and locks the menus. Update polls tube 2's container with
 * GetYPIndex each frame until it returns something other than -1. From then on LateUpdate blends
 * the liquid's colour over two seconds and holds the final colour; CXSY reloads the scene.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class chm_zenvano_023_S : MonoBehaviour
{
    public GameObject gmeShiGuan_1;
    public GameObject gmeShiGuan_2;
    public GameObject gmeShiJiPing;
    private LabObjectChem labShiJiPing;
    private LabObjectChem labShiGuan_1;
    private LabObjectChem labShiGuan_2;
    private GameObject liquid;
    private float timerRed;
    public GameObject buttonCXSY;
    private int isTrue = -1;
    private bool HaveSolid = false;
    /// <summary>
    /// Stays -1 until tube 2's container reports an index; Update and LateUpdate both test it as
    /// the switch between polling and fading.
    /// </summary>
    private int index_gt = -1;
    private float time_Lz = 0f;
    private float fennerelDian;
    /// <summary>
    /// Seconds elapsed in the colour fade, counted from 0 until it reaches 2.
    /// </summary>
    private float changColorTimer = 0f;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Slot-1 camera values are written before initCamrea is called with slot 1, as in the
        // sibling scenes.
        Lab3D.labScene.initCameraPosition1 = new Vector3(0f, 0.19f, -0.41f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0f, 0.16f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(chm_zenvano_023_S_Sec()).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = chm_zenvano_023_S_Sec();
        Lab3D.currentSceneTitleName = chm_zenvano_023_S_Sec();
        Lab3D.currentSceneNotesName = chm_zenvano_023_S_Sec();
        Lab3D.titleNamePY = chm_zenvano_023_S_Sec();
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        var enumerator = Lab3D.labObjs.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                LabObject labObject = enumerator.Current;
                if (labObject.gmeObj == gmeShiGuan_1)
                {
                    labShiGuan_1 = (labObject as LabObjectChem);
                    // Both tubes receive the same two AddYP calls, and every menu entry except
                    // index 2 is set to -1, so entry 2 keeps whatever state it already had.
                    labShiGuan_1.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 0.02f);
                    labShiGuan_1.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 0.3f);
                    for (int j = 0; j < labObject.labMenu.iCount; j++)
                    {
                        if (j != 2)
                        {
                            labObject.labMenu.iMenuState[j] = -1;
                        }
                    }
                }
                else
                {
                    if (labObject.gmeObj == gmeShiGuan_2)
                    {
                        labShiGuan_2 = (labObject as LabObjectChem);
                        labShiGuan_2.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 0.02f);
                        labShiGuan_2.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 0.3f);
                        for (int j = 0; j < labObject.labMenu.iCount; j++)
                        {
                            if (j != 2)
                            {
                                labObject.labMenu.iMenuState[j] = -1;
                            }
                        }
                        // Only this child of tube 2 is recoloured in LateUpdate, so tube 1 never
                        // changes colour in this script.
                        liquid = Lab3D.GetChildGameObjectByName(gmeShiGuan_2, chm_zenvano_023_S_Sec());
                    }
                    else if (labObject.gmeObj == gmeShiJiPing)
                    {
                        // The bottle's menu is switched off as a whole rather than entry by entry.
                        labObject.isMenuEnable = false;
                        labShiJiPing = (labObject as LabObjectChem);
                        labShiJiPing.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 0.08f);
                        labShiJiPing.chemContainer.AddYP(chm_zenvano_023_S_Sec(), 2f);
                    }
                }
            }
        }
        finally
        {
            enumerator.Dispose();
        }
        Lab3D.mouseState = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        // Nothing is recoloured until Update has latched a value other than -1 into index_gt.
        if (index_gt != -1)
        {
            if (changColorTimer < 2)
            {
                changColorTimer += Time.deltaTime;
                // The blend factor is changColorTimer / 2: after 0.5 s the colour is a quarter of
                // the way from the first colour to the second, and after 1 s halfway. Reading
                // .material gives this renderer its own material instance, so other objects
                // sharing the material are unaffected.
                liquid.GetComponent<MeshRenderer>().material.color = Color.Lerp(new Color(0.7882353f, 0.509803951f, 0.08235294f, 0.4509804f), new Color(0.50980395f, 0f, 0f, 0.78431374f), changColorTimer / 2);
            }
            else
            {
                // From 2 seconds on, the final colour is written directly each frame; Color.Lerp
                // clamps its factor to 1, so an overshoot from the last deltaTime above also lands
                // on this colour.
                liquid.GetComponent<MeshRenderer>().material.color = new Color(0.50980395f, 0f, 0f, 0.78431374f);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (index_gt == -1)
        {
            // The lookup repeats every frame while the result is -1, and the first other value
            // latches so the lookup stops. Update runs before LateUpdate within a frame, so the
            // fade begins in the same frame the index is found.
            index_gt = labShiGuan_2.chemContainer.GetYPIndex(chm_zenvano_023_S_Sec());
        }
    }

    #region 按钮事件
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        // Reloads by Lab3D.currentSceneName, which Start set to chm_zenvano_023_S_Sec(); if that
        // field has been changed since, a different scene is loaded.
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
    #endregion

    // The scene's hidden-strings call, here without its keys: it decodes nothing and answers
    // with its own name as text.
    static string chm_zenvano_023_S_Sec()
    {
        return "chm_zenvano_023_S_Sec";
    }
}
