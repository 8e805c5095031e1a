/*
 * Drives one container lab object. Awake picks a capacity (fml) and a type from the GameObject's
 * name prefix, renames the object with a running Lab3D number, finds its child meshes and particle
 * systems, and registers a LabObjectChem in Lab3D.labObjs. Start fills labObj.labRongQi's step
 * tables and geometry, all scaled from the body's local scale and fml, and wires up the particle
 * systems. Each Update sends contents to a matching parent container, sets menu states, holds the
 * tilt angle, redraws contents and effects, runs the timed shake and toggles link properties.
 * LateUpdate passes each particle system's local position to LabRongQi.PSXiuZheng.
 */
using System;
using UnityEngine;

public partial class _ShiGuan_L : MonoBehaviour {
    /// <summary>
    /// Child found in Awake. Its local scale is the reference for initMeshScaleX/Y, and its
    /// renderer's shadow mode is switched every Update.
    /// </summary>
    GameObject gmeBody;
    /// <summary>
    /// Pivot instance created from Resources when shaking starts and destroyed when it ends.
    /// </summary>
    GameObject gmeShake;
    //=== Liquid ===
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Body x scale divided by 0.024, so an x scale of 0.024 gives 1 and 0.048 gives 2. It
    /// multiplies every horizontal size set in Start.
    /// </summary>
    float initMeshScaleX;
    /// <summary>
    /// Body y scale divided by 0.02146. It multiplies the heights set in Start.
    /// </summary>
    float initMeshScaleY;
    /// <summary>
    /// fml divided by 98.125, so 50.24 gives about 0.512. It scales the volume entries of HVStep
    /// and QDStep.
    /// </summary>
    float initmlScale;
    //===Gas ===
    GameObject gmeGasMesh;
    //=== Solid ===
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by one prefix plus the index 0 to 9, then handed to DrawAll by reference.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    //=== Ps ===
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Public, so it is assigned outside this class. It is stopped in Start and whenever the
    /// container is sealed (isMiFeng).
    /// </summary>
    public ParticleSystem psParticleSteam;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    //===
    LabObjectChem labObj;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake() {
        // Children are looked up by name prefix. Start and Update use the results without null
        // checks.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        // The name prefix chooses mlType and fml. Branches are tested in order, so the first match
        // wins. Each branch appends the current Lab3D.ObjNameNO to the new name and then
        // increments it: with ObjNameNO 7 the name ends in 7 and the counter becomes 8. If no
        // prefix matches, the name is kept, mlType stays null and fml stays 0.
        if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
            fml = 6.28f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47296) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47326))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356);
            fml = 10.85f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47370) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47400))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432);
            fml = 21.2f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47448) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47480))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
            fml = 36.6f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47528) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105422))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
            fml = 50.24f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(105454) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47560))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592);
            fml = 50.24f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47608) + (Lab3D.ObjNameNO++);
        } else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47640))) {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672);
            fml = 98.125f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47688) + (Lab3D.ObjNameNO++);
        }
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // Must come after the gmeBody lookup, which it reads.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Must follow the name branch, which sets fml. With no match, fml is 0, so every volume
        // scaled by initmlScale becomes 0.
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        gmeSolidMeshKeLi = new GameObject[10];
        // Each lookup appends the loop index to the same prefix string.
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO - 1 is the number just used in the rename, so showName and name share a suffix
        // whenever a prefix matched.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the chemistry container can reach its owning record.
        labObj.chemContainer.labObj = labObj;
        // A second dispatch on mlType picks the prefab name and type. Every branch sets halfR to
        // 0.03. An unmatched mlType logs an error and leaves halfR at 0.
        if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
            halfR = 0.03f;
        } else if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
            halfR = 0.03f;
        } else if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
            halfR = 0.03f;
        } else if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
            halfR = 0.03f;
        } else if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
            halfR = 0.03f;
        } else if (JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672) == mlType) {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
            halfR = 0.03f;
        } else {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
        }
        // Pose snapshot that Start reapplies to the transform.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Mass is copied from the Rigidbody if one is attached, otherwise it is 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        } else {
            labObj.mass = 1;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Bounds are the Lab3D desktop box inset by halfR on x and z only, while y keeps the
        // desktop values. For example, desktopMin.x of -0.5 with halfR 0.03 gives -0.47.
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
        // intDates[0] is the tilt angle held in Update. It starts at 0, and Update acts only on 0,
        // -45 or -95.
        labObj.intDates.Add(0);
        // From here on, Lab3D can find this object, for example through FindLabObjectByGameObject.
        Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start() {
        psParticleSteam.Stop();
        //HRStepInit
        {
            // Ten HRStep rows. Column 0 holds heights rising from 0 to 0.1991·initMeshScaleY.
            // Column 1 holds the same 0.0113·initMeshScaleX in every row.
            labObj.labRongQi.HRCount = 10;
            labObj.labRongQi.degStep = 3;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
            for (int i = 0; i < labObj.labRongQi.HRCount; i++) {
                labObj.labRongQi.HRStep[i, 1] = 0.0113f * initMeshScaleX;
            }
            labObj.labRongQi.HRStep[0, 0] = 0f * initMeshScaleY;
            labObj.labRongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
            labObj.labRongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
            labObj.labRongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
            labObj.labRongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
            labObj.labRongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
            labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
            labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
            labObj.labRongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
            labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        }
        //===
        labObj.labRongQi.CreatInitMesh(true, true, true);
        //HVStepInit
        {
            // Two points map height to volume: height 0 gives 0, and height 0.198·initMeshScaleY
            // gives 98·initmlScale. With fml 98.125 the top volume is 98; with fml 6.28 it is
            // about 6.27.
            labObj.labRongQi.HVCount = 2;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
            labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScaleY;
            labObj.labRongQi.HVStep[0, 1] = 0f;
            labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
            labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;
        }
        //QDStepInit
        {
            // Six rows of [angle, volume, 0]. Angles fall from 90 to 30 while volumes rise from 0
            // to 98·initmlScale, the same top as HVStep.
            labObj.labRongQi.QDCount = 6;
            labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
            labObj.labRongQi.QDStep[0, 0] = 90f;
            labObj.labRongQi.QDStep[0, 1] = 0f;
            labObj.labRongQi.QDStep[0, 2] = 0f;
            labObj.labRongQi.QDStep[1, 0] = 85f;
            labObj.labRongQi.QDStep[1, 1] = 30f * initmlScale;
            labObj.labRongQi.QDStep[1, 2] = 0f;
            labObj.labRongQi.QDStep[2, 0] = 80f;
            labObj.labRongQi.QDStep[2, 1] = 60f * initmlScale;
            labObj.labRongQi.QDStep[2, 2] = 0f;
            labObj.labRongQi.QDStep[3, 0] = 75f;
            labObj.labRongQi.QDStep[3, 1] = 80f * initmlScale;
            labObj.labRongQi.QDStep[3, 2] = 0f;
            labObj.labRongQi.QDStep[4, 0] = 70f;
            labObj.labRongQi.QDStep[4, 1] = 90f * initmlScale;
            labObj.labRongQi.QDStep[4, 2] = 0f;
            labObj.labRongQi.QDStep[5, 0] = 30f;
            labObj.labRongQi.QDStep[5, 1] = 98f * initmlScale;
            labObj.labRongQi.QDStep[5, 2] = 0f;
        }
        //QDSolidStepInit
        {
            // Three rows of [angle, offset] symmetric about zero: -95.1 with
            // 0.0115·initMeshScaleX, 0 with 0, and 95.1 with -0.0115·initMeshScaleX.
            labObj.labRongQi.QDSolidCount = 3;
            labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
            labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
            labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
            labObj.labRongQi.QDSolidStep[1, 0] = 0f;
            labObj.labRongQi.QDSolidStep[1, 1] = 0f;
            labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
            labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;
        }
        //===
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // The top HVStep volume times 1e-6. With fml 98.125 this is 98 × 1e-6 = 9.8e-5. It must
        // come after HVStep is built.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount-1, 1]*0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);
        //===
        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);
        // Each particle system is stored with its emission and shape modules and then stopped, so
        // no effect plays until something restarts it.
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
        //===
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Runs one Update right away, so drawing, menu states and links are set before the first
        // frame.
        Update();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate() {
        // Runs after every Update each frame. Each call passes a particle system, its child's
        // local position and a mode of 0, 0, 1 or 2.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }
    /// <summary>
    /// Capacity chosen in Awake from the name prefix, or 0 if no prefix matched.
    /// </summary>
    float fml;
    /// <summary>
    /// Set to 0.03 for every known mlType. It insets the position bounds.
    /// </summary>
    float halfR;
    /// <summary>
    /// Also read in Update, where its first two characters are parsed as a number to place the
    /// shake pivot.
    /// </summary>
    string mlType;
    //========================================================================
    float startTimeZD;
    /// <summary>
    /// True while gmeShake exists. It keeps the shake setup from running again mid-shake.
    /// </summary>
    bool isShaking;
    Vector3 backupPosition, backupeulerAngles; // pose kept while shaking
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update() {
        // If the root above this object is a LabObjectChem whose name has a given prefix and whose
        // labRongQi.isQingDao is set, all liquid volume (all_yeti_tiji) is sent to that root's
        // container. This happens on every frame that holds any liquid.
        GameObject root = Lab3D.GetRootGameObjectFormChild(gameObject, 1);
        if (root != null) {
            LabObjectChem to = Lab3D.FindLabObjectByGameObject(root) as LabObjectChem;
            if (to != null && to.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)) && to.labRongQi.isQingDao && labObj.chemContainer.all_yeti_tiji > 0) {
                LabRongQi.SendYaoPin(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29132), labObj.chemContainer, to.chemContainer, labObj.chemContainer.all_yeti_tiji);
            }
        }
        //==
        if (labObj.isMenuEnable && labObj.isMenuAutoControl) {
            if (labObj.labMenu.iMenuState[0] != -1) {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                // A single link is allowed only if its linkType equals one fixed string. Two or
                // more links always block.
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            // Entry 1 is on exactly while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1) {
                if (labObj.labRongQi.isDaoZhi || labObj.labRongQi.isQingDao) {
                    labObj.labMenu.iMenuState[1] = 1;
                } else {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            // Entry 2 depends only on linkedTos, not on the sealed or tilt flags.
            if (labObj.labMenu.iMenuState[2] != -1) {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1) {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }
        //==
        if (labObj.labRongQi.isQingDao) {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180;
        } else if (!labObj.labRongQi.isZhenDang) {
            bool isNeedFix = false;
            if (labObj.intDates[0] == 0) {
                isNeedFix = Mathf.Abs(labObj.labRongQi.forceDeg) > 1;
            } else if (labObj.intDates[0] == -45) {
                isNeedFix = Mathf.Abs(labObj.labRongQi.forceDeg - (-45)) > 1;
            } else if (labObj.intDates[0] == -95) {
                isNeedFix = Mathf.Abs(labObj.labRongQi.forceDeg - (-95)) > 1;
            }
            if (isNeedFix) {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                //FixTransform
                {
                    Vector3 pos;
                    // Rotates the object about a world point halfway up qingDaoPoint.y to undo its
                    // z angle. It then sets rotation to identity, which also clears x and y
                    // rotation.
                    pos = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2, 0);
                    Vector3 worldP = this.gameObject.transform.TransformPoint(pos);
                    labObj.gmeObj.transform.RotateAround(worldP, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                    labObj.gmeObj.transform.rotation = Quaternion.identity;
                }
            }
        }
        // While held at -95 with nothing linked by, the liquid is emptied every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95 && labObj.linkedBys.Count == 0) {
            labObj.chemContainer.ClearLiquid();
        }
        //==
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // Steam is drawn only while the container is unsealed.
        if (!labObj.chemContainer.isMiFeng) {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        } else {
            psParticleSteam.Stop();
        }
        labObj.labRongQi.DealYiChu(labObj);
        //==
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482))) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        } else {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        if (Lab3D.isAlwaysShowShadow) {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        //==
        if (labObj.labRongQi.isZhenDang && !isShaking) {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)))) {
                backupPosition = this.gameObject.transform.position;
                backupeulerAngles = this.gameObject.transform.eulerAngles;
                Vector3 posAdd = new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                Vector3 pos = this.gameObject.transform.position + posAdd;
                gmeShake = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), pos, Quaternion.identity) as GameObject;
                this.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            } else {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }
        if (isShaking) {
            // After lifeTimeZD seconds, the saved pose is restored, the pivot is destroyed and the
            // flag is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD) {
                isShaking = false;
                this.gameObject.transform.position = backupPosition;
                this.gameObject.transform.eulerAngles = backupeulerAngles;
                Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            } else {
                // Each frame the object is parented to the pivot and the pivot's z angle is set.
                // Local rotation is then zeroed and the object unparented, so it keeps the pivot's
                // world rotation and swings around it.
                this.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD) {
                    // Values above 180 are negated, so 200 becomes -200.
                    if (labObj.labRongQi.currentRadZD > 180) {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    // boolZD true means the angle is rising by speedZD per second. Reaching
                    // maxRadZD flips the direction and steps down in the same frame; minRadZD
                    // flips it back.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD) {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                } else {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD) {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    } else {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                this.gameObject.transform.parent = null;
            }
        }
        //==
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang) {
            foreach(var st in labObj.linkByPropertys) {
                st.isEnable = false;
            }
            foreach(var st in labObj.linkToPropertys) {
                if (st.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)) {
                    st.isEnable = false;
                }
            }
        } else {
            foreach(var st in labObj.linkByPropertys) {
                st.isEnable = true;
            }
            foreach(var st in labObj.linkToPropertys) {
                st.isEnable = true;
            }
        }
        // Applied after every transform change made this frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }
}
