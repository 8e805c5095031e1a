/*
 * Recolours the particles of the object's "water_drop_steady" child according to which reagent its
 * chemical container holds. Start caches the container and the particle system. Each frame, Update
 * picks a colour ramp, and ChangeColor writes that ramp into each live particle according to its
 * age.
 */
using UnityEngine;

public class chm_zenvano_022_ChangeColor : MonoBehaviour
{
    public float changeColorTime;
     LabObjectChem labobj;
    ParticleSystem ps;
    float timer;
    void Start()
    {
        labobj = Lab3D.FindLabObjectByGameObject(this.gameObject) as LabObjectChem;
        ps = Lab3D.GetChildGameObjectByName(this.gameObject, "water_drop_steady").GetComponent<ParticleSystem>();
    }
    void Update()
    {
        // While ReagentA is present, its colour channels are forced to 240 and particles fade from
        // white to a. timer grows only in this branch and is never reset. After 10 s, a second
        // ramp from a to b over 20 s overwrites the first within the same frame.
        if (labobj.chemContainer.GetYPIndex("ReagentA") != -1)
        {
            labobj.chemContainer.yp[labobj.chemContainer.GetYPIndex("ReagentA")].color_R = 240f;
            labobj.chemContainer.yp[labobj.chemContainer.GetYPIndex("ReagentA")].color_G = 240f;
            labobj.chemContainer.yp[labobj.chemContainer.GetYPIndex("ReagentA")].color_B = 240f;

            Color a = new Color(41f / 255f, 58f / 255f, 54f / 255f);
            ChangeColor(ps, Color.white, a, changeColorTime);

            timer += Time.deltaTime;
            if (timer > 10)
            {
                Color b = new Color(56f / 255f, 1f / 255f, 0);
                ChangeColor(ps, a, b, 20f);
            }
        }
        else if (labobj.chemContainer.GetYPIndex("ReagentB") != -1)
        {
            // Both ends are the same colour, so every particle gets that fixed colour whatever its
            // age.
            ChangeColor(ps, new Color(56f / 255f, 1f / 255f, 0), new Color(56f / 255f, 1f / 255f, 0), 0.1f);
        }
    }

    void ChangeColor(ParticleSystem ps ,Color A, Color B, float timer)
    {
        if (ps.isPlaying)
        {
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
            // GetParticles returns how many particles it copied, and only that many are changed
            // and written back.
            int number = ps.GetParticles(particles);

            for (int i = 0; i < number; i++)
            {
                // The factor is particle age divided by the duration, and Color.Lerp clamps it to
                // 0..1. A particle 5 s old with a duration of 20 gets 0.25.
                particles[i].startColor = Color.Lerp(A, B, (particles[i].startLifetime - particles[i].remainingLifetime) / timer);
            }

            ps.SetParticles(particles, number);
        }
    }
}
