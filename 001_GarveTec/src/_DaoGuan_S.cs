/*
 * Builds a stretchable tube lab object with two end handles, registers it with Lab3D, and each
 * frame reshapes its visible segments so they span between the handles. Awake reads a prefix of
 * the game object's name to pick one of two layouts. ML_Low uses a single straight segment.
 * ML_High uses two perpendicular segments: shapesH along local x and shapesV along local y. Awake
 * then renames the object and fills a LabObject whose list indices Start, Update and LateUpdate
 * all rely on. Update handles dragging, snapping, resizing, end-piece visibility and link
 * bookkeeping in a fixed order. LateUpdate drives one particle emitter per end from stored gas
 * amounts, using the two correction methods to keep particles inside the container the end sits
 * in.
 */
using UnityEngine;

/// <summary>
/// Unity calls Awake, then Start (which also runs Update once itself), then Update and LateUpdate
/// every frame. Awake must run first because every other method reads the fields and labObj list
/// entries it fills.
/// </summary>
public class _DaoGuan_S : MonoBehaviour
{
    /// <summary>
    /// The game object this component sits on; every child lookup is made under it, and moving it
    /// moves both handles and all segments together.
    /// </summary>
    private GameObject gmeObjMain;
    /// <summary>
    /// Parents whose local scale stretches the segments; a scale component equals length times 100,
    /// so 0.12 units is stored as 12. shapesV is only looked up for DaoGuan_VS names, so it is used
    /// only under ML_High.
    /// </summary>
    private GameObject shapesH, shapesV;

    /// <summary>
    /// Meshes whose renderers Update turns on only while shadows are forced on or the object is on
    /// RLayer.
    /// </summary>
    private GameObject shapeH, shapeV;

    //物体连接指示
    private GameObject linkToCenter1, linkToCenter2;

    /// <summary>
    /// End pieces; Update shows the cylinder and sphere of an end only while that end is linked.
    /// </summary>
    private GameObject cylinder1, cylinder2;
    private GameObject sphere1, sphere2;
    /// <summary>
    /// Only looked up for DaoGuan_VS names; Update turns it according to the signs of the two
    /// segment lengths.
    /// </summary>
    private GameObject sphereHalf;

    //水汽特效
    private GameObject gmeParticleQiPaoTypeC1, gmeParticleQiPaoTypeC2;

    /// <summary>
    /// One emitter per end; LateUpdate picks C1 for link number 1 and C2 otherwise, and Update
    /// keeps each one at its handle's local position.
    /// </summary>
    private ParticleSystem psQiPaoTypeC1, psQiPaoTypeC2;
    /// <summary>
    /// Emission modules are handles onto their systems, so setting rate on these copies changes the
    /// live particle systems.
    /// </summary>
    private ParticleSystem.EmissionModule emQiPaoTypeC1, emQiPaoTypeC2;

    /// <summary>
    /// The record shared with Lab3D. Awake fixes the index layout: linkByPropertys 0 and 1 are the
    /// two ends; linkToPropertys 0 to 2 are Lian1, end 1 and end 2; floatDates 0 and 1 are per-end
    /// amounts; vector3Dates 0 and 1 are handle positions, with 2 and 3 added as segment scales
    /// under ML_High.
    /// </summary>
    private LabObject labObj;

    /// <summary>
    /// "ML_Low" for DaoGuan_HS and DaoGuan_H names, "ML_High" for DaoGuan_VS. For any other name it
    /// stays null, and every branch keyed on it is skipped.
    /// </summary>
    private string mlType;

    /// <summary>
    /// True only for DaoGuan_HS. It forces unit scale and handle offsets in Awake, and a floor of
    /// 0.05 instead of 0.005 in Start.
    /// </summary>
    bool isHV;
    /// <summary>
    /// Forces the recentring step of the ML_Low path on the very first Update even when the segment
    /// already sits at the origin; Update clears it on its last line.
    /// </summary>
    bool isFirstUpdate;

    /// <summary>
    /// Sets up everything from the object's current name and transform; the rename happens partway
    /// through, so checks after it must still match the new name.
    /// </summary>
    void Awake()
    {
        isHV = false;
        isFirstUpdate = true;

        // The object is this script's own game object, taken before it is renamed below.
        gmeObjMain = this.gameObject;

        // The emitters are found by child-name prefix before anything else, since LateUpdate and
        // Update use them for every layout.
        gmeParticleQiPaoTypeC1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC");
        psQiPaoTypeC1 = gmeParticleQiPaoTypeC1.GetComponent<ParticleSystem>();
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;
        gmeParticleQiPaoTypeC2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ParticleQiPaoTypeC1");
        psQiPaoTypeC2 = gmeParticleQiPaoTypeC2.GetComponent<ParticleSystem>();
        emQiPaoTypeC2 = psQiPaoTypeC2.emission;

        // DaoGuan_HS must be tested before DaoGuan_H, because every DaoGuan_HS name also starts
        // with DaoGuan_H and would otherwise take the plain branch and never set isHV.
        if (gmeObjMain.name.StartsWith("DaoGuan_HS"))
        {
            mlType = "ML_Low";
            // The post-increment uses the shared counter and then bumps it: with ObjNameNO at 7,
            // the name becomes DaoGuan_HS_S7 and the counter becomes 8. The new name keeps its
            // DaoGuan_HS prefix, which the prefab choice below depends on.
            gmeObjMain.name = "DaoGuan_HS_S" + Lab3D.ObjNameNO++;

            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            isHV = true;
        }
        else if (gmeObjMain.name.StartsWith("DaoGuan_H"))
        {
            mlType = "ML_Low";
            // Same renaming scheme as above with the DaoGuan_H_S prefix; this layout has only the
            // horizontal parts, so shapesV and sphereHalf stay null.
            gmeObjMain.name = "DaoGuan_H_S" + Lab3D.ObjNameNO++;

            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
        }
        else if (gmeObjMain.name.StartsWith("DaoGuan_S"))
        {
            Debug.LogError("???");
        }
        else if (gmeObjMain.name.StartsWith("DaoGuan_VS"))
        {
            mlType = "ML_High";
            // The DaoGuan_VS layout is the only one that finds the vertical segment and the corner
            // piece, which the ML_High code in Update then uses freely.
            gmeObjMain.name = "DaoGuan_VS_S" + Lab3D.ObjNameNO++;

            shapesH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesH");
            shapeH = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeH");
            shapesV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapesV");
            shapeV = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ShapeV");
            sphereHalf = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SphereHalf");
        }

        // The two handles exist in every layout; most later code reads them without null checks,
        // so the prefab must contain both.
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter1");
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkToCenter2");

        if (isHV)
        {
            // For DaoGuan_HS the handles are placed 0.05 above and below the centre on local y,
            // and each is turned -90 degrees about z.
            this.gameObject.transform.localScale = new Vector3(1, 1, 1);

            linkToCenter1.transform.localPosition = new Vector3(0, 0.05f, 0);
            linkToCenter1.transform.Rotate(0, 0, -90);
            linkToCenter2.transform.localPosition = new Vector3(0, -0.05f, 0);
            linkToCenter2.transform.Rotate(0, 0, -90);
        }

        // Update toggles these renderers and, under ML_High, moves the cylinders.
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder1");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Cylinder2");

        sphere1 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere1");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sphere2");

        {
            // Registers one translate control per handle in Lab3D.tranCtrls. Update finds them
            // again with FindTCByGameObject and switches their type between 1 and 2. Under ML_Low
            // both lines run along y from -1 to 1. Under ML_High the first handle's line runs
            // along x and the second's along y.
            Lab3D.TranslateControl tc;

            tc = new Lab3D.TranslateControl();
            tc.gameObject = linkToCenter1;
            tc.type = 1;
            tc.isCheckMinMax = false;
            tc.position = new Vector3(0, 0, 0);

            if (mlType == "ML_Low")
            {
                tc.lineBegin = new Vector3(0, -1, 0);
                tc.lineEnd = new Vector3(0, 1, 0);
                tc.rotate = new Vector3(90, 0, 0);
            }
            else if (mlType == "ML_Middle")
            {
                Debug.LogError("???");
            }
            else if (mlType == "ML_High")
            {
                tc.lineBegin = new Vector3(-1, 0, 0);
                tc.lineEnd = new Vector3(1, 0, 0);
                tc.rotate = new Vector3(90, 0, 0);
            }
            Lab3D.tranCtrls.Add(tc);

            // The second handle's control gets the y-axis line for both layouts, matching the
            // vertical leg that handle 2 sits on under ML_High.
            tc = new Lab3D.TranslateControl();
            tc.gameObject = linkToCenter2;
            tc.type = 1;
            tc.isCheckMinMax = false;
            tc.position = new Vector3(0, 0, 0);

            if (mlType == "ML_Low")
            {
                tc.lineBegin = new Vector3(0, -1, 0);
                tc.lineEnd = new Vector3(0, 1, 0);
                tc.rotate = new Vector3(90, 0, 0);
            }
            else if (mlType == "ML_Middle")
            {
                Debug.LogError("???");
            }
            else if (mlType == "ML_High")
            {
                tc.lineBegin = new Vector3(0, -1, 0);
                tc.lineEnd = new Vector3(0, 1, 0);
                tc.rotate = new Vector3(90, 0, 0);
            }
            Lab3D.tranCtrls.Add(tc);
        }

        // parentName is empty, and name copies the already-renamed object name.
        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        // The prefab name is chosen after the rename; this still works because DaoGuan_HS_S keeps
        // the DaoGuan_HS prefix. A null mlType leaves prefabName unset.
        if (mlType == "ML_Low")
        {
            if (gmeObjMain.name.StartsWith("DaoGuan_HS"))
                labObj.prefabName = "DaoGuan_HS_P";
            else
                labObj.prefabName = "DaoGuan_H_P";
        }
        else if (mlType == "ML_High")
        {
            labObj.prefabName = "DaoGuan_VS_P";
        }

        // The same "Link1" string is passed to Lab3D.AddTCBoxA below and used as linkNameSW of the
        // first link-to property.
        labObj.type = "Link1";

        // These initial values are written back onto the transform in Start, so anything placed in
        // labObj between Awake and Start is applied there.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0;

        labObj.limitPXType = 0;
        labObj.limitPYType = 0;
        labObj.limitPZType = 0;

        // Position limits are the desktop bounds pulled in by 0.03 on x and z, with 0.005 added to
        // the minimum y. For example, a desktopMin.x of -0.5 becomes -0.47 and desktopMax.z of 0.4
        // becomes 0.37.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        {
            // Two link-by properties, in fixed order: index 0 for LinkToCenter1 and index 1 for
            // LinkToCenter2, each accepting one link. They accept within ±0.01 on x and y but only
            // ±0.0001 on z. UpdateLinkByPropertys writes positions and enabled flags by these
            // indices.
            Lab3D.LinkByProperty linkBy;

            linkBy = new Lab3D.LinkByProperty();
            linkBy.linkType = "JingTai";
            linkBy.linkNameSW = "LinkToCenter1";
            linkBy.maxLinkCount = 1;

            linkBy.rangeMin.x = -0.01f;
            linkBy.rangeMax.x = 0.01f;
            linkBy.rangeMin.y = -0.01f;
            linkBy.rangeMax.y = 0.01f;
            linkBy.rangeMin.z = -0.0001f;
            linkBy.rangeMax.z = 0.0001f;

            labObj.linkByPropertys.Add(linkBy);

            linkBy = new Lab3D.LinkByProperty();
            linkBy.linkType = "JingTai";
            linkBy.linkNameSW = "LinkToCenter2";
            linkBy.maxLinkCount = 1;

            linkBy.rangeMin.x = -0.01f;
            linkBy.rangeMax.x = 0.01f;
            linkBy.rangeMin.y = -0.01f;
            linkBy.rangeMax.y = 0.01f;
            linkBy.rangeMin.z = -0.0001f;
            linkBy.rangeMax.z = 0.0001f;

            labObj.linkByPropertys.Add(linkBy);
        }

        {
            // Link-to properties in fixed order: 0 is the Lian1 one (named Link1), 1 is end 1, and
            // 2 is end 2. UpdateLinkToPropertys and Update index them directly.
            // UpdateLinkToPropertys also writes index 3, which Awake itself does not add.
            Lab3D.LinkToProperty linkTo;
            linkTo = new Lab3D.LinkToProperty();
            linkTo.linkType = "Lian1";
            linkTo.linkNameSW = "Link1";

            linkTo.position = new Vector3(0, 0, 0);

            linkTo.xRevType = 1;
            linkTo.yRevType = 2;
            linkTo.zRevType = 1;

            linkTo.rangeMin.x = 0;

            // Both layouts start with a y range of 0 to 0.03. Update overwrites this range every
            // frame from the handle positions or the vertical segment scale.
            if (mlType == "ML_Low")
            {
                linkTo.rangeMin.y = 0;
                linkTo.rangeMax.y = 0.03f;
                linkTo._rangeMin.y = 0;
                linkTo._rangeMax.y = 0.03f;
            }
            else if (mlType == "ML_High")
            {
                linkTo.rangeMin.y = 0;
                linkTo.rangeMax.y = 0.03f;
                linkTo._rangeMin.y = 0;
                linkTo._rangeMax.y = 0.03f;
            }

            linkTo.rangeMin.z = 0;

            linkTo.isStrong = true;

            labObj.linkToPropertys.Add(linkTo);

            //====================
            linkTo = new Lab3D.LinkToProperty();
            linkTo.linkType = "JingTai";
            linkTo.linkNameSW = "LinkToCenter1";

            linkTo.position = new Vector3(0, 0, 0);

            linkTo.xRevType = 1;
            linkTo.yRevType = 1;
            linkTo.zRevType = 1;

            linkTo.rangeMin.x = 0;
            linkTo.rangeMin.y = 0;
            linkTo.rangeMin.z = 0;

            labObj.linkToPropertys.Add(linkTo);

            //====================
            linkTo = new Lab3D.LinkToProperty();
            linkTo.linkType = "JingTai";
            linkTo.linkNameSW = "LinkToCenter2";

            linkTo.position = new Vector3(0, 0, 0);

            linkTo.xRevType = 1;
            linkTo.yRevType = 1;
            linkTo.zRevType = 1;

            linkTo.rangeMin.x = 0;
            linkTo.rangeMin.y = 0;
            linkTo.rangeMin.z = 0;

            labObj.linkToPropertys.Add(linkTo);
        }

        // Called after the three link-to properties are added, so anything it appends lands after
        // index 2.
        Lab3D.AddTCBoxA(labObj, "Link1");

        // The amounts in floatDates start at zero. LateUpdate only reads and reduces entries 0 and
        // 1 (one per end), turning them into bubbles.
        labObj.intDates.Add(0);

        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);
        labObj.floatDates.Add(0);

        // Initial snapshot of the handle positions, plus the segment scales under ML_High.
        // LateUpdate refreshes these entries and Start restores from them, so the order must stay
        // 0, 1, then 2, 3.
        labObj.vector3Dates.Add(linkToCenter1.transform.localPosition);
        labObj.vector3Dates.Add(linkToCenter2.transform.localPosition);
        if (mlType == "ML_High")
        {
            labObj.vector3Dates.Add(shapesH.transform.localScale);
            labObj.vector3Dates.Add(shapesV.transform.localScale);
        }

        // Registers the finished record; from here on other code can reach this object through
        // Lab3D.labObjs.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Moves every live particle of ps in the local space of labObjOther's container so bubbles
    /// spread out from the emitter and stay inside its profile. Each particle is first pushed away
    /// from the emitter's vertical axis by 0.01 times deltaTime, about 0.00017 per frame at 60 fps.
    /// It is then removed past the cut plane or clamped to the wall, floor or top. HRStep rows hold
    /// a height in column 0 and a radius in column 1, and the band search expects heights in
    /// ascending order. At least one row is required.
    /// </summary>
    void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem labObjOther)
    {
        Vector3 position = ps.transform.position;
        // The emitter position in container space is the centre that the radial spreading works
        // from; the wall clamp instead measures radius from the container's own local axis.
        Vector3 localPosition = labObjOther.gmeObj.transform.InverseTransformPoint(position);

        // The buffer is sized to the current count each call; GetParticles returns how many it
        // filled, and only that many are written back at the end.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        {
            int count = ps.GetParticles(particles);

            Vector3 lp;
            float x, y, z;
            bool isChange;
            float rad;
            float dx, dz, r;
            float radius, radiusMax;
            // dl is the gap kept between particles and every surface they are clamped to.
            float dl = 0.0025f;

            float[,] hrStep = labObjOther.labRongQi.HRStep;
            int hrCount = labObjOther.labRongQi.HRCount;

            // With isDaoZhi set, the container is treated as upright in its local frame: particles
            // under the cut plane are removed and the top row caps the height. Otherwise the
            // tilted test further down applies.
            if (labObjOther.labRongQi.isDaoZhi)
            {
                for (int i = 0; i < count; i++)
                {
                    lp = labObjOther.gmeObj.transform.InverseTransformPoint(particles[i].position);
                    y = lp.y;
                    x = lp.x;
                    z = lp.z;

                    dx = x - localPosition.x;
                    dz = z - localPosition.z;
                    r = Mathf.Sqrt(dx * dx + dz * dz);
                    rad = Math3D.XYToRad(dx, dz);
                    r += 0.01f * Time.deltaTime;
                    x = localPosition.x + r * Mathf.Cos(rad);
                    z = localPosition.z + r * Mathf.Sin(rad);

                    isChange = false;

                    // A removed particle is moved far away and given zero remaining lifetime so
                    // the system drops it instead of drawing it at the cut plane.
                    if (y - dl < labObjOther.labRongQi.cutPlanePosition.y)
                    {
                        particles[i].position = new Vector3(0, 1000, 0);
                        particles[i].remainingLifetime = 0;
                        isChange = true;
                    }
                    else if (y + dl > hrStep[hrCount - 1, 0])
                    {
                        radius = Mathf.Sqrt(x * x + z * z);
                        rad = Math3D.XYToRad(x, z);
                        radiusMax = hrStep[0, 1] - dl;

                        if (radius > radiusMax)
                            particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(radiusMax * Mathf.Cos(rad), hrStep[hrCount - 1, 0] - dl, radiusMax * Mathf.Sin(rad)));
                        else
                            particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(x, hrStep[hrCount - 1, 0] - dl, z));

                        isChange = true;
                        particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
                    }
                    else
                    {
                        radius = Mathf.Sqrt(x * x + z * z);
                        rad = Math3D.XYToRad(x, z);

                        // Finds the band whose heights enclose y and interpolates the wall radius
                        // linearly. For rows (0.00, 0.02) and (0.04, 0.03) and y = 0.01, the
                        // fraction is 1 - 0.03/0.04 = 0.25. The limit is then 0.02 + 0.25 × 0.01 -
                        // 0.0025 = 0.02. A particle outside is pulled in along its own angle at
                        // the same height.
                        for (int j = 0; j < hrCount - 1; j++)
                        {
                            if (y >= hrStep[j, 0] && y < hrStep[j + 1, 0])
                            {
                                radiusMax = hrStep[j, 1] + (1f - (hrStep[j + 1, 0] - y) / (hrStep[j + 1, 0] - hrStep[j, 0])) * (hrStep[j + 1, 1] - hrStep[j, 1]) - dl;

                                if (radius > radiusMax)
                                {
                                    particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(radiusMax * Mathf.Cos(rad), y, radiusMax * Mathf.Sin(rad)));
                                    isChange = true;
                                }
                                break;
                            }
                        }
                    }

                    // Particles that hit no limit still get their spread-out x and z written back;
                    // without this, the radial drift would be lost.
                    if (!isChange)
                        particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }
            }
            else
            {
                // Tilt angle in radians, used to project each local point onto the tilted up
                // direction.
                float angleQingDao = labObjOther.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

                for (int i = 0; i < count; i++)
                {
                    lp = labObjOther.gmeObj.transform.InverseTransformPoint(particles[i].position);
                    y = lp.y;
                    x = lp.x;
                    z = lp.z;

                    dx = x - localPosition.x;
                    dz = z - localPosition.z;
                    r = Mathf.Sqrt(dx * dx + dz * dz);
                    rad = Math3D.XYToRad(dx, dz);
                    r += 0.01f * Time.deltaTime;
                    x = localPosition.x + r * Mathf.Cos(rad);
                    z = localPosition.z + r * Mathf.Sin(rad);

                    isChange = false;

                    // Compares the point's projection on the tilted up direction with the cut
                    // plane's projection, less dl. At zero tilt this reduces to y > cut.y - dl, so
                    // in this branch particles are removed above the cut plane.
                    if (x * Mathf.Sin(angleQingDao) + y * Mathf.Cos(angleQingDao) > -dl + labObjOther.labRongQi.cutPlanePosition.y * Mathf.Cos(angleQingDao) + labObjOther.labRongQi.cutPlanePosition.x * Mathf.Sin(angleQingDao))
                    {
                        particles[i].position = new Vector3(0, 1000, 0);
                        particles[i].remainingLifetime = 0;
                        isChange = true;
                    }
                    else if (y < hrStep[0, 0] + dl)
                    {
                        radius = Mathf.Sqrt(x * x + z * z);
                        rad = Math3D.XYToRad(x, z);
                        radiusMax = hrStep[0, 1] - dl;

                        if (radius > radiusMax)
                            particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(radiusMax * Mathf.Cos(rad), hrStep[0, 0] + dl, radiusMax * Mathf.Sin(rad)));
                        else
                            particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(x, hrStep[0, 0] + dl, z));

                        isChange = true;
                        particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
                    }
                    else
                    {
                        radius = Mathf.Sqrt(x * x + z * z);
                        rad = Math3D.XYToRad(x, z);

                        // Same band interpolation as the upright case. Particles above the last
                        // row find no band and keep their position.
                        for (int j = 0; j < hrCount - 1; j++)
                        {
                            if (y >= hrStep[j, 0] && y < hrStep[j + 1, 0])
                            {
                                radiusMax = hrStep[j, 1] + (1f - (hrStep[j + 1, 0] - y) / (hrStep[j + 1, 0] - hrStep[j, 0])) * (hrStep[j + 1, 1] - hrStep[j, 1]) - dl;

                                if (radius > radiusMax)
                                {
                                    particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(radiusMax * Mathf.Cos(rad), y, radiusMax * Mathf.Sin(rad)));
                                    isChange = true;
                                }
                                break;
                            }
                        }
                    }

                    if (!isChange)
                        particles[i].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }
            }

            ps.SetParticles(particles, count);
        }
    }

    /// <summary>
    /// The same spreading as QiPaoXiuZhengDG, but with fixed box limits in otherLabObj's local
    /// space. The walls are at x ±0.092 and z ±0.063, the floor is at 0.005, and particles above y
    /// 0.056 are removed. Clamped coordinates land dl inside a wall, so x = 0.1 becomes 0.0895.
    /// </summary>
    void QiPaoXiuZhengDGInShuiCao(ParticleSystem ps, LabObject otherLabObj)
    {
        Vector3 localPosition = otherLabObj.gmeObj.transform.InverseTransformPoint(ps.transform.position);

        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        {
            int count = ps.GetParticles(particles);

            Vector3 lp;
            float x, y, z;
            bool isChange;
            float dx, dz, r, rad;

            float dl = 0.0025f;

            for (int i = 0; i < count; i++)
            {
                lp = otherLabObj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                y = lp.y;
                x = lp.x;
                z = lp.z;

                dx = x - localPosition.x;
                dz = z - localPosition.z;
                r = Mathf.Sqrt(dx * dx + dz * dz);
                rad = Math3D.XYToRad(dx, dz);
                r += 0.01f * Time.deltaTime;
                x = localPosition.x + r * Mathf.Cos(rad);
                z = localPosition.z + r * Mathf.Sin(rad);

                isChange = false;

                if (y > 0.056f)
                {
                    particles[i].position = new Vector3(0, 1000, 0);
                    particles[i].remainingLifetime = 0;
                    isChange = true;
                }
                else if (y < 0.005f + dl)
                {
                    if (x < -0.092f)
                        x = -0.092f + dl;
                    else if (x > 0.092f)
                        x = 0.092f - dl;

                    y = 0.005f + dl;

                    if (z < -0.063f)
                        z = -0.063f + dl;
                    else if (z > 0.063f)
                        z = 0.063f - dl;

                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
                    particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                    isChange = true;
                }
                else
                {
                    if (x < -0.092f)
                    {
                        x = -0.092f + dl;
                        isChange = true;
                    }
                    else if (x > 0.092f)
                    {
                        x = 0.092f - dl;
                        isChange = true;
                    }

                    if (z < -0.063f)
                    {
                        z = -0.063f + dl;
                        isChange = true;
                    }
                    else if (z > 0.063f)
                    {
                        z = 0.063f - dl;
                        isChange = true;
                    }

                    if (isChange)
                        particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
                }

                // Particles inside every limit still get their spread-out x and z written back.
                if (!isChange)
                    particles[i].position = otherLabObj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }

            ps.SetParticles(particles, count);
        }
    }

    /// <summary>
    /// Runs after every Update. It first saves handle positions and scales into labObj so they are
    /// current for anything reading the record. It then handles each entry of
    /// ChemCommon.logicDaoGuans that names this object as either of its two ends.
    /// </summary>
    void LateUpdate()
    {
        labObj.vector3Dates[0] = linkToCenter1.transform.localPosition;
        labObj.vector3Dates[1] = linkToCenter2.transform.localPosition;
        if (mlType == "ML_High")
        {
            labObj.vector3Dates[2] = shapesH.transform.localScale;
            labObj.vector3Dates[3] = shapesV.transform.localScale;
        }

        float angle;

        // Both emitters get the same start speed, -0.05 times the sine of the angle Math3D.XYToRad
        // returns for the x and y offset between the two emitters.
        angle = Math3D.XYToRad(gmeParticleQiPaoTypeC1.transform.position.x - gmeParticleQiPaoTypeC2.transform.position.x, gmeParticleQiPaoTypeC1.transform.position.y - gmeParticleQiPaoTypeC2.transform.position.y);
        psQiPaoTypeC1.startSpeed = -0.05f * Mathf.Sin(angle);
        psQiPaoTypeC2.startSpeed = -0.05f * Mathf.Sin(angle);

        ParticleSystem ps;
        ParticleSystem.EmissionModule em;
        LabObjectChem otherLabobj;
        float volume, count;
        int countInt;

        // One entry may name this object as daoGuan1, daoGuan2 or both, so both checks run for
        // each entry. Link number 1 selects emitter C1 and any other number selects C2.
        foreach (ChemCommon.LogicDaoGuan logicDaoGuan in ChemCommon.logicDaoGuans)
        {
            if (logicDaoGuan.daoGuan1 == labObj)
            {
                otherLabobj = logicDaoGuan.labObj1 as LabObjectChem;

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

                // When the attached object is a LabObjectChem, bubbles only emit with iEditStation
                // at 1, the end under liquid, and more than 0.1 of liquid. Out of liquid, the
                // emitter stops but its remaining particles are still corrected. In any other
                // station, the emitter is paused.
                if (otherLabobj != null)
                {
                    if (Lab3D.iEditStation == 1)
                    {
                        if (otherLabobj != null && logicDaoGuan.isUnderLiquid1)
                        {
                            if (otherLabobj.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                //计算气泡快慢信息
                                if (logicDaoGuan.daoGuan1LinkNO == 1)
                                    volume = labObj.floatDates[0];
                                else
                                    volume = labObj.floatDates[1];

                                // The stored amount is scaled by the container's temperature over
                                // standard temperature, divided by its pressure over standard
                                // pressure, and then divided by the per-bubble constant to get a
                                // bubble count.
                                volume = volume * (otherLabobj.chemContainer.wenduK / Lab3D.standardT) / (otherLabobj.chemContainer.fPa / Lab3D.standardAP);
                                count = volume / 0.06544985f;
                                countInt = (int)count;

                                // Whole bubbles are taken out of the stored amount. With a stored
                                // 0.2 and both factors at 1, count is about 3.056 and countInt is
                                // 3, leaving about 0.2 × 0.056 / 3.056 ≈ 0.0037. Nothing is
                                // emitted until count exceeds 1, so small amounts build up over
                                // frames.
                                if (count > 1)
                                {
                                    if (logicDaoGuan.daoGuan1LinkNO == 1)
                                        labObj.floatDates[0] = labObj.floatDates[0] * (count - countInt) / count;
                                    else
                                        labObj.floatDates[1] = labObj.floatDates[1] * (count - countInt) / count;

                                    // At most 6 particles are emitted per frame. The stored amount
                                    // has already been reduced by the full countInt, so any extra
                                    // bubbles are not carried over.
                                    if (countInt > 6)
                                        countInt = 6;

                                    Math3D.intVar1 += countInt;
                                    ps.Emit(countInt);
                                }

                                // A continuous rate of zero means only the explicit Emit calls
                                // create bubbles; Play keeps the existing ones moving.
                                em.rate = new ParticleSystem.MinMaxCurve(0f);
                                ps.Play();
                                QiPaoXiuZhengDG(ps, otherLabobj);
                            }
                            else
                            {
                                ps.Stop();
                                ps.Clear();
                            }
                        }
                        else if (otherLabobj != null)
                        {
                            ps.Stop();
                            QiPaoXiuZhengDG(ps, otherLabobj);
                        }
                        else
                        {
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else
                    {
                        ps.Pause();
                    }
                }
                else if (logicDaoGuan.labObj1 != null)
                {
                    if (logicDaoGuan.labObj1.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                            ps.Pause();
                        else
                        {

                        //计算气泡快慢信息
                        if (logicDaoGuan.daoGuan1LinkNO == 1)
                            volume = labObj.floatDates[0];
                        else
                            volume = labObj.floatDates[1];

                        // Here only the ambient temperature scales the amount; no pressure factor
                        // is applied before the per-bubble division.
                        volume *= Lab3D.environmentT / Lab3D.standardT;
                        count = volume / 0.06544985f;
                        countInt = (int)count;

                        if (count > 1)
                        {
                            if (logicDaoGuan.daoGuan1LinkNO == 1)
                                labObj.floatDates[0] = labObj.floatDates[0] * (count - countInt) / count;
                            else
                                labObj.floatDates[1] = labObj.floatDates[1] * (count - countInt) / count;

                            if (countInt > 6)
                                countInt = 6;

                            Math3D.intVar1 += countInt;
                            ps.Emit(countInt);
                        }

                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        // The box correction is used here instead of the profile correction.
                        QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj1);
                        }
                    }
                }
                else
                {
                    ps.Stop();
                    ps.Clear();
                }
            }

            if (logicDaoGuan.daoGuan2 == labObj)
            {
                // Same handling as the daoGuan1 case, using labObj2, isUnderLiquid2 and
                // daoGuan2LinkNO for this end of the entry.
                otherLabobj = logicDaoGuan.labObj2 as LabObjectChem;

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

                if (otherLabobj != null)
                {
                    if (Lab3D.iEditStation == 1)
                    {
                        if (otherLabobj != null && logicDaoGuan.isUnderLiquid2)
                        {
                            if (otherLabobj.chemContainer.all_yeti_tiji > 0.1f)
                            {
                                //计算气泡快慢信息
                                if (logicDaoGuan.daoGuan2LinkNO == 1)
                                    volume = labObj.floatDates[0];
                                else
                                    volume = labObj.floatDates[1];

                                // Same temperature and pressure scaling and per-bubble division as
                                // the daoGuan1 case.
                                volume = volume * (otherLabobj.chemContainer.wenduK / Lab3D.standardT) / (otherLabobj.chemContainer.fPa / Lab3D.standardAP);
                                count = volume / 0.06544985f;
                                countInt = (int)count;

                                if (count > 1)
                                {
                                    if (logicDaoGuan.daoGuan2LinkNO == 1)
                                        labObj.floatDates[0] = labObj.floatDates[0] * (count - countInt) / count;
                                    else
                                        labObj.floatDates[1] = labObj.floatDates[1] * (count - countInt) / count;

                                    if (countInt > 6)
                                        countInt = 6;

                                    ps.Emit(countInt);
                                }

                                em.rate = new ParticleSystem.MinMaxCurve(0f);
                                ps.Play();
                                QiPaoXiuZhengDG(ps, otherLabobj);
                            }
                            else
                            {
                                ps.Stop();
                                ps.Clear();
                            }
                        }
                        else if (otherLabobj != null)
                        {
                            ps.Stop();
                            QiPaoXiuZhengDG(ps, otherLabobj);
                        }
                        else
                        {
                            ps.Stop();
                            ps.Clear();
                        }
                    }
                    else
                    {
                        ps.Pause();
                    }
                }
                else if (logicDaoGuan.labObj2 != null)
                {
                    if (logicDaoGuan.labObj2.name.StartsWith("ShuiCao"))
                    {
                        if (Lab3D.iEditStation != 1)
                            ps.Pause();
                        else
                        {

                        //计算气泡快慢信息
                        if (logicDaoGuan.daoGuan2LinkNO == 1)
                            volume = labObj.floatDates[0];
                        else
                            volume = labObj.floatDates[1];

                        // Same ambient-temperature scaling as the daoGuan1 ShuiCao case.
                        volume *= Lab3D.environmentT / Lab3D.standardT;
                        count = volume / 0.06544985f;
                        countInt = (int)count;

                        if (count > 1)
                        {
                            if (logicDaoGuan.daoGuan2LinkNO == 1)
                                labObj.floatDates[0] = labObj.floatDates[0] * (count - countInt) / count;
                            else
                                labObj.floatDates[1] = labObj.floatDates[1] * (count - countInt) / count;

                            if (countInt > 6)
                                countInt = 6;

                            ps.Emit(countInt);
                        }

                        em.rate = new ParticleSystem.MinMaxCurve(0f);
                        ps.Play();
                        QiPaoXiuZhengDGInShuiCao(ps, logicDaoGuan.labObj2);
                        }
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
    /// Applies the stored transform, handle positions and segment scales, sets the rigidbody flags,
    /// and enforces a minimum height. It then runs the same link-property refresh as Update, and
    /// finally calls Update directly so the segments are shaped before the first rendered frame.
    /// </summary>
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset before Rotate so the stored Euler angles are applied absolutely
        // rather than added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        linkToCenter1.transform.localPosition = labObj.vector3Dates[0];
        linkToCenter2.transform.localPosition = labObj.vector3Dates[1];
        if (mlType == "ML_High")
        {
            shapesH.transform.localScale = labObj.vector3Dates[2];
            shapesV.transform.localScale = labObj.vector3Dates[3];
        }

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Keeps the object off the desk surface: DaoGuan_HS needs 0.05 because its handles sit
        // 0.05 below its centre, and other layouts need 0.005.
        if (isHV)
        {
            if (this.gameObject.transform.position.y < 0.05f)
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.05f, this.gameObject.transform.position.z);
        }
        else
        {
            if (this.gameObject.transform.position.y < 0.005f)
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.005f, this.gameObject.transform.position.z);
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    /// <summary>
    /// Runs each frame in a set order. It updates rigidbody state, runs the layout-specific handle
    /// and segment logic, sets end-piece and shadow visibility, applies link moves between two
    /// property refreshes, and finally moves the emitters to the handles.
    /// </summary>
    void Update()
    {
        // While the whole object is being dragged (RLayer with mouseState 1), its rigidbody is
        // frozen. Otherwise the stored gravity and kinematic flags are restored, and horizontal
        // velocity is cleared while vertical speed is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Under ML_High, if the object is tipped within 3 degrees of 90 on x while any part is
        // picked, the x-rotation limit type is set to 1. The object is also lifted 0.03 on every
        // frame the condition holds.
        if (mlType == "ML_High")
        {
            Vector3 eulerAngles = labObj.gmeObj.transform.eulerAngles;
            if (Mathf.Abs(eulerAngles.x - 90) < 3)
            {
                if (this.gameObject.layer == LayerMask.NameToLayer("RLayer") || linkToCenter1.layer == LayerMask.NameToLayer("RLayer") || linkToCenter2.layer == LayerMask.NameToLayer("RLayer"))
                {
                    labObj.limitEXType = 1;
                    gmeObjMain.transform.position += new Vector3(0, 0.03f, 0);
                }
            }
        }

        float distance;
        float angle, angleAbs;
        float lengthH, lengthV;
        Vector3 positionLink1, positionLink2;
        Vector3 offset;

        if (mlType == "ML_Low")
        {
            // While attached through Lian1, both handle controls switch to type 2.
            if (Lab3D.FindLinkedToByType(labObj, "Lian1") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter1).type = 2;
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }

            // A dragged handle is kept at or above 0.005. Otherwise, when the whole object is
            // dragged and either handle is at or below 0.005, the whole object is lifted so the
            // lower handle sits at 0.005. A handle at -0.002 lifts it by 0.007.
            if (linkToCenter1.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1 && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1 && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (gmeObjMain.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1)
                {
                    if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                        gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                    else
                        gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
                }
            }

            // Length is measured between the handles in world space, with 0.03 as the minimum so
            // the segment never collapses.
            distance = Vector3.Distance(linkToCenter1.transform.position, linkToCenter2.transform.position);
            if (distance < 0.03f)
                distance = 0.03f;

            angle = Math3D.XYToRad(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x, linkToCenter1.transform.position.y - linkToCenter2.transform.position.y);
            // The multiplier converts radians to degrees for the snapping and the z rotation
            // below.
            angleAbs = 57.295776f * angle;

            // Only an unlinked end may be snapped, and end 1 wins when both are free. Within 1.5
            // degrees of 0, 90, 180, 270 or 360, that end copies the other end's y for the
            // horizontal cases or x for the vertical cases. For example, 88.9 snaps to 90 and
            // handle 1 takes handle 2's x.
            if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") == null)
            {
                if (Mathf.Abs(angleAbs) < 1.5f)
                {
                    angleAbs = 0;
                    linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, linkToCenter2.transform.position.y, linkToCenter1.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 90) < 1.5f)
                {
                    angleAbs = 90;
                    linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x, linkToCenter1.transform.position.y, linkToCenter1.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 180) < 1.5f)
                {
                    angleAbs = 180;
                    linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, linkToCenter2.transform.position.y, linkToCenter1.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 270) < 1.5f)
                {
                    angleAbs = 270;
                    linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x, linkToCenter1.transform.position.y, linkToCenter1.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 360) < 1.5f)
                {
                    angleAbs = 0;
                    linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, linkToCenter2.transform.position.y, linkToCenter1.transform.position.z);
                }
            }
            else if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") == null)
            {
                if (Mathf.Abs(angleAbs) < 1.5f)
                {
                    angleAbs = 0;
                    linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, linkToCenter1.transform.position.y, linkToCenter2.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 90) < 1.5f)
                {
                    angleAbs = 90;
                    linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x, linkToCenter2.transform.position.y, linkToCenter2.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 180) < 1.5f)
                {
                    angleAbs = 180;
                    linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, linkToCenter1.transform.position.y, linkToCenter2.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 270) < 1.5f)
                {
                    angleAbs = 270;
                    linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x, linkToCenter2.transform.position.y, linkToCenter2.transform.position.z);
                }
                else if (Mathf.Abs(angleAbs - 360) < 1.5f)
                {
                    angleAbs = 0;
                    linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, linkToCenter1.transform.position.y, linkToCenter2.transform.position.z);
                }
            }

            // Converted back to radians after snapping so the dragged end can be placed along the
            // snapped direction.
            angle = angleAbs / 180f * Mathf.PI;

            // The segment is scaled to the length (0.12 becomes 12) and turned about z by the
            // possibly snapped angle.
            shapesH.transform.localScale = new Vector3(distance * 100f, 1, 1);
            shapesH.transform.rotation = Quaternion.identity;
            shapesH.transform.Rotate(0, 0, angleAbs);

            // A dragged handle is placed exactly one length from the other along the angle, which
            // applies both the snapping and the 0.03 minimum to the dragged end. The Link3 and
            // Link4 checks must find nothing for this to happen.
            if (linkToCenter1.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1 && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "Link3") == null)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter2.transform.position.x + distance * Mathf.Cos(angle), linkToCenter2.transform.position.y + distance * Mathf.Sin(angle), linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1 && Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "Link4") == null)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter1.transform.position.x - distance * Mathf.Cos(angle), linkToCenter1.transform.position.y - distance * Mathf.Sin(angle), linkToCenter2.transform.position.z);
            }

            // The segment is centred between the handles and takes handle 2's z.
            shapesH.transform.position = new Vector3((linkToCenter1.transform.position.x + linkToCenter2.transform.position.x) / 2f, (linkToCenter1.transform.position.y + linkToCenter2.transform.position.y) / 2f, linkToCenter2.transform.position.z);

            // When the segment's midpoint has drifted off the local origin (beyond 1e-5), or on
            // the first update, the offset is moved from the handles onto the root. The handles'
            // local positions lose the offset, the root gains it, and the segment is reset to the
            // origin. The handles are turned to angle minus 90 and their local z is zeroed. Lian1
            // links get the same offset added to their relative position, so
            // UpdateTransFormForLink keeps the root where it now is.
            if (isFirstUpdate || Mathf.Abs(shapesH.transform.localPosition.x) > 1e-05 || Mathf.Abs(shapesH.transform.localPosition.y) > 1e-05)
            {
                offset = shapesH.transform.localPosition;

                linkToCenter1.transform.localPosition -= offset;
                linkToCenter2.transform.localPosition -= offset;

                linkToCenter1.transform.rotation = Quaternion.identity;
                linkToCenter1.transform.Rotate(0, 0, angleAbs - 90);
                linkToCenter2.transform.rotation = Quaternion.identity;
                linkToCenter2.transform.Rotate(0, 0, angleAbs - 90);

                gmeObjMain.transform.position += offset;
                shapesH.transform.localPosition = Vector3.zero;

                linkToCenter1.transform.localPosition = new Vector3(linkToCenter1.transform.localPosition.x, linkToCenter1.transform.localPosition.y, 0);
                linkToCenter2.transform.localPosition = new Vector3(linkToCenter2.transform.localPosition.x, linkToCenter2.transform.localPosition.y, 0);

                for (int i = 0; i < labObj.linkedTos.Count; i++)
                {
                    if (labObj.linkedTos[i].linkToProperty.linkType == "Lian1")
                        labObj.linkedTos[i].relativePosition += offset;
                }
            }

            // The Lian1 property is only enabled when the tube is vertical, meaning both handles
            // share x within 1e-5. Its y range then spans between the handles' local y values,
            // lower first. Handles at local 0.06 and -0.06 give -0.06 to 0.06.
            if (Mathf.Abs(linkToCenter1.transform.position.x - linkToCenter2.transform.position.x) < 1e-05)
            {
                Lab3D.LinkToProperty linkToProperty = Lab3D.FindLinkedToPropertyByType(labObj, "Lian1");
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
                Lab3D.FindLinkedToPropertyByType(labObj, "Lian1").isEnable = false;
            }
        }
        else if (mlType == "ML_High")
        {
            // Zero lengths leave sphereHalf's rotation unchanged if no branch below sets them.
            lengthH = 0;
            lengthV = 0;

            // While attached through Lian1, only handle 2's control becomes type 2; otherwise it
            // goes back to type 1 if it exists.
            if (Lab3D.FindLinkedToByType(labObj, "Lian1") != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 2;
            }
            else if (Lab3D.FindTCByGameObject(linkToCenter2) != null)
            {
                Lab3D.FindTCByGameObject(linkToCenter2).type = 1;
            }

            // Same floor rule as ML_Low, except the dragged-handle clamps here do not need
            // mouseState 1 and the whole-object lift needs no drag at all.
            if (linkToCenter1.layer == LayerMask.NameToLayer("RLayer") && linkToCenter1.transform.position.y < 0.005f)
            {
                linkToCenter1.transform.position = new Vector3(linkToCenter1.transform.position.x, 0.005f, linkToCenter1.transform.position.z);
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("RLayer") && linkToCenter2.transform.position.y < 0.005f)
            {
                linkToCenter2.transform.position = new Vector3(linkToCenter2.transform.position.x, 0.005f, linkToCenter2.transform.position.z);
            }
            else if (linkToCenter1.transform.position.y <= 0.005f || linkToCenter2.transform.position.y <= 0.005f)
            {
                if (linkToCenter1.transform.position.y < linkToCenter2.transform.position.y)
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter1.transform.position.y + 0.005f, 0);
                else
                    gmeObjMain.transform.position += new Vector3(0, -linkToCenter2.transform.position.y + 0.005f, 0);
            }

            // World positions are saved so the handles can be put back after the root moves.
            positionLink1 = linkToCenter1.transform.position;
            positionLink2 = linkToCenter2.transform.position;

            // The root is the corner: it shares x with handle 2 and y with handle 1. lengthH runs
            // from handle 2 to handle 1 on x and lengthV from handle 1 to handle 2 on y. Each
            // keeps its sign, with a minimum magnitude of 0.03; exactly 0 becomes -0.03.
            if (linkToCenter1.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1)
            {
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                if (Mathf.Abs(lengthH) < 0.03f)
                {
                    if (lengthH > 0)
                        lengthH = 0.03f;
                    else
                        lengthH = -0.03f;
                }

                shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);

                // When the vertical leg would be too short, the root is moved so handle 2 sits
                // exactly the clamped length above it, and both handles are returned to their
                // saved world positions. Otherwise the root takes handle 1's y and the handles are
                // set from the lengths. For handle 1 at (0.2, 0.05) and handle 2 at (0.1, 0.15),
                // both scales become 10 and the handle local positions become (0.1,0,0) and
                // (0,0.1,0).
                if (Mathf.Abs(lengthV) < 0.03f)
                {
                    if (lengthV > 0)
                        lengthV = 0.03f;
                    else
                        lengthV = -0.03f;

                    shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter2.transform.position.y - lengthV, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = positionLink1;
                    linkToCenter2.transform.position = positionLink2;
                }
                else
                {
                    shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);

                    Vector3 positionOld = gmeObjMain.transform.position;
                    gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(lengthH, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, lengthV, 0);

                    // Lian1 links are moved by the same amount as the root so the next link pass
                    // does not pull it back.
                    for (int i = 0; i < labObj.linkedTos.Count; i++)
                    {
                        if (labObj.linkedTos[i].linkToProperty.linkType == "Lian1")
                            labObj.linkedTos[i].relativePosition += gmeObjMain.transform.position - positionOld;
                    }
                }
            }
            else if (linkToCenter2.layer == LayerMask.NameToLayer("RLayer"))
            {
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                if (Mathf.Abs(lengthV) < 0.03f)
                {
                    if (lengthV > 0)
                        lengthV = 0.03f;
                    else
                        lengthV = -0.03f;
                }

                shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);

                if (Mathf.Abs(lengthH) < 0.03f)
                {
                    if (lengthH > 0)
                        lengthH = 0.03f;
                    else
                        lengthH = -0.03f;

                    shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter1.transform.position.x - lengthH, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.position = positionLink1;
                    linkToCenter2.transform.position = positionLink2;
                }
                else
                {
                    shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);
                    gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                    linkToCenter1.transform.localPosition = new Vector3(lengthH, 0, 0);
                    linkToCenter2.transform.localPosition = new Vector3(0, lengthV, 0);
                }
            }
            else
            {
                // With no handle picked, the handles are placed from the current scales (scale
                // divided by 100), so the segment scales are what hold the shape between frames.
                lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                linkToCenter1.transform.localPosition = new Vector3(shapesH.transform.localScale.x / 100f, 0, 0);
                linkToCenter2.transform.localPosition = new Vector3(0, shapesV.transform.localScale.y / 100f, 0);
            }

            // The Lian1 y range runs along the vertical leg from the corner. A vertical scale of
            // -10 gives 0 to 0.1, and +10 gives -0.1 to 0.
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType == "Lian1")
                {
                    if (shapesV.transform.localScale.y < 0)
                    {
                        linkToProperty.rangeMin.y = 0;
                        linkToProperty.rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                        linkToProperty._rangeMin.y = 0;
                        linkToProperty._rangeMax.y = -shapesV.transform.localScale.y * 0.01f;
                    }
                    else
                    {
                        linkToProperty.rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        linkToProperty.rangeMax.y = 0;
                        linkToProperty._rangeMin.y = -shapesV.transform.localScale.y * 0.01f;
                        linkToProperty._rangeMax.y = 0;
                    }
                }
            }

            // The corner piece is turned to one of four orientations by the signs of the two
            // lengths. The first and third cases set world rotation and the other two set local
            // rotation.
            if (lengthH > 0 && lengthV < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(-90f, 0f, 0f);
            }
            else if (lengthH > 0 && lengthV > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 0f, 0f);
            }
            else if (lengthH < 0 && lengthV < 0)
            {
                sphereHalf.transform.rotation = Quaternion.identity;
                sphereHalf.transform.Rotate(0f, 90f, -90f);
            }
            else if (lengthH < 0 && lengthV > 0)
            {
                sphereHalf.transform.localRotation = Quaternion.identity;
                sphereHalf.transform.Rotate(90f, 180f, 0f);
            }
        }

        // An end with its own outgoing link shows both its cylinder and its sphere. An end that
        // another object is linked to shows only the cylinder (set below), even if the first test
        // hid it.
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
            cylinder1.GetComponent<Renderer>().enabled = true;

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkToCenter2") != null)
            cylinder2.GetComponent<Renderer>().enabled = true;

        // Under ML_High each cylinder is flipped to ±0.667 on its local y, following which side of
        // the corner its handle lies on.
        if (mlType == "ML_High")
        {
            if (linkToCenter1.transform.localPosition.x > 0)
                cylinder1.transform.localPosition = new Vector3(0, 0.667f, 0);
            else
                cylinder1.transform.localPosition = new Vector3(0, -0.667f, 0);

            if (linkToCenter2.transform.localPosition.y > 0)
                cylinder2.transform.localPosition = new Vector3(0, -0.667f, 0);
            else
                cylinder2.transform.localPosition = new Vector3(0, 0.667f, 0);
        }

        // Segment meshes are shown while shadows are forced on or the object is picked; with a
        // null mlType nothing changes.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("RLayer"))
        {
            if (mlType == "ML_Low")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
            }
            else if (mlType == "ML_High")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = true;
                shapeV.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        else
        {
            if (mlType == "ML_Low")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
            }
            else if (mlType == "ML_High")
            {
                shapeH.GetComponent<MeshRenderer>().enabled = false;
                shapeV.GetComponent<MeshRenderer>().enabled = false;
            }
        }

        // Properties are refreshed before Lab3D.UpdateLinkTos so it sees current positions. The
        // link moves and position and velocity limits then run, and the properties are refreshed
        // again to match the final transform for other objects reading them this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Emitters follow the handles in local space, so bubbles always start at each end.
        gmeParticleQiPaoTypeC1.transform.localPosition = linkToCenter1.transform.localPosition;
        gmeParticleQiPaoTypeC2.transform.localPosition = linkToCenter2.transform.localPosition;

        isFirstUpdate = false;
    }

    /// <summary>
    /// Puts the two link-by properties at the handles' world positions. An end is disabled for
    /// incoming links while this object's own linkedTos already use that end's property, so one end
    /// cannot both link out and be linked to.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkToCenter2.transform.position;

        labObj.linkByPropertys[0].isEnable = true;
        labObj.linkByPropertys[1].isEnable = true;
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                labObj.linkByPropertys[0].isEnable = false;
            }

            if (linkTo.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                labObj.linkByPropertys[1].isEnable = false;
            }
        }
    }

    /// <summary>
    /// Places link-to property 0 and index 3 at the root, and properties 1 and 2 at the handles. An
    /// end that something is linked by has its outgoing links removed and its property disabled.
    /// While attached through Lian1, ML_Low disables both ends and ML_High only end 2.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gmeObjMain.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = gmeObjMain.transform.position;

        labObj.linkToPropertys[1].isEnable = true;
        labObj.linkToPropertys[2].isEnable = true;

        foreach (Lab3D.LinkedBy v in labObj.linkedBys)
        {
            if (v.linkNameSW == "LinkToCenter1")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
            }

            if (v.linkNameSW == "LinkToCenter2")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }

        if (Lab3D.FindLinkedToByType(labObj, "Lian1") != null)
        {
            if (mlType == "ML_Low")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[1]);
                labObj.linkToPropertys[1].isEnable = false;
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
            else if (mlType == "ML_High")
            {
                Lab3D.RemoveLinkTosByLinkToProperty(labObj, labObj.linkToPropertys[2]);
                labObj.linkToPropertys[2].isEnable = false;
            }
        }
    }

    /// <summary>
    /// Applies this object's outgoing links to its transform; it does nothing while the whole
    /// object is being dragged. Colliders are turned back on first, so only ends still linked this
    /// frame end up without one.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gmeObjMain.layer == LayerMask.NameToLayer("RLayer") && Lab3D.mouseState == 1)
            return;

        linkToCenter1.GetComponent<Collider>().enabled = true;
        linkToCenter2.GetComponent<Collider>().enabled = true;

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkToProperty.linkNameSW == "Link1")
            {
                if (linkTo.linkType == "Lian1")
                {
                    // A Lian1 link holds the root at the target property's position plus the
                    // stored offset. A Wu1 link only copies the z of the object found by guid, and
                    // nothing happens if none is found.
                    labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                }
                else if (linkTo.linkType == "Wu1")
                {
                    if (Lab3D.FindLabObjectByGuid(linkTo.guid) != null)
                    {
                        GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
                    }
                }
            }
            //DaoGuan端移动
            else if (linkTo.linkToProperty.linkNameSW == "LinkToCenter1")
            {
                Vector3 p0, p1;
                float lengthH, lengthV;

                // With both ends linked, only handle 1 moves to its target, which stretches the
                // tube. Under ML_High the legs and corner are then rebuilt around it, the root
                // takes handle 1's y, and handle 2 is set from the vertical length.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter2") != null)
                {
                    linkToCenter1.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;

                    if (mlType == "ML_High")
                    {
                        lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, lengthV, 0);
                    }
                }
                else if (mlType == "ML_Low")
                {
                    // With only end 1 linked under ML_Low, the whole object is moved so handle 1
                    // lands on its target; the shape is unchanged.
                    p0 = linkToCenter1.transform.position;
                    p1 = linkTo.linkByProperty.position + linkTo.relativePosition;
                    gmeObjMain.transform.position += p1 - p0;
                }
                else if (mlType == "ML_High")
                {
                    // Under ML_High with a Lian1 link, handle 1 is moved and the shape rebuilt as
                    // above. Then the Lian1 relative position is recalculated from the new root,
                    // so the Lian1 link keeps the root where it now is.
                    Lab3D.LinkedTo linkedToLian = Lab3D.FindLinkedToByType(labObj, "Lian1");

                    if (linkedToLian != null)
                    {
                        linkToCenter1.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;

                        lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);
                        shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);
                        gmeObjMain.transform.position = new Vector3(gmeObjMain.transform.position.x, linkToCenter1.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter2.transform.localPosition = new Vector3(0, lengthV, 0);

                        linkedToLian.relativePosition = gmeObjMain.transform.position - linkedToLian.linkByProperty.position;
                    }
                    else
                    {
                        p0 = linkToCenter1.transform.position;
                        p1 = linkTo.linkByProperty.position + linkTo.relativePosition;
                        gmeObjMain.transform.position += p1 - p0;
                    }
                }

                // If the user was dragging this handle, Lab3D.isMouseCtrlButton is set. The
                // collider is then turned off and the handle moved to NoRLayer so it cannot be
                // picked while linked.
                if (linkToCenter1.layer == LayerMask.NameToLayer("RLayer"))
                    Lab3D.isMouseCtrlButton = true;

                linkToCenter1.GetComponent<Collider>().enabled = false;
                linkToCenter1.layer = LayerMask.NameToLayer("NoRLayer");
            }
            else if (linkTo.linkToProperty.linkNameSW == "LinkToCenter2")
            {
                Vector3 p0, p1;
                float lengthH, lengthV;

                // Mirror of end 1: with both ends linked only handle 2 moves. Under ML_High the
                // root takes handle 2's x and handle 1 is set from the horizontal length; under
                // ML_Low the shape is left for the next Update to rebuild.
                if (Lab3D.FindLinkedToByLinkToPropertyLinkNameSW(labObj, "LinkToCenter1") != null)
                {
                    linkToCenter2.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;

                    if (mlType == "ML_High")
                    {
                        lengthH = linkToCenter1.transform.position.x - linkToCenter2.transform.position.x;
                        lengthV = linkToCenter2.transform.position.y - linkToCenter1.transform.position.y;

                        shapesV.transform.localScale = new Vector3(1, lengthV * 100f, 1);
                        shapesH.transform.localScale = new Vector3(lengthH * 100f, 1, 1);
                        gmeObjMain.transform.position = new Vector3(linkToCenter2.transform.position.x, gmeObjMain.transform.position.y, gmeObjMain.transform.position.z);
                        linkToCenter1.transform.localPosition = new Vector3(lengthH, 0, 0);
                    }
                }
                else
                {
                    // With only end 2 linked, the whole object is shifted by the handle's offset
                    // from its target, for both layouts.
                    p0 = linkToCenter2.transform.position;
                    p1 = linkTo.linkByProperty.position + linkTo.relativePosition;
                    gmeObjMain.transform.position += p1 - p0;
                }

                if (linkToCenter2.layer == LayerMask.NameToLayer("RLayer"))
                    Lab3D.isMouseCtrlButton = true;

                linkToCenter2.GetComponent<Collider>().enabled = false;
                linkToCenter2.layer = LayerMask.NameToLayer("NoRLayer");
            }
        }
    }
}
