/*
 * Each frame while the particle system plays, this keeps its particles alive and inside the
 * container profile of the parent lab object. It clamps each particle's height between the cut
 * plane and the first step row. It then pulls the particle inward to a radius interpolated from
 * the container's step table.
 */
using UnityEngine;

public class PSDown : MonoBehaviour
{
	ParticleSystem ps;
	LabObjectChem labObj;
	private void Start()
	{
		ps = GetComponent<ParticleSystem>();
		GameObject rootgg = Lab3D.GetRootGameObjectFormChild(this.gameObject, 1);
		labObj = Lab3D.FindLabObjectByGameObject(rootgg) as LabObjectChem;
	}
	private void LateUpdate()
	{
		ParticleSystem.Particle[] arr_p;
		int length_p;
		float x;
		if (!ps.isPlaying)
		{
			return;
		}
        arr_p = new ParticleSystem.Particle[ps.particleCount];
        length_p = ps.GetParticles(arr_p);  //获取粒子并赋值

		float flR;
		float flDist;
		float flRad;

		for (int i = 0; i < length_p; i++)
		{
			// Topping lifetime up to 1 each frame stops particles from expiring while this runs.
			if(arr_p[i].remainingLifetime < 1)
			{
				arr_p[i].remainingLifetime = 1;
			}

			Vector3 vDir = arr_p[i].position;
			float z = vDir.z + transform.localPosition.y;
			x = vDir.x + transform.localPosition.x;
			flR = 0;
			float h = arr_p[i].GetCurrentSize(ps);
			if (h > labObj.labRongQi.liquidHeight)
			{
				arr_p[i].startSize *= 0.8f;
			}
			if (z + h / 2 > labObj.labRongQi.cutPlanePosition.y)
			{
				// Lowers z by the overshoot so the particle's top edge sits on the cut plane.
				z -= z + h / 2 - labObj.labRongQi.cutPlanePosition.y;
				arr_p[i].position = new Vector3(x - this.transform.localPosition.x, arr_p[i].position.y, z - this.transform.localPosition.y);
			}
			if (z - h / 2 < labObj.labRongQi.HRStep[0, 0])
			{
				z = labObj.labRongQi.HRStep[0, 0] + h / 2;
				arr_p[i].position = new Vector3(arr_p[i].position.x, arr_p[i].position.y, z - this.transform.localPosition.y);
			}

			flDist = x * x + arr_p[i].position.y * arr_p[i].position.y;
			flRad = Math3D.XYToRad(x, arr_p[i].position.y);

			for (int j = 0; j < labObj.labRongQi.HRCount-1; j++)
			{
				if (z >= labObj.labRongQi.HRStep[j, 0] && z < labObj.labRongQi.HRStep[j + 1, 0])
				{
					// Linear interpolation of the second column by z, e.g. rows (0,2) and (4,6) at
					// z=1 give 2+0.25·4=3.
					float flMaxH = labObj.labRongQi.HRStep[j, 1] + ((1 -(labObj.labRongQi.HRStep[j+1, 0]-z)/( labObj.labRongQi.HRStep[j + 1, 0] - labObj.labRongQi.HRStep[j, 0])) * (labObj.labRongQi.HRStep[j + 1, 1] - labObj.labRongQi.HRStep[j, 1]));
					if (h > flMaxH*0.95f)
					{
						arr_p[i].startSize = flMaxH*0.2f;
					}
					flR = flMaxH - h;
					// Comparing squares avoids a square root; a particle outside radius flR is
					// moved onto it at the same angle.
					if (flDist > flR * flR)
					{
						arr_p[i].position = new Vector3(flR * Mathf.Cos(flRad) - this.transform.localPosition.x, flR * Mathf.Sin(flRad), arr_p[i].position.z);
					}
					break;
				}
			}

		}
		// Without writing the array back, the edits above would be lost.
		ps.SetParticles(arr_p, length_p);
	}
}
