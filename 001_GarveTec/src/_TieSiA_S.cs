/*
 * Simulates a burning piece of Fe in the lab scene. Awake registers it as a LabObjectChem in
 * Lab3D.labObjs, Start loads 0.02 mol of Fe into its chem container, and Update uses the remaining
 * Fe to place the flare, shrink the mesh and tint it by temperature. Update also finds which other
 * chem object's tube region holds the flare, storing that object's name in labObj.parentName. It
 * then uses that object's O2 fraction and the wood-segment script's heating type to start or stop
 * burning. LateUpdate, which runs after Update, uses parentName to spread spark particles outward
 * and remove those outside the container wall.
 */
using UnityEngine;

public partial class _TieSiA_S : MonoBehaviour
{
    private Mesh mesh;
    /// <summary>
    /// Working copy of the mesh vertices, edited in Update and written back each frame; because the
    /// copy persists, a collapsed vertex stays collapsed.
    /// </summary>
    private Vector3[] vertices;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeMuTiaoDuan;
    public GameObject gmeFe3O4;

    private _MuTiaoDuan_S scriptMuTiaoDuan;

    private ParticleSystem psFlare;
    private ParticleSystem psSparks;

    private LabObjectChem labObj;

    /// <summary>
    /// RotateTo starts a tween only while this is true, and clears it first, so each time it is set
    /// only one tween is requested.
    /// </summary>
    private bool _IsiTween = false;

    void LateUpdate()
    {
        // Sparks are shaped only while they play and Update has found a container.
        if (!psSparks.isPlaying)
        {
            return;
        }

        if (labObj.parentName == "")
        {
            return;
        }

        //------------------查找所在的容器--------------
        LabObjectChem objTarget = null;
        foreach (LabObject tmp in Lab3D.labObjs)
        {
            if (tmp.name == labObj.parentName)
            {
                objTarget = tmp as LabObjectChem;
                break;
            }
        }

        // The spark emitter's position in container local space; everything below works in that
        // frame, where the container wall is measured from the local XZ origin.
        Vector3 vecCenter = objTarget.gmeObj.transform.InverseTransformPoint(psSparks.transform.position);

        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[psSparks.particleCount];
        int count = psSparks.GetParticles(particles);

        for (int n = 0; n < count; n++)
        {
            Vector3 vecLocalT = objTarget.gmeObj.transform.InverseTransformPoint(particles[n].position);
            float x = vecLocalT.x;
            float y = vecLocalT.y;
            float z = vecLocalT.z;
            float s = 0.001f;

            //-------粒子绕火花中心向外扩散--------
            float dx = x - vecCenter.x;
            float dz = z - vecCenter.z;
            float dist = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            dist += 0.01f * Time.deltaTime;
            x = vecCenter.x + dist * Mathf.Cos(rad);
            z = vecCenter.z + dist * Mathf.Sin(rad);

            //-------超出容器内壁的粒子移除--------
            bool isDead = false;
            // Each HRStep row pairs a height (column 0) with a wall radius (column 1); a particle
            // below the first height plus the 0.001 margin is under the floor.
            if (y < objTarget.labRongQi.HRStep[0, 0] + s)
            {
                isDead = true;
            }
            else
            {
                float lengthXZ = Mathf.Sqrt(x * x + z * z);
                // Only the band that brackets y is checked; a particle above the last row's height
                // matches no band and survives.
                for (int step = 0; step < objTarget.labRongQi.HRCount - 1; step++)
                {
                    if (y >= objTarget.labRongQi.HRStep[step, 0] && y < objTarget.labRongQi.HRStep[step + 1, 0])
                    {
                        // Linear interpolation between the bracketing rows, minus the margin; e.g.
                        // rows (0, 0.02) and (0.1, 0.03) at y = 0.05 give 0.02 + 0.5 × 0.01 −
                        // 0.001 = 0.024.
                        float radius = objTarget.labRongQi.HRStep[step, 1]
                            + (1f - (objTarget.labRongQi.HRStep[step + 1, 0] - y) / (objTarget.labRongQi.HRStep[step + 1, 0] - objTarget.labRongQi.HRStep[step, 0]))
                            * (objTarget.labRongQi.HRStep[step + 1, 1] - objTarget.labRongQi.HRStep[step, 1])
                            - s;
                        if (lengthXZ > radius)
                        {
                            isDead = true;
                        }
                        break;
                    }
                }
            }

            if (isDead)
            {
                // Zero lifetime ends the particle, and it is moved far away so it does not show at
                // its old place.
                particles[n].position = new Vector3(0f, 1e+30f, 0f);
                particles[n].remainingLifetime = 0f;
            }
            else
            {
                // Survivors are mapped back with the same container transform that was used to
                // read them.
                particles[n].position = objTarget.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        psSparks.SetParticles(particles, count);
    }

    void Awake()
    {
        mesh = gameObject.GetComponent<MeshFilter>().mesh;

        vertices = mesh.vertices;

        // Post-increment: with ObjNameNO at 5 the name is "TieSiA5", the counter becomes 6, and
        // showName below uses 6 − 1 to match.
        gameObject.name = "TieSiA" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "TieSiA" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Keeps the object inside the desktop box, with the floor raised by 0.005.
        labObj.limitMinPosition = new Vector3
        (
            Lab3D.labScene.desktopMin.x,
            Lab3D.labScene.desktopMin.y + 0.005f,
            Lab3D.labScene.desktopMin.z
        );
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, "TieSiA");

        // Once registered, the name scans in Update and LateUpdate of this and other objects can
        // find it.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();

        if (gmeMuTiaoDuan != null)
        {
            scriptMuTiaoDuan = gmeMuTiaoDuan.GetComponent<_MuTiaoDuan_S>();
        }

        labObj.chemContainer.isMiFeng = true;

        // 0.02 mol is the full amount that the flare formula in Update divides by.
        labObj.chemContainer.AddYP("Fe", 0.02f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Fe")] = 1;

        labObj.chemContainer.iHeatingType = 0;

        // Both systems start stopped; Update plays them on ignition.
        psFlare.Stop();
        psSparks.Stop();

        if (gmeFe3O4 != null)
        {
            gmeFe3O4.SetActive(false);
        }
    }

    void Update()
    {
        RotateTo();

        //----------火焰的位置由铁的量控制-----------------
        float molFe = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")];
        // Flare z moves from 0 at full Fe toward 0.04 as Fe runs out; 0.01 mol gives 0.04 − 0.04 ×
        // 0.5 = 0.02.
        gmeFlare.transform.localPosition = new Vector3(0f, 0f, 0.04f - 0.04f * (molFe / 0.02f));

        //-------已燃烧部分的顶点收到火焰处--------
        for (var i = 0; i < mesh.vertexCount; i++)
        {
            // Vertices behind the flare collapse onto the axis at the flare's z, so the burned
            // part shrinks to a point.
            if (vertices[i].z < gmeFlare.transform.localPosition.z)
            {
                vertices[i].x = 0f;
                vertices[i].y = 0f;
                vertices[i].z = gmeFlare.transform.localPosition.z;
            }
        }
        mesh.vertices = vertices;

        //-------根据温度改变颜色--------
        if (labObj.chemContainer.wendu > 300f)
        {
            // Red rises over the 255 degrees above 300 and is halved, so 427.5 gives 0.5 / 2 =
            // 0.25 and a red of 0.75, up to a cap of 1.0 from 555.
            float r = (labObj.chemContainer.wendu - 300f) / 255f;
            if (r > 1f)
            {
                r = 1f;
            }
            r /= 2f;

            GetComponent<MeshRenderer>().material.color = new Color(r + 0.5f, 0.5f, 0.5f);
        }
        else
        {
            GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
        }

        Vector3 vertex_l = gmeFlare.transform.position;

        // Without a wood segment there is no container test, ignition or extinguishing, and
        // parentName stays "", so LateUpdate also does nothing.
        if (gmeMuTiaoDuan == null)
        {
            return;
        }

        //------------------判断火焰所在的容器--------------
        LabObjectChem objMuTiao = null;
        foreach (LabObject objOne in Lab3D.labObjs)
        {
            if (objOne.name == labObj.name)
            {
                continue;
            }

            objMuTiao = objOne as LabObjectChem;
            if (objMuTiao == null)
            {
                continue;
            }

            Vector3 vecLocalT = objMuTiao.gmeObj.transform.InverseTransformPoint(vertex_l);
            // The flare must lie between the tube axis's lower end and 0.02 below its upper end,
            // and within radius daoGuanAxisR; squared lengths are compared, so no square root is
            // needed.
            if (vecLocalT.y >= objMuTiao.labRongQi.daoGuanAxisMin.y && vecLocalT.y <= objMuTiao.labRongQi.daoGuanAxisMax.y - 0.02f)
            {
                float lengthXZ = (vecLocalT.x * vecLocalT.x) + (vecLocalT.z * vecLocalT.z);
                if (lengthXZ <= objMuTiao.labRongQi.daoGuanAxisR * objMuTiao.labRongQi.daoGuanAxisR)
                {
                    labObj.parentName = objMuTiao.name;
                    break;
                }
            }

            // Reset on every miss, so after the loop objMuTiao is non-null only when a container
            // matched.
            labObj.parentName = "";
            objMuTiao = null;
        }

        //-------氧气的比例--------
        float f = 0f;
        if (objMuTiao == null)
        {
            // In open air the 0.21 fraction is below the 0.3 ignition threshold, so the Fe burns
            // only inside an O2-rich container.
            f = 0.21f;
        }
        else
        {
            float molO2 = 0f;
            int indexO2 = objMuTiao.chemContainer.GetYPIndex("O2");
            if (indexO2 != -1)
            {
                molO2 = objMuTiao.chemContainer.yp_mol[indexO2];
            }

            // Guards against dividing by an almost-zero gas total.
            if (objMuTiao.chemContainer.all_qiti_mol < 0.0000000001)
            {
                f = 0f;
            }
            else
            {
                f = molO2 / objMuTiao.chemContainer.all_qiti_mol;
            }
        }

        if (f > 0.3)
        {
            //-------由燃着的木条段点燃--------
            if (scriptMuTiaoDuan.labObj.chemContainer.iHeatingType == 3)
            {
                // Particles are played only on the change from 0 to 3, so they are not restarted
                // every frame while burning.
                if (labObj.chemContainer.iHeatingType == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                }

                labObj.chemContainer.iHeatingType = 3;
            }
        }
        else
        {
            // The Fe3O4 object appears only when the Fe goes from burning to out.
            if (labObj.chemContainer.iHeatingType == 3 && gmeFe3O4 != null)
            {
                gmeFe3O4.SetActive(true);
            }

            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }

        //--------铁燃尽时熄灭------
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] > 0.0002f))
        {
            // Holds Fe at a floor of 0.0002, which places the flare at z = 0.0396, and puts the
            // flame out.
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Fe")] = 0.0002f;

            if (labObj.chemContainer.iHeatingType == 3 && gmeFe3O4 != null)
            {
                gmeFe3O4.SetActive(true);
            }

            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link-following is skipped while the object is on this layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("童心控制") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link that is not a fire point makes the body kinematic and snaps it to the
            // linked position plus the stored offset.
            if (linkedTo.linkType != "firePoint")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                UnityEngine.Transform objTransform = labObj.gmeObj.transform;
                Vector3 position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = position;
                objTransform.position = position;

                continue;
            }

            // A fire-point link copies only the linked object's z and keeps x and y.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("童心控制") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeLinkedTo = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkedTo.transform.position.z);
            }
        }
    }

    //------设置转动是动画---------
    private void RotateTo()
    {
        // Below this height no rotation is applied.
        if (this.transform.position.y < 0.08620571f)
        {
            return;
        }

        // If the object is not at (270, 0, 0) and the flag is set, it tweens there over 0.3 s and
        // skips the limit update this frame.
        if (this.transform.localEulerAngles != new Vector3(270, 0, 0) && _IsiTween)
        {
            _IsiTween = false;

            //设置转动的属性
            iTween.RotateTo(
                this.gameObject, //物体
                new Vector3(270, 0, 0), //目标角度
                0.3f //动画时间
                );
            return;
        }

        // Otherwise the lowest allowed rotation is pinned to (270, 0, 0), replacing the angles
        // recorded in Awake.
        labObj.limitMinEulerAngles = new Vector3(270, 0, 0);
    }
}
