/*
 * Registers the game object this script is on as a container in the Lab3D scene and then keeps its
 * contents, particles, physics and links in step with it every frame. Awake picks a size variant
 * from the object's name prefix, renames the object, builds a LabObjectChem with drag limits, link
 * points and a menu, and adds it to Lab3D.labObjs. Start fills the labRongQi profile tables,
 * scaled by the body's size, and wires up the particle systems. Update then handles sealing, tilt
 * snapping, menu states, drawing, pouring, the shake animation and link handling, and LateUpdate
 * corrects the particle systems afterwards. The trigger callbacks keep labObj.gmeLinkByColliders
 * current.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.Runtime.CompilerServices;
public partial class ShiGuang_Link : MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and put back when it ends, so the swing leaves no drift.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    /// <summary>
    /// Child whose scale sets the size factors below and whose renderer's shadows are switched on
    /// and off in Update.
    /// </summary>
    private GameObject gmeBody;
    /// <summary>
    /// Anchor whose world position feeds the link-to points and offsets the pose in
    /// UpdateTransFormForLink.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// Anchor at the mouth used for the link-by point and for the seal distance test in Update.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;
    /// <summary>
    /// Temporary pivot created from a resource for the length of one shake; null when no shake is
    /// running.
    /// </summary>
    private GameObject gmeShake;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Body scale over a base size, so a body at the base size gives 1; for example a body x scale
    /// of 0.048 divided by 0.024 gives 2, which doubles every radius and the menu offset.
    /// </summary>
    private float initMeshScaleX;
    private float initMeshScaleY;
    /// <summary>
    /// fml over 98.125, so the largest variant gives 1 and smaller ones scale the volume tables
    /// down.
    /// </summary>
    private float initmlScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children whose names are one prefix followed by the digits 0 to 9; filled in Awake and
    /// passed to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private GameObject gmePSQiPaoTypeA;
    private GameObject gmePSQiPaoTypeB;
    public ParticleSystem psParticleSteam;
    private GameObject gmePSFennerelDianTypeA;
    private GameObject gmePSFennerelDianTypeB;
    private LabObjectChem labObj;
    private string mlType;
    /// <summary>
    /// Capacity figure for the variant, chosen from the name in Awake; it stays 0 when no prefix
    /// matches.
    /// </summary>
    private float fml;
    /// <summary>
    /// Inset kept from the desktop edges on x and z; it is 0.03 for every known variant.
    /// </summary>
    private float halfR;
    /// <summary>
    /// Time.time when the current shake began, compared with lifeTimeZD to end it.
    /// </summary>
    private float startTimeZD;
    /// <summary>
    /// True between creating gmeShake and destroying it; stops a second shake from starting while
    /// one runs.
    /// </summary>
    private bool isShaking;
    /// <summary>
    /// Unity calls this before Start. It looks up the children, finds the size variant and builds
    /// labObj. Anything read by Start, Update or the link methods must be set up here first,
    /// because those methods use labObj without a null check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));

        // The first matching name prefix wins. Each branch sets mlType and fml and renames the
        // object with a fresh number. If none matches, the name is left as it was, mlType stays
        // null and fml stays 0.
        if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
            fml = 6.28f;
            // ObjNameNO++ hands out the current number and then moves the counter on, so the
            // showName set below reads back the same number as ObjNameNO - 1.
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47296) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47326)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356);
            fml = 10.85f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47370) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47400)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432);
            fml = 21.2f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47448) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47480)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
            fml = 36.6f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47528) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47560)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592);
            fml = 50.24f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47608) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47640)))
        {
            mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672);
            fml = 98.125f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47688) + Lab3D.ObjNameNO++;
        }

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // Must run after fml is set, because initmlScale depends on it. For example, fml 50.24
        // gives 50.24 / 98.125, or about 0.512.
        initMeshScaleX = gmeBody.transform.localScale.x / 0.024f;
        initMeshScaleY = gmeBody.transform.localScale.y / 0.02146f;
        initmlScale = fml / 98.125f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        gmeSolidMeshKeLi = new GameObject[10];
        // Ten lookups are made whatever the model holds, so a missing child leaves whatever
        // GetChildGameObjectStartsWith returns in that slot.
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        // Links the container back to its owning object so code holding only the container can
        // reach labObj.
        labObj.chemContainer.labObj = labObj;

        // Each variant gets its own prefab name and type string. The fallback only logs an error
        // and leaves halfR at 0, so the desktop limits then have no inset.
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

        // Keeps the spawn pose, which Start writes back onto the transform before the first frame.
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // The mass falls back to 1 when the object has no Rigidbody.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.mass = 1f;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed position box is the desktop box shrunk by halfR on x and z only. For
        // example, with a desktop x range of -1 to 1, the object's x is held between -0.97 and
        // 0.97.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);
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

        // One link-by point at the mouth that accepts a single linked object within a box of ±0.02
        // on x and z and from -0.05 to 0.03 on y around the anchor.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18522);
        linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Entry 0 of linkToPropertys. Update turns it off whenever intDates[0] is neither 0 nor
        // 180.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        // The y half-range grows with the variant, from ±0.04 for the first to ±0.1 for the last.
        // Both rangeMin/rangeMax and _rangeMin/_rangeMax get the same values.
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Entry 1 has the same anchor, ranges and settings as entry 0 and differs only in link
        // type. It is not switched off by the tilt rule.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkToProperty.rangeMin.y = -0.04f;
            linkToProperty.rangeMax.y = 0.04f;
            linkToProperty._rangeMin.y = -0.04f;
            linkToProperty._rangeMax.y = 0.04f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkToProperty.rangeMin.y = -0.048f;
            linkToProperty.rangeMax.y = 0.048f;
            linkToProperty._rangeMin.y = -0.048f;
            linkToProperty._rangeMax.y = 0.048f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkToProperty.rangeMin.y = -0.06f;
            linkToProperty.rangeMax.y = 0.06f;
            linkToProperty._rangeMin.y = -0.06f;
            linkToProperty._rangeMax.y = 0.06f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkToProperty.rangeMin.y = -0.072f;
            linkToProperty.rangeMax.y = 0.072f;
            linkToProperty._rangeMin.y = -0.072f;
            linkToProperty._rangeMax.y = 0.072f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkToProperty.rangeMin.y = -0.08f;
            linkToProperty.rangeMax.y = 0.08f;
            linkToProperty._rangeMin.y = -0.08f;
            linkToProperty._rangeMax.y = 0.08f;
        }
        else if (mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkToProperty.rangeMin.y = -0.1f;
            linkToProperty.rangeMax.y = 0.1f;
            linkToProperty._rangeMin.y = -0.1f;
            linkToProperty._rangeMax.y = 0.1f;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        labObj.linkToPropertys.Add(linkToProperty);

        // Entry 2 uses type AiVF0Wc6T(30800) with a zero minimum range and no trigger check.
        // UpdateTransFormForLink places the object for this type without subtracting the anchor
        // offset.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        // intDates[0] holds the tilt setting that Update compares with 0, 180, -45 and -95; it
        // starts at 0, upright.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset grows with the body width, for example 60 on x and y when initMeshScaleX
        // is 2.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScaleX, 30f * initMeshScaleX, 0f);
        // Ten slots are allocated but only 0 to 8 get text, so slot 9 keeps a null label and state
        // 0. Update changes the states of slots 0 to 2 only.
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
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
        labObj.labMenu.iMenuState[6] = 2;
        labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
        labObj.labMenu.iMenuState[7] = 2;
        labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[8] = 2;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        // The object becomes visible to the rest of Lab3D only after every field above is set.
        Lab3D.labObjs.Add(labObj);
    }

    /// <summary>
    /// Unity calls this after all Awake calls and before the first Update. It builds the labRongQi
    /// tables, which depend on initMeshScaleX, initMeshScaleY and initmlScale, then wires up the
    /// particle systems and applies the saved pose.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        psParticleSteam.Stop();

        // Each of the ten rows pairs a column-0 value scaled by initMeshScaleY with a column-1
        // value scaled by initMeshScaleX. Column 0 rises from 0.002 to 0.1991, and column 1 rises
        // to 0.0113 and then holds for the last two rows. CreatInitMesh is called once the table
        // is complete.
        labObj.labRongQi.HRCount = 10;
        labObj.labRongQi.degStep = 3f;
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
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Two rows: column 0 is scaled by initMeshScaleY and column 1 runs from 0 to 98 ×
        // initmlScale. The last row's column 1 sets the container maximum below.
        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.001f * initMeshScaleY;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.198f * initMeshScaleY;
        labObj.labRongQi.HVStep[1, 1] = 98f * initmlScale;

        // Six rows: column 0 falls from 90 to 30, column 1 rises from 0 to 98 × initmlScale, and
        // column 2 is always 0. With initmlScale 1, row 3 pairs 75 with 80.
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

        // Three rows symmetric about zero: -95.1 pairs with +0.0115 × initMeshScaleX, 0 with 0,
        // and 95.1 with the negated width.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * initMeshScaleX;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * initMeshScaleX;

        // Point at the rim on the negative x side. Its y, halved, is also the height of the pivot
        // Update rotates about when it snaps the tilt.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0111f * initMeshScaleX, 0.1991f * initMeshScaleY);
        labObj.labRongQi.yBottomQD = 0.002f * initMeshScaleY;
        labObj.labRongQi.maxHeightQD = 0.25f * initMeshScaleX;
        labObj.labRongQi.SQXb2 = 0.2f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0.0f, 0.002f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0.0f, 0.1988f * initMeshScaleY, 0.0f);
        labObj.labRongQi.daoGuanAxisR = 0.009f * initMeshScaleX;
        // The last HVStep volume scaled by 1e-6. For example, initmlScale 1 gives 98 × 1e-6 =
        // 9.8e-5. initGasDX runs afterwards, once fMaxV is set.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0.0f, 0.001f, 0.0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0.0f, 0.001f, 0.0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0.0f, 0.01f, 0.0f);
        labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0.0f, 0.01f, 0.0f);

        // Caches each system with its emission and shape modules so labRongQi can drive them, and
        // stops all of them so nothing plays until the drawing code starts them.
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

        // Rebuilds the pose from the values saved in Awake: identity rotation, then a rotation by
        // eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the pose and velocity and places the link points once, then calls Update directly
        // so the contents are drawn before the first regular frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    /// <summary>
    /// Records each collider on the layer named by AiVF0Wc6T(778). Nothing stops duplicates, so two
    /// entries from one object need two exits to clear.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    /// <summary>
    /// Removes only the first matching entry and returns, so one exit undoes one enter.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer != LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
            return;
        for (int index = 0; index < labObj.gmeLinkByColliders.Count; ++index)
        {
            if (labObj.gmeLinkByColliders[index] == other.gameObject)
            {
                labObj.gmeLinkByColliders.RemoveAt(index);
                return;
            }
        }
    }

    /// <summary>
    /// Runs after every Update in the frame, so PSXiuZheng sees the pose that Update finished with.
    /// The last argument is 0 for both bubble systems and 1 and 2 for the other two.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeB, labObj, gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    /// <summary>
    /// Per-frame driver. The order matters: the seal flag and the tilt are settled before drawing
    /// and pouring, physics is set before the shake, and link state is written last, with the link
    /// points refreshed both before and after the pose is changed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Reset each frame and set again only when a matching linked object sits at the mouth, so
        // removing the seal unseals the container on the next frame.
        labObj.chemContainer.isMiFeng = false;
        for (int index = 0; index < labObj.linkedBys.Count; index++)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[index].linkByGuid);
            // Only the first linked-by object whose name starts with AiVF0Wc6T(18452) and which
            // itself has linked-by objects is checked. The loop stops there even when that object
            // is farther than 0.001 from the mouth.
            if (linkByObj.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && linkByObj.linkedBys.Count > 0)
            {
                if (Vector3.Distance(linkByCenterShiGuanKou.transform.position, linkByObj.gmeObj.transform.position) < 0.001f)
                {
                    labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }

        if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
        {
            labObj.linkToPropertys[0].isEnable = false;
        }

        // Menu states are recomputed only under auto control. A slot at -1 is left alone;
        // otherwise each slot starts at 1 and any matching condition drops it to 0.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.labRongQi.isDaoZhi)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedBys.Count > 0)
                    labObj.labMenu.iMenuState[0] = 0;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[0] = 0;
                // A single link counts as allowed only when its type is AiVF0Wc6T(648). Any other
                // single link, or more than one link, disables slots 0 and 2.
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    labObj.labMenu.iMenuState[0] = 0;
            }
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                    labObj.labMenu.iMenuState[1] = 0;
            }
            if (labObj.labMenu.iMenuState[2] != -1)
            {
                labObj.labMenu.iMenuState[2] = 1;
                if (labObj.linkedTos.Count > 1)
                    labObj.labMenu.iMenuState[2] = 0;
                if (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    labObj.labMenu.iMenuState[2] = 0;
            }
        }

        // While isQingDao is set, forceDeg is held at 180 with forcing off. Otherwise, unless a
        // shake is running, the object is snapped to the intDates[0] angle.
        if (labObj.labRongQi.isQingDao)
        {
            labObj.labRongQi.isForceDeg = false;
            labObj.labRongQi.forceDeg = 180f;
        }
        else if (!labObj.labRongQi.isZhenDang)
        {
            // Snaps only for the settings 0, -45 and -95, and only when forceDeg is more than 1
            // degree off. For example, with the setting -45 and forceDeg 0, the gap of 45 triggers
            // a snap that sets forceDeg to -45, so the next frame sees a gap of 0 and skips.
            if ((labObj.intDates[0] == 0 && Mathf.Abs(labObj.labRongQi.forceDeg) > 1f)
                || (labObj.intDates[0] == -45 && Mathf.Abs(labObj.labRongQi.forceDeg - -45f) > 1f)
                || (labObj.intDates[0] == -95 && Mathf.Abs(labObj.labRongQi.forceDeg - -95f) > 1f))
            {
                labObj.labRongQi.isForceDeg = true;
                labObj.labRongQi.forceDeg = labObj.intDates[0];
                // The pivot is halfway up to qingDaoPoint in local space. The first RotateAround
                // undoes the current z tilt about that pivot, the rotation is reset to identity,
                // and the second RotateAround applies the setting, so the object turns about its
                // middle and not its base.
                Vector3 localCenter = new Vector3(0f, labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 center = base.gameObject.transform.TransformPoint(localCenter);
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, -labObj.gmeObj.transform.eulerAngles.z);
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.RotateAround(center, Vector3.forward, labObj.intDates[0]);
            }
        }

        // At the -95 setting, with no pour in progress and nothing linked from above, the liquid
        // is emptied every frame.
        if (!labObj.labRongQi.isQingDao && labObj.labRongQi.forceDeg == -95f && labObj.linkedBys.Count == 0)
        {
            labObj.chemContainer.ClearLiquid();
        }

        // Draws the contents, bubbles and other effects after the tilt is settled. Steam is
        // stopped instead of drawn while the container is sealed.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        if (labObj.chemContainer.isMiFeng)
        {
            psParticleSteam.Stop();
        }
        else
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        // Pouring and overflow run after drawing and use the angle reached this frame.
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is on the layer named by AiVF0Wc6T(482) and mouseState is 1, gravity is
        // off, the body sleeps and the velocity is zeroed so it does not drift. Otherwise the
        // flags from labObj are restored and only vertical velocity is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (body != null)
            {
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

        // Shadows are on when the global flag is set or while the object is on that same layer.
        if (Lab3D.isAlwaysShowShadow || base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // A shake starts only when nothing is linked from above and there is no link, or one link
        // of type AiVF0Wc6T(648). Otherwise the request is cancelled at once.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The pivot is raised by the first two characters of mlType read as a number,
                // times 0.0075. For example, a prefix reading 10 lifts it by 0.075. The object is
                // then parented to the new pivot.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(mlType.Substring(0, 2)) * 0.0075f, 0f);
                gmeShake = Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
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
            // When lifeTimeZD has passed, the saved pose is restored, the pivot is destroyed and
            // isZhenDang is cleared so the shake can be requested again.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the object is parented to the pivot, the angle is stepped, the pivot
                // is rotated and the object's local rotation is zeroed. It is then unparented,
                // keeping the swung world pose.
                base.gameObject.transform.parent = gmeShake.transform;
                // boolZD selects the direction. currentRadZD moves by speedZD × deltaTime toward
                // maxRadZD or minRadZD and turns back at each bound. For example, with speedZD 100
                // and a 0.02 s frame, it moves 2 per frame. A value above 180 has its sign flipped
                // first.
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
                gmeShake.transform.eulerAngles = new Vector3(0.0f, 0.0f, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                base.gameObject.transform.parent = null;
            }
        }

        // During a pour or a shake all link-by points and every link-to point except type
        // AiVF0Wc6T(648) are disabled, so nothing new can attach while the object moves on its
        // own.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
            // Index 0 stays off while the tilt is off 0 and 180, as set above.
            if (labObj.intDates[0] != 0 && labObj.intDates[0] != 180)
            {
                labObj.linkToPropertys[0].isEnable = false;
            }
        }

        // The link points are refreshed before UpdateLinkTos and again after the pose is
        // corrected, so other objects read points that match this frame's final position.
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
    /// Moves link-by entry 0 to the mouth anchor. It does nothing when that child was not found.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        if (!(this.linkByCenterShiGuanKou != null))
            return;
        this.labObj.linkByPropertys[0].position = this.linkByCenterShiGuanKou.transform.position;
    }
    /// <summary>
    /// Called from Start and twice per Update to keep the link-to points on the object after it
    /// moves.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        this.labObj.linkToPropertys[0].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[1].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        this.labObj.linkToPropertys[3].position = this.linkToCenter.transform.position;
        foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
        {
            linkToProperty.position = this.labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Places the object on the objects it is linked to. It is skipped while the object is on the
    /// layer named by AiVF0Wc6T(482) and mouseState is 1.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than AiVF0Wc6T(648) makes the body kinematic, so physics cannot
            // pull it off the anchor.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    // Subtracts the world-space offset of linkToCenter so that this anchor, not
                    // the pivot, lands on the linked point plus relativePosition. For type
                    // AiVF0Wc6T(30800) the pivot itself is placed there.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(linkToCenter.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                // For a type AiVF0Wc6T(648) link, only z is copied from the linked object and x
                // and y are kept. This applies only on that layer or when it is the only link.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObject.transform.position.z);
                }
            }
        }
    }
}
