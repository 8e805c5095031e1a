/*
 * Moves gas from whichever of two containers has the higher pressure into the other, sending the
 * share that would not fit in the source's free space at the mean of both pressures. Equal
 * pressures change nothing.
 */
using UnityEngine;

public static partial class ChemKernel
{
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public static void SendQTBetween2RongQi(LabObjectChem labObj1, LabObjectChem labObj2)
	{
		float sonVolume1 = 0f;
		float sonVolume2 = 0f;
		if (labObj1 == null || labObj2 == null)
		{
			Debug.LogError("Warning_Debug_This_Should_Be_Never_Reached_3_2");
			return;
		}
		float pressure1 = labObj1.chemContainer.fPa;
		// A nested child's liquid and solid volume is refreshed first, then counted as space the
		// parent's gas cannot use.
		if (labObj1.chemContainer.sonLabObj != null)
		{
			LabRongQi.UpdateChemContainer(labObj1.chemContainer.sonLabObj.chemContainer, 0f);
			sonVolume1 = labObj1.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj1.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
		}
		float pressure2 = labObj2.chemContainer.fPa;
		if (labObj2.chemContainer.sonLabObj != null)
		{
			LabRongQi.UpdateChemContainer(labObj2.chemContainer.sonLabObj.chemContainer, 0f);
			sonVolume2 = labObj2.chemContainer.sonLabObj.chemContainer.all_yeti_tiji + labObj2.chemContainer.sonLabObj.chemContainer.all_guti_tiji;
		}
		if (pressure1 > pressure2)
		{
			// Liquid and solid volumes are scaled by 1E-06 to match fMaxV.
			float freeVolume1 = labObj1.chemContainer.fMaxV - (labObj1.chemContainer.all_guti_tiji + labObj1.chemContainer.all_yeti_tiji + sonVolume1) * 1E-06f;
			// Dividing by the pressure sum and doubling divides by their mean: with pressures 3
			// and 1, nRT is divided by 2.
			float balancedVolume1 = labObj1.chemContainer.all_qiti_mol * Lab3D.standardR * labObj1.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
			// With a balanced volume of 2 and free volume of 1, the ratio is 0.5, so half the gas
			// moles are sent.
			float ratio1 = (balancedVolume1 - freeVolume1) / balancedVolume1;
			float sendMol1 = labObj1.chemContainer.all_qiti_mol * ratio1;
			float sendVolume1 = sendMol1 * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
			LabRongQi.SendYaoPin("温度恒定", labObj1.chemContainer, labObj2.chemContainer, sendVolume1);
		}
		else if (pressure2 > pressure1)
		{
			// Same steps as above, sending from the second container into the first.
			float freeVolume2 = labObj2.chemContainer.fMaxV - (labObj2.chemContainer.all_guti_tiji + labObj2.chemContainer.all_yeti_tiji + sonVolume2) * 1E-06f;
			float balancedVolume2 = labObj2.chemContainer.all_qiti_mol * Lab3D.standardR * labObj2.chemContainer.wenduK / (pressure1 + pressure2) * 2f;
			float ratio2 = (balancedVolume2 - freeVolume2) / balancedVolume2;
			float sendMol2 = labObj2.chemContainer.all_qiti_mol * ratio2;
			float sendVolume2 = sendMol2 * Lab3D.standardR * Lab3D.standardT / Lab3D.standardAP * 1E+06f;
			LabRongQi.SendYaoPin("温度恒定", labObj2.chemContainer, labObj1.chemContainer, sendVolume2);
		}
	}
}
