/*
 * Keeps a particle system's particles inside lab containers by checking each live particle every
 * LateUpdate. Particles with no container found for their position are killed, and particles in
 * one are clamped between the bottom and top rows of its HRStep table, with a reflected, halved
 * vertical velocity.
 */
using UnityEngine;

/// <summary>
/// 改变粒子层级
/// </summary>
public class chm_zenvano_014_PSXiuZheng : MonoBehaviour
{
    ParticleSystem ps;

    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void LateUpdate()
    {
        if (ps.isPlaying)
        {
            // The buffer is sized to the current particle count and reallocated every frame.
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];

            int particleCount = ps.GetParticles(particles);

            for (int i = 0; i < particleCount; i++)
            {
                // Half the size acts as a radius, so the particle's edge rather than its centre
                // meets the boundary.
                float particleSize = particles[i].GetCurrentSize(ps) / 2f;

                LabObjectChem chem = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out float waterDistance);

                if (chem != null)
                {
                    // HRStep heights are compared in the container object's local space.
                    Vector3 pointInReactor = chem.gmeObj.transform.InverseTransformPoint(particles[i].position);
                    
                    float x = pointInReactor.x;
                    float y = pointInReactor.y;
                    float z = pointInReactor.z;

                    // A local y below the first HRStep row or above the last leaves the particle
                    // unchanged.
                    if (y < chem.labRongQi.HRStep[0, 0] || y > chem.labRongQi.HRStep[chem.labRongQi.HRCount - 1, 0])
                    {
                        continue;
                    }

                    // Example: bottom 0.1 and size 0.02 give radius 0.01, so y 0.105 moves up to
                    // 0.11 and velocity (2, -4, 0) becomes (1, 2, 0).
                    if (y < chem.labRongQi.HRStep[0, 0] + particleSize)
                    {
                        particles[i].position = chem.gmeObj.transform.TransformPoint(x, chem.labRongQi.HRStep[0, 0] + particleSize, z);
                        particles[i].velocity = new Vector3(particles[i].velocity.x * 0.5f, -particles[i].velocity.y * 0.5f, particles[i].velocity.z * 0.5f);
                    }
                    else if (y >= chem.labRongQi.HRStep[chem.labRongQi.HRCount - 1, 0] - particleSize && chem.chemContainer.isMiFeng)
                    {
                        // The top is clamped only when isMiFeng is true; otherwise particles may
                        // rise past it.
                        particles[i].position = chem.gmeObj.transform.TransformPoint(new Vector3(x, chem.labRongQi.HRStep[chem.labRongQi.HRCount - 1, 0] - particleSize, z));

                        #region 稍微往反方向运动一点以抵消受热膨胀的进出效果
                        particles[i].velocity = new Vector3(particles[i].velocity.x * 0.5f, -particles[i].velocity.y * 0.5f, particles[i].velocity.z * 0.5f);
                        #endregion
                    }
                }
                else
                {
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    // Zero remaining lifetime makes the system remove the particle once
                    // SetParticles writes it back.
                    particles[i].remainingLifetime = 0;
                }
            }

            ps.SetParticles(particles, particleCount);
        }
    }
}
