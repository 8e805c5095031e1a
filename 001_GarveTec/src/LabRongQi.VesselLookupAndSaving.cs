/*
 * Finds the chemistry vessel that holds a world-space point, and saves or restores a vessel's
 * state in binary form. Each lookup walks Lab3D.labObjs and keeps only LabObjectChem entries whose
 * name lacks the string returned by AiVF0Wc6T(28606). It moves the point into that vessel's local
 * space and tests the point's height against daoGuanAxisMin/Max. It then tests the point's squared
 * distance from the local y axis against a radius, either interpolated from HRStep or the fixed
 * daoGuanAxisR, and returns the first match in list order.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;

public partial class LabRongQi : UnityEngine.MonoBehaviour {
    [MethodImpl(MethodImplOptions.NoInlining)]
	public static LabObjectChem WorldPositionInWitchRongQiByHRStep(LabObject labObjSelf, UnityEngine.Vector3 dotPosition, out float fWaterDistance) {
		UnityEngine.Vector3 vp;
        foreach (LabObject labObj in Lab3D.labObjs) {
			if (labObj == labObjSelf) 
				continue;
			LabObjectChem lObjChem = labObj as LabObjectChem;
			if (lObjChem == null)
				continue;

			if (lObjChem.name.IndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28606)) != -1)
				continue;

 			vp = lObjChem.gmeObj.transform.InverseTransformPoint (dotPosition);
			// The height range here is half-open, [min, max), unlike the inclusive test in the
			// other two lookups.
			if (vp.y < lObjChem.labRongQi.daoGuanAxisMin.y || vp.y >= lObjChem.labRongQi.daoGuanAxisMax.y)
				continue;

			int i = 0;
			while (i < lObjChem.labRongQi.HRCount - 1) {
				if (vp.y >= lObjChem.labRongQi.HRStep [i, 0] && vp.y < lObjChem.labRongQi.HRStep [i + 1, 0]) {
					float waterH = 
						lObjChem.labRongQi.HRStep [i, 1] +
						(1f - (
							(lObjChem.labRongQi.HRStep [i + 1, 0] - vp.y) / (lObjChem.labRongQi.HRStep [i + 1, 0] - lObjChem.labRongQi.HRStep [i, 0])
						)) * (lObjChem.labRongQi.HRStep [i + 1, 1] - lObjChem.labRongQi.HRStep [i, 1]);

					float disSQ = vp.x * vp.x + vp.z * vp.z;
					if (disSQ < waterH * waterH) {
						float n_dotPosiY = dotPosition.y;
						UnityEngine.Vector3 vp_cutPlane = lObjChem.gmeObj.transform.TransformPoint (lObjChem.labRongQi.cutPlanePosition);
						// Only world y values are compared, so the result is positive above the
						// cut plane and negative below it, whatever the vessel's tilt.
						fWaterDistance = n_dotPosiY - vp_cutPlane.y;
						return lObjChem;
					}
					// The scan of steps ends at the first bracketing row even if the point lies
					// outside its radius, and the search moves on to the next object.
					break;
				}
				i++;
			}
		}
        fWaterDistance = 0f;
        return null;
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LabObjectChem WorldPositionInWitchRongQi(UnityEngine.Vector3 dotPosition, out float fWaterDistance) {
		UnityEngine.Vector3 vp;
        foreach (LabObject labObj in Lab3D.labObjs) {
			LabObjectChem lObjChem = labObj as LabObjectChem;
			if (lObjChem == null)
				continue;

			if (lObjChem.name.IndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28606)) != -1)
				continue;

 			vp = lObjChem.gmeObj.transform.InverseTransformPoint (dotPosition);
			if (vp.y >= lObjChem.labRongQi.daoGuanAxisMin.y && vp.y <= lObjChem.labRongQi.daoGuanAxisMax.y) {
				if (lObjChem.isFreeObject) // 悬浮后还能抓到 容器，但是不能有水体存在
					continue;

				float disSQ = vp.x * vp.x + vp.z * vp.z;
				if (disSQ <= lObjChem.labRongQi.daoGuanAxisR * lObjChem.labRongQi.daoGuanAxisR) {
					float n_dotPosiY = dotPosition.y;
					UnityEngine.Vector3 vp_cutPlane = lObjChem.gmeObj.transform.TransformPoint (lObjChem.labRongQi.cutPlanePosition);
					fWaterDistance = n_dotPosiY - vp_cutPlane.y;
					return lObjChem;
				} else
					continue;
			}
		}
		fWaterDistance = 0f;
		return null;
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static LabObjectChem WorldPositionInWitchRongQiInWater(UnityEngine.Vector3 dotPosition) {
		UnityEngine.Vector3 vp;
        foreach (LabObject labObj in Lab3D.labObjs) {
			// Only this lookup checks for a missing gmeObj before making the transform calls.
			if (labObj.gmeObj == null)
				continue;
			
			LabObjectChem lObjChem = labObj as LabObjectChem;
			if (lObjChem == null)
				continue;
			
			if (lObjChem.name.IndexOf(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28606)) != -1)
				continue;
			
 			vp = lObjChem.gmeObj.transform.InverseTransformPoint (dotPosition);
			if (vp.y >= lObjChem.labRongQi.daoGuanAxisMin.y && vp.y <= lObjChem.labRongQi.daoGuanAxisMax.y) {
				float disSQ = vp.x * vp.x + vp.z * vp.z;
				if (disSQ <= lObjChem.labRongQi.daoGuanAxisR * lObjChem.labRongQi.daoGuanAxisR) {
					float n_dotPosiY = dotPosition.y;
					UnityEngine.Vector3 vp_cutPlane = lObjChem.gmeObj.transform.TransformPoint (lObjChem.labRongQi.cutPlanePosition);
					// A point above the cut plane does not end the search, so later vessels are
					// still tested.
					if (n_dotPosiY < vp_cutPlane.y)
						return lObjChem;
				} else
					continue;
			}
		}
        return null;
    }
    
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Load(BinaryReader br) {
		oldQingDaoDeg = br.ReadSingle();
		isZhenDang = br.ReadBoolean();
		isJiaoBan = br.ReadBoolean();
		speedZD = br.ReadSingle();
		minRadZD = br.ReadSingle();
		maxRadZD = br.ReadSingle();
		currentRadZD = br.ReadSingle();
		lifeTimeZD = br.ReadSingle();
		boolZD = br.ReadBoolean();
		isDaoZhi = br.ReadBoolean();
		isDaoZhiAndInWater = br.ReadBoolean();
		isQingDao = br.ReadBoolean();
		isForceDeg = br.ReadBoolean();
		forceDeg = br.ReadSingle();
		isReDrawAll = br.ReadBoolean();
		isYiChu = br.ReadBoolean();
		isFaMenOpen = br.ReadBoolean();
		yRongQi = br.ReadSingle();
		yBottomQD = br.ReadSingle();
		maxHeightQD = br.ReadSingle();
		speedXiShuQD = br.ReadSingle();
    }
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Save(BinaryWriter bw) {
		bw.Write(oldQingDaoDeg);
		bw.Write(isZhenDang);
		bw.Write(isJiaoBan);
		bw.Write(speedZD);
		bw.Write(minRadZD);
		bw.Write(maxRadZD);
		bw.Write(currentRadZD);
		bw.Write(lifeTimeZD);
		bw.Write(boolZD);
		bw.Write(isDaoZhi);
		bw.Write(isDaoZhiAndInWater);
		bw.Write(isQingDao);
		bw.Write(isForceDeg);
		bw.Write(forceDeg);
		bw.Write(isReDrawAll);
		bw.Write(isYiChu);
		bw.Write(isFaMenOpen);
		bw.Write(yRongQi);
		bw.Write(yBottomQD);
		bw.Write(maxHeightQD);
		bw.Write(speedXiShuQD);
    }

    // The lamp settings that chm_zenvano_102_S gives its test tubes (on, and four parameters); no
    // file reads them back or describes them further, so they are held as given.
    public bool isDeng;
    public float[] fDeng = new float[4];

    public void SetDeng(bool isOn, float f0, float f1, float f2, float f3)
    {
        isDeng = isOn;
        fDeng[0] = f0; fDeng[1] = f1; fDeng[2] = f2; fDeng[3] = f3;
    }

    // Brings a solution's container to the standard state after ToStandardAPGasDX has done its gas:
    // the totals and pressure are recomputed from what it holds.
    public static void ToStandardAPSolution(ChemContainer chemContainer)
    {
        UpdateChemContainer(chemContainer, 0f);
    }
}
