/*
 * Each frame, while the attached particle system plays, moves every particle above the cut plane
 * of the container holding the emitter to a far-off point.
 */
using UnityEngine;

public class PSQiPao : MonoBehaviour
{
    private  ParticleSystem ps;
    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (ps.isPlaying)
        {
            // Null when the emitter is in no container, so no particle is moved.
            LabObjectChem labObjectChem = LabRongQi.WorldPositionInWitchRongQi(transform.position, out float objMiniScale);
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
            int dataNum = ps.GetParticles(particles);
            for (int i = 0; i < dataNum; i++)
            {
                Vector3 worldPos = particles[i].position;

                // Compares the particle's y plus the emitter's y against the cut plane converted
                // into world space.
                if (labObjectChem != null && worldPos.y + transform.position.y > labObjectChem.gmeObj.transform.TransformPoint(labObjectChem.labRongQi.cutPlanePosition).y)
                {
                    particles[i].position = new Vector3(1000, 0, 0);
                }
            }
            // Writes the edited copies back.
            ps.SetParticles(particles, dataNum);
        }

    }

}
