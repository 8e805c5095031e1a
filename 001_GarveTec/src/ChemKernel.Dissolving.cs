/*
 * Each simulation step, moves the substances in a ChemContainer between a dissolved form and a
 * related undissolved form according to how much the solvent can hold. run_rongjie first works out
 * the water mass and the auxiliary solvent mass. For each substance it then gets a solubility,
 * either the stored value or, for marked substances away from 20 degrees, a value interpolated
 * from a temperature table by rongjieduByWenDu. Mass above capacity is moved out of the dissolved
 * form, and any shortfall is filled at a rate limited by rongJieSpeed and the step time. The
 * container can grow through AddYP up to 300 entries, and the stirring flag is cleared at the end
 * of each call.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using UnityEngine;

public static partial class ChemKernel
{
    private const string YP_FU_RONGJI = "<YP_FU_RONGJI>";
    private const string BIAOSHI_A = "<BIAOSHI_A>";
    private const string BIAOSHI_B = "<BIAOSHI_B>";
    private const string CHEM_SIGN_A = "<CHEM_SIGN_A>";
    private const string CHEM_SIGN_B = "<CHEM_SIGN_B>";
    private const string HOUZHUI_C = "<HOUZHUI_C>";
    private const string HOUZHUI_D = "<HOUZHUI_D>";
    private const string JIEWEI_A = "<JIEWEI_A>";
    private const string JIEWEI_B = "<JIEWEI_B>";

    /// <summary>
    /// 按溶解度对容器内的yp进行析出和溶解
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void run_rongjie(object chemContainer, float fStepTime)
    {
        // Callers must pass a ChemContainer; any other object makes this cast throw.
        ChemContainer chemcontainer = (ChemContainer)chemContainer;
        string yp_Symple;
        string yp;
        float rongjiedu;
        float rongjie;
        float guoliang;
        float yp_liang;
        int shui_shu;
        int yp_index;
        int allyp_index;
        float rongjiesudu;

        #region #水和辅助溶剂的质量
        float shui_zhiliang;
        // If there is no water entry the water mass is zero, so the capacity below can only come
        // from the auxiliary solvent bonus.
        if (ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, ChemCommon.yp_shui.symbol) != -1)
            shui_zhiliang = chemcontainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, ChemCommon.yp_shui.symbol)] * ChemCommon.yp_shui.fenziliang;
        else
            shui_zhiliang = 0f;

        float furongji_zhiliang;
        // Moles of the auxiliary solvent are turned into a mass by multiplying by the fixed factor
        // 46.07.
        if (ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, YP_FU_RONGJI) != -1)
            furongji_zhiliang = chemcontainer.yp_mol[ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, YP_FU_RONGJI)] * 46.07f;
        else
            furongji_zhiliang = 0f;
        #endregion

        // The bound is read on every pass, so entries appended by AddYP during this loop are
        // processed later in the same call.
        for (int i = 0; i < chemcontainer.yp.Count; i++)
        {
            shui_shu = 0;
            yp_Symple = chemcontainer.yp[i].symbol;

            #region #溶解度
            // The stored d_rongjiedu is used when the temperature is within 0.5 of 20 (for example
            // 20.4) or when the substance carries neither marker; otherwise the value comes from
            // the temperature table.
            if (Mathf.Abs(chemcontainer.wendu - 20f) < 0.5f || (yp_biao_shi(yp_Symple) != BIAOSHI_A && yp_biao_shi(yp_Symple) != BIAOSHI_B))
                rongjiedu = chemcontainer.yp[i].d_rongjiedu;
            else
                rongjiedu = rongjieduByWenDu(chemcontainer, yp_Symple, chemcontainer.wendu);

            // Solubility is taken per 100 units of water: 50 g of water and a solubility of 36
            // give a capacity of 18 g. CHEM_SIGN_A substances also gain 10% of the auxiliary
            // solvent mass.
            rongjie = shui_zhiliang * rongjiedu / 100f;
            if (yp_chem_sign(yp_Symple) == CHEM_SIGN_A && furongji_zhiliang != 0f)
                rongjie += furongji_zhiliang * 0.1f;
            #endregion

            #region #超过溶解度的部分析出
            // Example: 0.5 mol with fenziliang 58.5 is 29.25 g, against a capacity of 18 g, so
            // 11.25 g (about 0.192 mol) must leave the dissolved form.
            if (chemcontainer.yp[i].i_wutai == ChemCommon.WUTAI_RONGJIE && chemcontainer.yp_mol[i] * chemcontainer.yp[i].fenziliang > rongjie)
            {
                guoliang = chemcontainer.yp_mol[i] * chemcontainer.yp[i].fenziliang - rongjie;
                yp_liang = guoliang / chemcontainer.yp[i].fenziliang;

                yp = yp_chem_sign(yp_Symple) + BIAOSHI_B;
                yp_index = ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, yp);
                allyp_index = ChemCommon.allyp_symbol_to_index(yp);
                // The HOUZHUI_D form is tried only when the BIAOSHI_B form is neither in the
                // container nor in the master list.
                if (yp_index == -1 && allyp_index == -1)
                {
                    yp = yp_chem_sign(yp_Symple) + HOUZHUI_D;
                    yp_index = ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, yp);
                    allyp_index = ChemCommon.allyp_symbol_to_index(yp);
                }

                // If the target is in neither the container nor the master list, or the container
                // is full, the excess stays where it is.
                if (yp_index != -1)
                {
                    chemcontainer.yp_mol[i] -= yp_liang;
                    chemcontainer.yp_mol[yp_index] += yp_liang;
                }
                else if (allyp_index != -1 && chemcontainer.yp.Count < 300)  //界面填不满了就不再添加
                {
                    chemcontainer.AddYP(ChemCommon.all_yp[allyp_index], 0f);
                    chemcontainer.yp_mol[i] -= yp_liang;
                    // AddYP appends, so the new entry sits at index Count - 1.
                    chemcontainer.yp_mol[chemcontainer.yp.Count - 1] += yp_liang;
                }
            }
            #endregion

            #region #溶解
            // For these symbols the base name is the text before the last '+', and the integer
            // between the last '+' and the last '|' becomes shui_shu, the water count per mole;
            // int.Parse throws if that text is not an integer.
            if (yp_Symple.EndsWith(JIEWEI_A) || yp_Symple.EndsWith(JIEWEI_B))
            {
                yp = yp_Symple.Substring(0, yp_Symple.LastIndexOf("+"));
                string p = yp_Symple.Substring(yp_Symple.LastIndexOf("+") + 1, yp_Symple.LastIndexOf("|") - yp_Symple.LastIndexOf("+") - 1);
                shui_shu = int.Parse(p);
            }
            else
            {
                yp = yp_chem_sign(yp_Symple);
            }

            if (yp == CHEM_SIGN_A || yp == CHEM_SIGN_B)
                yp += HOUZHUI_C;
            else
                yp += BIAOSHI_A;

            yp_index = ChemCommon.ypname_to_index_in_ChemContainer(chemcontainer, yp);
            allyp_index = ChemCommon.allyp_symbol_to_index(yp);

            // Shaking or stirring makes dissolving ten times faster.
            if (chemcontainer.labObj.labRongQi.isZhenDang || chemcontainer.labObj.labRongQi.isJiaoBan)
                rongjiesudu = chemcontainer.rongJieSpeed * 10f;
            else
                rongjiesudu = chemcontainer.rongJieSpeed;

            if (yp_index == -1)
            {
                // continue skips the dissolving step for this substance only.
                if (allyp_index == -1 || chemcontainer.yp.Count >= 300)  //界面填不满了就不再添加
                    continue;
                chemcontainer.AddYP(ChemCommon.all_yp[allyp_index], 0f);
                yp_index = chemcontainer.yp.Count - 1;
            }

            // Example: capacity 18 g with 9 g already dissolved at fenziliang 58.5 needs about
            // 0.154 mol. With a speed of 0.05 and a step of 0.02, only 0.001 mol moves this step,
            // and never more than yp_mol[i] holds.
            if (chemcontainer.yp_mol[yp_index] * chemcontainer.yp[yp_index].fenziliang < rongjie)
            {
                guoliang = rongjie - chemcontainer.yp_mol[yp_index] * chemcontainer.yp[yp_index].fenziliang;
                yp_liang = guoliang / chemcontainer.yp[yp_index].fenziliang;
                if (yp_liang > chemcontainer.yp_mol[i])
                    yp_liang = chemcontainer.yp_mol[i];
                if (yp_liang > rongjiesudu * fStepTime)
                    yp_liang = rongjiesudu * fStepTime;

                chemcontainer.yp_mol[i] -= yp_liang;
                chemcontainer.yp_mol[yp_index] += yp_liang;
                // Water equal to shui_shu per mole dissolved is added; non-hydrated symbols have
                // shui_shu 0, so they add nothing.
                chemcontainer.AddYP(ChemCommon.yp_shui.symbol, shui_shu * yp_liang);
            }
            #endregion
        }

        // Only stirring is reset here, so it has to be set again before each step; shaking is left
        // as it is.
        chemcontainer.labObj.labRongQi.isJiaoBan = false;
    }

    /// <summary>
    /// Returns 0 for negative temperatures. Otherwise it parses the first matching entry's
    /// a_rongjiedu, split on spaces and parentheses with empty pieces removed, as alternating
    /// solubility and temperature values.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static float rongjieduByWenDu(ChemContainer chemContainer, string yp_Symple, float wd)
    {
        float a = wd;
        if (a < 0f)
            return 0f;

        string[] rongjiedus = null;
        bool havefind = false;
        for (int i = 0; i < chemContainer.yp.Count; ++i)
        {
            if (chemContainer.yp[i].symbol == yp_Symple)
            {
                rongjiedus = chemContainer.yp[i].a_rongjiedu.Split(new char[] { ' ', '(', ')' });
                havefind = true;
                break;
            }
        }

        // When the symbol is not in the container, the method logs and returns 0.
        if (!havefind)
        {
            UnityEngine.Debug.Log("温度计算Y值有错，未找到匹配值，返回最后值");
            return 0f;
        }

        List<string> rongjiedus_list = new List<string>(rongjiedus);
        for (int j = 0; j < rongjiedus_list.Count; j++)
        {
            if (rongjiedus_list[j] == string.Empty)
            {
                rongjiedus_list.RemoveAt(j);
                j--;
            }
        }

        // 数据为 溶解度 温度 溶解度 温度 ... 的序列
        int i_start = -1;
        int i_end = -1;
        int k = 1;
        // Temperatures sit at odd indexes. An exact integer match returns the solubility just
        // before it, and the first higher temperature marks the upper end of the interpolation
        // range.
        while (k < rongjiedus_list.Count)
        {
            if (int.Parse(rongjiedus_list[k]) == a)
                return float.Parse(rongjiedus_list[k - 1], CultureInfo.InvariantCulture);
            if (float.Parse(rongjiedus_list[k], CultureInfo.InvariantCulture) > a)
            {
                i_start = k - 2;
                i_end = k;
                break;
            }
            k += 2;
            // Stepping past the end returns the last solubility.
            if (k > rongjiedus_list.Count)
                return float.Parse(rongjiedus_list[rongjiedus_list.Count - 2], CultureInfo.InvariantCulture);
        }

        float y = 0f;
        if (i_end == -1)
            return y;
        // A temperature below the first table entry returns the first solubility.
        if (i_start < 0)
            return float.Parse(rongjiedus_list[0], CultureInfo.InvariantCulture);

        // Linear interpolation. With the pairs 35.7 at 0 and 36 at 20, a temperature of 10 gives
        // (35.7-36)/(0-20)*(10-0)+35.7 = 35.85.
        y = (float.Parse(rongjiedus_list[i_start - 1], CultureInfo.InvariantCulture) - float.Parse(rongjiedus_list[i_end - 1], CultureInfo.InvariantCulture)) / (float.Parse(rongjiedus_list[i_start], CultureInfo.InvariantCulture) - float.Parse(rongjiedus_list[i_end], CultureInfo.InvariantCulture)) * (a - float.Parse(rongjiedus_list[i_start], CultureInfo.InvariantCulture)) + float.Parse(rongjiedus_list[i_start - 1], CultureInfo.InvariantCulture);
        return y;
    }
}
