/*
 * Drives two sets of particle effects for a container from the amounts stored in
 * labObj.chemContainer. DrawFennerelDian turns added amounts into one-shot bursts of colored
 * particles and records removed amounts with their colors in per-call arrays, while DrawQiPao
 * turns two bubble amounts into continuous emission rates and particle sizes. Both methods
 * configure particle systems, emission and shape modules held on labObj.labRongQi. Both pause
 * their systems and return whenever Lab3D.iPlayStation is not 1.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public partial class LabRongQi : MonoBehaviour {
    
    /// <summary>
    /// Sends each species in chemContainer.yp to system A or system B, depending on whether its
    /// symbol equals one of six values from AiVF0Wc6T. Its chendian_mol_add amount is emitted at
    /// once as particles; its chendian_mol_reduce amount is only recorded. Only the whole-particle
    /// part of each amount is used, so sub-particle remainders build up across calls until they
    /// pass the threshold.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]   
    public void DrawFennerelDian(
        LabObjectChem labObj,
        ref GameObject gmePSFennerelDianTypeA,
        ref GameObject gmePSFennerelDianTypeB 
        ) {
        float fScale;
        ParticleSystem.EmitParams emitParams;
        bool isPlay;
        bool isOpenEm;
        int i;
        int emitType;
        int reduceType;
        ParticleSystem.MainModule main_ps;
        ParticleSystem.VelocityOverLifetimeModule velo_ps;

        ParticleSystem.MainModule main_em;
        ParticleSystem.VelocityOverLifetimeModule velo_em;

        // Emitter heights are set from cutPlanePosition on every call, before the early returns,
        // with A at three quarters and B at half of cutPlanePosition.y.
        psFennerelDianTypeAPosition = new Vector3(psFennerelDianTypeAPosition.x,cutPlanePosition.y * 0.75f,psFennerelDianTypeAPosition.z);
        psFennerelDianTypeBPosition = new Vector3(psFennerelDianTypeAPosition.x,cutPlanePosition.y * 0.5f,psFennerelDianTypeAPosition.z);
        // Counters are reset on every call, so psReduceCountA and psReduceCountB index only this
        // call's entries in the reduce arrays.
        emitCountFennerelDianA = 0;
        reduceCountFennerelDianA = 0;
        emitCountFennerelDianB = 0;
        reduceCountFennerelDianB = 0;
        psReduceCountA = 0;
        psReduceCountB = 0;

        // Pausing, rather than stopping, leaves particles already shown frozen in place until play
        // resumes.
        if (Lab3D.iPlayStation != 1) {
            if (labObj.chemContainer == null) return;
            if (labObj.labRongQi.psFennerelDianTypeA != null)
                labObj.labRongQi.psFennerelDianTypeA.Pause();
            if (labObj.labRongQi.psFennerelDianTypeB != null)
                labObj.labRongQi.psFennerelDianTypeB.Pause();
            return;
        }
        if (labObj.chemContainer == null) return;

        fScale = 0.003f;
        emitParams = new ParticleSystem.EmitParams();
        isPlay = false;
        isOpenEm = false;

        // Assumes chendian_mol_add and chendian_mol_reduce have at least as many entries as yp,
        // because i indexes all three.
        for (i = 0; i < labObj.chemContainer.yp.Count; ++i ) {
            // Amounts of 1e-5 mol or less are skipped and left in the array, so small additions
            // build up until they are worth at least one particle at a rate of 1.
            if (labObj.chemContainer.chendian_mol_add[i] > 1e-5f) {
                // Any of the six matching symbols go to system B; every other symbol goes to
                // system A.
                if (labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71202)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71224)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71244)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71266)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71302)) {
                    emitType = 2;
                }
                else {
                    emitType = 1;
                }

                if (emitType == 1) {
                    isPlay = true;
                    // The emitter is moved sideways by psFennerelDianTypeAXPianYi and raised by
                    // fScale, one particle size, above the stored position.
                    gmePSFennerelDianTypeA.transform.localPosition = new Vector3(labObj.labRongQi.psFennerelDianTypeAPosition.x + labObj.labRongQi.psFennerelDianTypeAXPianYi,labObj.labRongQi.psFennerelDianTypeAPosition.y + fScale,labObj.labRongQi.psFennerelDianTypeAPosition.z);
                    main_ps = labObj.labRongQi.psFennerelDianTypeA.main;
                    main_ps.startSize = new ParticleSystem.MinMaxCurve(fScale);
                    main_ps.cullingMode = ParticleSystemCullingMode.Automatic;
                    velo_ps = labObj.labRongQi.psFennerelDianTypeA.velocityOverLifetime;
                    // With zero z velocity over lifetime, particles move only as the rest of the
                    // system's settings direct.
                    velo_ps.z = new ParticleSystem.MinMaxCurve(0);
                    // A rate over time of zero means no particles appear on their own; all
                    // particles come from the Emit call below.
                    emFennerelDianTypeA.rateOverTime = new ParticleSystem.MinMaxCurve(0);
                    labObj.labRongQi.emFennerelDianTypeA.enabled = true;

                    // Whole particles per 1e-5 mol at fFennerelDianRate; the fraction left after the
                    // int cast stays in chendian_mol_add and carries into the next call. E.g.
                    // 3.7e-5 mol at rate 1 emits 3 and keeps 0.7e-5.
                    emitCountFennerelDianA = (int)(labObj.chemContainer.chendian_mol_add[i] / 1e-5f * ChemCommon.fFennerelDianRate);
                    // Only the amount that was actually emitted is subtracted, so the fraction
                    // remains.
                    labObj.chemContainer.chendian_mol_add[i] -= emitCountFennerelDianA / ChemCommon.fFennerelDianRate * 1e-5f;
                    if (emitCountFennerelDianA > 0) {
                        // Each burst takes the species' own RGB color, so species that share a
                        // system still look different.
                        emitParams.startColor = new Color(labObj.chemContainer.yp[i].color_R,labObj.chemContainer.yp[i].color_G,labObj.chemContainer.yp[i].color_B);
                        psFennerelDianTypeA.Emit(emitParams,emitCountFennerelDianA);
                    }
                }
                else if (emitType == 2) {
                    isOpenEm = true;
                    gmePSFennerelDianTypeB.transform.localPosition = new Vector3(labObj.labRongQi.psFennerelDianTypeBPosition.x + labObj.labRongQi.psFennerelDianTypeBXPianYi,labObj.labRongQi.psFennerelDianTypeBPosition.y + fScale,labObj.labRongQi.psFennerelDianTypeBPosition.z);
                    main_em = labObj.labRongQi.psFennerelDianTypeB.main;
                    main_em.startSize = new ParticleSystem.MinMaxCurve(fScale);
                    main_em.cullingMode = ParticleSystemCullingMode.Automatic;
                    velo_em = labObj.labRongQi.psFennerelDianTypeB.velocityOverLifetime;
                    velo_em.z = new ParticleSystem.MinMaxCurve(0);
                    emFennerelDianTypeB.rateOverTime = new ParticleSystem.MinMaxCurve(0);
                    labObj.labRongQi.emFennerelDianTypeB.enabled = true;

                    emitCountFennerelDianB = (int)(labObj.chemContainer.chendian_mol_add[i] / 1e-5f * ChemCommon.fFennerelDianRate);
                    labObj.chemContainer.chendian_mol_add[i] -= emitCountFennerelDianB / ChemCommon.fFennerelDianRate * 1e-5f;
                    if (emitCountFennerelDianB > 0) {
                        emitParams.startColor = new Color(labObj.chemContainer.yp[i].color_R,labObj.chemContainer.yp[i].color_G,labObj.chemContainer.yp[i].color_B);
                        psFennerelDianTypeB.Emit(emitParams,emitCountFennerelDianB);
                    }
                }
            }

            // Removed amounts are converted with the same 1e-5 mol per particle rule as added
            // amounts.
            if (labObj.chemContainer.chendian_mol_reduce[i] > 1e-5f) {
                if (labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71202)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71224)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71244)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71266)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71282)
                    || labObj.chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71302)) {
                    reduceType = 2;
                }
                else {
                    reduceType = 1;
                }

                if (reduceType == 1) {
                    isPlay = true;
                    reduceCountFennerelDianA = (int)(labObj.chemContainer.chendian_mol_reduce[i] / 1e-5f * ChemCommon.fFennerelDianRate);
                    // Stores the count and color in the next free slot. For example, two A-type
                    // species with removals fill slots 0 and 1 and leave psReduceCountA at 2.
                    psReducePSCountA[psReduceCountA] = reduceCountFennerelDianA;
                    psReducePSColorA[psReduceCountA] = new Color(labObj.chemContainer.yp[i].color_R,labObj.chemContainer.yp[i].color_G,labObj.chemContainer.yp[i].color_B);
                    psReduceCountA++;
                    labObj.chemContainer.chendian_mol_reduce[i] -= reduceCountFennerelDianA / ChemCommon.fFennerelDianRate * 1e-5f;
                    // Clamps float rounding after the subtraction so the stored removal never
                    // becomes negative.
                    if (labObj.chemContainer.chendian_mol_reduce[i] < 0) {
                        labObj.chemContainer.chendian_mol_reduce[i] = 0;
                    }
                }
                else {
                    isOpenEm = true;
                    reduceCountFennerelDianB = (int)(labObj.chemContainer.chendian_mol_reduce[i] / 1e-5f * ChemCommon.fFennerelDianRate);
                    psReducePSCountB[psReduceCountB] = reduceCountFennerelDianB;
                    psReducePSColorB[psReduceCountB] = new Color(labObj.chemContainer.yp[i].color_R,labObj.chemContainer.yp[i].color_G,labObj.chemContainer.yp[i].color_B);
                    psReduceCountB++;
                    labObj.chemContainer.chendian_mol_reduce[i] -= reduceCountFennerelDianB / ChemCommon.fFennerelDianRate * 1e-5f;
                    if (labObj.chemContainer.chendian_mol_reduce[i] < 0) {
                        labObj.chemContainer.chendian_mol_reduce[i] = 0;
                    }
                }
            }
        }

        // Play is called whenever any species was sent to a system, even if no particles were
        // emitted. This lets a system paused on an earlier call resume.
        if (isPlay)
            labObj.labRongQi.psFennerelDianTypeA.Play();
        if (isOpenEm)
            labObj.labRongQi.psFennerelDianTypeB.Play();
    }
    
    
    /// <summary>
    /// Sets the emission rate, particle size and emitter shape of two bubble systems from
    /// qi_pao_molA and qi_pao_molB. The rate is turned into particles per second using
    /// Time.deltaTime and capped at 500. When a level has no bubbles, emission is switched off;
    /// when labRongQi.liquidV is 0.1 or below, the system is cleared and stopped.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]   
    public void DrawQiPao(
        LabObjectChem labObj,
        ref GameObject gmePSQiPaoTypeA,
        ref GameObject gmePSQiPaoTypeB 
        ) {
        float solidV;//固态气泡产量
        float liquidV;//液态气泡产量
        float psSolidScale;//固态粒子大小
        float psLiquidScale;//液态粒子大小
        ParticleSystem.MainModule main_ps_s;
        ParticleSystem.MainModule main_ps_l;

        // Unlike DrawFennerelDian, this pause is guarded by the passed GameObjects rather than by the
        // particle systems themselves.
        if (Lab3D.iPlayStation != 1) {
            if (labObj.chemContainer == null) return;
            if (gmePSQiPaoTypeA != null)
                labObj.labRongQi.psSolidQiPao.Pause();
            if (gmePSQiPaoTypeB != null)
                labObj.labRongQi.psLiquidQiPao.Pause();
            return;
        }
        if (labObj.chemContainer == null) return;

        // Bubbles appear only when both the amount and the liquid field labRongQi.liquidV are
        // above their thresholds. The local liquidV declared above is a different value.
        if (labObj.chemContainer.qi_pao_molA > 1e-8 && labObj.labRongQi.liquidV > 0.1f) {
            // Dividing by Time.deltaTime turns this call's amount into a per-second rate, so the
            // same amount gives the same number of particles at any frame rate.
            solidV = labObj.chemContainer.qi_pao_molA * Lab3D.standardV / 1e-6f * ChemCommon.fQiPaoRate / Time.deltaTime;
            psSolidScale = 0.0012407f;
            if (solidV > 500f ) {
                // Above 500 per second, the rate is capped and size grows with the cube root of
                // the excess, so rate times size cubed stays about the same. For example, 4000
                // gives a ratio of 8, a cube root of 2, a size of 0.0024814 and a rate of 500; a
                // ratio of 125 would give 0.0062, which is clamped to 0.005.
                psSolidScale = psSolidScale * Mathf.Pow(solidV / 500f,0.33333334f);
                solidV = 500f;
                if (psSolidScale > 0.005f)
                    psSolidScale = 0.005f;
            }

            if (gmePSQiPaoTypeA != null) {
                gmePSQiPaoTypeA.transform.localPosition = new Vector3(labObj.labRongQi.psSolidQiPaoPosition.x + labObj.labRongQi.psSolidQiPaoXPianYi,labObj.labRongQi.psSolidQiPaoPosition.y,labObj.labRongQi.psSolidQiPaoPosition.z);
                labObj.labRongQi.shapeSolidQiPao.radius = labObj.labRongQi.psSolidQiPaoR;
                // The floor of 0.005 keeps the emitter shape from collapsing to a point when
                // psSolidQiPaoR is very small or zero.
                if (labObj.labRongQi.shapeSolidQiPao.radius < 0.005f)
                    labObj.labRongQi.shapeSolidQiPao.radius = 0.005f;
                main_ps_s = labObj.labRongQi.psSolidQiPao.main;
                main_ps_s.startSize = new ParticleSystem.MinMaxCurve(psSolidScale);
                // Play is called only when the system is not already playing, so repeated calls do
                // not restart a running system.
                if (!labObj.labRongQi.psSolidQiPao.isPlaying) {
                    labObj.labRongQi.psSolidQiPao.Play();
                }
                labObj.labRongQi.emSolidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(solidV);
                labObj.labRongQi.emSolidQiPao.enabled = true;
            }
        }
        else if (gmePSQiPaoTypeA != null) {
            // With little or no liquid, existing bubbles are removed at once. Otherwise emission
            // stops and bubbles already present finish their lifetimes.
            if (labObj.labRongQi.liquidV <= 0.1f) {
                labObj.labRongQi.psSolidQiPao.Clear();
                labObj.labRongQi.psSolidQiPao.Stop();
            }
            else {
                labObj.labRongQi.emSolidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(0);
                labObj.labRongQi.emSolidQiPao.enabled = false;
            }
        }

        if (labObj.chemContainer.qi_pao_molB > 1e-8 && labObj.labRongQi.liquidV > 0.1f) {
            liquidV = labObj.chemContainer.qi_pao_molB * Lab3D.standardV / 1e-6f * ChemCommon.fQiPaoRate / Time.deltaTime;
            psLiquidScale = 0.0012407f;
            if (liquidV > 500f ) {
                psLiquidScale = psLiquidScale * Mathf.Pow(liquidV / 500f,0.33333334f);
                liquidV = 500f;
                if (psLiquidScale > 0.005f)
                    psLiquidScale = 0.005f;
            }

            if (gmePSQiPaoTypeB != null) {
                gmePSQiPaoTypeB.transform.localPosition = new Vector3(labObj.labRongQi.psLiquidQiPaoPosition.x,labObj.labRongQi.psLiquidQiPaoPosition.y,labObj.labRongQi.psLiquidQiPaoPosition.z);
                // Taken by ref, so the length assignment goes through the stored shape field
                // instead of a local copy.
                ref var shape_l = ref labObj.labRongQi.shapeLiquidQiPao;
                // The shape length runs from the emitter height set just above up to
                // psLiquidQiPaoH, so bubbles fill the column between the two.
                shape_l.length = labObj.labRongQi.psLiquidQiPaoH - gmePSQiPaoTypeB.transform.localPosition.y;
                main_ps_l = labObj.labRongQi.psLiquidQiPao.main;
                main_ps_l.startSize = (new ParticleSystem.MinMaxCurve(psLiquidScale));
                if (!labObj.labRongQi.psLiquidQiPao.isPlaying) 
                    labObj.labRongQi.psLiquidQiPao.Play();
                labObj.labRongQi.emLiquidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(liquidV);
                labObj.labRongQi.emLiquidQiPao.enabled = true;
            }
        }
        else if (gmePSQiPaoTypeB != null) {
            // This mirrors the solid branch. Clear and Stop run only when the liquid field is at
            // or below 0.1; otherwise emission is switched off.
            if (labObj.labRongQi.liquidV <= 0.1f) {
                labObj.labRongQi.psLiquidQiPao.Clear();
                labObj.labRongQi.psLiquidQiPao.Stop();
            }
            else {
                labObj.labRongQi.emLiquidQiPao.rateOverTime = new ParticleSystem.MinMaxCurve(0);
                labObj.labRongQi.emLiquidQiPao.enabled = false;
            }
        }
    }
}
