/*
 * Drives two smoke particle systems that follow the object gmeRs and mirrors smoke_1's play state
 * onto the first child's particle system. Each frame it caches gmeRs's LabObjectChem and plays
 * smoke_1 slightly above the object, or below it when the container is flagged isDaoZhi. Once the
 * container holds liquid, both systems are stopped, shrunk and given falling emission rates, and
 * the object destroys itself 1.5 s later. It also destroys itself if gmeRs is null while smoke_1
 * plays.
 */
using UnityEngine;

public class _RS_Smoke_Cu : MonoBehaviour
{
	public ParticleSystem smoke_1;
	public ParticleSystem smoke_2;
	public GameObject gmeRs;
	private LabObjectChem labRs;
	private Vector3 setPos;
	private Vector3 oldPos;
	public LabObjectChem labObjParent;
	bool isHaveWater;
	float timeIsPlay;
	bool isStart;

	private void Start ()
	{
		smoke_1.Stop ();
		smoke_2.Stop ();

	}
	void Update ()
	{
		if (smoke_1.isPlaying && isHaveWater) {
			smoke_2.Stop ();
			smoke_1.Stop ();
			// Set only on the first frame of this branch; it is the base for both the emission
			// fall-off and the 1.5 s destroy timer.
			if (timeIsPlay == 0) {
				timeIsPlay = Time.time;
			}
			smoke_1.startLifetime -= 1f * Time.deltaTime;
			smoke_1.startSize -= 0.025f * Time.deltaTime;
			ParticleSystem.EmissionModule emis = smoke_1.emission;
			ParticleSystem.EmissionModule emis2 = smoke_2.emission;
			// The rate drops by 20 per second from 40: it is 30 after 0.5 s and 10 at 1.5 s, the
			// moment the object is destroyed.
			emis.rate = new ParticleSystem.MinMaxCurve (40 - 20 * (Time.time - timeIsPlay));
			emis2.rate = new ParticleSystem.MinMaxCurve (40 - 20 * (Time.time - timeIsPlay));
		}
		if (smoke_1.isPlaying && isStart) {
			smoke_1.startSize += 0.025f * Time.deltaTime;
			smoke_2.startSize += 0.025f * Time.deltaTime;
			// The cap is checked against smoke_1's size only, but it is applied to both systems.
			if (smoke_1.startSize >= 0.1f) {
				smoke_1.startSize = 0.1f;
				smoke_2.startSize = 0.1f;
			}
		}
		if (gmeRs != null && timeIsPlay != 0 && Time.time - timeIsPlay > 1.5f) {
			Destroy (gameObject);
		}
		if (gmeRs == null && smoke_1.isPlaying) {
			Destroy (gameObject);
		}
		if (gmeRs != null) {
			if (labRs == null) {
				// The lookup runs once and later frames reuse the cached labRs.
				labRs = Lab3D.FindLabObjectByGameObject (gmeRs) as LabObjectChem;
			}
			smoke_1.Play ();
			if (!labRs.labRongQi.isDaoZhi) {
				setPos = gmeRs.transform.position + new Vector3 (0, 0.03f, 0);
			} else {
				setPos = gmeRs.transform.position + new Vector3 (0, -0.04f, 0);
			}
			// isHaveWater latches true and is not cleared here, so the fade branch keeps running
			// on later frames.
			if (labRs.chemContainer.liquidV > 0 && smoke_1.isPlaying) {
				isHaveWater = true;
			}
			smoke_1.gameObject.transform.position = setPos;
		}
		if (smoke_1.isPlaying) {
			transform.GetChild (0).GetComponent<ParticleSystem> ().Play ();
		} else {
			transform.GetChild (0).GetComponent<ParticleSystem> ().Stop ();
		}
	}

	void LateUpdate ()
	{

	}

	//_RS_Smoke粒子的控制程序，实现相应的燃烧效果
	void PSXiuZheng_RS_Smoke (ParticleSystem ps)
	{
		ParticleSystem.Particle[] ps_particle;
		int ps_pcount = 0;
		LabObjectChem getLab = labObjParent;
		int i, j;
		float r, r1, w, y, halfSize, s0 = 0, s = 0;
		Vector3 pos;
		if (ps.isPlaying) {
			ps_particle = new ParticleSystem.Particle[ps.particleCount];
			ps_pcount = ps.GetParticles (ps_particle);
			//calculate new particles
			for (i = 0; i < ps_pcount; i++) {
				// Particles below the liquid surface of gmeRs are given zero lifetime and moved
				// far away, so they vanish this frame.
				if (ps_particle [i].position.y + ps.transform.position.y < gmeRs.transform.position.y + getLab.labRongQi.liquidHeight) {
					ps_particle [i].remainingLifetime = 0;
					ps_particle [i].position = new Vector3 (0, 1000, 0);
					continue;
				}
				// Moves the particle into labObjParent's local space, where x and z form a radial
				// offset and y is compared with the HRStep heights.
				pos = getLab.gmeObj.transform.InverseTransformPoint (ps_particle [i].position + ps.transform.position);
				r = pos.x;
				y = pos.y;
				r1 = pos.z;
				halfSize = ps_particle [i].GetCurrentSize (ps) / 2;
				// Particles outside the first and last HRStep heights are left untouched.
				if (y < getLab.labRongQi.HRStep [0, 0] || y > getLab.labRongQi.HRStep [getLab.labRongQi.HRCount - 1, 0]) {
					continue;
				}
				// A particle touching the bottom row is lifted above it, and its vertical velocity
				// is reversed and halved.
				if (y < getLab.labRongQi.HRStep [0, 0] + halfSize) {
					ps_particle [i].position = getLab.gmeObj.transform.TransformPoint (r, getLab.labRongQi.HRStep [0, 0] + halfSize, r1);
					ps_particle [i].velocity = new Vector3 (ps_particle [i].velocity.x * 0.5f, -ps_particle [i].velocity.y * 0.5f, ps_particle [i].velocity.z * 0.5f);
				} else if (y >= getLab.labRongQi.HRStep [getLab.labRongQi.HRCount - 1, 0] - halfSize && getLab.chemContainer.isMiFeng) {
					// The top row acts as a ceiling only when the container is sealed (isMiFeng).
					ps_particle [i].position = getLab.gmeObj.transform.TransformPoint (new Vector3 (r, getLab.labRongQi.HRStep [getLab.labRongQi.HRCount - 1, 0] - halfSize, r1));
					ps_particle [i].velocity = new Vector3 (ps_particle [i].velocity.x * 0.5f, -ps_particle [i].velocity.y * 0.5f, ps_particle [i].velocity.z * 0.5f);
				}
				s0 = Mathf.Sqrt (r * r + r1 * r1);
				w = Math3D.XYToRad (r, r1);
				for (j = 0; j < getLab.labRongQi.HRCount - 1; j++) {
					if (y >= getLab.labRongQi.HRStep [j, 0] && y < getLab.labRongQi.HRStep [j + 1, 0]) {
						// Interpolates the wall radius between rows j and j+1, then subtracts
						// halfSize. For example, rows (0, 0.02) and (0.1, 0.04) with y = 0.05 and
						// halfSize = 0.005 give 0.02 + 0.5 * 0.02 - 0.005 = 0.025.
						s = getLab.labRongQi.HRStep [j, 1] + (1 - ((getLab.labRongQi.HRStep [j + 1, 0] - y) / (getLab.labRongQi.HRStep [j + 1, 0] - getLab.labRongQi.HRStep [j, 0]))) * (getLab.labRongQi.HRStep [j + 1, 1] - getLab.labRongQi.HRStep [j, 1]) - halfSize;
						// Particles lying more than halfSize beyond the wall are treated as
						// outside and left alone.
						if (s0 > s + halfSize) {
							break;
						}
						// Overlapping particles are pulled to 98% of the limit at the same angle,
						// then bounced inward with halved horizontal speed and a slight downward
						// push.
						if (s0 > s) {
							s *= 0.98f;
							pos = new Vector3 (s * Mathf.Cos (w), y, s * Mathf.Sin (w));
							ps_particle [i].position = getLab.gmeObj.transform.TransformPoint (pos);
							ps_particle [i].velocity = new Vector3 (-ps_particle [i].velocity.x * 0.5f, ps_particle [i].velocity.y * 0.5f - 0.01f, -ps_particle [i].velocity.z * 0.5f);
						}
						break;
					}
				}
			}
			ps.SetParticles (ps_particle, ps_pcount);
		}
	}

}
