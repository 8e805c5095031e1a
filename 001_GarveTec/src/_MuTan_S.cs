/*
 * Registers its object as a free-moving chemistry lab object holding 0.2 mol of metallic Fe, then
 * each frame sizes and tints two cubes from the remaining Fe and the container temperature. Once
 * hot enough it sets iHeatingType to 3 and holds the temperature at 400 or more. It then looks for
 * another lab object whose tube axis region holds the flare, and uses that container's share of
 * GasYPName in its gas (0.21 outside any container) to start, stop or put out the flare and
 * sparks. LateUpdate reshapes the spark particles in the parent container's local space. Awake
 * must run first, since every other method reads labObj.
 */
using UnityEngine;

public class _MuTan_S : MonoBehaviour
{
    private const string GasYPName = "GAS_YP_NAME";

    public GameObject gmeFlare;
    public GameObject gmeSparks;

    public GameObject gmeCubeMuTan1;
    public GameObject gmeCubeMuTan2;  

    _MuTiaoDuan_S scriptMuTiaoDuan;

    ParticleSystem psFlare;
    ParticleSystem psSparks;

    LabObjectChem labObj;

    void Awake()
    {
        // ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to get the same number: if
        // the counter was 5, the name gets 5, the counter becomes 6, and showName uses 6 - 1 = 5.
        gameObject.name = "对象" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj     = gameObject;
        labObj.name       = gameObject.name;
        labObj.showName   = "对象" + (Lab3D.ObjNameNO - 1);

        //允许在仿真过程中移动：自由对象
        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody      = false;
        labObj.isUseGravity     = false;
        labObj.isKinematic      = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The lower y limit sits 0.005 above the desktop minimum, while the other limits are the
        // desktop bounds themselves.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);     

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "对象");
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();

        labObj.chemContainer.isMiFeng = true;

        // The 0.2 mol loaded here is the divisor used in Update to scale the cube, so a full load
        // gives scale factor 1.
        labObj.chemContainer.AddYP("Fe", 0.2f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Fe")] = 1;//1：金属
        labObj.chemContainer.fanYingSpeed = 3;

        labObj.chemContainer.iHeatingType = 0;//0：没有 1：有坩埚 2：有加热罩 3：喷灯加热

        psFlare.Stop();
        psSparks.Stop();
    }

    // Update is called once per frame
    void Update ()
    {     
        float dmol_fe = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")];

        // For example, 0.1 mol left gives rd = 0.5 and a cube of 0.006 x 0.009 x 0.004.
        float rd = dmol_fe / 0.2f;
        gmeCubeMuTan1.transform.localScale = new Vector3(0.012f * rd, 0.018f * rd, 0.008f * rd);

        if (labObj.chemContainer.wendu > 300)
        {
            //升温
            if (dmol_fe > 0.001f && labObj.chemContainer.wendu > 400)
            {
                labObj.chemContainer.iHeatingType = 3;//0：没有 1：有坩埚 2：有加热罩 3：喷灯加热
            }

            //点燃后温度保持不低于400
            if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu < 400)
            {
                labObj.chemContainer.wendu = 400;
            }

            // The tint ramps over 300 to 500. At 350, rc = 0.25, x = (29.25 + 18) / 255 ≈ 0.185
            // and y ≈ 0.099. From 500 up, rc is capped at 1, so x = 135/255 and y = 47/255.
            float rc = (labObj.chemContainer.wendu - 300) / 200f;
            if (rc > 1) rc = 1;

            float x = (117 * rc + 18) / 255f;
            float y = (29 * rc + 18) / 255f;

            gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color = new Color(x, y, 0);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(x, y, 0);
        }
        else if (labObj.chemContainer.iHeatingType != 3)
        {
            // 0.0706 is about 18/255, the same level the warm ramp starts from at rc = 0.
            gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color = new Color(0.0706f, 0.0706f, 0.0706f);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color = new Color(0.0706f, 0.0706f, 0.0706f);
        }

        //查找火焰所在的容器
        Vector3 vFlarePos = gmeFlare.transform.position;
        // objContainer is reset to null after each container that does not hold the flare. It is
        // non-null after the loop only when the break was reached, and parentName is then that
        // container's name; otherwise parentName is left empty.
        LabObjectChem objContainer = null;
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.name == labObj.name)
            {
                continue;
            }

            objContainer = obj as LabObjectChem;
            if (objContainer == null)
            {
                continue;
            }

            Vector3 vPt = objContainer.gmeObj.transform.InverseTransformPoint(vFlarePos);
            // The flare must lie within the axis height range, short of the top by 0.02, and
            // within radius daoGuanAxisR of the container's local y axis.
            if (vPt.y >= objContainer.labRongQi.daoGuanAxisMin.y
                && vPt.y <= objContainer.labRongQi.daoGuanAxisMax.y - 0.02f
                && vPt.x * vPt.x + vPt.z * vPt.z <= objContainer.labRongQi.daoGuanAxisR * objContainer.labRongQi.daoGuanAxisR)
            {
                labObj.parentName = objContainer.name;
                break;
            }

            labObj.parentName = string.Empty;
            objContainer = null;
        }

        //容器中反应气体所占比例，不在容器中时按空气计算
        float fGasRate = 0.21f;
        if (objContainer != null)
        {
            float dmol_gas = 0;
            int index = objContainer.chemContainer.GetYPIndex(GasYPName);
            if (index != -1)
            {
                dmol_gas = objContainer.chemContainer.yp_mol[index];
            }

            // A container with almost no gas gives a rate of 0, which puts the fire out below.
            if (objContainer.chemContainer.all_qiti_mol < 1e-10)
            {
                fGasRate = 0;
            }
            else
            {
                fGasRate = dmol_gas / objContainer.chemContainer.all_qiti_mol;
            }
        }

        // Above 0.3 the effects start, but only while ignited. From above 0.1 up to 0.3 they stop
        // but iHeatingType stays 3, so a richer gas relights them. At 0.1 or below, ignition is
        // also cleared and must be reached again above 400. Plain air (0.21) falls in the middle
        // band.
        if (fGasRate > 0.3f)
        {
            if (labObj.chemContainer.iHeatingType == 3 && !psFlare.isPlaying)
            {
                psFlare.Play();
                psSparks.Play();
            }
        }
        else if (fGasRate > 0.1f)
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
        }
        else
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
            labObj.chemContainer.iHeatingType = 0;//0：没有 1：有坩埚 2：有加热罩 3：喷灯加热
        }

        //不足的情况下，始终补充，并熄灭
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] <= 0.0002f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] = 0.0002f;
            labObj.chemContainer.iHeatingType = 0;//0：没有 1：有坩埚 2：有加热罩 3：喷灯加热
            psFlare.Stop();
            psSparks.Stop();
        }
    }

    //粒子重力不受影响问题：用调用LateUpdate解决
    void LateUpdate()
    {
        // Particles are only reshaped while sparks play inside a parent container.
        if (!psSparks.isPlaying) return;
        if (labObj.parentName == string.Empty) return;

        LabObjectChem objParent = null;
        foreach (LabObject obj in Lab3D.labObjs)
        {
            if (obj.name == labObj.parentName)
            {
                objParent = obj as LabObjectChem;
                break;
            }
        }

        // vCenter is the emitter position in the parent's local space; each particle's radius is
        // measured from it.
        Vector3 vCenter = objParent.gmeObj.transform.InverseTransformPoint(psSparks.transform.position);

        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psSparks.particleCount];
        int particleCount = psSparks.GetParticles(particles);

        float h1 = 0.001f;//1mm

        for (int k = 0; k < particleCount; k++)
        {
            Vector3 vPt = objParent.gmeObj.transform.InverseTransformPoint(particles[k].position);
            float fY = vPt.y;

            //绕中心旋转并向外扩散
            float dx = vPt.x - vCenter.x;
            float dz = vPt.z - vCenter.z;
            float fR = Mathf.Sqrt(dx * dx + dz * dz);
            float fRad = Math3D.XYToRad(dx, dz);
            // The radius grows by 0.01 per second: a particle at radius 0.02 with a deltaTime of
            // 0.02 moves to 0.0202. The angle from Math3D.XYToRad is then fed back through Cos and
            // Sin.
            fR += 0.01f * Time.deltaTime;

            float fX = vCenter.x + fR * Mathf.Cos(fRad);
            float fZ = vCenter.z + fR * Mathf.Sin(fRad);

            bool isDie = false;
            // HRStep is read as rows of height (column 0) and radius (column 1). Row 0 gives the
            // bottom height, and h1 keeps particles 1 mm above it.
            if (fY < objParent.labRongQi.HRStep[0, 0] + h1)
            {
                //低于容器底部
                isDie = true;
            }
            else
            {
                // The wall test measures from the parent's axis, not from vCenter.
                float fR1 = Mathf.Sqrt(fX * fX + fZ * fZ);
                for (int i = 0; i < objParent.labRongQi.HRCount - 1; i++)
                {
                    if (fY >= objParent.labRongQi.HRStep[i, 0] && fY < objParent.labRongQi.HRStep[i + 1, 0])
                    {
                        // This is linear interpolation, because 1 - (y1 - fY)/(y1 - y0) equals (fY
                        // - y0)/(y1 - y0). For rows (0, 0.03) and (0.1, 0.05) at fY = 0.05, r1 =
                        // 0.04 - 0.001 = 0.039. Above the last row no row matches and the particle
                        // survives.
                        float r1 = objParent.labRongQi.HRStep[i, 1]
                            + (1 - (objParent.labRongQi.HRStep[i + 1, 0] - fY) / (objParent.labRongQi.HRStep[i + 1, 0] - objParent.labRongQi.HRStep[i, 0]))
                              * (objParent.labRongQi.HRStep[i + 1, 1] - objParent.labRongQi.HRStep[i, 1]) - h1;

                        //碰到容器壁
                        if (fR1 > r1)
                        {
                            isDie = true;
                        }
                        break;
                    }
                }
            }

            if (isDie)
            {
                // A particle that hits the bottom or the wall is moved far away with zero lifetime
                // so that it disappears.
                particles[k].position = new Vector3(0, 1e30f, 0);
                particles[k].remainingLifetime = 0;
            }
            else
            {
                particles[k].position = objParent.gmeObj.transform.TransformPoint(new Vector3(fX, fY, fZ));
            }
        }

        psSparks.SetParticles(particles, particleCount);
    }

    /// <summary>
    /// 根据封装信息来刷新对象变换
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Nothing happens while the object is on the Free layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("Free") && Lab3D.mouseState == 1) return;

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // Any link other than "父对象" makes the body kinematic and sets the position to the
            // linked property's position plus the stored offset.
            if (linkTo.linkType != "父对象")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 vPt = linkTo.linkByProperty.position + linkTo.relativePosition;

                labObj.gmeObj.transform.position = vPt;
                labObj.gmeObj.transform.position = vPt;
                continue;
            }

            // A "父对象" link copies only the z coordinate of the linked main object, found by guid.
            // This happens when the object is on the Free layer or has this single link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Free") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeMainObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, 
                    labObj.gmeObj.transform.position.y, gmeMainObj.transform.position.z);
            }
        }
    }
}
