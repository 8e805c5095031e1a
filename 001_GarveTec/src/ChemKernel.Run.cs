/*
 * Builds and advances the reactions held in a ChemContainer once per step. When auto-reaction is
 * on and flagged for update, Run copies qualifying entries from ChemCommon.all_fcs into the
 * container's fcs list and registers their yp entries. It then sorts fcs by fSpeed, registers yp
 * entries for every held entry, and passes each enabled entry to fanying_danxiang or fanying_keni.
 * Last, it calls run_rongjie when isDissolving is set. The helpers share ChemCommon's global
 * all_fcs and all_yp tables, resolving reactant and product symbols to all_yp through
 * allyp_symbol_to_index.
 */
using UnityEngine;
using System;

public static partial class ChemKernel
{
    #region 特殊方法		
    /// <summary>
    /// Returns the part of the symbol before its last '(', e.g. "NaCl(aq)" gives "NaCl"; the symbol
    /// must contain '(' or Substring throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    private static string yp_chem_sign(object yp_symbol)
    {
        return ((string)yp_symbol).Substring(0, ((string)yp_symbol).LastIndexOf('('));
    }
    /// <summary>
    /// Returns the last bracketed tag including both brackets, e.g. "NaCl(aq)" gives "(aq)": the
    /// start is the last '(' at index 4, and the length is 7 - 4 + 1 = 4.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    private static string yp_biao_shi(object yp_symbol)
    {
        return ((string)yp_symbol).Substring(((string)yp_symbol).LastIndexOf('('), ((string)yp_symbol).LastIndexOf(')') - ((string)yp_symbol).LastIndexOf('(') + 1);
    }

    /// <summary>
    /// Registers the yp entries of every fcs entry already in the container, adding reactants
    /// through AddYP and products through AddYP_Ignore_SubWuTai; Run calls it on every step after
    /// sorting.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    private static void add_yp_by_chemContinue_fcs(object chemContainer)
    {
        int i;
        string s;
        for (int j = 0; j < ((ChemContainer)chemContainer).fcs.Count; j++)
        {
            for (i = 0; i < ((ChemContainer)chemContainer).fcs[j].reactantCount; i++)
            {
                s = ((ChemContainer)chemContainer).fcs[j].strReactant[i];
                ((ChemContainer)chemContainer).AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)]);
            }
            for (i = 0; i < ((ChemContainer)chemContainer).fcs[j].productCount; i++)
            {
                s = ((ChemContainer)chemContainer).fcs[j].strProduct[i];
                ((ChemContainer)chemContainer).AddYP_Ignore_SubWuTai(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)]);
            }
        }
    }

    /// <summary>
    /// Does the same registration for the single global entry all_fcs[j]; Run calls it for each
    /// entry that passes its filters, even when the 300-entry cap stopped the copy itself.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    private static void add_yp_by_all_fcs(object chemContainer, int j)
    {
        int i;
        string s;
        for (i = 0; i < ChemCommon.all_fcs[j].reactantCount; i++)
        {
            s = ChemCommon.all_fcs[j].strReactant[i];
            ((ChemContainer)chemContainer).AddYP(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)]);
        }
        for (i = 0; i < ChemCommon.all_fcs[j].productCount; i++)
        {
            s = ChemCommon.all_fcs[j].strProduct[i];
            ((ChemContainer)chemContainer).AddYP_Ignore_SubWuTai(ChemCommon.all_yp[ChemCommon.allyp_symbol_to_index(s)]);
        }
    }
    #endregion
    #region 任务0		
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    public static void Run(ChemContainer chemContainer, float fStepTime)
    {
        // The flag is cleared before scanning, so later steps skip the scan until
        // isAutoFanYingNeedUpdate is set true again.
        if (chemContainer.isAutoFanYing == true && chemContainer.isAutoFanYingNeedUpdate == true)
        {
            chemContainer.isAutoFanYingNeedUpdate = false;
            for (int i = 0; i < ChemCommon.all_fcs.Count; i++)
            {
                // 1.xx//判断新的方程式是否存在，存在就跳过
                bool isExist = false;
                int ii;
                for (ii = 0; ii < chemContainer.fcs.Count; ii++)
                {
                    // A result of 1 from comp_fcs in mode 1 counts as a match, so an entry already
                    // held is never copied twice.
                    if (comp_fcs(chemContainer.fcs[ii], ChemCommon.all_fcs[i], 1) == 1)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist == true)
                {
                    continue;
                }

                // Without isHydrogenion, entries whose strReactionType is "#balance_type" are
                // excluded.
                if (chemContainer.isHydrogenion == false)
                {
                    if (ChemCommon.all_fcs[i].strReactionType == "#balance_type")
                    {
                        continue;
                    }
                }

                // An entry qualifies if all its reactants are in the container; otherwise it is
                // accepted only when all its products are present and its strBalanceType is
                // "#rongjie_type".
                if (ChemCommon.isAllFYW_In_FCS(chemContainer, ChemCommon.all_fcs[i]) == false)
                {
                    if (ChemCommon.isAllSCW_In_FCS(chemContainer, ChemCommon.all_fcs[i]) == false)
                    {
                        continue;
                    }
                    if (ChemCommon.all_fcs[i].strBalanceType != "#rongjie_type")
                    {
                        continue;
                    }
                }

                // Entries failing the "#H+" condition check are skipped.
                if (check_rq_tiaojian(chemContainer, ChemCommon.all_fcs[i], "#H+") == false)
                {
                    continue;
                }

                // fcs holds at most 300 entries; past that, the entry is not copied, but its yp
                // entries are still registered below.
                if (chemContainer.fcs.Count < 300)
                {
                    // 0.xx//方程式转化成对象
                    ChemFCS new_fcs = new ChemFCS();
                    // The list gets a new ChemFCS filled through Copy, not the all_fcs instance
                    // itself.
                    new_fcs.Copy(ChemCommon.all_fcs[i]);
                    chemContainer.fcs.Add(new_fcs);
                }
                //0.xx//更新文字
                add_yp_by_all_fcs(chemContainer, i);
            }
        }

        // Sorting first makes run_fcs visit entries in descending fSpeed order.
        order_fcs(chemContainer);
        //0.xx//更新文字，io离子列表里面还没有的离子
        add_yp_by_chemContinue_fcs(chemContainer);
        //1.xx//运行
        run_fcs(chemContainer, fStepTime);

        // run_rongjie runs after the reactions, and only when isDissolving is set.
        if (chemContainer.isDissolving == true)
        {
            run_rongjie(chemContainer, fStepTime);
        }
    }

    /// <summary>
    /// Bubble sort by descending fSpeed; the strict &lt; leaves equal speeds in their current
    /// order, e.g. speeds 1, 3, 2 become 3, 1, 2 after j=0 and 3, 2, 1 after j=1.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    public static void order_fcs(ChemContainer chemContainer)
    {
        ChemFCS temp;
        for (int i = 0; i < chemContainer.fcs.Count - 1; i++)
        {
            for (int j = 0; j < chemContainer.fcs.Count - 1 - i; j++)
            {
                if (chemContainer.fcs[j].fSpeed < chemContainer.fcs[j + 1].fSpeed)
                {
                    temp = chemContainer.fcs[j + 1];
                    chemContainer.fcs[j + 1] = chemContainer.fcs[j];
                    chemContainer.fcs[j] = temp;
                }

            }
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]//不进行编译优化
    public static void run_fcs(ChemContainer chemContainer, float fStepTime)
    {
        // These totals and each entry's fLastMol restart from zero on every call, so values from
        // the previous step never carry over.
        chemContainer.qi_pao_molA = 0;
        chemContainer.qi_pao_molB = 0;

        for (int i = 0; i < chemContainer.fcs.Count; i++)
        {
            chemContainer.fcs[i].fLastMol = 0;
            if (chemContainer.fcs[i].isEnabled == false)
            {
                continue;
            }
            // Entries failing the "#duixiang" check are skipped for this step but stay in fcs.
            if (check_rq_tiaojian(chemContainer, chemContainer.fcs[i], "#duixiang") == false)
            {
                continue;
            }
            // One-way handling is checked first; the rate passed is the container's fanYingSpeed
            // scaled by the global fRunSpeed, e.g. 2 × 0.5 gives 1.
            if (chemContainer.fcs[i].strBalanceType == "#dxjun" || chemContainer.fcs[i].strReactionType == "#fanying_danxiang")
            {
                fanying_danxiang(chemContainer, i, chemContainer.fanYingSpeed * ChemCommon.fRunSpeed, fStepTime);
                continue;
            }
            // "#rongjie_type" entries go to fanying_keni; entries matching neither branch are left
            // alone apart from the zeroed fLastMol.
            if (chemContainer.fcs[i].strBalanceType == "#rongjie_type" || chemContainer.fcs[i].strReactionType == "#fanying_danxiang")
            {
                fanying_keni(chemContainer, i, chemContainer.fanYingSpeed * ChemCommon.fRunSpeed, fStepTime);
                continue;
            }
        }
    }
    #endregion                                
}
