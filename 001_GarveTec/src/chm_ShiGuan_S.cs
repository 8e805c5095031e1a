/*
 * Drives one scene object in a lab simulation. Awake picks a volume profile from the object's name
 * prefix and builds a LabObjectChem that holds its link points, movement limits and menu, then
 * registers it in Lab3D.labObjs. Start fills the labRongQi height, volume and angle tables scaled
 * to the body mesh and hooks up the particle systems. Every Update recomputes the isMiFeng seal
 * flag and the menu states, applies forced tilt angles and the timed shake, redraws contents and
 * effects, and places the object on whatever it is linked to. LateUpdate then corrects the
 * particle systems.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Transform saved when a shake starts, restored when the shake times out.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    private GameObject gmeBody;

    private GameObject linkToCenter;

    private GameObject linkByCenterShiGuanKou;

    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;

    /// <summary>
    /// Ratio of the body's local x scale to 0.024, so a body at x scale 0.048 gives 2; Start and
    /// Awake use it to scale radii and the menu offset.
    /// </summary>
    private float initMeshScaleX;

    /// <summary>
    /// Same idea on y against 0.02146; Start uses it to scale the height columns of the labRongQi
    /// tables.
    /// </summary>
    private float initMeshScaleY;

    /// <summary>
    /// fml divided by 98.125, so the largest profile gives 1 and the 6.28 profile gives about
    /// 0.064; volume columns in Start are multiplied by it.
    /// </summary>
    private float initmlScale;

    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;

    private GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// Filled in Awake with the ten children whose names start with string entry 29870 followed by
    /// the digit 0 to 9; DrawAll receives the whole array by ref.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;

    private GameObject gmePSQiPaoTypeB;

    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;

    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Set only by the name-prefix branches in Awake; stays null when no prefix matches.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Volume figure paired with mlType in Awake; only used through initmlScale.
    /// </summary>
    private float fml;

    /// <summary>
    /// Inset applied to the x and z desktop bounds in Awake so the object stays that far inside the
    /// desktop edges; it stays 0 if mlType matched no profile.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Time.time at the moment a shake starts; compared against labRongQi.lifeTimeZD each frame.
    /// </summary>
    private float startTimeZD;

    /// <summary>
    /// True while the object is parented to the temporary gmeShake object; guards against starting
    /// a second shake.
    /// </summary>
    private bool isShaking;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Child lookups go by name prefix, so each child's name must start with the matching
        // looked-up string or the field stays whatever GetChildGameObjectStartsWith returns for no
        // match.
        this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        this.gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        this.gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        this.gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        this.gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        this.linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));
        // The six branches are tested in order and the first prefix that matches wins; each sets
        // mlType and fml and renames the object with the shared counter, which is incremented
        // after its value is appended, so the next object gets the next number.
        if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47252)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282);
            this.fml = 6.28f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47296) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47326)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356);
            this.fml = 10.85f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47370) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47400)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432);
            this.fml = 21.2f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47448) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47480)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512);
            this.fml = 36.6f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47528) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47560)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592);
            this.fml = 50.24f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47608) + Lab3D.ObjNameNO++;
        }
        else if (base.gameObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47640)))
        {
            this.mlType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672);
            this.fml = 98.125f;
            base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47688) + Lab3D.ObjNameNO++;
        }
        // The liquid and gas meshes are looked up after the rename; the lookups search children,
        // not the renamed object itself.
        this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // Both scale ratios come from the body child, so gmeBody must be found before this line or
        // the scale read fails.
        Vector3 localScale = this.gmeBody.transform.localScale;
        this.initMeshScaleX = localScale.x / 0.024f;
        this.initMeshScaleY = localScale.y / 0.02146f;
        this.initmlScale = this.fml / 98.125f;
        this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        for (int i = 0; i < 10; i++)
        {
            this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i.ToString());
        }
        // The LabObjectChem becomes the shared state for this component: labRongQi, chemContainer,
        // links and menu all hang off it and later Lab3D calls read it from Lab3D.labObjs.
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = base.gameObject;
        this.labObj.name = base.gameObject.name;
        // ObjNameNO - 1 is the number just appended to the name in the branch above, so the show
        // name and the object name share it; when no prefix matched the counter was not advanced
        // and this reuses the previous object's number.
        this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1).ToString();
        this.labObj.parentName = string.Empty;
        this.labObj.chemContainer.labObj = this.labObj;
        // A second dispatch on mlType picks prefabName and type; every known profile sets halfR to
        // 0.03, and an unknown one only logs an error and leaves those fields unset.
        string text = this.mlType;
        if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
            this.halfR = 0.03f;
        }
        else if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
            this.halfR = 0.03f;
        }
        else if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
            this.halfR = 0.03f;
        }
        else if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
            this.halfR = 0.03f;
        }
        else if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
            this.halfR = 0.03f;
        }
        else if (text == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
            this.halfR = 0.03f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
        }
        // The current transform is captured as the reset pose; Start writes it back onto the
        // object.
        this.labObj.position0 = base.transform.position;
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.scale0 = base.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = true;
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        // Mass is copied from the Rigidbody when there is one, otherwise it defaults to 1.
        Rigidbody body = this.labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            this.labObj.mass = body.mass;
        }
        else
        {
            this.labObj.mass = 1f;
        }
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        // Position limits are the desktop box shrunk by halfR on x and z only; y keeps the full
        // desktop range. With halfR 0.03 and a desktop x from -1 to 1 the allowed x becomes -0.97
        // to 0.97.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        // Z rotation limit type is 0 while x and y use 1, so the z axis is treated differently
        // from the other two when limits are applied.
        this.labObj.limitEZType = 0;
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        this.labObj.limitVXType = 1;
        this.labObj.limitVYType = 1;
        this.labObj.limitVZType = 1;
        this.labObj.limitMinVelocity = Vector3.zero;
        this.labObj.limitAVXType = 1;
        this.labObj.limitAVYType = 1;
        this.labObj.limitAVZType = 1;
        this.labObj.limitMinAngleVelocity = Vector3.zero;
        // The single link-by point accepts at most one partner within a box of ±0.02 on x and z
        // and -0.05 to 0.03 on y around its position, which UpdateLinkByPropertys keeps on the
        // linkByCenterShiGuanKou child.
        Lab3D.LinkByProperty value = new Lab3D.LinkByProperty();
        value.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18522);
        value.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        value.maxLinkCount = 1;
        value.rangeMin.x = -0.02f;
        value.rangeMax.x = 0.02f;
        value.rangeMin.y = -0.05f;
        value.rangeMax.y = 0.03f;
        value.rangeMin.z = -0.02f;
        value.rangeMax.z = 0.02f;
        this.labObj.linkByPropertys.Add(value);
        // Two link-to entries follow with the same settings except linkType; their symmetric y
        // range grows with the profile, from ±0.04 for the first to ±0.1 for the last. Both
        // rangeMin/rangeMax and the underscored copies get the same values.
        Lab3D.LinkToProperty value2 = new Lab3D.LinkToProperty();
        value2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        value2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        value2.position = base.gameObject.transform.position;
        value2.yRevType = 2;
        if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            value2.rangeMin.y = -0.04f;
            value2.rangeMax.y = 0.04f;
            value2._rangeMin.y = -0.04f;
            value2._rangeMax.y = 0.04f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            value2.rangeMin.y = -0.048f;
            value2.rangeMax.y = 0.048f;
            value2._rangeMin.y = -0.048f;
            value2._rangeMax.y = 0.048f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            value2.rangeMin.y = -0.06f;
            value2.rangeMax.y = 0.06f;
            value2._rangeMin.y = -0.06f;
            value2._rangeMax.y = 0.06f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            value2.rangeMin.y = -0.072f;
            value2.rangeMax.y = 0.072f;
            value2._rangeMin.y = -0.072f;
            value2._rangeMax.y = 0.072f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            value2.rangeMin.y = -0.08f;
            value2.rangeMax.y = 0.08f;
            value2._rangeMin.y = -0.08f;
            value2._rangeMax.y = 0.08f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            value2.rangeMin.y = -0.1f;
            value2.rangeMax.y = 0.1f;
            value2._rangeMin.y = -0.1f;
            value2._rangeMax.y = 0.1f;
        }
        value2.ryRevType = 1;
        value2.ry = 0f;
        value2.isCheckByColliderTrigger = true;
        this.labObj.linkToPropertys.Add(value2);
        // Second entry mirrors the first; only linkType differs. If mlType matched no profile,
        // neither entry gets a y range set here.
        value2 = new Lab3D.LinkToProperty();
        value2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        value2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        value2.position = base.gameObject.transform.position;
        value2.yRevType = 2;
        if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            value2.rangeMin.y = -0.04f;
            value2.rangeMax.y = 0.04f;
            value2._rangeMin.y = -0.04f;
            value2._rangeMax.y = 0.04f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            value2.rangeMin.y = -0.048f;
            value2.rangeMax.y = 0.048f;
            value2._rangeMin.y = -0.048f;
            value2._rangeMax.y = 0.048f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            value2.rangeMin.y = -0.06f;
            value2.rangeMax.y = 0.06f;
            value2._rangeMin.y = -0.06f;
            value2._rangeMax.y = 0.06f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            value2.rangeMin.y = -0.072f;
            value2.rangeMax.y = 0.072f;
            value2._rangeMin.y = -0.072f;
            value2._rangeMax.y = 0.072f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            value2.rangeMin.y = -0.08f;
            value2.rangeMax.y = 0.08f;
            value2._rangeMin.y = -0.08f;
            value2._rangeMax.y = 0.08f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            value2.rangeMin.y = -0.1f;
            value2.rangeMax.y = 0.1f;
            value2._rangeMin.y = -0.1f;
            value2._rangeMax.y = 0.1f;
        }
        value2.ryRevType = 1;
        value2.ry = 0f;
        value2.isCheckByColliderTrigger = true;
        this.labObj.linkToPropertys.Add(value2);
        // Third link-to entry sits at the object's own origin rather than the linkToCenter child,
        // uses revision type 1 on all axes and is checked without the trigger collider.
        value2 = new Lab3D.LinkToProperty();
        value2.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        value2.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        value2.position = base.gameObject.transform.position;
        value2.xRevType = 1;
        value2.yRevType = 1;
        value2.zRevType = 1;
        value2.rangeMin = new Vector3(0f, 0f, 0f);
        value2.isCheckByColliderTrigger = false;
        this.labObj.linkToPropertys.Add(value2);
        // Called after the three link-to entries are added.
        Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        // intDates[0] starts at 0; Update reads it as the forced tilt angle and checks it against
        // 0, 180, -45 and -95.
        this.labObj.intDates.Add(0);
        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        // Menu offset scales with the body width: a body at x scale 0.024 gives (30, 30, 0), one
        // at 0.048 gives (60, 60, 0).
        this.labObj.labMenu.menuPosition = new Vector3(30f * this.initMeshScaleX, 30f * this.initMeshScaleX, 0f);
        // Ten slots are allocated but only 0 to 8 are filled; slot 9 keeps a null string and state
        // 0. Slots 0 to 2 start at 1 and the rest at 2, and Update only rewrites slots 0 to 2.
        this.labObj.labMenu.iCount = 10;
        this.labObj.labMenu.strMenu = new string[10];
        this.labObj.labMenu.iMenuState = new int[10];
        this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        this.labObj.labMenu.iMenuState[0] = 1;
        this.labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        this.labObj.labMenu.iMenuState[1] = 1;
        this.labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
        this.labObj.labMenu.iMenuState[2] = 1;
        this.labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        this.labObj.labMenu.iMenuState[3] = 2;
        this.labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        this.labObj.labMenu.iMenuState[4] = 2;
        this.labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
        this.labObj.labMenu.iMenuState[5] = 2;
        this.labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
        this.labObj.labMenu.iMenuState[6] = 2;
        this.labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
        this.labObj.labMenu.iMenuState[7] = 2;
        this.labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        this.labObj.labMenu.iMenuState[8] = 2;
        this.labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        // Registering last means other objects can find this one only after its links, limits and
        // menu are complete.
        Lab3D.labObjs.Add(this.labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Start runs after every Awake, so the child lookups and the LabObjectChem exist by now.
        this.psParticleSteam.Stop();
        this.labObj.labRongQi.HRCount = 10;
        this.labObj.labRongQi.degStep = 3f;
        // HRStep has ten rows of two columns: column 0 scaled by initMeshScaleY, column 1 by
        // initMeshScaleX. Rows 8 and 9 share the same column 1 value while column 0 jumps from
        // 0.01 to 0.1991.
        this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
        this.labObj.labRongQi.HRStep[0, 0] = 0.002f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[0, 1] = 0.0031f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[1, 0] = 0.003f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[1, 1] = 0.0062f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[2, 0] = 0.004f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[2, 1] = 0.0075f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[3, 0] = 0.005f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[3, 1] = 0.0085f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[4, 0] = 0.006f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[4, 1] = 0.00935f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[5, 0] = 0.007f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[5, 1] = 0.01f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[6, 0] = 0.008f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[6, 1] = 0.0106f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[7, 0] = 0.009f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[7, 1] = 0.0111f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[8, 0] = 0.01f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[8, 1] = 0.0113f * this.initMeshScaleX;
        this.labObj.labRongQi.HRStep[9, 0] = 0.1991f * this.initMeshScaleY;
        this.labObj.labRongQi.HRStep[9, 1] = 0.0113f * this.initMeshScaleX;
        // CreatInitMesh is called after HRStep is filled and before the volume and angle tables
        // are set.
        this.labObj.labRongQi.CreatInitMesh(true, true, true);
        this.labObj.labRongQi.HVCount = 2;
        // Two rows map height to volume: the bottom row at 0.001 height holds 0 and the top row at
        // 0.198 holds 98 times initmlScale.
        this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
        this.labObj.labRongQi.HVStep[0, 0] = 0.001f * this.initMeshScaleY;
        this.labObj.labRongQi.HVStep[0, 1] = 0f;
        this.labObj.labRongQi.HVStep[1, 0] = 0.198f * this.initMeshScaleY;
        this.labObj.labRongQi.HVStep[1, 1] = 98f * this.initmlScale;
        this.labObj.labRongQi.QDCount = 6;
        // Six rows pairing an angle (90 down to 30) with a volume scaled by initmlScale; the third
        // column is 0 in every row.
        this.labObj.labRongQi.QDStep = new float[this.labObj.labRongQi.QDCount, 3];
        this.labObj.labRongQi.QDStep[0, 0] = 90f;
        this.labObj.labRongQi.QDStep[0, 1] = 0f;
        this.labObj.labRongQi.QDStep[0, 2] = 0f;
        this.labObj.labRongQi.QDStep[1, 0] = 85f;
        this.labObj.labRongQi.QDStep[1, 1] = 30f * this.initmlScale;
        this.labObj.labRongQi.QDStep[1, 2] = 0f;
        this.labObj.labRongQi.QDStep[2, 0] = 80f;
        this.labObj.labRongQi.QDStep[2, 1] = 60f * this.initmlScale;
        this.labObj.labRongQi.QDStep[2, 2] = 0f;
        this.labObj.labRongQi.QDStep[3, 0] = 75f;
        this.labObj.labRongQi.QDStep[3, 1] = 80f * this.initmlScale;
        this.labObj.labRongQi.QDStep[3, 2] = 0f;
        this.labObj.labRongQi.QDStep[4, 0] = 70f;
        this.labObj.labRongQi.QDStep[4, 1] = 90f * this.initmlScale;
        this.labObj.labRongQi.QDStep[4, 2] = 0f;
        this.labObj.labRongQi.QDStep[5, 0] = 30f;
        this.labObj.labRongQi.QDStep[5, 1] = 98f * this.initmlScale;
        this.labObj.labRongQi.QDStep[5, 2] = 0f;
        this.labObj.labRongQi.QDSolidCount = 3;
        // Three rows give a mirrored pair of angles, -95.1 and 95.1, with opposite offsets of
        // 0.0115 scaled by width, and a zero row between them.
        this.labObj.labRongQi.QDSolidStep = new float[this.labObj.labRongQi.QDSolidCount, 2];
        this.labObj.labRongQi.QDSolidStep[0, 0] = -95.1f;
        this.labObj.labRongQi.QDSolidStep[0, 1] = 0.0115f * this.initMeshScaleX;
        this.labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        this.labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        this.labObj.labRongQi.QDSolidStep[2, 0] = 95.1f;
        this.labObj.labRongQi.QDSolidStep[2, 1] = -0.0115f * this.initMeshScaleX;
        // Pour point sits at the left radius (x -0.0111) near the top of the height table
        // (0.1991), both scaled to the mesh.
        this.labObj.labRongQi.qingDaoPoint = new Vector3(-0.0111f * this.initMeshScaleX, 0.1991f * this.initMeshScaleY, 0f);
        this.labObj.labRongQi.yBottomQD = 0.002f * this.initMeshScaleY;
        this.labObj.labRongQi.maxHeightQD = 0.25f * this.initMeshScaleX;
        this.labObj.labRongQi.SQXb2 = 0.2f;
        this.labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * this.initMeshScaleY, 0f);
        this.labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * this.initMeshScaleY, 0f);
        this.labObj.labRongQi.daoGuanAxisR = 0.009f * this.initMeshScaleX;
        // Capacity comes from the last HVStep row times 1e-6: for the 6.28 profile 98 × 0.064 =
        // 6.272, giving about 6.27e-6; for the 98.125 profile it is 9.8e-5.
        this.labObj.chemContainer.fMaxV = this.labObj.labRongQi.HVStep[this.labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
        // Called only after fMaxV is set on the container passed in.
        LabRongQi.initGasDX(this.labObj.chemContainer);
        this.labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        this.labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        this.labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        this.labObj.labRongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
        // Each particle system's emission and shape modules are cached on labRongQi and the system
        // is stopped, so nothing emits until the draw methods in Update start it.
        this.labObj.labRongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        this.labObj.labRongQi.emSolidQiPao = this.labObj.labRongQi.psSolidQiPao.emission;
        this.labObj.labRongQi.shapeSolidQiPao = this.labObj.labRongQi.psSolidQiPao.shape;
        this.labObj.labRongQi.psSolidQiPao.Stop();
        this.labObj.labRongQi.psLiquidQiPao = this.gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        this.labObj.labRongQi.emLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.emission;
        this.labObj.labRongQi.shapeLiquidQiPao = this.labObj.labRongQi.psLiquidQiPao.shape;
        this.labObj.labRongQi.psLiquidQiPao.Stop();
        this.labObj.labRongQi.psFennerelDianTypeA = this.gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        this.labObj.labRongQi.emFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.emission;
        this.labObj.labRongQi.shapeFennerelDianTypeA = this.labObj.labRongQi.psFennerelDianTypeA.shape;
        this.labObj.labRongQi.psFennerelDianTypeA.Stop();
        this.labObj.labRongQi.psFennerelDianTypeB = this.gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        this.labObj.labRongQi.emFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.emission;
        this.labObj.labRongQi.shapeFennerelDianTypeB = this.labObj.labRongQi.psFennerelDianTypeB.shape;
        this.labObj.labRongQi.psFennerelDianTypeB.Stop();
        // Resets the object to the pose captured in Awake: position, rotation built from identity
        // plus the saved Euler angles, and scale.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        // isRigidbody is set to true in Awake, so this runs and assumes a Rigidbody component
        // exists.
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        // Clamping position and velocity before the first link-point refresh keeps the published
        // link points inside the allowed box.
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one Update pass straight away so meshes, menu and links are valid before the first
        // rendered frame.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        // Only colliders on the layer named by string entry 778 are tracked; each enter adds an
        // entry without checking for one already listed.
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            this.labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            // Removes only the first matching entry, so an object that entered twice stays listed
            // once after one exit.
            for (int i = 0; i < this.labObj.gmeLinkByColliders.Count; i++)
            {
                if (this.labObj.gmeLinkByColliders[i] == other.gameObject)
                {
                    this.labObj.gmeLinkByColliders.RemoveAt(i);
                    break;
                }
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // LateUpdate runs after every Update this frame, so PSXiuZheng sees the final transform;
        // the last argument is 0 for both bubble systems and 1 and 2 for the two other systems.
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psSolidQiPao, this.labObj, this.gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psLiquidQiPao, this.labObj, this.gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeA, this.labObj, this.gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeB, this.labObj, this.gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // isMiFeng is cleared each frame and set again only if a qualifying linked object sits at
        // the opening.
        this.labObj.chemContainer.isMiFeng = false;
        // Scans linked-by entries for the first object whose name starts with string entry 18452
        // and which itself has linked-by entries; the loop stops at that object whether or not it
        // is within 0.001 of linkByCenterShiGuanKou, so only the first such object is tested.
        for (int i = 0; i < this.labObj.linkedBys.Count; i++)
        {
            if (Lab3D.FindLabObjectByGuid(this.labObj.linkedBys[i].linkByGuid) == null)
            {
                continue;
            }
            LabObject labObject = Lab3D.FindLabObjectByGuid(this.labObj.linkedBys[i].linkByGuid);
            if (!labObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) || labObject.linkedBys.Count <= 0)
            {
                continue;
            }
            if (Vector3.Distance(this.linkByCenterShiGuanKou.transform.position, labObject.gmeObj.transform.position) < 0.001f)
            {
                this.labObj.chemContainer.isMiFeng = true;
            }
            break;
        }
        // The first link-to entry is disabled whenever the forced angle is anything other than 0
        // or 180.
        if (this.labObj.intDates[0] != 0 && this.labObj.intDates[0] != 180)
        {
            this.labObj.linkToPropertys[0].isEnable = false;
        }
        // Menu slots 0 to 2 are recomputed only with auto control on; -1 leaves a slot untouched,
        // otherwise each starts at 1 and any matching condition drops it to 0.
        if (this.labObj.isMenuEnable && this.labObj.isMenuAutoControl)
        {
            if (this.labObj.labMenu.iMenuState[0] != -1)
            {
                this.labObj.labMenu.iMenuState[0] = 1;
                if (this.labObj.chemContainer.isMiFeng)
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
                if (this.labObj.labRongQi.isQingDao)
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
                if (this.labObj.labRongQi.isDaoZhi)
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
                if (this.labObj.linkedBys.Count > 0)
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
                if (this.labObj.linkedTos.Count > 1)
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
                // A single link-to of type string entry 648 still counts as free; any other single
                // link, or more than one, turns the slot off.
                if (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
            }
            if (this.labObj.labMenu.iMenuState[1] != -1)
            {
                this.labObj.labMenu.iMenuState[1] = 1;
                // Slot 1 stays at 1 only while isDaoZhi or isQingDao is set.
                if (!this.labObj.labRongQi.isDaoZhi && !this.labObj.labRongQi.isQingDao)
                {
                    this.labObj.labMenu.iMenuState[1] = 0;
                }
            }
            if (this.labObj.labMenu.iMenuState[2] != -1)
            {
                this.labObj.labMenu.iMenuState[2] = 1;
                if (this.labObj.linkedTos.Count > 1)
                {
                    this.labObj.labMenu.iMenuState[2] = 0;
                }
                if (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    this.labObj.labMenu.iMenuState[2] = 0;
                }
            }
        }
        // While isQingDao is on, the forced angle is released and forceDeg parked at 180;
        // otherwise a forced angle is applied only when no shake is running.
        if (this.labObj.labRongQi.isQingDao)
        {
            this.labObj.labRongQi.isForceDeg = false;
            this.labObj.labRongQi.forceDeg = 180f;
        }
        else if (!this.labObj.labRongQi.isZhenDang)
        {
            int deg = this.labObj.intDates[0];
            // Re-applies the angle only when intDates[0] is 0, -45 or -95 and forceDeg is more
            // than 1 degree away, so at -45 with forceDeg -44.5 nothing happens, while forceDeg
            // -47 triggers a reset.
            if ((deg == 0 && Mathf.Abs(this.labObj.labRongQi.forceDeg) > 1f)
                || (deg == -45 && Mathf.Abs(this.labObj.labRongQi.forceDeg - -45f) > 1f)
                || (deg == -95 && Mathf.Abs(this.labObj.labRongQi.forceDeg - -95f) > 1f))
            {
                this.labObj.labRongQi.isForceDeg = true;
                this.labObj.labRongQi.forceDeg = this.labObj.intDates[0];
                // Pivot sits halfway up the pour point height in local space; the object is first
                // rotated back by its current z angle around it, then its rotation is cleared,
                // then it is rotated by the target angle around the same pivot.
                Vector3 localPosition = new Vector3(0f, this.labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 pivot = base.gameObject.transform.TransformPoint(localPosition);
                this.labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, -this.labObj.gmeObj.transform.eulerAngles.z);
                this.labObj.gmeObj.transform.rotation = Quaternion.identity;
                this.labObj.gmeObj.transform.RotateAround(pivot, Vector3.forward, this.labObj.intDates[0]);
            }
        }
        // Liquid is emptied only at a forced angle of exactly -95, outside isQingDao, and with
        // nothing linked on top.
        if (!this.labObj.labRongQi.isQingDao && this.labObj.labRongQi.forceDeg == -95f && this.labObj.linkedBys.Count == 0)
        {
            this.labObj.chemContainer.ClearLiquid();
        }
        // Drawing runs after the tilt step so the meshes follow this frame's pose; the mesh and
        // particle fields are passed by ref, so these calls may replace them.
        this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
        this.labObj.labRongQi.DrawQiPao(this.labObj, ref this.gmePSQiPaoTypeA, ref this.gmePSQiPaoTypeB);
        this.labObj.labRongQi.DrawFennerelDian(this.labObj, ref this.gmePSFennerelDianTypeA, ref this.gmePSFennerelDianTypeB);
        // Steam is stopped while sealed; otherwise DrawZhengQi drives it.
        if (this.labObj.chemContainer.isMiFeng)
        {
            this.psParticleSteam.Stop();
        }
        else
        {
            this.labObj.labRongQi.DrawZhengQi(this.psParticleSteam);
        }
        this.labObj.labRongQi.DealQingDao(this.labObj, 0f);
        this.labObj.labRongQi.DealYiChu(this.labObj);
        // On the layer named by string entry 482 with mouseState 1 the body is held still: gravity
        // off, put to sleep and zero velocity. In every other case the stored gravity and
        // kinematic flags return, it wakes, and only the vertical velocity is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                this.labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (this.labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
            this.labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }
        // Shadows are on when Lab3D forces them or when the object is on the layer named by string
        // entry 482, and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)))
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }
        if (this.labObj.labRongQi.isZhenDang && !this.isShaking)
        {
            // A shake may start only when nothing is linked on top and there is either no link-to
            // or a single one of type string entry 648; otherwise the request is cancelled.
            if (this.labObj.linkedBys.Count == 0 && (this.labObj.linkedTos.Count == 0 || (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                this.backupPosition = base.gameObject.transform.position;
                this.backupeulerAngles = base.gameObject.transform.eulerAngles;
                // Shake pivot is raised above the object by the first two characters of mlType
                // parsed as a number times 0.0075, so a value of 10 puts it 0.075 higher; the
                // object is parented to the loaded prefab so it swings around that point.
                Vector3 position = base.gameObject.transform.position + new Vector3(0f, float.Parse(this.mlType.Substring(0, 2)) * 0.0075f, 0f);
                this.gmeShake = UnityEngine.Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), position, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = this.gmeShake.transform;
                this.isShaking = true;
                this.startTimeZD = Time.time;
            }
            else
            {
                this.labObj.labRongQi.isZhenDang = false;
                this.isShaking = false;
            }
        }
        if (this.isShaking)
        {
            // Once lifeTimeZD seconds have passed, the saved pose is restored, the helper
            // destroyed and isZhenDang cleared.
            if (Time.time - this.startTimeZD > this.labObj.labRongQi.lifeTimeZD)
            {
                this.isShaking = false;
                base.gameObject.transform.position = this.backupPosition;
                base.gameObject.transform.eulerAngles = this.backupeulerAngles;
                UnityEngine.Object.Destroy(this.gmeShake);
                this.labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the object is re-parented, the helper's z angle stepped, the object's
                // local rotation zeroed so it takes the helper's rotation, and it is detached
                // again, keeping the new world pose.
                base.gameObject.transform.parent = this.gmeShake.transform;
                if (this.labObj.labRongQi.boolZD)
                {
                    // Any stored angle above 180 has its sign flipped before it is compared
                    // against maxRadZD.
                    if (this.labObj.labRongQi.currentRadZD > 180f)
                    {
                        this.labObj.labRongQi.currentRadZD = -this.labObj.labRongQi.currentRadZD;
                    }
                    // boolZD selects the direction: the angle climbs by speedZD × deltaTime until
                    // it reaches maxRadZD, then flips and falls until minRadZD, then flips back,
                    // so it swings between the two bounds.
                    if (this.labObj.labRongQi.currentRadZD < this.labObj.labRongQi.maxRadZD)
                    {
                        this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
                        this.gmeShake.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
                    }
                    else
                    {
                        this.labObj.labRongQi.boolZD = false;
                        this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
                        this.gmeShake.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
                    }
                }
                else if (this.labObj.labRongQi.currentRadZD > this.labObj.labRongQi.minRadZD)
                {
                    this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
                    this.gmeShake.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
                }
                else
                {
                    this.labObj.labRongQi.boolZD = true;
                    this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
                    this.gmeShake.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
                }
                base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                base.gameObject.transform.parent = null;
            }
        }
        // During isQingDao or a shake, link-by points and every link-to except type string entry
        // 648 are disabled, so nothing new can attach while tilting or shaking.
        if (this.labObj.labRongQi.isQingDao || this.labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty2 in this.labObj.linkByPropertys)
            {
                linkByProperty2.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty2 in this.labObj.linkToPropertys)
            {
                linkToProperty2.isEnable = true;
            }
            // Re-applies the rule that the first link-to entry is off at any forced angle other
            // than 0 or 180, after everything was switched back on above.
            if (this.labObj.intDates[0] != 0 && this.labObj.intDates[0] != 180)
            {
                this.labObj.linkToPropertys[0].isEnable = false;
            }
        }
        // Link points are refreshed, links resolved and the object moved onto them, then clamped,
        // then the points refreshed again so others read positions that match the final clamped
        // pose.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        if (this.linkByCenterShiGuanKou != null)
        {
            // Only entry 0 is moved, and only when the opening child was found.
            this.labObj.linkByPropertys[0].position = this.linkByCenterShiGuanKou.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Entries 0, 1 and 3 follow the linkToCenter child and entry 2 follows the object origin;
        // entries must exist at all four indices.
        this.labObj.linkToPropertys[0].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[1].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        this.labObj.linkToPropertys[3].position = this.linkToCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While dragged on the layer named by string entry 482 with mouseState 1, links do not
        // move the object.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // Any link other than type string entry 648 makes the body kinematic and snaps it to
            // the partner's link-by position plus the stored relative offset.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    Vector3 localEulerAngles = base.transform.localEulerAngles;
                    // For type string entry 30800 a tilted object first has its rotation cleared,
                    // and is only positioned on a later frame once its z angle reads 0.
                    if (localEulerAngles.z != 0f)
                    {
                        base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                    }
                    else
                    {
                        this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    }
                }
                else
                {
                    // Subtracts the world-space offset of linkToCenter so that child, not the
                    // object origin, lands on the link point.
                    this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(this.linkToCenter.transform.localPosition);
                }
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
            {
                // For type string entry 648, when dragged on that layer or when it is the only
                // link, only z is copied from the linked object and x and y stay as they are;
                // entries whose object is no longer found are skipped.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                {
                    continue;
                }
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }
}
