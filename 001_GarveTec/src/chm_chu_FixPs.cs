/*
 * Each frame, this keeps a particle system's particles inside a lab vessel and below a tilted cut
 * plane. The vessel's interior comes from a table of heights and radii. Start finds the
 * LabObjectChem whose game object is GmeShaoBei and caches the attached ParticleSystem. Update
 * passes both to PSXiuZheng, together with the local position and itype. PSXiuZheng reads all live
 * particles, changes their position, size, velocity or lifetime according to the mode, and writes
 * them back. Modes 1 and 2 also use up the per-colour quotas held in the psReduce fields.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_chu_FixPs : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Every entry is checked, so if several match, the last one wins; if none matches,
		// LabSHaoBei stays null.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == this.GmeShaoBei)
			{
				this.LabSHaoBei = (labObject as LabObjectChem);
			}
		}
		this.PsCD = base.GetComponent<ParticleSystem>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		this.PSXiuZheng(this.PsCD, this.LabSHaoBei, base.transform.localPosition, this.itype);
		// When the transform's name equals the string returned by this call, Ps_speed is not
		// applied; instead GmeXuanZhuanPs is switched on once more than 6000 particles are alive.
		if (!(base.transform.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(94870)))
		{
			this.PsCD.playbackSpeed = this.Ps_speed;
		}
		else if (this.PsCD.particleCount > 6000 && !this.GmeXuanZhuanPs.activeSelf)
		{
			this.GmeXuanZhuanPs.SetActive(true);
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
	{
		if (ps == null)
		{
			return;
		}
		// GetParticles returns how many particles it copied, and only that many are processed and
		// written back.
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		float rad = 0f;
		// The tilt comes from forceDeg when isForceDeg is set, otherwise from oldQingDaoDeg,
		// converted from degrees to radians.
		if (labObj.labRongQi.isForceDeg)
		{
			rad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
		}
		else
		{
			rad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
		}
		float sin = Mathf.Sin(rad);
		float cos = Mathf.Cos(rad);
		// This projects the cut-plane point onto the tilted up axis (sin, cos). A particle lies
		// past the plane when x*sin + height*cos exceeds this value; at 0 degrees the test reduces
		// to height > cutPlanePosition.y.
		float cutOffset = labObj.labRongQi.cutPlanePosition.y * cos + labObj.labRongQi.cutPlanePosition.x * sin;
		var steps = labObj.labRongQi.HRStep;
		int stepCount = labObj.labRongQi.HRCount;
		for (int e = 0; e < count; e++)
		{
			// The particle's z axis is treated as vertical, so height and x are measured in the
			// vessel's frame.
			float height = particles[e].position.z + localPosition.y;
			float x = particles[e].position.x + localPosition.x;
			float size = particles[e].GetCurrentSize(ps);
			// Any particle larger than the liquid height loses 20% of its start size each frame
			// until it fits.
			if (size > labObj.labRongQi.liquidHeight)
			{
				particles[e].startSize *= 0.8f;
			}
			if (iType == 0)
			{
				if (height - size < 0f)
				{
					particles[e].position = new Vector3(0f, 0f, size);
				}
				// A particle past the plane is moved far away and given zero lifetime, which
				// removes it.
				if (x * sin + height * cos > -size / 2f + cutOffset)
				{
					particles[e].position = new Vector3(0f, 0f, 10000f);
					particles[e].remainingLifetime = 0f;
				}
				else
				{
					float distSq = x * x + particles[e].position.y * particles[e].position.y;
					float angle = Math3D.XYToRad(x, particles[e].position.y);
					// The wall radius is interpolated linearly between two table rows. For rows
					// (0,1) and (2,3) at height 1, the fraction is 0.5, giving radius 2 minus the
					// size. A particle outside that radius is pulled back onto it at the same
					// angle. Heights outside the table are left alone.
					for (int t = 0; t < stepCount - 1; t++)
					{
						if (height >= steps[t, 0] && height < steps[t + 1, 0])
						{
							float radius = steps[t, 1] + (1f - (steps[t + 1, 0] - height) / (steps[t + 1, 0] - steps[t, 0])) * (steps[t + 1, 1] - steps[t, 1]) - size;
							if (distSq > radius * radius)
							{
								particles[e].position = new Vector3(radius * Mathf.Cos(angle) - localPosition.x, radius * Mathf.Sin(angle), particles[e].position.z);
							}
							break;
						}
					}
				}
			}
			else if (iType == 1)
			{
				// While emitCountFennerelDian is positive, particles get a random outward radial
				// speed. This speed shrinks with depth |z| and with the count.
				if (this.emitCountFennerelDian > 0)
				{
					float angle = Math3D.XYToRad(particles[e].position.x, particles[e].position.y);
					float damping = (1f + Mathf.Abs(particles[e].position.z) * 200f) * this.emitCountFennerelDian;
					float randomFactor = UnityEngine.Random.value * 2f;
					float speed = 0.002f * randomFactor / damping;
					particles[e].velocity = new Vector3(speed * Mathf.Cos(angle), speed * Mathf.Sin(angle), -0.0002f);
				}
				else
				{
					Vector3 velocity = particles[e].velocity;
					// Otherwise the velocity either stops or is divided by 1.2, and the vertical
					// component is always fixed at -0.0002.
					if (Mathf.Abs(velocity.x) < 0.0001f && particles[e].velocity.z < 0.0002f)
					{
						particles[e].velocity = new Vector3(0f, 0f, -0.0002f);
					}
					else
					{
						particles[e].velocity = new Vector3(particles[e].velocity.x / 1.2f, particles[e].velocity.z / 1.2f, -0.0002f);
					}
				}
				// Lifetimes in (0.8, 1.2] are set to 1, so they pass the 0.98 check below.
				if (particles[e].remainingLifetime <= 1.2f && particles[e].remainingLifetime > 0.8f)
				{
					particles[e].remainingLifetime = 1f;
				}
				if (particles[e].remainingLifetime >= 0.98f)
				{
					// Each colour slot that still has quota left and matches the particle's colour
					// sets its lifetime to psLeftTime and uses up one unit of quota.
					for (int c = 0; c < this.psReduceCount; c++)
					{
						if (this.psReducePSCount[c] > 0 && (Color)particles[e].startColor == this.psReducePSColor[c])
						{
							particles[e].remainingLifetime = labObj.chemContainer.psLeftTime;
							this.psReducePSCount[c]--;
						}
					}
				}
				// A particle past the plane is pushed back along the tilted normal by exactly the
				// amount it went over.
				if (x * sin + height * cos + size / 2f > cutOffset)
				{
					float overflow = x * sin + height * cos + size / 2f - cutOffset;
					height -= overflow * cos;
					x -= overflow * sin;
					particles[e].position = new Vector3(x - localPosition.x, particles[e].position.y, height - localPosition.y);
				}
				// Particles are not allowed to sink below the first table height.
				if (height - size / 2f < steps[0, 0])
				{
					height = steps[0, 0] + size / 2f;
					particles[e].position = new Vector3(particles[e].position.x, particles[e].position.y, height - localPosition.y);
				}
				float distSq = x * x + particles[e].position.y * particles[e].position.y;
				float wallAngle = Math3D.XYToRad(x, particles[e].position.y);
				for (int s = 0; s < stepCount - 1; s++)
				{
					if (height >= steps[s, 0] && height < steps[s + 1, 0])
					{
						float wall = steps[s, 1] + (1f - (steps[s + 1, 0] - height) / (steps[s + 1, 0] - steps[s, 0])) * (steps[s + 1, 1] - steps[s, 1]);
						// A particle almost as wide as the wall is shrunk to 20% of the wall
						// radius.
						if (size > wall * 0.95f)
						{
							particles[e].startSize = wall * 0.2f;
						}
						float radius = wall - size;
						if (distSq > radius * radius)
						{
							particles[e].position = new Vector3(radius * Mathf.Cos(wallAngle) - localPosition.x, radius * Mathf.Sin(wallAngle), particles[e].position.z);
						}
						break;
					}
				}
			}
			else if (iType == 2)
			{
				particles[e].velocity = new Vector3(0f, 0f, -1E-05f);
				if (particles[e].remainingLifetime <= 1.2f && particles[e].remainingLifetime > 0.8f)
				{
					particles[e].remainingLifetime = 1f;
				}
				if (particles[e].remainingLifetime >= 0.98f)
				{
					for (int c = 0; c < this.psReduceCount; c++)
					{
						if (this.psReducePSCount[c] > 0 && (Color)particles[e].startColor == this.psReducePSColor[c])
						{
							particles[e].remainingLifetime = labObj.chemContainer.psLeftTime;
							this.psReducePSCount[c]--;
						}
					}
				}
				if (x * sin + height * cos + size / 2f > cutOffset)
				{
					float overflow = x * sin + height * cos + size / 2f - cutOffset;
					height -= overflow * cos;
					x -= overflow * sin;
					particles[e].position = new Vector3(x - localPosition.x, particles[e].position.y, height - localPosition.y);
				}
				if (height - size / 2f < steps[0, 0])
				{
					height = steps[0, 0] + size / 2f;
					particles[e].position = new Vector3(particles[e].position.x, particles[e].position.y, height - localPosition.y);
				}
				float distSq = x * x + particles[e].position.y * particles[e].position.y;
				float wallAngle = Math3D.XYToRad(x, particles[e].position.y);
				for (int s = 0; s < stepCount - 1; s++)
				{
					if (height >= steps[s, 0] && height < steps[s + 1, 0])
					{
						float wall = steps[s, 1] + (1f - (steps[s + 1, 0] - height) / (steps[s + 1, 0] - steps[s, 0])) * (steps[s + 1, 1] - steps[s, 1]);
						if (size > wall * 0.95f)
						{
							particles[e].startSize = wall * 0.2f;
						}
						// Mode 2 keeps only half the size as a margin from the wall, whereas mode
						// 1 keeps the full size.
						float radius = wall - size / 2f;
						if (distSq > radius * radius)
						{
							particles[e].position = new Vector3(radius * Mathf.Cos(wallAngle) - localPosition.x, radius * Mathf.Sin(wallAngle), particles[e].position.z);
						}
						break;
					}
				}
			}
		}
		ps.SetParticles(particles, count);
		if (iType == 1 || iType == 2)
		{
			// Resetting psLeftTime after every mode 1 or 2 pass means a value set elsewhere is
			// used for one frame at most.
			labObj.chemContainer.psLeftTime = 0.78f;
		}
	}

	public GameObject GmeShaoBei;

	public GameObject GmeXuanZhuanPs;

	private LabObjectChem LabSHaoBei;

	private ParticleSystem PsCD;

	public int itype;

	public float Ps_speed;

	/// <summary>
	/// There are 13 quota slots; psReducePSColor needs at least psReduceCount entries to line up
	/// with them.
	/// </summary>
	private int[] psReducePSCount = new int[13];

	private Color[] psReducePSColor;

	private int psReduceCount;

	private int emitCountFennerelDian;

	private int reduceCountFennerelDian;
}
