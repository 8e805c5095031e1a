/*
 * Drives a chemistry scene in which metal pieces stand in water in the gmeShaoBei container, and
 * two lights under dengPao switch on when the two JiaZi objects link two metals of different kinds
 * that both sit in liquid. Start fills the containers of the objects it finds in Lab3D.labObjs.
 * Update then runs a fixed order each frame: single-metal bubble checks, twelve metal pair checks,
 * CheckLight, and finally switching lights and overlays off. The pair checks light the lamps and
 * set canLight, CheckLight can clear canLight again, and canLight is the state shared with the
 * bubble checks and the button handlers. ShowDianZi and ShowDianLiu show overlays that exclude
 * each other, and their spline walkers run in directions chosen from the objects the JiaZi objects
 * hold.
 */
using DG.Tweening;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;

public class chm_zenvano_045_S : MonoBehaviour
{
    /// <summary>
    /// Scene objects assigned in the Inspector: the water container, two pieces each of copper,
    /// zinc and iron, and the two JiaZi objects. Start matches each one against Lab3D.labObjs.
    /// </summary>
    public GameObject gmeShaoBei;
    public GameObject gmeCu;
    public GameObject gmeZn;
    public GameObject gmeFe;
    public GameObject gmeCu2;
    public GameObject gmeZn2;
    public GameObject gmeFe2;
    public GameObject gmeJiaZi1;
    public GameObject gmeJiaZi2;

    /// <summary>
    /// Lab objects bound in Start. Update dereferences all nine every frame, so each must be found
    /// there as the right type or the frame throws a NullReferenceException.
    /// </summary>
    LabObjectChem labShaoBei;
    LabObjectChem labCu;
    LabObjectChem labZn;
    LabObjectChem labFe;
    LabObjectChem labCu2;
    LabObjectChem labZn2;
    LabObjectChem labFe2;
    LabObject labJiaZi1;
    LabObject labJiaZi2;

    public GameObject dengPao;
    /// <summary>
    /// light1 and light2 are the children named "yinfGuang" and "liangGuang" under dengPao. Each
    /// pair check sets their intensity, and light2's range, to its own values.
    /// </summary>
    Light light1;
    Light light2;

    /// <summary>
    /// Set true only by a pair check that finds a working pair, and set false only by CheckLight.
    /// Nothing else resets it, so it keeps its value across frames until one of those changes it.
    /// </summary>
    bool canLight;

    public GameObject buttonCXSY;

    /// <summary>
    /// Electron overlay objects and their button pair. After ShowDianZi or HideDianZi runs, exactly
    /// one of the two buttons is active.
    /// </summary>
    public GameObject gmeDianZi1;
    public GameObject gmeDianZi2;
    public GameObject buttonShowDianZi;
    public GameObject buttonHideDianZi;

    /// <summary>
    /// Current overlay, following the same pattern. Update reads buttonHideDianLiu.activeSelf to
    /// tell whether this overlay is shown.
    /// </summary>
    public GameObject gmeDianLiu1;
    public GameObject gmeDianLiu2;
    public GameObject buttonShowDianLiu;
    public GameObject buttonHideDianLiu;

    /// <summary>
    /// Awake runs before Start and before any Update, so both lights are resolved and dark before
    /// the first frame checks them.
    /// </summary>
    void Awake()
    {
        light1 = Lab3D.GetChildGameObjectByName(dengPao, "yinfGuang").GetComponent<Light>();
        light2 = Lab3D.GetChildGameObjectByName(dengPao, "liangGuang").GetComponent<Light>();

        light1.enabled = false;
        light2.enabled = false;
    }

    /// <summary>
    /// Lab3D members are static and outlive scene loads, so the scene name stored here is still
    /// available when CXSY reloads it by that name.
    /// </summary>
    void Start()
    {
        /* 设置摄像机参数 */
        Lab3D.labScene.initCameraPosition1 = new Vector3(0, 0.2f, -0.47f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0, 0.19f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;

        /* 设置背景颜色 */
        Lab3D.labScene.backGroundColor1 = new Color(80f/255f, 80f/255f, 80f/255f, 1);

        /* 加载摄像机配置 */
        Lab3D.labScene.initCamrea(GameObject.Find("Camera").GetComponent<Camera>(), 1);

        /* 实验场景名 */
        Lab3D.currentSceneName = "chm/zenvano_045";
        Lab3D.currentSceneTitleName = "zenvano_045";
        Lab3D.currentSceneNotesName = "zenvano_045_notes";
        Lab3D.titleNamePY = "zenvano_045";

        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0);

        /* 获取对象 */
        foreach (var item in Lab3D.labObjs)
        {
            // Each lab object is matched by its GameObject. The container gets 0.45 of H2O with
            // its menu disabled, and each metal gets 0.1 of its element, so both pieces of a kind
            // start with the same content.
            if (item.gmeObj == gmeShaoBei)
            {
                labShaoBei = item as LabObjectChem;
                labShaoBei.chemContainer.AddYP("H2O", 0.45f);
                labShaoBei.isMenuEnable = false;
            }
            else if (item.gmeObj == gmeCu)
            {
                labCu = item as LabObjectChem;
                labCu.chemContainer.AddYP("Cu", 0.1f);
            }
            else if (item.gmeObj == gmeZn)
            {
                labZn = item as LabObjectChem;
                labZn.chemContainer.AddYP("Zn", 0.1f);
            }
            else if (item.gmeObj == gmeFe)
            {
                labFe = item as LabObjectChem;
                labFe.chemContainer.AddYP("Fe", 0.1f);
            }
            else if (item.gmeObj == gmeCu2)
            {
                labCu2 = item as LabObjectChem;
                labCu2.chemContainer.AddYP("Cu", 0.1f);
            }
            else if (item.gmeObj == gmeZn2)
            {
                labZn2 = item as LabObjectChem;
                labZn2.chemContainer.AddYP("Zn", 0.1f);
            }
            else if (item.gmeObj == gmeFe2)
            {
                labFe2 = item as LabObjectChem;
                labFe2.chemContainer.AddYP("Fe", 0.1f);
            }
            else if (item.gmeObj == gmeJiaZi1)
            {
                labJiaZi1 = item;
            }
            else if (item.gmeObj == gmeJiaZi2)
            {
                labJiaZi2 = item;
            }
        }

        // With mouseState at 0, the pair checks accept links even when the linking objects are on
        // the IgnoreEvent layer.
        Lab3D.mouseState = 0;
    }

    /// <summary>
    /// Order matters here. The bubble checks run first and read canLight from the previous frame.
    /// The pair checks then set the lights, and CheckLight runs last so the block below applies its
    /// veto before the frame ends.
    /// </summary>
    void Update()
    {
        // Worked rates: a lone zinc piece in water emits 50 particles per second, a lone iron
        // piece a random 20 to 40, and copper none. Once a pair is lit, the pair checks set their
        // own rates instead; zinc, for example, drops to 10 in a Cu-Zn pair.
        CheckQiPaoCu(labCu);
        CheckQiPaoCu(labCu2);
        CheckQiPaoFe(labFe);
        CheckQiPaoFe(labFe2);
        CheckQiPaoZn(labZn);
        CheckQiPaoZn(labZn2);

        // Each copper, iron and zinc piece is tried against each piece of the other kinds. Every
        // check that passes its link-count test either lights or darkens both lights. The last
        // such check in this order therefore decides the lights for the frame, unless CheckLight
        // clears canLight.
        CheckCuFe(labCu, labFe);
        CheckCuFe(labCu, labFe2);
        CheckCuFe(labCu2, labFe);
        CheckCuFe(labCu2, labFe2);

        CheckCuZn(labCu, labZn);
        CheckCuZn(labCu, labZn2);
        CheckCuZn(labCu2, labZn);
        CheckCuZn(labCu2, labZn2);

        CheckZnFe(labZn, labFe);
        CheckZnFe(labZn, labFe2);
        CheckZnFe(labZn2, labFe);
        CheckZnFe(labZn2, labFe2);

        CheckLight();

        // CheckLight may have cleared canLight after a pair check switched the lights on; this
        // turns them off again.
        if (!canLight)
        {
            light1.enabled = false;
            light2.enabled = false;
        }

        // Whenever light1 is off, any overlay that is shown (its hide button is active) is hidden,
        // which also brings back its show button.
        if (!light1.enabled)
        {
            if (buttonHideDianZi.activeSelf)
            {
                HideDianZi();
            }
            if (buttonHideDianLiu.activeSelf)
            {
                HideDianLiu();
            }
        }
    }

    /// <summary>
    /// Lab3D.RemoveAllLinkeds and Lab3D.Init1 run before the load because Lab3D's static state is
    /// not reset by loading a scene.
    /// </summary>
    public void CXSY()
    {
        /* 重新加载 */
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }

    /* 锌 在水中出现气泡 */
    void CheckQiPaoZn(LabObjectChem lab)
    {
        ParticleSystem ps = lab.gmeObj.GetComponentInChildren<ParticleSystem>();
        ParticleSystem.EmissionModule em;

        // Bubbles play only while the piece has a parent container and sits in its liquid;
        // otherwise they stop. The rate of 50 is written only while canLight is false, so a lit
        // pair's zinc rate of 10 is not overwritten.
        if (lab.chemContainer.parentLabObj != null)
        {
            if (lab.chemContainer.isInParentLiquid)
            {
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                if (!canLight)
                {
                    em = ps.emission;
                    em.rate = new ParticleSystem.MinMaxCurve(50);
                }
            }
            else
            {
                ps.Stop();
            }
        }else
        {
            ps.Stop();
        }
    }

    /* 铁 在水中出现气泡 */
    void CheckQiPaoFe(LabObjectChem lab)
    {
        ParticleSystem ps = lab.gmeObj.GetComponentInChildren<ParticleSystem>();
        ParticleSystem.EmissionModule em;

        if (lab.chemContainer.parentLabObj != null)
        {
            if (lab.chemContainer.isInParentLiquid)
            {
                if (!ps.isPlaying)
                {
                    ps.Play();
                }
                if (!canLight)
                {
                    em = ps.emission;
                    // A MinMaxCurve built from two constants picks a random rate between 20 and
                    // 40. As with zinc, this is skipped while canLight is true.
                    em.rate = new ParticleSystem.MinMaxCurve(20, 40);
                }
            }
            else
            {
                ps.Stop();
            }
        }
        else
        {
            ps.Stop();
        }
    }

    /* 铜 在水中出现气泡 */
    void CheckQiPaoCu(LabObjectChem lab)
    {
        ParticleSystem ps = lab.gmeObj.GetComponentInChildren<ParticleSystem>();

        // Copper never starts bubbling here. It only stops when canLight is false or nothing links
        // to the piece, and the pair checks are left to start it.
        if (!canLight || lab.linkedBys.Count < 1)
        {
            if (ps.isPlaying)
            {
                ps.Stop();
            }
        }
    }

    /* 铜 和 铁  */
    void CheckCuFe(LabObjectChem labCu, LabObjectChem labFe)
    {
        GameObject go, go2;
        ParticleSystem psFe = labFe.gmeObj.GetComponentInChildren<ParticleSystem>();
        ParticleSystem psCu = labCu.gmeObj.GetComponentInChildren<ParticleSystem>();

        // Both pieces must be linked by exactly one object each. With zero or several links the
        // check returns without touching particles, lights or canLight.
        if (labCu.linkedBys.Count != 1 || labFe.linkedBys.Count != 1)
        {
            return;
        }

        // go and go2 are the objects linking copper and iron, resolved by GUID; only their layers
        // are used below.
        go = Lab3D.FindLabObjectByGuid(labCu.linkedBys[0].linkByGuid).gmeObj;
        go2 = Lab3D.FindLabObjectByGuid(labFe.linkedBys[0].linkByGuid).gmeObj;

        // LayerMask.NameToLayer returns -1 for an unknown layer name. No GameObject layer equals
        // -1, so in that case only the parent and liquid tests decide.
        if (labCu.chemContainer.parentLabObj != null && labFe.chemContainer.parentLabObj != null
            && labCu.chemContainer.isInParentLiquid && labFe.chemContainer.isInParentLiquid
            && ((go.layer != LayerMask.NameToLayer("IgnoreEvent") && go2.layer != LayerMask.NameToLayer("IgnoreEvent")) || Lab3D.mouseState == 0))
        {
            // A system that is already playing gets this pair's rate, and a stopped one is started
            // with its current rate until the next frame's check sets it. Here copper gets 20 to
            // 40 per second and iron 5.
            if (psCu.isPlaying)
            {
                ParticleSystem.EmissionModule emCu = psCu.emission;
                emCu.rate = new ParticleSystem.MinMaxCurve(20, 40);
            }
            else
            {
                psCu.Play();
            }

            if (psFe.isPlaying)
            {
                ParticleSystem.EmissionModule emFe = psFe.emission;
                emFe.rate = new ParticleSystem.MinMaxCurve(5);
            }
            else
            {
                psFe.Play();
            }

            // Cu-Fe values: light1 at intensity 1, and light2 at 0.7 with range 0.1, compared with
            // 1.5 and 0.2 for the Cu-Zn pair.
            light1.enabled = true;
            light1.intensity = 1;

            light2.enabled = true;
            light2.intensity = 0.7f;
            light2.range = 0.1f;

            canLight = true;
        }
        else
        {
            // A failing pair stops copper's particles and switches both lights off, even if an
            // earlier pair lit them this frame; iron's particles are left to CheckQiPaoFe.
            if (psCu.isPlaying)
            {
                psCu.Stop();
            }
            light1.enabled = false;
            light2.enabled = false;
        }
    }

    /* 锌 和 铜 */
    void CheckCuZn(LabObjectChem labCu, LabObjectChem labZn)
    {
        // Same flow as CheckCuFe, for copper and zinc: copper at 50 per second, zinc at 10, and
        // light2 at intensity 1.5 with range 0.2.
        GameObject go, go2;
        ParticleSystem psZn = labZn.gmeObj.GetComponentInChildren<ParticleSystem>();
        ParticleSystem psCu = labCu.gmeObj.GetComponentInChildren<ParticleSystem>();

        if (labCu.linkedBys.Count != 1 || labZn.linkedBys.Count != 1)
        {
            return;
        }

        go = Lab3D.FindLabObjectByGuid(labCu.linkedBys[0].linkByGuid).gmeObj;
        go2 = Lab3D.FindLabObjectByGuid(labZn.linkedBys[0].linkByGuid).gmeObj;

        if (labCu.chemContainer.parentLabObj != null && labZn.chemContainer.parentLabObj != null
            && labCu.chemContainer.isInParentLiquid && labZn.chemContainer.isInParentLiquid
            && ((go.layer != LayerMask.NameToLayer("IgnoreEvent") && go2.layer != LayerMask.NameToLayer("IgnoreEvent")) || Lab3D.mouseState == 0))
        {
            if (psCu.isPlaying)
            {
                ParticleSystem.EmissionModule emCu = psCu.emission;
                emCu.rate = new ParticleSystem.MinMaxCurve(50);
            }
            else
            {
                psCu.Play();
            }

            if (psZn.isPlaying)
            {
                ParticleSystem.EmissionModule em = psZn.emission;
                em.rate = new ParticleSystem.MinMaxCurve(10);
            }
            else
            {
                psZn.Play();
            }

            light1.enabled = true;
            light1.intensity = 1;

            light2.enabled = true;
            light2.intensity = 1.5f;
            light2.range = 0.2f;

            canLight = true;
        }
        else
        {
            if (psCu.isPlaying)
            {
                psCu.Stop();
            }
            light1.enabled = false;
            light2.enabled = false;
        }
    }

    /* 锌 和 铁 */
    void CheckZnFe(LabObjectChem labZn, LabObjectChem labFe)
    {
        // Same flow for zinc and iron: iron at 50 per second, zinc at 10, light1 at 1.5, and
        // light2 at 1.2 with range 0.2. Here go is zinc's linker and go2 is iron's.
        GameObject go, go2;
        ParticleSystem psFe = labFe.gmeObj.GetComponentInChildren<ParticleSystem>();
        ParticleSystem psZn = labZn.gmeObj.GetComponentInChildren<ParticleSystem>();

        if (labFe.linkedBys.Count != 1 || labZn.linkedBys.Count != 1)
        {
            return;
        }

        go2 = Lab3D.FindLabObjectByGuid(labFe.linkedBys[0].linkByGuid).gmeObj;
        go = Lab3D.FindLabObjectByGuid(labZn.linkedBys[0].linkByGuid).gmeObj;

        if (labFe.chemContainer.parentLabObj != null && labZn.chemContainer.parentLabObj != null
            && labFe.chemContainer.isInParentLiquid && labZn.chemContainer.isInParentLiquid
            && ((go.layer != LayerMask.NameToLayer("IgnoreEvent") && go2.layer != LayerMask.NameToLayer("IgnoreEvent")) || Lab3D.mouseState == 0))
        {
            if (psFe.isPlaying)
            {
                ParticleSystem.EmissionModule emFe = psFe.emission;
                emFe.rate = new ParticleSystem.MinMaxCurve(50);
            }
            else
            {
                psFe.Play();
            }

            if (psZn.isPlaying)
            {
                ParticleSystem.EmissionModule em = psZn.emission;
                em.rate = new ParticleSystem.MinMaxCurve(10);
            }
            else
            {
                psZn.Play();
            }

            light1.enabled = true;
            light1.intensity = 1.5f;

            light2.enabled = true;
            light2.intensity = 1.2f;
            light2.range = 0.2f;

            canLight = true;
        }
        else
        {
            // Unlike the two copper pair checks, a failing zinc-iron pair leaves both particle
            // systems as they are and only switches the lights off.
            light1.enabled = false;
            light2.enabled = false;
        }
    }

    /// <summary>
    /// Only ever sets canLight to false. Each JiaZi object needs at least two entries in linkedTos,
    /// and its first entry whose linkType is not "ResetLinkTo" names the piece it holds.
    /// </summary>
    void CheckLight()
    {
        LabObjectChem go0, go1;
        int i, j;

        if (labJiaZi1.linkedTos.Count <= 1 || labJiaZi2.linkedTos.Count <= 1)
        {
            canLight = false;
            return;
        }

        go0 = null;
        // Only the first qualifying link is kept. If every entry is "ResetLinkTo", go0 stays null
        // and the test below clears canLight.
        for (i = 0; i < labJiaZi1.linkedTos.Count; i++)
        {
            if (labJiaZi1.linkedTos[i].linkType != "ResetLinkTo")
            {
                // A linked object that is not a LabObjectChem comes back null from the as cast and
                // is vetoed below.
                go0 = Lab3D.FindLabObjectByGuid(labJiaZi1.linkedTos[i].guid) as LabObjectChem;
                break;
            }
        }

        go1 = null;
        for (j = 0; j < labJiaZi2.linkedTos.Count; j++)
        {
            if (labJiaZi2.linkedTos[j].linkType != "ResetLinkTo")
            {
                go1 = Lab3D.FindLabObjectByGuid(labJiaZi2.linkedTos[j].guid) as LabObjectChem;
                break;
            }
        }

        // There are three vetoes: a missing piece or one out of liquid, both JiaZi objects on the
        // same piece, or two pieces of the same metal. For example, labZn with labZn2 clears
        // canLight, while labZn with labCu2 leaves it as the pair checks set it.
        if (go0 == null || go1 == null
            || !go0.chemContainer.isInParentLiquid || !go1.chemContainer.isInParentLiquid)
        {
            canLight = false;
        }
        else if (go0.gmeObj == go1.gmeObj)
        {
            canLight = false;
        }
        else if ((go0 == labCu && go1 == labCu2) || (go0 == labCu2 && go1 == labCu)
            || (go0 == labFe && go1 == labFe2) || (go0 == labFe2 && go1 == labFe)
            || (go0 == labZn && go1 == labZn2) || (go0 == labZn2 && go1 == labZn))
        {
            canLight = false;
        }
    }

    /// <summary>
    /// If canLight is false, the method undoes its own show so the overlay stays hidden. Otherwise
    /// it finds the held pieces the same way CheckLight does and sets each walker's Forward from
    /// their names.
    /// </summary>
    public void ShowDianZi()
    {
        int i, j;
        LabObjectChem go, go1;
        SplineWalkerDistance[] tPs0, tPs1;

        gmeDianZi1.SetActive(true);
        gmeDianZi2.SetActive(true);

        buttonHideDianZi.SetActive(true);
        buttonShowDianZi.SetActive(false);

        // The two overlays exclude each other, so showing electrons hides the current overlay
        // first.
        HideDianLiu();

        if (!canLight)
        {
            HideDianZi();
            return;
        }

        go = null;
        for (i = 0; i < labJiaZi1.linkedTos.Count; i++)
        {
            if (labJiaZi1.linkedTos[i].linkType != "ResetLinkTo")
            {
                go = Lab3D.FindLabObjectByGuid(labJiaZi1.linkedTos[i].guid) as LabObjectChem;
                break;
            }
        }

        go1 = null;
        for (j = 0; j < labJiaZi2.linkedTos.Count; j++)
        {
            if (labJiaZi2.linkedTos[j].linkType != "ResetLinkTo")
            {
                go1 = Lab3D.FindLabObjectByGuid(labJiaZi2.linkedTos[j].guid) as LabObjectChem;
                break;
            }
        }

        tPs0 = gmeDianZi1.GetComponentsInChildren<SplineWalkerDistance>();
        tPs1 = gmeDianZi2.GetComponentsInChildren<SplineWalkerDistance>();

        // go is the piece on JiaZi1. A "Fu_Bot" piece runs the first walker set backward and the
        // second forward, "shiguan_caozuo_DDXB" does the reverse, and "Zheng_Bot" defers to go1. A
        // name matching none of these leaves Forward as the last call set it.
        if (go.name.StartsWith("Fu_Bot"))
        {
            foreach (SplineWalkerDistance tP in tPs0)
            {
                tP.Forward = false;
            }
            foreach (SplineWalkerDistance tP in tPs1)
            {
                tP.Forward = true;
            }
        }
        else if (go.name.StartsWith("Zheng_Bot"))
        {
            // With "Zheng_Bot" on JiaZi1, a "Fu_Bot" piece on JiaZi2 gives forward then backward.
            // Any other piece there gives backward then forward, the same as "Fu_Bot" on JiaZi1.
            if (go1.name.StartsWith("Fu_Bot"))
            {
                foreach (SplineWalkerDistance tP in tPs0)
                {
                    tP.Forward = true;
                }
                foreach (SplineWalkerDistance tP in tPs1)
                {
                    tP.Forward = false;
                }
            }
            else
            {
                foreach (SplineWalkerDistance tP in tPs0)
                {
                    tP.Forward = false;
                }
                foreach (SplineWalkerDistance tP in tPs1)
                {
                    tP.Forward = true;
                }
            }
        }
        else if (go.name.StartsWith("shiguan_caozuo_DDXB"))
        {
            foreach (SplineWalkerDistance tP in tPs0)
            {
                tP.Forward = true;
            }
            foreach (SplineWalkerDistance tP in tPs1)
            {
                tP.Forward = false;
            }
        }
    }


    /// <summary>
    /// Update, ShowDianZi and ShowDianLiu all call this. Calling it while the overlay is already
    /// hidden only repeats the same SetActive calls.
    /// </summary>
    public void HideDianZi()
    {
        gmeDianZi1.SetActive(false);
        gmeDianZi2.SetActive(false);

        buttonHideDianZi.SetActive(false);
        buttonShowDianZi.SetActive(true);
    }

    /// <summary>
    /// Mirror of ShowDianZi for the current overlay. In every name case the Forward values are the
    /// reverse of the electron ones, and each walker's first child is turned to 90 or -90 degrees
    /// about X.
    /// </summary>
    public void ShowDianLiu()
    {
        int i, j;
        LabObjectChem go, go1;
        SplineWalkerDistance[] tPs0, tPs1;

        gmeDianLiu1.SetActive(true);
        gmeDianLiu2.SetActive(true);

        buttonHideDianLiu.SetActive(true);
        buttonShowDianLiu.SetActive(false);

        // Showing the current overlay hides the electron overlay first, keeping the two exclusive.
        HideDianZi();

        if (!canLight)
        {
            HideDianLiu();
            return;
        }

        go = null;
        for (i = 0; i < labJiaZi1.linkedTos.Count; i++)
        {
            if (labJiaZi1.linkedTos[i].linkType != "ResetLinkTo")
            {
                go = Lab3D.FindLabObjectByGuid(labJiaZi1.linkedTos[i].guid) as LabObjectChem;
                break;
            }
        }

        go1 = null;
        for (j = 0; j < labJiaZi2.linkedTos.Count; j++)
        {
            if (labJiaZi2.linkedTos[j].linkType != "ResetLinkTo")
            {
                go1 = Lab3D.FindLabObjectByGuid(labJiaZi2.linkedTos[j].guid) as LabObjectChem;
                break;
            }
        }

        tPs0 = gmeDianLiu1.GetComponentsInChildren<SplineWalkerDistance>();
        tPs1 = gmeDianLiu2.GetComponentsInChildren<SplineWalkerDistance>();

        if (go.name.StartsWith("Fu_Bot"))
        {
            foreach (SplineWalkerDistance tP in tPs0)
            {
                tP.Forward = true;
                // Each walker needs at least one child for GetChild(0). Forward walkers get +90
                // degrees and backward walkers -90.
                tP.transform.GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
            }
            foreach (SplineWalkerDistance tP in tPs1)
            {
                tP.Forward = false;
                tP.transform.GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
            }
        }
        else if (go.name.StartsWith("Zheng_Bot"))
        {
            if (go1.name.StartsWith("Fu_Bot"))
            {
                foreach (SplineWalkerDistance tP in tPs0)
                {
                    tP.Forward = false;
                    tP.transform.GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
                }
                foreach (SplineWalkerDistance tP in tPs1)
                {
                    tP.Forward = true;
                    tP.transform.GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
                }
            }
            else
            {
                foreach (SplineWalkerDistance tP in tPs0)
                {
                    tP.Forward = true;
                    tP.transform.GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
                }
                foreach (SplineWalkerDistance tP in tPs1)
                {
                    tP.Forward = false;
                    tP.transform.GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
                }
            }
        }
        else if (go.name.StartsWith("shiguan_caozuo_DDXB"))
        {
            foreach (SplineWalkerDistance tP in tPs0)
            {
                tP.Forward = false;
                tP.transform.GetChild(0).localEulerAngles = new Vector3(-90, 0, 0);
            }
            foreach (SplineWalkerDistance tP in tPs1)
            {
                tP.Forward = true;
                tP.transform.GetChild(0).localEulerAngles = new Vector3(90, 0, 0);
            }
        }
    }

    /// <summary>
    /// Hides both current objects and shows the show button again, leaving the overlay ready for
    /// the next ShowDianLiu.
    /// </summary>
    public void HideDianLiu()
    {
        gmeDianLiu1.SetActive(false);
        gmeDianLiu2.SetActive(false);

        buttonHideDianLiu.SetActive(false);
        buttonShowDianLiu.SetActive(true);
    }
}
