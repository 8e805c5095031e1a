/*
 * Sets up and runs one test tube object in the 3D chemistry lab. Awake reads the tube size from
 * the object's name prefix, renames the object with a running number, and registers a
 * LabObjectChem with movement limits bounded by the desk in Lab3D.labObjs. Start fills the
 * labRongQi shape, volume and pouring tables, scaled to the body's size, then builds the mesh,
 * wires up the particle systems and runs Update once. Each Update copies tilt state from a holder
 * the tube sits in, recomputes menu states, snaps or forces the tilt, redraws the contents and
 * drives a timed shake through a temporary pivot object. LateUpdate then adjusts the particle
 * systems against the final pose of the frame.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public partial class _ShiGuan_T : MonoBehaviour
{
    private GameObject gmeBody;//瓶子人部分
    /// <summary>
    /// 增加摇晃时添加的父节点
    /// </summary>
    private GameObject gmeShake;

    /// <summary>
    /// Passed by ref to labRongQi.DrawAll every frame, together with the gas and solid objects
    /// below.
    /// </summary>
    private GameObject gmeLiquidMesh;

    /// <summary>
    /// Ratio of the body's local X scale to 0.024. A body scaled at 0.024 gives 1 and one at 0.048
    /// gives 2. Every radius-like entry in the labRongQi tables is multiplied by it.
    /// </summary>
    private float initMeshScaleX;
    /// <summary>
    /// Ratio of the body's local Y scale to 0.02146. Every height-like entry in the labRongQi
    /// tables is multiplied by it.
    /// </summary>
    private float initMeshScaleY;

    /// <summary>
    /// fml divided by 98.125. A "108试管" tube gets 1, and a "102试管" tube gets 6.28 / 98.125 = 0.064.
    /// It scales the volume columns of HVStep and QDStep.
    /// </summary>
    private float initmlScale;

    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;

    //3XRS_FenMo (粉末单独显示)
    private GameObject gmeSolidMeshFenMo;
    //试管中的可裂的固体块
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;//烧杯打开时的蒸汽

    private GameObject gmePSFennerelDianTypeA;  // 沉淀类型 A 粒子系统
    private GameObject gmePSFennerelDianTypeB;  // 沉淀类型 B 粒子系统

    LabObjectChem labObj;
    /// <summary>
    /// Two-digit code "01".."06" taken from the name prefix, or null when no prefix matched. It
    /// selects the prefab and type in Awake and sets the shake pivot height in Update.
    /// </summary>
    string mlType;
    float fml;

    // 根据瓶子的大小确定限制后的运动的位置
    float halfR = 0;

    // 开始摇晃的时间
    float startTimeZD;

    /// <summary>
    /// True from the frame the shake pivot is created until lifeTimeZD has passed. While true, the
    /// tube is re-parented to gmeShake every frame.
    /// </summary>
    bool isShaking = false;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking

    /// <summary>
    /// Finds the child objects by name prefix and derives the size settings. It then builds and
    /// registers the LabObjectChem, which Start and Update rely on, so Awake must run first.
    /// </summary>
    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "801BZ");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "601jq");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "601jqT");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDianA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "FennerelDianB");

        // Prefixes "105试管" and "106试管" both map to code "04" with the same fml. Each branch
        // appends the current ObjNameNO and then increments it, so each tube gets a distinct
        // number.
        if (gameObject.name.StartsWith("102试管"))
        {
            mlType = "01";
            fml = 6.28f;
            gameObject.name = "102试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("103试管"))
        {
            mlType = "02";
            fml = 10.85f;
            gameObject.name = "103试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("104试管"))
        {
            mlType = "03";
            fml = 21.2f;
            gameObject.name = "104试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("105试管"))
        {
            mlType = "04";
            fml = 36.6f;
            gameObject.name = "105试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("106试管"))
        {
            mlType = "04";
            fml = 36.6f;
            gameObject.name = "106试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("107试管"))
        {
            mlType = "05";
            fml = 50.24f;
            gameObject.name = "107试管" + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith("108试管"))
        {
            mlType = "06";
            fml = 98.125f;
            gameObject.name = "108试管" + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "GasMesh");

        // Both factors read gmeBody, so a child starting with "801BZ" must exist before this line.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "3XRS");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "3XRS_FenMo");
        // Fills slots 0..9 from children named with the prefix "10XHRSJ" followed by the index.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "10XHRSJ" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Uses ObjNameNO - 1 because the post-increment above has already advanced the counter.
        // After a matched branch, this is the same number that was appended to the name.
        labObj.showName = "3DModel" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        // Back-link so the chemistry container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        if (mlType == null)
        {
            Debug.LogError("物体名称错误！！！！！！！！！！！");
        }
        else if (mlType == "01")
        {
            labObj.prefabName = "prefab/3DTools/102试管";
            labObj.type = "试管01";
            halfR = 0.03f;
        }
        else if (mlType == "02")
        {
            labObj.prefabName = "prefab/3DTools/103试管";
            labObj.type = "试管02";
            halfR = 0.03f;
        }
        else if (mlType == "03")
        {
            labObj.prefabName = "prefab/3DTools/104试管";
            labObj.type = "试管03";
            halfR = 0.03f;
        }
        else if (mlType == "04")
        {
            labObj.prefabName = "prefab/3DTools/105试管";
            labObj.type = "试管04";
            halfR = 0.03f;
        }
        else if (mlType == "05")
        {
            labObj.prefabName = "prefab/3DTools/107试管";
            labObj.type = "试管05";
            halfR = 0.03f;
        }
        else if (mlType == "06")
        {
            labObj.prefabName = "prefab/3DTools/108试管";
            labObj.type = "试管06";
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError("物体名称错误！！！！！！！！！！！");
        }

        // Start re-applies this initial pose, so any transform changes made between Awake and
        // Start are discarded.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        // Takes the mass from the Rigidbody when one is present, otherwise falls back to 1.
        Rigidbody lab_rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (lab_rigidbody != null)
        {
            labObj.mass = lab_rigidbody.mass;
        }
        else
        {
            labObj.mass = 1;
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Insets the X and Z bounds of the desktop by halfR. With halfR 0.03, the centre stays
        // 0.03 inside each X/Z edge, while Y uses the desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;

        labObj.limitMinAngleVelocity = Vector3.zero;

        // intDates[0] holds the target tilt and starts at 0. Update overwrites it from a holder
        // and compares it against 0, -45 and -95.
        labObj.intDates.Add(0);

        // Registering here lets Lab3D.FindLabObjectByGameObject resolve this tube, for example
        // when another object's Update looks it up as a holder.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Fills the labRongQi tables that depend on the scale factors computed in Awake, creates the
    /// mesh, and connects the particle systems. It ends by running Update once so the first frame
    /// is already drawn.
    /// </summary>
    void Start()
    {
        psParticleSteam.Stop();

        // Each HRStep row pairs column 0, scaled by the vertical factor, with column 1, scaled by
        // the horizontal factor. Column 0 rises from 0.002 to 0.1991 across the rows.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
        labObj.labRongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
        labObj.labRongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
        labObj.labRongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
        labObj.labRongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
        labObj.labRongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
        labObj.labRongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;

        // Must come after HRStep is filled, because the mesh is built from that table.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows: column 0 heights scaled vertically, column 1 values from 0 up to 98 scaled by
        // initmlScale.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows of angle, scaled value and 0. Angles fall from 90 to 30 while the middle column
        // rises from 0 to 98 × initmlScale.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85f;
        labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80f;
        labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75f;
        labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70f;
        labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30f;
        labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Three rows with angles mirrored about 0 and offsets of opposite sign, scaled
        // horizontally.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Update uses half of this point's y as the pivot height when it snaps the tube back to a
        // forced tilt.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;

        // Takes the last HVStep volume times 0.000001. For a "108试管" tube that is 98 × 1 ×
        // 0.000001 = 9.8e-5. For "102试管" it is 98 × 0.064 × 0.000001 ≈ 6.27e-6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);

        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // Caches the emission and shape modules of each particle system and stops it, so no
        // bubbles or FennerelDian particles play until the draw calls turn them on.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Rebuilds the rotation from identity plus eulerAngles0 instead of keeping the current
        // rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody false, so this branch runs only if it is set true before Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Clamps the restored pose and velocity to the limits set up in Awake.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        Update();
    }

    /// <summary>
    /// Runs once per frame, in this order: sync tilt from a holder, update the menus, resolve the
    /// tilt, clear or draw the contents, set shadows, drive the shake, set link enables, and clamp.
    /// Start also calls it directly.
    /// </summary>
    void Update()
    {
        // When the tube is held by another registered lab object, that holder's isForceDeg,
        // intDates[0] and isReDrawAll replace this tube's values. The holder therefore decides the
        // tilt.
        GameObject rootObj = Lab3D.GetRootGameObjectFormChild(gameObject, 1);
        if (rootObj != null)
        {
            LabObjectChem labObjBys = Lab3D.FindLabObjectByGameObject(rootObj) as LabObjectChem;
            if (labObjBys != null)
            {
                labObj.labRongQi.isForceDeg = labObjBys.labRongQi.isForceDeg;
                labObj.intDates[0] = labObjBys.intDates[0];
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                labObj.labRongQi.isReDrawAll = labObjBys.labRongQi.isReDrawAll;

                // While a holder whose name starts with "试管夹" is in isQingDao and this tube has
                // liquid, all of this tube's liquid volume is sent to the holder's container via
                // SendYaoPin with "倒液".
                if (labObjBys.name.StartsWith("试管夹") &&
                    labObjBys.labRongQi.isQingDao &&
                    labObj.chemContainer.all_yeti_tiji > 0)
                {
                    LabRongQi.SendYaoPin("倒液", labObj.chemContainer, labObjBys.chemContainer, labObj.chemContainer.all_yeti_tiji);
                }
            }
        }

        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // A value of -1 leaves an entry untouched. Otherwise entry 0 becomes 1 only if the
            // tube is not sealed, not in isQingDao or isDaoZhi, has no linkedBys, and has either
            // no linkedTos or a single one with an empty linkType.
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                else if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "")
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            // Entry 1 is 1 only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            // Entry 2 follows the same linkedTos rule as entry 0 and ignores the other conditions.
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                else if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != "")
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While pouring, the tilt is fixed at 180 and forcing is switched off.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Snaps back only when intDates[0] is exactly 0, -45 or -95 and forceDeg differs from
            // it by more than 1 degree. For example, forceDeg left at 180 after pouring, with
            // intDates[0] 0, triggers it. Any other intDates value never does.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1) ||
                (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg + 45) > 1) ||
                (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg + 95) > 1))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];

                // RotateAround undoes the Z angle about a point halfway up qingDaoPoint.y, which
                // shifts the position as if the tube turned about its middle. The rotation is then
                // reset to identity, which also drops any X/Y angle.
                Vector3 localPoint = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
                Vector3 rotatePoint = gameObject.transform.TransformPoint(localPoint);
                labObj.gmeObj.transform.RotateAround(rotatePoint, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
            }
        }

        // At a forced tilt of -95 with nothing holding the tube, the liquid is cleared on every
        // such frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);

        // A sealed container always stops the steam; otherwise DrawZhengQi decides.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }

        labObj.labRongQi.DealYiChu(labObj);

        // Shadows are on when shadows are globally forced or the object is on the "Shadow" layer,
        // and off in every other case.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer("Shadow"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // A shake request starts only when the tube is free: no linkedBys, and either no linkedTos
        // or a single one with an empty linkType. Otherwise the request is cancelled in the same
        // frame.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0 &&
                (labObj.linkedTos.Count == 0 ||
                 (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;

                // The pivot sits above the tube by the numeric code × 0.0075. Code "01" gives
                // 0.0075, and code "06" gives 0.045.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load("prefab/Shake/shake"), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;

                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // When lifeTimeZD seconds have passed, the saved pose is restored, the pivot is
            // destroyed and isZhenDang is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Re-parenting every frame is needed because the tube is detached again at the end
                // of this branch.
                gameObject.transform.parent = gmeShake.transform;

                if (labObj.labRongQi.boolZD)
                {
                    // A currentRadZD value above 180 is negated, for example 190 becomes -190,
                    // before the swing continues.
                    if (labObj.labRongQi.currentRadZD > 180)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }

                    // boolZD gives the swing direction. The angle moves by speedZD per second
                    // toward maxRadZD or minRadZD and reverses on reaching either limit.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                        gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                    }
                }

                // A zero local rotation makes the tube's world rotation equal to the pivot's.
                // Assigning a null parent then keeps that world pose, so the tube ends the frame
                // detached but tilted.
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // During pouring or shaking, every linkBy is disabled, as is every linkTo with a non-empty
        // linkType. Otherwise all of them are re-enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != "")
                {
                    linkTo.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                linkTo.isEnable = true;
            }
        }

        // Clamps again after the tilt and shake may have moved the tube this frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    /// <summary>
    /// Runs after every Update, so PSXiuZheng sees the final pose of the frame. The bubble systems
    /// pass mode 0 and the two FennerelDian systems pass 1 and 2.
    /// </summary>
    void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);

        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
}
