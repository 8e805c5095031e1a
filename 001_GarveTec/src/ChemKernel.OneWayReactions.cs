using System.Runtime.CompilerServices;
using UnityEngine;
using static JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ;

public static partial class ChemKernel
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    static void fanying_danxiang(object chemContainer, int i, float d_fanying_sd, float fStepTime)
    {
        ChemContainer cc = (ChemContainer)chemContainer;
        bool useQiPaoA = false;
        int blockChendian = 0;
        int blockQiPao = 0;

        #region 单个方程式配平
        // This first pass sets only the flags that decide where products go. It stops at the first
        // present reactant carrying either marker, so later reactants never change the flags.
        for (int a = 0; a < cc.fcs[i].reactantCount; a++)
        {
            string e = cc.fcs[i].strReactant[a];
            int p = ChemCommon.ypname_to_index_in_ChemContainer_Ignore_SubWutai(cc, e);
            if (p == -1)
            {
                continue;
            }
            // The negated comparison also skips a NaN amount, not just an amount at or below
            // 1e-10.
            if (!(cc.yp_mol[p] > 1e-10))
            {
                continue;
            }
            if (yp_biao_shi(e) == AiVF0Wc6T(25714))
            {
                blockChendian = 1;
                if (cc.chendian_mol[p] < 1e-10)
                {
                    // When the marked reactant has almost no settled amount, gas made this step
                    // goes to pool A instead of pool B.
                    useQiPaoA = true;
                }
                break;
            }
            if (yp_biao_shi(e) == AiVF0Wc6T(25702))
            {
                blockQiPao = 1;
                break;
            }
        }

        #region 统计反应物当中，所有能参与反应的物质的反应量
        int k = 1;
        for (int a = 0; a < cc.fcs[i].reactantCount; a++)
        {
            string e = cc.fcs[i].strReactant[a];
            float r = 0f;
            bool pooled = yp_biao_shi(e) == AiVF0Wc6T(25714);
            int q = pooled ? -1 : ChemCommon.ypname_to_index_in_ChemContainer(cc, e);
            for (int s = 0; s < cc.yp.Count; s++)
            {
                // For a marked reactant, matching drops the last character of the reactant name, so
                // every entry sharing that prefix is pooled into the available amount r, whatever its
                // state suffix. An unmarked reactant counts only its exact entry.
                if (pooled ? cc.yp[s].symbol.StartsWith(e.Substring(0, e.Length - 1)) : s == q)
                {
                    r += cc.yp_mol[s];
                }
            }
            // Any single reactant that cannot cover its coefficient times the rate amount drops
            // the whole step to the limiting-reagent branch, so no reactant is driven below zero
            // by the rate path.
            if (cc.fcs[i].iReactant[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd > r)
            {
                k = 0;
            }
        }
        #endregion

        if (k == 1)
        {
            for (int a = 0; a < cc.fcs[i].reactantCount; a++)
            {
                string e = cc.fcs[i].strReactant[a];
                int g;
                int h;
                if (yp_biao_shi(e) == AiVF0Wc6T(25714))
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25714));
                    h = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25726));
                }
                else
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, e);
                    h = -1;
                }
                // If only the second form exists, it is treated as the single form so the whole
                // amount is taken from it.
                if (g == -1 && h != -1)
                {
                    g = h;
                    h = -1;
                }
                if (g == -1)
                {
                    Debug.LogError(AiVF0Wc6T(62388));
                }

                // If g is still -1 after the error log, this index throws, so both forms missing
                // is not a recoverable state.
                float t = cc.yp_mol[g];
                float v = 0f;
                if (h != -1)
                {
                    v = cc.yp_mol[h];
                }
                float j = cc.fcs[i].iReactant[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                // fLastMol keeps only the last reactant's amount, because each pass of the loop
                // overwrites it.
                cc.fcs[i].fLastMol = j;
                float w = 0f;
                float x = 0f;
                // For a reactant with two forms, the loss is split in proportion to their amounts.
                // For example, j = 0.3 with t = 2 and v = 1 takes 0.2 from g and 0.1 from h.
                if (h == -1)
                {
                    w = j;
                    cc.yp_mol[g] -= w;
                }
                else if (t + v < 1e-26)
                {
                    cc.yp_mol[g] = 0f;
                    cc.yp_mol[h] = 0f;
                }
                else
                {
                    w = j * t / (t + v);
                    x = j * v / (t + v);
                    cc.yp_mol[g] -= w;
                    cc.yp_mol[h] -= x;
                }

                // The settled amount of a form shrinks by that form's loss, clamped at zero.
                // chendian_mol_reduce records how much was actually removed.
                if (yp_biao_shi(cc.yp[g].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[g] > 0f)
                {
                    if (cc.chendian_mol[g] > w)
                    {
                        cc.chendian_mol[g] -= w;
                        cc.chendian_mol_reduce[g] += w;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[g] += cc.chendian_mol[g];
                        cc.chendian_mol[g] = 0f;
                    }
                }
                if (h != -1 && yp_biao_shi(cc.yp[h].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[h] > 0f)
                {
                    if (cc.chendian_mol[h] > x)
                    {
                        cc.chendian_mol[h] -= x;
                        cc.chendian_mol_reduce[h] += x;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[h] += cc.chendian_mol[h];
                        cc.chendian_mol[h] = 0f;
                    }
                }
            }

            for (int a = 0; a < cc.fcs[i].productCount; a++)
            {
                int g = ChemCommon.ypname_to_index_in_ChemContainer(cc, cc.fcs[i].strProduct[a]);
                float j = cc.fcs[i].iProduct[a] * cc.fcs[i].fSpeed * fStepTime * d_fanying_sd;
                // When a product first appears from zero, the container is flagged so its set of
                // possible reactions is rebuilt.
                if (cc.yp_mol[g] == 0f)
                {
                    cc.isAutoFanYingNeedUpdate = true;
                }
                cc.yp_mol[g] += j;

                // A solid product counts as settled only when there is liquid and no reactant is
                // blocking settling. Two named reactions are excluded, one of them only in a given
                // scene.
                if (cc.yp[g].i_wutai == ChemCommon.WUTAI_GUTI && cc.liquidV > 0.01 && blockChendian == 0
                    && !(Lab3D.currentSceneName == AiVF0Wc6T(62424) && cc.fcs[i].name == AiVF0Wc6T(62450))
                    && cc.fcs[i].name != AiVF0Wc6T(62478))
                {
                    cc.chendian_mol[g] += j;
                    cc.chendian_mol_add[g] += j;
                }

                // Gas products feed a bubble pool unless a reactant blocks bubbles. useQiPaoA
                // chooses which pool gets it.
                if (cc.yp[g].i_wutai == ChemCommon.WUTAI_QITI && blockQiPao == 0)
                {
                    if (useQiPaoA)
                    {
                        cc.qi_pao_molA = cc.qi_pao_molA + j;
                    }
                    else
                    {
                        cc.qi_pao_molB = cc.qi_pao_molB + j;
                    }
                }

                // Three named reactions also emit their products as smoke.
                if (cc.fcs[i].name == AiVF0Wc6T(62506) || cc.fcs[i].name == AiVF0Wc6T(62532) || cc.fcs[i].name == AiVF0Wc6T(62558))
                {
                    cc.smoke_mol[g] += j;
                }
            }
        }
        else
        {
            #region 配平求反应的倍率
            // m starts as the total of both forms of the first reactant, and n is how many
            // multiples of the equation that amount can supply.
            float m = 0f;
            {
                string e = cc.fcs[i].strReactant[0];
                int g;
                int h;
                if (yp_biao_shi(e) == AiVF0Wc6T(25714))
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25714));
                    h = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25726));
                }
                else
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, e);
                    h = -1;
                }
                if (g != -1)
                {
                    m += cc.yp_mol[g];
                }
                if (h != -1)
                {
                    m += cc.yp_mol[h];
                }
            }
            // If the first coefficient is zero, n becomes infinite or NaN, and the later scaling
            // depends on that.
            float n = m / cc.fcs[i].iReactant[0];

            //找到实际物质量离反应物的物质的倍率最小的一个物质，记录下来
            for (int a = 1; a < cc.fcs[i].reactantCount; a++)
            {
                float y = 0f;
                string e = cc.fcs[i].strReactant[a];
                int g;
                int h;
                if (yp_biao_shi(e) == AiVF0Wc6T(25714))
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25714));
                    h = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25726));
                }
                else
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, e);
                    h = -1;
                }
                if (g != -1)
                {
                    y += cc.yp_mol[g];
                }
                if (h != -1)
                {
                    y += cc.yp_mol[h];
                }
                // A later reactant that cannot supply its coefficient times n lowers n to its own
                // ratio. For example, with coefficients 1 and 2 and amounts 3 and 4, n goes from 3
                // down to 2.
                if (cc.fcs[i].iReactant[a] * n > y)
                {
                    m = y;
                    n = m / cc.fcs[i].iReactant[a];
                }
            }
            #endregion

            for (int a = 0; a < cc.fcs[i].reactantCount; a++)
            {
                string e = cc.fcs[i].strReactant[a];
                int g;
                int h;
                if (yp_biao_shi(e) == AiVF0Wc6T(25714))
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25714));
                    h = ChemCommon.ypname_to_index_in_ChemContainer(cc, yp_chem_sign(e) + AiVF0Wc6T(25726));
                }
                else
                {
                    g = ChemCommon.ypname_to_index_in_ChemContainer(cc, e);
                    h = -1;
                }
                if (g == -1 && h != -1)
                {
                    g = h;
                    h = -1;
                }
                if (g == -1)
                {
                    Debug.LogError(AiVF0Wc6T(62388) + cc.labObj.name + AiVF0Wc6T(62586) + yp_chem_sign(e) + AiVF0Wc6T(62596));
                }

                float z = cc.yp_mol[g];
                float zh = 0f;
                if (h != -1)
                {
                    zh = cc.yp_mol[h];
                }
                // Here the consumption is coefficient times n, so the limiting reactant is used up
                // exactly and the others keep their excess.
                float j = cc.fcs[i].iReactant[a] * n;
                cc.fcs[i].fLastMol = j;
                float br = 0f;
                float bw = 0f;
                if (h == -1)
                {
                    br = j;
                    cc.yp_mol[g] -= br;
                }
                else if (z + zh < 1e-26)
                {
                    cc.yp_mol[g] = 0f;
                    cc.yp_mol[h] = 0f;
                }
                else
                {
                    br = j * z / (z + zh);
                    bw = j * zh / (z + zh);
                    cc.yp_mol[g] -= br;
                    cc.yp_mol[h] -= bw;
                }

                if (yp_biao_shi(cc.yp[g].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[g] > 0f)
                {
                    if (cc.chendian_mol[g] > br)
                    {
                        cc.chendian_mol[g] -= br;
                        cc.chendian_mol_reduce[g] += br;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[g] += cc.chendian_mol[g];
                        cc.chendian_mol[g] = 0f;
                    }
                }
                if (h != -1 && yp_biao_shi(cc.yp[h].symbol) == AiVF0Wc6T(25714) && cc.chendian_mol[h] > 0f)
                {
                    if (cc.chendian_mol[h] > bw)
                    {
                        cc.chendian_mol[h] -= bw;
                        cc.chendian_mol_reduce[h] += bw;
                    }
                    else
                    {
                        cc.chendian_mol_reduce[h] += cc.chendian_mol[h];
                        cc.chendian_mol[h] = 0f;
                    }
                }
            }

            for (int a = 0; a < cc.fcs[i].productCount; a++)
            {
                int g = ChemCommon.ypname_to_index_in_ChemContainer(cc, cc.fcs[i].strProduct[a]);
                float j = cc.fcs[i].iProduct[a] * n;
                if (cc.yp_mol[g] == 0f)
                {
                    cc.isAutoFanYingNeedUpdate = true;
                }
                cc.yp_mol[g] += j;

                if (cc.yp[g].i_wutai == ChemCommon.WUTAI_GUTI && cc.liquidV > 0.01 && blockChendian == 0
                    && !(Lab3D.currentSceneName == AiVF0Wc6T(62424) && cc.fcs[i].name == AiVF0Wc6T(62450))
                    && cc.fcs[i].name != AiVF0Wc6T(62478))
                {
                    cc.chendian_mol[g] += j;
                    cc.chendian_mol_add[g] += j;
                }

                if (cc.yp[g].i_wutai == ChemCommon.WUTAI_QITI && blockQiPao == 0)
                {
                    if (useQiPaoA)
                    {
                        cc.qi_pao_molA = cc.qi_pao_molA + j;
                    }
                    else
                    {
                        cc.qi_pao_molB = cc.qi_pao_molB + j;
                    }
                }

                if (cc.fcs[i].name == AiVF0Wc6T(62506) || cc.fcs[i].name == AiVF0Wc6T(62532) || cc.fcs[i].name == AiVF0Wc6T(62558))
                {
                    cc.smoke_mol[g] += j;
                }
            }
        }
        #endregion
    }
}
