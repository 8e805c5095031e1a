/*
 * Each frame while its ParticleSystem plays, removes particles that rise above the y position of
 * the scene object named object4Test.
 */
using UnityEngine;

public class PsXiuZhengC : MonoBehaviour {
	
	ParticleSystem ps;
	GameObject waterHight;
	void Start () {
		ps = gameObject.GetComponent<ParticleSystem>();
		waterHight = GameObject.Find("object4Test");
	}

	void LateUpdate() {
		ParticleSystem.Particle[] particles;
		int particleAmount;
		int num;
		if (ps.isPlaying) {
			particles = new ParticleSystem.Particle[ps.particleCount];
			particleAmount = ps.GetParticles(particles);
			for (num = 0; num < particleAmount; num++) {
				// If object4Test was not found in Start, no particle is removed.
				if(waterHight != null) {
					if(particles[num].position.y > waterHight.transform.position.y) {
						particles[num].remainingLifetime = 0;
						particles[num].position = new Vector3(1000, 0, 0);
					}
				}
			}
			ps.SetParticles(particles, particleAmount);
		}
	}
}
