/*
 * Sets up and runs one chemistry lab scene. Start matches each entry of Lab3D.labObjs against the
 * inspector-assigned GameObjects, caches the matching LabObjectChem, disables some menu entries,
 * fills containers with liquids and solids, and sets up the camera and scene text. Every frame,
 * Update holds the beaker at 40 degrees, and LateUpdate recolors the conical flask's liquid from
 * the amounts of three substances it holds, advancing `state` to show hint messages once.
 * LateUpdate also keeps the test tubes above the beaker, and CXSY reloads the scene. The frame
 * methods dereference the cached objects, so Start must have matched each one.
 */
using System.Runtime.CompilerServices;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_117_S : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other scripts reach.
    /// </summary>
    public static chm_zenvano_117_S _instance;
    public GameObject gmeShiGuan1;
    public GameObject gmeShiGuan2;
    public GameObject gmeShiGuan3;
    public GameObject gmeShaoBei;
    public GameObject gmeZhuiXingPing;
    public GameObject gmeLiangTong2;
    public GameObject gmeGuangKouPing;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    /// <summary>
    /// Filled in Start by matching gmeObj, and stays null if no lab object matches.
    /// </summary>
    private LabObjectChem labShiGuan1;
    private LabObjectChem labShiGuan2;
    private LabObjectChem labShiGuan3;
    private LabObjectChem labShaoBei;
    private LabObjectChem labZhuiXingPing;
    private LabObjectChem labLiangTong2;
    private LabObjectChem labGuangKouPing;
    private LabObjectChem labShiJiPing2;
    private LabObjectChem labShiJiPingDiGuan2;
    private LabObjectChem labShiJiPing3;
    private LabObjectChem labShiJiPingDiGuan3;

    /// <summary>
    /// A child of the conical flask, found in Start and given the same speed as the colour timer.
    /// </summary>
    private GameObject gmeMiaoBiao;
    /// <summary>
    /// Overwritten in Start with the material of a flask child's renderer, so an inspector value
    /// does not survive.
    /// </summary>
    public Material liq_ZXP;
    /// <summary>
    /// Scales both the fade timer and the stopwatch, so the two stay in step.
    /// </summary>
    private float speed = 2f;
    /// <summary>
    /// 0 until the first shake with both substances present, 1 after that message, 2 after the
    /// final message.
    /// </summary>
    public int state;
    private float timer;
    /// <summary>
    /// Length of the fade in timer units: 119 for the first fade, then 37 for every later one.
    /// </summary>
    private int changeColorTime = 119;

    /// <summary>
    /// Results of GetYPIndex, where -1 means the flask does not hold that substance; refreshed
    /// every LateUpdate.
    /// </summary>
    private int indexC6H5OH;
    private int indexJJL;
    private int indexNaOH;


    private Color color;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Runs in Awake, so the environment value and _instance are set before any Start reads
        // them.
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
        _instance = this;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // The camera values are set before initCamrea below, which is passed them through labScene
        // with index 1.
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.18f, 0f);
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.21f, -0.62f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(80 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1);

        // If no object has this name, GameObject.Find returns null and the GetComponent call
        // throws.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70640);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147032);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147018);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147118);

        // The else-if chain lets each lab object fill at most one field.
        foreach (var obj in Lab3D.labObjs)
        {
            int i;
            if (obj.gmeObj == gmeShiGuan1)
            {
                // Menu entries from index 3 up are set to -1, which leaves the first three
                // untouched.
                for (i = 3; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labShiGuan1 = obj as LabObjectChem;
                labShiGuan1.labRongQi.speedXiShuQD = 2f;
            }
            else if (obj.gmeObj == gmeShiGuan2)
            {
                for (i = 3; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labShiGuan2 = obj as LabObjectChem;
                labShiGuan2.labRongQi.speedXiShuQD = 2f;
            }
            else if (obj.gmeObj == gmeShiGuan3)
            {
                for (i = 3; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labShiGuan3 = obj as LabObjectChem;
                labShiGuan3.labRongQi.speedXiShuQD = 2f;
            }
            else if (obj.gmeObj == gmeShaoBei)
            {
                // Every menu entry of the beaker is set to -1, not just those from index 3.
                for (i = 0; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labShaoBei = obj as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 70f);
            }
            else if (obj.gmeObj == gmeZhuiXingPing)
            {
                for (i = 3; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labZhuiXingPing = obj as LabObjectChem;
                // The flask starts with 50 ml, and the colour logic divides the dissolved mass by
                // this volume.
                labZhuiXingPing.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
                labZhuiXingPing.chemContainer.isDissolving = true;
                liq_ZXP = Lab3D.GetChildGameObjectByName(gmeZhuiXingPing, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material;
                gmeMiaoBiao = Lab3D.GetChildGameObjectByName(gmeZhuiXingPing, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(134572));
                // Matching the stopwatch's speed to `speed` makes its reading agree with the fade
                // timer.
                gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().speed = speed;
                labZhuiXingPing.labRongQi.speedXiShuQD = 5f;
            }
            else if (obj.gmeObj == gmeLiangTong2)
            {
                labLiangTong2 = obj as LabObjectChem;
                // Only this object has isAutoFanYing turned off; the others keep their default.
                labLiangTong2.chemContainer.isAutoFanYing = false;
            }
            else if (obj.gmeObj == gmeGuangKouPing)
            {
                for (i = 0; i < obj.labMenu.iCount; i++)
                    obj.labMenu.iMenuState[i] = -1;
                labGuangKouPing = obj as LabObjectChem;
                labGuangKouPing.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(146326), 20f);
            }
            else if (obj.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = obj as LabObjectChem;
                // Bottle 2 holds 2 g in 50 ml, 0.04 g/ml, and its dropper holds 0.08 g in 2 ml,
                // the same concentration.
                labShiJiPing2.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71054), 2f);
                labShiJiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50f);
                labShiJiPing2.labRongQi.speedXiShuQD = 2f;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = obj as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71054), 0.08f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
            }
            else if (obj.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = obj as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 35f);
                // Bottle 3 holds 15 g in 35 ml, about 0.4286 g/ml, and its dropper's 0.857 g in 2
                // ml keeps that ratio.
                labShiJiPing3.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 15f);
                labShiJiPing3.labRongQi.speedXiShuQD = 2f;
            }
            else if (obj.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = obj as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
                labShiJiPingDiGuan3.chemContainer.AddYP_By_g(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.857f);
            }
        }

        // The opening message is shown and mouseState is reset once setup is done.
        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147132));
        Lab3D.mouseState = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Reset every frame, so any heating or cooling of the beaker is undone on the next frame.
        labShaoBei.chemContainer.wendu = 40;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // The flask colour is updated before the test-tube positions are clamped.
        CheckZhuiXingPing();
        CheckShiGuanPos(gmeShiGuan1, gmeShaoBei);
        CheckShiGuanPos(gmeShiGuan2, gmeShaoBei);
        CheckShiGuanPos(gmeShiGuan3, gmeShaoBei);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckZhuiXingPing()
    {
        // The second and third keys are the ones bottles 2 and 3 were filled with in Start, so
        // drops from them are found here.
        indexC6H5OH = labZhuiXingPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147260));
        indexJJL = labZhuiXingPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71054));
        indexNaOH = labZhuiXingPing.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728));

        if (indexC6H5OH != -1 && indexJJL != -1)
        {
            // t is mass over liquid volume over 3.0476192e-4 and is clamped to 0..1 by Color.Lerp;
            // for example, 0.008 g in 50 ml gives 1.6e-4, so t is about 0.525.
            color = Color.Lerp(new Color(180 / 255.0f, 198 / 255.0f, 204 / 255.0f, 50 / 255.0f),
                new Color(0, 160 / 255.0f, 230 / 255.0f, 0.5f), labZhuiXingPing.chemContainer.yp_zhiliang[indexJJL] / labZhuiXingPing.chemContainer.all_yeti_tiji / 3.0476192e-4f);

            // While the flask is shaken, the colour follows the current mass, and with indexNaOH
            // present a short tween is used and the fade timer restarts.
            if (labZhuiXingPing.labRongQi.isZhenDang)
            {
                if (indexNaOH == -1)
                {
                    // The state check makes this message appear only on the first shake.
                    if (state == 0)
                    {
                        state = 1;
                        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147284));
                    }

                    liq_ZXP.color = color;
                }
                else
                {
                    if (state == 0)
                    {
                        state = 1;
                        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147284));
                    }

                    // A tween is started only when none is running on the material, so frames
                    // don't stack 0.5 s tweens.
                    if (DOTween.IsTweening(liq_ZXP) == false) liq_ZXP.DOColor(color, 0.5f);
                    timer = 0;
                }
            }
            else
            {
                if (indexNaOH == -1)
                {
                    liq_ZXP.color = color;
                }
                else
                {
                    // The timer runs at the stopwatch's speed, twice real time, so the first
                    // fade of 119 takes about 60 s of real time.
                    timer += Time.deltaTime * speed;
                    // The colour fades from the current target back to the pale base; at timer
                    // 59.5 of 119 it is halfway.
                    liq_ZXP.color = Color.Lerp(color, new Color(180 / 255.0f, 198 / 255.0f, 204 / 255.0f, 50 / 255.0f), timer / changeColorTime);
                    // Once reached, the stopwatch stops and the flask menu is enabled again on
                    // every frame until the timer resets.
                    if (timer >= changeColorTime)
                    {
                        gmeMiaoBiao.GetComponent<chm_zenvano_MiaoBiao_S>().startRun = false;
                        labZhuiXingPing.isMenuEnable = true;
                        // The first completion only shortens later fades to 37; timer is then
                        // about 119, so the check below fails until a shake resets the timer and
                        // 37 units pass.
                        if (changeColorTime == 119)
                        {
                            changeColorTime = 37;
                        }
                        else if (timer < 100 && state == 1)
                        {
                            _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107412), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(147412));
                            state = 2;
                        }
                    }
                }
            }
        }
        else if (indexJJL != -1)
        {
            // With no indexC6H5OH substance, a darker target colour is used with a larger divisor;
            // for example, 0.02 g in 50 ml gives t of about 0.525.
            liq_ZXP.color = Color.Lerp(new Color(180 / 255.0f, 198 / 255.0f, 204 / 255.0f, 50 / 255.0f),
                new Color(19 / 255.0f, 21 / 255.0f, 202 / 255.0f, 116 / 255.0f), labZhuiXingPing.chemContainer.yp_zhiliang[indexJJL] / labZhuiXingPing.chemContainer.all_yeti_tiji / 7.61904765e-4f);
        }

        // The stopwatch is hidden when isQingDao is set, and nothing in this class shows it again.
        if (labZhuiXingPing.labRongQi.isQingDao) gmeMiaoBiao.SetActive(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void CheckShiGuanPos(GameObject gmeShiGuan, GameObject gmeShaoBei)
    {
        var v1 = gmeShiGuan.transform.position;
        // Only the x distance is compared, so a tube offset in z still counts as over the beaker.
        if (!(Mathf.Abs(v1.x - gmeShaoBei.transform.position.x) < 0.02f)) return;
        var v2 = gmeShiGuan.transform.position;
        // A tube less than 0.01 above the beaker is lifted to exactly that height; with the beaker
        // at 0.1 and the tube at 0.105, it moves to 0.11.
        if (v2.y - gmeShaoBei.transform.position.y < 0.01f)
            gmeShiGuan.transform.position = new Vector3(gmeShiGuan.transform.position.x, gmeShaoBei.transform.position.y + 0.01f, gmeShiGuan.transform.position.z);
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Links are removed and Lab3D is reinitialised before reloading, and the name set in Start
        // picks the scene to load.
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();

        SceneManager.LoadScene(Lab3D.currentSceneName);
        return;
    }
}
