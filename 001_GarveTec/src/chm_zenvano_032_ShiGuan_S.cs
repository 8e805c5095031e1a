/*
 * Sets up and runs one interactive lab container object. Awake picks a size variant from the
 * GameObject's name prefix and renames the object using the shared Lab3D.ObjNameNO counter. It
 * then registers a LabObjectChem in Lab3D.labObjs with movement limits, link points and a ten-item
 * menu. Start fills labRongQi's geometry, volume and pour tables, scaled by the body's size
 * factors, then caches the particle systems, restores the saved pose and calls Update once by
 * hand. Each Update derives sealing, menu states, forced rotation, shaking and link enabling from
 * labObj's link lists and labRongQi flags, redraws the contents, then snaps to linked objects and
 * clamps position and velocity.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_zenvano_032_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, so a shake leaves no net
    /// change to position or rotation.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    private GameObject gmeBody;
    /// <summary>
    /// Child whose world position anchors link targets 0, 1 and 4; its local offset is subtracted
    /// when snapping to most link types.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Child that both link-by points follow; Update also measures the distance from it to decide
    /// whether the container is sealed.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Child whose world position feeds link target 3; its local offset is subtracted when snapping
    /// to a link of type key 48280.
    /// </summary>
    private GameObject hitPoint;

    /// <summary>
    /// Temporary parent instantiated for a shake, rotated each frame and destroyed after
    /// labRongQi.lifeTimeZD seconds.
    /// </summary>
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Width and height factors relative to a body scale of 0.024 by 0.02146; every geometry table
    /// in Start is multiplied by them. Example: a body localScale.x of 0.048 gives initMeshScaleX =
    /// 2, so every X value doubles.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten child objects found by one shared prefix with suffixes 0 to 9, passed by reference to
    /// labRongQi.DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    /// <summary>
    /// Not assigned in this class; it must reference a particle system before Start, which calls
    /// Stop on it.
    /// </summary>
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    /// <summary>
    /// Record registered in Lab3D.labObjs; the trigger, link, menu and draw code in this class all
    /// read and write it.
    /// </summary>
    private LabObjectChem labObj;
    /// <summary>
    /// Set in Awake from the name prefix; stays null when no prefix matches. Its first two
    /// characters are parsed as a number when a shake starts.
    /// </summary>
    private string mlType;
    /// <summary>
    /// Per-variant value chosen in Awake; divided by 98.125 into initmlScale, which scales the
    /// volume and pour tables.
    /// </summary>
    private float fml;
    private float initmlScale;
    /// <summary>
    /// Desktop limits are pulled in by this amount on X and Z; every variant in Awake sets 0.03.
    /// </summary>
    private float halfR = 0.03f;
    /// <summary>
    /// Time.time at the start of the current shake, compared with labRongQi.lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True from shake start until lifeTimeZD expires; it stops a second shake parent from being
    /// created while one exists.
    /// </summary>
    private bool isShaking;

    private void Awake()
    {
        // Children are found by name prefix; gmeBody must be found, because its scale feeds
        // initMeshScaleX and initMeshScaleY below.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));
        hitPoint = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47230));

        // The name prefix selects one of six variants, and the first match wins. Each branch
        // renames the object to a new prefix plus Lab3D.ObjNameNO and post-increments that shared
        // counter. If no prefix matches, the name is kept, mlType stays null and fml stays 0.
        if (gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
            fml = 6.28f;
            // Example: if ObjNameNO is 5, this object gets suffix 5 and the counter becomes 6;
            // showName below uses ObjNameNO - 1 to reuse 5.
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
        initMeshScaleX = gmeBody.transform.localScale.x / 0.0240f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        // Example: fml 6.28 gives initmlScale of about 0.064, and fml 98.125 gives 1. With no
        // matching prefix it is 0, so all volume and pour values built from it in Start become 0.
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }

        // Built once per object and added to Lab3D.labObjs as the last step of Awake.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        // ObjNameNO was already incremented by the rename above, so subtracting 1 repeats the
        // number in the new name.
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Back-reference so the chemistry container can reach its owning lab object.
        labObj.chemContainer.labObj = labObj;

        // This chain on mlType must stay in step with the name-prefix chain above. Each mlType
        // sets its own prefabName and type; an unknown mlType only logs an error and leaves both
        // unset.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
            halfR = 0.03f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
            labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
            halfR = 0.03f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
        }

        // Pose at Awake; Start writes it back to the transform before the first Update.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Mass mirrors the Rigidbody when there is one; without one it defaults to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }

        // All three position axes use limit type 2 with the desktop bounds below.
        // Lab3D.FixPosition receives labObj in Start and again at the end of every Update.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Example: desktopMin.x of -0.5 with halfR 0.03 gives a limit of -0.47, while Y keeps the
        // desk height unchanged. Update rebuilds this minimum every frame and raises Y by 0.085 in
        // one state.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        // X and Y rotation get limit type 1 with minimum 0, and Z gets type 0; rotation about Z is
        // set directly by the forced-angle and shake code in Update.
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

        // The two link-by points share one child name and one capture box: ±0.02 on X and Z, and
        // -0.05 to 0.03 on Y. Each accepts one link, and they differ only in linkType.
        // UpdateLinkByPropertys moves both to that child's position.
        Lab3D.LinkByProperty linkBy1 = new Lab3D.LinkByProperty();
        linkBy1.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18522);
        linkBy1.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkBy1.maxLinkCount = 1;
        linkBy1.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);
        linkBy1.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(linkBy1);

        Lab3D.LinkByProperty linkBy2 = new Lab3D.LinkByProperty();
        linkBy2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48238);
        linkBy2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkBy2.maxLinkCount = 1;
        linkBy2.rangeMin = new Vector3(-0.02f, -0.05f, -0.02f);
        linkBy2.rangeMax = new Vector3(0.02f, 0.03f, 0.02f);
        labObj.linkByPropertys.Add(linkBy2);

        // Vertical half-range for the two center link targets, growing with the variant from 0.04
        // to 0.1. A value of 0 (no match) leaves their default Y range untouched.
        float linkRangeY = 0f;
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkRangeY = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkRangeY = 0.048f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkRangeY = 0.06f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkRangeY = 0.072f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkRangeY = 0.08f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkRangeY = 0.1f;
        }

        // Targets 0 and 1 sit at linkToCenter and differ only in linkType; their Y range of
        // ±linkRangeY is written to both rangeMin/Max and _rangeMin/_rangeMax. Keep this order,
        // because UpdateLinkToPropertys and Update address targets by index.
        Lab3D.LinkToProperty linkTo0 = new Lab3D.LinkToProperty();
        linkTo0.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkTo0.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo0.position = gameObject.transform.position;
        linkTo0.yRevType = 2;
        if (linkRangeY > 0f)
        {
            linkTo0.rangeMin.y = -linkRangeY;
            linkTo0.rangeMax.y = linkRangeY;
            linkTo0._rangeMin.y = -linkRangeY;
            linkTo0._rangeMax.y = linkRangeY;
        }
        linkTo0.ryRevType = 1;
        linkTo0.ry = 0f;
        linkTo0.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo0);

        Lab3D.LinkToProperty linkTo1 = new Lab3D.LinkToProperty();
        linkTo1.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkTo1.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkTo1.position = gameObject.transform.position;
        linkTo1.yRevType = 2;
        if (linkRangeY > 0f)
        {
            linkTo1.rangeMin.y = -linkRangeY;
            linkTo1.rangeMax.y = linkRangeY;
            linkTo1._rangeMin.y = -linkRangeY;
            linkTo1._rangeMax.y = linkRangeY;
        }
        linkTo1.ryRevType = 1;
        linkTo1.ry = 0f;
        linkTo1.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo1);

        // Target 2 sits at the object origin and is the only one not checked through trigger
        // colliders. When linked through its type, UpdateTransFormForLink snaps without
        // subtracting any child offset.
        Lab3D.LinkToProperty linkTo2 = new Lab3D.LinkToProperty();
        linkTo2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        linkTo2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkTo2.position = gameObject.transform.position;
        linkTo2.xRevType = 1;
        linkTo2.yRevType = 1;
        linkTo2.zRevType = 1;
        linkTo2.rangeMin = new Vector3(0, 0, 0);
        linkTo2.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkTo2);

        // Target 3 follows hitPoint; when linked through its type, the object also copies the
        // partner's rotation.
        Lab3D.LinkToProperty linkTo3 = new Lab3D.LinkToProperty();
        linkTo3.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280);
        linkTo3.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkTo3.position = gameObject.transform.position;
        linkTo3.xRevType = 1;
        linkTo3.yRevType = 1;
        linkTo3.zRevType = 1;
        linkTo3.rangeMin = new Vector3(0, 0, 0);
        linkTo3.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkTo3);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838));

        // intDates[0] holds a requested Z angle read by Update and starts at 0. Values of 0 and
        // -45 force a rotation, and any value other than 0 or 180 disables link target 0.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        LabMenu labMenu = new LabMenu();
        labObj.labMenu = labMenu;
        // The menu anchor scales with the body width factor: 30 at reference scale, and 60 when
        // initMeshScaleX is 2.
        labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0);
        // iMenuState uses -1, 0 and 1. Items 0 to 3 start at 1 and are recomputed by Update when
        // menu auto control is on; items 4 to 9 start at -1 and are not changed in this class.
        labMenu.iCount = 10;
        labMenu.strMenu = new string[10];
        labMenu.iMenuState = new int[10];
        labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        labMenu.iMenuState[0] = 1;
        labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        labMenu.iMenuState[1] = 1;
        labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
        labMenu.iMenuState[2] = 1;
        labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(37656);
        labMenu.iMenuState[3] = 1;
        labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labMenu.iMenuState[4] = -1;
        labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
        labMenu.iMenuState[5] = -1;
        labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
        labMenu.iMenuState[6] = -1;
        labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
        labMenu.iMenuState[7] = -1;
        labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48766);
        labMenu.iMenuState[8] = -1;
        labMenu.strMenu[9] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labMenu.iMenuState[9] = -1;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);

        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // Steam runs only when Update hands it to DrawZhengQi on an unsealed container.
        psParticleSteam.Stop();

        // Ten rows. Column 0 scales with the height factor and grows from 0.002 to 0.010, then
        // jumps to 0.1991; column 1 scales with the width factor and grows from 0.0031 to 0.0113.
        // All rows are filled before CreatInitMesh is called.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3;//x度作为一个标准步骤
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
        labObj.labRongQi.HRStep[5, 1] = 0.0100f * initMeshScaleX;
        labObj.labRongQi.HRStep[6, 0] = 0.008f * initMeshScaleY;
        labObj.labRongQi.HRStep[6, 1] = 0.0106f * initMeshScaleX;
        labObj.labRongQi.HRStep[7, 0] = 0.009f * initMeshScaleY;
        labObj.labRongQi.HRStep[7, 1] = 0.0111f * initMeshScaleX;
        labObj.labRongQi.HRStep[8, 0] = 0.010f * initMeshScaleY;
        labObj.labRongQi.HRStep[8, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.HRStep[9, 0] = 0.1991f * initMeshScaleY;
        labObj.labRongQi.HRStep[9, 1] = 0.0113f * initMeshScaleX;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two volume rows: column 0 scales with height and column 1 with initmlScale, so the top
        // row reaches 98 × initmlScale. Example: 98 at initmlScale 1, about 6.27 at 0.064.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows of three. Column 0 is an angle falling from 90 to 30, column 1 a value rising
        // from 0 to 98 × initmlScale, and column 2 is always 0.
        labObj.labRongQi.QDCount = 6;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 85;
        labObj.labRongQi.QDStep[1, 1] = 30 * initmlScale;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 80;
        labObj.labRongQi.QDStep[2, 1] = 60 * initmlScale;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 75;
        labObj.labRongQi.QDStep[3, 1] = 80 * initmlScale;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70;
        labObj.labRongQi.QDStep[4, 1] = 90 * initmlScale;
        labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 30;
        labObj.labRongQi.QDStep[5, 1] = 98 * initmlScale;
        labObj.labRongQi.QDStep[5, 2] = 0;

        // Symmetric table: +95.1 pairs with +0.0115 width units and -95.1 with -0.0115, around a
        // middle row of zeros.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // These points are in the body-scaled local frame. Half of qingDaoPoint.y is also the
        // height of the rotation pivots Update uses to force angles.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.002f * initMeshScaleY, 0);//导管的 “轴” 的 最低位置
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1988f * initMeshScaleY, 0);//导管的 “轴” 的 最高位置
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;//导管的 “轴” 半径

        // Capacity is the last HVStep column-1 value times 1e-6; at initmlScale 1 that is 98 ×
        // 1e-6 = 9.8e-5. It is set before initGasDX receives the container, and OnTriggerEnter
        // multiplies it back by 1e6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1.0E-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0, 0.001f, 0);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0, 0.01f, 0);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0, 0.01f, 0);

        // For each particle system, the emission and shape modules are cached on labRongQi and the
        // system is stopped, so nothing emits at start.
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

        // Rebuilds the transform from the Awake values: rotation is reset to identity and turned
        // by eulerAngles0, then the Rigidbody gets labObj's gravity and kinematic flags.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the pose, sets link points and runs Update once directly, so the first frame
        // already has drawn contents and valid link positions.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Both link-by entries follow the same child; indices 0 and 1 must exist, as Awake adds them.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        if (linkByCenterShiGuanKou != null)
        {
            labObj.linkByPropertys[0].position = linkByCenterShiGuanKou.transform.position;
        }
        labObj.linkByPropertys[1].position = linkByCenterShiGuanKou.transform.position;
    }

    /// <summary>
    /// Indices follow the targets added in Awake: 0 and 1 take the center child, 2 the object
    /// origin and 3 hitPoint; index 4 also takes the center child.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = gameObject.transform.position;
        labObj.linkToPropertys[3].position = hitPoint.transform.position;
        labObj.linkToPropertys[4].position = linkToCenter.transform.position;
    }

    /// <summary>
    /// Moves this object onto whatever it is linked to. The method does nothing while the object is
    /// on the layer named by key 482 and Lab3D.mouseState is 1.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link other than type key 648 makes the body kinematic. The object is placed so
            // the matching anchor lands on the partner's link point plus relativePosition.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48280))
                {
                    // TransformVector turns hitPoint's local offset into a world offset, including
                    // rotation and scale, so hitPoint rather than the origin lands on the link
                    // point. The partner's rotation is copied only when the Z angles differ by
                    // more than 1 degree.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(hitPoint.transform.localPosition);
                    Vector3 targetEulerAngles = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.eulerAngles;
                    if (Mathf.Abs(targetEulerAngles.z - transform.eulerAngles.z) > 1f)
                    {
                        labObj.gmeObj.transform.eulerAngles = targetEulerAngles;
                    }
                }
                else
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else
            {
                // For a type key 648 link, only Z is copied from the partner. This happens only
                // when the object is on layer 482 or this is its only link, and is skipped if the
                // partner's guid finds nothing.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1) continue;
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinkOjb = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkOjb.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Colliders on the layer named by key 778 are recorded as link-by candidates; each enter adds
    /// one entry, and OnTriggerExit removes one.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
        // The collider named by key 35926 gives one of three warnings. With fewer than two links,
        // the first warning is shown. With two or more, a first link-by named by key 20354 takes
        // priority, and otherwise the fill check below decides.
        if (other.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35926))
        {
            if (labObj.linkedTos.Count >= 2)
            {
                if (labObj.linkedBys.Count > 0 && labObj.linkedBys[0].linkByNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354))
                {
                    WaringMessage._instance.ShowWarningMesssage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118132), 0, 2f);
                }
                else if (labObj.chemContainer.all_yeti_tiji / (labObj.chemContainer.fMaxV * 1e6) > 2.0 / 3.0)
                {
                    WaringMessage._instance.ShowWarningMesssage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118150), 1, 4f);
                }
            }
            else
            {
                WaringMessage._instance.ShowWarningMesssage(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118104), 1, 2f);
            }
        }
    }

    /// <summary>
    /// While the object stays in that same named collider with nothing linked by, AddYP is called
    /// for the species named by key 117742 with -deltaTime. That is -1 per second, about -0.0167
    /// per frame at 60 fps, and a hint is shown every frame. Nothing happens if the index is -1 or
    /// the amount is not positive.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.name == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(35926))
        {
            if (labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(117742)) != -1)
            {
                if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(117742))] > 0)
                {
                    if (labObj.linkedBys.Count < 1)
                    {
                        labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(117742), -1.0f * Time.deltaTime);
                        WaringMessage._instance.ShowMessageTiShi(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(118170));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Only the first matching entry is removed per exit, matching the single Add per enter.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            for (int i = 0; i < labObj.gmeLinkByColliders.Count; i++)
            {
                if (labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs after Update has moved the object. Each particle system is passed with its holder's
    /// local position and a mode index: 0 for both QiPao systems, and 1 and 2 for the two
    /// FennerelDian systems.
    /// </summary>
    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Per-frame order: limits, sealing, menu states, forced rotation, clearing species, link
    /// enabling, drawing, physics flags, shadows, shaking, then link refresh and clamping. Later
    /// steps read flags set earlier, so drawing and steam use this frame's isMiFeng.
    /// </summary>
    private void Update()
    {
        // The lower Y limit is raised by 0.085 while something is linked by and isDaoZhi is set;
        // otherwise the desk height is restored.
        if (labObj.linkedBys.Count > 0 && labObj.labRongQi.isDaoZhi)
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y + 0.085f, Lab3D.labScene.desktopMin.z + halfR);
        }
        else
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        }
        // On the layer named by key 482, the object is detached from any parent every frame.
        if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            labObj.gmeObj.transform.parent = null;
        }

        // isMiFeng is reset each frame and rebuilt from the link-by partners. A partner named with
        // prefix key 18452 seals only if it has its own link-by and lies within 0.001 of the link
        // child, and the loop stops at the first such partner. A partner with prefix key 20354
        // always seals.
        labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < labObj.linkedBys.Count; i++)
        {
            LabObject labObject = Lab3D.FindLabObjectByGuid(labObj.linkedBys[i].linkByGuid);
            if (labObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && labObject.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, labObject.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
            if (labObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20354)))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Any requested angle other than 0 or 180 disables link target 0.
        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu rules apply only when both menu flags are on. Item 0 is set to 1 and then drops to
        // 0 if any of these holds: sealed, isQingDao, isDaoZhi, linked by anything, more than one
        // link, or a single link not of type key 648.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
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
            // More than one link hides item 0 with -1, which also skips the block above on the
            // next frame. Once links drop to one or none, -1 is lifted back to 1 and the full
            // check runs again.
            if (labObj.linkedTos.Count > 1)
            {
                labObj.labMenu.iMenuState[0] = -1;
            }
            else if (labObj.labMenu.iMenuState[0] == -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
            }

            // Item 3 drops to 0 while isDaoZhi, or while linked other than by a single type key
            // 648 link.
            if (labObj.labMenu.iMenuState[3] != -1)
            {
                labObj.labMenu.iMenuState[3] = 1;
                if (labObj.labRongQi.isDaoZhi)
                {
                    if (labObj.labMenu.iMenuState[2] != -1)
                    {
                        labObj.labMenu.iMenuState[2] = 0;
                    }
                    labObj.labMenu.iMenuState[3] = 0;
                }
                if (labObj.linkedTos.Count > 1)
                {
                    labObj.labMenu.iMenuState[3] = 0;
                }
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    labObj.labMenu.iMenuState[3] = 0;
                }
            }

            // Item 1 is enabled only while isDaoZhi or isQingDao is set.
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }

            // Item 2 follows the same link rule as items 0 and 3.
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

        // isQingDao releases the forced angle (isForceDeg false) but keeps forceDeg at 180. No
        // angle is forced while isZhenDang is set.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // isDaoZhi turns the object to 180 degrees about Z around a pivot just below half of
            // qingDaoPoint.y. The first RotateAround undoes the current Z angle about the pivot,
            // identity clears any X or Y tilt, and the second applies 180. Example at unit scale:
            // pivot y = 0.09955 - 0.0006 = 0.09895.
            if (labObj.labRongQi.isDaoZhi)
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = 180f;
                Vector3 pivotLocal = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2 - 0.0006f, 0);
                Vector3 pivot = gameObject.transform.TransformPoint(pivotLocal);
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, labObj.labRongQi.forceDeg);
            }
            else if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                Vector3 point = new Vector3(0, labObj.labRongQi.qingDaoPoint.y / 2f, 0);
                Vector3 center = gameObject.transform.TransformPoint(point);
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, labObj.intDates[0]);
            }
        }

        // While isDaoZhi, species whose wutai starts with key 24120 are zeroed in every parallel
        // array. When the container is also unsealed and not isDaoZhiAndInWater, species with any
        // of four further prefixes are zeroed too. All arrays are indexed by the same k as yp.
        if (labObj.labRongQi.isDaoZhi)
        {
            for (int k = 0; k < labObj.chemContainer.yp.Count; k++)
            {
                if (labObj.chemContainer.yp[k].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(24120)))
                {
                    labObj.chemContainer.yp_zhiliang[k] = 0;
                    labObj.chemContainer.yp_tiji[k] = 0;
                    labObj.chemContainer.yp_mol[k] = 0;
                    labObj.chemContainer.yp_zhiliang_bl[k] = string.Empty;
                    labObj.chemContainer.yp_mol_bl[k] = string.Empty;
                    labObj.chemContainer.iType[k] = 0;
                    labObj.chemContainer.chendian_mol[k] = 0;
                    labObj.chemContainer.chendian_mol_add[k] = 0;
                    labObj.chemContainer.chendian_mol_reduce[k] = 0;
                }
                if (!labObj.chemContainer.isMiFeng && !labObj.labRongQi.isDaoZhiAndInWater)
                {
                    if (labObj.chemContainer.yp[k].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23882))
                        || labObj.chemContainer.yp[k].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23890))
                        || labObj.chemContainer.yp[k].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23898))
                        || labObj.chemContainer.yp[k].wutai.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(23858)))
                    {
                        labObj.chemContainer.yp_zhiliang[k] = 0;
                        labObj.chemContainer.yp_tiji[k] = 0;
                        labObj.chemContainer.yp_mol[k] = 0;
                        labObj.chemContainer.yp_zhiliang_bl[k] = string.Empty;
                        labObj.chemContainer.yp_mol_bl[k] = string.Empty;
                        labObj.chemContainer.iType[k] = 0;
                        labObj.chemContainer.chendian_mol[k] = 0;
                        labObj.chemContainer.chendian_mol_add[k] = 0;
                        labObj.chemContainer.chendian_mol_reduce[k] = 0;
                    }
                }
            }
            // Targets other than type key 648 are disabled while isDaoZhi, and all targets are
            // re-enabled otherwise.
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
        }

        // The comparison is exact, so liquid is cleared only when forceDeg is exactly -95,
        // isQingDao is off and nothing is linked by.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // The mesh and particle holders are passed by ref, so these draw calls may replace the
        // fields.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        // When sealed, steam is stopped; otherwise the steam system is handed to DrawZhengQi.
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0);
        labObj.labRongQi.DealYiChu(labObj);

        // In the layer 482 / mouseState 1 state, the body has no gravity, is non-kinematic, is put
        // to sleep and has zero velocity. Otherwise labObj's flags are restored, the body is woken
        // and X and Z velocity are dropped, keeping only vertical motion.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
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

        // Body shadows are on when the global flag is set or the object is on layer 482, and off
        // otherwise.
        if (Lab3D.isAlwaysShowShadow == true)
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

        // A shake request starts only for a free object: nothing linked by, and either no links or
        // a single type key 648 link. Otherwise the request is cancelled, with a hint if the first
        // link-by is named by key 20354.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                // The shake parent is raised by the first two characters of mlType, parsed as a
                // float, times 0.0075; for example, 10 gives 0.075. float.Parse throws if those
                // characters are not numeric or mlType is null.
                Vector3 shakePosition = gameObject.transform.position + new Vector3(0, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0);
                gmeShake = Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), shakePosition, Quaternion.identity) as GameObject;
                // Parenting keeps the world pose, so the shake parent's position becomes the pivot
                // of the swing below.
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
        if (isShaking)
        {
            // After lifeTimeZD seconds, the saved pose is restored, the parent destroyed and the
            // request cleared.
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
                // Each frame the object is re-parented, the parent's Z angle is set, the local
                // rotation is zeroed so the object matches the parent, and then it is detached
                // again, keeping the new world pose.
                gameObject.transform.parent = gmeShake.transform;
                // currentRadZD swings between minRadZD and maxRadZD at speedZD per second; for
                // example, speedZD 100 at deltaTime 0.02 moves it 2 per frame. A value above 180
                // is first turned into its negative.
                if (labObj.labRongQi.boolZD)
                {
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
                else
                {
                    if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                    {
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = true;
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                gmeShake.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
                gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
                gameObject.transform.parent = null;
            }
        }

        // While isQingDao or isZhenDang is set, all link-by points and targets other than type key
        // 648 are disabled. Otherwise link-by points return, and so do all targets unless
        // isDaoZhi.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            if (!labObj.labRongQi.isDaoZhi)
            {
                foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
                {
                    ltp.isEnable = true;
                }
            }
        }

        // Link points are refreshed before Lab3D.UpdateLinkTos so it sees this frame's positions.
        // The snap and clamps then move the object, and the points are refreshed again to match
        // the final pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
}
