/*
 * Renders a container's liquid and gas as meshes cut from one source mesh by a tilted plane,
 * tinting each by mixing the colours of the contents. DrawLiquid works out the effective liquid
 * volume, mixes the liquid colour through MixYeTi, maps volume to a surface height or pour angle
 * through the HVStep and QDStep tables, and stores the resulting plane in cutPlanePosition.
 * DrawGas then mixes the gas colour through MixQiTi and cuts the other side of the mesh just above
 * that same plane, so it needs DrawLiquid to have run first. The shared old* fields and
 * isRedrawGas let both methods skip rebuilding when nothing changed by more than 0.01.
 */
using System;
using System.Runtime.CompilerServices;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public partial class LabRongQi : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public float DrawLiquid(ChemContainer chemContainer, ref GameObject gmeLiquidMesh, bool isQingDao,
        bool isForceDeg, float forceDeg)
    {
        // A forced angle is the fallback result even when nothing is drawn.
        float returnDeg = 0;
        if (isForceDeg)
        {
            returnDeg = forceDeg;
        }

        if (gmeLiquidMesh == null)
        {
            return returnDeg;
        }

        // Solids raise the level in proportion to how full the liquid already is. For example, 40
        // of liquid and 10 of solid in a container whose last HVStep volume is 100 gives 40 + 10 ×
        // 0.4 = 44.
        liquidV = chemContainer.all_yeti_tiji + chemContainer.all_guti_tiji * (chemContainer.all_yeti_tiji / HVStep[HVCount - 1, 1]);
        chemContainer.liquidV = liquidV;
        MixYeTi(chemContainer);

        // Rebuilding is skipped unless a full redraw is requested or the volume or a colour
        // channel moved by more than 0.01.
        if (!(isReDrawAll || Mathf.Abs(liquidV - oldLiquidV) > 0.01f || Mathf.Abs(liquidColor.r - oldLiquidColor.r) > 0.01f || Mathf.Abs(liquidColor.g - oldLiquidColor.g) > 0.01f || Mathf.Abs(liquidColor.b - oldLiquidColor.b) > 0.01f || Mathf.Abs(liquidColor.a - oldLiquidColor.a) > 0.01f))
        {
            if (isForceDeg)
            {
                return returnDeg;
            }

            return oldQingDaoDeg;
        }

        oldLiquidV = liquidV;
        oldLiquidColor = liquidColor;
        // Flags DrawGas to rebuild, because the gas cut follows the liquid plane that is about to
        // change.
        isRedrawGas = true;

        MeshFilter mf = gmeLiquidMesh.GetComponent<MeshFilter>();
        MeshRenderer mr = gmeLiquidMesh.GetComponent<MeshRenderer>();

        // With practically no liquid, the mesh is cleared and the plane is reset: to the top
        // height from the last HVStep row when isDaoZhi is set, otherwise to its initial position.
        if (liquidV < 0.001f)
        {
            mf.mesh = null;
            if (isDaoZhi)
            {
                cutPlanePosition = new Vector3(initCutPlanePosition.x, HVStep[HVCount - 1, 0], initCutPlanePosition.z);
            }
            else
            {
                cutPlanePosition = initCutPlanePosition;
            }

            if (!isQingDao)
            {
                return returnDeg;
            }

            return QDStep[0, 0];
        }

        float xPos = 0;
        float deg = 0;

        if (isForceDeg)
        {
            if (isDaoZhi)
            {
                // When isDaoZhi is set, the height is looked up by the empty volume rather than
                // the filled volume, since the liquid collects at the other end of the table.
                float emptyV = HVStep[HVCount - 1, 1] - liquidV;
                if (emptyV > HVStep[HVCount - 1, 1])
                {
                    liquidHeight = HVStep[HVCount - 1, 0];
                }
                else if (emptyV < HVStep[0, 1])
                {
                    liquidHeight = HVStep[0, 0];
                }
                else
                {
                    // Picks the HVStep interval holding emptyV and interpolates the height
                    // linearly. If no interval matches, liquidHeight keeps its earlier value.
                    for (int i = 0; i < HVCount - 1; i++)
                    {
                        if (emptyV >= HVStep[i, 1] && emptyV < HVStep[i + 1, 1])
                        {
                            liquidHeight = HVStep[i, 0] + (1f - (HVStep[i + 1, 1] - emptyV) / (HVStep[i + 1, 1] - HVStep[i, 1])) * (HVStep[i + 1, 0] - HVStep[i, 0]);
                            break;
                        }
                    }
                }

                mr.material.color = liquidColor;
                cutPlanePosition = new Vector3(xPos, liquidHeight, 0f);
                LabMesh.CreatCutMesh(1, -forceDeg + 0.01f, cutPlanePosition, initMesh, mf.mesh);
                return forceDeg;
            }

            if (liquidV > HVStep[HVCount - 1, 1])
            {
                liquidHeight = HVStep[HVCount - 1, 0];
            }
            else
            {
                for (int j = 0; j < HVCount - 1; j++)
                {
                    if (liquidV >= HVStep[j, 1] && liquidV < HVStep[j + 1, 1])
                    {
                        // Linear interpolation between rows, where column 1 is volume and column 0
                        // is height. For rows (height 0, volume 0) and (height 2, volume 10) with
                        // liquidV = 5, the fraction is 1 − 5/10 = 0.5, so the height is 1.
                        liquidHeight = HVStep[j, 0] + (1f - (HVStep[j + 1, 1] - liquidV) / (HVStep[j + 1, 1] - HVStep[j, 1])) * (HVStep[j + 1, 0] - HVStep[j, 0]);
                        break;
                    }
                }
            }

            mr.material.color = liquidColor;

            // Past ±90 degrees, the plane's height is mirrored from the top, and its x is shifted
            // by |qingDaoPoint.x| scaled by x. That scale runs from −1 when empty to 1 when full,
            // and is 0 at half capacity.
            if (forceDeg > 90f || forceDeg < -90f)
            {
                float x = (liquidV - HVStep[HVCount - 1, 1] * .5f) / (HVStep[HVCount - 1, 1] * .5f);
                float absX = Mathf.Abs(qingDaoPoint.x);
                if (forceDeg < -90f)
                {
                    cutPlanePosition = new Vector3(-absX * x, HVStep[HVCount - 1, 0] - liquidHeight, 0f);
                }
                else
                {
                    cutPlanePosition = new Vector3(absX * x, HVStep[HVCount - 1, 0] - liquidHeight, 0);
                }
            }
            else
            {
                cutPlanePosition = new Vector3(xPos, liquidHeight, 0f);
            }

            LabMesh.CreatCutMesh(1, -forceDeg, cutPlanePosition, initMesh, mf.mesh);
            return forceDeg;
        }

        //有倾倒角
        if (isQingDao)
        {
            // QDStep maps volume (column 1) to a pour angle (column 0). At or above its last
            // volume, the last angle is used.
            if (liquidV >= QDStep[QDCount - 1, 1])
            {
                deg = QDStep[QDCount - 1, 0];
            }
            else
            {
                for (int n = 0; n < QDCount - 1; n++)
                {
                    if (liquidV >= QDStep[n, 1] && liquidV < QDStep[n + 1, 1])
                    {
                        deg = QDStep[n, 0] + (1f - (QDStep[n + 1, 1] - liquidV) / (QDStep[n + 1, 1] - QDStep[n, 1])) * (QDStep[n + 1, 0] - QDStep[n, 0]);
                        break;
                    }
                }
            }

            mr.material.color = liquidColor;
            // When isQingDao is set, the plane pivots at qingDaoPoint instead of sitting at a
            // computed height.
            cutPlanePosition = new Vector3(qingDaoPoint.x, qingDaoPoint.y, 0f);
            LabMesh.CreatCutMesh(1, -deg, cutPlanePosition, initMesh, mf.mesh);
            return deg;
        }

        if (liquidV >= HVStep[HVCount - 1, 1])
        {
            liquidHeight = HVStep[HVCount - 1, 0];
        }
        else
        {
            for (int o = 0; o < HVCount - 1; o++)
            {
                if (liquidV >= HVStep[o, 1] && liquidV < HVStep[o + 1, 1])
                {
                    liquidHeight = HVStep[o, 0] + (1f - (HVStep[o + 1, 1] - liquidV) / (HVStep[o + 1, 1] - HVStep[o, 1])) * (HVStep[o + 1, 0] - HVStep[o, 0]);
                    break;
                }
            }
        }

        mr.material.color = liquidColor;
        cutPlanePosition = new Vector3(xPos, liquidHeight, 0f);
        LabMesh.CreatCutMesh(1, -deg, cutPlanePosition, initMesh, mf.mesh);
        return deg;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawGas(ChemContainer chemContainer, ref GameObject gmeGasMesh, float deg)
    {
        if (gmeGasMesh == null)
        {
            return;
        }

        // The gas colour is remixed on each call, but the mesh is rebuilt only when the liquid was
        // redrawn, a full redraw is requested or the colour moved.
        MixQiTi(chemContainer);

        if (!(isReDrawAll || isRedrawGas || Mathf.Abs(gasColor.r - oldGasColor.r) > 0.01f || Mathf.Abs(gasColor.g - oldGasColor.g) > 0.01f || Mathf.Abs(gasColor.b - oldGasColor.b) > 0.01f || Mathf.Abs(gasColor.a - oldGasColor.a) > 0.01f))
        {
            return;
        }

        oldGasColor = gasColor;
        isRedrawGas = false;

        MeshFilter mf = gmeGasMesh.GetComponent<MeshFilter>();
        MeshRenderer mr = gmeGasMesh.GetComponent<MeshRenderer>();

        mr.material.color = gasColor;

        // The gas reuses the liquid's cut plane, raised by 0.000001. For upright containers it
        // keeps side −1, the side opposite the liquid. When isDaoZhi is set, it keeps side 1.
        if (isDaoZhi)
        {
            LabMesh.CreatCutMesh(1, -deg, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh, mf.mesh);
        }
        else if (isQingDao)
        {
            LabMesh.CreatCutMesh(-1, -deg + 2, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh, mf.mesh);
        }
        else
        {
            LabMesh.CreatCutMesh(-1, -deg, cutPlanePosition + new Vector3(0, 0.000001f, 0), initMesh, mf.mesh);
        }
    }




    [MethodImpl(MethodImplOptions.NoInlining)]
    public void DrawGasYZBLG(ChemContainer chemContainer, ref GameObject gmeGasMesh)
    {
        // Unlike DrawGas, there is no null check here and no mesh is cut. Only the renderer's
        // visibility and colour follow the mixed gas colour.
        MixQiTi(chemContainer);

        if (!(isReDrawAll || isRedrawGas || Mathf.Abs(gasColor.r - oldGasColor.r) > 0.01f || Mathf.Abs(gasColor.g - oldGasColor.g) > 0.01f || Mathf.Abs(gasColor.b - oldGasColor.b) > 0.01f || Mathf.Abs(gasColor.a - oldGasColor.a) > 0.01f))
        {
            return;
        }

        oldGasColor = gasColor;
        isRedrawGas = false;

        MeshRenderer mr = gmeGasMesh.GetComponent<MeshRenderer>();

        // A nearly transparent gas hides the renderer entirely.
        if (gasColor.a > 0.001f)
        {
            mr.enabled = true;
        }
        else
        {
            mr.enabled = false;
        }

        mr.material.color = gasColor;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MixQiTi(ChemContainer chemContainer)
    {
        int count = 0;
        float allMol = 0;
        float allV = 0;
        // These buffers hold at most 300 coloured entries.
        float[] rs = new float[300];
        float[] gs = new float[300];
        float[] bs = new float[300];
        float[] m = new float[300];
        for (int j = 0; j < chemContainer.yp.Count; j++)
        {
            // Only entries whose wutai equals this looked-up value take part in the gas mix.
            if (chemContainer.yp[j].wutai != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23874))
                continue;

            allMol += chemContainer.yp_mol[j];

            // Near-white entries, with every channel at or above 0.99, add to allMol but not to
            // the tint, so they lower the alpha.
            if (chemContainer.yp[j].color_R >= 0.99f && chemContainer.yp[j].color_G >= 0.99f && chemContainer.yp[j].color_B >= 0.99f)
                continue;

            rs[count] = chemContainer.yp[j].color_R;
            gs[count] = chemContainer.yp[j].color_G;
            bs[count] = chemContainer.yp[j].color_B;
            m[count] = chemContainer.yp_mol[j];
            allV += chemContainer.yp_mol[j];
            count++;
        }

        float r = 0f;
        float g = 0f;
        float b = 0f;
        float a = 0f;

        for (int i = 0; i < count; i++)
        {
            // Each coloured entry's colour is weighted by its share of the coloured moles.
            float weight = m[i] / allV;
            r += rs[i] * weight;
            g += gs[i] * weight;
            b += bs[i] * weight;
        }

        // Opacity scales with the coloured fraction. For example, 2 coloured moles out of 4 give
        // 0.23 × 0.5 = 0.115. When there are no moles the gas is fully transparent.
        a = allMol > 0f ? 0.23f * allV / allMol : 0f;
        gasColor = new Color(r, g, b, a);
    }

    /// <summary>
    /// Sets liquidColor (and the container's YeTi_Color) from the liquid entries, in the way
    /// MixQiTi does for gases: each coloured liquid tints by its share of the coloured volume,
    /// while colourless ones (saturation 0, like water) count only toward the whole volume and
    /// so thin the tint. With no coloured liquid the liquid takes water's colour.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void MixYeTi(ChemContainer chemContainer)
    {
        float allV = 0f;
        float colourV = 0f;
        float r = 0f, g = 0f, b = 0f;
        for (int j = 0; j < chemContainer.yp.Count; j++)
        {
            if (chemContainer.yp[j].i_wutai != ChemCommon.WUTAI_YETI)
                continue;
            allV += chemContainer.yp_tiji[j];
            float h, sat, l;
            // Only the saturation is used. It is 0 exactly when the three channels are equal.
            RGB2HSL(new Color(chemContainer.yp[j].color_R, chemContainer.yp[j].color_G, chemContainer.yp[j].color_B), out h, out sat, out l);
            if (sat == 0f)
                continue;
            r += chemContainer.yp[j].color_R * chemContainer.yp_tiji[j];
            g += chemContainer.yp[j].color_G * chemContainer.yp_tiji[j];
            b += chemContainer.yp[j].color_B * chemContainer.yp_tiji[j];
            colourV += chemContainer.yp_tiji[j];
        }
        if (colourV > 0f)
            liquidColor = new Color(r / colourV, g / colourV, b / colourV, 0.3f + 0.7f * colourV / allV);
        else
            liquidColor = new Color(ChemCommon.water_color_r, ChemCommon.water_color_g, ChemCommon.water_color_b, 0.3f);
        // The mixed colour is also stored on the container, so other code can read it without
        // remixing.
        chemContainer.YeTi_Color = liquidColor;
    }
}
