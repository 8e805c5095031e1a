/*
 * Moves a named species between ChemContainer objects and handles container overflow.
 * SendYPBySymbol shifts moles and smoke moles, mixes temperatures by mass, refreshes both
 * containers and calls DealYiChu on the destination. DealYiChu then passes excess liquid and solid
 * to SendYaoPin with no destination. RGB2HSL is a standalone colour conversion.
 */
using System;
using UnityEngine;

public partial class LabRongQi:MonoBehaviour
{
	//处理容器的多余溶质和溶剂
	public int DealYiChu(LabObjectChem labObj)
    {
        // Returns bit flags: 1 for liquid overflow, 2 for solid overflow, 3 for both.
        int re = 0;
        // Capacities are scaled by 1,000,000 before being compared with liquidV and solidV; maxSV
        // falls back to the liquid capacity when fMaxSolidV is zero.
        var maxV=labObj.chemContainer.fMaxV*1000000;
        float maxSV = maxV;
        if(labObj.chemContainer.fMaxSolidV!=0)
             maxSV = labObj.chemContainer.fMaxSolidV*1000000;
        if (labObj.labRongQi.liquidV > maxV-0.01f)
        {
            // Example: maxV 100, all_yeti_tiji 120 and all_guti_tiji 0 give re1 = -2000 and re2 =
            // -100, so tianJia = 20.0101, the 20 above capacity plus a small margin.
            float re1= (maxV - labObj.chemContainer.all_yeti_tiji)* maxV - labObj.chemContainer.all_guti_tiji* labObj.chemContainer.all_yeti_tiji ;
            float re2 = -maxV - labObj.chemContainer.all_guti_tiji;
            float tianJia = re1 / re2+0.0101f;
            if (tianJia > 0)
            {
                SendYaoPin("VA", labObj.chemContainer, null, tianJia);
                re = 1;
                Debug.Log(labObj.name+"液体多余，"+tianJia);
            }
        }
        if (labObj.labRongQi.solidV > maxSV - 0.01f)
        {
            // Example: solidV 50 and maxSV 40 give chuV 10.0101, and half of that, 5.005, is
            // passed to SendYaoPin.
            float chuV = labObj.labRongQi.solidV - maxSV+0.0101f;
            if (chuV > 0)
            {
                SendYaoPin("mA", labObj.chemContainer, null, chuV/2);
                re += 2;
                Debug.Log("固体多余，"+chuV);
            }
        }
        return re;
    }
	//RGB颜色转换为HSL
    private static void RGB2HSL(Color AColor, out float H, out float S, out float L)
    {
        H = 0;
        S = 0;
        L = 0;
        float r = AColor.r;
        float g = AColor.g;
        float b = AColor.b;
        float min = Mathf.Min(r, Mathf.Min(g, b));
        float max = Mathf.Max(r, Mathf.Max(g, b));
        float del = max - min;
        L = (max + min) / 2f;
        // Equal channels (a grey) have no hue or saturation, so only L is set.
        if (del == 0)
        {
            H = 0;
            S = 0;
            return;
        }
        if (L < 0.5)
            S = del / (max + min);
        else
            S = del / (2f - max - min);
        // Example: pure red (1,0,0) gives L 0.5, S 1 and delG = delB = 0.667, so H = 0; H ends as
        // a fraction of a turn in [0,1].
        float delR = ((max - r) / 6f + del / 2f) / del;
        float delG = ((max - g) / 6f + del / 2f) / del;
        float delB = ((max - b) / 6f + del / 2f) / del;
        if (r == max)
            H = delB - delG;
        else if (g == max)
            H = 1f / 3f + delR - delB;
        else if (b == max)
            H = 2f / 3f + delG - delR;
        if (H < 0)
            H += 1;
        if (H > 1)
            H -= 1;
    }
	//发送溶质分子
    public static int SendYPBySymbol(string symbol, ChemContainer from, ChemContainer to, float mol,bool isUpdateFrom=true)
    {
        // A negative mol is only logged; the transfer still runs.
        if (mol < 0)
        {
            Debug.LogError("发送的mol小于0");
        }
        float sendMol = 0;
        float sendSmoke = 0;
        int pack = 0;
        for (; pack < from.yp.Count; pack++)
        {
            if (from.yp[pack].symbol == symbol)
                break;
        }
        // Returns -1 when the source lacks the symbol; otherwise moved moles are capped at the
        // source's amount, and moved smoke is capped at both sendMol and the source's smoke.
        if (pack == from.yp.Count)
            return -1;
        if (mol < from.yp_mol[pack])
            sendMol = mol;
        else
            sendMol = from.yp_mol[pack];
        from.yp_mol[pack] -= sendMol;
        if (from.smoke_mol[pack] > sendMol)
            sendSmoke = sendMol;
        else
            sendSmoke = from.smoke_mol[pack];
        from.smoke_mol[pack] -= sendSmoke;
        int toPack = 0;
        for (; toPack < to.yp.Count; toPack++)
        {
            if (from.yp[pack].symbol == to.yp[toPack].symbol)
                break;
        }
        // A new species is appended and its slots are zeroed by index, so every parallel array
        // must already have an entry there; toPack then equals that index. The reaction flag is
        // set for a new species or one rising from zero moles.
        if (toPack == to.yp.Count)
        {
            to.isAutoFanYingNeedUpdate = true;
            to.yp.Add(from.yp[pack]);
            int last = to.yp.Count - 1;
            to.yp_mol[last] = 0;
            to.yp_zhiliang[last] = 0;
            to.yp_tiji[last] = 0;
            to.yp_zhiliang_bl[last] = string.Empty;
            to.yp_mol_bl[last] = string.Empty;
            to.chendian_mol[last] = 0;
            to.chendian_mol_add[last] = 0;
            to.chendian_mol_reduce[last] = 0;
            to.smoke_mol[last] = 0;
            to.smoke_mol_add[last] = 0;
            to.smoke_mol_reduce[last] = 0;
        }
        else if (to.yp_mol[toPack] == 0 && sendMol > 0)
        {
            to.isAutoFanYingNeedUpdate = true;
        }
        to.yp_mol[toPack] += sendMol;
        to.smoke_mol[toPack] += sendSmoke;
        // Temperature becomes a mass-weighted mean, with the container counted as mass/4*1000, or
        // 0.1 if that is not positive. Example: 10 at 80 into 30 at 20 gives 35.
        float toMass = to.labObj.mass / 4f * 1000f;
        if (toMass <= 0)
        {
            Debug.LogError("容器质量小于等于0");
            toMass = 0.1f;
        }
        float fromMass = from.yp[pack].fenziliang * sendMol;
        float toAllMass = toMass + to.all_zhi_liang;
        to.wendu = (fromMass * from.wendu + toAllMass * to.wendu) / (fromMass + toAllMass);
        // isUpdateFrom false skips refreshing the source; the destination is refreshed with
        // UpdateChemContainer_Sub before DealYiChu checks its volumes, then fully updated.
        if (isUpdateFrom)
            UpdateChemContainer(from, 0f);
        UpdateChemContainer_Sub(to);
        to.labObj.labRongQi.DealYiChu(to.labObj);
        UpdateChemContainer(to, 0f);
        return toPack;
    }

}
