/*
 * Registers this object as a lab item with two link points, keeps those points and its linked
 * position in step every frame, and turns stored amounts into bubble particles at either end.
 * Awake builds the LabObject record, and the other methods rely on it. Start restores the saved
 * transform and runs Update once. Update syncs rigidbody, visibility and link positions in a fixed
 * order. LateUpdate scans ChemCommon.logicDaoGuans for entries that name this object at either
 * end, and turns labObj.floatDates[0] or [1] into whole bubbles. QiPaoXiuZhengDG or
 * QiPaoXiuZhengDGInShuiCao then keeps those bubbles inside the connected object's shape.
 */
using UnityEngine;

public class chm_zenvano_033_WanDaoGuan : MonoBehaviour {

    /// <summary>
    /// Created in Awake and read by every other method here, so Start, Update and LateUpdate need
    /// Awake to have run first.
    /// </summary>
    LabObject labObj;

    GameObject gmeBody;

    /// <summary>
    /// Set in the Inspector. Its world position feeds linkByPropertys[0], and its local position
    /// feeds vector3Dates[0]. linkByCenter2 does the same for index 1.
    /// </summary>
    public GameObject linkByCenter1;
    public GameObject linkByCenter2;
    /// <summary>
    /// Its renderer is shown only while a link named Math3D.stringVar2 is found; see Update.
    /// </summary>
    public GameObject Cylinder;

    /// <summary>
    /// Child objects found by name prefix in Awake. Link number 1 uses the C1 source and
    /// floatDates[0]; any other link number uses C2 and floatDates[1].
    /// </summary>
    GameObject gmeParticleQiPaoTypeC1;
    GameObject gmeParticleQiPaoTypeC2;

    ParticleSystem psQiPaoTypeC1;
    ParticleSystem psQiPaoTypeC2;

    /// <summary>
    /// Cached emission modules. LateUpdate sets their rate to zero, so bubbles appear only through
    /// explicit Emit calls.
    /// </summary>
    ParticleSystem.EmissionModule emQiPaoTypeC1;
    ParticleSystem.EmissionModule emQiPaoTypeC2;


    #region  基本方法
    //-----------------------------------------------------

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake() {
        // The post-increment gives each instance a distinct number in its name.
        gameObject.name = "万道管" + Lab3D.ObjNameNO++;

        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gameObject, Math3D.stringVar7);
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gameObject, Math3D.stringVar8);
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        labObj = new LabObject();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented when the name was set, so subtracting 1 gives the same number as
        // in the name.
        labObj.showName = "万道管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lowest allowed y sits 0.005 above the desktop. Update raises this to 0.02 the first
        // time its drag condition holds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        // limitEXType starting at 0 also works as a one-shot flag: Update sets it to 1 after it
        // raises the lower limit.
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(-90, 0, 0);

        // First link-by property, kept at index 0 and moved to linkByCenter1 by
        // UpdateLinkByPropertys, so the add order matters. It takes one link within ±0.01 in x and
        // y and ±0.0001 in z.
        Lab3D.LinkByProperty lbp1;
        lbp1 = new Lab3D.LinkByProperty();
        lbp1.linkType = Math3D.stringVar5;
        lbp1.linkNameSW = Math3D.stringVar2;
        lbp1.maxLinkCount = 1;
        lbp1.rangeMin.x = -0.01f;
        lbp1.rangeMax.x = 0.01f;
        lbp1.rangeMin.y = -0.01f;
        lbp1.rangeMax.y = 0.01f;
        lbp1.rangeMin.z = -0.0001f;
        lbp1.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbp1);

        // Second link-by property, index 1, which follows linkByCenter2. It has the same
        // single-link limit and window as the first.
        lbp1 = new Lab3D.LinkByProperty();
        lbp1.linkType = Math3D.stringVar4;
        lbp1.linkNameSW = Math3D.stringVar1;
        lbp1.maxLinkCount = 1;
        lbp1.rangeMin.x = -0.01f;
        lbp1.rangeMax.x = 0.01f;
        lbp1.rangeMin.y = -0.01f;
        lbp1.rangeMax.y = 0.01f;
        lbp1.rangeMin.z = -0.0001f;
        lbp1.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(lbp1);

        #region  其它设置

        Lab3D.AddTCBoxA(labObj, "万道管");
        #endregion

        // floatDates[0] and [1] are the stored amounts that LateUpdate turns into bubbles for link
        // 1 and link 2. floatDates[2], [3] and intDates[0] are not read in this class.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);
        labObj.floatDates.Add(0f);

        // Starting local positions of the two link centers. LateUpdate refreshes them every frame.
        labObj.vector3Dates.Add(linkByCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkByCenter2.transform.localPosition);

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// LateUpdate is called every frame, if the Behaviour is enabled.
    /// It is called after all Update functions have been called.
    /// </summary>
    void LateUpdate() {
        // Keeps the stored link-center positions current before the bubble logic runs.
        labObj.vector3Dates[0] = linkByCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkByCenter2.transform.localPosition;

        // Angle from source C2 to source C1 in the world XY plane, as computed by Math3D.XYToRad.
        // Both systems get the same start speed, whose magnitude never exceeds 0.05.
        Vector3 poi = gmeParticleQiPaoTypeC1.transform.position;
        float angle = Math3D.XYToRad(poi.x - gmeParticleQiPaoTypeC2.transform.position.x, poi.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angle);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angle);

        // One entry can name this object as daoGuan1, daoGuan2 or both. Each end is handled on its
        // own, and two ends with the same link number drive the same particle system.
        foreach (ChemCommon.LogicDaoGuan item in ChemCommon.logicDaoGuans) {
            ParticleSystem ps;
            ParticleSystem.EmissionModule em;
            float volume;
            float bubbles;
            int emitCount;

            // End 1. The link number picks both the particle system and which floatDates slot is
            // read and reduced.
            if (item.daoGuan1 == labObj) {
                LabObjectChem labObj1 = item.labObj1 as LabObjectChem;

                if (item.daoGuan1LinkNO == 1) {
                    ps = psQiPaoTypeC1;
                    em = emQiPaoTypeC1;
                }
                else {
                    ps = psQiPaoTypeC2;
                    em = emQiPaoTypeC2;
                }

                // Three cases: a chemistry container, no object, or a non-chemistry object whose
                // name starts with "ShuiCao". Any other object leaves the particle system
                // untouched.
                if (labObj1 != null) {
                    // Lab3D.iEditStation equal to 1 runs the simulation. Any other value pauses
                    // the bubbles where they are.
                    if (Lab3D.iEditStation == 1) {
                        if (item.isUnderLiquid1) {
                            // Bubbles appear only while the end is under liquid and the
                            // container's all_yeti_tiji is above 0.1. Otherwise Stop plus Clear
                            // removes them at once.
                            if (labObj1.chemContainer.all_yeti_tiji > 0.1f) {
                                if (item.daoGuan1LinkNO == 1) {
                                    volume = labObj.floatDates[0];
                                }
                                else {
                                    volume = labObj.floatDates[1];
                                }
                                // Scales by temperature over standardT and divides by pressure
                                // over standardAP. For example, a stored 0.1 with wenduK twice
                                // standardT and fPa equal to standardAP becomes 0.2.
                                volume = volume * (labObj1.chemContainer.wenduK / Lab3D.standardT) / (labObj1.chemContainer.fPa / Lab3D.standardAP);
                                // Divides by a fixed per-bubble amount, so bubbles is the number of
                                // whole bubbles the stored amount covers. For example, 0.2 after
                                // scaling gives bubbles ≈ 3.06 and emits 3 bubbles.
                                bubbles = volume / 0.06544985f;
                                // The cast truncates toward zero, so a partial bubble is never
                                // emitted.
                                emitCount = (int)bubbles;

                                // At 1 bubble or fewer, nothing is emitted and the stored value
                                // stays whole, so it keeps growing over frames. For example, 0.065
                                // gives about 0.99 and emits nothing.
                                if (bubbles > 1f) {
                                    if (item.daoGuan1LinkNO == 1) {
                                        // Keeps only the fractional part that was not emitted.
                                        // Multiplying by (bubbles - emitCount)/bubbles leaves the share of the raw
                                        // stored value matching the leftover fraction, so it
                                        // carries to the next frame. For example, bubbles 3.06 keeps
                                        // about 2% of the value.
                                        labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                                    }
                                    else {
                                        labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                                    }
                                    // At most 6 bubbles are emitted per frame. The stored value
                                    // was already reduced by all emitCount bubbles, so any beyond 6 are
                                    // dropped rather than carried over.
                                    if (emitCount > 6) {
                                        emitCount = 6;
                                    }
                                    // Adds this frame's emitted count to the shared counter
                                    // Math3D.intVar1.
                                    Math3D.intVar1 += emitCount;
                                    ps.Emit(emitCount);
                                }

                                // A zero rate stops the system from spawning on its own. Play
                                // keeps the emitted bubbles moving, and the correction call then
                                // keeps them inside the container.
                                em.rate = new ParticleSystem.MinMaxCurve(0f);
                                ps.Play();
                                QiPaoXiuZhengDG(ps, labObj1);
                            }
                            else {
                                ps.Stop();
                                ps.Clear();
                            }
                        }
                        else {
                            // Not under liquid: Stop ends emission, but bubbles already alive keep
                            // moving and are still confined to the container.
                            ps.Stop();
                            QiPaoXiuZhengDG(ps, labObj1);
                        }
                    }
                    else {
                        ps.Pause();
                    }
                }
                else if (item.labObj1 == null) {
                    ps.Stop();
                    ps.Clear();
                }
                else if (item.labObj1.name.StartsWith("ShuiCao")) {
                    if (Lab3D.iEditStation != 1) {
                        ps.Pause();
                    }

                    if (item.daoGuan1LinkNO == 1) {
                        volume = labObj.floatDates[0];
                    }
                    else {
                        volume = labObj.floatDates[1];
                    }
                    // When environmentT equals standardT the amount is unchanged. If it is 10%
                    // higher, the amount grows by 10%.
                    volume *= Lab3D.environmentT / Lab3D.standardT;
                    bubbles = volume / 0.06544985f;
                    emitCount = (int)bubbles;

                    if (bubbles > 1f) {
                        if (item.daoGuan1LinkNO == 1) {
                            labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                        }
                        else {
                            labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                        }
                        if (emitCount > 6) {
                            emitCount = 6;
                        }
                        Math3D.intVar1 += emitCount;
                        ps.Emit(emitCount);
                    }

                    em.rate = new ParticleSystem.MinMaxCurve(0f);
                    ps.Play();
                    // Keeps bubbles inside the fixed box QiPaoXiuZhengDGInShuiCao uses.
                    QiPaoXiuZhengDGInShuiCao(ps, item.labObj1);
                }
            }

            // End 2 follows the same steps as end 1, using labObj2, isUnderLiquid2 and
            // daoGuan2LinkNO.
            if (item.daoGuan2 != labObj) {
                continue;
            }

            LabObjectChem labObj2 = item.labObj2 as LabObjectChem;

            if (item.daoGuan2LinkNO == 1) {
                ps = psQiPaoTypeC1;
                em = emQiPaoTypeC1;
            }
            else {
                ps = psQiPaoTypeC2;
                em = emQiPaoTypeC2;
            }

            if (labObj2 != null) {
                if (Lab3D.iEditStation == 1) {
                    if (item.isUnderLiquid2) {
                        if (labObj2.chemContainer.all_yeti_tiji > 0.1f) {
                            if (item.daoGuan2LinkNO == 1) {
                                volume = labObj.floatDates[0];
                            }
                            else {
                                volume = labObj.floatDates[1];
                            }
                            volume = volume * (labObj2.chemContainer.wenduK / Lab3D.standardT) / (labObj2.chemContainer.fPa / Lab3D.standardAP);
                            bubbles = volume / 0.06544985f;
                            emitCount = (int)bubbles;

                            if (bubbles > 1f) {
                                if (item.daoGuan2LinkNO == 1) {
                                    labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                                }
                                else {
                                    labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                                }
                                if (emitCount > 6) {
                                    emitCount = 6;
                                }
                                ps.Emit(emitCount);
                            }

                            em.rate = new ParticleSystem.MinMaxCurve(0f);
                            ps.Play();
                            QiPaoXiuZhengDG(ps, labObj2);
                        }
                        else {
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else {
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, labObj2);
                    }
                }
                else {
                    ps.Pause();
                }
            }
            else if (item.labObj2 == null) {
                ps.Stop();
                ps.Clear();
            }
            else if (item.labObj2.name.StartsWith("ShuiCao")) {
                if (Lab3D.iEditStation != 1) {
                    ps.Pause();
                }

                if (item.daoGuan2LinkNO == 1) {
                    volume = labObj.floatDates[0];
                }
                else {
                    volume = labObj.floatDates[1];
                }
                volume *= Lab3D.environmentT / Lab3D.standardT;
                bubbles = volume / 0.06544985f;
                emitCount = (int)bubbles;

                if (bubbles > 1f) {
                    if (item.daoGuan2LinkNO == 1) {
                        labObj.floatDates[0] = labObj.floatDates[0] * (bubbles - emitCount) / bubbles;
                    }
                    else {
                        labObj.floatDates[1] = labObj.floatDates[1] * (bubbles - emitCount) / bubbles;
                    }
                    if (emitCount > 6) {
                        emitCount = 6;
                    }
                    ps.Emit(emitCount);
                }

                em.rate = new ParticleSystem.MinMaxCurve(0f);
                ps.Play();
                QiPaoXiuZhengDGInShuiCao(ps, item.labObj2);
            }
        }
    }

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start() {
        // Rotating from identity by eulerAngles0 rebuilds the saved orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Rigidbody flags are applied only when the record says it has a rigidbody.
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the position and velocity, syncs the link points, then runs one Update so the
        // object sits in its linked place before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }
    //-----------------------------------------------------
    #endregion




    #region  自定义方法
    //-----------------------------------------------------

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update() {
        // Runs at most once. The first time the object is on layer Math3D.stringVar11 while
        // Lab3D.mouseState is 1, the lowest y rises from 0.005 to 0.02 above the desktop.
        if (labObj.limitEXType == 0
            && gameObject.layer == LayerMask.NameToLayer(Math3D.stringVar11)
            && Lab3D.mouseState == 1) {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z);
            labObj.limitEXType = 1;
        }

        // While that same condition holds, the rigidbody is held still: no gravity, asleep, and
        // zero velocity.
        if (gameObject.layer == LayerMask.NameToLayer(Math3D.stringVar11) && Lab3D.mouseState == 1) {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Vector3 velocity = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, velocity.y, 0f);
        }

        // Math3D.stringVar2 is also the linkNameSW of the first link-by property.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, Math3D.stringVar2) != null) {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }
        else {
            Cylinder.GetComponent<Renderer>().enabled = false;
        }

        // The link points are refreshed before UpdateLinkTos, so it uses this frame's positions.
        // After the body is moved and clamped, they are refreshed again so other objects read the
        // final positions.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// UpdateLinkToPropertys
    /// 随动物体的位置跟随当前元件。
    /// </summary>
    public void UpdateLinkToPropertys() {
        // Each link-to property takes this object's current world position.
        foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys) {
            item.position = labObj.gmeObj.transform.position;
        }
    }
    /// <summary>
    /// UpdateLinkByPropertys
    /// 更新两个网关的位置。
    /// </summary>
    public void UpdateLinkByPropertys() {
        // Needs at least the two entries added in Awake. Index 0 follows linkByCenter1 and index 1
        // follows linkByCenter2.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
    }

    /// <summary>
    /// 该方法只处理随动,即跟着网关走
    /// </summary>
    public void UpdateTransFormForLink() {
        // Following is skipped while the object is on layer stringVar11 with mouseState 1.
        if (gameObject.layer == LayerMask.NameToLayer(Math3D.stringVar11) && Lab3D.mouseState == 1) {
            return;
        }
        foreach (Lab3D.LinkedTo item in labObj.linkedTos) {
            GameObject gmeObj2;
            // A typed link makes the body kinematic and places it at the link point plus
            // relativePosition.
            if (item.linkType != string.Empty) {
                // A typed link makes the body kinematic and fixes it at the offset from the link
                // point.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                continue;
            }
            // An untyped link applies only on layer stringVar11 or when it is the only link. For
            // example, two untyped links on another layer are both skipped.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(Math3D.stringVar11) && labObj.linkedTos.Count != 1) {
                continue;
            }
            gmeObj2 = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
            // Only z is copied from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj2.transform.position.z);
        }
    }

    /// <summary>
    /// QiPaoXiuZhengDGInShuiCao
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj) {
        // Emitter position in the other object's local space. Every bubble is pushed away from it
        // horizontally.
        Vector3 center = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current particle count, and GetParticles returns how many were
        // actually copied.
        ParticleSystem.Particle[] ps_old = new ParticleSystem.Particle[ps.particleCount];

        int count;
        count = ps.GetParticles(ps_old);
        Vector3 local_pos;
        for (int i = 0; i < count; i++) {
            local_pos = otherLabObj.gmeObj.transform.InverseTransformPoint(ps_old[i].position);
            float y = local_pos.y;
            float x = local_pos.x;
            float z = local_pos.z;

            // A margin that keeps bubbles this far inside each fixed bound.
            float r = 0.0025f;

            float dx = x - center.x;
            float dz = z - center.z;
            float dist = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            // Spreads the bubble outward by 0.01 per second, about 0.00017 per frame at 60 frames
            // per second.
            dist += 0.01f * Time.deltaTime;
            x = center.x + dist * Mathf.Cos(rad);
            z = center.z + dist * Mathf.Sin(rad);

            // Above local y 0.056 a bubble is moved far away and its lifetime is set to zero, so
            // it vanishes.
            if (y > 0.056f) {
                ps_old[i].position = new Vector3(0, 1000, 0);
                ps_old[i].remainingLifetime = 0;
                continue;
            }

            // At the floor, the bubble is held at 0.005 + r with zero vertical velocity. x is kept
            // within ±0.092 and z within ±0.063.
            if (y < 0.005f + r) {
                if (x < -0.092f) {
                    x = -0.092f + r;
                }
                else if (x > 0.092f) {
                    x = 0.092f - r;
                }
                y = 0.005f + r;

                if (z < -0.063f) {
                    z = -0.063f + r;
                }
                else if (z > 0.063f) {
                    z = 0.063f - r;
                }

                Vector3 velocity = ps_old[i].velocity;
                ps_old[i].velocity = new Vector3(velocity.x, 0f, velocity.z);
                ps_old[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                continue;
            }

            // A bubble is clamped only once it passes a bound, and it is then set r inside. For
            // example, x 0.095 becomes 0.0895, while x 0.091 stays.
            if (x < -0.092f) {
                x = -0.092f + r;
            }
            else if (x > 0.092f) {
                x = 0.092f - r;
            }

            if (z < -0.063f) {
                z = -0.063f + r;
            }
            else if (z > 0.063f) {
                z = 0.063f - r;
            }

            ps_old[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
        }
        // Only the particles that were read (count) are written back.
        ps.SetParticles(ps_old, count);
    }

    /// <summary>
    /// QiPaoXiuZhengDG
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj) {
        // Bubbles are confined to the container's outline, treated as rows in HRStep where [k,0]
        // is a height and [k,1] is the radius there. isDaoZhi picks whether the outline is read
        // upright or turned over.
        Vector3 center = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        ParticleSystem.Particle[] ps_old;
        ps_old = new ParticleSystem.Particle[ps.particleCount];

        int count;
        count = ps.GetParticles(ps_old);
        Vector3 local_pos;

        if (!otherLabobj.labRongQi.isDaoZhi) {
            // Uses the saved tilt angle so the surface test follows a tilted container.
            float qingDaoRad = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

            for (int i = 0; i < count; i++) {
                local_pos = otherLabobj.gmeObj.transform.InverseTransformPoint(ps_old[i].position);
                float y1 = local_pos.y;
                float x1 = local_pos.x;
                float z1 = local_pos.z;

                float r = 0.0025f;

                float dx = x1 - center.x;
                float dz = z1 - center.z;
                float dist = Mathf.Sqrt(dx * dx + dz * dz);
                float rad = Math3D.XYToRad(dx, dz);
                dist += 0.01f * Time.deltaTime;
                x1 = center.x + dist * Mathf.Cos(rad);
                z1 = center.z + dist * Mathf.Sin(rad);

                // A bubble is removed when its position along the tilted up axis passes the cut
                // plane minus r. At a tilt of 0 this reduces to y1 > cutPlanePosition.y - r.
                if (x1 * Mathf.Sin(qingDaoRad) + y1 * Mathf.Cos(qingDaoRad)
                    > -r + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad)) {
                    ps_old[i].position = new Vector3(0, 1000, 0);
                    ps_old[i].remainingLifetime = 0;
                    continue;
                }

                float dis;
                float disRad;
                float maxR;

                // Below the first row plus r, a bubble is held at that height with no vertical
                // speed, and its radius is limited to HRStep[0,1] - r.
                if (y1 < otherLabobj.labRongQi.HRStep[0, 0] + r) {
                    dis = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    disRad = Math3D.XYToRad(x1, z1);
                    maxR = otherLabobj.labRongQi.HRStep[0, 1] - r;
                    if (dis > maxR) {
                        ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(maxR * Mathf.Cos(disRad), otherLabobj.labRongQi.HRStep[0, 0] + r, maxR * Mathf.Sin(disRad)));
                    }
                    else {
                        ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, otherLabobj.labRongQi.HRStep[0, 0] + r, z1));
                    }
                    Vector3 velocity = ps_old[i].velocity;
                    ps_old[i].velocity = new Vector3(velocity.x, 0f, velocity.z);
                    continue;
                }

                dis = Mathf.Sqrt(x1 * x1 + z1 * z1);
                disRad = Math3D.XYToRad(x1, z1);
                // Finds the two rows whose heights bracket y1 and interpolates the radius between
                // them. For example, rows (0.01, 0.02) and (0.03, 0.04) with y1 0.02 give 0.03 - r
                // = 0.0275.
                for (int weizhiNOlin = 0; weizhiNOlin < otherLabobj.labRongQi.HRCount - 1; weizhiNOlin++) {
                    if (y1 >= otherLabobj.labRongQi.HRStep[weizhiNOlin, 0]
                        && y1 < otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0]) {
                        maxR = otherLabobj.labRongQi.HRStep[weizhiNOlin, 1]
                            + (1f - (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0] - y1) / (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0] - otherLabobj.labRongQi.HRStep[weizhiNOlin, 0]))
                            * (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 1] - otherLabobj.labRongQi.HRStep[weizhiNOlin, 1]) - r;
                        if (dis > maxR) {
                            x1 = maxR * Mathf.Cos(disRad);
                            z1 = maxR * Mathf.Sin(disRad);
                        }
                        // If y1 is at or above the last row, no row matches and the spread x and z
                        // are kept.
                        break;
                    }
                }

                ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, y1, z1));
            }
        }
        else {
            for (int i = 0; i < count; i++) {
                local_pos = otherLabobj.gmeObj.transform.InverseTransformPoint(ps_old[i].position);
                float y1 = local_pos.y;
                float x1 = local_pos.x;
                float z1 = local_pos.z;

                float r = 0.0025f;

                float dx = x1 - center.x;
                float dz = z1 - center.z;
                float dist = Mathf.Sqrt(dx * dx + dz * dz);
                float rad = Math3D.XYToRad(dx, dz);
                dist += 0.01f * Time.deltaTime;
                x1 = center.x + dist * Mathf.Cos(rad);
                z1 = center.z + dist * Mathf.Sin(rad);

                // In the turned-over case, a bubble is removed when its lower edge drops below the
                // cut plane.
                if (y1 - r < otherLabobj.labRongQi.cutPlanePosition.y) {
                    ps_old[i].position = new Vector3(0, 1000, 0);
                    ps_old[i].remainingLifetime = 0;
                    continue;
                }

                float dis;
                float disRad;
                float maxR;
                // The last row's height acts as a ceiling. Bubbles at it are held at top - r, with
                // their radius limited by the first row's radius.
                float top = otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0];

                if (y1 + r > top) {
                    dis = Mathf.Sqrt(x1 * x1 + z1 * z1);
                    disRad = Math3D.XYToRad(x1, z1);
                    maxR = otherLabobj.labRongQi.HRStep[0, 1] - r;
                    if (dis > maxR) {
                        ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(maxR * Mathf.Cos(disRad), top - r, maxR * Mathf.Sin(disRad)));
                    }
                    else {
                        ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, top - r, z1));
                    }
                    Vector3 velocity = ps_old[i].velocity;
                    ps_old[i].velocity = new Vector3(velocity.x, 0f, velocity.z);
                    continue;
                }

                dis = Mathf.Sqrt(x1 * x1 + z1 * z1);
                disRad = Math3D.XYToRad(x1, z1);
                for (int weizhiNOlin = 0; weizhiNOlin < otherLabobj.labRongQi.HRCount - 1; weizhiNOlin++) {
                    if (y1 >= otherLabobj.labRongQi.HRStep[weizhiNOlin, 0]
                        && y1 < otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0]) {
                        maxR = otherLabobj.labRongQi.HRStep[weizhiNOlin, 1]
                            + (1f - (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0] - y1) / (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 0] - otherLabobj.labRongQi.HRStep[weizhiNOlin, 0]))
                            * (otherLabobj.labRongQi.HRStep[weizhiNOlin + 1, 1] - otherLabobj.labRongQi.HRStep[weizhiNOlin, 1]) - r;
                        if (dis > maxR) {
                            x1 = maxR * Mathf.Cos(disRad);
                            z1 = maxR * Mathf.Sin(disRad);
                        }
                        break;
                    }
                }

                ps_old[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x1, y1, z1));
            }
        }
        // Writes back only the count particles that were read.
        ps.SetParticles(ps_old, count);
    }

    #endregion
}
