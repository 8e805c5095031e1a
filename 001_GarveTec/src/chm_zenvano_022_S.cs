/*
 * Sets up a chemistry lab scene: Awake sets Lab3D.environmentQiTi, then Start configures camera
 * slot 1, stores the scene's name strings in Lab3D and moves the restart button. Start then walks
 * Lab3D.labObjs and matches each object against the inspector references. It sets the menu states
 * of the two test tubes and three reagent bottles, keeps typed handles, and fills each bottle and
 * its dropper through chemContainer. CXSY clears links, re-initialises Lab3D and reloads the
 * scene.
 */
using DG.Tweening;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class chm_zenvano_022_S : MonoBehaviour
{
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiJiPingNaOH;
    public GameObject gmeShiJiPingDiGuanNaOH;
    public GameObject gmeShiJiPingFeCl3;
    public GameObject gmeShiJiPingDiGuanFeCl3;
    public GameObject gmeShiJiPingFeSO4;
    public GameObject gmeShiJiPingDiGuanFeSO4;
    public GameObject gmeShiGuanZhiJia;
    public ParticleSystem shiGuan1FennerelDian;
    public ParticleSystem shiGuan2FennerelDian;
    public float speedQD;
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiJiPingNaOH;
    private LabObjectChem labShiJiPingDiGuanNaOH;
    private LabObjectChem labShiJiPingFeCl3;
    private LabObjectChem labShiJiPingDiGuanFeCl3;
    private LabObjectChem labShiJiPingFeSO4;
    private LabObjectChem labShiJiPingDiGuanFeSO4;
    private float timer1;
    private float timer2;
    public GameObject buttonCXSY;
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Awake runs before Start, so Lab3D.environmentQiTi is already assigned when the scene
        // setup below runs.
        Lab3D.environmentQiTi = chm_zenvano_022_S_Sec();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // The four slot-1 camera values are written before initCamrea is called with slot 1 and
        // the Camera found by name; GameObject.Find returns null when no active object has that
        // name, and GetComponent on that null would throw.
        Lab3D.labScene.initCameraPosition1 = new Vector3(-0.01f, 0.21f, -0.39f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(-0.01f, 0.18f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60.0f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        Lab3D.labScene.initCamrea(GameObject.Find(chm_zenvano_022_S_Sec()).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = chm_zenvano_022_S_Sec();
        Lab3D.currentSceneTitleName = chm_zenvano_022_S_Sec();
        Lab3D.currentSceneNotesName = chm_zenvano_022_S_Sec();
        Lab3D.titleNamePY = chm_zenvano_022_S_Sec();
        // Places the restart button 46.6 units left of its anchor.
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);
        // The else-if chain below lets each lab object match at most one inspector reference, so
        // if two fields point at the same GameObject only the earlier branch runs.
        var enumerator = Lab3D.labObjs.GetEnumerator();
        try
        {
            while (enumerator.MoveNext())
            {
                LabObject labObject = enumerator.Current;
                if (labObject.gmeObj == gmeShiGuan1)
                {
                    // Every menu entry of each test tube becomes -1, while the three bottles get
                    // 0. iCount bounds the loop, so iMenuState must hold at least that many
                    // entries.
                    for (int i = 0; i < labObject.labMenu.iCount; i++)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                    // The as cast yields null for an object that is not a LabObjectChem; the tube
                    // branches do not use the result here, but the bottle and dropper branches
                    // dereference it at once and would throw.
                    labShiGuan1 = labObject as LabObjectChem;
                }
                else if (labObject.gmeObj == gmeShiGuan2)
                {
                    for (int i = 0; i < labObject.labMenu.iCount; i++)
                    {
                        labObject.labMenu.iMenuState[i] = -1;
                    }
                    labShiGuan2 = labObject as LabObjectChem;
                }
                else if (labObject.gmeObj == gmeShiJiPingNaOH)
                {
                    for (int i = 0; i < labObject.labMenu.iCount; i++)
                    {
                        labObject.labMenu.iMenuState[i] = 0;
                    }
                    labShiJiPingNaOH = labObject as LabObjectChem;
                    // 实际瓶
                    labShiJiPingNaOH.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.06f);
                    // Bottle and dropper keep the same ratio of AddYP amount to millilitres:
                    // 0.06/50 and 0.0024/2 both give 0.0012, and likewise 0.0002 for FeCl3
                    // (0.01/50, 0.0004/2) and 0.0001 for FeSO4 (0.005/50, 0.0002/2).
                    labShiJiPingNaOH.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 50);
                    // All three bottles take the single inspector value speedQD, so changing it
                    // affects every bottle at once.
                    labShiJiPingNaOH.labRongQi.speedXiShuQD = speedQD;
                }
                else if (labObject.gmeObj == gmeShiJiPingDiGuanNaOH)
                {
                    // Dropper objects keep their menu states untouched, unlike the bottles and
                    // tubes.
                    labShiJiPingDiGuanNaOH = labObject as LabObjectChem;
                    // 滴管
                    labShiJiPingDiGuanNaOH.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.0024f);
                    labShiJiPingDiGuanNaOH.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 2);
                }
                else if (labObject.gmeObj == gmeShiJiPingFeCl3)
                {
                    for (int i = 0; i < labObject.labMenu.iCount; i++)
                    {
                        labObject.labMenu.iMenuState[i] = 0;
                    }
                    labShiJiPingFeCl3 = labObject as LabObjectChem;
                    // 实际瓶
                    labShiJiPingFeCl3.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.01f);
                    labShiJiPingFeCl3.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 50);
                    labShiJiPingFeCl3.labRongQi.speedXiShuQD = speedQD;
                }
                else if (labObject.gmeObj == gmeShiJiPingDiGuanFeCl3)
                {
                    labShiJiPingDiGuanFeCl3 = labObject as LabObjectChem;
                    // 滴管
                    labShiJiPingDiGuanFeCl3.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.0004f);
                    labShiJiPingDiGuanFeCl3.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 2);

                }
                else if (labObject.gmeObj == gmeShiJiPingFeSO4)
                {
                    for (int i = 0; i < labObject.labMenu.iCount; i++)
                    {
                        labObject.labMenu.iMenuState[i] = 0;
                    }
                    labShiJiPingFeSO4 = labObject as LabObjectChem;
                    // 实际瓶
                    labShiJiPingFeSO4.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.005f);
                    labShiJiPingFeSO4.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 50);
                    labShiJiPingFeSO4.labRongQi.speedXiShuQD = speedQD;
                }
                else if (labObject.gmeObj == gmeShiJiPingDiGuanFeSO4)
                {
                    labShiJiPingDiGuanFeSO4 = labObject as LabObjectChem;
                    // 滴管
                    labShiJiPingDiGuanFeSO4.chemContainer.AddYP(chm_zenvano_022_S_Sec(), 0.0002f);
                    labShiJiPingDiGuanFeSO4.chemContainer.AddYP_By_ml(chm_zenvano_022_S_Sec(), 2);
                }
            }
        }
        finally
        {
            // Dispose runs even if a branch throws midway, in which case the objects after it in
            // the list stay unconfigured.
            enumerator.Dispose();
        }
        // Lab3D.mouseState is reset to 0 only after every matched object has been set up.
        Lab3D.mouseState = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
    }

    #region 按钮事件
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Links are cleared and Init1 runs before LoadScene, so both act while the current scene's
        // objects still exist; the scene name is the same string Start stores in
        // Lab3D.currentSceneName.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(chm_zenvano_022_S_Sec());
    }
    #endregion

    // The scene's hidden-strings call, here without its keys: it decodes nothing and answers
    // with its own name as text.
    static string chm_zenvano_022_S_Sec()
    {
        return "chm_zenvano_022_S_Sec";
    }
}
