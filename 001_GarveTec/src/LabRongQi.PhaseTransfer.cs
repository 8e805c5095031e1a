/*
 * Moves part of one phase of a container's substances into another container, or removes it when
 * the target is null. The requested millilitres become a fraction of the source's total volume for
 * that phase. Each matching substance's moles, plus its precipitate and smoke moles for one state,
 * are moved by that same fraction. The target's temperature is mixed by mass. Both containers'
 * derived masses and volumes are then recomputed, and the target's totals are refreshed before
 * DealYiChu and UpdateChemContainer run on it.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class LabRongQi : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void SendYaoPin(string sendType, ChemContainer from, ChemContainer to, float ml)
	{
		if (ml < 0f)
		{
			UnityEngine.Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71480));
		}
		// Each of the three send types picks one phase total as the denominator, so 5 ml from a 20
		// ml phase gives ratio 0.25. An unmatched send type leaves ratio at 0, so nothing moves.
		// Requests larger than the phase total are capped at 1.
		float ratio = 0f;
		if (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132))
		{
			if (ml > from.all_yeti_tiji)
			{
				ratio = 1f;
			}
			else
			{
				ratio = ml / from.all_yeti_tiji;
			}
		}
		else if (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39554))
		{
			if (ml > from.all_guti_tiji)
			{
				ratio = 1f;
			}
			else
			{
				ratio = ml / from.all_guti_tiji;
			}
		}
		else if (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62266))
		{
			if (ml > from.all_qiti_tiji)
			{
				ratio = 1f;
			}
			else
			{
				ratio = ml / from.all_qiti_tiji;
			}
		}
		for (int i = 0; i < from.yp.Count; i++)
		{
			string wutai = from.yp[i].wutai;
			// The first send type matches five listed state values exactly, while the other two
			// match by state prefix.
			bool send = (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132) && (wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882) || wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890) || wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898) || wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858) || wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(71496)))
				|| (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39554) && wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120)))
				|| (sendType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(62266) && wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23874)));
			if (!send)
			{
				continue;
			}
			// The fraction is applied to moles rather than volume, so 0.8 mol at ratio 0.25 moves
			// 0.2 mol.
			float mol = from.yp_mol[i] * ratio;
			if (to != null)
			{
				// Finds an existing target entry with the same symbol and the same state; index
				// ends at to.yp.Count when none exists.
				int index = 0;
				while (index < to.yp.Count)
				{
					if (from.yp[i].symbol == to.yp[index].symbol && from.yp[i].wutai == to.yp[index].wutai)
					{
						break;
					}
					index++;
				}
				if (index == to.yp.Count)
				{
					to.isAutoFanYingNeedUpdate = true;
					// The per-substance arrays are indexed by position in yp, so the new slot is
					// zeroed before the += below adds to it.
					to.yp.Add(from.yp[i]);
					to.yp_mol[to.yp.Count - 1] = 0f;
					to.yp_zhiliang[to.yp.Count - 1] = 0f;
					to.yp_tiji[to.yp.Count - 1] = 0f;
					to.yp_zhiliang_bl[to.yp.Count - 1] = string.Empty;
					to.yp_mol_bl[to.yp.Count - 1] = string.Empty;
					to.chendian_mol[to.yp.Count - 1] = 0f;
					to.chendian_mol_add[to.yp.Count - 1] = 0f;
					to.chendian_mol_reduce[to.yp.Count - 1] = 0f;
					to.smoke_mol[to.yp.Count - 1] = 0f;
					to.smoke_mol_add[to.yp.Count - 1] = 0f;
					to.smoke_mol_reduce[to.yp.Count - 1] = 0f;
				}
				else if (to.yp_mol[index] == 0f && !to.bUpdated[index] && mol > 0f)
				{
					to.isAutoFanYingNeedUpdate = true;
					to.bUpdated[index] = true;
				}
				to.yp_mol[index] += mol;
				if (to.yp[index].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
				{
					to.chendian_mol[index] += from.chendian_mol[i] * ratio;
					to.chendian_mol_add[index] += from.chendian_mol[i] * ratio;
					to.smoke_mol[index] += from.smoke_mol[i] * ratio;
				}
				// A container mass of 0.2 gives 0.2 / 4 * 1000 = 50, which is used as the
				// container's own thermal mass in the mix below.
				float capacity = to.labObj.mass / 4f * 1000f;
				if (capacity <= 0f)
				{
					UnityEngine.Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60832));
					capacity = 0.1f;
				}
				float addedMass = from.yp[i].fenziliang * mol;
				float targetMass = capacity + to.all_zhi_liang;
				// Mass-weighted average: 10 g at 80 degrees into 50 + 30 g at 20 degrees gives
				// (800 + 1600) / 90 ≈ 26.7 degrees.
				to.wendu = (addedMass * from.wendu + targetMass * to.wendu) / (addedMass + targetMass);
			}
			from.yp_mol[i] -= mol;
			// Smoke and precipitate are reduced by the same ratio as moles, so the source keeps
			// its proportions.
			from.smoke_mol[i] -= from.smoke_mol[i] * ratio;
			if (from.yp[i].wutai == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120))
			{
				if (from.chendian_mol[i] > 1e-10f)
				{
					from.chendian_mol_reduce[i] += mol;
				}
				from.chendian_mol[i] -= from.chendian_mol[i] * ratio;
				if (from.chendian_mol[i] < 0f)
				{
					from.chendian_mol[i] = 0f;
				}
				// Resetting psLeftTime whenever this state is drawn from restarts the source's
				// timer.
				from.psLeftTime = 0f;
			}
		}
		if (from != null)
		{
			UpdateChemContainer(from, 0f);
		}
		if (to != null)
		{
			UpdateChemContainer_Sub(to);
			to.labObj.labRongQi.DealYiChu(to.labObj);
			UpdateChemContainer(to, 0f);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static void UpdateChemContainer_Sub(object chemContainer)
	{
		// Every total is zeroed and then rebuilt from moles in the loop, so repeated calls give
		// the same result.
		ChemContainer container = chemContainer as ChemContainer;
		container.all_yeti_tiji = 0f;
		container.all_guti_tiji = 0f;
		container.all_qiti_tiji = 0f;
		container.all_qiti_mol = 0f;
		container.all_zhi_liang = 0f;
		if (container.sonLabObj != null)
		{
			UpdateChemContainer(container.sonLabObj.chemContainer, 0f);
		}
		for (int i = 0; i < container.yp.Count; i++)
		{
			container.yp_zhiliang[i] = container.yp_mol[i] * container.yp[i].fenziliang;
			container.all_zhi_liang += container.yp_zhiliang[i];
			container.yp_tiji[i] = 0f;
			if (container.yp[i].i_wutai == ChemCommon.WUTAI_YETI)
			{
				container.yp_tiji[i] = container.yp_zhiliang[i] / container.yp[i].midu;
				container.all_yeti_tiji += container.yp_tiji[i];
			}
			else if (container.yp[i].i_wutai == ChemCommon.WUTAI_GUTI)
			{
				// Precipitate and smoke moles are left out of a solid's volume, and a negative
				// result is clamped to 0.
				container.yp_tiji[i] = (container.yp_zhiliang[i] - (container.chendian_mol[i] + container.smoke_mol[i]) * container.yp[i].fenziliang) / container.yp[i].midu;
				if (container.yp_tiji[i] < 0f)
				{
					container.yp_tiji[i] = 0f;
				}
				container.all_guti_tiji += container.yp_tiji[i];
			}
			else if (container.yp[i].i_wutai == ChemCommon.WUTAI_QITI)
			{
				container.all_qiti_mol += container.yp_mol[i];
				// Gas volume comes from moles times Lab3D.standardV scaled by 1000, independent of
				// density.
				container.yp_tiji[i] = container.yp_mol[i] * Lab3D.standardV * 1000f;
				container.all_qiti_tiji += container.yp_tiji[i];
			}
		}
		container.labObj.labRongQi.solidV = container.all_guti_tiji * 2f;
		// Solids add to the liquid level in proportion to the liquid's share of fMaxV scaled by
		// 1e6, so with no liquid they add nothing.
		container.labObj.labRongQi.liquidV = container.all_yeti_tiji + container.all_guti_tiji * (container.all_yeti_tiji / (container.fMaxV * 1e+06f));
		container.liquidV = container.labObj.labRongQi.liquidV;
	}
}
