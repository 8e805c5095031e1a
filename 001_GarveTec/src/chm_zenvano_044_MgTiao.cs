/*
 * Gives a strip-shaped lab object a chemistry container, link points and a bubble particle effect.
 * Awake builds and registers its LabObjectChem, and Start, which must run after it, fills the
 * container with startMol of H2. Each frame Update scales the strip by its remaining H2, switches
 * links on or off, and eases the strip into a rack tube caught by OnTriggerStay. LateUpdate finds
 * the vessel the strip sits in and picks whether and how fast it reacts. PSXiuZheng trims the
 * bubble particles to that vessel's inner shape.
 */
using UnityEngine;
using DG.Tweening;
public class chm_zenvano_044_MgTiao : MonoBehaviour
{	//属性在inspector里
    /// <summary>
    /// Changes the no-water, no-acid branch in LateUpdate: with it set, the strip still reacts, at
    /// speed 0.01.
    /// </summary>
    [HideInInspector] public bool hasMoCa = false;//有无磨砂纸 
    /// <summary>
    /// Reference amount of H2. Update divides the current H2 by it to get the strip's x scale.
    /// </summary>
    public float startMol = 0.001f;
	//属性关闭

	protected LabObjectChem labObj;
    protected ParticleSystem psQiPao;
    /// <summary>
    /// Child tilted to (25, 0, 90) once the strip is placed in a rack tube.
    /// </summary>
    GameObject shape;
    /// <summary>
    /// isMove and timer drive the half-second slide into a tube in Update. timer is never reset.
    /// </summary>
    bool isMove;
    float timer;
    /// <summary>
    /// Tube caught in OnTriggerStay. While it is non-null, Update copies the tube's tilt into its
    /// vessel data.
    /// </summary>
    GameObject gmeShiGuan;
    LabObjectChem labShiGuan;
    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.position0 = this.transform.position;
        labObj.gmeObj = this.gameObject;
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.isFreeObject = true;//是否是用户可以放到试管架这些地方的
        psQiPao = this.gameObject.GetComponentInChildren<ParticleSystem>();
        shape = Lab3D.GetChildGameObjectByName(this.gameObject, "shape");
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        // The post-increment makes showName reuse the same counter value. If ObjNameNO is 5, the
        // name is "RealObject5", the counter becomes 6 and showName is "MgTiao5".
        this.gameObject.name = "RealObject" + (Lab3D.ObjNameNO++);
        labObj.name = this.gameObject.name;
        labObj.showName = "MgTiao" + (Lab3D.ObjNameNO - 1);
        labObj.limitEXType = 0;//x轴旋转方式0无限制1有范围，2不可更改 
        labObj.limitPXType = 2;
        labObj.limitEYType = 1;//y轴旋转方式0无限制1有范围，2不可更改 
        labObj.limitPYType = 2;
        labObj.limitEZType = 2;//z轴旋转方式0无限制1有范围，2不可更改 
        labObj.limitPZType = 2;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);//欧拉角相对最小值
        labObj.limitMaxEulerAngles = new Vector3(0, 0, 360);//欧拉角相对最大值
        // Position is limited to the scene's desktop box.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.isRigidbody = false;//是否刚体
        labObj.isUseGravity = false;//是否考虑物体重力
        labObj.isKinematic = false;//是否有碰撞力
        labObj.isCastShadows = true;//是否有阴影
        {
            // A single link-by and a single link-to are added here. UpdateLinkByPropertys writes
            // only index 0.
            Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
            linkByProperty.linkType = "connector";
            {
                Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
                linkToProperty.linkType = "connector";
                linkToProperty.position = this.gameObject.transform.position;
                linkToProperty.yRevType = 2;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.isCheckByColliderTrigger = false;
                linkToProperty.linkNameSW = "LabObject";
                // The y ranges below are offsets from the strip's own position.
                linkToProperty.rangeMin.y = -0.085f;
                linkToProperty.rangeMax.y = 0f;
                linkToProperty._rangeMin.y = -0.04f;
                linkToProperty._rangeMax.y = 0.01f;
                labObj.linkToPropertys.Add(linkToProperty);
            }
            linkByProperty.linkNameSW = "LabObject";
            linkByProperty.rangeMin = new Vector3(-0.03f, 0, -0.01f);
            linkByProperty.rangeMax = new Vector3(0, 0.1f, 0.01f);
            linkByProperty.maxLinkCount = 2;//最大连接数
            labObj.linkByPropertys.Add(linkByProperty);
        }
        // Only a root object gets the trigger box. A strip created under a parent skips it.
        if (this.transform.parent == null)
        {
            Lab3D.AddTCBoxA(labObj, "LabObject");
        }
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.fMaxSolidV = 0.0000014f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        // The container is cleared first, so H2 is its only entry. Update scales the strip from
        // this entry.
        labObj.chemContainer.AddYP("H2", startMol);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("H2")] = 1;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Update is run once here, so scale and link positions are set before the first rendered
        // frame.
        Update();
    }
    void LateUpdate()
    {
        // Particles are trimmed before this frame's parent lookup. Both use the strip's current
        // position.
        PSXiuZheng(psQiPao);//修整至接近液面
        LabObjectChem parentLabObj = null;
        string oldParentName = labObj.parentName;
        float waterDistance = 0;
        //检测是否与液体触碰到
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out waterDistance);
        if (parentLabObj != null)
        {
            this.labObj.parentName = parentLabObj.name;
            this.labObj.chemContainer.parentLabObj = parentLabObj;
            // The parent receives the strip's full qi_pao_molA by default. The HCl and hasMoCa
            // branches overwrite it with a scaled value, while the water-only branch keeps it.
            parentLabObj.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA;
            // If the vessel has both H2O and HCl, HCl wins: speed 0.05 and 5% of qi_pao_molA.
            // Water alone gives speed 0.1.
            if (parentLabObj.chemContainer.GetYPIndex("H2O") != -1 || parentLabObj.chemContainer.GetYPIndex("HCl") != -1)
            {
                if (parentLabObj.chemContainer.GetYPIndex("HCl") != -1)
                {
                    this.labObj.chemContainer.isAutoFanYing = true;
                    this.labObj.chemContainer.fanYingSpeed = 0.05f;
                    parentLabObj.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.05f;
                }
                else
                {
                    this.labObj.chemContainer.isAutoFanYing = true;
                    this.labObj.chemContainer.fanYingSpeed = 0.1f;
                }
            }
            else if (hasMoCa)
            {
                this.labObj.chemContainer.isAutoFanYing = true;
                this.labObj.chemContainer.fanYingSpeed = 0.01f;
                parentLabObj.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA * 0.01f;
            }
            else
            {
                // With no water, no HCl and no hasMoCa, the reaction is switched off.
                this.labObj.chemContainer.isAutoFanYing = false;
            }
            // waterDistance above zero puts the strip above the liquid; it only counts as in the
            // liquid when it also hangs directly under that vessel.
            if (waterDistance > 0)
            {
                this.labObj.chemContainer.isInParentLiquid = false;
            }
            else if (this.gameObject.transform.parent != null && this.gameObject.transform.parent == parentLabObj.gmeObj.transform)
            {
                this.labObj.chemContainer.isInParentLiquid = true;
            }
            else
            {
                this.labObj.chemContainer.isInParentLiquid = false;
            }
        }
        else
        {
            // Outside every vessel only the parent link is cleared. isAutoFanYing and
            // isInParentLiquid keep their last values.
            this.labObj.parentName = string.Empty;
            this.labObj.chemContainer.parentLabObj = null;
        }
        // A change of parent, including entering or leaving a vessel, flags the automatic reaction
        // for an update.
        if (oldParentName != labObj.parentName)
        {
            this.labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }
    }

    void Update()
    {
        if (isMove)
        {
            this.timer += Time.deltaTime;
            if (this.timer > 0.5f)
            {
                isMove = false;
            }
            // Lerp clamps t at 1, so the strip ends at local y 0.0025. At timer 0.25 the local y
            // is 0.12 + (0.0025 − 0.12) × 0.5 = 0.06125.
            this.gameObject.transform.localPosition = Vector3.Lerp(new Vector3(0, 0.12f, 0), new Vector3(0, 0.0025f, 0), this.timer / 0.5f);
        }
        if (this.gmeShiGuan != null)
        {
            labShiGuan = Lab3D.FindLabObjectByGameObject(gmeShiGuan) as LabObjectChem;
            // Only while the tube is still tweening, which covers the DORotate started in
            // OnTriggerStay.
            if (DG.Tweening.DOTween.IsTweening(this.gmeShiGuan.transform))
            {
                UnityEngine.Vector3 tubeEulerAngles = this.gmeShiGuan.transform.eulerAngles;
                // eulerAngles.z runs 0 to 360 and is turned into a signed angle. 30 stays 30, and
                // 350 becomes −10.
                if (tubeEulerAngles.z >= 0 && tubeEulerAngles.z <= 95)
                {
                    labShiGuan.intDates[0] = (int)Mathf.Round(tubeEulerAngles.z);
                }
                else if (tubeEulerAngles.z > 95 && tubeEulerAngles.z <= 360)
                {
                    labShiGuan.intDates[0] = (int)Mathf.Round(tubeEulerAngles.z - 360);
                }
                // The signed angle is forced onto the tube's vessel data and a full redraw is
                // requested.
                labShiGuan.labRongQi.forceDeg = labShiGuan.intDates[0];
                labShiGuan.labRongQi.isForceDeg = true;
                labShiGuan.labRongQi.isReDrawAll = true;
            }
        }
        // Landing on the invisible layer turns an unlimited x rotation into a limited one. That
        // also enables the links below and allows rack capture.
        if (labObj.limitEXType == 0 && this.gameObject.layer == LayerMask.NameToLayer("invisible"))
        {
            labObj.limitEXType = 1;
        }
        // While an iTween is attached, the strip and its parent go back to the Default layer. Only
        // without one does limited mode zero the local rotation.
        if (this.gameObject.GetComponent<iTween>() != null)
        {
            this.gameObject.layer = LayerMask.NameToLayer("Default");
            if (this.transform.parent != null)
            {
                this.transform.parent.gameObject.layer = LayerMask.NameToLayer("Default");
            }
        }
        else if (labObj.limitEXType == 1)
        {
            this.transform.localEulerAngles = Vector3.zero;
        }
        // The x scale follows the fraction of H2 left. With startMol 0.001 and 0.0005 mol
        // remaining, x scale is 0.5. The y and z scales are kept.
        base.gameObject.transform.localScale = new Vector3(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("H2")] / startMol, base.gameObject.transform.localScale.y, base.gameObject.transform.localScale.z);
        // In unlimited mode every link-by and every non-connector link-to is disabled. Connector
        // link-tos keep their previous state.
        if (labObj.limitEXType == 0)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "connector")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }
        // Link points are refreshed before links are resolved. They are refreshed again after
        // FixPosition may have moved the strip, so they match the final position.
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
        this.labObj.linkByPropertys[0].position = this.gameObject.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Moves the strip to satisfy its current links.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // Skipped while the strip is on the invisible layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("invisible") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject gmeLast;
            if (linkedTo.linkType != "connector")
            {
                // Non-connector links hold the strip at a fixed offset from the linked point.
                if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position
                        + linkedTo.relativePosition;
                continue;
            }
            // Connector links act only when the strip is on the invisible layer or has exactly one
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("invisible") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }
            gmeLast = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object, so the strip shares its z plane while x and
            // y stay free.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLast.transform.position.z);
        }
    }
    void OnTriggerStay(Collider other)
    {
        // Capture needs all of the following: a collider named with the rack-tube prefix, no
        // parent, limited x rotation, the invisible layer and mouseState 0. Any other case returns
        // with nothing changed.
        if (!other.name.StartsWith("ShiGuan_Shiguanjia"))
        {
            return;
        }
        if (this.gameObject.transform.parent != null)
        {
            return;
        }
        if (this.labObj.limitEXType != 1)
        {
            return;
        }
        if (this.gameObject.layer != LayerMask.NameToLayer("invisible"))
        {
            return;
        }
        if (Lab3D.mouseState != 0)
        {
            return;
        }
        // The strip stops being ShowLine's current object before it is reparented.
        if (ShowLine.UseObj == this.gameObject)
        {
            ShowLine.UseObj = null;
        }
        Lab3D.RemoveLinkTos(labObj, true);
        labObj.linkToPropertys.RemoveAt(1);

        // The strip copies the tube's rotation and is placed at the tube's LinkPoint child before
        // parenting. From there Update slides its local y from 0.12 down to 0.0025.
        gameObject.transform.localEulerAngles = other.transform.localEulerAngles;
        gameObject.transform.position = Lab3D.GetChildGameObjectByName(other.gameObject, "LinkPoint").transform.position;
        gameObject.transform.parent = other.transform;
        isMove = true;
        // The tube is rotated upright over 0.5 s. While this tween runs, Update feeds its z angle
        // into the tube's vessel data.
        other.transform.DORotate(Vector3.zero, 0.5f);

        this.shape.transform.localEulerAngles = new Vector3(25, 0, 90);

        gmeShiGuan = other.gameObject;
    }

    /// <summary>
    /// Kills or clamps bubble particles that leave the liquid in the vessel around the strip.
    /// </summary>
    void PSXiuZheng(ParticleSystem ps)
    {//粒子压缩
        if (!ps.isPlaying)
        {
            return;
        }
        float waterDistance;
        LabObjectChem parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.transform.position, out waterDistance);
        // The buffer is sized to the live count, and only the ParticlesNum entries actually
        // returned are processed and written back.
        ParticleSystem.Particle[] psParticles = new ParticleSystem.Particle[ps.particleCount];
        int ParticlesNum = ps.GetParticles(psParticles);
        if (parentLabObj != null)
        {//在液体中移动
            // Work is done in the vessel's local space, where HRStep is read as rows of height and
            // radius.
            Vector3 origin = parentLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
            float tiltRad = parentLabObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

            for (int i = 0; i < ParticlesNum; i++)
            {
                Vector3 local = parentLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.TransformPoint(psParticles[i].position));
                float y = local.y;
                float x = local.x;
                float z = local.z;
                float limit = 0;
                // The 0.0025 margin is kept from the surface, floor and wall.
                float margin = 0.0025f;

                float dx = x - origin.x;
                float dz = z - origin.z;
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float rad = Math3D.XYToRad(dx, dz);
                // Each particle is pushed outward from the emitter axis by 0.01 per second. The
                // pushed x and z are used by the tests below, but only the floor case writes them
                // back.
                r += 0.01f * Time.deltaTime;
                x = origin.x + r * Mathf.Cos(rad);
                z = origin.z + r * Mathf.Sin(rad);

                // The tilted surface test projects the point onto the tilt direction and compares
                // it with the cut plane, lowered by half the margin. A particle above it is sent
                // far away with zero lifetime.
                if (x * UnityEngine.Mathf.Sin(tiltRad) + y * UnityEngine.Mathf.Cos(tiltRad) > -margin / 2 + parentLabObj.labRongQi.cutPlanePosition.y * UnityEngine.Mathf.Cos(tiltRad) + parentLabObj.labRongQi.cutPlanePosition.x * UnityEngine.Mathf.Sin(tiltRad))
                {//表面上的粒子
                    psParticles[i].position = new Vector3(0, 1000, 0);
                    psParticles[i].remainingLifetime = 0;
                }
                else if (y < parentLabObj.labRongQi.HRStep[0, 0] + margin)
                {
                    float dist = Mathf.Sqrt(x * x + z * z);
                    limit = parentLabObj.labRongQi.HRStep[0, 1] - margin;
                    if (dist > limit)
                    {
                        psParticles[i].position = new Vector3(0, 1000, 0);
                        psParticles[i].remainingLifetime = 0;
                    }
                    else
                    {
                        Vector3 point = new Vector3(x, parentLabObj.labRongQi.HRStep[0, 0] + margin, z);
                        psParticles[i].position = ps.transform.InverseTransformPoint(parentLabObj.gmeObj.transform.TransformPoint(point));
                    }
                    psParticles[i].velocity = new Vector3(psParticles[i].velocity.x, 0, psParticles[i].velocity.z);
                }
                else
                {
                    float dist = Mathf.Sqrt(x * x + z * z);
                    for (int startL = 0; startL < parentLabObj.labRongQi.HRCount - 1; startL++)
                    {
                        // The wall radius is interpolated between the two steps around y. With
                        // steps (0, 0.01) and (0.1, 0.02) and y 0.05, the fraction is 0.5, so the
                        // limit is 0.015 − 0.0025 = 0.0125. A particle above the last step matches
                        // no segment and is left unchanged.
                        if (y >= parentLabObj.labRongQi.HRStep[startL, 0] && y < parentLabObj.labRongQi.HRStep[startL + 1, 0])
                        {
                            limit = parentLabObj.labRongQi.HRStep[startL, 1]
                                        + (1 - (((parentLabObj.labRongQi.HRStep[startL + 1, 0] - y)) / (parentLabObj.labRongQi.HRStep[startL + 1, 0] - parentLabObj.labRongQi.HRStep[startL, 0])))
                                            * (parentLabObj.labRongQi.HRStep[startL + 1, 1] - parentLabObj.labRongQi.HRStep[startL, 1])
                                                    - margin;
                            if (dist > limit)
                            {
                                psParticles[i].position = new Vector3(0, 1000, 0);
                                psParticles[i].remainingLifetime = 0;
                            }
                            break;
                        }
                    }
                }
            }
            ps.SetParticles(psParticles, ParticlesNum);
        }
        else
        {//不在液体中，清除粒子
            // Outside any vessel every live particle is removed.
            for (int i = 0; i < ParticlesNum; i++)
            {
                psParticles[i].position = new Vector3(0, 1000, 0);
                psParticles[i].remainingLifetime = 0;
            }
            ps.SetParticles(psParticles, ParticlesNum);
        }
    }
}
