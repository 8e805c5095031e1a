/*
 * Advances one one-way reaction, entry i of the container's fcs list, by one time step, moving
 * amounts from its reactants to its products in the container's yp_mol array. A first scan of the
 * reactants decides two things: whether solid products count as precipitate, and whether gas
 * products go to qi_pao_molA, to qi_pao_molB or to neither. It then checks whether every reactant
 * can cover its full-rate consumption, which is the coefficient times fSpeed times fStepTime times
 * d_fanying_sd. If all can, that rate is applied; otherwise a multiple of the equation set by the
 * scarcest reactant is applied. In both branches a reactant with two forms loses amount from both
 * forms in proportion, its precipitate counters shrink with the loss, and each product gains
 * amount along with its precipitate, bubble and smoke counters.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using static JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ;

public static partial class ChemKernel
{
    /// <summary>
    /// NoInlining tells the JIT to keep this as a separate call instead of inlining it into its
    /// callers.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void fanying_danxiang(object chemContainer, int i, float d_fanying_sd, float fStepTime)
    {
        // The container arrives as object and is cast directly, so any argument that is not a
        // ChemContainer throws InvalidCastException here.
        ChemContainer cc = (ChemContainer)chemContainer;
        // useQiPaoA sends gas products to qi_pao_molA instead of qi_pao_molB. Each block flag is
        // set to 1 to turn off precipitate or bubble accounting for the products.
        bool useQiPaoA = false;
        int blockChendian = 0;
        int blockQiPao = 0;

        #region 单个方程式配平
        // Scans the reactants in order and stops at the first one present above 1e-10 mol whose
        // yp_biao_shi tag matches either AiVF0Wc6T(25714) or AiVF0Wc6T(25702). Because the loop
        // stops there, at most one of blockChendian and blockQiPao ends up set.
        for (int a = 0; a < cc.fcs[i].reactantCount; a++)
        {
            string reactant = cc.fcs[i].strReactant[a];
            // A reactant not found in the container returns index -1 and is skipped in this scan
            // rather than treated as an error.
            int index = ChemCommon.ypname_to_index_in_ChemContainer_Ignore_SubWutai(cc, reactant);
            if (index == -1)
            {
                continue;
            }
            // Because the comparison is negated, this also skips an amount that is NaN, not only
            // one at or below 1e-10.
            if (!(cc.yp_mol[index] > 1e-10))
            {
                continue;
            }
            if (yp_biao_shi(reactant) == AiVF0Wc6T(25714))
            {
                blockChendian = 1;
                // useQiPaoA is set only when that same reactant holds less than 1e-10 mol as
                // precipitate.
                if (cc.chendian_mol[index] < 1e-10)
                {
                    useQiPaoA = true;
                }
                break;
            }
            if (yp_biao_shi(reactant) == AiVF0Wc6T(25702))
            {
                blockQiPao = 1;
                break;
            }
        }

        #region 统计反应物当中，所有能参与反应的物质的反应量
        // rateFits stays 1 only if every reactant has at least its full-rate consumption
        // available. A single reactant that falls short sets it to 0.
        int rateFits = 1;
        for (int a = 0; a < cc.fcs[i].reactantCount; a++)
        {
            string reactant = cc.fcs[i].strReactant[a];
            float available = 0f;
            bool pooled = yp_biao_shi(reactant) == AiVF0Wc6T(25714);
            int exactIndex = pooled ? -1 : ChemCommon.ypname_to_index_in_ChemContainer(cc, reactant);
            for (int s = 0; s < cc.yp.Count; s++)
            {
                // For a marked reactant, matching drops the last character of the reactant name, so
                // every entry sharing that prefix is pooled into available, whatever its
                // state suffix. An unmarked reactant counts only its exact entry.
                if (pooled ? cc.yp[s].symbol.StartsWith(reactant.Substring(0, reactant.Length - 1)) : s == exactIndex)
                {
                    available += cc.yp_mol[s];
                }
            }
            // For example, coefficient 2, fSpeed 0.5, fStepTime 0.1 and d_fanying_sd 1 plan 0.1
            // mol. With only 0.05 mol available, rateFits drops to 0 and the limited branch runs.
            if (cc.fcs[i].iReactant[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd > available)
            {
                rateFits = 0;
            }
        }
        #endregion

        // In the full-rate branch, each reactant loses, and each product gains, its coefficient
        // times the same rate factor.
        if (rateFits == 1)
        {
            for (int a = 0; a < cc.fcs[i].reactantCount; a++)
            {
                string reactant = cc.fcs[i].strReactant[a];
                int index;
                int otherIndex;
                if (yp_biao_shi(reactant) == AiVF0Wc6T(25714))
                {
                    // A reactant tagged AiVF0Wc6T(25714) is looked up in two forms built from
                    // yp_chem_sign(reactant). The form with the AiVF0Wc6T(25714) suffix becomes
                    // index and the form with the AiVF0Wc6T(25726) suffix becomes otherIndex.
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25714));
                    otherIndex = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25726));
                }
                else
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, reactant);
                    otherIndex = -1;
                }
                // If only the second form exists, it becomes the primary index, so the loss below
                // is taken from that form alone.
                if (index == -1 && otherIndex != -1)
                {
                    index = otherIndex;
                    otherIndex = -1;
                }
                if (index == -1)
                {
                    Debug.LogError(AiVF0Wc6T(62388));
                }

                // If index is still -1 after the error log, this index throws, so both forms missing
                // is not a recoverable state.
                float mol = cc.yp_mol[index];
                float otherMol = 0f;
                if (otherIndex != -1)
                {
                    otherMol = cc.yp_mol[otherIndex];
                }
                float amount = cc.fcs[i].iReactant[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                // fLastMol is overwritten for every reactant, so after the loop it holds the
                // amount for the last reactant.
                cc.fcs[i].fLastMol = amount;
                float take = 0f;
                float otherTake = 0f;
                // For a reactant with two forms, the loss is split in proportion to their amounts.
                // For example, amount = 0.3 with mol = 2 and otherMol = 1 takes 0.2 from index and
                // 0.1 from otherIndex.
                if (otherIndex == -1)
                {
                    take = amount;
                    cc.yp_mol[index] -= take;
                }
                else if (mol + otherMol < 1e-26)
                {
                    // When the two forms together hold less than 1e-26 mol, both are zeroed
                    // instead of split, which avoids dividing by a near-zero sum. In that case
                    // take and otherTake stay 0.
                    cc.yp_mol[index] = 0f;
                    cc.yp_mol[otherIndex] = 0f;
                }
                else
                {
                    take = amount * mol / (mol + otherMol);
                    otherTake = amount * otherMol / (mol + otherMol);
                    cc.yp_mol[index] -= take;
                    cc.yp_mol[otherIndex] -= otherTake;
                }

                // The precipitate of a tagged entry shrinks by the same take, and that amount
                // moves into chendian_mol_reduce. If take is larger than the precipitate, only
                // what remains moves and chendian_mol ends at zero. For example, a precipitate of
                // 0.05 with a take of 0.2 adds 0.05 to the reduce counter.
                if (yp_biao_shi(cc.yp[index].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[index] > 0f)
                {
                    if (cc.chendian_mol[index] > take)
                    {
                        cc.chendian_mol[index] -= take;
                        cc.chendian_mol_reduce[index] += take;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[index] += cc.chendian_mol[index];
                        cc.chendian_mol[index] = 0f;
                    }
                }
                // The second form's precipitate is reduced the same way, using otherTake.
                if (otherIndex != -1 && yp_biao_shi(cc.yp[otherIndex].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[otherIndex] > 0f)
                {
                    if (cc.chendian_mol[otherIndex] > otherTake)
                    {
                        cc.chendian_mol[otherIndex] -= otherTake;
                        cc.chendian_mol_reduce[otherIndex] += otherTake;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[otherIndex] += cc.chendian_mol[otherIndex];
                        cc.chendian_mol[otherIndex] = 0f;
                    }
                }
            }

            for (int a = 0; a < cc.fcs[i].productCount; a++)
            {
                int index = ChemCommon.ypname_to_index_in_ChemContainer(cc, cc.fcs[i].strProduct[a]);
                float amount = cc.fcs[i].iProduct[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                // The flag is raised when a product's amount is exactly zero before this step adds
                // to it, that is, when the product first appears.
                if (cc.yp_mol[index] == 0f)
                {
                    cc.isAutoFanYingNeedUpdate = true;
                }
                cc.yp_mol[index] += amount;

                // A solid product counts as precipitate only when three conditions hold: the
                // liquid volume is above 0.01, the first scan set no precipitate block, and the
                // reaction is not one of the named exceptions. One of those exceptions applies
                // only in a specific scene.
                if (cc.yp[index].i_wutai == ChemCommon.WUTAI_GUTI && cc.liquidV > 0.01 && blockChendian == 0
                    && !(Lab3D.currentSceneName == AiVF0Wc6T(62424) && cc.fcs[i].name == AiVF0Wc6T(62450))
                    && cc.fcs[i].name != AiVF0Wc6T(62478))
                {
                    cc.chendian_mol[index] += amount;
                    cc.chendian_mol_add[index] += amount;
                }

                // A gas product adds to the bubble counter chosen by useQiPaoA, unless the first
                // scan set blockQiPao.
                if (cc.yp[index].i_wutai == ChemCommon.WUTAI_QITI && blockQiPao == 0)
                {
                    if (useQiPaoA)
                    {
                        cc.qi_pao_molA = cc.qi_pao_molA + amount;
                    }
                    else
                    {
                        cc.qi_pao_molB = cc.qi_pao_molB + amount;
                    }
                }

                // Only the three reactions named here also record their products in smoke_mol.
                if (cc.fcs[i].name == AiVF0Wc6T(62506) || cc.fcs[i].name == AiVF0Wc6T(62532) || cc.fcs[i].name == AiVF0Wc6T(62558))
                {
                    cc.smoke_mol[index] += amount;
                }
            }
        }
        else
        {
            #region 配平求反应的倍率
            // supply starts as the total of both forms of the first reactant, and multiple is how
            // many multiples of the equation that amount can supply.
            float supply = 0f;
            {
                // Unlike the prefix pooling in the rate check, supply here counts only the two
                // named forms of the reactant, and a form that is missing adds nothing.
                string reactant = cc.fcs[i].strReactant[0];
                int index;
                int otherIndex;
                if (yp_biao_shi(reactant) == AiVF0Wc6T(25714))
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25714));
                    otherIndex = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25726));
                }
                else
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, reactant);
                    otherIndex = -1;
                }
                if (index != -1)
                {
                    supply += cc.yp_mol[index];
                }
                if (otherIndex != -1)
                {
                    supply += cc.yp_mol[otherIndex];
                }
            }
            // If the first coefficient is zero, multiple becomes infinite or NaN, and the later scaling
            // depends on that.
            float multiple = supply / cc.fcs[i].iReactant[0];

            //找到实际物质量离反应物的物质的倍率最小的一个物质，记录下来
            for (int a = 1; a < cc.fcs[i].reactantCount; a++)
            {
                // Each later reactant's supply is gathered the same way, from its one or two
                // forms.
                float reactantSupply = 0f;
                string reactant = cc.fcs[i].strReactant[a];
                int index;
                int otherIndex;
                if (yp_biao_shi(reactant) == AiVF0Wc6T(25714))
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25714));
                    otherIndex = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25726));
                }
                else
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, reactant);
                    otherIndex = -1;
                }
                if (index != -1)
                {
                    reactantSupply += cc.yp_mol[index];
                }
                if (otherIndex != -1)
                {
                    reactantSupply += cc.yp_mol[otherIndex];
                }
                // A later reactant that cannot supply its coefficient times multiple lowers multiple
                // to its own ratio. For example, with coefficients 1 and 2 and amounts 3 and 4,
                // multiple goes from 3 down to 2.
                if (cc.fcs[i].iReactant[a] * multiple > reactantSupply)
                {
                    // Because multiple can only go down, its final value is the smallest ratio of
                    // supply to coefficient across all reactants.
                    supply = reactantSupply;
                    multiple = supply / cc.fcs[i].iReactant[a];
                }
            }
            #endregion

            // Consumption here follows the full-rate branch, with the same fallback to the second
            // form, the same proportional split and the same precipitate bookkeeping.
            for (int a = 0; a < cc.fcs[i].reactantCount; a++)
            {
                string reactant = cc.fcs[i].strReactant[a];
                int index;
                int otherIndex;
                if (yp_biao_shi(reactant) == AiVF0Wc6T(25714))
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25714));
                    otherIndex = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(reactant) + AiVF0Wc6T(25726));
                }
                else
                {
                    index = ChemCommon.ypname_to_index_in_ChemContainer(cc, reactant);
                    otherIndex = -1;
                }
                if (index == -1 && otherIndex != -1)
                {
                    index = otherIndex;
                    otherIndex = -1;
                }
                if (index == -1)
                {
                    // This log message adds the container's labObj name and the reactant's
                    // yp_chem_sign to the message used in the full-rate branch.
                    Debug.LogError(AiVF0Wc6T(62388) + cc.labObj.name + AiVF0Wc6T(62586) + yp_chem_sign(reactant) + AiVF0Wc6T(62596));
                }

                float mol = cc.yp_mol[index];
                float otherMol = 0f;
                if (otherIndex != -1)
                {
                    otherMol = cc.yp_mol[otherIndex];
                }
                // Here the consumption is coefficient times multiple, so the limiting reactant is
                // used up exactly and the others keep their excess.
                float amount = cc.fcs[i].iReactant[a] * multiple;
                // As in the full-rate branch, fLastMol ends up holding the amount for the last
                // reactant.
                cc.fcs[i].fLastMol = amount;
                float take = 0f;
                float otherTake = 0f;
                if (otherIndex == -1)
                {
                    take = amount;
                    cc.yp_mol[index] -= take;
                }
                else if (mol + otherMol < 1e-26)
                {
                    cc.yp_mol[index] = 0f;
                    cc.yp_mol[otherIndex] = 0f;
                }
                else
                {
                    take = amount * mol / (mol + otherMol);
                    otherTake = amount * otherMol / (mol + otherMol);
                    cc.yp_mol[index] -= take;
                    cc.yp_mol[otherIndex] -= otherTake;
                }

                if (yp_biao_shi(cc.yp[index].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[index] > 0f)
                {
                    if (cc.chendian_mol[index] > take)
                    {
                        cc.chendian_mol[index] -= take;
                        cc.chendian_mol_reduce[index] += take;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[index] += cc.chendian_mol[index];
                        cc.chendian_mol[index] = 0f;
                    }
                }
                if (otherIndex != -1 && yp_biao_shi(cc.yp[otherIndex].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[otherIndex] > 0f)
                {
                    if (cc.chendian_mol[otherIndex] > otherTake)
                    {
                        cc.chendian_mol[otherIndex] -= otherTake;
                        cc.chendian_mol_reduce[otherIndex] += otherTake;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[otherIndex] += cc.chendian_mol[otherIndex];
                        cc.chendian_mol[otherIndex] = 0f;
                    }
                }
            }

            // Each product gains its coefficient times multiple, so with multiple 2 a product
            // coefficient of 3 adds 6 mol. The same precipitate, bubble and smoke rules apply as
            // in the full-rate branch.
            for (int a = 0; a < cc.fcs[i].productCount; a++)
            {
                int index = ChemCommon.ypname_to_index_in_ChemContainer(cc, cc.fcs[i].strProduct[a]);
                float amount = cc.fcs[i].iProduct[a] * multiple;
                if (cc.yp_mol[index] == 0f)
                {
                    cc.isAutoFanYingNeedUpdate = true;
                }
                cc.yp_mol[index] += amount;

                if (cc.yp[index].i_wutai == ChemCommon.WUTAI_GUTI && cc.liquidV > 0.01 && blockChendian == 0
                    && !(Lab3D.currentSceneName == AiVF0Wc6T(62424) && cc.fcs[i].name == AiVF0Wc6T(62450))
                    && cc.fcs[i].name != AiVF0Wc6T(62478))
                {
                    cc.chendian_mol[index] += amount;
                    cc.chendian_mol_add[index] += amount;
                }

                if (cc.yp[index].i_wutai == ChemCommon.WUTAI_QITI && blockQiPao == 0)
                {
                    if (useQiPaoA)
                    {
                        cc.qi_pao_molA = cc.qi_pao_molA + amount;
                    }
                    else
                    {
                        cc.qi_pao_molB = cc.qi_pao_molB + amount;
                    }
                }

                if (cc.fcs[i].name == AiVF0Wc6T(62506) || cc.fcs[i].name == AiVF0Wc6T(62532) || cc.fcs[i].name == AiVF0Wc6T(62558))
                {
                    cc.smoke_mol[index] += amount;
                }
            }
        }
        #endregion
    }
}
