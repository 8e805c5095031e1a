/*
 * Corrects the live particles of a liquid effect so they stay inside a container: the particles
 * are copied out of the system, their position, size, velocity and lifetime are adjusted, and they
 * are written back with SetParticles. Heights use a container frame in which particle z plus
 * localPosition.y is height and particle x plus localPosition.x is horizontal, tilted by forceDeg
 * or oldQingDaoDeg. The HRStep table of (height, radius) rows limits particles sideways, and its
 * first row sets the floor, while cutPlanePosition sets the cap. Types 1 and 2 also use up
 * per-colour reduce counts and leave chemContainer.psLeftTime at 0.78 for the next call.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

//液位，流量计算

public partial class LabRongQi : MonoBehaviour
{

    /// <summary>
    /// iType selects the rule set: 0 kills particles that cross the surface plane, 1 adds outward
    /// drift and pushes particles back under the plane, and 2 holds particles nearly still with a
    /// looser wall margin. A null system returns at once, and any other iType only shrinks
    /// oversized particles.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        if (ps == null)
            return;

        // GetParticles fills a copy, so none of the edits below take effect until SetParticles at
        // the end.
        ParticleSystem.Particle[] particleList = new ParticleSystem.Particle[ps.particleCount];
        int numParticlesAlive = ps.GetParticles(particleList);

        float angle = 0;
        // forceDeg overrides the stored pour angle; both are in degrees, and 0 keeps the container
        // upright.
        if (labObj.labRongQi.isForceDeg)
            angle = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        else
            angle = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

        for (int iii = 0; iii < numParticlesAlive; iii++)
        {
            // Converts the particle into the container frame. The writes further down subtract the
            // same offsets to convert back.
            float posZ = particleList[iii].position.z + localPosition.y;
            float posX = particleList[iii].position.x + localPosition.x;
            float psRealHeight = particleList[iii].GetCurrentSize(ps);

            // Halves of this size are used as a margin throughout, so a particle taller than the
            // liquid is shrunk by 20% on each call until it fits.
            if (psRealHeight > labObj.labRongQi.liquidHeight)
                particleList[iii].startSize *= 0.8f;

            if (iType == 0)
            {
                // A particle below zero height is moved to the axis, one size above zero.
                if (posZ - psRealHeight < 0)
                    particleList[iii].position = new Vector3(0, 0, psRealHeight);

                // Tests whether the top (centre plus half size), projected on the tilted up axis,
                // is above the cut plane's projection. Such particles are killed rather than
                // moved.
                if (posX * Mathf.Sin(angle) + posZ * Mathf.Cos(angle) > -psRealHeight / 2f + labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(angle) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(angle))
                {
                    particleList[iii].remainingLifetime = 0;
                    continue;
                }

                float posY = particleList[iii].position.y;
                float distSq = posX * posX + posY * posY;
                float posAngle = Math3D.XYToRad(posX, posY);

                // Only a particle whose height lies in [h(t), h(t+1)) gets a wall. Rows with equal
                // heights can never match, which avoids a zero divisor, and with fewer than two
                // rows no clamp happens.
                for (int t = 0; t < labObj.labRongQi.HRCount - 1; t++)
                {
                    if (posZ >= labObj.labRongQi.HRStep[t, 0] && posZ < labObj.labRongQi.HRStep[t + 1, 0])
                    {
                        // Interpolates linearly, r(t) + (z - h(t)) / (h(t+1) - h(t)) * (r(t+1) -
                        // r(t)), then subtracts the size. For example, with rows (0, 0.02) and
                        // (0.1, 0.04), z 0.05 and size 0.005, this gives 0.03 - 0.005 = 0.025.
                        float lengthRadius = labObj.labRongQi.HRStep[t, 1] + (1f - (labObj.labRongQi.HRStep[t + 1, 0] - posZ) /
                            (labObj.labRongQi.HRStep[t + 1, 0] - labObj.labRongQi.HRStep[t, 0])) * (labObj.labRongQi.HRStep[t + 1, 1] - labObj.labRongQi.HRStep[t, 1]) - psRealHeight;
                        if (distSq > lengthRadius * lengthRadius)
                        {
                            // Puts the particle on the wall at its original polar angle and keeps
                            // its height.
                            particleList[iii].position = new Vector3(lengthRadius * Mathf.Cos(posAngle) - localPosition.x, lengthRadius * Mathf.Sin(posAngle), particleList[iii].position.z);
                        }
                        break;
                    }
                }
            }
            else if (iType == 1)
            {
                // The outward speed falls with height and with the emit count. For example, z
                // 0.005, count 2 and a random factor of 1 give zoom (1 + 1) * 2 = 4 and speed
                // 0.002 / 4 = 0.0005.
                if (labObj.labRongQi.emitCountFennerelDianA > 0)
                {
                    Vector3 posTemp = particleList[iii].position;
                    float velocityAngle = Math3D.XYToRad(posTemp.x, posTemp.y);
                    float zoomRatio = (1f + Mathf.Abs(posTemp.z) * 200f) * labObj.labRongQi.emitCountFennerelDianA;
                    float randomSpeed = UnityEngine.Random.value * 2f;
                    float speed = 0.002f * randomSpeed / zoomRatio;
                    particleList[iii].velocity = new Vector3(speed * Mathf.Cos(velocityAngle), speed * Mathf.Sin(velocityAngle), -0.0002f);
                }
                else
                {
                    Vector3 velocity = particleList[iii].velocity;
                    // When there is no emission, a nearly still particle loses all horizontal
                    // velocity. Otherwise its kept components shrink by 1.2 on each call, and the
                    // downward z speed stays fixed.
                    if (Mathf.Abs(velocity.x) < 0.0001f && velocity.z < 0.0002f)
                    {
                        particleList[iii].velocity = new Vector3(0, 0, -0.0002f);
                    }
                    else
                    {
                        particleList[iii].velocity = new Vector3(velocity.x / 1.2f, velocity.z / 1.2f, -0.0002f);
                    }
                }

                // Lifetimes in (0.8, 1.2] snap to exactly 1 so that they pass the 0.98 test below.
                if (particleList[iii].remainingLifetime <= 1.2f && particleList[iii].remainingLifetime > 0.8f)
                    particleList[iii].remainingLifetime = 1;

                if (particleList[iii].remainingLifetime >= 0.98f)
                {
                    // Each matching slot with a count above zero gives the particle psLeftTime and
                    // spends one count. There is no break, so slots that share a colour can each
                    // be spent by one particle. If psLeftTime is 0.78, as a previous call left it,
                    // a matched particle falls below both 0.8 and 0.98 and is not counted again.
                    for (int j = 0; j < labObj.labRongQi.psReduceCountA; j++)
                    {
                        if (labObj.labRongQi.psReducePSCountA[j] <= 0)
                            continue;
                        if (particleList[iii].startColor == labObj.labRongQi.psReducePSColorA[j])
                        {
                            particleList[iii].remainingLifetime = labObj.chemContainer.psLeftTime;
                            labObj.labRongQi.psReducePSCountA[j]--;
                        }
                    }
                }

                float cutHeight = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(angle) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(angle);
                float topHeight = posX * Mathf.Sin(angle) + posZ * Mathf.Cos(angle) + psRealHeight / 2f;
                // The particle is moved back along the tilted up axis by the overshoot. Because
                // sin² + cos² = 1, its top lands exactly on the plane. For example, at angle 0
                // with a cut of 0.1, z 0.098 and size 0.006, the overshoot is 0.001 and z becomes
                // 0.097.
                if (topHeight > cutHeight)
                {
                    float overHeight = topHeight - cutHeight;
                    posZ -= overHeight * Mathf.Cos(angle);
                    posX -= overHeight * Mathf.Sin(angle);
                    particleList[iii].position = new Vector3(posX - localPosition.x, particleList[iii].position.y, posZ - localPosition.y);
                }

                // Rests the particle's bottom on the first profile height.
                if (posZ - psRealHeight / 2f < labObj.labRongQi.HRStep[0, 0])
                {
                    posZ = labObj.labRongQi.HRStep[0, 0] + psRealHeight / 2f;
                    particleList[iii].position = new Vector3(particleList[iii].position.x, particleList[iii].position.y, posZ - localPosition.y);
                }

                float posY = particleList[iii].position.y;
                float distSq = posX * posX + posY * posY;
                float posAngle = Math3D.XYToRad(posX, posY);

                for (int i = 0; i < labObj.labRongQi.HRCount - 1; i++)
                {
                    if (posZ >= labObj.labRongQi.HRStep[i, 0] && posZ < labObj.labRongQi.HRStep[i + 1, 0])
                    {
                        float crossSectionRadius = labObj.labRongQi.HRStep[i, 1] + (1f - (labObj.labRongQi.HRStep[i + 1, 0] - posZ) /
                            (labObj.labRongQi.HRStep[i + 1, 0] - labObj.labRongQi.HRStep[i, 0])) * (labObj.labRongQi.HRStep[i + 1, 1] - labObj.labRongQi.HRStep[i, 1]);
                        // A particle nearly as wide as the section gets its start size set to 20%
                        // of the radius. psRealHeight still holds the old size for the rest of
                        // this call.
                        if (psRealHeight > crossSectionRadius * 0.95f)
                            particleList[iii].startSize = crossSectionRadius * 0.2f;

                        // Type 1 keeps a full size from the wall, while type 2 below keeps half a
                        // size.
                        float lengthRadius = crossSectionRadius - psRealHeight;
                        if (distSq > lengthRadius * lengthRadius)
                        {
                            particleList[iii].position = new Vector3(lengthRadius * Mathf.Cos(posAngle) - localPosition.x, lengthRadius * Mathf.Sin(posAngle), particleList[iii].position.z);
                        }
                        break;
                    }
                }
            }
            else if (iType == 2)
            {
                // Type 2 particles only sink very slowly, and the same steps as type 1 follow
                // using the B-side reduce table.
                particleList[iii].velocity = new Vector3(0, 0, -0.00001f);

                if (particleList[iii].remainingLifetime <= 1.2f && particleList[iii].remainingLifetime > 0.8f)
                    particleList[iii].remainingLifetime = 1;

                if (particleList[iii].remainingLifetime >= 0.98f)
                {
                    for (int j = 0; j < labObj.labRongQi.psReduceCountB; j++)
                    {
                        if (labObj.labRongQi.psReducePSCountB[j] <= 0)
                            continue;
                        if (particleList[iii].startColor == labObj.labRongQi.psReducePSColorB[j])
                        {
                            particleList[iii].remainingLifetime = labObj.chemContainer.psLeftTime;
                            labObj.labRongQi.psReducePSCountB[j]--;
                        }
                    }
                }

                float cutHeight = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(angle) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(angle);
                float topHeight = posX * Mathf.Sin(angle) + posZ * Mathf.Cos(angle) + psRealHeight / 2f;
                if (topHeight > cutHeight)
                {
                    float overHeight = topHeight - cutHeight;
                    posZ -= overHeight * Mathf.Cos(angle);
                    posX -= overHeight * Mathf.Sin(angle);
                    particleList[iii].position = new Vector3(posX - localPosition.x, particleList[iii].position.y, posZ - localPosition.y);
                }

                if (posZ - psRealHeight / 2f < labObj.labRongQi.HRStep[0, 0])
                {
                    posZ = labObj.labRongQi.HRStep[0, 0] + psRealHeight / 2f;
                    particleList[iii].position = new Vector3(particleList[iii].position.x, particleList[iii].position.y, posZ - localPosition.y);
                }

                float posY = particleList[iii].position.y;
                float distSq = posX * posX + posY * posY;
                float posAngle = Math3D.XYToRad(posX, posY);

                for (int i = 0; i < labObj.labRongQi.HRCount - 1; i++)
                {
                    if (posZ >= labObj.labRongQi.HRStep[i, 0] && posZ < labObj.labRongQi.HRStep[i + 1, 0])
                    {
                        float crossSectionRadius = labObj.labRongQi.HRStep[i, 1] + (1f - (labObj.labRongQi.HRStep[i + 1, 0] - posZ) /
                            (labObj.labRongQi.HRStep[i + 1, 0] - labObj.labRongQi.HRStep[i, 0])) * (labObj.labRongQi.HRStep[i + 1, 1] - labObj.labRongQi.HRStep[i, 1]);
                        if (psRealHeight > crossSectionRadius * 0.95f)
                            particleList[iii].startSize = crossSectionRadius * 0.2f;

                        float lengthRadius = crossSectionRadius - psRealHeight / 2f;
                        if (distSq > lengthRadius * lengthRadius)
                        {
                            particleList[iii].position = new Vector3(lengthRadius * Mathf.Cos(posAngle) - localPosition.x, lengthRadius * Mathf.Sin(posAngle), particleList[iii].position.z);
                        }
                        break;
                    }
                }
            }
        }

        // Writes back only the alive count, so particles killed by a zero lifetime are dropped by
        // the system.
        ps.SetParticles(particleList, numParticlesAlive);

        // Resets the lifetime handed to matched particles on the next call. Type 0 leaves it
        // unchanged.
        if (iType == 1 || iType == 2)
        {
            labObj.chemContainer.psLeftTime = 0.78f;
        }
    }

}
