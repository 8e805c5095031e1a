/*
 * Builds and runs one container-type lab object, keeping its state in a LabObjectChem and its
 * labRongQi. Awake finds the named child objects, fills in placement limits, a link property and a
 * three-entry menu, then registers the object in Lab3D.labObjs. Start then fills the labRongQi
 * geometry tables, sets the maximum volume and caches four particle systems, and calls Update once
 * so the object is drawn before its first frame. Each Update redraws meshes and particles, tints
 * the body from nearby "KongQi" objects, recomputes mass, manages the rigidbody and resolves
 * links. LateUpdate then corrects particle positions. Start relies on the labObj that Awake
 * creates.
 */
using UnityEngine;
using System;

public class _LvZhi024_S : MonoBehaviour
{
    /// <summary>
    /// Holds this component's own GameObject; the mesh lookups in Awake search beneath it.
    /// </summary>
    private GameObject gmeObjMain;
    private GameObject gmeBody;
    /// <summary>
    /// Set from the Inspector. Awake reads its emission module and LateUpdate stops, clears or
    /// pauses it, so it must be assigned before the object wakes.
    /// </summary>
    public ParticleSystem psQiPaoTypeC1;
    private ParticleSystem.EmissionModule emQiPaoTypeC1;
    private GameObject gmeBoLiBang;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Scales the HVStep heights and the axis values in Start. Awake sets it to 1, so those numbers
    /// are used exactly as written.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named "SolidMeshKeLi0" to "SolidMeshKeLi9", then
    /// passed by ref to DrawAll every frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    /// <summary>
    /// Both flags start false by field default. The first nearby water sample therefore takes the
    /// else branch with old_H2OMass at 0, which gives a negative rate and no tint, and then seeds
    /// old_H2OMass.
    /// </summary>
    private bool isStartDiJia, isFirstDiJia;
    private float old_H2OMass, new_H2OMass;
    /// <summary>
    /// Set from Renderer.material, which is this renderer's own material instance, so the blue tint
    /// in Update changes only this object.
    /// </summary>
    private Material objMainMat;
    void Awake()
    {
        gmeObjMain = gameObject;
        // The body child must exist and carry a MeshRenderer, or the material lookup on the next
        // line fails.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;

        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        emQiPaoTypeC1 = psQiPaoTypeC1.emission;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        // The array length and the loop bound are both 10 and must change together.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + i);

        labObj = new LabObjectChem();
        //LabObject
        labObj.gmeObj = gameObject;
        // Reads the shared counter and then increments it, so with ObjNameNO at 7 both names
        // become "object_7" and the counter moves to 8.
        labObj.name = gameObject.name = "object_" + Lab3D.ObjNameNO++;
        labObj.parentName = String.Empty;
        labObj.prefabName = "Khi_nito_long";
        labObj.type = "Khi_nito_long";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        //LabObjectChem
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The limits are the desktop bounds inset by 0.03 on x and z only; y uses the desktop
        // values unchanged. For example, a desktopMin.x of -0.5 gives -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.LinkToProperty linkToProperty;

        // This is the first link property. UpdateLinkToPropertys overwrites its position with the
        // object's world position every frame, so the zero set here only lasts until Start.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "No";
        linkToProperty.linkNameSW = "Khi_nito_long";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0.0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = -0.0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "Khi_nito_long");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount must match the length of both the strMenu and iMenuState arrays; adding an entry
        // means growing all three together.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "open";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "close";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "cutPlane";
        labObj.labMenu.iMenuState[2] = 2;

        // Registered only once fully configured, so lookups such as FindLabObjectByGameObject see
        // a complete object.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        //物理参数
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0;
        labObj.labRongQi.HRStep[0, 1] = 0.0f;
        labObj.labRongQi.HRStep[1, 0] = 0.0268f;
        labObj.labRongQi.HRStep[1, 1] = 0.0159f;
        labObj.labRongQi.HRStep[2, 0] = 0.0577f;
        labObj.labRongQi.HRStep[2, 1] = 0.0371f;

        // Called right after the HRStep profile is filled, before the volume and pour tables
        // exist.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Each HVStep row pairs a height with a value. The last row's value also sets fMaxV below,
        // so adding a row changes the maximum volume.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;

        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1;

        labObj.labRongQi.HVStep[2, 0] = 0.0502f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 5;

        labObj.labRongQi.HVStep[3, 0] = 0.0582f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 60;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 15;
        labObj.labRongQi.QDStep[1, 1] = 100;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f;

        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;

        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = 0f;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.speedXiShuQD = 20;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0f;
        labObj.labRongQi.maxHeightQD = 0.01f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.083f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.145f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

        // Takes the value from the last HVStep row and multiplies it by 1e-06, giving 10 × 1e-06 =
        // 1e-05. It must come after HVStep is filled and before initGasDX reads the container.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.005f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.05f, 0);

        // For each of the four particle systems, the shape and emission modules are cached into
        // labRongQi and the system is stopped, so none emits when the scene starts.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        //LabObjectChem
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody to false, so this block is skipped unless that setting changes.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored transform to the limits set in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one full Update right away, so meshes, particles and mass exist before the first
        // rendered frame.
        Update();
    }

    /// <summary>
    /// Works in otherLabobj's local frame. Each particle of ps is pushed outward horizontally from
    /// the emitter and removed past that container's cut plane; the rest are clamped inside its
    /// HRStep radius profile. The isDaoZhi case tests the cut plane vertically, and the other case
    /// tests it along the tilt in oldQingDaoDeg.
    /// </summary>
    private void QiPaoXiuZhengDG(ParticleSystem ps, LabObjectChem otherLabobj)
    {
        Vector3 psLocal;
        ParticleSystem.Particle[] particles;
        int count;
        Vector3 pointLocal;
        float x, y, z;
        float xDis, zDis;
        float len, deg;
        float radius, offset;
        float thetaXY;
        bool b;
        int i, j;

        // The emitter position in the other container's local frame; all distances below are
        // measured there.
        psLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        // The array is sized from particleCount, and count holds how many particles GetParticles
        // actually copied, which is what SetParticles writes back.
        particles = new ParticleSystem.Particle[ps.particleCount];
        count = ps.GetParticles(particles);

        if (otherLabobj.labRongQi.isDaoZhi)
        {
            for (i = 0; i < count; i++)
            {
                //获取粒子在本地坐标
                pointLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                y = pointLocal.y;
                x = pointLocal.x;
                z = pointLocal.z;
                radius = 0;
                offset = 0.0025f;

                //粒子向外扩散
                xDis = x - psLocal.x;
                zDis = z - psLocal.z;
                len = Mathf.Sqrt(xDis * xDis + zDis * zDis);
                deg = Math3D.XYToRad(xDis, zDis);
                len += 0.01f * Time.deltaTime;
                x = psLocal.x + len * Mathf.Cos(deg);
                z = psLocal.z + len * Mathf.Sin(deg);

                b = false;
                // Particles below the cut plane, allowing for the offset margin, are removed by
                // zeroing their lifetime and sending them far away.
                if (y - offset < otherLabobj.labRongQi.cutPlanePosition.y)
                {
                    particles[i].position = new Vector3(0, 1e30f, 0);
                    particles[i].remainingLifetime = 0;
                    b = true;
                }
                else if (y + offset > otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0])
                {
                    len = Mathf.Sqrt(x * x + z * z);
                    deg = Math3D.XYToRad(x, z);
                    radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;

                    if (len > radius)
                        pointLocal = new Vector3(radius * Mathf.Cos(deg), otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, radius * Mathf.Sin(deg));
                    else
                        pointLocal = new Vector3(x, otherLabobj.labRongQi.HRStep[otherLabobj.labRongQi.HRCount - 1, 0] - offset, z);

                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pointLocal);
                    b = true;
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
                }
                else
                {
                    len = Mathf.Sqrt(x * x + z * z);
                    deg = Math3D.XYToRad(x, z);

                    //以下都是粒子在锥形区域内
                    for (j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                    {
                        if (y >= otherLabobj.labRongQi.HRStep[j, 0] && y < otherLabobj.labRongQi.HRStep[j + 1, 0])
                        {
                            // Linear interpolation of the radius between rows j and j+1, minus the
                            // offset. With this file's table at y = 0.04, j is 1 and the fraction
                            // is 1 − 0.0177/0.0309 ≈ 0.427. That gives 0.0159 + 0.427 × 0.0212 ≈
                            // 0.0250, and 0.0225 after the offset.
                            radius = otherLabobj.labRongQi.HRStep[j, 1] + (1 - (otherLabobj.labRongQi.HRStep[j + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - offset;

                            if (len > radius)
                            {
                                pointLocal = new Vector3(radius * Mathf.Cos(deg), y, radius * Mathf.Sin(deg));
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pointLocal);
                                b = true;
                            }
                            // Only one segment can contain y, so the search stops at the first
                            // match whether or not the particle was clamped.
                            break;
                        }
                    }
                }

                // Particles that no case moved get their spread position, converted back to world
                // space.
                if (!b)
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }
        else
        {
            // The tilt angle in radians. It rotates the cut-plane test below so the test follows
            // the container's tilt.
            thetaXY = otherLabobj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;

            for (i = 0; i < count; i++)
            {
                //获取粒子在本地坐标
                pointLocal = otherLabobj.gmeObj.transform.InverseTransformPoint(particles[i].position);
                y = pointLocal.y;
                x = pointLocal.x;
                z = pointLocal.z;
                radius = 0;
                offset = 0.0025f;

                //粒子向外扩散
                xDis = x - psLocal.x;
                zDis = z - psLocal.z;
                len = Mathf.Sqrt(xDis * xDis + zDis * zDis);
                deg = Math3D.XYToRad(xDis, zDis);
                len += 0.01f * Time.deltaTime;
                x = psLocal.x + len * Mathf.Cos(deg);
                z = psLocal.z + len * Mathf.Sin(deg);

                b = false;
                // Projects (x, y) onto the tilted axis and compares the result with the projected
                // cut-plane point minus the offset. At a tilt of 0 this reduces to y > cutPlane.y
                // − offset.
                if (x * Mathf.Sin(thetaXY) + y * Mathf.Cos(thetaXY) > -offset + otherLabobj.labRongQi.cutPlanePosition.y * Mathf.Cos(thetaXY) + otherLabobj.labRongQi.cutPlanePosition.x * Mathf.Sin(thetaXY))
                {
                    particles[i].position = new Vector3(0, 1e30f, 0);
                    particles[i].remainingLifetime = 0;
                    b = true;
                }
                else if (y < otherLabobj.labRongQi.HRStep[0, 0] + offset)
                {
                    len = Mathf.Sqrt(x * x + z * z);
                    deg = Math3D.XYToRad(x, z);
                    radius = otherLabobj.labRongQi.HRStep[0, 1] - offset;

                    if (len > radius)
                        pointLocal = new Vector3(radius * Mathf.Cos(deg), otherLabobj.labRongQi.HRStep[0, 0] + offset, radius * Mathf.Sin(deg));
                    else
                        pointLocal = new Vector3(x, otherLabobj.labRongQi.HRStep[0, 0] + offset, z);

                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pointLocal);
                    b = true;
                    particles[i].velocity = new Vector3(particles[i].velocity.x, 0, particles[i].velocity.z);
                }
                else
                {
                    len = Mathf.Sqrt(x * x + z * z);
                    deg = Math3D.XYToRad(x, z);

                    //以下都是粒子在锥形区域内
                    for (j = 0; j < otherLabobj.labRongQi.HRCount - 1; j++)
                    {
                        if (y >= otherLabobj.labRongQi.HRStep[j, 0] && y < otherLabobj.labRongQi.HRStep[j + 1, 0])
                        {
                            radius = otherLabobj.labRongQi.HRStep[j, 1] + (1 - (otherLabobj.labRongQi.HRStep[j + 1, 0] - y) / (otherLabobj.labRongQi.HRStep[j + 1, 0] - otherLabobj.labRongQi.HRStep[j, 0])) * (otherLabobj.labRongQi.HRStep[j + 1, 1] - otherLabobj.labRongQi.HRStep[j, 1]) - offset;

                            if (len > radius)
                            {
                                pointLocal = new Vector3(radius * Mathf.Cos(deg), y, radius * Mathf.Sin(deg));
                                particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(pointLocal);
                                b = true;
                            }
                            break;
                        }
                    }
                }

                if (!b)
                    particles[i].position = otherLabobj.gmeObj.transform.TransformPoint(new Vector3(x, y, z));
            }
        }

        // Writes back exactly the count read, including the particles whose lifetime was zeroed.
        ps.SetParticles(particles, count);
    }

    void LateUpdate()
    {
        LabObjectChem worldlabObj;
        ParticleSystem ps;

        // Corrects the three cached systems against this object's own state, using each emitter
        // child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);

        // Gives the container whose liquid contains this object's position, or null when there is
        // none.
        worldlabObj = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);

        ps = psQiPaoTypeC1;
        // Outside any liquid the system is stopped and cleared. In edit station 1 it is cleared
        // only when that container's liquid volume is at most 0.1. Otherwise it is paused, keeping
        // its particles frozen.
        if (worldlabObj == null)
        {
            ps.Stop();
            ps.Clear();
        }
        else if (Lab3D.iEditStation == 1)
        {
            if (worldlabObj.chemContainer.all_yeti_tiji <= 0.1f)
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

    void Update()
    {
        int i;
        Color c;
        float rate;

        Collider[] colObj;
        GameObject gmeObjTemp;
        LabObjectChem qj;
        LabObject labObjOther;

        // Cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;

        // The child objects are passed by ref so the labRongQi drawing routines work on these same
        // fields.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // DealQingDao runs only while isQingDao is set, and DealLvZhiGuoLv below only while it is
        // not, so at most one of them runs per frame.
        if (labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealQingDao(labObj, 0f);

        // Checks every collider within 0.3 of this object; only objects whose name starts with
        // "KongQi" and that hold yt_H2O affect the tint.
        colObj = Physics.OverlapSphere(gameObject.transform.position, 0.3f);
        for (i = 0; i < colObj.Length; i++)
        {
            if (!colObj[i].gameObject.name.StartsWith("KongQi"))
                continue;

            gmeObjTemp = colObj[i].gameObject;
            qj = Lab3D.FindLabObjectByGameObject(gmeObjTemp) as LabObjectChem;

            if (qj.chemContainer.GetYPIndex("yt_H2O") == -1)
                continue;

            //玻璃罩体积凸显
            isStartDiJia = true;

            if (isFirstDiJia)
            {
                old_H2OMass = qj.chemContainer.yp_zhiliang[qj.chemContainer.GetYPIndex("yt_H2O")];
                isFirstDiJia = false;
            }
            else
            {
                new_H2OMass = qj.chemContainer.yp_zhiliang[qj.chemContainer.GetYPIndex("yt_H2O")];
                // Divides the drop in yt_H2O mass since the last sample by 0.05. A drop from 0.30
                // to 0.25 gives 1.0 and tints the body, while a drop of 0.04 gives 0.8 and does
                // not.
                rate = (old_H2OMass - new_H2OMass) / 0.05f;

                if (rate >= 0.9)
                {
                    c = objMainMat.color;
                    // The three-argument Color constructor sets alpha to 1, so each tint also
                    // makes the material fully opaque.
                    objMainMat.color = new Color(c.r, c.g, c.b - 0.018f);
                }

                old_H2OMass = new_H2OMass;
            }

            // Once blue reaches 0.745 or less, the flags reset so the next sample re-seeds
            // old_H2OMass. Starting from a blue of 1, that takes 15 tints: 1 − 15 × 0.018 = 0.73.
            c = objMainMat.color;
            if (c.b <= 0.745f)
            {
                isStartDiJia = false;
                isFirstDiJia = true;
            }
        }

        if (!labObj.labRongQi.isQingDao)
            labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1);

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is a 0.05 base plus all_zhi_liang × 0.001, minus all_fuli, plus the mass of each
        // object linked to this one. Linked objects being dragged while mouseState is 1 are left
        // out. For example, 200 and 0.01 give 0.05 + 0.2 − 0.01 = 0.24 before any links.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            labObjOther = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            if (Lab3D.mouseState == 1 && labObjOther.gmeObj.layer == LayerMask.NameToLayer("Dragging"))
                continue;

            labObj.mass += labObjOther.mass;
        }

        // While dragged, the rigidbody is put to sleep with gravity off and zero velocity.
        // Otherwise the Awake flags are restored and the body is woken, keeping only its vertical
        // velocity.
        if (gameObject.layer == LayerMask.NameToLayer("Dragging") && Lab3D.mouseState == 1)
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

        // The body casts shadows only when the global flag is set or while this object is in the
        // Dragging layer.
        if (Lab3D.isAlwaysShowShadow || gameObject.layer == LayerMask.NameToLayer("Dragging"))
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // Link order: publish the current positions, let Lab3D resolve the links, move to the
        // linked position, clamp to the limits, then publish again. The second publish keeps
        // linked objects reading the final, clamped position.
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
    /// Has no body, so the calls from Start and Update do nothing.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the world position into entries 0 and 1. Both entries must exist whenever this runs,
    /// including the first call from Start.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }

    /// <summary>
    /// Does nothing while this object is being dragged. Each linked-to entry can set the position,
    /// so when several apply, the last one wins.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("Dragging") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject gmeObjOther;

            if (linkedTo.linkType != "No")
            {
                // Links with a type other than "No" snap the object to the partner's property
                // position plus the stored offset.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Dragging") || labObj.linkedTos.Count == 1)
            {
                // For "No" links, applied only while dragged or when this is the only link, only
                // the partner's z is copied and x and y are kept.
                gmeObjOther = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y, gmeObjOther.transform.position.z);
            }
        }
    }
}
