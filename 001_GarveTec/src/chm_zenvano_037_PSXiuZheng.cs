/*
 * Keeps a particle system's particles inside lab containers every frame after animation updates.
 * Each live particle is looked up in a container, removed if it lies in none, and otherwise moved
 * into that container's local space. There it is clamped against the HRStep profile, whose rows
 * pair a height ([k,0]) with a radius ([k,1]). The particle is then written back in world space.
 */
using UnityEngine;
using DG.Tweening;


public class chm_zenvano_037_PSXiuZheng : MonoBehaviour {

    /// <summary>
    /// Cached in Start, so LateUpdate needs a ParticleSystem on this object.
    /// </summary>
    ParticleSystem ps;

    void Start () {
        ps = GetComponent<ParticleSystem>();
    }

    void LateUpdate()
    {
        if (ps.isPlaying == false)
        {
            return;
        }
        // A new buffer sized to the live particle count is allocated every frame.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];

        int count = ps.GetParticles(particles);

        for (int i = 0; i < count; i++)
        {
            // Half the particle size is used as a margin so the particle's edge, not its centre,
            // stays inside the wall.
            float size = particles[i].GetCurrentSize(ps) / 2;

            LabObjectChem container = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, particles[i].position, out float fWaterDistance);
            if (container == null)
            {
                // A zero remaining lifetime removes a particle that lies in no container.
                particles[i].remainingLifetime = 0;
                continue;
            }
            Vector3 local = container.gmeObj.transform.InverseTransformPoint(particles[i].position);

            float x = local.x;
            float z = local.z;
            float y = local.y;

            float r = Mathf.Sqrt(x * x + z * z);

            // Above the highest step, the top row's radius is the limit.
            if (y > container.labRongQi.HRStep[container.labRongQi.HRCount - 1, 0])
            {
                if (r > container.labRongQi.HRStep[container.labRongQi.HRCount - 1, 1] + size)
                {
                    float rad = Math3D.XYToRad(x, z);

                    r = container.labRongQi.HRStep[container.labRongQi.HRCount - 1, 1] 
                        - size;
                    x = r * Mathf.Cos(rad);
                    z = r * Mathf.Sin(rad);
                }
                else
                {
                    // This pushes x outward by its sign; z barely changes because the angle is 0
                    // or PI.
                    float rad = local.x > 0 ? 0 : Mathf.PI;
                    x += 0.01f * Time.deltaTime * Mathf.Cos(rad);
                z += 0.01f * Time.deltaTime * Mathf.Sin(rad);

                }
            }
            // A particle below the lowest step is lifted onto the floor.
            if (y < container.labRongQi.HRStep[0, 0])
            {
                y = container.labRongQi.HRStep[0, 0] + size;
            }
            else
            {
                int hrStepNum = 0;
                while (hrStepNum < container.labRongQi.HRCount - 1)
                {
                    if (y < container.labRongQi.HRStep[hrStepNum + 1, 0])
                    {
                        if (y >= container.labRongQi.HRStep[hrStepNum, 0])
                        {

                            // The radius is interpolated between the two rows. For heights 0 and
                            // 1, radii 0.2 and 0.4, y 0.5 and size 0.01, limit = 0.2 + 0.5*0.2 -
                            // 0.01 = 0.29.
                            float limit = container.labRongQi.HRStep[hrStepNum, 1] +
                (1-((container.labRongQi.HRStep[hrStepNum + 1, 0]
                     - y) /
                (container.labRongQi.HRStep[hrStepNum + 1, 0]
                     - container.labRongQi.HRStep[hrStepNum, 0])))
                *(container.labRongQi.HRStep[hrStepNum + 1, 1] -
                container.labRongQi.HRStep[hrStepNum, 1]
                ) - size;

                            if (r > limit)
                            {
                                float f = Math3D.XYToRad(x, z);

                                r = limit;
                                x = r * Mathf.Cos(f);
                                z = r * Mathf.Sin(f);
                            }
                        }
                        // The scan stops at the first row above y.
                        break;
                    }
                    hrStepNum++;
                }
            }
            // Local changes are mapped back through the same container transform.
            particles[i].position = container.gmeObj.transform.TransformPoint(new Vector3(
                (x),
                (y),
                (z)));
        }
        // Only the first count entries are written back.
        ps.SetParticles(particles, count);
    }
}
