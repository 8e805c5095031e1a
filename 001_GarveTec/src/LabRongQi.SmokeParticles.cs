using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
	/// <summary>
	/// Clamps each live particle of ps into the vessel it sits in: above the floor, below a sealed
	/// top, and inside the wall radius taken from the HRStep height/radius profile.
	/// </summary>
	public static void PSXiuZheng_RS_Smoke(ParticleSystem ps)
	{
		if (!ps.isPlaying)
		{
			return;
		}
		ParticleSystem.Particle[] array = new ParticleSystem.Particle[ps.particleCount];
		int num = ps.GetParticles(array);
		for (int num2 = 0; num2 < num; num2++)
		{
			float num3;
			LabObjectChem labObjectChem = WorldPositionInWitchRongQiByHRStep(null, array[num2].position, out num3);
			if (labObjectChem == null)
			{
				continue;
			}
			// A negative value from the lookup means the particle is outside any vessel, so it is
			// killed and moved far away.
			if (num3 < 0f)
			{
				array[num2].remainingLifetime = 0f;
				array[num2].position = new Vector3(0f, 1000f, 0f);
				continue;
			}
			Vector3 localPosition = labObjectChem.gmeObj.transform.InverseTransformPoint(array[num2].position);
			float num4 = localPosition.x;
			float num5 = localPosition.y;
			float num6 = localPosition.z;
			float num7 = array[num2].GetCurrentSize(ps) / 2f;
			LabRongQi rongQi = labObjectChem.labRongQi;
			float bottom = rongQi.HRStep[0, 0];
			float top = rongQi.HRStep[rongQi.HRCount - 1, 0];
			// Particles above the top or below the floor of this vessel's profile are left alone.
			if (num5 < bottom || num5 > top)
			{
				continue;
			}
			if (num5 < bottom + num7)
			{
				array[num2].position = labObjectChem.gmeObj.transform.TransformPoint(num4, bottom + num7, num6);
				array[num2].velocity = new Vector3(array[num2].velocity.x * 0.5f, -array[num2].velocity.y * 0.5f, array[num2].velocity.z * 0.5f);
			}
			else if (num5 >= top - num7 && labObjectChem.chemContainer.isMiFeng)
			{
				array[num2].position = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(num4, top - num7, num6));
				array[num2].velocity = new Vector3(array[num2].velocity.x * 0.5f, -array[num2].velocity.y * 0.5f, array[num2].velocity.z * 0.5f);
			}
			float num8 = Mathf.Sqrt(num4 * num4 + num6 * num6);
			float num10 = Math3D.XYToRad(num4, num6);
			for (int num12 = 0; num12 < rongQi.HRCount - 1; num12++)
			{
				if (num5 < rongQi.HRStep[num12, 0] || num5 >= rongQi.HRStep[num12 + 1, 0])
				{
					continue;
				}
				// Linear interpolation of wall radius between two profile rows, shrunk by the
				// particle half-size; e.g. radius 1 at y=0, 2 at y=1, y=0.25 gives 1.25 minus
				// half-size.
				float radius = rongQi.HRStep[num12, 1] + (1f - (rongQi.HRStep[num12 + 1, 0] - num5) / (rongQi.HRStep[num12 + 1, 0] - rongQi.HRStep[num12, 0])) * (rongQi.HRStep[num12 + 1, 1] - rongQi.HRStep[num12, 1]) - num7;
				if (num8 > radius + num7)
				{
					continue;
				}
				if (num8 > radius)
				{
					// Pulls the particle slightly inward so it does not sit exactly on the wall.
					radius *= 0.98f;
					localPosition = new Vector3(radius * Mathf.Cos(num10), num5, radius * Mathf.Sin(num10));
					array[num2].position = labObjectChem.gmeObj.transform.TransformPoint(localPosition);
					array[num2].velocity = new Vector3(-array[num2].velocity.x * 0.5f, array[num2].velocity.y * 0.5f - 0.01f, -array[num2].velocity.z * 0.5f);
				}
				break;
			}
		}
		ps.SetParticles(array, num);
	}
}
