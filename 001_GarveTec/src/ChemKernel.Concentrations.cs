/*
 * Fills fyw_nd with one value per reactant of a ChemFCS and scw_nd with one per product, using the
 * amounts held in a ChemContainer. It first sums the container's liquid, gas and solid volumes
 * from yp_tiji. Each listed species' yp_mol is then divided by the total for the phase its state
 * code selects and multiplied by 1000. Gas values are also scaled for pressure and temperature.
 * The method returns false if a needed phase total is effectively zero or any value's magnitude
 * exceeds 1e+20.
 */
using UnityEngine;
using System;

public static partial class ChemKernel
{
    /// <summary>
    /// Values are still written when the result is false, so callers should check it before using
    /// the arrays, which need at least reactantCount and productCount slots.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static bool fcs_nd(ChemContainer chemContainer, ChemFCS fcs, float[] fyw_nd, float[] scw_nd, int n)
    {
        bool ok = true;
        // Totals cover every species in the container, not only those named in fcs.
        float liquidVolume = 0f;
        float gasVolume = 0f;
        float solidVolume = 0f;

        for (int i = 0; i < chemContainer.yp.Count; i++)
        {
            if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
            {
                liquidVolume += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
            {
                // Gas volume is rebuilt from the amount and written back into yp_tiji before it is
                // summed; liquid and solid entries are used as stored.
                chemContainer.yp_tiji[i] = chemContainer.yp_mol[i] * Lab3D.standardV * 1000f;
                gasVolume += chemContainer.yp_tiji[i];
            }
            else if (chemContainer.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
            {
                solidVolume += chemContainer.yp_tiji[i];
            }
        }

        for (int i = 0; i < fcs.reactantCount; i++)
        {
            int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, fcs.strReactant[i]);
            // The state code comes from the name string, not from the container entry.
            string state = yp_biao_shi(fcs.strReactant[i]);
            if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62654) || state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62772) || state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62784))
            {
                // Below 1e-20 the phase counts as empty: the value becomes 0 and ok becomes false,
                // which avoids dividing by zero.
                if (liquidVolume < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    ok = false;
                }
                else
                {
                    // Example: 0.002 mol in a liquid total of 20 gives 0.002 / 20 * 1000 = 0.1.
                    fyw_nd[i] = chemContainer.yp_mol[index] / liquidVolume * 1000f;
                }
            }
            else if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25702))
            {
                if (gasVolume < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    ok = false;
                }
                else
                {
                    fyw_nd[i] = chemContainer.yp_mol[index] / gasVolume * 1000f;
                }

                // Non-free objects scale by their own pressure over standardAP and by standardT
                // over their own wenduK. For example, fPa at twice standardAP with wenduK equal to
                // standardT doubles the value.
                if (!chemContainer.labObj.isFreeObject)
                {
                    fyw_nd[i] = fyw_nd[i] * chemContainer.fPa / Lab3D.standardAP * Lab3D.standardT / chemContainer.wenduK;
                }
                else if (chemContainer.labObj.parentName != string.Empty)
                {
                    fyw_nd[i] = fyw_nd[i] * chemContainer.parentLabObj.chemContainer.fPa / Lab3D.standardAP * Lab3D.environmentT / chemContainer.parentLabObj.chemContainer.wenduK;
                }
            }
            else if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25714))
            {
                if (solidVolume < 1e-20f)
                {
                    fyw_nd[i] = 0f;
                    ok = false;
                }
                else
                {
                    fyw_nd[i] = chemContainer.yp_mol[index] / solidVolume * 1000f;
                }
            }

            // If the state code matched no branch, fyw_nd[i] still holds what the caller passed
            // in, and that value is what this tests.
            if (System.Math.Abs(fyw_nd[i]) > 1e+20f)
            {
                ok = false;
            }
        }

        for (int i = 0; i < fcs.productCount; i++)
        {
            int index = ChemCommon.ypname_to_index_in_ChemContainer(chemContainer, fcs.strProduct[i]);
            // A product absent from the container gets 0 without changing ok.
            if (index == -1)
            {
                scw_nd[i] = 0f;
            }
            else
            {
                string state = yp_biao_shi(fcs.strProduct[i]);
                // In the liquid branch, products accept one more state code than reactants do.
                if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62654) || state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62796) || state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62772) || state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62784))
                {
                    if (liquidVolume < 1e-20f)
                    {
                        scw_nd[i] = 0f;
                        ok = false;
                    }
                    else
                    {
                        scw_nd[i] = chemContainer.yp_mol[index] / liquidVolume * 1000f;
                    }
                }
                else if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25702))
                {
                    if (gasVolume < 1e-20f)
                    {
                        scw_nd[i] = 0f;
                        ok = false;
                    }
                    else
                    {
                        scw_nd[i] = chemContainer.yp_mol[index] / gasVolume * 1000f;
                    }

                    if (!chemContainer.labObj.isFreeObject)
                    {
                        scw_nd[i] = scw_nd[i] * chemContainer.fPa / Lab3D.standardAP * Lab3D.standardT / chemContainer.wenduK;
                    }
                    else if (chemContainer.labObj.parentName != string.Empty)
                    {
                        scw_nd[i] = scw_nd[i] * chemContainer.parentLabObj.chemContainer.fPa / Lab3D.standardAP * Lab3D.environmentT / chemContainer.parentLabObj.chemContainer.wenduK;
                    }
                }
                else if (state == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25714))
                {
                    if (solidVolume < 1e-20f)
                    {
                        scw_nd[i] = 0f;
                        ok = false;
                    }
                    else
                    {
                        scw_nd[i] = chemContainer.yp_mol[index] / solidVolume * 1000f;
                    }
                }
            }

            if (System.Math.Abs(scw_nd[i]) > 1e+20f)
            {
                ok = false;
            }
        }

        return ok;
    }
}
