/*
 * A metal piece in the 3D chemistry lab registers itself as a lab object with link points and
 * keeps its container, link and placement state up to date each frame. Awake builds the shared
 * labObj and adds it to Lab3D.labObjs, and every other method reads or writes it. Update finds the
 * container the piece sits in, sets whether it counts as in the liquid, turns its links on or off,
 * and snaps it to linked objects. OnTriggerStay seats it on an object whose name starts with "B_".
 * LateUpdate then trims the child particle system so its particles stay inside that container.
 */
using UnityEngine;

public class chm_zenvano_044_JinShuPian : MonoBehaviour
{
    /// <summary>
    /// Built in Awake, so Start, Update and the trigger and particle code all rely on Awake having
    /// run first.
    /// </summary>
    protected LabObjectChem labObj;//实验对象
    /// <summary>
    /// Taken from the first ParticleSystem found on this object or its children, and corrected
    /// every frame in LateUpdate.
    /// </summary>
    protected ParticleSystem psQiPao;
    [HideInInspector]
    public bool hasMoCa = false;

    private void Awake()
    {
        psQiPao = gameObject.GetComponentInChildren<ParticleSystem>();
        // The global counter is post-incremented, so each instance gets its own suffix, and
        // showName's "ObjNameNO - 1" repeats that suffix: with a counter of 5, the name ends in 5,
        // the counter becomes 6, and showName uses 5.
        gameObject.name = "chm_zenvano_044_JinShuPian" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        //实验对象相关的通用信息
        labObj.gmeObj = gameObject;
        // Position, rotation and scale are captured here so that Start can restore them.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.name = gameObject.name;
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = "";
        labObj.parentName = "";
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isFreeObject = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // limitEXType starts at 0, which keeps the links disabled; Update switches it once to 1,
        // and it never goes back to 0.
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 2;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMaxEulerAngles = new Vector3(0, 0, 360);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // The allowed position range is the scene's desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        // This is the attach point other objects link to, with up to two links. Its range box is
        // around its position, which UpdateLinkByPropertys keeps equal to this object's position.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();//关联属性
        linkByProperty.linkType = "chm_zenvano_044_JinShuPian";
        linkByProperty.linkNameSW = "chm_zenvano_044_JinShuPian";
        linkByProperty.maxLinkCount = 2;
        linkByProperty.rangeMin.x = -0.03f;
        linkByProperty.rangeMin.y = 0;
        linkByProperty.rangeMin.z = -0.01f;
        linkByProperty.rangeMax.x = -0f;
        linkByProperty.rangeMax.y = 0.1f;
        linkByProperty.rangeMax.z = 0.01f;
        labObj.linkByPropertys.Add(linkByProperty);

        // This is the link this piece uses to attach to other objects. It holds two separate
        // y-range pairs, _rangeMin/_rangeMax and rangeMin/rangeMax, and its position is refreshed
        // to the object's position every frame.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();//关联到属性
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(121552);
        linkToProperty.linkNameSW = "chm_zenvano_044_JinShuPian";
        linkToProperty.position = gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;
        linkToProperty._rangeMin.y = -0.04f;
        linkToProperty.rangeMin.y = -0.085f;
        linkToProperty._rangeMax.y = 0.01f;
        linkToProperty.rangeMax.y = 0f;
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "chm_zenvano_044_JinShuPian");
        Lab3D.labObjs.Add(labObj);

    }

    void Start()
    {
        // Rotate is relative, so the rotation is reset to identity first; without the reset, the
        // saved angles would stack on whatever rotation the object already had.
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);//重要的旋转
        gameObject.transform.position = labObj.position0;
        gameObject.transform.localScale = labObj.scale0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The link positions are refreshed and Update runs once here, so the container, link and
        // clamp state is set before the first rendered frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }


    private void LateUpdate()
    {
        // This runs in LateUpdate, after Update has moved the object, so the particles are checked
        // against its final position for the frame.
        PSXiuZheng(this.psQiPao);
    }



    //1,更新关联类属性周围赋得新值
    void Update()
    {
        // A one-way switch: the mode changes to 1 once the object is on the looked-up layer or the
        // scene is chm_zenvano_044.
        if (labObj.limitEXType == 0)
        {
            if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                || Lab3D.currentSceneName == "chm_zenvano_044")
            {
                labObj.limitEXType = 1;
            }
        }

        // While an iTween is running, which OnTriggerStay starts, the object and its parent are
        // moved to another looked-up layer. Otherwise, in mode 1, the local rotation is zeroed
        // every frame.
        if (gameObject.GetComponent<iTween>() != null)
        {
            gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            if (transform.parent != null)
            {
                transform.parent.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            }
        }
        else if (labObj.limitEXType == 1)
        {
            transform.localEulerAngles = Vector3.zero;
        }

        LabObjectChem parentLabObj = null;
        string oldParentName = labObj.parentName;
        float waterDistance = 0;
        // Returns the container that holds the current position, or null if there is none.
        // waterDistance comes back as an out value and is compared against 0 below.
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out waterDistance);

        if (parentLabObj != null)
        {
            labObj.parentName = parentLabObj.name;
            labObj.chemContainer.parentLabObj = parentLabObj;

            // A positive distance means the piece is out of the liquid. A "B_" parent counts as
            // liquid only when the piece is parented to it, which OnTriggerStay does. Any other
            // container counts as liquid when the distance is zero or less.
            if (waterDistance > 0.0f)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else if (parentLabObj.name.StartsWith("B_"))
            {
                if (gameObject.transform.parent != null && gameObject.transform.parent == parentLabObj.gmeObj.transform)
                {
                    labObj.chemContainer.isInParentLiquid = true;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
        }

        // Any change of container, including leaving one, flags the automatic reaction for an
        // update.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // In mode 0 every link is disabled except link-to entries of one looked-up type, which
        // keep their current setting. In mode 1 every link is enabled.
        if (labObj.limitEXType == 0)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
        }

        // Positions are refreshed first so Lab3D resolves links against the current spot. The
        // object is then moved onto its links and clamped, and the positions are refreshed again
        // so the links report where it ended up.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Only the first entry is updated; Awake adds exactly one.
        labObj.linkByPropertys[0].position = gameObject.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // The snapping is skipped while the object is on the looked-up layer and Lab3D.mouseState
        // is 1.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
            && Lab3D.mouseState == 1)
            return;

        // Each ordinary link makes the body kinematic and places it at the link point plus its
        // offset, so a later link overwrites an earlier one. Links of the looked-up type only copy
        // the linked object's z, and only on that layer or when it is the sole link.
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))
                || labObj.linkedTos.Count == 1)
            {
                GameObject go = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
            }
        }
    }

    private void OnTriggerStay(Collider other)
    {
        // Seating happens only for "B_" objects, when the piece has no parent yet, is in mode 1,
        // is on the looked-up layer and Lab3D.mouseState is 0.
        if (!other.name.StartsWith("B_"))
            return;
        if (transform.parent != null)
            return;
        if (labObj.limitEXType != 1)
            return;
        if (gameObject.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
            return;
        if (Lab3D.mouseState != 0)
            return;

        // The piece jumps 0.15 above the target, tweens down to 0.0025 above it over 0.5 s, and is
        // parented to it. Because it then has a parent, the trigger cannot seat it again.
        gameObject.transform.position = other.transform.position + new Vector3(0f, 0.15f, 0f);
        iTween.MoveTo(this.gameObject, other.transform.position + new Vector3(0, 0.0025f, 0), 0.5f);
        gameObject.transform.parent = other.transform;
    }

    /// <summary>
    /// 对粒子系统进行修正
    /// </summary>
    /// <param name="ps"></param>
    private void PSXiuZheng(ParticleSystem ps)
    {
        // No work is done unless the bubbles are playing.
        if (!ps.isPlaying)
            return;

        LabObjectChem parentLabObj = null;
        float waterDistance = 0;
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, transform.position, out waterDistance);

        // The buffer is sized to the live count; count is what GetParticles actually filled.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);

        if (parentLabObj != null)
        {
            // The checks work in the container's local space, where the HRStep rows give a height
            // in column 0 and a wall radius in column 1 for each profile step.
            Vector3 origin = parentLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
            float tiltRad = parentLabObj.labRongQi.oldQingDaoDeg * Mathf.PI / 180;
            for (int i = 0; i < count; i++)
            {
                Vector3 local = parentLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.TransformPoint(particles[i].position));//相对于容器的坐标
                float py = local.y;
                float px = local.x;
                float pz = local.z;
                float limit = 0.0f;
                float fixSize = 0.0025f;

                // Each particle's horizontal distance from the emitter grows by 0.01 per second at
                // the same angle; with r 0.02 and deltaTime 0.02, r becomes 0.0202. The new px and
                // pz feed the wall checks, but only bottom-clamped particles have them written
                // back.
                float dx = px - origin.x;
                float dz = pz - origin.z;
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float radian = Math3D.XYToRad(dx, dz);
                r += 0.01f * Time.deltaTime;
                px = origin.x + r * Mathf.Cos(radian);
                pz = origin.z + r * Mathf.Sin(radian);

                // Kills particles above the container's cut plane, tilted by the tilt angle
                // (converted from degrees in tiltRad), with half the margin as slack.
                if (px * Mathf.Sin(tiltRad) + py * Mathf.Cos(tiltRad) > -fixSize / 2 + parentLabObj.labRongQi.cutPlanePosition.y * Mathf.Cos(tiltRad) + parentLabObj.labRongQi.cutPlanePosition.x * Mathf.Sin(tiltRad))
                {
                    // A particle is removed by sending it far away and zeroing its remaining
                    // lifetime.
                    particles[i].position = new Vector3(0, 1000, 0);
                    particles[i].remainingLifetime = 0;
                }
                else if (py < parentLabObj.labRongQi.HRStep[0, 0] + fixSize)
                {
                    // The distance is measured from the container's local axis, not from the
                    // emitter.
                    float dist = Mathf.Sqrt(px * px + pz * pz);
                    limit = parentLabObj.labRongQi.HRStep[0, 1] - fixSize;
                    if (dist > limit)
                    {
                        particles[i].position = new Vector3(0, 1000, 0);
                        particles[i].remainingLifetime = 0;
                    }
                    else
                    {
                        Vector3 point = new Vector3(px, parentLabObj.labRongQi.HRStep[0, 0] + fixSize, pz);
                        particles[i].position = ps.transform.InverseTransformPoint(parentLabObj.gmeObj.transform.TransformPoint(point));
                    }
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                }
                else
                {
                    float dist = Mathf.Sqrt(px * px + pz * pz);
                    // The loop looks for the pair of rows that brackets the particle's height; a
                    // particle above the top row matches no pair and is left unchanged.
                    for (int j = 0; j < parentLabObj.labRongQi.HRCount - 1; j++)
                    {
                        if (py >= parentLabObj.labRongQi.HRStep[j, 0] && py < parentLabObj.labRongQi.HRStep[j + 1, 0])
                        {
                            // Interpolates the wall radius linearly between rows j and j+1, less
                            // the margin. With heights 0 and 0.1, radii 0.02 and 0.04 and py =
                            // 0.05, the fraction is 0.5, so limit = 0.03 - 0.0025 = 0.0275.
                            limit = parentLabObj.labRongQi.HRStep[j, 1] + (1 - (parentLabObj.labRongQi.HRStep[j + 1, 0] - py) / (parentLabObj.labRongQi.HRStep[j + 1, 0] - parentLabObj.labRongQi.HRStep[j, 0])) * (parentLabObj.labRongQi.HRStep[j + 1, 1] - parentLabObj.labRongQi.HRStep[j, 1]) - fixSize;
                            if (dist > limit)
                            {
                                particles[i].position = new Vector3(0, 1000, 0);
                                particles[i].remainingLifetime = 0;
                            }
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // With no container, every particle is removed.
            for (int i = 0; i < count; i++)
            {
                particles[i].position = new Vector3(0, 1000, 0);
                particles[i].remainingLifetime = 0;
            }
        }

        // The edited particles are written back, using the same count that was read.
        ps.SetParticles(particles, count);
    }
}
