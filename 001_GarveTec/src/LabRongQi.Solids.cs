/*
 * Turns the solid contents of a ChemContainer into drawable meshes for a LabRongQi. MixGuTi sorts
 * the container's yp entries by their wutai text. It blends one group into a single powder layer
 * and lists the other group as granule entries ordered by volume, storing both in the solidFM and
 * solidKL fields. DrawSolid calls MixGuTi and compares the results with the old* snapshot fields.
 * It rebuilds meshes only when something changed or isReDrawAll is set, taking the layer height
 * from the HVStep volume table and the sideways offset from the QDSolidStep tilt table.
 */
using System;
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
    //mix guti only color
    public static Color MixGuTi_Only_Color(ChemContainer chemContainer)
    {
        // Blends the colors of entries whose wutai starts with the string for 24120. Each entry is
        // weighted by yp_tiji times (0.9415687 minus its HSV value), so darker colors count more.
        // For two entries of volume 1 with values 0.9 and 0.4, the weights are 0.0416 and 0.5416,
        // giving shares of about 7% and 93%. This static blend touches no instance state.
        Color fmColl = new Color();
        int numYouSe = 0;
        float[] fTiJi = new float[300];
        float[] fR = new float[300];
        float[] fG = new float[300];
        float[] fB = new float[300];
        float mixR = 0f, mixG = 0f, mixB = 0f;
        float tempPsH = 0f, tempPsS = 0f, tempPsV = 0f, sumPsV = 0f;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // Only entries whose state text starts with hidden string 24120 are mixed; the prefix
            // match also takes longer state strings, unlike the exact match in MixGuTi.
            if (chemContainer.yp[i].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120)))
            {
                fR[numYouSe] = chemContainer.yp[i].color_R;
                fG[numYouSe] = chemContainer.yp[i].color_G;
                fB[numYouSe] = chemContainer.yp[i].color_B;
                Color.RGBToHSV(new Color(fR[numYouSe], fG[numYouSe], fB[numYouSe]), out tempPsH, out tempPsS, out tempPsV);
                // An entry brighter than 0.9415687 gets a negative weight and pulls the mix away
                // from its own color.
                fTiJi[numYouSe] = chemContainer.yp_tiji[i] * (0.9415687f - tempPsV);
                sumPsV += fTiJi[numYouSe];
                numYouSe++;
            }
        }
        for (int i = 0; i < numYouSe; i++)
        {
            // With no matching entries this loop is skipped and the result is black at alpha 0.5.
            float weight = fTiJi[i] / sumPsV;
            mixR += fR[i] * weight;
            mixG += fG[i] * weight;
            mixB += fB[i] * weight;
        }
        fmColl = new Color(mixR, mixG, mixB, 0.5f);
        return fmColl;
    }

    /// <summary>
    /// Fills solidFMColor and solidFMTiJi from entries whose wutai equals the string for 24120. It
    /// then fills solidKLIndex, solidKLTiJi, solidKLSymbol and solidKLCount from entries whose
    /// wutai equals the string for 24100. DrawSolid reads all of these right after calling it.
    /// </summary>
    public void MixGuTi(ChemContainer chemContainer)
    {
        int numYouSe = 0;
        int numSolid = 0;
        float[] fR = new float[300];
        float[] fG = new float[300];
        float[] fB = new float[300];
        float sumSolidMix = 0f;
        bool isSolidKLNewAdd;
        bool isSelected;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            // The first pass only collects colors and the total volume, because every share in the
            // second pass needs that total.
            if (chemContainer.yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
            {
                fR[numYouSe] = chemContainer.yp[i].color_R;
                fG[numYouSe] = chemContainer.yp[i].color_G;
                fB[numYouSe] = chemContainer.yp[i].color_B;
                sumSolidMix += chemContainer.yp_tiji[i];
                numYouSe++;
            }
        }
        float mixR = 0, mixG = 0, mixB = 0;
        numYouSe = 0;
        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
            {
                // Each color counts by its share of the total volume. numYouSe restarts at 0 so it
                // walks fR, fG and fB in the order the first pass filled them.
                mixR += fR[numYouSe] * chemContainer.yp_tiji[i] / sumSolidMix;
                mixG += fG[numYouSe] * chemContainer.yp_tiji[i] / sumSolidMix;
                mixB += fB[numYouSe] * chemContainer.yp_tiji[i] / sumSolidMix;
                numYouSe++;
            }
        }
        solidFMColor = new Color(mixR, mixG, mixB, 1f);
        // Volumes are stored doubled, the same scale DrawSolid uses for solidV, so solidFMTiJi /
        // solidV is the powder's share of all solids.
        solidFMTiJi = sumSolidMix * 2;

        // numSolid only bounds the selection rounds below, and each round picks at most one entry.
        for (int i = 0; i < chemContainer.yp.Count; i++)
            if (chemContainer.yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24100))
                numSolid++;
        solidKLCount = 0;
        // Each round takes the unpicked granule entry with the largest doubled volume. Because the
        // compare is strict and starts from 0, ties go to the lower index and entries with zero or
        // negative volume are never picked. For granule volumes 0.3, 0.5 and 0 there are three
        // rounds: they pick 0.5 (stored 1.0), then 0.3 (stored 0.6), then nothing, leaving
        // solidKLCount at 2.
        for (int iKL = 0; iKL < numSolid; iKL++)
        {
            solidKLTiJi[solidKLCount] = 0;
            isSolidKLNewAdd = false;
            for (int i = 0; i < chemContainer.yp.Count; i++)
            {
                if (chemContainer.yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24100))
                {
                    isSelected = false;
                    for (int j = 0; j < solidKLCount; j++)
                        if (solidKLIndex[j] == i)
                            isSelected = true;
                    // Compared on the same doubled scale as the value already stored.
                    if (!isSelected && chemContainer.yp_tiji[i] * 2 > solidKLTiJi[solidKLCount])
                    {
                        solidKLTiJi[solidKLCount] = chemContainer.yp_tiji[i] * 2;
                        solidKLIndex[solidKLCount] = i;
                        isSolidKLNewAdd = true;
                    }
                }
            }
            // A round that found nothing leaves solidKLCount unchanged, so its zeroed slot is
            // reused.
            if (isSolidKLNewAdd)
                solidKLCount++;
        }
        // Runs to solidKLCount, so it reads an index only for granule entries that were picked.
        for (int i = 0; i < solidKLCount; i++)
            solidKLSymbol[i] = chemContainer.yp[solidKLIndex[i]].symbol;
    }


    /// <summary>
    /// Rebuilds the powder mesh in gmeSolidFM and one granule mesh per picked entry in gmeSolidKL,
    /// using deg as the tilt. iType is passed through to LabMesh.UpdateSolidMesh.
    /// </summary>
    public void DrawSolid(ChemContainer chemContainer, ref GameObject gmeSolidFM, ref GameObject[] gmeSolidKL, float deg, int iType)
    {
        float tiJi = 0f;
        Material newMaterial;
        Mesh mesh = null, meshSolidKL = null;
        float Dh = 0f;
        float xPianYi = 0f;
        solidV = chemContainer.all_guti_tiji * 2f;
        MixGuTi(chemContainer);
        // Any of these sets isReDrawSolid: a change in total volume, in powder volume, in powder
        // color beyond 0.01 per channel, or in the picked granules.
        if (Mathf.Abs(oldSolidV - solidV) > 0.00001f)
            isReDrawSolid = true;
        else if (Mathf.Abs(oldSolidFMTiJi - solidFMTiJi) > 0.00001f)
            isReDrawSolid = true;
        else if (Mathf.Abs(solidFMColor.r - oldSolidFMColor.r) > 0.01f ||
        Mathf.Abs(solidFMColor.g - oldSolidFMColor.g) > 0.01f ||
        Mathf.Abs(solidFMColor.b - oldSolidFMColor.b) > 0.01f ||
        Mathf.Abs(solidFMColor.a - oldSolidFMColor.a) > 0.01f)
            isReDrawSolid = true;
        else if (oldSolidKLCount != solidKLCount)
            isReDrawSolid = true;
        else
        {
            for (int i = 0; i < solidKLCount; i++)
                if (oldSolidKLIndex[i] != solidKLIndex[i] || oldSolidKLSymbol[i] != solidKLSymbol[i]
                    || Mathf.Abs(oldSolidKLTiJi[i] - solidKLTiJi[i]) > 0.00001f)
                {
                    isReDrawSolid = true;
                    break;
                }
        }
        if (!isReDrawAll && !isReDrawSolid)
            return;
        // The snapshot is taken before drawing, so the empty case below also updates it.
        isReDrawSolid = false;
        oldSolidV = solidV;
        oldSolidFMTiJi = solidFMTiJi;
        oldSolidFMColor = solidFMColor;
        oldSolidKLCount = solidKLCount;
        for (int i = 0; i < solidKLCount; i++)
        {
            oldSolidKLIndex[i] = solidKLIndex[i];
            oldSolidKLSymbol[i] = solidKLSymbol[i];
            oldSolidKLTiJi[i] = solidKLTiJi[i];
        }

        // An empty container clears every mesh in gmeSolidKL, not only the picked ones.
        if (solidV < 0.0000000001f)
        {
            gmeSolidFM.GetComponent<MeshFilter>().mesh = null;
            for (int i = 0; i < gmeSolidKL.Length; i++)
                gmeSolidKL[i].GetComponent<MeshFilter>().mesh = null;
            return;
        }

        // HVStep rows pair a height (column 0) with a volume (column 1). At or above the last
        // volume the top height is used; otherwise the height is interpolated linearly in the
        // bracketing segment. With heights 0.01 and 0.02 at volumes 10 and 20, solidV 15 gives
        // 0.015 before HVStep[0, 0] is subtracted. Below the first volume no segment matches and
        // Dh stays 0.
        if (solidV >= HVStep[HVCount - 1, 1])
            Dh = HVStep[HVCount - 1, 0] - HRStep[0, 0];
        else
        {
            for (int i = 0; i < HVCount - 1; i++)
            {
                if (solidV >= HVStep[i, 1] && solidV < HVStep[i + 1, 1])
                {
                    Dh = HVStep[i, 0] + (1f - (HVStep[i + 1, 1] - solidV) / (HVStep[i + 1, 1] - HVStep[i, 1])) * (HVStep[i + 1, 0] - HVStep[i, 0]);
                    Dh = Dh - HVStep[0, 0];
                    break;
                }
            }
            // xPianYi is interpolated the same way from the tilt table, with 0.001 slack at each
            // end, and saved in psSolidQiPaoXPianYi. This only runs below the top volume; at or
            // above it xPianYi stays 0.
            for (int i = 0; i < QDSolidCount - 1; i++)
            {
                if (deg >= QDSolidStep[i, 0] - 0.001f && deg < QDSolidStep[i + 1, 0] + 0.001f)
                {
                    xPianYi = QDSolidStep[i, 1] + (1f - (QDSolidStep[i + 1, 0] - deg) / (QDSolidStep[i + 1, 0] - QDSolidStep[i, 0])) * (QDSolidStep[i + 1, 1] - QDSolidStep[i, 1]);
                    psSolidQiPaoXPianYi = xPianYi;
                    break;
                }
            }
        }

        tiJi = 0f;
        // Dj is the powder's share of all solid volume. Below one half, Dp rises linearly from
        // -0.005 to 0, so Dj 0.25 gives -0.0025; from one half up Dp is 0.
        float Dj = solidFMTiJi / solidV, Dp = 0f;
        if (Dj < 0.5f)
            Dp = Dj * 0.005f / 0.5f - 0.005f;
        fInitHeight = Dh;
        gmeSolidFM.transform.localPosition = new Vector3(0f, HRStep[0, 0] - 0.0001f, 0f);
        LabMesh.CreatSolidMesh(ref initSolidMeshFM, HRCount, HRStep, fInitHeight, 6f, 0.00075f,
            randomIndexFM, true, true, true, SQXb2);
        // Dp under -0.0049 means a powder share under 0.01, and the powder mesh is cleared instead
        // of drawn.
        if (Dp < -0.0049f)
        {
            gmeSolidFM.GetComponent<MeshFilter>().mesh = null;
        }
        else
        {
            newMaterial = gmeSolidFM.GetComponent<MeshRenderer>().material;
            newMaterial.color = solidFMColor;
            // fInitHeight equals Dh here, so the offset term is zero and only xPianYi and the
            // 0.0001 drop move the layer.
            gmeSolidFM.transform.localPosition = new Vector3(xPianYi, HRStep[0, 0] - (fInitHeight - Dh) - 0.0001f, 0f);
            mesh = gmeSolidFM.GetComponent<MeshFilter>().mesh;
            if (mesh == null)
                mesh = new Mesh();
            LabMesh.UpdateSolidMesh(ref tiJi, ref mesh, initSolidMeshFM, HRCount, HRStep, fInitHeight, Dh, 6f, 0.00075f
            , 1.5f,//0.115f/0.23f*1.5f
            Dp, true, true, true, xPianYi, isQingDao, SQXb2, iType);
        }

        for (int i = 0; i < solidKLCount; i++)
        {
            // Granules use the same share rule on a 0.0033 scale, so a granule is hidden when its
            // share of solidV is under about 0.015.
            float Dj2 = solidKLTiJi[i] / solidV, Dp2 = 0f;
            if (Dj2 < 0.5f)
                Dp2 = Dj2 * 0.0033f / 0.5f - 0.0033f;
            fInitHeight = Dh;
            gmeSolidKL[i].transform.localPosition = new Vector3(0f, HRStep[0, 0], 0f);
            LabMesh.CreatSolidMesh(ref initSolidMeshKL[i], HRCount, HRStep, fInitHeight, 6f, 0.005f,
                randomIndexKL[i], true, true, true, SQXb2);
            if (Dp2 < -0.0032f)
            {
                gmeSolidKL[i].GetComponent<MeshFilter>().mesh = null;
            }
            else
            {
                // Each granule's material is loaded from Resources by name: the string for 70952
                // as prefix, followed by the entry's material field.
                newMaterial = (Material)Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(70952) + chemContainer.yp[solidKLIndex[i]].material);
                gmeSolidKL[i].GetComponent<MeshRenderer>().material = newMaterial;
                gmeSolidKL[i].transform.localPosition = new Vector3(xPianYi, HRStep[0, 0] - (fInitHeight - Dh), 0f);
                meshSolidKL = gmeSolidKL[i].GetComponent<MeshFilter>().mesh;
                if (meshSolidKL == null)
                    meshSolidKL = new Mesh();
                LabMesh.UpdateSolidMesh(ref tiJi, ref meshSolidKL, initSolidMeshKL[i], HRCount, HRStep, fInitHeight, Dh, 6f,
                    0.005f, 1.5f, Dp2, true, true, true, xPianYi, isQingDao, SQXb2, iType);
            }
        }
        // tiJi is passed by ref to every UpdateSolidMesh call above, and its value after the last
        // call is kept in psSolidQiPaoR.
        psSolidQiPaoR = tiJi;
        if (isNeedInitSolid)
            isNeedInitSolid = false;
    }
}
