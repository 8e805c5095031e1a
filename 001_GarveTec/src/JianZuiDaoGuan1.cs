/*
 * Sets up a two-ended tube object in the lab scene and keeps its links, pose and bubble particles
 * in step with the rest of the lab. Awake caches the child parts, registers a drag control for
 * each end and a LabObjectChem with link points, then adds that record to Lab3D.labObjs. Each
 * Update relays Rigidbody state, sets the z tilt from the two end points, shows or hides the end
 * visuals by link state, then refreshes link data and moves the body or an end to follow what it
 * is linked to. LateUpdate reads the shared ChemCommon.logicDaoGuans entries that name this object
 * and turns gas accumulated in labObj.floatDates[0] or [1] into bubbles on one of two particle
 * systems. The two QiPaoXiuZheng methods then push those bubbles back inside the receiving
 * container's shape.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class JianZuiDaoGuan1 : MonoBehaviour {//喙管1的逻辑
	/// <summary>
	/// Rest local positions of the two end points, read in Awake before anything moves them; Update
	/// puts an end back here when the mouse releases it.
	/// </summary>
	Vector3 orgPosLink1, orgEulerLink1, orgPosLink2, orgEulerLink2;
	private GameObject  linkToCenter1;
	private GameObject  linkToCenter2;
	private GameObject  shapesH;
	private GameObject  shapesV;
	private GameObject  shapeH;
	private GameObject  shapeV;
	private GameObject  cylinder1;
	private GameObject  cylinder2;
	private GameObject  sphere1;
	private GameObject  sphere2;
	private GameObject  sphereHalf;
	/// <summary>
	/// Particle pair C1 belongs to LinkToCenter1 and C2 to LinkToCenter2; the end of Update copies
	/// each end's local position onto its emitter, and LateUpdate picks a pair by link number.
	/// </summary>
	private GameObject  gmeParticleQiPaoTypeC1;
	private GameObject  gmeParticleQiPaoTypeC2;
	private ParticleSystem  psQiPaoTypeC1;
	private ParticleSystem  psQiPaoTypeC2;
	/// <summary>
	/// Emission modules are kept so LateUpdate can zero the continuous rate, leaving only explicit
	/// Emit calls to create bubbles.
	/// </summary>
	private ParticleSystem.EmissionModule emQiPaoTypeC1;
	private ParticleSystem.EmissionModule emQiPaoTypeC2;
	/// <summary>
	/// The record shared with Lab3D: linkByPropertys, linkToPropertys and the data lists are
	/// addressed by index elsewhere in this class, so their order in Awake fixes what each index
	/// means.
	/// </summary>
	private LabObject  labObj;
	private void Awake()
	{
		// Declared once and reassigned for each control or property registered below.
		Lab3D.LinkByProperty b = default(Lab3D.LinkByProperty);
		Lab3D.LinkToProperty d = default(Lab3D.LinkToProperty);
		Lab3D.TranslateControl a = default(Lab3D.TranslateControl);
		// End points are found by name prefix, and their rest pose is captured immediately.
		linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter1");
		orgPosLink1 = linkToCenter1.transform.localPosition;
		orgEulerLink1 = linkToCenter1.transform.localEulerAngles;
		linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "LinkToCenter2");
		orgPosLink2 = linkToCenter2.transform.localPosition;
		orgEulerLink2 = linkToCenter2.transform.localEulerAngles;
		gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "ParticleQiPaoTypeC1");
		psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
		emQiPaoTypeC1 = psQiPaoTypeC1.emission;
		gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "ParticleQiPaoTypeC2");
		psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
		emQiPaoTypeC2 = psQiPaoTypeC2.emission;
		shapesH = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShapesH");
		// shapeH is the part toggled in Update by the shadow setting and drag layer.
		shapeH = Lab3D.GetChildGameObjectStartsWith(gameObject, "ShapeH");
		cylinder1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Cylinder1");
		cylinder2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Cylinder2");
		sphere1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Sphere1");
		sphere2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Sphere2");
		// One translate control per end, each along a local line from y -1 to y 1 rotated 90
		// degrees about x, with min/max checking off; both go into the shared Lab3D.tranCtrls
		// list.
		a = new Lab3D.TranslateControl();
		a.gameObject = linkToCenter1;
		a.type = 1;
		a.isCheckMinMax = false;
		a.position = new Vector3(0f, 0f, 0f);
		a.lineBegin = new Vector3(0f, -1f, 0f);
		a.lineEnd = new Vector3(0f, 1f, 0f);
		a.rotate = new Vector3(90f, 0f, 0f);
		Lab3D.tranCtrls.Add(a);
		a = new Lab3D.TranslateControl();
		a.gameObject = linkToCenter2;
		a.type = 1;
		a.isCheckMinMax = false;
		a.position = new Vector3(0f, 0f, 0f);
		a.lineBegin = new Vector3(0f, -1f, 0f);
		a.lineEnd = new Vector3(0f, 1f, 0f);
		a.rotate = new Vector3(90f, 0f, 0f);
		Lab3D.tranCtrls.Add(a);
		// The name is a builtin name plus the shared Lab3D.ObjNameNO counter, which is advanced
		// after use so the next object gets the next number; labObj.name copies the result.
		gameObject.name = LabObjectTypeName.BuiltinLabobjNames[17] + Lab3D.ObjNameNO++;
		labObj = new LabObjectChem();
		labObj.gmeObj = base.gameObject;
		labObj.name = gameObject.name;
		labObj.parentName = string.Empty;
		labObj.type = "ShuiCao";
		labObj.position0 = base.transform.position;
		labObj.eulerAngles0 = base.transform.eulerAngles;
		labObj.scale0 = base.transform.localScale;
		labObj.isCastShadows = true;
		labObj.isRigidbody = false;
		labObj.isUseGravity = false;
		labObj.isKinematic = false;
		labObj.mass = 0f;
		labObj.limitPXType = 0;
		labObj.limitPYType = 0;
		labObj.limitPZType = 0;
		// The allowed position box is the desktop shrunk by 0.03 on each x and z side and raised
		// 0.005 at the bottom; for example, a desktopMin.x of -0.5 gives a limit of -0.47.
		labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
		labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
		labObj.limitEXType = 1;
		labObj.limitEYType = 1;
		labObj.limitEZType = 0;
		labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
		labObj.limitVXType = 1;
		labObj.limitVYType = 1;
		labObj.limitVZType = 1;
		labObj.limitMinVelocity = Vector3.zero;
		// Two incoming link points, index 0 for end 1 and index 1 for end 2, each taking at most
		// one "ChuanDongBiao" link within ±0.01 on x and y and ±0.0001 on z; UpdateLinkByPropertys
		// moves and enables them every frame.
		b = new Lab3D.LinkByProperty();
		b.linkType = "ChuanDongBiao";
		b.linkNameSW = "LinkToCenter1";
		b.maxLinkCount = 1;
		b.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
		b.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
		labObj.linkByPropertys.Add(b);
		b = new Lab3D.LinkByProperty();
		b.linkType = "ChuanDongBiao";
		b.linkNameSW = "LinkToCenter2";
		b.maxLinkCount = 1;
		b.rangeMin = new Vector3(-0.01f, -0.01f, -0.0001f);
		b.rangeMax = new Vector3(0.01f, 0.01f, 0.0001f);
		labObj.linkByPropertys.Add(b);
		// Link-to entry 0 attaches the whole body to a "Vessel" target named "ShuiCao" with a y
		// range of 0 to 0.03; UpdateTransFormForLink places the body from such a link.
		d = new Lab3D.LinkToProperty();
		d.linkType = "Vessel";
		d.linkNameSW = "ShuiCao";
		d.position = new Vector3(0f, 0f, 0f);
		d.xRevType = 1;
		d.yRevType = 2;
		d.zRevType = 1;
		d.rangeMin = new Vector3(0f, 0f, 0f);
		d.rangeMax = new Vector3(0f, 0.03f, 0f);
		d._rangeMin = new Vector3(0f, 0f, 0f);
		d._rangeMax = new Vector3(0f, 0.03f, 0f);
		d.isStrong = true;
		labObj.linkToPropertys.Add(d);
		// Link-to entry 1 lets this object link onward through "LinkToCenter2";
		// UpdateLinkToPropertys keeps its position at end 2 and disables it when end 1 is taken.
		d = new Lab3D.LinkToProperty();
		d.linkType = "ChuanDongBiao";
		d.linkNameSW = "LinkToCenter2";
		d.position = new Vector3(0f, 0f, 0f);
		d.xRevType = 1;
		d.yRevType = 1;
		d.zRevType = 1;
		d.rangeMin = new Vector3(0f, 0f, 0f);
		labObj.linkToPropertys.Add(d);
		Lab3D.AddTCBoxA(labObj, "ShuiCao");
		// floatDates[0] and [1] are the gas accumulators for ends 1 and 2 that LateUpdate drains;
		// vector3Dates holds the ends' starting local positions.
		labObj.intDates.Add(0);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.floatDates.Add(0f);
		labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
		labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
		// The record is registered only after every list is filled, so any code that scans
		// Lab3D.labObjs sees it complete.
		Lab3D.labObjs.Add(labObj);
	}

    private void Start()
    {
        // Awake sets isRigidbody to false, so this branch only runs if that flag has been changed
        // between Awake and Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Vector3 position = base.gameObject.transform.position;
        // Lifts the object onto the 0.005 floor used by the position limits; a spawn at y 0
        // becomes y 0.005.
        if (position.y < 0.005f)
        {
            base.gameObject.transform.position = new Vector3(base.gameObject.transform.position.x, 0.005f, base.gameObject.transform.position.z);
        }
        // Clamps the new pose, publishes the link positions, and runs one Update at once so
        // orientation and end visuals are right on the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    private void LateUpdate()
    {
        // Both emitters get the same start speed, -0.05 times the sine of the angle between the
        // ends, so its size never exceeds 0.05.
        float rad = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(rad);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(rad);

        // An entry can name this object as daoGuan1, daoGuan2 or both; the two blocks run on their
        // own. Link number 1 selects C1 and floatDates[0], and any other number selects C2 and
        // floatDates[1].
        foreach (ChemCommon.LogicDaoGuan logicDaoGuan in ChemCommon.logicDaoGuans)
        {
            if (logicDaoGuan.daoGuan1 == labObj)
            {
                LabObjectChem labObjectChem = logicDaoGuan.labObj1 as LabObjectChem;
                ParticleSystem ps = logicDaoGuan.daoGuan1LinkNO == 1 ? psQiPaoTypeC1 : psQiPaoTypeC2;
                ParticleSystem.EmissionModule em = logicDaoGuan.daoGuan1LinkNO == 1 ? emQiPaoTypeC1 : emQiPaoTypeC2;
                int dateIndex = logicDaoGuan.daoGuan1LinkNO == 1 ? 0 : 1;
                // Three cases follow: the other side is a chemistry container, a non-container
                // whose name starts with "ShuiCao", or nothing, which stops and clears the
                // bubbles.
                if (labObjectChem != null)
                {
                    // Outside edit station 1 the bubbles are only paused, and no gas is read or
                    // clamped.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (logicDaoGuan.isUnderLiquid1)
                    {
                        // Bubbles form only when the container's liquid volume is above 0.1;
                        // otherwise the system is emptied.
                        if (labObjectChem.chemContainer.all_yeti_tiji > 0.1f)
                        {
                            float gas = labObj.floatDates[dateIndex];
                            // Scales stored gas by container temperature over standard temperature
                            // and divides by pressure over standard pressure. For example, with
                            // stored gas 0.1, twice the standard temperature and standard
                            // pressure, the result is 0.2.
                            gas = gas * (labObjectChem.chemContainer.wenduK / Lab3D.standardT) / (labObjectChem.chemContainer.fPa / Lab3D.standardAP);
                            // Gas is counted in whole bubbles of 0.06544985 each; a count of 1 or
                            // less leaves the accumulator untouched, so small amounts build up
                            // over frames.
                            float qpCount = gas / 0.06544985f;
                            int emitCount = (int)qpCount;
                            if (qpCount > 1f)
                            {
                                // Keep only the fractional part of the accumulated gas, scaled
                                // back to unadjusted units, so leftover gas carries into the next
                                // frame. With qpCount = 2.5, the stored value becomes 0.2 of itself,
                                // which after adjustment is half a bubble.
                                labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (qpCount - emitCount) / qpCount;
                                // At most 6 bubbles leave per frame. The accumulator was already
                                // cut to the fraction, so with a count of 9.4, six are emitted,
                                // 0.4 is kept and the other three are not carried over.
                                if (emitCount > 6)
                                {
                                    emitCount = 6;
                                }
                                // Adds the emitted count to the shared Math3D.intVar1 tally.
                                Math3D.intVar1 += emitCount;
                                ps.Emit(emitCount);
                            }
                            // Continuous emission is zeroed so only the Emit calls create bubbles;
                            // Play keeps the existing ones moving, and the clamp then fits them to
                            // the container.
                            em.rate = new ParticleSystem.MinMaxCurve(0f);
                            ps.Play();
                            QiPaoXiuZhengDG(ps, labObjectChem);
                        }
                        else
                        {
                            // Too little liquid: Stop and Clear remove every live bubble, and Play
                            // restarts the now-empty system; the gas accumulator is left as it is.
                            ps.Stop();
                            ps.Clear();
                            ps.Play();
                            QiPaoXiuZhengDG(ps, labObjectChem);
                        }
                    }
                    else
                    {
                        // Not under the liquid: no new bubbles, but live ones are still kept
                        // inside the container.
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, labObjectChem);
                    }
                }
                else if (logicDaoGuan.labObj1 != null)
                {
                    // For this kind of target, gas is scaled only by ambient temperature over
                    // standard temperature, with no pressure term, and bubbles are clamped to the
                    // fixed box in QiPaoXiuZhengDGInShuiCao.
                    if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                        {
                            ps.Pause();
                        }
                        float gas = labObj.floatDates[dateIndex];
                        gas *= Lab3D.environmentT / Lab3D.standardT;
                        float qpCount = gas / 0.06544985f;
                        int emitCount = (int)qpCount;
                        if (qpCount > 1f)
                        {
                            labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (qpCount - emitCount) / qpCount;
                            if (emitCount > 6)
                            {
                                emitCount = 6;
                            }
                            Math3D.intVar1 += emitCount;
                            ps.Emit(emitCount);
                        }
                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj1);
                    }
                }
                else
                {
                    // Nothing on the other side: any remaining bubbles are removed.
                    ps.Stop();
                    ps.Clear();
                }
            }
            // Same handling for the daoGuan2 side, with isUnderLiquid2 and labObj2.
            if (logicDaoGuan.daoGuan2 == labObj)
            {
                LabObjectChem labObjectChem2 = logicDaoGuan.labObj2 as LabObjectChem;
                ParticleSystem ps = logicDaoGuan.daoGuan2LinkNO == 1 ? psQiPaoTypeC1 : psQiPaoTypeC2;
                ParticleSystem.EmissionModule em = logicDaoGuan.daoGuan2LinkNO == 1 ? emQiPaoTypeC1 : emQiPaoTypeC2;
                int dateIndex = logicDaoGuan.daoGuan2LinkNO == 1 ? 0 : 1;
                if (labObjectChem2 != null)
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (logicDaoGuan.isUnderLiquid2)
                    {
                        if (labObjectChem2.chemContainer.all_yeti_tiji > 0.1f)
                        {
                            float gas = labObj.floatDates[dateIndex];
                            gas = gas * (labObjectChem2.chemContainer.wenduK / Lab3D.standardT) / (labObjectChem2.chemContainer.fPa / Lab3D.standardAP);
                            float qpCount = gas / 0.06544985f;
                            int emitCount = (int)qpCount;
                            if (qpCount > 1f)
                            {
                                labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (qpCount - emitCount) / qpCount;
                                if (emitCount > 6)
                                {
                                    emitCount = 6;
                                }
                                ps.Emit(emitCount);
                            }
                            em.rate = new ParticleSystem.MinMaxCurve(0f);
                            ps.Play();
                            QiPaoXiuZhengDG(ps, labObjectChem2);
                        }
                        else
                        {
                            // In this block a shallow container leaves the system stopped and
                            // empty, without restarting it or clamping.
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else
                    {
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, labObjectChem2);
                    }
                }
                else if (logicDaoGuan.labObj2 != null)
                {
                    if (logicDaoGuan.labObj2.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                        {
                            ps.Pause();
                        }
                        float gas = labObj.floatDates[dateIndex];
                        gas *= Lab3D.environmentT / Lab3D.standardT;
                        float qpCount = gas / 0.06544985f;
                        int emitCount = (int)qpCount;
                        if (qpCount > 1f)
                        {
                            labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (qpCount - emitCount) / qpCount;
                            if (emitCount > 6)
                            {
                                emitCount = 6;
                            }
                            ps.Emit(emitCount);
                        }
                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj2);
                    }
                }
                else
                {
                    ps.Stop();
                    ps.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Keeps each bubble inside the vessel's profile, expressed in the vessel's local space. Each
    /// bubble drifts radially away from the emitter at 0.01 units per second. Bubbles that leave
    /// through the liquid surface plane are removed. The rest are clamped to the wall radius
    /// interpolated from HRStep, whose rows hold a height in [s,0] and a radius in [s,1]. qpR is a
    /// 0.0025 margin kept from every boundary.
    /// </summary>
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // The emitter position in the container's local space is the centre that bubbles drift
        // away from.
        Vector3 origin = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The buffer is sized to the live count; GetParticles reports how many it filled, and only
        // that many are written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int numV = ps.GetParticles(particles);
        float qpR = 0.0025f;
        var rongQi = otherLabobj.labRongQi;
        if (rongQi.isDaoZhi)
        {
            // Upright case: the last HRStep row gives the top height.
            float top = rongQi.HRStep[rongQi.HRCount - 1, 0];
            for (int i = 0; i < numV; i++)
            {
                Vector3 posL = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float y = posL.y;
                float dx = posL.x - origin.x;
                float dz = posL.z - origin.z;
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float angle = Math3D.XYToRad(dx, dz);
                // Radial drift grows with frame time; at a deltaTime of 0.02, r grows by 0.0002.
                r += 0.01f * Time.deltaTime;
                float x = origin.x + r * Mathf.Cos(angle);
                float z = origin.z + r * Mathf.Sin(angle);
                bool isPlaced = false;
                if (y - qpR < rongQi.cutPlanePosition.y)
                {
                    // A removed bubble is moved far away and given zero lifetime, so the system
                    // drops it on its next step.
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isPlaced = true;
                }
                else if (y + qpR > top)
                {
                    // At the top, the wall limit is the first row's radius minus the margin,
                    // measured from the container's own axis rather than from the emitter.
                    // Vertical velocity is zeroed so the bubble stays at top - qpR.
                    float radius = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    float limit = rongQi.HRStep[0, 1] - qpR;
                    if (radius > limit)
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(rad), top - qpR, limit * Mathf.Sin(rad)));
                    }
                    else
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, top - qpR, z));
                    }
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                    isPlaced = true;
                }
                else
                {
                    float radius = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    for (int s = 0; s < rongQi.HRCount - 1; s++)
                    {
                        if (y >= rongQi.HRStep[s, 0] && y < rongQi.HRStep[s + 1, 0])
                        {
                            // Linear interpolation of the wall radius within the row pair around
                            // y. With rows (0.00, 0.02) and (0.04, 0.03) and y = 0.01, the
                            // fraction is 0.25, so the limit is 0.0225 - 0.0025 = 0.02.
                            float limit = rongQi.HRStep[s, 1] + (1f - (rongQi.HRStep[s + 1, 0] - y) / (rongQi.HRStep[s + 1, 0] - rongQi.HRStep[s, 0])) * (rongQi.HRStep[s + 1, 1] - rongQi.HRStep[s, 1]) - qpR;
                            if (radius > limit)
                            {
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(rad), y, limit * Mathf.Sin(rad)));
                                isPlaced = true;
                            }
                            // Only the first matching segment is used; a y outside every segment
                            // leaves the bubble unplaced, so it keeps its drifted x and z.
                            break;
                        }
                    }
                }
                if (!isPlaced)
                {
                    // Unclamped bubbles take the drifted x and z with an unchanged y.
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }
            }
        }
        else
        {
            // Tilted case: the liquid surface is a plane tilted by oldQingDaoDeg in the x-y plane.
            // A bubble is removed once its projection on the plane normal passes the cut point's
            // projection minus qpR; at 0 degrees this reduces to y > cutPlanePosition.y - qpR.
            float detRad = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
            for (int i = 0; i < numV; i++)
            {
                Vector3 posL = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                float y = posL.y;
                float dx = posL.x - origin.x;
                float dz = posL.z - origin.z;
                float r = Mathf.Sqrt(dx * dx + dz * dz);
                float angle = Math3D.XYToRad(dx, dz);
                r += 0.01f * Time.deltaTime;
                float x = origin.x + r * Mathf.Cos(angle);
                float z = origin.z + r * Mathf.Sin(angle);
                bool isPlaced = false;
                if (x * Mathf.Sin(detRad) + y * Mathf.Cos(detRad) > -qpR + rongQi.cutPlanePosition.y * Mathf.Cos(detRad) + rongQi.cutPlanePosition.x * Mathf.Sin(detRad))
                {
                    particles[i].position = new Vector3(0f, 1000f, 0f);
                    particles[i].remainingLifetime = 0f;
                    isPlaced = true;
                }
                else if (y < rongQi.HRStep[0, 0] + qpR)
                {
                    // Below the first row plus the margin, the bubble is pinned to that height
                    // inside the first row's radius, and its vertical velocity is zeroed.
                    float radius = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    float limit = rongQi.HRStep[0, 1] - qpR;
                    if (radius > limit)
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(rad), rongQi.HRStep[0, 0] + qpR, limit * Mathf.Sin(rad)));
                    }
                    else
                    {
                        particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, rongQi.HRStep[0, 0] + qpR, z));
                    }
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                    isPlaced = true;
                }
                else
                {
                    float radius = Mathf.Sqrt(x * x + z * z);
                    float rad = Math3D.XYToRad(x, z);
                    for (int s = 0; s < rongQi.HRCount - 1; s++)
                    {
                        if (y >= rongQi.HRStep[s, 0] && y < rongQi.HRStep[s + 1, 0])
                        {
                            float limit = rongQi.HRStep[s, 1] + (1f - (rongQi.HRStep[s + 1, 0] - y) / (rongQi.HRStep[s + 1, 0] - rongQi.HRStep[s, 0])) * (rongQi.HRStep[s + 1, 1] - rongQi.HRStep[s, 1]) - qpR;
                            if (radius > limit)
                            {
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(limit * Mathf.Cos(rad), y, limit * Mathf.Sin(rad)));
                                isPlaced = true;
                            }
                            break;
                        }
                    }
                }
                if (!isPlaced)
                {
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }
            }
        }
        // Writes back the numV particles read above, including the removed ones parked with zero
        // lifetime.
        ps.SetParticles(particles, numV);
    }

    private void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        // This target is treated as a fixed local box: x within ±0.092, z within ±0.063, a floor
        // at 0.005, and removal above 0.056.
        Vector3 labPoint = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int n = ps.GetParticles(particles);
        for (int i = 0; i < n; i++)
        {
            Vector3 posL = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
            float y = posL.y;
            float x = posL.x;
            float z = posL.z;
            float qpR = 0.0025f;
            float dx = x - labPoint.x;
            float dz = z - labPoint.z;
            float r = Mathf.Sqrt(dx * dx + dz * dz);
            float angle = Math3D.XYToRad(dx, dz);
            r += 0.01f * Time.deltaTime;
            x = labPoint.x + r * Mathf.Cos(angle);
            z = labPoint.z + r * Mathf.Sin(angle);
            // Bubbles above 0.056 in the target's local space are removed.
            if (y > 0.056f)
            {
                particles[i].position = new Vector3(0f, 1000f, 0f);
                particles[i].remainingLifetime = 0f;
            }
            else if (y < 0.005f + qpR)
            {
                // Near the floor the bubble is held at y 0.0075 with zero vertical velocity. A
                // coordinate is pulled in by qpR only once it is past a wall, so x 0.095 becomes
                // 0.0895 while x 0.091 stays.
                if (x < -0.092f)
                {
                    x = -0.092f + qpR;
                }
                else if (x > 0.092f)
                {
                    x = 0.092f - qpR;
                }
                y = 0.005f + qpR;
                if (z < -0.063f)
                {
                    z = -0.063f + qpR;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - qpR;
                }
                particles[i].velocity = new Vector3(particles[i].velocity.x, 0f, particles[i].velocity.z);
                particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
            else
            {
                // Between floor and removal height, only x and z are clamped and y is kept.
                if (x < -0.092f)
                {
                    x = -0.092f + qpR;
                }
                else if (x > 0.092f)
                {
                    x = 0.092f - qpR;
                }
                if (z < -0.063f)
                {
                    z = -0.063f + qpR;
                }
                else if (z > 0.063f)
                {
                    z = 0.063f - qpR;
                }
                particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        ps.SetParticles(particles, n);
    }

    private void Update()
    {
        float deg = 0f;
        // While the body is being dragged (drag layer and mouseState 1), its Rigidbody is made
        // non-gravity, put to sleep and stopped. Otherwise the stored flags come back and only the
        // vertical velocity is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer("3DTransFormCollider") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
        float rad = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
        // 57.295776 is 180/π, turning the angle between the ends into degrees.
        deg = 57.295776f * rad;
        // Unless both ends are linked, the tilt snaps to the nearest multiple of 90 when it is
        // within 3 degrees: 88.5 becomes 90, 358 becomes 0, and 45 is kept.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
        {
            if (Mathf.Abs(deg) < 3f)
            {
                deg = 0f;
            }
            else if (Mathf.Abs(deg - 90f) < 3f)
            {
                deg = 90f;
            }
            else if (Mathf.Abs(deg - 180f) < 3f)
            {
                deg = 180f;
            }
            else if (Mathf.Abs(deg - 270f) < 3f)
            {
                deg = 270f;
            }
            else if (Mathf.Abs(deg - 360f) < 3f)
            {
                deg = 0f;
            }
        }
        // This sets the z angle to deg as an absolute angle.
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, deg);
        // An end still on the drag layer once the mouse is released returns to its rest local
        // position.
        if (linkToCenter1.layer == LayerMask.NameToLayer("3DTransFormCollider") && Lab3D.mouseState == 0)
        {
            linkToCenter1.transform.localPosition = orgPosLink1;
        }
        if (linkToCenter2.layer == LayerMask.NameToLayer("3DTransFormCollider") && Lab3D.mouseState == 0)
        {
            linkToCenter2.transform.localPosition = orgPosLink2;
        }
        // Cylinder and sphere of an end are shown only while that end is linked onward.
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
            sphere1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
            sphere1.GetComponent<Renderer>().enabled = false;
        }
        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = true;
            sphere2.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            cylinder2.GetComponent<MeshRenderer>().enabled = false;
            sphere2.GetComponent<MeshRenderer>().enabled = false;
        }
        // Checked after the lines above, so an incoming link can turn an end's cylinder back on
        // without showing its sphere.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        // shapeH shows when Lab3D.isAlwaysShowShadow is set or while the body is on the drag
        // layer.
        if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer("3DTransFormCollider"))
        {
            shapeH.GetComponent<MeshRenderer>().enabled = true;
        }
        else
        {
            shapeH.GetComponent<MeshRenderer>().enabled = false;
        }
        // Refreshes link data, lets Lab3D resolve the links, moves the body or ends to follow
        // them, clamps, then refreshes again so the published positions match the final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Emitters are moved last so new bubbles start from where the ends now are.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
    }

    public void UpdateLinkByPropertys()
    {
        // Publishes both end positions for incoming links, then closes an end to incoming links
        // while this object is linked onward from it.
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].isEnable = true;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }
            if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    public void UpdateLinkToPropertys()
    {
        // Entries 0 and 2 sit at the body origin and entry 1 at end 2. Entry 0 is never disabled
        // here.
        labObj.linkToPropertys[0].position = base.gameObject.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            // An incoming link on end 1 drops entry 1's outgoing links and disables it; one on end
            // 2 does the same to entry 2.
            if (linkedBy.linkNameSW == "LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }
            if (linkedBy.linkNameSW == "LinkToCenter2")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
        // Once the body is attached to a "Vessel", both end-based outgoing entries are dropped,
        // whatever the ends are doing.
        if (Lab3D.FindLinkedToByType(labObj, "Vessel") != null)
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
            labObj.linkToPropertys[1].isEnable = false;
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Nothing moves while the body itself is being dragged, so the drag is not overridden by
        // link positions.
        if (base.gameObject.layer == LayerMask.NameToLayer("3DTransFormCollider") && Lab3D.mouseState == 1)
        {
            return;
        }
        // End colliders are turned back on each call and turned off again below for every end that
        // is still linked.
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkToProperty.linkNameSW == "ShuiCao")
            {
                if (linkedTo.linkType == "Vessel")
                {
                    // A "Vessel" link places the body at the link point plus the stored offset.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    // A "Pipe" link only matches the body's z to the linked object's z, and only
                    // when that object can be found by its guid.
                    if (linkedTo.linkType == "Pipe" && Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                    {
                        GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
                    }
                }
            }
            else
            {
                if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter1")
                {
                    // With both ends linked, the end moves alone onto its target. With only this
                    // end linked, the whole body shifts by the gap, so an end at (0, 0, 0) with a
                    // target at (0.1, 0, 0) moves the body by 0.1 on x.
                    if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                    {
                        linkToCenter1.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    }
                    else
                    {
                        Vector3 position = linkToCenter1.transform.position;
                        Vector3 vector = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                        base.gameObject.transform.position += vector - position;
                    }
                    // If the end was being dragged, the shared mouse-control flag is set before
                    // the end leaves the drag layer.
                    if (linkToCenter1.layer == LayerMask.NameToLayer("3DTransFormCollider"))
                    {
                        Lab3D.isMouseCtrlButton = true;
                    }
                    linkToCenter1.GetComponent<Collider>().enabled = false;
                    linkToCenter1.layer = LayerMask.NameToLayer("Default");
                }
                else
                {
                    if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter2")
                    {
                        if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                        {
                            linkToCenter2.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                        }
                        else
                        {
                            Vector3 position = linkToCenter2.transform.position;
                            Vector3 vector = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                            base.gameObject.transform.position += vector - position;
                        }
                        if (linkToCenter2.layer == LayerMask.NameToLayer("3DTransFormCollider"))
                        {
                            Lab3D.isMouseCtrlButton = true;
                        }
                        linkToCenter2.GetComponent<Collider>().enabled = false;
                        linkToCenter2.layer = LayerMask.NameToLayer("Default");
                    }
                }
            }
        }
    }
}
