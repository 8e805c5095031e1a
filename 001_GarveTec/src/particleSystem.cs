/*
 * While its particle system plays, kills particles whose y is below -0.0267 and merges close ones.
 * Each particle with lifetime left absorbs half the start size of every later particle within
 * 0.002 units, and each absorbed particle is moved away and given zero lifetime.
 */
using UnityEngine;

public class particleSystem : MonoBehaviour
{
    private ParticleSystem ps;
    // Use this for initialization
    void Start()
    {
        ps = transform.GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // The array is sized before the isPlaying check, so it is allocated every frame.
        ParticleSystem.Particle[] ps_particle = new ParticleSystem.Particle[ps.particleCount];
        int ps_pcount = 0;
        int i, j;
        float d;
        if (ps.isPlaying)
        {
            ps_pcount = ps.GetParticles(ps_particle);
            for (i = 0; i < ps_pcount; i++)
            {
                if (ps_particle[i].position.y < -0.0267f)
                {
                    ps_particle[i].remainingLifetime = 0;
                }
                else if (ps_particle[i].remainingLifetime >= 0.01f)
                {
                    // Each particle is compared with every later one, so the work grows with the
                    // square of the particle count.
                    for (j = i + 1; j < ps_pcount; j++)
                    {
                        d = Vector3.Distance(ps_particle[i].position, ps_particle[j].position);
                        if (d < 0.002f)
                        {
                            ps_particle[i].startSize += ps_particle[j].startSize * 0.5f;
                            ps_particle[j].position = new Vector3(0, 100, 0);
                            ps_particle[j].remainingLifetime = 0;
                        }
                    }
                }
            }
            ps.SetParticles(ps_particle, ps_pcount);
        }
    }
}
