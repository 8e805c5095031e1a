/*
 * Sets up and runs one chemistry lab scene. Start configures the camera and scene titles, then
 * matches lab objects to the assigned GameObjects or to name prefixes, loads their chemContainers
 * and caches child parts. Each Update frame it keeps several conditions in step: labZhengFaMin is
 * pinned at 20 degrees, gmeShiGuan breaks when hot with liquid, a first lamp flare starts the YuRe
 * tween, and the fmol_H2Oqt store feeds gmeShiGuan above 100 degrees. While any logicDaoGuan sends
 * gas under liquid, ps_FeiZaoPao plays at the liquid surface. ControlPS_QiPao ramps that emission
 * by time_QiPao, LateUpdate culls particles outside the container wall, and MuTiao_QiPao fires
 * ps_FireH2 with a sound when the lit muTiao reaches the particles.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_zenvano_015_S : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeFeiZaoShui;
    private LabObjectChem labShiGuan;
    private LabObjectChem labFeiZaoShui;
    private LabObjectChem labZhengFaMin;
    private ParticleSystem ps_FeiZaoPao;
    public ParticleSystem ps_FireH2;
    private AudioSource audio;
    public GameObject gmeMuTiao;
    private MuTiao_S muTiao;
    public GameObject gmeJiuJingDeng;
    private LabObject labJiuJingDeng;
    public GameObject gmeJiuJingDengZhao;
    private LabObject labJiuJingDengZhao;
    private _JiuJingDeng_S jiuJingDeng_S;
    private CanBeFired_S canBeFired_S;
    /// <summary>
    /// Lets YuRe start only once, on the first frame the lamp flare is active.
    /// </summary>
    private bool isFirstDianRan = true;
    private GameObject gmeShiGuan_Break;
    private GameObject gmeShiGuanShape;
    public AudioClip clip1;
    public AudioClip clip2;
    /// <summary>
    /// Being static, this keeps its value across the scene reload in CXSY, because nothing here
    /// sets it back to true.
    /// </summary>
    public static bool isFirstPu = true;
    public GameObject buttonCXSY;
    /// <summary>
    /// Drained by 0.002 per second while gmeShiGuan is above 100 degrees, so a start value of 1
    /// lasts 500 seconds of heating. Bubbling in Update also needs it above zero.
    /// </summary>
    private float fmol_H2Oqt;
    /// <summary>
    /// Starts false, so the first bubbling frame takes the Lerp branch. Lerp clamps t=2 to 1, so
    /// both branches land on the target.
    /// </summary>
    private bool isFirstSetPos;
    /// <summary>
    /// Set when bubbling stops, so the next bubbling frame calls Play again and restarts the
    /// time_QiPao ramp from 0.
    /// </summary>
    private bool isPsRePlay;
    /// <summary>
    /// -1 until GetYPIndex finds the substance in labZhengFaMin; it is looked up again each frame
    /// until found.
    /// </summary>
    private int index_H2 = -1;
    /// <summary>
    /// True for the whole YuRe tween, from its OnStart to its OnComplete.
    /// </summary>
    private bool isTween;
    private int index_H2OYT = -1;
    /// <summary>
    /// Seconds of continuous bubbling, capped at 5. ControlPS_QiPao turns it into emission rate and
    /// shape radius. Play and StopFeiZaoPao reset it.
    /// </summary>
    public static float time_QiPao;

    private void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.01f, 0.27f, -0.66f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.01f, 0.22f, 0f);
        Lab3D.labScene.initfieldOfView1 = 60f;
        Lab3D.labScene.backGroundColor1 = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1f);
        // The camera is found by GameObject name, so the scene must contain an object with that
        // name.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60878);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(112928);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(112948);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113034);
        buttonCXSY.GetComponent<RectTransform>().anchoredPosition = new Vector2(-46.6f, 0f);

        // Only one branch of the else-if chain runs for each lab object, and the GameObject
        // matches are checked before the name prefixes.
        foreach (LabObject labObj in Lab3D.labObjs)
        {
            if (labObj.gmeObj == gmeShiGuan)
            {
                labShiGuan = labObj as LabObjectChem;
                labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(45688), 0.4f);
                // gmeShiGuan's container gets two reaction entries, and automatic reaction is
                // turned off. The second entry is hidden from display.
                labShiGuan.intDates[0] = -95;
                labShiGuan.chemContainer.isAutoFanYing = false;
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113054))]);
                labShiGuan.chemContainer.fcs.Add(ChemCommon.all_fcs[ChemCommon.NameToIndexALLFCS(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110376))]);
                labShiGuan.chemContainer.fcs[1].canBeShow = false;
                labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 1f);
                // The tube's water is the store its steam is drawn from.
                fmol_H2Oqt = 1f;
                canBeFired_S = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(810)).GetComponent<CanBeFired_S>();
                gmeShiGuan_Break = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113082));
                gmeShiGuanShape = Lab3D.GetChildGameObjectByName(gmeShiGuan, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
            }
            else if (labObj.gmeObj == gmeFeiZaoShui)
            {
                labFeiZaoShui = labObj as LabObjectChem;
                labFeiZaoShui.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2f);
                labFeiZaoShui.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(88522), 0.01f);
            }
            else if (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17582)))
            {
                // Every object whose name has this prefix gets intDates[2] reset to 0.
                labObj.intDates[2] = 0;
            }
            else if (labObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82814)))
            {
                labZhengFaMin = labObj as LabObjectChem;
                labZhengFaMin.chemContainer.isDissolving = false;
            }
            else if (labObj.gmeObj == gmeJiuJingDeng)
            {
                labJiuJingDeng = labObj;
            }
            else if (labObj.gmeObj == gmeJiuJingDengZhao)
            {
                labJiuJingDengZhao = labObj;
            }
        }

        // Needs the loop to have found labZhengFaMin; if it did not, this dereference throws and
        // Start stops here.
        ps_FeiZaoPao = Lab3D.GetChildGameObjectByName(labZhengFaMin.gmeObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113112)).GetComponent<ParticleSystem>();
        // Both particle systems stay stopped until Update and MuTiao_QiPao find the conditions to
        // play them.
        ps_FeiZaoPao.Stop();
        ps_FireH2.Stop();
        // The bubble sound plays from the AudioSource on the ps_FeiZaoPao object. MuTiao_QiPao
        // swaps its clip.
        audio = ps_FeiZaoPao.gameObject.GetComponent<AudioSource>();
        // The MuTiao_S script sits on the parent of gmeMuTiao, not on gmeMuTiao itself.
        muTiao = gmeMuTiao.transform.parent.GetComponent<MuTiao_S>();
        jiuJingDeng_S = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();
        Lab3D.mouseState = 0;
        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113140));
    }

    private void Update()
    {
        // This is reset every frame, so heating never changes labZhengFaMin's temperature.
        labZhengFaMin.chemContainer.wendu = 20f;

        // The tube breaks when it still holds liquid and gets too hot
        if (index_H2OYT == -1)
        {
            // On the lookup frame the else-if skips the break test, so the test first runs one
            // frame later. It repeats each frame while liquid volume is above 0.5 and temperature
            // is above 50.
            index_H2OYT = labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556));
        }
        else if (labShiGuan.chemContainer.yp_tiji[index_H2OYT] > 0.5f && labShiGuan.chemContainer.wendu > 50f)
        {
            gmeShiGuanShape.SetActive(false);
            gmeShiGuan_Break.SetActive(true);
        }

        if (isFirstDianRan && jiuJingDeng_S.gmeFlare_JJD.activeSelf)
        {
            isFirstDianRan = false;
            // YuRe waits one second and then tweens the lamp back and forth.
            StartCoroutine(YuRe());
        }

        if (isTween)
        {
            // For as long as the tween runs, the lamp is forced onto this layer each frame.
            // ShowLine is flagged when the lamp is its current UseObj.
            gmeJiuJingDeng.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            if (ShowLine.UseObj == gmeJiuJingDeng)
            {
                ShowLine.IsResUse = true;
            }
        }

        if (jiuJingDeng_S.gmeFlare_JJD.activeSelf)
        {
            if (labJiuJingDeng.linkedBys.Count > 0)
            {
                // HeartSpeed is 10 when something is linked onto the lamp. Otherwise it is 5, and
                // gmeShiGuan's temperature is capped at 500.
                canBeFired_S.HeartSpeed = 10f;
            }
            else
            {
                canBeFired_S.HeartSpeed = 5f;
                if (labShiGuan.chemContainer.wendu > 500f)
                {
                    labShiGuan.chemContainer.wendu = 500f;
                }
            }
        }

        if (index_H2 == -1)
        {
            index_H2 = labZhengFaMin.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652));
        }
        // Comparing against the step text shows the message once, rather than on every frame the
        // moles stay positive.
        if (index_H2 != -1 && labZhengFaMin.chemContainer.yp_mol[index_H2] > 0f
            && _MessageTiShi_S._instance.buZhou.text != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308))
        {
            _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(113224));
        }

        if (labShiGuan.chemContainer.wendu > 100f && fmol_H2Oqt > 0f)
        {
            // The amount added each frame equals the amount taken from the store. At 60 fps that
            // is about 0.000033 per frame. The last frame can leave the store slightly below zero,
            // which ends both this and bubbling.
            labShiGuan.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(26430), Time.deltaTime * 0.002f);
            fmol_H2Oqt -= Time.deltaTime * 0.002f;
        }

        bool isBubbling = false;
        // Bubbling needs gmeShiGuan linked onward and some store left. Then any logicDaoGuan
        // sending moles from an end under liquid counts, and the last such tube in the list sets
        // the position.
        if (labShiGuan.linkedTos.Count > 0 && fmol_H2Oqt > 0f)
        {
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                var daoGuan = ChemCommon.logicDaoGuans[i];
                bool sendsUnderLiquid = (daoGuan.send_mol1 > 0f && daoGuan.isUnderLiquid1)
                    || (daoGuan.send_mol2 > 0f && daoGuan.isUnderLiquid2);
                if (!sendsUnderLiquid)
                {
                    continue;
                }

                isBubbling = true;
                // The end is chosen by isUnderLiquid1 alone. Its x comes from the mouth child
                // named by the string plus link number. Its y is the liquid cut plane plus the
                // labZhengFaMin object height, and its z is 0. If that end has no object, the
                // target stays at the origin.
                if (daoGuan.isUnderLiquid1)
                {
                    Vector3 targetPos = Vector3.zero;
                    if (daoGuan.daoGuan1.gmeObj != null)
                    {
                        Vector3 mouthPos = daoGuan.daoGuan1.gmeObj.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242) + daoGuan.daoGuan1LinkNO).position;
                        targetPos = new Vector3(mouthPos.x, labZhengFaMin.labRongQi.cutPlanePosition.y + labZhengFaMin.gmeObj.transform.position.y, 0f);
                    }
                    if (isFirstSetPos)
                    {
                        isFirstSetPos = false;
                        ps_FeiZaoPao.transform.position = targetPos;
                    }
                    else
                    {
                        ps_FeiZaoPao.transform.position = Vector3.Lerp(ps_FeiZaoPao.transform.position, targetPos, 2f);
                    }
                }
                else
                {
                    Vector3 targetPos = Vector3.zero;
                    if (daoGuan.daoGuan2.gmeObj != null)
                    {
                        Vector3 mouthPos = daoGuan.daoGuan2.gmeObj.transform.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242) + daoGuan.daoGuan2LinkNO).position;
                        targetPos = new Vector3(mouthPos.x, labZhengFaMin.labRongQi.cutPlanePosition.y + labZhengFaMin.gmeObj.transform.position.y, 0f);
                    }
                    if (isFirstSetPos)
                    {
                        isFirstSetPos = false;
                        ps_FeiZaoPao.transform.position = targetPos;
                    }
                    else
                    {
                        ps_FeiZaoPao.transform.position = Vector3.Lerp(ps_FeiZaoPao.transform.position, targetPos, 2f);
                    }
                }

                // Play also runs after a pause, through isPsRePlay, so the ramp restarts from 0
                // after every interruption.
                if (ps_FeiZaoPao.isStopped || isPsRePlay)
                {
                    ps_FeiZaoPao.Play();
                    isPsRePlay = false;
                    time_QiPao = 0f;
                }
            }
        }

        // When no tube bubbles this frame, the system stops and both flags are armed for the next
        // start.
        if (!isBubbling)
        {
            ps_FeiZaoPao.Stop();
            isFirstSetPos = true;
            isPsRePlay = true;
        }

        ControlPS_QiPao(ps_FeiZaoPao);

        if (ps_FeiZaoPao.isPlaying && gmeMuTiao != null)
        {
            MuTiao_QiPao();
        }

        // When the value from GetYPIndex and all_qiti_tiji exceeds 0.75 while nothing bubbles,
        // isFirstPu is cleared. MuTiao_QiPao then picks its clip from that value alone.
        if (isFirstPu
            && labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652)) / labShiGuan.chemContainer.all_qiti_tiji > 0.75f
            && !ps_FeiZaoPao.isPlaying)
        {
            isFirstPu = false;
        }
    }

    private void LateUpdate()
    {
        if (!ps_FeiZaoPao.isPlaying)
        {
            return;
        }

        // The buffer is sized to the current particle count every frame, and only the count
        // returned by GetParticles is written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps_FeiZaoPao.particleCount];
        int count = ps_FeiZaoPao.GetParticles(particles);
        float size = ps_FeiZaoPao.startSize;

        // Inner radius of the dish at the height of the bubbles
        float radius = 0f;
        // HRStep rows pair a height (column 0) with an inner radius (column 1), and the radius is
        // interpolated linearly at the system's local y. For rows (0, 0.05) and (0.02, 0.07) with
        // y = 0.01, the radius is 0.05 + 0.5 * 0.02 = 0.06. If y lies outside the table, the
        // radius stays 0 and every particle is culled.
        for (int g = 0; g < labZhengFaMin.labRongQi.HRCount - 1; g++)
        {
            Vector3 localPos = ps_FeiZaoPao.transform.localPosition;
            if (localPos.y >= labZhengFaMin.labRongQi.HRStep[g, 0] && localPos.y < labZhengFaMin.labRongQi.HRStep[g + 1, 0])
            {
                radius = labZhengFaMin.labRongQi.HRStep[g, 1]
                    + (localPos.y - labZhengFaMin.labRongQi.HRStep[g, 0])
                    / (labZhengFaMin.labRongQi.HRStep[g + 1, 0] - labZhengFaMin.labRongQi.HRStep[g, 0])
                    * (labZhengFaMin.labRongQi.HRStep[g + 1, 1] - labZhengFaMin.labRongQi.HRStep[g, 1]);
            }
        }

        // Remove bubbles that leave the dish
        for (int k = 0; k < count; k++)
        {
            Vector3 dishPos = labZhengFaMin.gmeObj.transform.position;
            // Only horizontal distance from the container axis counts, because the comparison
            // point takes the particle's own y. Subtracting startSize keeps a whole bubble inside
            // the wall.
            if (Vector3.Distance(particles[k].position, new Vector3(dishPos.x, particles[k].position.y, dishPos.z)) > radius - size)
            {
                // Zero lifetime plus a far position makes the particle vanish this frame, not fade
                // out in place.
                particles[k].remainingLifetime = 0f;
                particles[k].position = new Vector3(0f, 1000f, 0f);
            }
        }
        ps_FeiZaoPao.SetParticles(particles, count);
    }

    private void ControlPS_QiPao(ParticleSystem ps)
    {
        if (!ps.isPlaying)
        {
            return;
        }

        time_QiPao += Time.deltaTime;
        if (time_QiPao >= 5f)
        {
            time_QiPao = 5f;
        }

        ParticleSystem.EmissionModule emission = ps.emission;
        // Emission grows from 10 to 60 particles per second over the 5-second ramp.
        emission.rate = new ParticleSystem.MinMaxCurve(10f + time_QiPao * 10f);
        ParticleSystem.ShapeModule shape = ps.shape;

        float maxRadius = 0f;
        for (int i = 0; i < labZhengFaMin.labRongQi.HRCount - 1; i++)
        {
            Vector3 localPos = ps_FeiZaoPao.transform.localPosition;
            if (localPos.y >= labZhengFaMin.labRongQi.HRStep[i, 0] && localPos.y < labZhengFaMin.labRongQi.HRStep[i + 1, 0])
            {
                maxRadius = labZhengFaMin.labRongQi.HRStep[i, 1]
                    + (localPos.y - labZhengFaMin.labRongQi.HRStep[i, 0])
                    / (labZhengFaMin.labRongQi.HRStep[i + 1, 0] - labZhengFaMin.labRongQi.HRStep[i, 0])
                    * (labZhengFaMin.labRongQi.HRStep[i + 1, 1] - labZhengFaMin.labRongQi.HRStep[i, 1]);
            }
        }

        // The shape radius grows from 0.01 to 0.055 at 5 seconds. Once it passes maxRadius minus
        // 0.005, it snaps to maxRadius. With maxRadius 0.04, that happens after about 2.8 seconds.
        shape.radius = 0.01f + time_QiPao * 0.009f;
        if (shape.radius > maxRadius - 0.005f)
        {
            shape.radius = maxRadius;
        }
    }

    private void MuTiao_QiPao()
    {
        // The flame needs the lit muTiao within 0.025 of the bubble height. Its x must lie within
        // the shape radius of the labZhengFaMin axis, and the radius must exceed 0.04. Without
        // clamping, the radius passes 0.04 after about 3.3 seconds of bubbling.
        if (muTiao.iDianRanState <= 0)
        {
            return;
        }

        Vector3 bubblePos = ps_FeiZaoPao.transform.position;
        if (!(Mathf.Abs(bubblePos.y - gmeMuTiao.transform.position.y) < 0.025f))
        {
            return;
        }

        Vector3 splintPos = gmeMuTiao.transform.position;
        if (!(Mathf.Abs(splintPos.x - labZhengFaMin.gmeObj.transform.position.x) < ps_FeiZaoPao.shape.radius))
        {
            return;
        }

        ParticleSystem.ShapeModule shape = ps_FeiZaoPao.shape;
        if (!(shape.radius > 0.04f))
        {
            return;
        }

        // With no moles of the index_H2 substance, the bubbles are cleared and no flame appears.
        if (index_H2 == -1 || !(labZhengFaMin.chemContainer.yp_mol[index_H2] > 0f))
        {
            StopFeiZaoPao();
            return;
        }

        if (!ps_FireH2.isPlaying)
        {
            // The flame is placed 0.01 to the left of gmeMuTiao, at the bubble height.
            ps_FireH2.transform.position = new Vector3(gmeMuTiao.transform.position.x - 0.01f, ps_FeiZaoPao.transform.position.y, gmeMuTiao.transform.position.z);
            ps_FireH2.Play();

            if (labShiGuan.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(92652)) / labShiGuan.chemContainer.all_qiti_tiji < 0.75f || isFirstPu)
            {
                // clip1 plays on the first pop, or when the value is below 0.75. Otherwise clip2
                // plays.
                audio.clip = clip1;
                if (isFirstPu)
                {
                    isFirstPu = false;
                }
            }
            else
            {
                audio.clip = clip2;
            }
            audio.Play();
        }

        if (ps_FireH2.isPlaying)
        {
            // StopFire ends the bubbles and the flame 0.1 seconds later.
            StartCoroutine(StopFire());
        }
    }

    private IEnumerator StopFire()
    {
        yield return new WaitForSeconds(0.1f);
        StopFeiZaoPao();
        ps_FireH2.Stop();
    }

    private void StopFeiZaoPao()
    {
        if (!ps_FeiZaoPao.isPlaying)
        {
            return;
        }

        // Particles are read before Stop, then given zero lifetime and moved away so they
        // disappear at once. If a tube still sends gas, Update's isStopped check can start
        // emission again with time_QiPao at 0.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps_FeiZaoPao.particleCount];
        int count = ps_FeiZaoPao.GetParticles(particles);
        ps_FeiZaoPao.Stop();
        time_QiPao = 0f;
        for (int i = 0; i < count; i++)
        {
            particles[i].remainingLifetime = 0f;
            particles[i].position = new Vector3(1000f, 0f, 0f);
        }
        ps_FeiZaoPao.SetParticles(particles, count);
    }

    private IEnumerator YuRe()
    {
        yield return new WaitForSeconds(1f);
        // The lamp is snapped to a start point first. Then it tweens out and back with 8 yoyo
        // loops of 1 second each, so 8 seconds in all, returning to the start point before
        // OnComplete.
        gmeJiuJingDeng.transform.position = new Vector3(-0.253f, 0f, 0f);
        gmeJiuJingDeng.transform.DOMove(new Vector3(-0.3f, 0.013f, 0f), 1f, false)
            .OnStart(() =>
            {
                isTween = true;
            })
            .SetLoops(8, LoopType.Yoyo)
            .OnComplete(() =>
            {
                isTween = false;
                CheckDengZhao();
            });
    }

    private void CheckDengZhao()
    {
        // The lid move only happens when labJiuJingDengZhao has at most one link.
        if (labJiuJingDengZhao.linkedTos.Count > 1)
        {
            return;
        }

        // Gravity is off while the lid lifts 0.11 and moves over the lamp. It turns back on as the
        // final drop to 0.07 above the lamp begins.
        labJiuJingDengZhao.isUseGravity = false;
        gmeJiuJingDengZhao.transform.DOMove(gmeJiuJingDengZhao.transform.position + new Vector3(0f, 0.11f, 0f), 0.5f, false).OnComplete(() =>
        {
            gmeJiuJingDengZhao.transform.DOMove(gmeJiuJingDeng.transform.position + new Vector3(0f, 0.11f, 0f), 0.5f, false).OnComplete(() =>
            {
                gmeJiuJingDengZhao.transform.DOMove(gmeJiuJingDeng.transform.position + new Vector3(0f, 0.07f, 0f), 0.5f, false);
                labJiuJingDengZhao.isUseGravity = true;
            });
        });
    }

    public void CXSY()
    {
        // Links and Lab3D state are cleared before the current scene reloads by name.
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
