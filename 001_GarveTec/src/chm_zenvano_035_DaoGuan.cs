/*
 * Runs one lab tube in the 3D scene. Awake picks one of two shape modes from the object's name
 * prefix, renames the object with a running number, finds its child parts, and registers two drag
 * controls and a LabObjectChem with its link rules in Lab3D's shared lists. Start puts the
 * transform, end positions and segment scales back from that record, then calls Update once. Each
 * Update rebuilds the tube between its two ends: one rotated segment for "模拟器2", or a horizontal
 * plus a vertical segment for "模拟器". It also keeps the ends above the desk and follows attached
 * objects. LateUpdate writes the end positions back into the record; for each
 * ChemCommon.logicDaoGuans entry naming this tube, it turns stored gas volume into bubble
 * particles at the matching end and keeps them inside the vessel that end dips into.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
#pragma warning disable CS0162

/// <summary>
/// Awake adds entries to labObj's lists in a fixed order, and the rest of the class reads them by
/// index. linkByPropertys 0 and 1 are the two ends. linkToPropertys 0 is the tube body ("管连接"), and
/// 1 and 2 are the ends. vector3Dates 0 and 1 hold end local positions, and floatDates 0 and 1 hold
/// gas waiting at each end.
/// </summary>
public class chm_zenvano_035_DaoGuan : MonoBehaviour
{
    /// <summary>
    /// The object this component sits on, renamed in Awake. Its layer being "Select" while
    /// Lab3D.mouseState is 1 is the test used throughout for the whole tube being dragged.
    /// </summary>
    GameObject gmeObjMain;
    GameObject shapesH; //水平线段父对象
    GameObject shapesV; //垂直线段
    GameObject shapeH;  //水平线段
    /// <summary>
    /// Vertical segment mesh. Like shapesV and sphereHalf, it is only looked up for the
    /// "zhidaoguan" prefix, so it stays null in the "模拟器2" mode.
    /// </summary>
    GameObject shapeV;
    /// <summary>
    /// The two end handles. Their local positions are persisted in vector3Dates[0] and [1], they
    /// carry the drag controls registered in Awake, and links to other objects are made at their
    /// world positions.
    /// </summary>
    GameObject linkToCenter1;
    GameObject linkToCenter2;

    /// <summary>
    /// End decorations: the cylinder and sphere at each end are shown only while that end is
    /// linked, as set near the end of Update.
    /// </summary>
    GameObject cylinder1;
    GameObject cylinder2;
    GameObject sphere1;
    GameObject sphere2;
    /// <summary>
    /// Corner piece joining the two segments in the "模拟器" mode, turned to face the quadrant the
    /// ends lie in.
    /// </summary>
    GameObject sphereHalf;
    /// <summary>
    /// Bubble emitters: C1 for end 1 and C2 for end 2. LateUpdate sets their rate to zero and emits
    /// bubbles by hand, and Update copies each end's local position onto them.
    /// </summary>
    GameObject gmeParticleQiPaoTypeC1;
    GameObject gmeParticleQiPaoTypeC2;
    ParticleSystem psQiPaoTypeC1;
    ParticleSystem psQiPaoTypeC2;
    ParticleSystem.EmissionModule emQiPaoTypeC1; //控制发射速度
    ParticleSystem.EmissionModule emQiPaoTypeC2;

    LabObject labObj;
    /// <summary>
    /// Shape mode. "模拟器2" is used for the "daoguan" and "lv2" prefixes (one straight segment), and
    /// "模拟器" for "zhidaoguan" (horizontal plus vertical segment). Any other name leaves it null, so
    /// none of the mode branches run.
    /// </summary>
    string mlType;

    /// <summary>
    /// Set only for the "daoguan" prefix. It thins the tube and turns its ends in Awake, and raises
    /// the minimum height used in Start to 0.05.
    /// </summary>
    bool isHV;//水平还是垂直
    /// <summary>
    /// Forces Update's recentring step to run on the first pass, even when the segment has no
    /// offset yet.
    /// </summary>
    bool isFirstUpdate;

    /// <summary>
    /// Must complete before Start. It sets mlType, the child references and labObj, which Start,
    /// Update and LateUpdate use directly.
    /// </summary>
    void Awake()
    {
        isHV = false;
        isFirstUpdate = true;
        gmeObjMain = gameObject;
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // The name prefix picks the mode. The renamed object keeps its prefix: "daoguan" becomes
        // "daoguan_7" when Lab3D.ObjNameNO is 7, and the counter then moves to 8. Because the
        // prefix survives, the prefab-name test further down still separates "daoguan" from "lv2".
        if (gmeObjMain.name.StartsWith("daoguan"))
        {
            mlType = "模拟器2";
            gmeObjMain.name = "daoguan_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("lv2"))
        {
            mlType = "模拟器2";
            gmeObjMain.name = "lv2_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
        }
        else if (gmeObjMain.name.StartsWith("ML_"))
        {
            UnityEngine.Debug.LogError("导管名字Bug");
        }
        else if (gmeObjMain.name.StartsWith("zhidaoguan"))
        {
            mlType = "模拟器";
            gmeObjMain.name = "zhidaoguan_" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesV");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeV");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereHalf");
        }

        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");

        // For the "daoguan" prefix the tube is thinned to 0.6 in x and z, and each end's x offset
        // is moved onto the local y axis. Since the y scale is 1, an end at local x 0.05 ends up
        // at local (0, 0.05, 0).
        if (isHV)
        {
            transform.localScale = new Vector3(0.6f, 1f, 0.6f);
            linkToCenter1.transform.localPosition = new Vector3(0f, linkToCenter1.transform.localPosition.x * transform.localScale.y, 0f);
            linkToCenter1.transform.Rotate(0, 0, -90);//为了交互形状类型统一，顺时针旋转模拟器形状和交互形状都是90度。
            linkToCenter2.transform.localPosition = new Vector3(0f, linkToCenter2.transform.localPosition.x * transform.localScale.y, 0f);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder2");

        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere2");

        // Drag control for end 1. Its line runs from -1 to 1 on local y in the "模拟器2" mode and on
        // local x in the "模拟器" mode, which is the axis of the segment end 1 closes. Update
        // switches its type between 1 and 2 depending on whether the tube body is linked.
        Lab3D.TranslateControl translateControl = new Lab3D.TranslateControl();
        translateControl.gameObject = linkToCenter1;
        translateControl.type = 1;
        translateControl.isCheckMinMax = false;
        translateControl.position = new Vector3(0f, 0f, 0f);
        if (mlType == "模拟器2")
        {
            translateControl.lineBegin = new Vector3(0f, -1f, 0f);
            translateControl.lineEnd = new Vector3(0f, 1f, 0f);
            translateControl.rotate = new Vector3(90f, 0f, 0f);
        }
        else if (mlType == "模拟器")
        {
            translateControl.lineBegin = new Vector3(-1f, 0f, 0f);
            translateControl.lineEnd = new Vector3(1f, 0f, 0f);
            translateControl.rotate = new Vector3(90f, 0f, 0f);
        }
        Lab3D.tranCtrls.Add(translateControl);

        // End 2 always slides on local y; in the "模拟器" mode that is the vertical segment it
        // closes.
        translateControl = new Lab3D.TranslateControl();
        translateControl.gameObject = linkToCenter2;
        translateControl.type = 1;
        translateControl.isCheckMinMax = false;
        translateControl.position = new Vector3(0f, 0f, 0f);
        if (mlType == "模拟器2" || mlType == "模拟器")
        {
            translateControl.lineBegin = new Vector3(0f, -1f, 0f);
            translateControl.lineEnd = new Vector3(0f, 1f, 0f);
            translateControl.rotate = new Vector3(90f, 0f, 0f);
        }
        Lab3D.tranCtrls.Add(translateControl);

        // The shared record that other objects use to find and link this tube. Its name matches
        // the renamed object, so it carries the running number.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        // The prefab name is chosen after renaming, which keeps the prefix. So "daoguan_N" maps to
        // "chm_035_daoguan" and "lv2_N" to the lv2 prefab.
        if (mlType == "模拟器2")
        {
            if (gmeObjMain.name.StartsWith("daoguan"))
                labObj.prefabName = "chm_035_daoguan";
            else
                labObj.prefabName = "chm_035_daoguan_lv2";
        }
        else if (mlType == "模拟器")
        {
            labObj.prefabName = "chm_035_zhidaoguan";
        }
        labObj.type = "导管";
        // Captured after the isHV rescale, so Start restores the 0.6 x/z scale rather than the
        // prefab's own scale.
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
        // Allowed position box: the desk area shrunk by 0.03 on x and z and lifted 0.005 off the
        // desk bottom; the top is not shrunk. Lab3D.FixPosition applies it in Start and Update.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // First attach point that others may link to, at end 1. It allows at most one link, within
        // ±0.01 in x and y and ±0.0001 in z. UpdateLinkByPropertys addresses this entry as index 0
        // and the next as index 1.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "点连接";
        linkByProperty.linkNameSW = "LinkToCenter1";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "点连接";
        linkByProperty.linkNameSW = "LinkToCenter2";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Tube-body link ("管连接") named "导管", which sits at index 0 of linkToPropertys. Its y range
        // starts at 0 to 0.03, and Update rewrites it from the end positions. The underscore
        // copies are kept equal to the plain ranges wherever they are set.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "管连接";
        linkToProperty.linkNameSW = "导管";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 2;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        if (mlType == "模拟器2" || mlType == "模拟器")
        {
            linkToProperty.rangeMin.y = 0f;
            linkToProperty.rangeMax.y = 0.03f;
            linkToProperty._rangeMin.y = 0f;
            linkToProperty._rangeMax.y = 0.03f;
        }
        linkToProperty.rangeMin.z = 0f;
        linkToProperty.isStrong = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Point links from each end, at indices 1 and 2. UpdateLinkToPropertys moves them to the
        // ends' world positions and turns them off when something is attached onto that end. It
        // also turns them off when the body is linked: both ends in "模拟器2", only end 2 in "模拟器".
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "点连接";
        linkToProperty.linkNameSW = "LinkToCenter1";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "点连接";
        linkToProperty.linkNameSW = "LinkToCenter2";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "导管");

        // floatDates[0] and [1] collect gas volume for end 1 and end 2. LateUpdate converts this
        // volume into bubbles and keeps only the fraction of a bubble left over.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);

        // Saved end local positions, plus the two segment scales in the "模拟器" mode. LateUpdate
        // keeps them current and Start reads them back.
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "模拟器")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Moves live bubble particles inside a chemistry vessel each frame. Positions are taken into
    /// the vessel's local frame and pushed outward from the emitter. Each particle is then removed
    /// above the liquid, held flat at the vessel end, or pushed back inside the vessel wall, with
    /// the wall set to 0.0025. rongQi.HRStep is read as HRCount rows, each with a height in column
    /// 0 and a radius in column 1.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Emitter position in vessel space, used as the centre for the outward spread below.
        Vector3 position = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized to the current count, and GetParticles returns how many it filled.
        // Only that many particles are processed and written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int aliveParticlesCount = ps.GetParticles(particles);
        var rongQi = otherLabobj.labRongQi;
        bool isDaoZhi = rongQi.isDaoZhi;
        // The tilt angle is only needed for the surface test when the vessel is not isDaoZhi;
        // otherwise it stays 0.
        float qingDaoRad = 0f;
        if (!isDaoZhi)
        {
            qingDaoRad = rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }
        for (int index = 0; index < aliveParticlesCount; ++index)
        {
            Vector3 localPosition = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[index].position);
            float y = localPosition.y;
            float x = localPosition.x;
            float z = localPosition.z;
            float radius = 0f;
            float wall = 0.0025f;

            // x and z are rebuilt from two parts: the particle's distance from the emitter, grown
            // by 0.01 times frame time (0.0002 at a deltaTime of 0.02), and the angle
            // Math3D.XYToRad returns for its offset.
            float dx = x - position.x;
            float dz = z - position.z;
            float spread = Mathf.Sqrt(dx * dx + dz * dz);
            float spreadAngle = Math3D.XYToRad(dx, dz);
            spread += 0.01f * Time.deltaTime;
            x = position.x + spread * Mathf.Cos(spreadAngle);
            z = position.z + spread * Mathf.Sin(spreadAngle);

            bool isOutOfLiquid;
            bool isAtEnd;
            float endY;
            // With isDaoZhi set, a particle within wall of the cut plane's height, or below it, is
            // removed. The end is the height of the last HRStep row minus wall, and particles
            // above it count as at the end.
            if (isDaoZhi)
            {
                isOutOfLiquid = y - wall < rongQi.cutPlanePosition.y;
                isAtEnd = y + wall > rongQi.HRStep[rongQi.HRCount - 1, 0];
                endY = rongQi.HRStep[rongQi.HRCount - 1, 0] - wall;
            }
            else
            {
                // Otherwise the liquid surface is a plane tilted by oldQingDaoDeg. The particle's
                // (x, y), projected on (sin, cos) of the tilt, is compared with the cut point's
                // projection less wall; at 0° this reduces to y > cutPlanePosition.y - wall. The
                // end is the first row's height plus wall, and particles below it count as at the
                // end.
                isOutOfLiquid = x * Mathf.Sin(qingDaoRad) + y * Mathf.Cos(qingDaoRad) > -wall + rongQi.cutPlanePosition.y * Mathf.Cos(qingDaoRad) + rongQi.cutPlanePosition.x * Mathf.Sin(qingDaoRad);
                isAtEnd = y < rongQi.HRStep[0, 0] + wall;
                endY = rongQi.HRStep[0, 0] + wall;
            }

            // Marks particles whose position has already been written, so the plain write at the
            // end of the loop does not overwrite it.
            bool isSet = false;
            if (isOutOfLiquid)
            {
                // A removed bubble is sent far above the scene with zero remaining lifetime, so
                // the system drops it.
                particles[index].position = new Vector3(0f, 1000f, 0f);
                particles[index].remainingLifetime = 0f;
                isSet = true;
            }
            else if (isAtEnd)
            {
                // At the end, the particle is set to endY and pulled within the first row's radius
                // less wall. Its vertical velocity is cleared, so it spreads along that end
                // instead of moving on.
                float distance = Mathf.Sqrt(x * x + z * z);
                float angle = Math3D.XYToRad(x, z);
                radius = rongQi.HRStep[0, 1] - wall;
                Vector3 vector3;
                if (distance > radius)
                    vector3 = new Vector3(radius * Mathf.Cos(angle), endY, radius * Mathf.Sin(angle));
                else
                    vector3 = new Vector3(x, endY, z);
                particles[index].position = otherLabobj.gmeObj.transform.TransformPoint(vector3);
                isSet = true;
                Vector3 velocity = particles[index].velocity;
                particles[index].velocity = new Vector3(velocity.x, 0f, velocity.z);
            }
            else
            {
                // Inside the liquid, the wall radius at height y is interpolated between the two
                // rows around it. For rows (0, 0.02) and (0.1, 0.03) at y 0.05, the radius is 0.02
                // + 0.5 × 0.01 - 0.0025 = 0.0225. A particle further out is placed on that radius
                // at the same angle. Heights outside all rows are not pushed.
                float distance = Mathf.Sqrt(x * x + z * z);
                float angle = Math3D.XYToRad(x, z);
                for (int step = 0; step < rongQi.HRCount - 1; ++step)
                {
                    if (y >= rongQi.HRStep[step, 0] && y < rongQi.HRStep[step + 1, 0])
                    {
                        radius = rongQi.HRStep[step, 1] + (1f - (rongQi.HRStep[step + 1, 0] - y) / (rongQi.HRStep[step + 1, 0] - rongQi.HRStep[step, 0])) * (rongQi.HRStep[step + 1, 1] - rongQi.HRStep[step, 1]) - wall;
                        if (distance > radius)
                        {
                            particles[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(radius * Mathf.Cos(angle), y, radius * Mathf.Sin(angle)));
                            isSet = true;
                        }
                        break;
                    }
                }
            }
            // Particles that were neither removed nor clamped still take the spread x and z
            // computed above.
            if (!isSet)
            {
                particles[index].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        ps.SetParticles(particles, aliveParticlesCount);
    }

    /// <summary>
    /// Applies the same outward spread as QiPaoXiuZhengDG, but treats the vessel as a fixed box in
    /// the other object's local space. Bubbles above y 0.056 are removed, the floor is y 0.005, and
    /// x and z are held inside ±0.092 and ±0.063.
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        Vector3 position = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int aliveParticlesCount = ps.GetParticles(particles);
        for (int index = 0; index < aliveParticlesCount; ++index)
        {
            Vector3 localPosition = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[index].position);
            float y = localPosition.y;
            float x = localPosition.x;
            float z = localPosition.z;
            float wall = 0.0025f;

            float dx = x - position.x;
            float dz = z - position.z;
            float spread = Mathf.Sqrt(dx * dx + dz * dz);
            float spreadAngle = Math3D.XYToRad(dx, dz);
            spread += 0.01f * Time.deltaTime;
            x = position.x + spread * Mathf.Cos(spreadAngle);
            z = position.z + spread * Mathf.Sin(spreadAngle);

            if (y > 0.056f)
            {
                particles[index].position = new Vector3(0f, 1000f, 0f);
                particles[index].remainingLifetime = 0f;
                continue;
            }

            // Tested before y is changed. A particle below 0.0075 is set onto 0.0075 and loses its
            // vertical velocity.
            bool isOnBottom = y < 0.005f + wall;
            // Out-of-box values are put wall inside the side, so x -0.095 becomes -0.0895. Values
            // between the side and that inset are left as they are.
            if (x < -0.092f)
                x = -0.092f + wall;
            else if (x > 0.092f)
                x = 0.092f - wall;
            if (isOnBottom)
                y = 0.005f + wall;
            if (z < -0.063f)
                z = -0.063f + wall;
            else if (z > 0.063f)
                z = 0.063f - wall;
            if (isOnBottom)
            {
                Vector3 velocity = particles[index].velocity;
                particles[index].velocity = new Vector3(velocity.x, 0f, velocity.z);
            }
            particles[index].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
        }
        ps.SetParticles(particles, aliveParticlesCount);
    }

    /// <summary>
    /// Runs after every Update of the frame, so the stored end positions and scales are the ones
    /// Update settled on. It then serves each logic entry that names this tube as daoGuan1 or
    /// daoGuan2, at the end given by that entry's link number.
    /// </summary>
    void LateUpdate()
    {
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "模拟器")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }
        // Both emitters get the same start speed: -0.05 times the sine of the angle Math3D.XYToRad
        // returns for C1's offset from C2 in x and y.
        Vector3 positionC1 = gmeParticleQiPaoTypeC1.transform.position;
        float angle = Math3D.XYToRad(positionC1.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angle);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angle);

        foreach (ChemCommon.LogicDaoGuan logicDaoGuan in ChemCommon.logicDaoGuans)
        {
            ParticleSystem ps;
            ParticleSystem.EmissionModule em;
            // The casts to object make this a reference comparison with this tube's own record.
            if ((object)logicDaoGuan.daoGuan1 == (object)labObj)
            {
                LabObjectChem labObj1 = logicDaoGuan.labObj1 as LabObjectChem;
                // Link number 1 selects end 1, emitter C1 and floatDates[0]; any other number
                // selects end 2, C2 and floatDates[1].
                int dateIndex = logicDaoGuan.daoGuan1LinkNO == 1 ? 0 : 1;
                if (logicDaoGuan.daoGuan1LinkNO == 1)
                {
                    ps = psQiPaoTypeC1;
                    em = emQiPaoTypeC1;
                }
                else
                {
                    ps = psQiPaoTypeC2;
                    em = emQiPaoTypeC2;
                }
                // A chemistry vessel on the other side gets the vessel-shaped particle handling. A
                // non-chemistry object gets bubbles only when its name starts with "ShuiCao". No
                // object at all stops and clears the emitter.
                if (labObj1 != null)
                {
                    // Bubbles only run while Lab3D.iEditStation is 1; in any other state the
                    // emitter is paused where it is.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    else if (logicDaoGuan.isUnderLiquid1)
                    {
                        // Bubbles are only made while the vessel holds more than 0.1 of liquid;
                        // below that, the emitter is stopped and its particles cleared.
                        if (labObj1.chemContainer.all_yeti_tiji > 0.1f)
                        {
                            float volume = labObj.floatDates[dateIndex];
                            // Stored gas is scaled up with the vessel's temperature and down with
                            // its pressure, each taken over Lab3D's standard value. The result is
                            // then counted in units of 0.06544985.
                            volume = volume * (labObj1.chemContainer.wenduK / Lab3D.standardT) / (labObj1.chemContainer.fPa / Lab3D.standardAP);
                            float bubbles = volume / 0.06544985f;
                            int emitCount = (int)bubbles;
                            // Only whole bubbles leave. With a stored 0.2 and unit ratios, bubbles
                            // is about 3.056, so 3 are emitted. floatDates then keeps 0.2 × 0.056
                            // / 3.056 ≈ 0.0037, the leftover fraction in unscaled units. At most 6
                            // are emitted per frame, while the stored value is cut for every whole
                            // bubble counted. At 1 or less nothing leaves and the gas stays
                            // stored.
                            if (bubbles > 1f)
                            {
                                labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (bubbles - emitCount) / bubbles;
                                if (emitCount > 6)
                                    emitCount = 6;
                                // Adds the emitted count to the shared counter Math3D.intVar1; the
                                // daoGuan2 side below does not do this.
                                Math3D.intVar1 += emitCount;
                                ps.Emit(emitCount);
                            }
                            // A rate of zero leaves Emit as the only source of new bubbles, so
                            // their number follows the stored gas.
                            em.rate = new ParticleSystem.MinMaxCurve(0f);
                            ps.Play();
                            QiPaoXiuZhengDG(ps, labObj1);
                        }
                        else
                        {
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else
                    {
                        // When this end is out of the liquid, no new bubbles are made. Bubbles
                        // already out keep being held inside the vessel until they die.
                        ps.Stop();
                        QiPaoXiuZhengDG(ps, labObj1);
                    }
                }
                else if (logicDaoGuan.labObj1 != null)
                {
                    // For a "ShuiCao" object, gas is scaled only by Lab3D.environmentT over the
                    // standard temperature, with no pressure term, and the box-shaped particle
                    // handling is used. Other non-chemistry objects leave the emitter as it is.
                    if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                        {
                            ps.Pause();
                        }
                        float volume = labObj.floatDates[dateIndex];
                        volume *= Lab3D.environmentT / Lab3D.standardT;
                        float bubbles = volume / 0.06544985f;
                        int emitCount = (int)bubbles;
                        if (bubbles > 1f)
                        {
                            labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (bubbles - emitCount) / bubbles;
                            if (emitCount > 6)
                                emitCount = 6;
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
                    ps.Stop();
                    ps.Clear();
                }
            }

            // The same tube can also be daoGuan2 of this entry. That side repeats the steps above
            // using labObj2, isUnderLiquid2 and daoGuan2LinkNO.
            if ((object)logicDaoGuan.daoGuan2 != (object)labObj)
                continue;

            LabObjectChem labObj2 = logicDaoGuan.labObj2 as LabObjectChem;
            int dateIndex2 = logicDaoGuan.daoGuan2LinkNO == 1 ? 0 : 1;
            if (logicDaoGuan.daoGuan2LinkNO == 1)
            {
                ps = psQiPaoTypeC1;
                em = emQiPaoTypeC1;
            }
            else
            {
                ps = psQiPaoTypeC2;
                em = emQiPaoTypeC2;
            }
            if (labObj2 != null)
            {
                if (Lab3D.iEditStation != 1)
                {
                    ps.Pause();
                }
                else if (logicDaoGuan.isUnderLiquid2)
                {
                    if (labObj2.chemContainer.all_yeti_tiji > 0.1f)
                    {
                        float volume = labObj.floatDates[dateIndex2];
                        volume = volume * (labObj2.chemContainer.wenduK / Lab3D.standardT) / (labObj2.chemContainer.fPa / Lab3D.standardAP);
                        float bubbles = volume / 0.06544985f;
                        int emitCount = (int)bubbles;
                        if (bubbles > 1f)
                        {
                            labObj.floatDates[dateIndex2] = labObj.floatDates[dateIndex2] * (bubbles - emitCount) / bubbles;
                            if (emitCount > 6)
                                emitCount = 6;
                            ps.Emit(emitCount);
                        }
                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDG(ps, labObj2);
                    }
                    else
                    {
                        ps.Stop();
                        ps.Clear();
                    }
                }
                else
                {
                    ps.Stop();
                    QiPaoXiuZhengDG(ps, labObj2);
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
                    float volume = labObj.floatDates[dateIndex2];
                    volume *= Lab3D.environmentT / Lab3D.standardT;
                    float bubbles = volume / 0.06544985f;
                    int emitCount = (int)bubbles;
                    if (bubbles > 1f)
                    {
                        labObj.floatDates[dateIndex2] = labObj.floatDates[dateIndex2] * (bubbles - emitCount) / bubbles;
                        if (emitCount > 6)
                            emitCount = 6;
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

    /// <summary>
    /// Puts the transform, ends and segment scales back from the values in labObj and lifts the
    /// tube to its minimum height. It then runs one Update, so shape, links and emitters agree
    /// before the first frame.
    /// </summary>
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is rebuilt from identity, so eulerAngles0 is applied exactly once.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        if (mlType == "模拟器")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }
        // Rigidbody flags are only copied when the record says the object has one; Awake sets
        // isRigidbody to false.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Vector3 position = transform.position;
        // The minimum height is 0.05 for the "daoguan" prefix and 0.005 otherwise.
        if (isHV)
        {
            if (position.y < 0.05f)
            {
                transform.position = new Vector3(position.x, 0.05f, position.z);
            }
        }
        else if (position.y < 0.005f)
        {
            transform.position = new Vector3(position.x, 0.005f, position.z);
        }
        // Clamps the object into the position box and velocity limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Each frame this settles physics while the tube is dragged and rebuilds the shape for the
    /// current mode from the end handles. It then shows end parts by link state, runs the link
    /// sequence and moves the emitters onto the ends.
    /// </summary>
    void Update()
    {
        float length;
        float radian;
        float degree = 0f;
        float lengthH = 0f;
        float lengthV = 0f;

        // While the whole tube is dragged, its rigidbody is put to sleep with no gravity and no
        // velocity. At other times the record's flags come back and only vertical velocity is
        // kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1)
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
            Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
            rb.velocity = new Vector3(0f, rb.velocity.y, 0f);
        }

        if (mlType == "模拟器2")
        {
            // Both end drag controls are type 2 while the tube body is linked, and type 1
            // otherwise.
            if (Lab3D.FindLinkedToByType(labObj, "管连接") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (Lab3D.FindTCByGameObject(linkToCenter1) != null)
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Keeps the ends at or above y 0.005. A dragged end below that height is lifted onto
            // it. A dragged tube with an end at or below it is raised by the lower end's
            // shortfall; an end at 0.001 lifts the tube by 0.004.
            if (linkToCenter1.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1 && linkToCenter1.transform.position.y < 0.005f)
            {
                Vector3 p1 = linkToCenter1.transform.position;
                linkToCenter1.transform.position = new Vector3(p1.x, 0.005f, p1.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1 && linkToCenter2.transform.position.y < 0.005f)
            {
                Vector3 p2 = linkToCenter2.transform.position;
                linkToCenter2.transform.position = new Vector3(p2.x, 0.005f, p2.z);
            }
            else if ((linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
                && gmeObjMain.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                else
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
            }

            // Length has a floor of 0.03, so even ends dragged onto each other give a visible
            // segment.
            length = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (length < 0.03f)
                length = 0.03f;
            // Angle of end 1 seen from end 2 in the x-y plane, converted into degrees.
            radian = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            degree = 57.295776f * radian;
            // While at least one end is free, the angle snaps within 3° to 0, 90, 180, 270 or 360
            // (360 is stored as 0). So 88.5 becomes 90 and 358 becomes 0. With both ends linked,
            // the exact angle is kept.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null
                || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
            {
                if (Mathf.Abs(degree) < 3f)
                    degree = 0f;
                else if (Mathf.Abs(degree - 90f) < 3f)
                    degree = 90f;
                if (Mathf.Abs(degree - 180f) < 3f)
                    degree = 180f;
                else if (Mathf.Abs(degree - 270f) < 3f)
                    degree = 270f;
                else if (Mathf.Abs(degree - 360f) < 3f)
                    degree = 0f;
            }
            // Converts the possibly snapped degree back to radians, so the repositioning below
            // uses the snapped direction.
            radian = degree / 180f * Mathf.PI;
            // The segment is scaled by 100 per unit of length along x, so a length of 0.12 gives
            // 12. It is then turned about z by the angle.
            shapesH.transform.localScale = new Vector3(length * 100f, 1f, 1f);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0f, 0f, degree);

            // The dragged end is put at the floored length and snapped angle from the other end,
            // keeping its own z. This is skipped while a "GuDing1" or "GuDing2" link is present
            // for that end. With end 2 at (0, 0.1), a length of 0.1 and 90°, end 1 goes to about
            // (0, 0.2).
            if (linkToCenter1.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "GuDing1") == null)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + length * Mathf.Cos(radian), linkToCenter2.transform.position.y + length * Mathf.Sin(radian), linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1
                && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "GuDing2") == null)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - length * Mathf.Cos(radian), linkToCenter1.transform.position.y - length * Mathf.Sin(radian), linkToCenter2.transform.position.z);
            }

            Vector3 position1 = linkToCenter1.transform.position;
            Vector3 position2 = linkToCenter2.transform.position;
            // The segment sits at the ends' midpoint, taking its z from end 2.
            shapesH.transform.position = new Vector3((position1.x + position2.x) / 2f, (position1.y + position2.y) / 2f, position2.z);

            // Recentring runs on the first pass, or when the segment has drifted off the root by
            // more than 1e-05 in local x or y. The offset moves the root and is taken off both
            // ends. The ends are turned to degree - 90 to match the -90 turn in Awake, and their
            // local z is zeroed. Every tube-body link shifts its relativePosition by the same
            // offset.
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05)
            {
                Vector3 offset = shapesH.transform.localPosition;
                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;
                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0f, 0f, degree - 90f);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0f, 0f, degree - 90f);
                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0f);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0f);
                for (int index = 0; index < labObj.linkedTos.Count; ++index)
                {
                    if (labObj.linkedTos[index].linkToProperty.linkType == "管连接")
                    {
                        labObj.linkedTos[index].relativePosition += offset;
                    }
                }
            }

            // A tube-body link is only allowed while the ends are vertically aligned, with x
            // within 1e-05. Its y range then runs from the lower end's local y to the upper end's.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty linkToProperty = Lab3D.FindLinkedToPropertyByType(labObj, "管连接");
                linkToProperty.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    linkToProperty.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    linkToProperty._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    linkToProperty.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    linkToProperty._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    linkToProperty.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    linkToProperty._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    linkToProperty.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    linkToProperty._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "管连接").isEnable = false;
            }
        }
        else if (mlType == "模拟器")
        {
            // In two-segment mode the root is the corner: end 1 sits on local x at lengthH and end
            // 2 on local y at lengthV. lengthH is x1 - x2 and lengthV is y2 - y1, both in world
            // space.
            lengthH = 0f;
            lengthV = 0f;
            // Here only end 2's drag control depends on the tube-body link.
            if (Lab3D.FindLinkedToByType(labObj, "管连接") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Uses the same floor at y 0.005 as the other mode, but tests by layer alone, without
            // Lab3D.mouseState.
            if (linkToCenter1.layer == LayerMask.NameToLayer("Select") && linkToCenter1.transform.position.y < 0.005f)
            {
                Vector3 p1 = linkToCenter1.transform.position;
                linkToCenter1.transform.position = new Vector3(p1.x, 0.005f, p1.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Select") && linkToCenter2.transform.position.y < 0.005f)
            {
                Vector3 p2 = linkToCenter2.transform.position;
                linkToCenter2.transform.position = new Vector3(p2.x, 0.005f, p2.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter1.transform.position.y + 0.005f, 0f);
                else
                    gmeObjMain.transform.position += new Vector3(0f, -linkToCenter2.transform.position.y + 0.005f, 0f);
            }

            // World positions are saved so the ends can be put back after the root moves below.
            Vector3 positionLink1 = linkToCenter1.transform.position;
            Vector3 positionLink2 = linkToCenter2.transform.position;
            // Dragging end 1: each length is floored to a size of 0.03, keeping its sign, with 0
            // taken as negative. With end 1 at (0.10, 0.05) and end 2 at (0, 0.15), both lengths
            // are 0.10 and both scales are 10. The root goes to y 0.05, the ends to local (0.10,
            // 0, 0) and (0, 0.10, 0), and tube-body links move with the root.
            if (linkToCenter1.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1)
            {
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(lengthH) < 0.03f)
                    lengthH = lengthH > 0f ? 0.03f : -0.03f;
                shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                // A vertical segment that is too short keeps its floored length. The root is
                // placed that far below end 2, and both ends return to their saved world
                // positions.
                if (Mathf.Abs(lengthV) < 0.03f)
                {
                    lengthV = lengthV > 0f ? 0.03f : -0.03f;
                    shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                    Vector3 mainPosition = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(mainPosition.x, linkToCenter2.transform.position.y - lengthV, mainPosition.z);
                    linkToCenter1.transform.position = positionLink1;
                    linkToCenter2.transform.position = positionLink2;
                }
                else
                {
                    shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                    Vector3 oldPosition = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(oldPosition.x, linkToCenter1.transform.position.y, oldPosition.z);
                    linkToCenter1.transform.localPosition = new Vector3(lengthH, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, lengthV, 0f);
                    for (int index = 0; index < labObj.linkedTos.Count; ++index)
                    {
                        if (labObj.linkedTos[index].linkToProperty.linkType == "管连接")
                        {
                            labObj.linkedTos[index].relativePosition += gmeObjMain.transform.position - oldPosition;
                        }
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1)
            {
                // Dragging end 2 mirrors this: the vertical length is floored first, and the root
                // follows end 2 in x.
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                if (Mathf.Abs(lengthV) < 0.03f)
                    lengthV = lengthV > 0f ? 0.03f : -0.03f;
                shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                if (Mathf.Abs(lengthH) < 0.03f)
                {
                    lengthH = lengthH > 0f ? 0.03f : -0.03f;
                    shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - lengthH, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = positionLink1;
                    linkToCenter2.transform.position = positionLink2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                    Vector3 mainPosition = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, mainPosition.y, mainPosition.z);
                    linkToCenter1.transform.localPosition = new Vector3(lengthH, 0f, 0f);
                    linkToCenter2.transform.localPosition = new Vector3(0f, lengthV, 0f);
                }
            }
            else
            {
                // With neither end dragged, the ends are laid out from the segment scales. The
                // lengths are only read here for the corner's quadrant below.
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0f, 0f);
                linkToCenter2.transform.localPosition = new Vector3(0f, shapesV.transform.localScale.y / 100f, 0f);
            }

            // The tube-body y range is derived from the vertical segment's scale over 100: a scale
            // of 10 gives -0.1 to 0, and -10 gives 0 to 0.1.
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "管连接")
                    continue;
                if (shapesV.transform.localScale.y < 0f)
                {
                    linkToProperty.rangeMin.y = 0f;
                    linkToProperty.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProperty._rangeMin.y = 0f;
                    linkToProperty._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                }
                else
                {
                    linkToProperty.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProperty.rangeMax.y = 0f;
                    linkToProperty._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    linkToProperty._rangeMax.y = 0f;
                }
            }

            // The corner piece is turned for the quadrant of (lengthH, lengthV). A length of
            // exactly 0 matches no case and keeps the last rotation.
            if (lengthH > 0f && lengthV < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90f, 0f, 0f);
            }
            else if (lengthH > 0f && lengthV > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 0f, 0f);
            }
            else if (lengthH < 0f && lengthV < 0f)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0f, 90f, -90f);
            }
            else if (lengthH < 0f && lengthV > 0f)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 180f, 0f);
            }
        }

        // Each end's sphere and cylinder show while that end is linked to something. The cylinder
        // also shows while something is linked onto that end.
        bool isLinked1 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null;
        cylinder1.GetComponent<Renderer>().enabled = isLinked1;
        sphere1.GetComponent<Renderer>().enabled = isLinked1;
        bool isLinked2 = Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null;
        cylinder2.GetComponent<MeshRenderer>().enabled = isLinked2;
        sphere2.GetComponent<MeshRenderer>().enabled = isLinked2;
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }
        // The end cylinders sit 0.667 along their local y, on the side given by the direction of
        // their segment.
        if (mlType == "模拟器")
        {
            if (linkToCenter1.transform.localPosition.x > 0f)
                cylinder1.transform.localPosition = new Vector3(0f, 0.667f, 0f);
            else
                cylinder1.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            if (linkToCenter2.transform.localPosition.y > 0f)
                cylinder2.transform.localPosition = new Vector3(0f, -0.667f, 0f);
            else
                cylinder2.transform.localPosition = new Vector3(0f, 0.667f, 0f);
        }

        // Segment meshes show only while the tube is selected or Lab3D.isAlwaysShowShadow is set.
        bool isShowShadow = Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Select");
        if (mlType == "模拟器2")
        {
            shapeH.GetComponent<MeshRenderer>().enabled = isShowShadow;
        }
        else if (mlType == "模拟器")
        {
            shapeH.GetComponent<MeshRenderer>().enabled = isShowShadow;
            shapeV.GetComponent<MeshRenderer>().enabled = isShowShadow;
        }

        // The order matters. Link points are published, Lab3D updates the links, the tube follows
        // them, and position and velocity are clamped. The points are then published again,
        // because the last three steps can move the tube.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Emitters take the ends' local positions after all of the frame's moves.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
        isFirstUpdate = false;
    }

    /// <summary>
    /// Publishes the end world positions as attach points 0 and 1. An end is offered only while
    /// this tube has no link of its own from that end.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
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

    /// <summary>
    /// Moves the outgoing link properties: 0 and 3 to the root, 1 and 2 to the ends. An end that
    /// another object is linked onto drops its own outgoing link. With the tube body linked, "模拟器2"
    /// drops both end links and "模拟器" drops only end 2's, matching which drag controls Update
    /// switches.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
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
        // Without a tube-body link, the end links stay as set above.
        if (Lab3D.FindLinkedToByType(labObj, "管连接") == null)
            return;
        if (mlType == "模拟器2")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
            labObj.linkToPropertys[1].isEnable = false;
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
        else if (mlType == "模拟器")
        {
            Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
            labObj.linkToPropertys[2].isEnable = false;
        }
    }

    /// <summary>
    /// Moves the tube to follow its links, unless the whole tube is being dragged. Colliders on
    /// both ends are turned back on each call, then turned off again for every end still linked;
    /// this also takes that end off the "Select" layer.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Select") && Lab3D.mouseState == 1)
            return;
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Body links: a "管连接" puts the root at the partner point plus the stored offset. A
            // "面连接" only copies the partner object's z, when Lab3D can find that object by guid.
            if (linkedTo.linkToProperty.linkNameSW == "导管")
            {
                if (linkedTo.linkType == "管连接")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (linkedTo.linkType == "面连接")
                {
                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                    {
                        GameObject linkedGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                        Vector3 mainPosition = labObj.gmeObj.transform.position;
                        labObj.gmeObj.transform.position = new Vector3(mainPosition.x, mainPosition.y, linkedGameObject.transform.position.z);
                    }
                }
            }
            else if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                // With both ends linked, end 1 is placed on its partner point. In "模拟器" the shape
                // is then rebuilt from both ends, keeping the root at end 1's height.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                {
                    linkToCenter1.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    if (mlType == "模拟器")
                    {
                        float lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                        Vector3 mainPosition = gmeObjMain.transform.position;
                        gmeObjMain.transform.position = new Vector3(mainPosition.x, linkToCenter1.transform.position.y, mainPosition.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, lengthV, 0f);
                    }
                }
                else if (mlType == "模拟器2")
                {
                    // With only end 1 linked in "模拟器2", the whole tube is shifted by the gap
                    // between end 1 and its partner point.
                    Vector3 oldPosition = linkToCenter1.transform.position;
                    Vector3 newPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    gmeObjMain.transform.position += newPosition - oldPosition;
                }
                else if (mlType == "模拟器")
                {
                    // In "模拟器" with a tube-body link, end 1 is placed and the shape rebuilt
                    // instead. The body link's relativePosition is then reset from the new root,
                    // so the next frame keeps this shape. Without a body link, the whole tube is
                    // shifted.
                    Lab3D.LinkedTo tubeLinkedTo = Lab3D.FindLinkedToByType(labObj, "管连接");
                    if (tubeLinkedTo != null)
                    {
                        linkToCenter1.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                        float lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                        shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                        Vector3 mainPosition = gmeObjMain.transform.position;
                        gmeObjMain.transform.position = new Vector3(mainPosition.x, linkToCenter1.transform.position.y, mainPosition.z);
                        linkToCenter2.transform.localPosition = new Vector3(0f, lengthV, 0f);
                        tubeLinkedTo.relativePosition = gmeObjMain.transform.position - tubeLinkedTo.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 oldPosition = linkToCenter1.transform.position;
                        Vector3 newPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                        gmeObjMain.transform.position += newPosition - oldPosition;
                    }
                }
                // A linked end that was selected sets Lab3D.isMouseCtrlButton. It then loses its
                // collider and the "Select" layer, so the drag tests in Update no longer treat it
                // as selected.
                if (linkToCenter1.layer == LayerMask.NameToLayer("Select"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("Default");
            }
            else if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                // End 2 follows the same rules. With only end 2 linked the tube is shifted in
                // every mode; with both linked, the "模拟器" root follows end 2 in x.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                {
                    linkToCenter2.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    if (mlType == "模拟器")
                    {
                        float lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1f, lengthV * 100f, 1f);
                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1f, 1f);
                        Vector3 mainPosition = gmeObjMain.transform.position;
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, mainPosition.y, mainPosition.z);
                        linkToCenter1.transform.localPosition = new Vector3(lengthH, 0f, 0f);
                    }
                }
                else
                {
                    Vector3 oldPosition = linkToCenter2.transform.position;
                    Vector3 newPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    gmeObjMain.transform.position += newPosition - oldPosition;
                }
                if (linkToCenter2.layer == LayerMask.NameToLayer("Select"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("Default");
            }
        }
    }
}
