/*
 * Recomputes a container's per-entry masses and volumes, its phase totals, gas amount, temperature
 * limit and pressure from the mole amounts it holds. It also adds or sends out gas according to
 * Lab3D.environmentQiTi. UpdateChemContainer does the core work. It refreshes the nested child
 * container first, sums each entry by phase, and derives fPa last. initGasDX and ToStandardAPGasDX
 * run it before deciding how much gas to add or send, and again afterwards so the totals include
 * the change. FreeObjGsaDX adds gas without any refresh, so wenduK must already be current when it
 * is called.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
    /// <summary>
    /// Every total is reset to zero first, so repeated calls don't accumulate. fStepTime only
    /// scales the temperature drop toward boilingT; the default of 0 leaves wendu unchanged by that
    /// step.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateChemContainer(ChemContainer chemContainer, float fStepTime = 0f)
    {
        chemContainer.all_yeti_tiji = 0f;
        chemContainer.all_guti_tiji = 0f;
        chemContainer.all_qiti_tiji = 0f;
        chemContainer.all_qiti_mol = 0f;
        chemContainer.all_zhi_liang = 0f;
        float sonVolume = 0f;
        float matchedMass = 0f;
        if (chemContainer.sonLabObj != null)
        {
            // The child is refreshed first so its liquid and solid totals are current before being
            // read into sonVolume, which later shrinks this container's gas space. Deeper nesting
            // is handled by the recursion.
            UpdateChemContainer(chemContainer.sonLabObj.chemContainer, fStepTime);
            sonVolume = chemContainer.sonLabObj.chemContainer.all_yeti_tiji + chemContainer.sonLabObj.chemContainer.all_guti_tiji;
        }
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // For a free object, entries whose iType is 0 are skipped entirely. Their mass and
            // volume join no total, and their yp_zhiliang and yp_tiji keep their earlier values.
            if (chemContainer.labObj != null && chemContainer.labObj.isFreeObject && chemContainer.iType[i] == 0)
            {
                continue;
            }
            // Mass is moles times fenziliang; for example, 2 mol with fenziliang 18 gives 36.
            chemContainer.yp_zhiliang[i] = chemContainer.yp_mol[i] * chemContainer.yp[i].fenziliang;
            chemContainer.all_zhi_liang += chemContainer.yp_zhiliang[i];
            chemContainer.yp_tiji[i] = 0f;
            if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                // Liquid volume is mass divided by midu, so 36 with midu 1 gives 36.
                chemContainer.yp_tiji[i] = chemContainer.yp_zhiliang[i] / chemContainer.yp[i].midu;
                chemContainer.all_yeti_tiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
            {
                // Only moles not counted in chendian_mol or smoke_mol take up solid volume.
                // Example: 3 mol, with 1 in chendian_mol and 0.5 in smoke_mol, fenziliang 40 and
                // midu 2, gives (120 − 60) / 2 = 30. If those counts exceed yp_mol, the negative
                // result is clamped to 0.
                chemContainer.yp_tiji[i] = (chemContainer.yp_zhiliang[i] - (chemContainer.chendian_mol[i] + chemContainer.smoke_mol[i]) * chemContainer.yp[i].fenziliang) / chemContainer.yp[i].midu;
                if (chemContainer.yp_tiji[i] < 0f)
                {
                    chemContainer.yp_tiji[i] = 0f;
                }
                chemContainer.all_guti_tiji += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
            {
                chemContainer.all_qiti_mol += chemContainer.yp_mol[i];
                // Gas volume depends only on moles times Lab3D.standardV times 1000, not on wendu
                // or fPa. initGasDX tests this total to decide whether gas is already present.
                chemContainer.yp_tiji[i] = chemContainer.yp_mol[i] * Lab3D.standardV * 1000f;
                chemContainer.all_qiti_tiji += chemContainer.yp_tiji[i];
            }
            // matchedMass sums the mass of entries whose symbol equals the string returned by
            // AiVF0Wc6T(29556), and only this sum drives the temperature limit below.
            if (chemContainer.yp[i].symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))
            {
                matchedMass += chemContainer.yp_zhiliang[i];
            }
            // all_fuli is reassigned on each pass from the running totals, so its last value
            // covers every entry the loop counted. If yp is empty it keeps its previous value.
            chemContainer.all_fuli = (chemContainer.fMaxV * 1000000f - chemContainer.all_guti_tiji - chemContainer.all_yeti_tiji) * 1E-06f * 1.293f;
        }
        if (chemContainer.labObj != null)
        {
            // liquidV adds to the liquid volume a share of the solid volume equal to the liquid's
            // fraction of fMaxV in cm³. Example: 50 liquid, 20 solid and fMaxV 0.0001 give 50 + 20
            // × 0.5 = 60.
            chemContainer.labObj.labRongQi.solidV = chemContainer.all_guti_tiji * 2f;
            chemContainer.labObj.labRongQi.liquidV = chemContainer.all_yeti_tiji + chemContainer.all_guti_tiji * (chemContainer.all_yeti_tiji / (chemContainer.fMaxV * 1E+06f));
            chemContainer.liquidV = chemContainer.labObj.labRongQi.liquidV;
        }
        // Once the matched mass exceeds 0.1, wendu falls by 10 per unit of fStepTime but never
        // below boilingT + 0.1. A container with isMiFeng set uses fPa, which still holds the
        // previous call's value because it is recomputed only at the end. Example: wendu 120,
        // boilingT 100 and fStepTime 0.5 give 115.
        if (matchedMass > 0.1f)
        {
            float boilingT;
            if (chemContainer.isMiFeng)
            {
                boilingT = H2O_Pa_T.GetT(chemContainer.fPa);
            }
            else
            {
                boilingT = H2O_Pa_T.GetT(Lab3D.standardAP);
            }
            if (chemContainer.wendu > boilingT + 0.1f)
            {
                chemContainer.wendu -= 10f * fStepTime;
                if (chemContainer.wendu < boilingT + 0.1f)
                {
                    chemContainer.wendu = boilingT + 0.1f;
                }
            }
        }
        // The flag is raised when wendu has moved at least 1 from wendu_old, at most once per
        // second of Time.time. wendu_old is reset only when the flag fires, so small drifts add up
        // until they reach 1.
        if (Mathf.Abs(chemContainer.wendu - chemContainer.wendu_old) >= 1f && Time.time - chemContainer.wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime > 1f)
        {
            chemContainer.wenduChanged_Need_To_isAutoFanYingNeedUpdate_LastTime = Time.time;
            chemContainer.isAutoFanYingNeedUpdate = true;
            chemContainer.wendu_old = chemContainer.wendu;
        }
        chemContainer.wenduK = chemContainer.wendu + 273.15f;
        // Without a labObj, the method stops here and fPa is left as it was.
        if (chemContainer.labObj == null)
        {
            return;
        }
        // A free object with a parent copies the parent's fPa from the parent's last update, so
        // parentLabObj must be set in that case.
        if (chemContainer.labObj.isFreeObject && chemContainer.labObj.parentName != string.Empty)
        {
            chemContainer.fPa = chemContainer.parentLabObj.chemContainer.fPa;
            return;
        }
        // Gas space in m³: fMaxV is in m³ while the summed solid and liquid volumes are in cm³, so
        // they are scaled by 1E-06. The nested child's solid and liquid volume (sonVolume) also
        // takes room here. If solids and liquids fill fMaxV, gasSpace reaches zero or below and fPa
        // becomes infinite or negative.
        float gasSpace = chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji + sonVolume) * 1E-06f;
        // Pressure follows nRT/V. Example: 0.004 mol, standardR 8.314, 300 K and a gasSpace of
        // 0.0001 give about 99768.
        chemContainer.fPa = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / gasSpace;
    }

    /// <summary>
    /// Adds gas sized to the whole of fMaxV, ignoring solids, liquids and gas already present. If
    /// environmentQiTi matches neither string, nothing is added.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void FreeObjGsaDX(ChemContainer chemContainer)
    {
        if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276))
        {
            // Moles come from fMaxV divided by the per-mole volume standardV × 0.001, scaled by
            // standardT / wenduK, so a hotter container receives fewer moles.
            float fillMol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], fillMol);
        }
        else if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(13794))
        {
            float fillMol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            // The mix fractions 0.78 / 0.21 / 0.0094 / 0.00031 / 0.00029 add up to 1, so the
            // total is fillMol.
            float val2 = fillMol * 0.78f;
            float val3 = fillMol * 0.21f;
            float val4 = fillMol * 0.0094f;
            float val5 = fillMol * 0.00031f;
            float val6 = fillMol * 0.00029f;
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62294))], val2);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002))], val3);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], val4);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))], val5);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62310))], val6);
        }
    }

    /// <summary>
    /// After a refresh, gas is added only when all_qiti_tiji is at most 1E-10, so a container that
    /// already holds gas is left unchanged apart from the two refreshes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void initGasDX(ChemContainer chemContainer)
    {
        UpdateChemContainer(chemContainer, 0f);
        if (chemContainer.all_qiti_tiji > 1E-10)
        {
            return;
        }
        if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276))
        {
            float fillMol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], fillMol);
        }
        else if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(13794))
        {
            float fillMol = chemContainer.fMaxV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
            float value = fillMol * 0.78f;
            float value2 = fillMol * 0.21f;
            float value3 = fillMol * 0.0094f;
            float value4 = fillMol * 0.00031f;
            float value6 = fillMol * 0.00029f;
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62294))], value);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002))], value2);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], value3);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))], value4);
            chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62310))], value6);
        }
        UpdateChemContainer(chemContainer, 0f);
    }

    /// <summary>
    /// Acts only on the side where fPa differs from Lab3D.standardAP. At exactly standardAP, only
    /// the refreshes run.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ToStandardAPGasDX(ChemContainer chemContainer)
    {
        UpdateChemContainer(chemContainer, 0f);
        if (chemContainer.fPa > Lab3D.standardAP)
        {
            // freeSpace leaves out sonVolume, unlike the gasSpace used to compute fPa.
            float freeSpace = chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 1E-06f;
            // standardGasV is the volume the present gas would take at standard pressure.
            // excessShare is the share of it that does not fit in freeSpace.
            float standardGasV = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / Lab3D.standardAP;
            // Example: a standardGasV of 0.00012 with a freeSpace of 0.0001 gives an excessShare
            // of 1/6, so one sixth of all_qiti_mol is counted as excess.
            float excessShare = (standardGasV - freeSpace) / standardGasV;
            float excessMol = chemContainer.all_qiti_mol * excessShare;
            // The excess moles are turned into a volume at standardT and standardAP, scaled by
            // 1000000. That volume is the amount passed to SendYaoPin with a null third argument.
            float excessV = excessMol * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1000000f;
            SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62266), chemContainer, null, excessV);
        }
        else if (chemContainer.fPa < Lab3D.standardAP)
        {
            float freeSpace = chemContainer.fMaxV - (chemContainer.all_guti_tiji + chemContainer.all_yeti_tiji) * 1E-06f;
            float standardGasV = chemContainer.all_qiti_mol * Lab3D.standardR * chemContainer.wenduK / Lab3D.standardAP;
            // Gas is added only when the free space exceeds what the present gas would fill at
            // standard pressure. missingMol converts that gap using the same formula as fillMol.
            if (freeSpace > standardGasV)
            {
                float missingV = freeSpace - standardGasV;
                float missingMol = missingV / (Lab3D.standardV * 0.001f) * (Lab3D.standardT / chemContainer.wenduK);
                if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62276))
                {
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], missingMol);
                }
                else if (Lab3D.environmentQiTi == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(13794))
                {
                    float val5 = missingMol * 0.78f;
                    float val4 = missingMol * 0.21f;
                    float val6 = missingMol * 0.0094f;
                    float val7 = missingMol * 0.00031f;
                    float val9 = missingMol * 0.00029f;
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62294))], val5);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002))], val4);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832))], val6);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71504))], val7);
                    chemContainer.AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62310))], val9);
                }
            }
        }
        // This refresh makes the totals and fPa reflect whatever was sent or added above.
        UpdateChemContainer(chemContainer, 0f);
    }
}
