/*
 * Keeps the attached particles on a bowl and a spray. Start caches this object's particle system
 * and the LabObjectChem for gmeRlp, whose labRongQi.HRStep table LateUpdate reads, so Start must
 * run first. Each LateUpdate moves this object to the top of the penShui spray. It then rewrites
 * this object's own particles: those inside a container are kept or killed, and the rest are
 * pressed onto the bowl wall or thrown away.
 */
using UnityEngine;

public class XiuZhengPs : MonoBehaviour
{
    ParticleSystem ps;
    public ParticleSystem penShui;
    public GameObject gmeRlp;
    LabObjectChem labRlp;

    /// <summary>
    /// Running maximum height of the spray particles within one LateUpdate. It is reset to -1 after
    /// use so each frame searches again instead of keeping an old peak.
    /// </summary>
    float y;

    // Start is called before the first frame update
    void Start()
    {
        ps = GetComponent<ParticleSystem>();
        labRlp = Lab3D.FindLabObjectByGameObject(gmeRlp) as LabObjectChem;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void LateUpdate()
    {
        if (penShui.isPlaying)
        {
            ParticleSystem.Particle[] penSh = new ParticleSystem.Particle[penShui.particleCount];
            // GetParticles returns how many particles it copied, and that count bounds the loop.
            int len2 = penShui.GetParticles(penSh);
            int d = 0;
            while (d < len2)
            {
                if (penSh[d].position.y > y)
                    y = penSh[d].position.y;      //取喷水粒子的最高点
                d++;
            }

            transform.position = new Vector3(penShui.transform.position.x, y, penShui.transform.position.z);
            y = -1;
        }

        if (ps.isPlaying)
        {
            ParticleSystem.Particle[] shZhch = new ParticleSystem.Particle[ps.particleCount];
            int len = ps.GetParticles(shZhch);
            int j = 0;

            while (j < len)
            {
                float halfSize = shZhch[j].GetCurrentSize(ps) / 2f;
                float hr;
                LabObjectChem rlp = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, shZhch[j].position, out hr);
                if (rlp != null)
                {
                    // A negative hr from the container lookup ends the particle and parks it far
                    // above the scene. Otherwise a particle inside a container is left unchanged.
                    if (hr < 0)
                    {
                        shZhch[j].remainingLifetime = 0;
                        shZhch[j].position = new Vector3(0, 1000, 0);
                    }
                    j++;
                    continue;
                }

                float dy = gmeRlp.transform.position.y - shZhch[j].position.y;
                // The lower bowl is treated as a sphere of radius 0.039 centred 0.039 below
                // gmeRlp. With dy 0.039, x is 0, the angle is 90° and r is 0.039; with dy of 0.078
                // or more, the ratio clamps to -1 and r is 0. A dy of exactly 0.086, or of 0 and
                // below, matches no branch and is left as is.
                if (dy < 0.086f && dy > 0)        //碗的下半部分：水珠贴着碗壁
                {
                    float x = shZhch[j].position.y - (gmeRlp.transform.position.y - 0.039f);
                    float angle = Mathf.Acos(Mathf.Clamp(x / 0.039f, -1f, 1f));
                    float r = 0.039f * Mathf.Sin(angle);
                    Vector3 axisPoint = new Vector3(gmeRlp.transform.position.x, shZhch[j].position.y, 0);
                    Vector3 dir = (shZhch[j].position - axisPoint).normalized;
                    shZhch[j].position = dir * (r - halfSize) + new Vector3(gmeRlp.transform.position.x, shZhch[j].position.y, 0);
                }
                else if (dy > 0.086f && dy <= labRlp.labRongQi.HRStep[labRlp.labRongQi.HRCount - 1, 0])
                {
                    // Above the lower bowl and up to the last HRStep height, particles are set at
                    // radius HRStep[28,1] minus half their size, keeping only a randomly scaled
                    // vertical speed.
                    Vector3 axisPoint = new Vector3(gmeRlp.transform.position.x, shZhch[j].position.y, 0);
                    Vector3 dir = (shZhch[j].position - axisPoint).normalized;
                    shZhch[j].position = dir * (labRlp.labRongQi.HRStep[28, 1] - halfSize) + new Vector3(gmeRlp.transform.position.x, shZhch[j].position.y, 0);
                    shZhch[j].velocity = new Vector3(0, shZhch[j].velocity.y * UnityEngine.Random.Range(0.8f, 1.2f), 0);
                }
                else if (dy > labRlp.labRongQi.HRStep[labRlp.labRongQi.HRCount - 1, 0])
                {
                    shZhch[j].position = new Vector3(0, 1000, 0);           //抛到外面
                }

                j++;
            }

            ps.SetParticles(shZhch, len);
        }
    }
}
