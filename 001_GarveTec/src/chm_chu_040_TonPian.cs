/*
 * Drives a burning-spoon style lab object whose world position follows the Dot object every frame,
 * with its own chemical container, fire and smoke particles and a point light. Awake finds the
 * child objects, registers a LabObjectChem with the scene's object list, bounds and a two-entry
 * menu; Start fills in the container's geometry tables and then runs one Update at once. Each
 * Update redraws the contents, works out total mass and the enclosing container, and starts or
 * stops burning from temperature and from the share of the Cu entry in the surrounding gas. Link
 * positions are refreshed both before and after positions are clamped.
 */
using UnityEngine;

public class chm_chu_040_TonPian : MonoBehaviour
{
    public GameObject Dot;

    float initMeshScale;
    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake from children named SolidMeshKeLi0 to SolidMeshKeLi9 and handed
    /// by reference to DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA, gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA, gmePSFennerelDianTypeB;
    LabObjectChem labObj;
    string mlType = "chm_chu_040_TonPian";
    /// <summary>
    /// Half-size margin used to pull the allowed X and Z range in from the desktop edges.
    /// </summary>
    float halfR;
    GameObject gmeFire_P;
    ParticleSystem psFire_P;
    GameObject gmePointLight;
    GameObject gmeIn;
    ParticleSystem psSmoke_P2O5;


    void Awake()
    {
        // Detaching from any parent keeps the world position independent of a spawning hierarchy,
        // since the position is later copied straight from Dot.
        transform.parent = null;
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSQiPaoTypeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFennerelDianTypeB");
        gmeFire_P = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSFire_P");
        psFire_P = gmeFire_P.GetComponent<ParticleSystem>();
        gmePointLight = Lab3D.GetChildGameObjectStartsWith(gameObject, "PointLight");
        psSmoke_P2O5 = Lab3D.GetChildGameObjectStartsWith(gameObject, "PSSmoke_P2O5").GetComponent<ParticleSystem>();
        gmeIn = Lab3D.GetChildGameObjectStartsWith(gameObject, "In");
        // Smoke starts stopped; Update plays it only when the object burns inside a container with
        // enough gas share.
        psSmoke_P2O5.Stop();
        // The counter is post-incremented, so showName below uses ObjNameNO - 1 to get the same
        // number: with ObjNameNO at 5 the name ends in 5, the counter becomes 6, and showName also
        // ends in 5.
        gameObject.name = "chm_chu_040_TonPian" + Lab3D.ObjNameNO++;
        initMeshScale = 1f;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshFenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "SolidMeshKeLi" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "chm_chu_040_TonPian" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.chemContainer.labObj = labObj;
        labObj.prefabName = "";
        labObj.type = "chm_chu_040_TonPian";
        halfR = 0.05f;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;

        // The Rigidbody settings recorded here are what Update restores once the object is no
        // longer held or pouring.
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rb.useGravity;
            labObj.isKinematic = rb.isKinematic;
            labObj.mass = rb.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Bounds are the desktop box shrunk by halfR on X and Z only: with desktopMin.x = -1 the
        // minimum X becomes -0.95, while Y keeps the desktop values.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, "chm_chu_040_TonPian");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // initMeshScale is 1, so the menu sits at (30, 30, 0); the same factor scales every size
        // table in Start.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0);
        // Two menu entries, each given state 1; iCount must match the lengths of both arrays.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "拿起";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "灭灯";
        labObj.labMenu.iMenuState[1] = 1;
        Lab3D.labObjs.Add(labObj);

        // Places the object on Dot before the first frame; Update repeats this copy every frame,
        // so Dot alone drives the position.
        transform.position = Dot.transform.position;
        labObj.chemContainer.fanYingSpeed = 1f;
    }

    void Start()
    {
        // Each HRStep row is a pair of values scaled by initMeshScale; HRCount must equal the row
        // count, and CreatInitMesh runs only after the table is filled.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 3f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 2.5e-05f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 3e-05f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 3.5e-05f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Pour point sits 0.04 to the side of the origin along X, just above the bottom.
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.04f * initMeshScale, 5e-05f * initMeshScale, 0);

        // Three rows pairing -30, 0 and 30 with offsets 0.02, 0 and -0.02, symmetric about zero.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -30f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.02f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 30f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.02f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.00105f * initMeshScale;
        // The pour height range spans 0.05 above yBottomQD.
        labObj.labRongQi.maxHeightQD = 0.00105f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.007185f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.04f * initMeshScale;

        // Eight pairs rising in both columns, from (0.000525, 0) to (0.025, 100); HVCount must
        // match the row count.
        labObj.labRongQi.HVCount = 8;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.000525f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.001f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0015f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1f;
        labObj.labRongQi.HVStep[3, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 2.5f;
        labObj.labRongQi.HVStep[4, 0] = 0.0025f * initMeshScale;
        labObj.labRongQi.HVStep[4, 1] = 4f;
        labObj.labRongQi.HVStep[5, 0] = 0.003f * initMeshScale;
        labObj.labRongQi.HVStep[5, 1] = 5f;
        labObj.labRongQi.HVStep[6, 0] = 0.0035925f * initMeshScale;
        labObj.labRongQi.HVStep[6, 1] = 7.525f;
        labObj.labRongQi.HVStep[7, 0] = 0.025f * initMeshScale;
        labObj.labRongQi.HVStep[7, 1] = 100f;

        // Five rows whose first column falls 30, 24, 18, 12, 6 as the second rises 0.02 to 0.1 in
        // steps of 0.02; the third column is 0 in every row.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 30;
        labObj.labRongQi.QDStep[0, 1] = 0.02f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 24;
        labObj.labRongQi.QDStep[1, 1] = 0.04f;
        labObj.labRongQi.QDStep[1, 2] = 0f;
        labObj.labRongQi.QDStep[2, 0] = 18;
        labObj.labRongQi.QDStep[2, 1] = 0.06f;
        labObj.labRongQi.QDStep[2, 2] = 0f;
        labObj.labRongQi.QDStep[3, 0] = 12;
        labObj.labRongQi.QDStep[3, 1] = 0.08f;
        labObj.labRongQi.QDStep[3, 2] = 0f;
        labObj.labRongQi.QDStep[4, 0] = 6;
        labObj.labRongQi.QDStep[4, 1] = 0.1f;
        labObj.labRongQi.QDStep[4, 2] = 0f;

        labObj.chemContainer.fMaxV = 1.6e-05f;
        labObj.chemContainer.fMaxSolidV = 8e-06f;
        // Called after fMaxV and fMaxSolidV are set, so the gas setup sees the final capacities.
        LabRongQi.initGasDX(labObj.chemContainer);

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Registering the smoke system lets the scene track it; LateUpdate corrects it every
        // frame.
        Lab3D.psWorlds.Add(psSmoke_P2O5);

        // Running Update once here applies position, mass and burning state before the first
        // rendered frame.
        Update();
    }

    void LateUpdate()
    {
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_P2O5);
    }

    void Update()
    {
        int idx;
        float sum, posFire, molO;
        LabObjectChem itemChem;
        string lastParentName;
        Rigidbody rb;

        // Following Dot again each frame overrides any physics movement before the container is
        // redrawn.
        transform.position = Dot.transform.position;
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        labObj.labRongQi.DealQingDao(labObj, 0f);//初始化清道(入容器)，和调整清道(已入容器)
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from scratch each frame: Rigidbody mass, plus all_zhi_liang scaled by
        // 0.001, minus all_fuli, plus the masses of linked objects.
        labObj.mass = 0;
        rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy lby in labObj.linkedBys)
        {
            LabObject itemLab;
            itemLab = Lab3D.FindLabObjectByGuid(lby.linkByGuid);
            // While the mouse is in state 1, linked objects on the HandFree layer are held and add
            // no weight.
            if (Lab3D.mouseState == 1 && itemLab.gmeObj.layer == LayerMask.NameToLayer("HandFree"))
            {
                continue;
            }
            labObj.mass += itemLab.mass;
        }

        // Above 40 degrees with a positive MolA amount, the heating type is set to 3; the fire is
        // started only when the type was 0, so Play is not called again on a fire already burning.
        if (labObj.chemContainer.wendu > 40)
        {
            idx = labObj.chemContainer.GetYPIndex("MolA");
            if (idx != -1 && labObj.chemContainer.yp_mol[idx] > 0)
            {
                if (labObj.chemContainer.iHeatingType == 0)
                {
                    psFire_P.Play();
                }
                labObj.chemContainer.iHeatingType = 3;
            }
        }

        if (labObj.chemContainer.GetYPIndex("MolA") != -1)
        {
            lastParentName = labObj.parentName;
            // Uses the point of the In child to find the container it sits in; posFire > 0 means
            // the point is above that container's liquid, otherwise it counts as submerged.
            itemChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out posFire);

            if (itemChem != null)
            {
                labObj.parentName = itemChem.name;
                //记录所在的容器（部分反应，如电解水需要）
                labObj.chemContainer.parentLabObj = itemChem;
                labObj.chemContainer.isInParentLiquid = !(posFire > 0f);
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }

            // Moving into, out of or between containers asks the container to redo its automatic
            // reactions.
            if (lastParentName != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            // sum is the Cu amount divided by the enclosing container's total gas, or 0 when that
            // total is below 1e-10. When it is under 0.21, this object's own container gets 0.21
            // times that gas total added as Cu.
            if (itemChem != null)
            {
                molO = 0f;
                idx = itemChem.chemContainer.GetYPIndex(Chemistry.mlMolNames.Cu);
                if (idx != -1)
                {
                    molO = itemChem.chemContainer.yp_mol[idx];
                }
                if (itemChem.chemContainer.all_qiti_mol < 1e-10)
                {
                    sum = 0f;
                }
                else
                {
                    sum = molO / itemChem.chemContainer.all_qiti_mol;
                }
                if (!labObj.chemContainer.isMiFeng && sum < 0.21f)
                {
                    labObj.chemContainer.AddYP(Chemistry.mlMolNames.Cu, 0.21f * itemChem.chemContainer.all_qiti_mol);
                }
            }
            else
            {
                // Outside any container, sum starts at 0.21 so nothing is added unless a Cu entry
                // exists and its share of this container's gas is lower.
                sum = 0.21f;
                idx = labObj.chemContainer.GetYPIndex(Chemistry.mlMolNames.Cu);
                if (idx != -1)
                {
                    molO = labObj.chemContainer.yp_mol[idx];
                    sum = molO / labObj.chemContainer.all_qiti_mol;
                }
                if (!labObj.chemContainer.isMiFeng && sum < 0.21f)
                {
                    labObj.chemContainer.AddYP(Chemistry.mlMolNames.Cu, 0.21f * labObj.chemContainer.all_qiti_mol);
                }
            }

            // The burning intensity follows sum, e.g. 0.3 turns the light on and sets the smoke
            // rate to 75, 0.1 turns the light off at rate 30, and 0.03 puts the flame out.
            if (labObj.chemContainer.iHeatingType == 3)
            {
                labObj.chemContainer.wendu = 500f;
                if (itemChem != null)
                {
                    if (sum > 0.22f)
                    {
                        gmePointLight.GetComponent<Light>().enabled = true;
                        // The first time through the smoke is only started; its rate is set on
                        // later frames while it plays.
                        if (psSmoke_P2O5.isPlaying)
                        {
                            ParticleSystem.EmissionModule emission = psSmoke_P2O5.emission;
                            emission.enabled = true;
                            emission.type = ParticleSystemEmissionType.Time;
                            emission.rate = new ParticleSystem.MinMaxCurve(75f);
                        }
                        else
                        {
                            psSmoke_P2O5.Play();
                        }
                    }
                    else if (sum > 0.05f)
                    {
                        gmePointLight.GetComponent<Light>().enabled = false;
                        ParticleSystem.EmissionModule emission = psSmoke_P2O5.emission;
                        emission.enabled = true;
                        emission.type = ParticleSystemEmissionType.Time;
                        emission.rate = new ParticleSystem.MinMaxCurve(30f);
                    }
                    else
                    {
                        labObj.chemContainer.iHeatingType = 0;
                        gmePointLight.GetComponent<Light>().enabled = false;
                        psFire_P.Stop();
                        psSmoke_P2O5.Stop();
                    }
                }
            }

            // This sits inside the MolA check, so the index is valid. Once MolA is used up,
            // burning continues at fanYingSpeed 10 while MolB remains, and stops when MolB is gone
            // or absent.
            if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("MolA")] > 0))
            {
                if (labObj.chemContainer.GetYPIndex("MolB") != -1)
                {
                    labObj.chemContainer.fanYingSpeed = 10f;
                    if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("MolB")] <= 0)
                    {
                        labObj.chemContainer.iHeatingType = 0;
                        gmePointLight.GetComponent<Light>().enabled = false;
                        psFire_P.Stop();
                    }
                }
                else
                {
                    labObj.chemContainer.iHeatingType = 0;
                    gmePointLight.GetComponent<Light>().enabled = false;
                    psFire_P.Stop();
                }
            }

            if (gmePointLight.GetComponent<Light>().enabled)
            {
                // A random intensity between 0.5 and 1 each frame gives the light a flicker.
                gmePointLight.GetComponent<Light>().intensity = Random.Range(0.5f, 1f);
            }
        }

        // This also runs when no MolA entry exists: while the heating type is 3 the temperature is
        // held at 500 and, if fcs has entries, 0.0001 Cu is added every frame.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            labObj.chemContainer.wendu = 500f;
            if (labObj.chemContainer.fcs.Count > 0)
            {
                labObj.chemContainer.AddYP(Chemistry.mlMolNames.Cu, 0.0001f);
            }
        }

        // While held or pouring, physics is paused with gravity off and velocity zeroed so it
        // cannot drift from the hand or pour point.
        if ((gameObject.layer == LayerMask.NameToLayer("HandFree") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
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
            // When released, the settings from Awake come back and horizontal speed is cleared, so
            // only vertical motion remains.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The heating type is tied to the fire: if the flame particles stopped for any reason,
        // burning state resets to 0.
        if (!psFire_P.isPlaying)
        {
            labObj.chemContainer.iHeatingType = 0;
        }

        // Link data is refreshed before UpdateLinkTos and snapping, then again after clamping, so
        // linked objects read the final position of this frame.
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
    }

    //更新连接到其他对象的属性（如坐标）
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty o2p in labObj.linkToPropertys)
        {
            o2p.position = labObj.gmeObj.transform.position;
        }
    }

    //修正位置或姿态
    public void UpdateTransFormForLink()
    {
        // Held objects are skipped entirely, so links never pull against the hand.
        if (gameObject.layer == LayerMask.NameToLayer("HandFree") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo lto in labObj.linkedTos)
        {
            // Non-rigid links make the body kinematic and place it at the link's position plus the
            // stored offset, overriding physics.
            if (lto.linkType != "LinkedByRigid")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lto.linkByProperty.position + lto.relativePosition;
                continue;
            }
            // Rigid links only copy the Z coordinate of the linked object, and only when on the
            // HandFree layer or when this is the single link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandFree") || labObj.linkedTos.Count == 1)
            {
                GameObject go = Lab3D.FindLabObjectByGuid(lto.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
            }
        }
    }


}
