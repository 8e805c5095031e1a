/*
 * Moves one reversible reaction in a container toward its equilibrium constant fBalance, one
 * stoichiometric step at a time. Each pass finds the limiting mole ratios and gets concentrations
 * from fcs_nd. It then forms the quotient of the product concentrations over the reactant
 * concentrations, each raised to its coefficient. A quotient below fBalance runs the reaction
 * forward and one above runs it backward; the step halves every pass, so alternating directions
 * close in on the balance. Each shift updates yp_mol, the precipitate counters and qi_pao_molB in
 * the shared container.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    /// <summary>
    /// i selects the reaction in fcs. In either direction a single step is capped at fSpeed *
    /// fStepTime * d_fanying_sd, and reaching that cap ends the call after the step is applied.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void fanying_keni(
      ChemContainer chemContainer,
      int i,
      float d_fanying_sd,
      float fStepTime)
    {
        // Counts only forward passes; more than 1000 ends the call.
        int forwardSteps = 0;
        float minRatio = 0.0f;
        float quotient = 0.0f;
        // Fixed at 10 entries, the same limit that is handed to fcs_nd.
        float[] reactantConc = new float[10];
        float[] reactantOrder = new float[10];
        float[] productConc = new float[10];
        float[] productOrder = new float[10];
        float reactantAmount = 0.0f;
        float productAmount = 0.0f;
        // Persists across passes and across both directions; a value under 1e-30 means no step
        // size has been chosen yet.
        float halfStep = 0.0f;
        float balance = chemContainer.fcs[i].fBalance;
        while (true)
        {
            for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
            {
                // Limiting reactant ratio, e.g. 0.4 mol at coefficient 2 gives 0.2 and 0.9 mol at
                // coefficient 3 gives 0.3, so reactantAmount becomes 0.2.
                float ratio = chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[index])] / chemContainer.fcs[i].iReactant[index];
                if (index == 0 || minRatio > ratio)
                {
                    minRatio = ratio;
                    reactantAmount = minRatio;
                }
            }
            // minRatio is reset at index 0, so the product minimum does not depend on the reactant
            // loop.
            for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
            {
                float ratio = chemContainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[index])] / chemContainer.fcs[i].iProduct[index];
                if (index == 0 || minRatio > ratio)
                {
                    minRatio = ratio;
                    productAmount = minRatio;
                }
            }
            // A false result from fcs_nd ends the call with no change made in this pass.
            if (!fcs_nd(chemContainer, chemContainer.fcs[i], reactantConc, productConc, 10))
                return;
            // Concentrations are raised to the stoichiometric coefficients, as in a mass-action
            // quotient.
            for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
                reactantOrder[index] = chemContainer.fcs[i].iReactant[index];
            for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
                productOrder[index] = chemContainer.fcs[i].iProduct[index];
            float reactantProduct = 1f;
            float productProduct = 1f;
            for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
                reactantProduct *= Mathf.Pow(reactantConc[index], reactantOrder[index]);
            for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
                productProduct *= Mathf.Pow(productConc[index], productOrder[index]);
            // With neither side present there is nothing to shift.
            if (productProduct < 1e-30f && reactantProduct < 1e-30f)
                return;
            bool noReactants = false;
            // Products exist but no reactants, so the quotient is undefined; the code skips the
            // comparison and takes the backward branch.
            if (reactantProduct < 1e-30f)
            {
                noReactants = true;
            }
            else
            {
                quotient = productProduct / reactantProduct;
                // Relative tolerance, e.g. a balance of 5 accepts any quotient within 0.0005 of
                // it.
                if (System.Math.Abs(quotient - balance) < balance / 10000f)
                    return;
                if (quotient < balance)
                {
                    // When the limiting ratio is near zero, reactantAmount is replaced by the raw
                    // yp_mol of the reactant with the smallest ratio.
                    if (reactantAmount < 1e-30f)
                    {
                        for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
                        {
                            int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[index]);
                            float ratio = chemContainer.yp_mol[index1] / chemContainer.fcs[i].iReactant[index];
                            if (index == 0 || minRatio > ratio)
                            {
                                minRatio = ratio;
                                reactantAmount = chemContainer.yp_mol[index1];
                            }
                        }
                    }
                    // The first step is half the limiting amount; later passes halve it again. An
                    // overshoot therefore reverses direction with a smaller move, much like a
                    // bisection search.
                    if (halfStep < 1e-30f)
                        halfStep = reactantAmount / 2f;
                    else
                        halfStep /= 2f;
                    float step = halfStep;
                    bool limited = false;
                    // Example: fSpeed 1, fStepTime 0.02 and d_fanying_sd 1 give a cap of 0.02. A
                    // half-step of 0.1 is cut to 0.02, and the pass then ends the call.
                    if (step > chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd)
                    {
                        step = chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                        limited = true;
                    }
                    for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
                    {
                        int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[index]);
                        float amount = chemContainer.fcs[i].iReactant[index] * step;
                        // Each reactant overwrites this value, so after the loop it holds the last
                        // reactant's consumed amount.
                        chemContainer.fcs[i].fLastMol = amount;
                        chemContainer.yp_mol[index1] -= amount;
                        // If the reactant's yp_biao_shi label starts with the fixed prefix and
                        // some of it is held as precipitate, the consumed amount also comes out of
                        // chendian_mol. The cut is capped at what is held and logged in
                        // chendian_mol_reduce.
                        if (yp_biao_shi(chemContainer.fcs[i].strReactant[index]).StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62616)) && chemContainer.chendian_mol[index1] > 0f)
                        {
                            if (chemContainer.chendian_mol[index1] > amount)
                            {
                                chemContainer.chendian_mol[index1] -= amount;
                                chemContainer.chendian_mol_reduce[index1] += amount;
                            }
                            else
                            {
                                chemContainer.chendian_mol_reduce[index1] += chemContainer.chendian_mol[index1];
                                chemContainer.chendian_mol[index1] = 0f;
                            }
                        }
                    }
                    for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
                    {
                        int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[index]);
                        float amount = chemContainer.fcs[i].iProduct[index] * step;
                        chemContainer.yp_mol[index1] += amount;
                        // A solid product formed while liquidV exceeds 0.01 is also counted as new
                        // precipitate.
                        if (chemContainer.yp[index1].i_wutai == ChemCommon.WUTAI_GUTI && chemContainer.liquidV > 0.01)
                        {
                            chemContainer.chendian_mol[index1] += amount;
                            chemContainer.chendian_mol_add[index1] += amount;
                        }
                        // Gas products add to the bubble total qi_pao_molB.
                        if (chemContainer.yp[index1].i_wutai == ChemCommon.WUTAI_QITI)
                            chemContainer.qi_pao_molB = chemContainer.qi_pao_molB + amount;
                    }
                    // Reaching the rate cap means this call's allowance is used up.
                    if (limited)
                        return;
                    ++forwardSteps;
                    if (forwardSteps > 1000)
                        return;
                    continue;
                }
            }
            // Only reached when the forward branch did not run. The call continues only if the
            // quotient is above balance or no reactants are present; equality or a NaN quotient
            // ends it.
            if (!(quotient > balance) && !noReactants)
                return;
            // Mirrors the reactant recovery: a near-zero limiting product ratio falls back to that
            // product's raw yp_mol.
            if (productAmount < 1e-30f)
            {
                for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
                {
                    int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[index]);
                    float ratio = chemContainer.yp_mol[index1] / chemContainer.fcs[i].iProduct[index];
                    if (index == 0 || minRatio > ratio)
                    {
                        minRatio = ratio;
                        productAmount = chemContainer.yp_mol[index1];
                    }
                }
            }
            // Shares halfStep with the forward branch, so a reversal continues the halving rather
            // than restarting it.
            if (halfStep < 1e-30f)
                halfStep = productAmount / 2f;
            else
                halfStep /= 2f;
            float backStep = halfStep;
            bool backLimited = false;
            if (backStep > chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd)
            {
                backStep = chemContainer.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                backLimited = true;
            }
            for (int index = 0; index < chemContainer.fcs[i].reactantCount; ++index)
            {
                int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strReactant[index]);
                float amount = chemContainer.fcs[i].iReactant[index] * backStep;
                // Stored negative to mark a backward shift.
                chemContainer.fcs[i].fLastMol = -amount;
                chemContainer.yp_mol[index1] += amount;
                if (yp_biao_shi(chemContainer.fcs[i].strReactant[index]).StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62616)) && chemContainer.chendian_mol[index1] > 0f)
                {
                    if (chemContainer.chendian_mol[index1] > amount)
                    {
                        chemContainer.chendian_mol[index1] -= amount;
                        chemContainer.chendian_mol_reduce[index1] += amount;
                    }
                    else
                    {
                        chemContainer.chendian_mol_reduce[index1] += chemContainer.chendian_mol[index1];
                        chemContainer.chendian_mol[index1] = 0f;
                    }
                }
            }
            for (int index = 0; index < chemContainer.fcs[i].productCount; ++index)
            {
                int index1 = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, chemContainer.fcs[i].strProduct[index]);
                float amount = chemContainer.fcs[i].iProduct[index] * backStep;
                chemContainer.yp_mol[index1] -= amount;
                // A solid product being consumed while liquid is present draws down its
                // precipitate, capped at what is held.
                if (chemContainer.yp[index1].i_wutai == ChemCommon.WUTAI_GUTI && chemContainer.liquidV > 0.01)
                {
                    if (chemContainer.chendian_mol[index1] > amount)
                    {
                        chemContainer.chendian_mol[index1] -= amount;
                        chemContainer.chendian_mol_reduce[index1] += amount;
                    }
                    else
                    {
                        chemContainer.chendian_mol_reduce[index1] += chemContainer.chendian_mol[index1];
                        chemContainer.chendian_mol[index1] = 0f;
                    }
                }
                if (chemContainer.yp[index1].i_wutai == ChemCommon.WUTAI_QITI)
                    chemContainer.qi_pao_molB = chemContainer.qi_pao_molB + amount;
            }
            // The backward branch keeps no pass count; the loop repeats until the cap is hit or
            // one of the exit tests in the next pass returns.
            if (backLimited)
                return;
        }
    }
}
