/*
 * Decides whether a reaction formula's conditions are met by a container's current state.
 * check_rq_tiaojian splits fcs.strCondition on commas, then tests each condition in order,
 * returning false at the first one the container fails and true if all pass. Temperature tests
 * compare chemContainer.wendu against fixed floors, parsed numbers, or a boiling reference from
 * H2O_Pa_T. Concentration, pressure and mass tests read per-reactant values filled by fcs_nd.
 * comp_fcs is a separate name-equality test on two formulas.
 */
using System.Globalization;
using UnityEngine;

public static partial class ChemKernel
{
    /// <summary>
    /// Returns 1 when both formulas have the same name and 0 otherwise.
    /// </summary>
    static int comp_fcs(ChemFCS fcs1, ChemFCS fcs2, int key)
    {
        return (fcs1.name == fcs2.name) ? 1 : 0;
    }

    /// <summary>
    /// sType only matters for 溶液中 conditions: "dissolve" passes them outright and "Solvent" checks
    /// the container's yp list.
    /// </summary>
    static bool check_rq_tiaojian(ChemContainer chemContainer, ChemFCS fcs, string sType)
    {
        // There are ten slots, so strCondition may list at most ten conditions; an eleventh would
        // index past the array.
        string[] conds = new string[10];
        string rest = fcs.strCondition;
        int condCount = 0;

        // A remainder of length 0 or 1 ends the loop, so an empty strCondition yields no
        // conditions and the method returns true. A trailing single-character fragment, as in
        // "加热,x", is never checked.
        while (rest.Length > 1)
        {
            int sep = rest.IndexOf(",");
            if (sep == -1)
            {
                conds[condCount++] = rest;
                break;
            }
            conds[condCount++] = rest.Substring(0, sep);
            rest = rest.Substring(sep + 1, rest.Length - sep - 1);
        }

        for (int i = 0; i < condCount; i++)
        {
            string cond = conds[i];

            // The heating conditions share a floor of 90, and 点燃 and 冶炼 then raise it. Example:
            // wendu 700 passes 加热 and 点燃 but fails 冶炼, which needs 800.
            if ((cond == "加热" || cond == "点燃" || cond == "冶炼") && chemContainer.wendu < 90.0)
            {
                return false;
            }
            if (cond == "点燃" && chemContainer.wendu < 600.0)
            {
                return false;
            }
            if (cond == "冶炼" && chemContainer.wendu < 800.0)
            {
                return false;
            }
            // 不变, 光照 and 隔绝空气 fail unconditionally, so a formula listing any of them never passes
            // here.
            if (cond == "不变")
            {
                return false;
            }
            // 溶于微热 passes only when iHeatingType is exactly 3.
            if (cond == "溶于微热" && chemContainer.iHeatingType != 3)
            {
                return false;
            }
            if (cond == "光照")
            {
                return false;
            }
            if (cond == "隔绝空气")
            {
                return false;
            }

            string valueText = string.Empty;
            // If the number fails to parse, limit stays at 0 (or keeps the value from an earlier
            // branch), and the comparison uses that.
            float limit = 0f;

            if (cond.StartsWith("温度>"))
            {
                // Skips the three-character prefix such as "温度>". valueText is either 沸腾 or a
                // number.
                valueText = cond.Substring(3, cond.Length - 3);
                if (valueText == "沸腾")
                {
                    // The boiling reference uses the container's own fPa when isMiFeng is set,
                    // otherwise Lab3D.standardAP. This branch passes once wendu is no more than 1
                    // below t.
                    float t = chemContainer.isMiFeng ? H2O_Pa_T.GetT(chemContainer.fPa) : H2O_Pa_T.GetT(Lab3D.standardAP);
                    if (chemContainer.wendu < t - 1f)
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        limit = float.Parse(valueText, CultureInfo.InvariantCulture);
                    }
                    catch (System.FormatException)
                    {
                        UnityEngine.Debug.LogError("反应释放的气体体积大于0");
                    }

                    // The comparison is strict: with 温度>100, wendu 100 fails and 100.5 passes.
                    if (chemContainer.wendu <= limit)
                    {
                        return false;
                    }
                }
            }
            else if (cond.StartsWith("温度<"))
            {
                valueText = cond.Substring(3, cond.Length - 3);
                if (valueText == "沸腾")
                {
                    float t = chemContainer.isMiFeng ? H2O_Pa_T.GetT(chemContainer.fPa) : H2O_Pa_T.GetT(Lab3D.standardAP);
                    // This fails from t - 10 upward, so 温度<沸腾 and 温度=沸腾 split at the same point
                    // and never both pass.
                    if (chemContainer.wendu >= t - 10f)
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        limit = float.Parse(valueText, CultureInfo.InvariantCulture);
                    }
                    catch (System.FormatException)
                    {
                        UnityEngine.Debug.LogError("反应释放的气体体积大于0");
                    }

                    if (chemContainer.wendu >= limit)
                    {
                        return false;
                    }
                }
            }
            else if (cond.StartsWith("温度="))
            {
                valueText = cond.Substring(3, cond.Length - 3);
                if (valueText == "沸腾")
                {
                    float t = chemContainer.isMiFeng ? H2O_Pa_T.GetT(chemContainer.fPa) : H2O_Pa_T.GetT(Lab3D.standardAP);
                    // Passes once wendu reaches t - 10, the band where 温度<沸腾 stops passing.
                    if (chemContainer.wendu < t - 10f)
                    {
                        return false;
                    }
                }
                else
                {
                    try
                    {
                        limit = float.Parse(valueText, CultureInfo.InvariantCulture);
                    }
                    catch (System.FormatException)
                    {
                        UnityEngine.Debug.LogError("反应释放的气体体积大于0");
                    }

                    // This requires exact float equality: 温度=25 passes only when wendu is exactly
                    // 25.
                    if (chemContainer.wendu > limit || chemContainer.wendu < limit)
                    {
                        return false;
                    }
                }
            }

            if (cond.StartsWith("浓度") || cond.StartsWith("压强") || cond.StartsWith("质量"))
            {
                float[] reactantConc = new float[10];
                float[] productConc = new float[10];

                // Fills reactantConc with one value per reactant index, in the same order as
                // fcs.strReactant.
                fcs_nd(chemContainer, fcs, reactantConc, productConc, 10);

                // '>' is looked for first, so a condition containing both symbols is treated as a
                // lower bound. One containing neither checks nothing.
                int gt = cond.IndexOf(">");
                int lt = cond.IndexOf("<");
                if (gt != -1)
                {
                    valueText = cond.Substring(gt + 1, cond.Length - gt - 1);
                    try
                    {
                        limit = float.Parse(valueText, CultureInfo.InvariantCulture);
                    }
                    catch (System.FormatException)
                    {
                        UnityEngine.Debug.LogError("反应释放的气体体积大于0");
                    }

                    for (int j = 0; j < fcs.reactantCount; j++)
                    {
                        string reactant = fcs.strReactant[j];
                        // Only reactants whose phase tag matches the condition kind are tested:
                        // (aq) for 浓度, (g) for 压强, (s) for 质量. Other reactants are ignored.
                        // Example: 浓度>0.5 with HCl(aq) at 0.3 fails.
                        bool match = (reactant.IndexOf("(aq)") != -1 && cond.StartsWith("浓度"))
                            || (reactant.IndexOf("(g)") != -1 && cond.StartsWith("压强"))
                            || (reactant.IndexOf("(s)") != -1 && cond.StartsWith("质量"));
                        if (match && reactantConc[j] < limit)
                        {
                            return false;
                        }
                    }
                }
                else if (lt != -1)
                {
                    valueText = cond.Substring(lt + 1, cond.Length - lt - 1);
                    try
                    {
                        limit = float.Parse(valueText, CultureInfo.InvariantCulture);
                    }
                    catch (System.FormatException)
                    {
                        UnityEngine.Debug.LogError("反应释放的气体体积大于0");
                    }

                    for (int j = 0; j < fcs.reactantCount; j++)
                    {
                        string reactant = fcs.strReactant[j];
                        bool match = (reactant.IndexOf("(aq)") != -1 && cond.StartsWith("浓度"))
                            || (reactant.IndexOf("(g)") != -1 && cond.StartsWith("压强"))
                            || (reactant.IndexOf("(s)") != -1 && cond.StartsWith("质量"));
                        // This is an upper bound: a matching reactant above limit fails, while one
                        // equal to it passes.
                        if (match && reactantConc[j] > limit)
                        {
                            return false;
                        }
                    }
                }
            }

            // Any other sType leaves 溶液中 unchecked and moves on to the next condition.
            if (cond.StartsWith("溶液中"))
            {
                if (sType == "dissolve")
                {
                    // This returns at once, so conditions listed after this one are not checked.
                    return true;
                }
                if (sType == "Solvent")
                {
                    // This drops the three-character prefix, then the first and last characters,
                    // so 溶液中(H2O) gives H2O. Fewer than two characters after the prefix makes
                    // Substring throw.
                    string symbol = cond.Substring(3, cond.Length - 3);
                    symbol = symbol.Substring(1, symbol.Length - 2);
                    for (int k = 0; k < chemContainer.yp.Count; k++)
                    {
                        // The check passes if any species with that symbol holds more than 0.0001
                        // mol; a smaller trace amount does not count.
                        if (symbol == chemContainer.yp[k].symbol && chemContainer.yp_mol[k] > 0.0001f)
                        {
                            return true;
                        }
                    }
                    return false;
                }
            }
        }

        // Reached when every condition passed or none were collected.
        return true;
    }
}
