/*
 * Keeps smoke particles inside lab vessels: each live particle is matched to the vessel holding it
 * and pushed back within that vessel's stacked height and radius profile. Particles are copied
 * into an array, edited in place, then written back together by SetParticles.
 */
using UnityEngine;

public partial class LabRongQi : MonoBehaviour
{
	public static void PSXiuZheng_RS_Smoke(ParticleSystem ps)
	{
		if (!ps.isPlaying)
		{
			return;
		}
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		for (int i = 0; i < count; i++)
		{
			float waterDistance;
			LabObjectChem labObjectChem = WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out waterDistance);
			if (labObjectChem == null)
			{
				continue;
			}
			// A negative distance ends the particle and parks it far above the origin.
			if (waterDistance < 0f)
			{
				particles[i].remainingLifetime = 0f;
				particles[i].position = new Vector3(0f, 1000f, 0f);
				continue;
			}
			Vector3 localPosition = labObjectChem.gmeObj.transform.InverseTransformPoint(particles[i].position);
			float x = localPosition.x;
			float y = localPosition.y;
			float z = localPosition.z;
			float halfSize = particles[i].GetCurrentSize(ps) / 2f;
			LabRongQi rongQi = labObjectChem.labRongQi;
			// Each HRStep row pairs a height (column 0) with a radius (column 1), read as ordered
			// bottom to top.
			float bottom = rongQi.HRStep[0, 0];
			float top = rongQi.HRStep[rongQi.HRCount - 1, 0];
			if (y < bottom || y > top)
			{
				continue;
			}
			// Floor hits are clamped one half-size up, with vertical speed reversed and halved;
			// the top only bounces when isMiFeng is set.
			if (y < bottom + halfSize)
			{
				particles[i].position = labObjectChem.gmeObj.transform.TransformPoint(x, bottom + halfSize, z);
				particles[i].velocity = new Vector3(particles[i].velocity.x * 0.5f, -particles[i].velocity.y * 0.5f, particles[i].velocity.z * 0.5f);
			}
			else if (y >= top - halfSize && labObjectChem.chemContainer.isMiFeng)
			{
				particles[i].position = labObjectChem.gmeObj.transform.TransformPoint(new Vector3(x, top - halfSize, z));
				particles[i].velocity = new Vector3(particles[i].velocity.x * 0.5f, -particles[i].velocity.y * 0.5f, particles[i].velocity.z * 0.5f);
			}
			float axisDistance = Mathf.Sqrt(x * x + z * z);
			float angle = Math3D.XYToRad(x, z);
			for (int row = 0; row < rongQi.HRCount - 1; row++)
			{
				if (y < rongQi.HRStep[row, 0] || y >= rongQi.HRStep[row + 1, 0])
				{
					continue;
				}
				// The radius is interpolated between the rows, then reduced by half the particle
				// size. Example: heights 0 and 2, radii 1 and 3, y = 1 gives 2 - halfSize.
				float radius = rongQi.HRStep[row, 1] + (1f - (rongQi.HRStep[row + 1, 0] - y) / (rongQi.HRStep[row + 1, 0] - rongQi.HRStep[row, 0])) * (rongQi.HRStep[row + 1, 1] - rongQi.HRStep[row, 1]) - halfSize;
				if (axisDistance > radius + halfSize)
				{
					continue;
				}
				// Particles past the wall but within one half-size are pulled to 98% of the
				// radius, with horizontal speed reversed and halved plus a small downward push.
				if (axisDistance > radius)
				{
					radius *= 0.98f;
					localPosition = new Vector3(radius * Mathf.Cos(angle), y, radius * Mathf.Sin(angle));
					particles[i].position = labObjectChem.gmeObj.transform.TransformPoint(localPosition);
					particles[i].velocity = new Vector3(-particles[i].velocity.x * 0.5f, particles[i].velocity.y * 0.5f - 0.01f, -particles[i].velocity.z * 0.5f);
				}
				break;
			}
		}
		ps.SetParticles(particles, count);
	}
}
