/*
 * Makes a tube-like lab object with two end handles (linkToCenter1, linkToCenter2) take part in
 * the Lab3D scene, and turns gas amounts into bubbles. Awake reads the name prefix to choose
 * mlType, registers a translate control for each end, and builds a LabObjectChem record with its
 * link properties and stored data. Start restores the pose from that record and runs one Update
 * pass at once. Each frame, Update moves the body, the ends and the shapes to follow links and
 * drags. LateUpdate then emits bubbles from stored gas amounts into linked containers and keeps
 * each particle inside the container's shape.
 */
using UnityEngine;

using Debug = UnityEngine.Debug;

public class chm_zenvano_050_DaoGuan : MonoBehaviour
{
    /// <summary>
    /// The GameObject this script is on; Awake stores it before any child lookup uses it.
    /// </summary>
    private UnityEngine.GameObject gmeObjMain;
    private UnityEngine.GameObject shapesH;
    private UnityEngine.GameObject shapesV;
    private UnityEngine.GameObject shapeH;
    private UnityEngine.GameObject shapeV;
    private UnityEngine.GameObject linkToCenter1;
    private UnityEngine.GameObject linkToCenter2;
    private UnityEngine.GameObject cylinder1;
    private UnityEngine.GameObject cylinder2;
    private UnityEngine.GameObject sphere1;
    private UnityEngine.GameObject sphere2;
    private UnityEngine.GameObject sphereHalf;
    /// <summary>
    /// Two bubble emitters, one for each end. Update moves each one onto its end every frame, and
    /// LateUpdate feeds each one through Emit.
    /// </summary>
    private UnityEngine.GameObject gmeParticleQiPaoTypeC1;
    private UnityEngine.GameObject gmeParticleQiPaoTypeC2;
    private UnityEngine.ParticleSystem psQiPaoTypeC1;
    private UnityEngine.ParticleSystem psQiPaoTypeC2;
    /// <summary>
    /// Emission modules are kept so LateUpdate can set their rate to zero; bubbles then come only
    /// from explicit Emit calls.
    /// </summary>
    private UnityEngine.ParticleSystem.EmissionModule emQiPaoTypeC1;
    private UnityEngine.ParticleSystem.EmissionModule emQiPaoTypeC2;
    /// <summary>
    /// Record shared with Lab3D. Its list indices (link properties, floatDates, vector3Dates) are
    /// filled in a fixed order in Awake, and the other methods depend on that order.
    /// </summary>
    private LabObject labObj;

    /// <summary>
    /// Chosen in Awake from the object's name prefix and checked by almost every branch below. It
    /// stays null when no prefix branch sets it, and then every mlType-specific block is skipped.
    /// </summary>
    private string mlType;

    /// <summary>
    /// True only for the "DaoGuan" prefix. It changes the end layout in Awake and raises the
    /// minimum height in Start.
    /// </summary>
    bool isHV;
    /// <summary>
    /// Makes the first Update pass recentre the ends on the shape even when the Shapes_ child has
    /// not moved.
    /// </summary>
    bool isFirstUpdate;
    /// <summary>
    /// In the JianChaJingJiaoGB branch of Update, dot2 is where linkToCenter2 goes whenever that
    /// end is not being dragged.
    /// </summary>
    GameObject dot1;
    GameObject dot2;

    void Awake()
    {
        isHV = false;
        isFirstUpdate = true;
        gmeObjMain = gameObject;
        // All child objects are found with Lab3D.GetChildGameObjectStartsWith under this object.
        // The later steps use the results without checking them for null.
        dot1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dot1");
        dot2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dot2");

        // Each bubble emitter is looked up first, then its ParticleSystem, then that system's
        // emission module; the last two depend on the first.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "qipaoTypeC1");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "qipaoTypeC2");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // Each prefix gives the object a new name: the base prefix plus the value of
        // Lab3D.ObjNameNO, which then goes up by one. For example, with a counter of 7, "DaoGuan"
        // becomes "DaoGuan7" and the counter becomes 8. A name that already carries a number still
        // matches its prefix and is renamed again.
        if (gmeObjMain.name.StartsWith("DaoGuan"))
        {
            mlType = "JianChaJingJiaoGB";
            gmeObjMain.name = "DaoGuan" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shapes_");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shape_H");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("G038_2_CedCorbonSpgLayrCapArg"))
        {
            mlType = "JianChaJingJiaoGB";
            gmeObjMain.name = "G038_2_CedCorbonSpgLayrCapArg" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shapes_");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shape_H");
        }
        else if (gmeObjMain.name.StartsWith("G055_Smoke"))
        {
            // This branch only logs. mlType stays null, so no shape lookups run and every later
            // mlType-specific block is skipped for this object.
            UnityEngine.Debug.LogError("木类型场景控制脚本没考虑到！");
        }
        else if (gmeObjMain.name.StartsWith("G050_6_DuanKaiDaoGuan"))
        {
            // This type has horizontal and vertical shape parts. UpdateTransFormForLink rescales
            // them to stretch between the two ends.
            mlType = "G050_6_DuanKaiDaoGuan";
            gmeObjMain.name = "G050_6_DuanKaiDaoGuan" + Lab3D.ObjNameNO++;
            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shapes_");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shape_H");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shapes_");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Shape_V");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereHalfRay");
        }

        // The end handles are needed for every type: the isHV layout, the translate controls and
        // the stored data below all use them.
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");

        if (isHV)
        {
            // The local scale is set first so that localScale.y (1 here) is the value read in the
            // next lines. Each end's former local x then becomes its local y. For example, (0.05,
            // 0, 0) becomes (0, 0.05, 0), and the end is turned -90° about z.
            gameObject.transform.localScale = new Vector3(0.6f, 1f, 0.6f);
            linkToCenter1.transform.localPosition = new Vector3(0, linkToCenter1.transform.localPosition.x * gameObject.transform.localScale.y, 0);
            linkToCenter1.transform.Rotate(0, 0, -90);
            linkToCenter2.transform.localPosition = new Vector3(0, linkToCenter2.transform.localPosition.x * gameObject.transform.localScale.y, 0);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CylinderRay1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CylinderRay2");
        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereRay1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereRay2");

        // Each end gets a TranslateControl of type 1 with no min/max check. Update later switches
        // it to type 2 while a Pull link exists. The line axis depends on mlType: for
        // G050_6_DuanKaiDaoGuan the first end runs along x and the second along y.
        Lab3D.TranslateControl tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = linkToCenter1;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = new Vector3(0, 0, 0);
        if (mlType == "JianChaJingJiaoGB")
        {
            tranCtrl.lineBegin = new Vector3(0, -1, 0);
            tranCtrl.lineEnd = new Vector3(0, 1, 0);
            tranCtrl.rotate = new Vector3(90, 0, 0);
        }
        else if (mlType == "G050_6_DuanKaiDaoGuan")
        {
            tranCtrl.lineBegin = new Vector3(-1, 0, 0);
            tranCtrl.lineEnd = new Vector3(1, 0, 0);
            tranCtrl.rotate = new Vector3(90, 0, 0);
        }
        // The controls are added to the shared Lab3D.tranCtrls list. Update finds them again
        // through Lab3D.FindTCByGameObject using the end objects.
        Lab3D.tranCtrls.Add(tranCtrl);
        tranCtrl = new Lab3D.TranslateControl();
        tranCtrl.gameObject = linkToCenter2;
        tranCtrl.type = 1;
        tranCtrl.isCheckMinMax = false;
        tranCtrl.position = new Vector3(0, 0, 0);
        if (mlType == "JianChaJingJiaoGB" || mlType == "G050_6_DuanKaiDaoGuan")
        {
            tranCtrl.lineBegin = new Vector3(0, -1, 0);
            tranCtrl.lineEnd = new Vector3(0, 1, 0);
            tranCtrl.rotate = new Vector3(90, 0, 0);
        }
        Lab3D.tranCtrls.Add(tranCtrl);

        // The record is filled in before it is added to Lab3D.labObjs at the end of Awake.
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        // The prefab name repeats the prefix test. Names from the G038_2 branch fall to the else
        // and get that prefix.
        if (mlType == "JianChaJingJiaoGB")
        {
            if (gmeObjMain.name.StartsWith("DaoGuan"))
            {
                labObj.prefabName = "DaoGuan";
            }
            else
            {
                labObj.prefabName = "G038_2_CedCorbonSpgLayrCapArg";
            }
        }
        else if (mlType == "G050_6_DuanKaiDaoGuan")
        {
            labObj.prefabName = "G050_6_DuanKaiDaoGuan";
        }

        labObj.type = "DaoGuan";
        // The starting pose is taken after any isHV rescale, so Start restores the 0.6/1/0.6 scale
        // for those objects.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0f;

        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;
        // The allowed position box is the desktop bounds pulled in by 0.03 on x and z, and raised
        // 0.005 above the desktop's minimum y.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, (Lab3D.labScene.desktopMin.y + 0.005f), Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, (Lab3D.labScene.desktopMax.y), Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // Link-by properties are index 0 (through LinkToCenter1) and index 1 (through
        // LinkToCenter2). UpdateLinkByPropertys reads them by these indices. The capture range is
        // ±0.01 in x and y but only ±0.0001 in z, so other parts must sit almost in the same z
        // plane.
        Lab3D.LinkByProperty linkByPro = new Lab3D.LinkByProperty();
        linkByPro.linkType = "Pull";
        linkByPro.linkNameSW = "LinkToCenter1";
        linkByPro.maxLinkCount = 1;
        linkByPro.rangeMin.x = -0.01f;
        linkByPro.rangeMax.x = 0.01f;
        linkByPro.rangeMin.y = -0.01f;
        linkByPro.rangeMax.y = 0.01f;
        linkByPro.rangeMin.z = -0.0001f;
        linkByPro.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByPro);
        linkByPro = new Lab3D.LinkByProperty();
        linkByPro.linkType = "Pull";
        linkByPro.linkNameSW = "LinkToCenter2";
        linkByPro.maxLinkCount = 0;
        linkByPro.rangeMin.x = -0.01f;
        linkByPro.rangeMax.x = 0.01f;
        linkByPro.rangeMin.y = -0.01f;
        linkByPro.rangeMax.y = 0.01f;
        linkByPro.rangeMin.z = -0.0001f;
        linkByPro.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByPro);

        // Link-to property index 0 is the body's own "Pull" attachment. For the two known types it
        // has a y range of 0 to 0.03, written to both the range and _range fields, which Update
        // keeps in step. Its reverse types differ on y (2) from x and z (1).
        Lab3D.LinkToProperty linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = "Pull";
        linkToPro.linkNameSW = "DaoGuan";
        linkToPro.position = new Vector3(0, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.yRevType = 2;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.x = 0f;
        if (mlType == "JianChaJingJiaoGB" || mlType == "G050_6_DuanKaiDaoGuan")
        {
            linkToPro.rangeMin.y = 0f;
            linkToPro.rangeMax.y = 0.03f;
            linkToPro._rangeMin.y = 0f;
            linkToPro._rangeMax.y = 0.03f;
        }
        linkToPro.rangeMin.z = 0f;
        linkToPro.isStrong = true;
        labObj.linkToPropertys.Add(linkToPro);

        // Link-to property index 1 attaches through the first end. UpdateLinkToPropertys moves it
        // to that end each frame and turns it off when the end is already in use.
        linkToPro = new Lab3D.LinkToProperty();
        linkToPro.linkType = "Pull";
        linkToPro.linkNameSW = "LinkToCenter1";
        linkToPro.position = new Vector3(0, 0, 0);
        linkToPro.xRevType = 1;
        linkToPro.yRevType = 1;
        linkToPro.zRevType = 1;
        linkToPro.rangeMin.x = 0f;
        linkToPro.rangeMin.y = 0f;
        linkToPro.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToPro);

        Lab3D.AddTCBoxA(labObj, "DaoGuan");

        // floatDates[0] and [1] hold the pending gas for end 1 and end 2, which LateUpdate reads
        // and uses up. vector3Dates[0..1] keep the ends' starting local positions and, for G050_6,
        // [2..3] keep the shape scales. Start restores all of these.
        labObj.intDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "G050_6_DuanKaiDaoGuan")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Keeps the bubbles of ps inside a chemical container, working in the container's local space.
    /// Each particle first drifts outward from the emitter. It is then removed if it passes the cut
    /// plane, held at the end level if it reaches the end, or pulled in to the radius that the
    /// HRStep profile gives for its height. The changed particles are written back with
    /// SetParticles.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        // Emitter position in the container's local frame, used as the centre of the outward
        // drift.
        Vector3 particlePosition = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        // GetParticles copies up to the array length and returns how many it copied. Only that
        // many are processed and written back.
        ParticleSystem.Particle[] pts = new ParticleSystem.Particle[ps.particleCount];

        int particlesCount = ps.GetParticles(pts);

        var rongQi = otherLabobj.labRongQi;
        bool isDaoZhi = rongQi.isDaoZhi;
        // The tilt (in radians) is used only when isDaoZhi is false. HRStep rows are read as
        // [height, radius] pairs, and top is the index of the last row.
        float tilt = isDaoZhi ? 0f : rongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        int top = rongQi.HRCount - 1;

        for (int i = 0; i < particlesCount; i++)
        {
            Vector3 pos = otherLabobj.gmeObj.transform.InverseTransformPoint(pts[i].position);
            float y = pos.y;
            float x = pos.x;
            float z = pos.z;
            // Margin kept between a bubble and every wall or limit it is clamped to.
            float lineWidth = 0.0025f;

            // The horizontal distance from the emitter grows by 0.01 per second while the
            // direction stays the same. At 60 fps (deltaTime ≈ 0.0167) that is about 0.000167 per
            // frame.
            float dx = x - particlePosition.x;
            float dz = z - particlePosition.z;
            float xz = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            xz += 0.01f * Time.deltaTime;
            x = particlePosition.x + xz * Mathf.Cos(rad);
            z = particlePosition.z + xz * Mathf.Sin(rad);

            bool handled = false;
            // Upright case: the test is y - margin below cutPlanePosition.y. Otherwise the point
            // is projected onto the direction (sin tilt, cos tilt) and compared with the cut
            // point's projection less the margin; with tilt 0 this becomes y + margin >
            // cutPlanePosition.y.
            bool isOutOfCutPlane = isDaoZhi
                ? y - lineWidth < rongQi.cutPlanePosition.y
                : x * Mathf.Sin(tilt) + y * Mathf.Cos(tilt) > -lineWidth + rongQi.cutPlanePosition.y * Mathf.Cos(tilt) + rongQi.cutPlanePosition.x * Mathf.Sin(tilt);
            // The end level is the top row's height when isDaoZhi is true, and the first row's
            // height otherwise.
            bool isAtEnd = isDaoZhi
                ? y + lineWidth > rongQi.HRStep[top, 0]
                : y < rongQi.HRStep[0, 0] + lineWidth;

            if (isOutOfCutPlane)
            {
                // Moving the particle far away with zero remaining lifetime removes it from view
                // at once.
                pts[i].position = new Vector3(0, 1000, 0);
                pts[i].remainingLifetime = 0;
                handled = true;
            }
            else if (isAtEnd)
            {
                // At the end level, the radius is measured from the container's axis, not from the
                // emitter. It is limited to the first row's radius minus the margin, and the
                // vertical speed is zeroed so the bubble stays on that level.
                float radius = Mathf.Sqrt(x * x + z * z);
                float angle = Math3D.XYToRad(x, z);
                float maxRadius = rongQi.HRStep[0, 1] - lineWidth;
                float endY = isDaoZhi ? rongQi.HRStep[top, 0] - lineWidth : rongQi.HRStep[0, 0] + lineWidth;
                if (radius > maxRadius)
                {
                    pts[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(maxRadius * Mathf.Cos(angle), endY, maxRadius * Mathf.Sin(angle)));
                }
                else
                {
                    pts[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, endY, z));
                }
                handled = true;
                pts[i].velocity = new Vector3(pts[i].velocity.x, 0, pts[i].velocity.z);
            }
            else
            {
                float radius = Mathf.Sqrt(x * x + z * z);
                float angle = Math3D.XYToRad(x, z);
                // Finds the segment with HRStep[j,0] <= y < HRStep[j+1,0] and interpolates the
                // radius in a straight line. For example, rows (0, 0.02) and (0.1, 0.04) with y =
                // 0.05 give 0.03 - 0.0025 = 0.0275, and a bubble at radius 0.03 is moved in to
                // 0.0275 at the same angle.
                for (int j = 0; j < rongQi.HRCount - 1; j++)
                {
                    if (y >= rongQi.HRStep[j, 0] && y < rongQi.HRStep[j + 1, 0])
                    {
                        float maxRadius = rongQi.HRStep[j, 1] + (1f - (rongQi.HRStep[j + 1, 0] - y) / (rongQi.HRStep[j + 1, 0] - rongQi.HRStep[j, 0])) * (rongQi.HRStep[j + 1, 1] - rongQi.HRStep[j, 1]) - lineWidth;
                        if (radius > maxRadius)
                        {
                            pts[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(maxRadius * Mathf.Cos(angle), y, maxRadius * Mathf.Sin(angle)));
                            handled = true;
                        }
                        break;
                    }
                }
            }

            // Particles that no rule placed keep their drifted x and z and their original y. This
            // includes any y outside every HRStep segment.
            if (!handled)
            {
                pts[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        ps.SetParticles(pts, particlesCount);
    }

    /// <summary>
    /// Same outward drift as QiPaoXiuZhengDG, but the limits are a fixed box in otherLabObj's local
    /// space. It has a ceiling at y 0.056, a floor at 0.005, x within ±0.092 and z within ±0.063.
    /// No labRongQi data is read, so any LabObject works here.
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        Vector3 particlePosition = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        ParticleSystem.Particle[] pts = new ParticleSystem.Particle[ps.particleCount];

        int particlesCount = ps.GetParticles(pts);

        for (int i = 0; i < particlesCount; i++)
        {
            Vector3 pos = otherLabObj.gmeObj.transform.InverseTransformPoint(pts[i].position);
            float y = pos.y;
            float x = pos.x;
            float z = pos.z;
            float lineWidth = 0.0025f;

            float dx = x - particlePosition.x;
            float dz = z - particlePosition.z;
            float xz = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            xz += 0.01f * Time.deltaTime;
            x = particlePosition.x + xz * Mathf.Cos(rad);
            z = particlePosition.z + xz * Mathf.Sin(rad);

            // Bubbles above the ceiling are removed the same way as past the cut plane: moved far
            // off with zero lifetime. They skip the clamping below.
            if (y > 0.056f)
            {
                pts[i].position = new Vector3(0, 1000, 0);
                pts[i].remainingLifetime = 0;
                continue;
            }

            bool isBottom = y < 0.005f + lineWidth;

            // A coordinate is clamped only once it passes a wall, and it is then placed one margin
            // inside. For example, x = -0.093 becomes -0.0895, while x = -0.091 is left as it is.
            if (x < -0.092f) x = -0.092f + lineWidth;
            else if (x > 0.092f) x = 0.092f - lineWidth;
            if (isBottom) y = 0.005f + lineWidth;
            if (z < -0.063f) z = -0.063f + lineWidth;
            else if (z > 0.063f) z = 0.063f - lineWidth;

            // Bubbles at the floor lose their vertical speed so they spread along it instead of
            // sinking through.
            if (isBottom)
            {
                pts[i].velocity = new Vector3(pts[i].velocity.x, 0, pts[i].velocity.z);
            }
            pts[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
        }
        ps.SetParticles(pts, particlesCount);
    }

    /// <summary>
    /// Runs after Update, so the emitters are already at the ends' current positions. For each
    /// ChemCommon.logicDaoGuans entry that names this object as daoGuan1 or daoGuan2, it turns the
    /// stored gas for that end into bubbles and keeps them inside the linked object.
    /// </summary>
    void LateUpdate()
    {
        Vector3 emitterPosition;
        float angel;
        emitterPosition = gmeParticleQiPaoTypeC1.transform.position;
        // The angle comes from Math3D.XYToRad of the world x/y offset from emitter 2 to emitter 1.
        // Both systems get a start speed of -0.05·sin(angle): an angle of π/2 gives -0.05, and an
        // angle of 0 gives 0.
        angel = Math3D.XYToRad(emitterPosition.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angel);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angel);

        // An entry can name this object as either end or as both. The two blocks below are the
        // same apart from which fields of the entry they read.
        foreach (ChemCommon.LogicDaoGuan item in ChemCommon.logicDaoGuans)
        {
            if (item.daoGuan1 == labObj)
            {
                LabObjectChem labObj1C = item.labObj1 as LabObjectChem;
                // A link number of 1 selects emitter C1 and floatDates slot 0. Any other value
                // selects emitter C2 and slot 1.
                ParticleSystem ps = item.daoGuan1LinkNO == 1 ? psQiPaoTypeC1 : psQiPaoTypeC2;
                ParticleSystem.EmissionModule em = item.daoGuan1LinkNO == 1 ? emQiPaoTypeC1 : emQiPaoTypeC2;
                int dateIndex = item.daoGuan1LinkNO == 1 ? 0 : 1;

                // There are three cases: a chemical container, no object, or an object whose name
                // starts with "ShuiCao". Any other non-chemical object gets no handling here.
                if (labObj1C != null)
                {
                    // Outside edit station 1 the system is only paused, so the bubbles freeze in
                    // place.
                    if (Lab3D.iEditStation == 1)
                    {
                        if (item.isUnderLiquid1)
                        {
                            // Bubbles appear only while this end is under liquid and the
                            // container's liquid volume exceeds 0.1. Otherwise Stop and Clear
                            // remove the bubbles already there.
                            if (labObj1C.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                float gas = labObj.floatDates[dateIndex];
                                // The stored amount is scaled as in the ideal-gas relation: times
                                // the container's temperature over standard temperature, divided
                                // by its pressure over standard pressure.
                                gas = gas * (labObj1C.chemContainer.wenduK / Lab3D.standardT) / (labObj1C.chemContainer.fPa / Lab3D.standardAP);
                                // The number of bubbles is the whole part of the scaled amount
                                // divided by 0.06544985. The stored value keeps only the leftover
                                // fraction. For example, stored 0.2 with a rate of 3.2 emits 3 and
                                // leaves 0.2 × 0.2/3.2 = 0.0125. At most 6 are emitted per frame.
                                // At a rate of 1 or less nothing changes, and the gas builds up.
                                float emitRate = gas / 0.06544985f;
                                int emitCount = (int)emitRate;
                                if (emitRate > 1f)
                                {
                                    labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (emitRate - emitCount) / emitRate;
                                    if (emitCount > 6) emitCount = 6;
                                    Math3D.intVar1 += emitCount;
                                    ps.Emit(emitCount);
                                }
                                // Continuous emission stays at zero, so Play keeps the simulation
                                // moving without adding bubbles beyond the Emit call above.
                                em.rate = new ParticleSystem.MinMaxCurve(0);
                                ps.Play();
                                QiPaoXiuZhengDG(ps, labObj1C);
                            }
                            else
                            {
                                ps.Stop();
                                ps.Clear();
                            }
                        }
                        else
                        {
                            // Not under liquid: emission stops, but the bubbles already there keep
                            // drifting and stay inside the container.
                            ps.Stop();
                            QiPaoXiuZhengDG(ps, labObj1C);
                        }
                    }
                    else
                    {
                        ps.Pause();
                    }
                }
                else if (item.labObj1 == null)
                {
                    // The link has no object at this end, so the bubbles are stopped and cleared.
                    ps.Stop();
                    ps.Clear();
                }
                else if (item.labObj1.name.StartsWith("ShuiCao"))
                {
                    // This path scales the gas by the environment temperature only, with no
                    // pressure term, and uses the fixed box from QiPaoXiuZhengDGInShuiCao.
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    float gas = labObj.floatDates[dateIndex];
                    gas *= Lab3D.environmentT / Lab3D.standardT;
                    float emitRate = gas / 0.06544985f;
                    int emitCount = (int)emitRate;
                    if (emitRate > 1f)
                    {
                        labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (emitRate - emitCount) / emitRate;
                        if (emitCount > 6) emitCount = 6;
                        Math3D.intVar1 += emitCount;
                        ps.Emit(emitCount);
                    }
                    em.rate = new ParticleSystem.MinMaxCurve(0);
                    ps.Play();
                    QiPaoXiuZhengDGInShuiCao(ps, item.labObj1);
                }
            }

            // Same handling for entries where this object is the second tube, reading labObj2,
            // daoGuan2LinkNO and isUnderLiquid2.
            if (item.daoGuan2 == labObj)
            {
                LabObjectChem labObj2C = item.labObj2 as LabObjectChem;
                ParticleSystem ps = item.daoGuan2LinkNO == 1 ? psQiPaoTypeC1 : psQiPaoTypeC2;
                ParticleSystem.EmissionModule em = item.daoGuan2LinkNO == 1 ? emQiPaoTypeC1 : emQiPaoTypeC2;
                int dateIndex = item.daoGuan2LinkNO == 1 ? 0 : 1;

                if (labObj2C != null)
                {
                    if (Lab3D.iEditStation == 1)
                    {
                        if (item.isUnderLiquid2)
                        {
                            if (labObj2C.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                float gas = labObj.floatDates[dateIndex];
                                gas = gas * (labObj2C.chemContainer.wenduK / Lab3D.standardT) / (labObj2C.chemContainer.fPa / Lab3D.standardAP);
                                float emitRate = gas / 0.06544985f;
                                int emitCount = (int)emitRate;
                                if (emitRate > 1f)
                                {
                                    labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (emitRate - emitCount) / emitRate;
                                    if (emitCount > 6) emitCount = 6;
                                    ps.Emit(emitCount);
                                }
                                em.rate = new ParticleSystem.MinMaxCurve(0);
                                ps.Play();
                                QiPaoXiuZhengDG(ps, labObj2C);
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
                            QiPaoXiuZhengDG(ps, labObj2C);
                        }
                    }
                    else
                    {
                        ps.Pause();
                    }
                }
                else if (item.labObj2 == null)
                {
                    ps.Stop();
                    ps.Clear();
                }
                else if (item.labObj2.name.StartsWith("ShuiCao"))
                {
                    if (Lab3D.iEditStation != 1)
                    {
                        ps.Pause();
                    }
                    float gas = labObj.floatDates[dateIndex];
                    gas *= Lab3D.environmentT / Lab3D.standardT;
                    float emitRate = gas / 0.06544985f;
                    int emitCount = (int)emitRate;
                    if (emitRate > 1f)
                    {
                        labObj.floatDates[dateIndex] = labObj.floatDates[dateIndex] * (emitRate - emitCount) / emitRate;
                        if (emitCount > 6) emitCount = 6;
                        ps.Emit(emitCount);
                    }
                    em.rate = new ParticleSystem.MinMaxCurve(0);
                    ps.Play();
                    QiPaoXiuZhengDGInShuiCao(ps, item.labObj2);
                }
            }
        }
    }

    /// <summary>
    /// Restores the pose saved in Awake. The rotation is rebuilt from identity plus the stored
    /// Euler angles, and the ends and (for G050_6) the shape scales come from vector3Dates in the
    /// order Awake added them.
    /// </summary>
    void Start()
    {
        //重置为实验初始状态：
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        if (mlType == "G050_6_DuanKaiDaoGuan")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        // Awake sets isRigidbody to false, so this block runs only if the flag is set to true
        // after Awake.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // isHV objects are lifted to at least y = 0.05 and all others to at least 0.005, before
        // Lab3D applies its position limits.
        if (isHV)
        {
            if (gameObject.transform.position.y < 0.05f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.05f, gameObject.transform.position.z);
            }
        }
        else if (gameObject.transform.position.y < 0.005f)
        {
            gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.005f, gameObject.transform.position.z);
        }

        // Limits and link properties are applied, then one Update pass runs straight away. With
        // isFirstUpdate still true, that pass recentres the ends before the first frame draws.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void Update()
    {
        // The rigidbody may be missing; both branches check for that. On the Default layer with
        // mouseState 1 the body is held still with no gravity. Otherwise the labObj flags come
        // back, and the horizontal velocity is zeroed while vertical motion is kept.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = new Vector3(0, 0, 0);
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
        }

        // While anything holds this object by a Pull link, both ends' translate controls are set
        // to type 2 and no realignment runs. offset then stays zero, but the z-flattening below
        // still runs.
        if (mlType == "JianChaJingJiaoGB")
        {
            Vector3 offset = Vector3.zero;
            bool isOffsetApplied = true;
            if (Lab3D.FindLinkedToByType(labObj, "Pull") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else
            {
                if (linkToCenter1 != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter1).type = 1;
                }
                if (linkToCenter2 != null)
                {
                    Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
                }

                // Distance and angle between the ends in world x/y. The factor 57.295776 (180/π)
                // turns the radians into degrees.
                float distance = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
                float angle = 57.295776f * Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);

                // While either end is free, the angle snaps to a right angle when it is within 3°.
                // For example, 88.5 becomes 90 and 357.5 becomes 0, while 85 is left as it is.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null || Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
                {
                    if (Mathf.Abs(angle) < 3f) angle = 0f;
                    else if (Mathf.Abs(angle - 90f) < 3f) angle = 90f;
                    else if (Mathf.Abs(angle - 180f) < 3f) angle = 180f;
                    else if (Mathf.Abs(angle - 270f) < 3f) angle = 270f;
                    else if (Mathf.Abs(angle - 360f) < 3f) angle = 0f;
                }

                float rad = angle / 180f * Mathf.PI;
                // Dragging end 2 with no "试管" link turns the body to angle - 180 about z. End 2 is
                // then placed at the same distance from end 1 along the possibly snapped angle,
                // keeping its own z. Otherwise end 2 goes to dot2.
                if (linkToCenter2.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1 && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "试管") == null)
                {
                    gameObject.transform.rotation = Quaternion.identity;
                    gameObject.transform.Rotate(0, 0, angle - 180f);
                    linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - distance * Mathf.Cos(rad), linkToCenter1.transform.position.y - distance * Mathf.Sin(rad), linkToCenter2.transform.position.z);
                }
                else
                {
                    linkToCenter2.transform.position = dot2.transform.position;
                }

                // If the Shapes_ child has moved more than 1e-5 in local x or y (or on the first
                // pass), that offset is taken off both ends and added to the body position. The
                // child is reset to zero, and both ends are turned to angle - 90.
                if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05)
                {
                    offset = shapesH.transform.localPosition;
                    linkToCenter1.transform.localPosition -= offset;
                    linkToCenter2.transform.localPosition -= offset;
                    linkToCenter1.transform.rotation = Quaternion.identity;
                    linkToCenter1.transform.Rotate(0, 0, angle - 90f);
                    linkToCenter2.transform.rotation = Quaternion.identity;
                    linkToCenter2.transform.Rotate(0, 0, angle - 90f);
                    gmeObjMain.transform.position += offset;
                    shapesH.transform.localPosition = Vector3.zero;
                }
                else
                {
                    // Nothing moved, so the z-flattening and the link shift below are skipped.
                    isOffsetApplied = false;
                }
            }

            // Both ends are kept in the body's local z = 0 plane. Every Pull link-to gets the same
            // offset added to its relative position, so attached parts follow the recentred body.
            if (isOffsetApplied)
            {
                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0);
                for (int i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkToProperty.linkType == "Pull")
                    {
                        labObj.linkedTos[i].relativePosition += offset;
                    }
                }
            }

            // The Pull property is on only when the ends are vertically lined up (x within 1e-5).
            // Its y range then runs from the lower end's local y to the upper end's. For example,
            // ends at local 0 and 0.08 give 0 to 0.08.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty pullLinkToProperty = Lab3D.FindLinkedToPropertyByType(labObj, "Pull");
                pullLinkToProperty.isEnable = true;
                if (linkToCenter1.transform.position.y > linkToCenter2.transform.position.y)
                {
                    pullLinkToProperty.rangeMin.y = linkToCenter2.transform.localPosition.y;
                    pullLinkToProperty._rangeMin.y = linkToCenter2.transform.localPosition.y;
                    pullLinkToProperty.rangeMax.y = linkToCenter1.transform.localPosition.y;
                    pullLinkToProperty._rangeMax.y = linkToCenter1.transform.localPosition.y;
                }
                else
                {
                    pullLinkToProperty.rangeMin.y = linkToCenter1.transform.localPosition.y;
                    pullLinkToProperty._rangeMin.y = linkToCenter1.transform.localPosition.y;
                    pullLinkToProperty.rangeMax.y = linkToCenter2.transform.localPosition.y;
                    pullLinkToProperty._rangeMax.y = linkToCenter2.transform.localPosition.y;
                }
            }
            else
            {
                Lab3D.FindLinkedToPropertyByType(labObj, "Pull").isEnable = false;
            }
        }
        else if (mlType == "G050_6_DuanKaiDaoGuan")
        {
            // Only the second end's control switches type here. For this type the first end's
            // control keeps the type set in Awake.
            if (Lab3D.FindLinkedToByType(labObj, "Pull") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            foreach (Lab3D.LinkToProperty item in labObj.linkToPropertys)
            {
                if (item.linkType != "Pull") continue;
                // The Pull y range follows the vertical shape's scale.y × 0.01 and always includes
                // 0. A scale of -5 gives 0 to 0.05, and a scale of 5 gives -0.05 to 0.
                if (shapesV.transform.localScale.y < 0f)
                {
                    item.rangeMin.y = 0f;
                    item.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    item._rangeMin.y = 0f;
                    item._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                }
                else
                {
                    item.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    item.rangeMax.y = 0f;
                    item._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                    item._rangeMax.y = 0f;
                }
            }
        }

        // An end's cylinder and sphere are shown while that end has a link-to. If something links
        // by that end, only the cylinder is forced on, after the link-to test.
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
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter1") != null)
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }

        // The shape meshes are shown when Lab3D.isAlwaysShowShadow is set or the body is on the
        // Default layer, and hidden otherwise.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Default"))
        {
            if (mlType == "JianChaJingJiaoGB")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "G050_6_DuanKaiDaoGuan")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "JianChaJingJiaoGB")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "G050_6_DuanKaiDaoGuan")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Properties are refreshed before Lab3D.UpdateLinkTos and UpdateTransFormForLink so they
        // use this frame's end positions. They are refreshed again after the position and velocity
        // fixes so other objects see where the ends finally are.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // The emitters are moved onto the ends only after all end movement, so LateUpdate emits
        // from this frame's final positions.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;
        isFirstUpdate = false;
    }

    /// <summary>
    /// Places link-by properties 0 and 1 on the two ends in world space. An end is turned off while
    /// this object's own link-tos already use it, so an attached end takes no second link.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;
        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].isEnable = true;

        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            if (item.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }
            if (item.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    /// <summary>
    /// Places link-to property 0 on the body, 1 on the first end and 2 on the body. Property 1 is
    /// turned back on at the start of each call. Then, for each end that something links by, the
    /// link-tos made through the matching property are removed and that property is turned off.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].isEnable = true;

        foreach (Lab3D.LinkedBy item in labObj.linkedBys)
        {
            if (item.linkNameSW == "LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }
            if (item.linkNameSW == "LinkToCenter2")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        // While held by a Pull link, JianChaJingJiaoGB drops the attachments through both property
        // 1 and property 2. G050_6 drops only property 2.
        if (Lab3D.FindLinkedToByType(labObj, "Pull") != null)
        {
            if (mlType == "JianChaJingJiaoGB")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
            else if (mlType == "G050_6_DuanKaiDaoGuan")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
    }

    /// <summary>
    /// Skipped while the body is on the Default layer with mouseState 1. Both end colliders are
    /// turned back on each call, then turned off again for each end that is linked.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }
        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // The body's own link: a Pull link puts the body at the holder's position plus the
            // stored offset. A Push link copies only the z of the linked object, when
            // Lab3D.FindLabObjectByGuid finds it.
            if (linkedTo.linkToProperty.linkNameSW == "DaoGuan")
            {
                if (linkedTo.linkType == "Pull")
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (linkedTo.linkType == "Push")
                {
                    LabObject otherLabObj = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                    if (otherLabObj != null)
                    {
                        GameObject otherGmeObj = otherLabObj.gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, otherGmeObj.transform.position.z);
                    }
                }
                continue;
            }
            // When both ends are linked, end 1 goes to its target. For G050_6 the shapes then
            // stretch between the ends. For example, end 1 at (0.30, 0.10) and end 2 at (0.20,
            // 0.25) give width 0.10 → x scale 10 and height 0.15 → y scale 15, and end 2 is set to
            // local (0, 0.15, 0).
            if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                {
                    linkToCenter1.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    if (mlType == "G050_6_DuanKaiDaoGuan")
                    {
                        float width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, height, 0);
                    }
                }
                else if (mlType == "JianChaJingJiaoGB")
                {
                    // With only end 1 linked, the whole body shifts by the gap between end 1 and
                    // its target, so the shape keeps its form.
                    Vector3 vec3 = linkToCenter1.transform.position;
                    gmeObjMain.transform.position += (linkedTo.linkByProperty.position + linkedTo.relativePosition) - vec3;
                }
                else if (mlType == "G050_6_DuanKaiDaoGuan")
                {
                    // While also held by a Pull link, G050_6 stretches as above. It then
                    // recomputes the Pull relative position, so the next Pull placement keeps the
                    // body's new y instead of pulling it back.
                    Lab3D.LinkedTo pullLinkedTo = Lab3D.FindLinkedToByType(labObj, "Pull");
                    if (pullLinkedTo != null)
                    {
                        linkToCenter1.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                        float width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, height, 0);
                        pullLinkedTo.relativePosition = gmeObjMain.transform.position - pullLinkedTo.linkByProperty.position;
                    }
                    else
                    {
                        Vector3 vec3 = linkToCenter1.transform.position;
                        gmeObjMain.transform.position += (linkedTo.linkByProperty.position + linkedTo.relativePosition) - vec3;
                    }
                }

                // A linked end that was on the Default layer sets Lab3D.isMouseCtrlButton. Each
                // linked end then loses its collider and moves to the Clone layer until the next
                // call turns the collider back on.
                if (linkToCenter1.layer == LayerMask.NameToLayer("Default"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("Clone");
                continue;
            }
            // End 2 mirrors end 1: with both ends linked, G050_6 moves the body's x to end 2 and
            // puts end 1 at local (width, 0, 0). With only end 2 linked, every type shifts the
            // body so that end 2 meets its target.
            if (linkedTo.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                {
                    linkToCenter2.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    if (mlType == "G050_6_DuanKaiDaoGuan")
                    {
                        float width = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        float height = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;
                        shapesV.transform.localScale = new Vector3(1, height * 100, 1);
                        shapesH.transform.localScale = new Vector3(width * 100, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(width, 0, 0);
                    }
                }
                else
                {
                    Vector3 vec3 = linkToCenter2.transform.position;
                    gmeObjMain.transform.position += (linkedTo.linkByProperty.position + linkedTo.relativePosition) - vec3;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("Default"))
                {
                    Lab3D.isMouseCtrlButton = true;
                }
                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("Clone");
            }
        }
    }
}
