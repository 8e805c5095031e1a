/*
 * Sets up one lab scene and then runs its reaction frame by frame. Start pairs each entry of
 * Lab3D.labObjs with the GameObjects assigned in the Inspector, fills the beaker and the three
 * bottle and dropper containers with starting amounts, and caches the objects and particle systems
 * that Update reads. Update shows a message once the pH paper reads 5 to 6. Each frame it also
 * checks whether power is on and gmeYingJi and gmeYangJi are both placed and linked. If so, it
 * runs one of two timed branches, chosen by which object each one is linked to. CXSY resets shared
 * Lab3D state and reloads the scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Runtime.CompilerServices;

public class chm_zenvano_120_S : MonoBehaviour
{
    public GameObject gmeShaoBei;
    public GameObject gmeShiJiPing1;
    public GameObject gmeShiJiPingDiGuan1;
    public GameObject gmeShiJiPing2;
    public GameObject gmeShiJiPingDiGuan2;
    public GameObject gmeShiJiPing3;
    public GameObject gmeShiJiPingDiGuan3;
    public GameObject gmeDianYuan;
    public GameObject gmeZhengJi;
    public GameObject gmeFuJi;
    public GameObject gmeYingJi;
    public GameObject gmeYangJi;
    public GameObject gmePHPaper;

    LabObjectChem labShaoBei;
    LabObjectChem labShiJiPing1;
    LabObjectChem labShiJiPingDiGuan1;
    LabObjectChem labShiJiPing2;
    LabObjectChem labShiJiPingDiGuan2;
    LabObjectChem labShiJiPing3;
    LabObjectChem labShiJiPingDiGuan3;
    LabObject labZhengJi;
    LabObject labFuJi;
    LabObjectChem labYingJi;
    LabObjectChem labYangJi;
    LabObjectChem labPHPaper;

    chm_zenvano_XueShengDianYuan dianYuan_s;
    /// <summary>
    /// Used in blocks of eight: 0–7 and 8–15 in the first branch of Update, 16–23 and 24–31 in the
    /// other, picked by which side of the beaker gmeYangJi sits on.
    /// </summary>
    public ParticleSystem[] psWuZi;
    /// <summary>
    /// Index 0 is the child particle system of gmeYangJi and index 1 that of gmeYingJi, both found
    /// in Start.
    /// </summary>
    ParticleSystem[] psQiPaos = new ParticleSystem[2];

    GameObject FeOH;
    Material material;
    /// <summary>
    /// Seconds the current setup has run; it drives the colour fade and the delay before canClear
    /// is set.
    /// </summary>
    float timer;
    /// <summary>
    /// Once true it stays true until Update's not-ready path clears it, and that happens only if
    /// isPlay was set.
    /// </summary>
    bool canClear;

    /// <summary>
    /// True while a block of psWuZi is playing, so the blocks are started once and not every frame.
    /// </summary>
    bool isPlay;
    /// <summary>
    /// Only 0 and 1 are used; moving to 1 keeps the pH-paper message from showing more than once.
    /// </summary>
    int state;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Awake runs before any Start, so this Lab3D value is set before the scene's Start methods
        // read it.
        Lab3D.environmentQiTi = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.02f, 0.21f, -0.5f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.02f, 0.19f, 0);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.backGroundColor1 = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);

        // Applies the position, look-at, field of view and grey background set above to the camera
        // found by name, using slot 1.
        Lab3D.labScene.initCamrea(GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<Camera>(), 1);

        Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70686);
        Lab3D.currentSceneTitleName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148332);
        Lab3D.currentSceneNotesName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148360);
        Lab3D.titleNamePY = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148446);

        // Every object in Lab3D.labObjs is checked against the assigned GameObjects; fields with
        // no match stay null, and Update would then throw on them.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == gmeShaoBei)
            {
                for (int i = 0; i < labObject.labMenu.iCount; i++)
                {
                    // Sets every entry of the beaker's iMenuState to -1.
                    labObject.labMenu.iMenuState[i] = -1;
                }

                labShaoBei = labObject as LabObjectChem;
                labShaoBei.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 80);
                // 80 / 1000f is 0.08; Update later draws this same substance down once canClear is
                // set.
                labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282), 80 / 1000f);
                FeOH = Lab3D.GetChildGameObjectByName(gmeShaoBei, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148470));
                // Renderer.material returns this renderer's own instance, so the colour changes in
                // Update affect only this object.
                material = FeOH.GetComponent<MeshRenderer>().material;
                labShaoBei.chemContainer.isHydrogenion = true;
            }
            else if (labObject.gmeObj == gmeShiJiPing1)
            {
                labShiJiPing1 = labObject as LabObjectChem;
                labShiJiPing1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110938), 0.05f);
                labShiJiPing1.labRongQi.speedXiShuQD = 5;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan1)
            {
                labShiJiPingDiGuan1 = labObject as LabObjectChem;
                labShiJiPingDiGuan1.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
                labShiJiPingDiGuan1.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110938), 0.002f);
            }
            else if (labObject.gmeObj == gmeShiJiPing2)
            {
                labShiJiPing2 = labObject as LabObjectChem;
                labShiJiPing2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 0.0005f);
                labShiJiPing2.labRongQi.speedXiShuQD = 2;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan2)
            {
                labShiJiPingDiGuan2 = labObject as LabObjectChem;
                labShiJiPingDiGuan2.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82378), 2e-5f);
                labShiJiPingDiGuan2.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
            }
            else if (labObject.gmeObj == gmeShiJiPing3)
            {
                labShiJiPing3 = labObject as LabObjectChem;
                labShiJiPing3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 50);
                labShiJiPing3.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 0.0005f);
                labShiJiPing3.labRongQi.speedXiShuQD = 2;
            }
            else if (labObject.gmeObj == gmeShiJiPingDiGuan3)
            {
                labShiJiPingDiGuan3 = labObject as LabObjectChem;
                labShiJiPingDiGuan3.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), 2);
                labShiJiPingDiGuan3.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(81728), 2e-5f);
            }
            else if (labObject.gmeObj == gmeZhengJi)
            {
                labZhengJi = labObject;
            }
            else if (labObject.gmeObj == gmeFuJi)
            {
                labFuJi = labObject;
            }
            else if (labObject.gmeObj == gmeYangJi)
            {
                labYangJi = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmeYingJi)
            {
                labYingJi = labObject as LabObjectChem;
            }
            else if (labObject.gmeObj == gmePHPaper)
            {
                labPHPaper = labObject as LabObjectChem;
            }
        }

        psQiPaos[0] = Lab3D.GetChildGameObjectByName(gmeYangJi, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148482)).GetComponent<ParticleSystem>();
        psQiPaos[1] = Lab3D.GetChildGameObjectByName(gmeYingJi, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148482)).GetComponent<ParticleSystem>();

        dianYuan_s = gmeDianYuan.GetComponent<chm_zenvano_XueShengDianYuan>();

        _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107238), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148500));

        // Update's readiness check reads mouseState, so it starts at 0 here.
        Lab3D.mouseState = 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        if (state == 0)
        {
            // Both bounds are inclusive, so pH 5.0 and 6.0 both count.
            if (labPHPaper.chemContainer.GetPH() >= 5 && labPHPaper.chemContainer.GetPH() <= 6)
            {
                state = 1;
                _MessageTiShi_S._instance.ShowMessage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(107308), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(148536));
            }
        }

        // The order matters: labYingJi.linkedBys.Count is checked before linkedBys[0] is read, and
        // the later branch reads labYangJi.linkedBys[0] only after its count has passed. Setup
        // also counts as not ready while labYingJi's linking object is on the named layer and
        // Lab3D.mouseState is nonzero.
        if (!dianYuan_s.isON
            || labYingJi.chemContainer.parentLabObj == null
            || labYangJi.chemContainer.parentLabObj == null
            || !labYingJi.chemContainer.isInParentLiquid
            || !labYangJi.chemContainer.isInParentLiquid
            || labYingJi.linkedBys.Count != 1
            || (Lab3D.FindLabObjectByGuid(labYingJi.linkedBys[0].linkByGuid).gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                && Lab3D.mouseState != 0)
            || labYangJi.linkedBys.Count != 1)
        {
            // Bubbles stop on every not-ready frame, whether or not a reaction was playing.
            foreach (ParticleSystem ps in psQiPaos)
            {
                if (ps.isPlaying)
                {
                    ps.Stop();
                }
            }

            // timer, canClear and the psWuZi blocks are reset only when isPlay was set; otherwise
            // timer keeps the seconds it has built up.
            if (isPlay)
            {
                isPlay = false;
                timer = 0;
                canClear = false;

                foreach (ParticleSystem ps in psWuZi)
                {
                    if (ps.isPlaying)
                    {
                        ps.Stop();
                    }
                }
            }
            return;
        }

        // Only this exact pairing uses the first branch: labYingJi linked by labFuJi and labYangJi
        // linked by labZhengJi. Any other single-link pairing uses the else branch.
        if (Lab3D.FindLabObjectByGuid(labYingJi.linkedBys[0].linkByGuid) == labFuJi
            && Lab3D.FindLabObjectByGuid(labYangJi.linkedBys[0].linkByGuid) == labZhengJi)
        {
            if (!psQiPaos[1].isPlaying)
            {
                psQiPaos[1].Play();
            }

            timer += Time.deltaTime;

            // Places FeOH on the beaker's side that faces gmeYangJi, using the sign of their x
            // offset.
            if (gmeYangJi.transform.position.x - gmeShaoBei.transform.position.x > 0)
                FeOH.transform.localPosition = new Vector3(0.007f, 0.0261f, 0);
            else
                FeOH.transform.localPosition = new Vector3(-0.0069f, 0.0261f, 0);

            // Color.Lerp clamps t to 0..1. At pH 5 to 6 the colour fades in over 2 s and back out
            // over 1 s: at timer 2.5, t = 0.5, and from timer 3 it stays clear. At other pH it
            // fades in over 10 s and out over 2 s, so at timer 11 it is half faded.
            if (labShaoBei.chemContainer.GetPH() >= 5 && labShaoBei.chemContainer.GetPH() <= 6)
            {
                if (timer < 2)
                {
                    material.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(148f / 255f, 65f / 255f, 0f / 255f, 50f / 255f), timer / 2);
                }
                else
                {
                    material.color = Color.Lerp(new Color(148f / 255f, 65f / 255f, 0f / 255f, 50f / 255f), new Color(0, 0, 0, 0), timer - 2);
                    canClear = true;
                }
            }
            else
            {
                if (timer < 10)
                {
                    material.color = Color.Lerp(new Color(0, 0, 0, 0), new Color(148f / 255f, 65f / 255f, 0f / 255f, 50f / 255f), timer / 10);
                }
                else
                {
                    material.color = Color.Lerp(new Color(148f / 255f, 65f / 255f, 0f / 255f, 50f / 255f), new Color(0, 0, 0, 0), (timer - 10) / 2);
                    canClear = true;
                }
            }

            if (canClear)
            {
                // Consumption and the psWuZi blocks continue only while the substance stored at
                // this key has a positive amount.
                if (labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282))] > 0)
                {
                    if (!isPlay)
                    {
                        // Each frame the side test restarts only the needed block: 0–7 when
                        // gmeYangJi is left of the beaker, 8–15 otherwise. All other indices are
                        // stopped.
                        for (int i = 0; i < psWuZi.Length; i++)
                        {
                            if (gmeYangJi.transform.position.x - gmeShaoBei.transform.position.x < 0)
                            {
                                if (i < 8) psWuZi[i].Play();
                                else psWuZi[i].Stop();
                            }
                            else
                            {
                                if (i >= 8 && i < 16) psWuZi[i].Play();
                                else psWuZi[i].Stop();
                            }
                        }
                        isPlay = true;
                    }

                    // At 0.0008 per second, the 0.08 added in Start would last 100 s of steady
                    // running.
                    labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282), -0.0008f * Time.deltaTime);
                }
                else if (isPlay)
                {
                    isPlay = false;

                    for (int i = 0; i < psWuZi.Length; i++)
                    {
                        psWuZi[i].Stop();
                    }
                }
            }
        }
        else
        {
            // Runs for any other pairing and plays gmeYangJi's bubbles instead. It uses the same 2
            // s and 10 s delays as the first branch, but does not touch FeOH's colour or position.
            if (!psQiPaos[0].isPlaying)
            {
                psQiPaos[0].Play();
            }

            timer += Time.deltaTime;

            if (labShaoBei.chemContainer.GetPH() >= 5 && labShaoBei.chemContainer.GetPH() <= 6)
            {
                if (timer > 2) canClear = true;
            }
            else if (timer > 10)
            {
                canClear = true;
            }

            if (canClear)
            {
                if (labShaoBei.chemContainer.yp_mol[labShaoBei.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282))] > 0)
                {
                    if (!isPlay)
                    {
                        isPlay = true;

                        // Same selection as the first branch, using blocks 16–23 and 24–31.
                        for (int i = 0; i < psWuZi.Length; i++)
                        {
                            if (gmeYangJi.transform.position.x - gmeShaoBei.transform.position.x < 0)
                            {
                                if (i > 15 && i < 24) psWuZi[i].Play();
                                else psWuZi[i].Stop();
                            }
                            else
                            {
                                if (i > 23 && i < 32) psWuZi[i].Play();
                                else psWuZi[i].Stop();
                            }
                        }
                    }

                    // Consumes at a quarter of the first branch's rate, so 0.08 would take 400 s.
                    labShaoBei.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282), -0.0002f * Time.deltaTime);
                }
                else if (isPlay)
                {
                    isPlay = false;

                    for (int i = 0; i < psWuZi.Length; i++)
                    {
                        psWuZi[i].Stop();
                    }
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CXSY()
    {
        // Clears links and Lab3D state before reloading, so the new scene starts with none of this
        // run's state. The scene name is the one Start stored in Lab3D.currentSceneName.
        Resources.UnloadUnusedAssets();
        Lab3D.RemoveAllLinkeds();
        Lab3D.Init1();
        SceneManager.LoadScene(Lab3D.currentSceneName);
    }
}
