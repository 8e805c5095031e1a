/*
 * Sets up and runs one lab vessel in the 3D lab scene. Awake picks one of six size variants from
 * the object's name. It fills a LabObjectChem record with limits, link points and a ten-entry
 * menu, then adds it to Lab3D.labObjs. Start gives the record's LabRongQi its height–radius
 * profile, volume and tilt tables and particle systems, then runs Update once. Each Update
 * recomputes sealing, menu states and tilt, redraws the contents, runs a timed shake, and re-snaps
 * the vessel to whatever it is linked to. Trigger callbacks seat the vessel at a fixed tilt inside
 * another object, and LateUpdate keeps it there while also sizing and clamping a particle system
 * driven by the amount of one species.
 */
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_zenvano_057_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// backupPosition and backupeulerAngles hold the pose saved when a shake starts, which is put
    /// back when the shake ends. offset is the vessel's position relative to the object it was
    /// seated in by OnTriggerStay, and LateUpdate reapplies it every frame.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles, offset;
    private GameObject gmeBody;
    private GameObject linkToCenter;
    private GameObject linkByCenterShiGuanKou;
    private GameObject hitPoint;
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body scale divided by the reference scale (0.024 on x, 0.02146 on y), so every profile
    /// distance in Start scales with the model; a body x scale of 0.048 gives 2.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// Capacity relative to the largest variant, fml / 98.125. The largest variant gives 1, and the
    /// 6.28 variant gives 0.064.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten granular solid meshes, found in Awake by a fixed prefix followed by the digit 0–9.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    private string mlType;
    private float fml;
    /// <summary>
    /// Half-width used to inset the desktop position limits on x and z, so the vessel stays fully
    /// on the desk; every known variant sets 0.03.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time at which the current shake began. It is compared against lifeTimeZD to end the
    /// shake.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True from the frame a shake pivot is created until it is destroyed. It keeps the start
    /// branch from running twice.
    /// </summary>
    private bool isShaking;
    private ParticleSystem ps;
    private ParticleSystem.ShapeModule myShape;
    /// <summary>
    /// isQingDao as seen on the previous LateUpdate. A change clears the particles and switches
    /// between the two particle sizes.
    /// </summary>
    private bool lastState;
    /// <summary>
    /// Set when seated in another object by OnTriggerStay. It is cleared only in Update, when the
    /// vessel is picked up with the mouse.
    /// </summary>
    private bool isInShaoBei;
    private GameObject gmeShaoBei;
    private float timer;
    private Color color;
    /// <summary>
    /// Index of a species in chemContainer, or -1 when absent. Refreshed every LateUpdate and also
    /// read by PSXiuZheng.
    /// </summary>
    private int indexCuOH;
    private int indexCuO;
    /// <summary>
    /// Moles represented by one particle: 1e-05 upright, 1e-06 while isQingDao. LateUpdate divides
    /// by it before reassigning it, so each count uses the value from the previous frame.
    /// </summary>
    private float size;
    /// <summary>
    /// Liquid volume recorded the last time it rose by more than 0.1. A rise past that triggers a
    /// partial particle reset in PSXiuZheng.
    /// </summary>
    private float lastV;
    private bool isReDrawPS;

    private void Awake()
    {
        // All child lookups match by name prefix and return the first match, so the prefab's child
        // names must keep these prefixes.
        ps = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(110330)).GetComponent<ParticleSystem>();
        myShape = ps.shape;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47230));

        // The prefab name decides the variant. Each branch sets a type key and a capacity, then
        // renames the object with the running counter Lab3D.ObjNameNO, which is post-incremented
        // so the next vessel gets the next number. A name matching none of the six prefixes leaves
        // mlType null, fml 0 and the name unchanged.
        if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
            fml = 6.28f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47296) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47326)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356);
            fml = 10.85f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47370) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47400)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432);
            fml = 21.2f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47448) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47480)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
            fml = 36.6f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47528) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47560)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592);
            fml = 50.24f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47608) + Lab3D.ObjNameNO++;
        }
        else if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47640)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672);
            fml = 98.125f;
            gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47688) + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // These ratios must be taken before Start, because Start scales every profile value by
        // them.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // For example, 21.2 / 98.125 ≈ 0.216, so every volume entry in Start becomes about a fifth
        // of the largest variant's.
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // Fills all ten slots; a child missing from the prefab leaves whatever the lookup returns
        // in that slot.
        for (int index = 0; index < 10; index++)
        {
            gmeSolidMeshKeLi[index] = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + index);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // Subtracting one reuses the number that was just post-incremented into the object's name,
        // so the display name and the object name share a number.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the chemistry container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        // The second variant switch sets the prefab name, type and halfR. With no match it only
        // logs an error, leaving halfR at 0 and the prefab name and type unset.
        string type = mlType;
        if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
            halfR = 0.03f;
        }
        else if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
            halfR = 0.03f;
        }
        else if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
            halfR = 0.03f;
        }
        else if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
            halfR = 0.03f;
        }
        else if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
            halfR = 0.03f;
        }
        else if (type == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
        }

        // Snapshot of the spawn pose. Start reapplies it, so pose changes made between Awake and
        // Start are discarded.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.mass = body.mass;
        }
        else
        {
            labObj.mass = 1f;
        }
        // Limit types 2 clamp position between limitMinPosition and limitMaxPosition. The box is
        // the desktop, shrunk by halfR on x and z but not on y.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
        // Rotation is limited on x and y against the zero minimum, while z is left free, so the
        // vessel can only tilt about z.
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity = Vector3.zero;

        // Two link-by points share the mouth child's name and accept one link each. They differ
        // only by link type, and both accept partners within ±0.02 on x and z and −0.05..0.03 on
        // y.
        Lab3D.LinkByProperty linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18522);
        linkBy.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);

        linkBy = new Lab3D.LinkByProperty();
        linkBy.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48238);
        linkBy.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkBy.maxLinkCount = 1;
        linkBy.rangeMin.x = -0.02f;
        linkBy.rangeMax.x = 0.02f;
        linkBy.rangeMin.y = -0.05f;
        linkBy.rangeMax.y = 0.03f;
        linkBy.rangeMin.z = -0.02f;
        linkBy.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkBy);

        // Link-to point 0: attach by the linkToCenter child. Its vertical tolerance grows with the
        // variant, from ±0.04 up to ±0.1. Update disables it whenever the target tilt is neither 0
        // nor 180.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        // rangeMin/rangeMax and the underscored copies are always set to the same values.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkTo.rangeMin.y = -0.1f;
            linkTo.rangeMax.y = 0.1f;
            linkTo._rangeMin.y = -0.1f;
            linkTo._rangeMax.y = 0.1f;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        // Link-to point 1 has the same geometry and per-variant ranges as point 0 but a different
        // link type.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo.position = gameObject.transform.position;
        linkTo.yRevType = 2;
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkTo.rangeMin.y = -0.04f;
            linkTo.rangeMax.y = 0.04f;
            linkTo._rangeMin.y = -0.04f;
            linkTo._rangeMax.y = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkTo.rangeMin.y = -0.048f;
            linkTo.rangeMax.y = 0.048f;
            linkTo._rangeMin.y = -0.048f;
            linkTo._rangeMax.y = 0.048f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkTo.rangeMin.y = -0.06f;
            linkTo.rangeMax.y = 0.06f;
            linkTo._rangeMin.y = -0.06f;
            linkTo._rangeMax.y = 0.06f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkTo.rangeMin.y = -0.072f;
            linkTo.rangeMax.y = 0.072f;
            linkTo._rangeMin.y = -0.072f;
            linkTo._rangeMax.y = 0.072f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkTo.rangeMin.y = -0.08f;
            linkTo.rangeMax.y = 0.08f;
            linkTo._rangeMin.y = -0.08f;
            linkTo._rangeMax.y = 0.08f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkTo.rangeMin.y = -0.1f;
            linkTo.rangeMax.y = 0.1f;
            linkTo._rangeMin.y = -0.1f;
            linkTo._rangeMax.y = 0.1f;
        }
        linkTo.ryRevType = 1;
        linkTo.ry = 0f;
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        // Link-to point 2 is placed at the root's own position, so UpdateTransFormForLink snaps
        // the root straight onto the partner with no child offset. It is the only link checked
        // without a trigger collider.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkTo.position = gameObject.transform.position;
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0f, 0f, 0f);
        linkTo.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkTo);

        // Link-to point 3 has the same anchor name as point 2 but is positioned at hitPoint, so
        // snapping subtracts the hitPoint offset.
        linkTo = new Lab3D.LinkToProperty();
        linkTo.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280);
        linkTo.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkTo.position = gameObject.transform.position;
        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;
        linkTo.rangeMin = new Vector3(0f, 0f, 0f);
        linkTo.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838));
        // intDates[0] holds the requested tilt in degrees about z. Update acts on 0, −45, −95 and
        // 180; OnTriggerStay sets −30.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu anchor scales with model width; initMeshScaleX = 2 gives (60, 60, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        labObj.labMenu.iCount = 10;
        labObj.labMenu.strMenu = new string[10];
        labObj.labMenu.iMenuState = new int[10];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        // Entries with state −1 are skipped by the auto-update in Update, so entries 3, 7 and 8
        // keep their initial states. Entries 5 and 6 are recomputed only once something sets them
        // away from −1.
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
        labObj.labMenu.iMenuState[5] = -1;
        labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
        labObj.labMenu.iMenuState[6] = -1;
        labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
        labObj.labMenu.iMenuState[7] = -1;
        labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48766);
        labObj.labMenu.iMenuState[8] = -1;
        labObj.labMenu.strMenu[9] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30442);
        labObj.labMenu.iMenuState[9] = 2;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        // Registering here, in Awake, makes the object visible to Lab3D lookups such as
        // FindLabObjectByGuid before any Start runs.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // The steam effect starts stopped. Update restarts it through DrawZhengQi only while the
        // vessel is not sealed.
        psParticleSteam.Stop();

        // HRStep rows are [height, radius] pairs of the inner profile, rising from the bottom.
        // PSXiuZheng interpolates radius linearly between rows. At scale 1, row 0 is height 0.002
        // with radius 0.0031, and the last row, at height 0.1991, ends the profile with radius
        // 0.0113.
        LabRongQi rongQi = labObj.labRongQi;
        rongQi.HRCount = 10;
        rongQi.degStep = 3f;
        rongQi.HRStep = new float[rongQi.HRCount, 2];
        rongQi.HRStep[0, 0] = 0.002f * initMeshScaleY;
        rongQi.HRStep[0, 1] = 0.0031f * initMeshScaleX;
        rongQi.HRStep[1, 0] = 0.003f * initMeshScaleY;
        rongQi.HRStep[1, 1] = 0.0062f * initMeshScaleX;
        rongQi.HRStep[2, 0] = 0.004f * initMeshScaleY;
        rongQi.HRStep[2, 1] = 0.0075f * initMeshScaleX;
        rongQi.HRStep[3, 0] = 0.005f * initMeshScaleY;
        rongQi.HRStep[3, 1] = 0.0085f * initMeshScaleX;
        rongQi.HRStep[4, 0] = 0.006f * initMeshScaleY;
        rongQi.HRStep[4, 1] = 0.00935f * initMeshScaleX;
        rongQi.HRStep[5, 0] = 0.007f * initMeshScaleY;
        rongQi.HRStep[5, 1] = 0.01f * initMeshScaleX;
        rongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        rongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        rongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        rongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        rongQi.HRStep[8, 0] = 0.01f * initMeshScaleY;
        rongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        rongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        rongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;
        // The initial mesh is built from HRStep, so HRCount and HRStep must be fully filled before
        // this call.
        rongQi.CreatInitMesh(true, true, true);

        // Two [height, volume] rows map fill height to volume linearly. For the 6.28 variant, the
        // top row pairs 0.198 × initMeshScaleY with 98 × 0.064 = 6.272.
        rongQi.HVCount = 2;
        rongQi.HVStep = new float[rongQi.HVCount, 2];
        rongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        rongQi.HVStep[0, 1] = 0f;
        rongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        rongQi.HVStep[1, 1] = 98f * initmlScale;

        // QDStep rows pair a tilt angle with a volume scaled by initmlScale. For the largest
        // variant, the 80° row holds 60 and the 30° row holds 98. The third column is always 0.
        rongQi.QDCount = 6;
        rongQi.QDStep = new float[rongQi.QDCount, 3];
        rongQi.QDStep[0, 0] = 90f;
        rongQi.QDStep[0, 1] = 0f;
        rongQi.QDStep[0, 2] = 0f;
        rongQi.QDStep[1, 0] = 85f;
        rongQi.QDStep[1, 1] = 30f * initmlScale;
        rongQi.QDStep[1, 2] = 0f;
        rongQi.QDStep[2, 0] = 80f;
        rongQi.QDStep[2, 1] = 60f * initmlScale;
        rongQi.QDStep[2, 2] = 0f;
        rongQi.QDStep[3, 0] = 75f;
        rongQi.QDStep[3, 1] = 80f * initmlScale;
        rongQi.QDStep[3, 2] = 0f;
        rongQi.QDStep[4, 0] = 70f;
        rongQi.QDStep[4, 1] = 90f * initmlScale;
        rongQi.QDStep[4, 2] = 0f;
        rongQi.QDStep[5, 0] = 30f;
        rongQi.QDStep[5, 1] = 98f * initmlScale;
        rongQi.QDStep[5, 2] = 0f;

        // Three [angle, offset] rows for solids, symmetric about 0: −95.1° pairs with +0.0115 ×
        // scale and +95.1° with −0.0115 × scale.
        rongQi.QDSolidCount = 3;
        rongQi.QDSolidStep = new float[rongQi.QDSolidCount, 2];
        rongQi.QDSolidStep[0, 0] = -95.1f;
        rongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        rongQi.QDSolidStep[1, 0] = 0f;
        rongQi.QDSolidStep[1, 1] = 0f;
        rongQi.QDSolidStep[2, 0] = 95.1f;
        rongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Pouring point at the rim, on the negative-x side. Update also uses its height halved as
        // the tilt pivot.
        rongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        rongQi.yBottomQD = 0.002f * initMeshScaleY;
        rongQi.maxHeightQD = 0.25f * initMeshScaleX;
        rongQi.SQXb2 = 0.2f;
        rongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScaleY, 0f);
        rongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * initMeshScaleY, 0f);
        rongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // Maximum volume is the last HVStep volume times 1e-06, so capacity follows the same
        // scaling; the largest variant gives 98e-06.
        labObj.chemContainer.fMaxV = rongQi.HVStep[rongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        rongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        rongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        rongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        rongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);

        // Each particle system's emission and shape modules are cached on the LabRongQi. All four
        // systems are stopped until the drawing code starts them.
        rongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        rongQi.emSolidQiPao = rongQi.psSolidQiPao.emission;
        rongQi.shapeSolidQiPao = rongQi.psSolidQiPao.shape;
        rongQi.psSolidQiPao.Stop();
        rongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        rongQi.emLiquidQiPao = rongQi.psLiquidQiPao.emission;
        rongQi.shapeLiquidQiPao = rongQi.psLiquidQiPao.shape;
        rongQi.psLiquidQiPao.Stop();
        rongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        rongQi.emFennerelDianTypeA = rongQi.psFennerelDianTypeA.emission;
        rongQi.shapeFennerelDianTypeA = rongQi.psFennerelDianTypeA.shape;
        rongQi.psFennerelDianTypeA.Stop();
        rongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        rongQi.emFennerelDianTypeB = rongQi.psFennerelDianTypeB.emission;
        rongQi.shapeFennerelDianTypeB = rongQi.psFennerelDianTypeB.shape;
        rongQi.psFennerelDianTypeB.Stop();

        // Rebuilds the pose from the Awake snapshot: identity, then Rotate by the saved Euler
        // angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one full frame of logic right away, so meshes and links are correct before the
        // first regular Update.
        Update();
    }

    /// <summary>
    /// Any collider on the matching layer is appended, even if already present. OnTriggerExit
    /// removes only the first matching entry.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Seats the vessel inside an object whose root has a given name prefix. This is skipped when
    /// the vessel already has two link-tos or is being dragged with the mouse.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        GameObject root = Lab3D.GetRootGameObjectFormChild(other.gameObject, 1);
        if (!root.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
        {
            return;
        }
        if (labObj.linkedTos.Count >= 2)
        {
            return;
        }
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            return;
        }
        Vector3 angles = transform.localEulerAngles;
        // localEulerAngles reports −28.5° as 331.5°, so this test returns early once the seating
        // tilt below has been applied.
        if (angles.z == 331.5)
        {
            return;
        }
        isInShaoBei = true;
        // Fixed placement relative to the root, with a tilt of −28.5° about z. Rendering is forced
        // to the same angle, intDates[0] = −30 is recorded, and the collider becomes a trigger.
        transform.position = root.transform.position + new Vector3(-0.019f, 0.0031f, 0f);
        transform.localEulerAngles = new Vector3(0f, 0f, -28.5f);
        labObj.labRongQi.forceDeg = -28.5f;
        // −30 is not one of the targets Update corrects toward, so Update does not rotate the
        // vessel away from this seated tilt.
        labObj.intDates[0] = -30;
        labObj.labRongQi.isForceDeg = true;
        labObj.labRongQi.isReDrawAll = true;
        transform.GetComponent<Collider>().isTrigger = true;
        // The offset is taken after snapping, so LateUpdate keeps this exact placement as the
        // other object moves.
        offset = transform.position - other.transform.position;
        gmeShaoBei = other.gameObject;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            for (int index = 0; index < labObj.gmeLinkByColliders.Count; index++)
            {
                if (labObj.gmeLinkByColliders[index] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(index);
                    break;
                }
            }
        }
        // Leaving an object with that name prefix restores upright state: zero tilt, intDates[0] =
        // 0, forced redraw at 0°, and a solid collider again.
        if (other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)))
        {
            transform.localEulerAngles = new Vector3(0f, 0f, 0f);
            labObj.intDates[0] = 0;
            labObj.labRongQi.forceDeg = 0f;
            labObj.labRongQi.isForceDeg = true;
            labObj.labRongQi.isReDrawAll = true;
            transform.GetComponent<Collider>().isTrigger = false;
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update, so following the seating object here overrides any
    /// physics or link movement from this frame.
    /// </summary>
    private void LateUpdate()
    {
        if (isInShaoBei)
        {
            transform.position = gmeShaoBei.transform.position + offset;
        }
        // Bubble particles get only the basic correction: type 0, via the static LabRongQi
        // version.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        indexCuOH = labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(128686));
        indexCuO = labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(128172));
        // The remaining work applies only when the species at indexCuOH is present. With no
        // liquid, the particles are cleared instead.
        if (indexCuOH == -1)
        {
            return;
        }
        if (labObj.labRongQi.liquidV <= 0f)
        {
            ps.Clear();
            return;
        }
        ps.startColor = new Color(0f, 0.49411765f, 1f);
        // Switching between upright and tipped clears all particles, because the two states use
        // different particle sizes and shapes.
        if (labObj.labRongQi.isQingDao != lastState)
        {
            lastState = labObj.labRongQi.isQingDao;
            ps.Clear();
        }
        // Count = moles / size. For example, 2e-04 mol at size 1e-05 gives 20 particles; tipped,
        // at 1e-06, it gives 200.
        int particleCount = (int)(labObj.chemContainer.yp_mol[indexCuOH] / size);
        if (lastState)
        {
            ps.startSize = 0.0005f;
            size = 1e-06f;
            myShape.scale = new Vector3(0.015f, 0.015f, 0.12f - ps.startSize);
        }
        else
        {
            ps.startSize = 0.005f;
            size = 1e-05f;
            // Upright, the shape's depth is twice the emitter height. With the emitter at half the
            // cut-plane height, that spans from the bottom to the liquid surface.
            myShape.scale = new Vector3(0.015f, 0.015f, ps.transform.localPosition.y * 2f);
        }
        // When the second species is present, it adds two particles per size unit: 2e-04 and 1e-05
        // mol at 1e-05 give 20 + 2 = 22. The tint timer then advances.
        if (indexCuO != -1 && labObj.chemContainer.yp_mol[indexCuO] > 0f)
        {
            particleCount = (int)(labObj.chemContainer.yp_mol[indexCuOH] / size + labObj.chemContainer.yp_mol[indexCuO] / size * 2f);
            timer += Time.deltaTime;
            // Color.Lerp clamps its fraction, so the tint reaches the second color after 3
            // accumulated seconds and stays there.
            color = Color.Lerp(new Color(0f, 0.49411765f, 1f), new Color(0.5882353f, 0.078431375f, 0f), timer / 3f);
        }
        ps.maxParticles = particleCount;
        ps.Play();
        Vector3 localPosition = ps.transform.localPosition;
        // Keeps the emitter at half the liquid cut-plane height. The instance PSXiuZheng with type
        // 1 then clamps each particle inside the liquid.
        ps.transform.localPosition = new Vector3(localPosition.x, labObj.labRongQi.cutPlanePosition.y * 0.5f, localPosition.z);
        PSXiuZheng(ps, labObj, ps.transform.localPosition, 1);
    }

    private void Update()
    {
        // Sealing is recomputed each frame from the linked-by objects. One name prefix seals only
        // when its object has links of its own and sits within 0.001 of the mouth, and that case
        // ends the scan; the other prefix always seals.
        labObj.chemContainer.isMiFeng = false;
        for (int index = 0; index < labObj.linkedBys.Count; index++)
        {
            LabObject linked = Lab3D.FindLabObjectByGuid(labObj.linkedBys[index].linkByGuid);
            if (linked.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && linked.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linked.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (linked.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354)))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Link point 0 is usable only upright (0) or at 180.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states are rebuilt from scratch each frame. Each entry not marked −1 starts enabled
        // (1 or 2) and is set to 0 by any blocking condition, so the last matching condition wins
        // only in the sense that any match disables.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            // Entry 0 is blocked by sealing, tipping, isDaoZhi, any linked-by, more than one
            // link-to, or a single link-to of a type other than the freely allowed one.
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
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[5] != -1)
            {
                labObj.labMenu.iMenuState[5] = 2;
                // Entry 5 is blocked when the target tilt is already 0, and entry 6 below when it
                // is already −45.
                if (labObj.intDates[0] == 0)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.labMenu.iMenuState[5] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[6] != -1)
            {
                labObj.labMenu.iMenuState[6] = 2;
                if (labObj.intDates[0] == -45)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
                if (labObj.linkedTos.Count == 2 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.labMenu.iMenuState[6] = 0;
                }
            }
            // Entry 1 is enabled only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }

        // While tipped, drawing uses a fixed 180° without forcing. Otherwise, unless shaking, the
        // body is turned toward the target tilt.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            int targetDeg = labObj.intDates[0];
            float forceDeg = labObj.labRongQi.forceDeg;
            // Only the four listed targets are corrected, with 1° tolerance. For example, target
            // −45 with forceDeg 0 differs by 45 and triggers a rotation.
            if ((targetDeg == 0 && Mathf.Abs(forceDeg) > 1f)
                || (targetDeg == -45 && Mathf.Abs(forceDeg - -45f) > 1f)
                || (targetDeg == -95 && Mathf.Abs(forceDeg - -95f) > 1f)
                || (targetDeg == 180 && Mathf.Abs(forceDeg - 180f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is at half the pouring-point height on the local axis. The vessel is
                // unrotated about it, set to identity, then rotated by the target, so the middle
                // stays put.
                Vector3 center = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 pivot = gameObject.transform.TransformPoint(center);
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At a −95° tilt, with nothing linked into the mouth and not tipped, the liquid is emptied
        // every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }
        // Drawing comes after the tilt update so meshes use this frame's angle. DealQingDao and
        // DealYiChu follow.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        // While dragged on the matching layer, the vessel floats: seating is released, gravity is
        // off and velocity is zeroed. Otherwise the stored flags are restored and only vertical
        // velocity is kept, so it cannot slide sideways.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (body != null)
            {
                isInShaoBei = false;
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (body != null)
        {
            body.useGravity = labObj.isUseGravity;
            body.isKinematic = labObj.isKinematic;
            body.WakeUp();
            body.velocity = new Vector3(0f, body.velocity.y, 0f);
        }

        // Shadows are cast when always-on is set or while the object is on the matching layer, and
        // are off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            // A shake may start only with nothing linked in and at most one link-to of the freely
            // allowed type. Otherwise the request is cancelled, and a message is shown when the
            // first linked-by has the named prefix.
            bool canShake = labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648)));
            if (canShake)
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The shake pivot is placed above the vessel by the number in mlType's first two
                // characters times 0.0075. float.Parse throws if they are not numeric.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), shakePosition, Quaternion.identity) as GameObject;
                gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
                if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354))
                {
                    WaringMessage._instance.ShowMessageTiShi(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118188));
                }
            }
        }

        // The shake runs for lifeTimeZD seconds from startTimeZD. Afterwards the saved pose is
        // restored and the pivot destroyed.
        if (isShaking)
        {
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                gameObject.transform.position = backupPosition;
                gameObject.transform.eulerAngles = backupeulerAngles;
                Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the vessel is parented to the pivot, the pivot's z angle is set,
                // local angles are zeroed, and the vessel is unparented. It keeps the world pose
                // from the swing without staying a child.
                gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // The angle swings between minRadZD and maxRadZD at speedZD per second,
                    // reversing at each end. At speed 100 and deltaTime 0.02, each step is 2.
                    // Values above 180 are negated first.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                {
                    labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                }
                else
                {
                    labObj.labRongQi.boolZD = true;
                    labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                }
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                gameObject.transform.parent = null;
            }
        }

        // While tipped or shaking, every link point is disabled except link-tos of the freely
        // allowed type. Otherwise all are re-enabled, with point 0 again limited to 0 or 180.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                if (linkTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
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
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // Link positions are refreshed, links resolved, the body snapped to its partners, and
        // limits applied. Positions are refreshed again so they match the final transform.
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
        if (linkByCenterShiGuanKou != null)
        {
            // Both link-by points sit at the mouth child, so they move with it under any tilt.
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        // Link-to points 0, 1 and 4 sit at linkToCenter, point 2 at the root and point 3 at
        // hitPoint. The indices follow the order the points were added.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// While dragged, links do not move the vessel, so the mouse keeps control.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any other link type makes the body kinematic and places it so the matching anchor
            // lands on the partner's link point plus the stored relative offset. The root,
            // hitPoint or linkToCenter offset is removed in world space, using TransformVector so
            // it respects the current rotation and scale.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280))
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(hitPoint.transform.localPosition);
                    Vector3 targetAngles = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.eulerAngles;
                    // The partner's rotation is copied only when z differs by more than 1°, which
                    // avoids resetting small differences every frame.
                    if (Mathf.Abs(targetAngles.z - transform.eulerAngles.z) > 1f)
                    {
                        labObj.gmeObj.transform.eulerAngles = targetAngles;
                    }
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                LabObject linked = Lab3D.FindLabObjectByGuid(linkedTo.guid);
                if (linked != null)
                {
                    GameObject target = linked.gmeObj;
                    Vector3 position = labObj.gmeObj.transform.position;
                    labObj.gmeObj.transform.position = new Vector3(position.x, position.y, target.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Corrects live particles in place. They are read, adjusted and written back with
    /// SetParticles. Type 0 only shrinks oversize particles. Type 1 also resets lifetimes, tints,
    /// and clamps each particle below the tilted surface, above the floor and inside the profile
    /// radius.
    /// </summary>
    public void PSXiuZheng(ParticleSystem ps, LabObjectChem labObj, Vector3 localPosition, int iType)
    {
        if (ps == null)
        {
            return;
        }
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);
        float rad;
        // The tilt angle comes from forceDeg while forcing and otherwise from oldQingDaoDeg, so
        // the clamp follows the angle the mesh is drawn at.
        if (labObj.labRongQi.isForceDeg)
        {
            rad = labObj.labRongQi.forceDeg * Mathf.Deg2Rad;
        }
        else
        {
            rad = labObj.labRongQi.oldQingDaoDeg * Mathf.Deg2Rad;
        }
        // lastV moves only when volume rises by more than 0.1. A rise marks half the particles for
        // respawn, and drops leave lastV unchanged.
        if (labObj.chemContainer.all_yeti_tiji - lastV > 0.1f)
        {
            isReDrawPS = true;
            lastV = labObj.chemContainer.all_yeti_tiji;
        }

        for (int e = 0; e < count; e++)
        {
            // Particle z is treated as the vessel's vertical axis and x as horizontal, both
            // shifted by the emitter's local position into vessel space.
            float height = particles[e].position.z + localPosition.y;
            float horizontal = particles[e].position.x + localPosition.x;
            float particleSize = particles[e].GetCurrentSize(ps);
            // Particles taller than the liquid depth shrink by 20% per call until they fit.
            if (particleSize > labObj.labRongQi.liquidHeight)
            {
                particles[e].startSize *= 0.8f;
            }
            if (iType != 1)
            {
                continue;
            }
            if (isReDrawPS && e < count / 2)
            {
                particles[e].remainingLifetime = 0f;
            }
            // Lifetimes in (0.8, 1.2] are pinned to 1. A particle that decays from 1 to 0.98 is
            // reset the next frame, so it stays alive indefinitely.
            if (particles[e].remainingLifetime <= 1.2f && particles[e].remainingLifetime > 0.8f)
            {
                particles[e].remainingLifetime = 1f;
            }
            if (indexCuO != -1 && labObj.chemContainer.yp_mol[indexCuO] > 0f)
            {
                // The first 2 × moles / 1e-06 particles take the lerped tint, and the rest the
                // base color. For example, 5e-06 mol tints the first 10.
                if (e < (int)(labObj.chemContainer.yp_mol[indexCuO] / 1e-06f * 2f))
                {
                    particles[e].startColor = (Color32)color;
                }
                else
                {
                    particles[e].startColor = (Color32)new Color(0f, 0.49411765f, 1f);
                }
            }

            // The particle top and the cut plane are projected onto the tilted vertical. With rad
            // 0, height 0.05, size 0.005 and cut plane 0.05, the top is 0.0525, so the overflow of
            // 0.0025 pulls the height to 0.0475.
            float top = horizontal * Mathf.Sin(rad) + height * Mathf.Cos(rad) + particleSize / 2f;
            float cutPlane = labObj.labRongQi.cutPlanePosition.y * Mathf.Cos(rad) + labObj.labRongQi.cutPlanePosition.x * Mathf.Sin(rad);
            if (top > cutPlane)
            {
                float overflow = top - cutPlane;
                height -= overflow * Mathf.Cos(rad);
                horizontal -= overflow * Mathf.Sin(rad);
                particles[e].position = new Vector3(horizontal - localPosition.x, particles[e].position.y, height - localPosition.y);
            }
            // Keeps the particle's bottom at or above the first profile height.
            if (height - particleSize / 2f < labObj.labRongQi.HRStep[0, 0])
            {
                height = labObj.labRongQi.HRStep[0, 0] + particleSize / 2f;
                particles[e].position = new Vector3(particles[e].position.x, particles[e].position.y, height - localPosition.y);
            }

            // The radial clamp uses the profile band containing the height. Heights outside
            // HRStep's first-to-last range are not clamped radially.
            float distanceSquared = horizontal * horizontal + particles[e].position.y * particles[e].position.y;
            float angle = Math3D.XYToRad(horizontal, particles[e].position.y);
            for (int y = 0; y < labObj.labRongQi.HRCount - 1; y++)
            {
                if (height >= labObj.labRongQi.HRStep[y, 0] && height < labObj.labRongQi.HRStep[y + 1, 0])
                {
                    // Linear interpolation within the band. At scale 1, height 0.0025 is halfway
                    // through band 0, giving 0.0031 + 0.5 × 0.0031 = 0.00465.
                    float radius = labObj.labRongQi.HRStep[y, 1] + (1f - (labObj.labRongQi.HRStep[y + 1, 0] - height) / (labObj.labRongQi.HRStep[y + 1, 0] - labObj.labRongQi.HRStep[y, 0])) * (labObj.labRongQi.HRStep[y + 1, 1] - labObj.labRongQi.HRStep[y, 1]);
                    if (particleSize > radius * 0.95f)
                    {
                        particles[e].startSize = radius * 0.2f;
                    }
                    // The particle center must stay within radius minus its size. Outside that, it
                    // is moved onto that circle at the same angle.
                    float limit = radius - particleSize;
                    if (distanceSquared > limit * limit)
                    {
                        particles[e].position = new Vector3(limit * Mathf.Cos(angle) - localPosition.x, limit * Mathf.Sin(angle), particles[e].position.z);
                    }
                    break;
                }
            }
        }

        ps.SetParticles(particles, count);
        // Types 1 and 2 reset the container's psLeftTime to 0.78.
        if (iType == 1 || iType == 2)
        {
            labObj.chemContainer.psLeftTime = 0.78f;
        }
        // The respawn flag lasts only one call.
        isReDrawPS = false;
    }
}
