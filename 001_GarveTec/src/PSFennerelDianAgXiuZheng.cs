/*
 * Keeps the particles of the attached ParticleSystem inside the shape of the container found at
 * the object's root. Each LateUpdate reads every live particle, renews its lifetime, shrinks it if
 * it is taller than the liquid, and removes it if it rises above the cut plane. It then pulls any
 * particle that strays outside the radius allowed at its height back to that radius and writes the
 * particles back.
 */
using UnityEngine;

public class PSFennerelDianAgXiuZheng : MonoBehaviour {

    private ParticleSystem psAg;
    private LabObjectChem labShiGuan;

    void Start () {
        psAg = this.gameObject.GetComponent<ParticleSystem>();
        // Looks up the LabObjectChem for the root one level up from this object; LateUpdate
        // dereferences it without a null check.
        labShiGuan = Lab3D.FindLabObjectByGameObject(Lab3D.GetRootGameObjectFormChild(this.gameObject, 1)) as LabObjectChem;
    }

    void LateUpdate() {
        if (psAg.isPlaying == false) {
            return;
        }
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psAg.particleCount];
        int count = psAg.GetParticles(particles);
        for (int i = 0; i < count; i++) {
            // Any particle with less than 0.8 lifetime left is reset to 1.0, so particles never
            // die of age while the system plays.
            if (particles[i].remainingLifetime < 0.8f) { particles[i].remainingLifetime = 1.0f; }
            // The particle's z plus the system's local y is used as height, and x plus local x as
            // horizontal offset.
            float tmpY = particles[i].position.z + psAg.transform.localPosition.y;
            float tmpX = particles[i].position.x + psAg.transform.localPosition.x;
            float r = 0.0f;
            float size = particles[i].GetCurrentSize(psAg);
            if (size > labShiGuan.labRongQi.liquidHeight) {
                particles[i].startSize *= 0.8f;
            }
            // A particle above the cut plane, less half its size, is sent far away with zero
            // lifetime so that it is dropped.
            if (tmpY > -size / 2f + labShiGuan.labRongQi.cutPlanePosition.y) {
                particles[i].position = new Vector3(0,0,10000);
                particles[i].remainingLifetime = 0.0f;
                continue;
            }
            float tmpR = tmpX * tmpX + particles[i].position.y * particles[i].position.y;
            float rad = Math3D.XYToRad(tmpX, particles[i].position.y);
            // HRStep holds (height, radius) rows in rising height. For example, rows (0, 0.01) and
            // (0.02, 0.015) at tmpY 0.01 give a fraction of 1 − 0.01/0.02 = 0.5, so r = 0.0125 −
            // size.
            for (int v = 0; v < labShiGuan.labRongQi.HRCount - 1; v++) {
                if (tmpY >= labShiGuan.labRongQi.HRStep[v, 0] && tmpY < labShiGuan.labRongQi.HRStep[v + 1, 0]) {
                    r = labShiGuan.labRongQi.HRStep[v, 1]
                        + (1.0f - (labShiGuan.labRongQi.HRStep[v + 1, 0] - tmpY) / (labShiGuan.labRongQi.HRStep[v + 1, 0] - labShiGuan.labRongQi.HRStep[v, 0]))
                        * (labShiGuan.labRongQi.HRStep[v + 1, 1] - labShiGuan.labRongQi.HRStep[v, 1])
                        - size;
                    // Only particles beyond r are moved, keeping their angle and height. No row
                    // matches a height outside the table, so such particles stay unclamped.
                    if (tmpR > r * r) {
                        particles[i].position = new Vector3(r*Mathf.Cos(rad) - psAg.transform.localPosition.x,r*Mathf.Sin(rad),particles[i].position.z);
                    }
                    break;
                }
            }
        }
        psAg.SetParticles(particles, count);
    }
    void Update() {

    }



}
