/*
 * Runs one interactive lab object in a Unity scene. Awake finds the child parts, picks one of six
 * size variants from the object's name prefix, and registers a LabObjectChem in Lab3D.labObjs with
 * movement limits, link slots and a ten-entry menu. Start finds the companion object in
 * gmeFenCengShape, fills the labRongQi geometry tables scaled to the body's size, and stops the
 * particle systems. Each Update copies one substance into the companion, recomputes menu states,
 * applies the target angle in intDates[0] or runs a timed shake, redraws meshes and effects, and
 * refreshes link anchors around Lab3D's link resolution. LateUpdate blends the two liquid
 * materials' colours, and the trigger callbacks keep gmeLinkByColliders current.
 */
using UnityEngine;
using UnityEngine.Rendering;

public partial class chm_zenvano_051_ShiGuan_S : MonoBehaviour
{
    /// <summary>
    /// Pose saved when a shake starts and written back when it ends, because the shake briefly
    /// parents the object under a spawned pivot and swings it.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // Each child is found by name prefix through Lab3D.GetChildGameObjectStartsWith. Start,
        // Update and LateUpdate use these fields without null checks, so the prefab must contain
        // matching children.
        this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
        this.gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29574));
        this.gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29614));
        this.gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29654));
        this.gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29700));
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        this.linkByCenterShiGuanKou = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182));
        // The name prefix selects one of six variants. Each branch sets mlType and fml, then
        // renames the object with Lab3D.ObjNameNO, post-incrementing that shared counter so each
        // renamed instance gets its own number. If no prefix matches, mlType stays null, fml stays
        // 0 and the name is kept.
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
        // The liquid child's MeshFilter is kept so Update can replace its mesh with cut copies.
        this.gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774));
        this.mesh = this.gmeLiquidMesh.GetComponent<MeshFilter>();
        // Renderer.material gives this renderer its own material instance, so the colour changes
        // in LateUpdate affect only this object.
        this.liquidMaterial = this.gmeLiquidMesh.GetComponent<MeshRenderer>().material;
        this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29798));
        // The scale factors compare the body's scale with fixed reference sizes. A body
        // localScale.x of 0.048 gives initMeshScaleX 2, which doubles every horizontal measure in
        // Start's tables and the menu offset.
        this.initMeshScaleX = this.gmeBody.transform.localScale.x / 0.024f;
        this.initMeshScaleY = this.gmeBody.transform.localScale.y / 0.02146f;
        // Volume factor relative to the largest variant. fml 98.125 gives 1, and fml 6.28 gives
        // 0.064. Start multiplies every volume entry by this value.
        this.initmlScale = this.fml / 98.125f;
        this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29816));
        this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29838));
        // Fills the fixed ten-slot gmeSolidMeshKeLi from children whose prefix has the index 0 to
        // 9 appended. Update passes the array by ref to DrawAll.
        for (int i = 0; i < 10; i++)
        {
            this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29870) + i);
        }
        // labObj is the record that Lab3D and the link code read. The chemContainer back-reference
        // lets container code reach the owning object.
        this.labObj = new LabObjectChem();
        this.labObj.gmeObj = base.gameObject;
        this.labObj.name = base.gameObject.name;
        // When a prefix matched, ObjNameNO - 1 is the number just appended to the name, so
        // showName and name carry the same number.
        this.labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47720) + (Lab3D.ObjNameNO - 1);
        this.labObj.parentName = string.Empty;
        this.labObj.chemContainer.labObj = this.labObj;
        // Second chain keyed on mlType, setting prefabName and type. halfR is 0.03 in every
        // variant branch, so only the error branch leaves it at 0.
        if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47728);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22348);
            this.halfR = 0.03f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47808);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22376);
            this.halfR = 0.03f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47888);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18636);
            this.halfR = 0.03f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47970);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18606);
            this.halfR = 0.03f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48052);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18576);
            this.halfR = 0.03f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            this.labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48134);
            this.labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18546);
            this.halfR = 0.03f;
        }
        else
        {
            Debug.LogError(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48216));
        }
        // Initial pose recorded here. Start writes it back before the first frame.
        this.labObj.position0 = base.transform.position;
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.scale0 = base.transform.localScale;
        this.labObj.isCastShadows = true;
        this.labObj.isRigidbody = true;
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        // Mass comes from the Rigidbody if there is one, otherwise 1.
        Rigidbody rigidbody = this.labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            this.labObj.mass = rigidbody.mass;
        }
        else
        {
            this.labObj.mass = 1f;
        }
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        // Placement limits are the desktop box inset by halfR on x and z only. A desktopMin.x of 0
        // gives limitMinPosition.x 0.03, so the origin stays 0.03 from the side edges, while y
        // uses the desktop bounds unchanged.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + this.halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + this.halfR);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - this.halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - this.halfR);
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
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

        // Two link-by slots share one anchor name and one box and differ only in linkType. Each
        // accepts one link within -0.02..0.02 on x and z and -0.05..0.03 on y around the anchor.
        // UpdateLinkByPropertys moves that anchor to linkByCenterShiGuanKou every frame.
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
        this.labObj.linkByPropertys.Add(linkByProperty);

        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48238);
        linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47182);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        this.labObj.linkByPropertys.Add(linkByProperty);

        // Vertical tolerance for the first two link-to slots grows with the variant, from 0.04 to
        // 0.1. With no variant it stays -1, and the ranges below keep their defaults.
        float linkRangeY = -1f;
        if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47282))
        {
            linkRangeY = 0.04f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47356))
        {
            linkRangeY = 0.048f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47432))
        {
            linkRangeY = 0.06f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47512))
        {
            linkRangeY = 0.072f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47592))
        {
            linkRangeY = 0.08f;
        }
        else if (this.mlType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47672))
        {
            linkRangeY = 0.1f;
        }

        // Slot 0 of linkToPropertys, centred on linkToCenter and checked by collider trigger.
        // Update disables it whenever intDates[0] is neither 0 nor 180.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        // The range is symmetric: linkRangeY 0.048 gives -0.048..0.048. Both rangeMin/rangeMax and
        // the underscore copies get the same values.
        if (linkRangeY > 0f)
        {
            linkToProperty.rangeMin.y = -linkRangeY;
            linkToProperty.rangeMax.y = linkRangeY;
            linkToProperty._rangeMin.y = -linkRangeY;
            linkToProperty._rangeMax.y = linkRangeY;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        this.labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.yRevType = 2;
        if (linkRangeY > 0f)
        {
            linkToProperty.rangeMin.y = -linkRangeY;
            linkToProperty.rangeMax.y = linkRangeY;
            linkToProperty._rangeMin.y = -linkRangeY;
            linkToProperty._rangeMax.y = linkRangeY;
        }
        linkToProperty.ryRevType = 1;
        linkToProperty.ry = 0f;
        linkToProperty.isCheckByColliderTrigger = true;
        this.labObj.linkToPropertys.Add(linkToProperty);

        // Slot 2 is anchored at the object's own origin by UpdateLinkToPropertys and is not
        // trigger-checked. UpdateTransFormForLink places the object for this link type without
        // subtracting the linkToCenter offset.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838);
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin = new Vector3(0f, 0f, 0f);
        linkToProperty.isCheckByColliderTrigger = false;
        this.labObj.linkToPropertys.Add(linkToProperty);

        // UpdateLinkToPropertys writes index 3 of linkToPropertys, so the list needs a fourth
        // entry after the three added above.
        Lab3D.AddTCBoxA(this.labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(20242));
        // intDates[0] holds the target tilt that Update passes to RotateAround in degrees. It
        // starts at 0, and Update acts on the values 0, -45, -95 and 180.
        this.labObj.intDates.Add(0);
        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        // The menu offset scales with body width: initMeshScaleX 1 gives (30, 30, 0).
        this.labObj.labMenu.menuPosition = new Vector3(30f * this.initMeshScaleX, 30f * this.initMeshScaleX, 0f);
        this.labObj.labMenu.iCount = 10;
        this.labObj.labMenu.strMenu = new string[10];
        // Update skips any menu entry whose state is -1. Entry 2 is the only one that starts at
        // another value, so unless other code changes the states, only entry 2 is recomputed.
        this.labObj.labMenu.iMenuState = new int[10];
        this.labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30014);
        this.labObj.labMenu.iMenuState[0] = -1;
        this.labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30122);
        this.labObj.labMenu.iMenuState[1] = -1;
        this.labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48304);
        this.labObj.labMenu.iMenuState[2] = 1;
        this.labObj.labMenu.strMenu[3] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30232);
        this.labObj.labMenu.iMenuState[3] = -1;
        this.labObj.labMenu.strMenu[4] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        this.labObj.labMenu.iMenuState[4] = -1;
        this.labObj.labMenu.strMenu[5] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48414);
        this.labObj.labMenu.iMenuState[5] = -1;
        this.labObj.labMenu.strMenu[6] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48530);
        this.labObj.labMenu.iMenuState[6] = -1;
        this.labObj.labMenu.strMenu[7] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48648);
        this.labObj.labMenu.iMenuState[7] = -1;
        this.labObj.labMenu.strMenu[8] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48766);
        this.labObj.labMenu.iMenuState[8] = -1;
        this.labObj.labMenu.strMenu[9] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        this.labObj.labMenu.iMenuState[9] = -1;
        this.labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30550);
        // Adding to Lab3D.labObjs in Awake lets other objects find this one in their Start,
        // because Unity runs the Awake of every scene object before any Start.
        Lab3D.labObjs.Add(this.labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Looks for the LabObjectChem whose gmeObj is the companion. If none matches,
        // labFenCengShape and fenCengMaterial stay null.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.gmeObj == this.gmeFenCengShape)
            {
                this.labFenCengShape = labObject as LabObjectChem;
                this.fenCengMaterial = Lab3D.GetChildGameObjectStartsWith(this.gmeFenCengShape, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29774)).GetComponent<MeshRenderer>().material;
            }
        }
        // psParticleSteam is a public field, so it has to be assigned on the component. It is
        // stopped here and started only through DrawZhengQi.
        this.psParticleSteam.Stop();

        var rongQi = this.labObj.labRongQi;
        rongQi.HRCount = 10;
        rongQi.degStep = 3f;
        // Ten rows of two values. The first column, scaled by initMeshScaleY, rises from 0.002 to
        // 0.1991. The second column is scaled by initMeshScaleX. CreatInitMesh builds
        // labRongQi.initMesh from these rows, and Update later cuts that mesh.
        rongQi.HRStep = new float[rongQi.HRCount, 2];
        rongQi.HRStep[0, 0] = 0.002f * this.initMeshScaleY;
        rongQi.HRStep[0, 1] = 0.0031f * this.initMeshScaleX;
        rongQi.HRStep[1, 0] = 0.003f * this.initMeshScaleY;
        rongQi.HRStep[1, 1] = 0.0062f * this.initMeshScaleX;
        rongQi.HRStep[2, 0] = 0.004f * this.initMeshScaleY;
        rongQi.HRStep[2, 1] = 0.0075f * this.initMeshScaleX;
        rongQi.HRStep[3, 0] = 0.005f * this.initMeshScaleY;
        rongQi.HRStep[3, 1] = 0.0085f * this.initMeshScaleX;
        rongQi.HRStep[4, 0] = 0.006f * this.initMeshScaleY;
        rongQi.HRStep[4, 1] = 0.00935f * this.initMeshScaleX;
        rongQi.HRStep[5, 0] = 0.007f * this.initMeshScaleY;
        rongQi.HRStep[5, 1] = 0.01f * this.initMeshScaleX;
        rongQi.HRStep[6, 0] = 0.008f * this.initMeshScaleY;
        rongQi.HRStep[6, 1] = 0.0106f * this.initMeshScaleX;
        rongQi.HRStep[7, 0] = 0.009f * this.initMeshScaleY;
        rongQi.HRStep[7, 1] = 0.0111f * this.initMeshScaleX;
        rongQi.HRStep[8, 0] = 0.01f * this.initMeshScaleY;
        rongQi.HRStep[8, 1] = 0.0113f * this.initMeshScaleX;
        rongQi.HRStep[9, 0] = 0.1991f * this.initMeshScaleY;
        rongQi.HRStep[9, 1] = 0.0113f * this.initMeshScaleX;
        rongQi.CreatInitMesh(true, true, true);

        // Two height/volume rows. The last row's volume, 98 × initmlScale, also sets fMaxV below.
        rongQi.HVCount = 2;
        rongQi.HVStep = new float[rongQi.HVCount, 2];
        rongQi.HVStep[0, 0] = 0.001f * this.initMeshScaleY;
        rongQi.HVStep[0, 1] = 0f;
        rongQi.HVStep[1, 0] = 0.198f * this.initMeshScaleY;
        rongQi.HVStep[1, 1] = 98f * this.initmlScale;

        // Six rows of three. The first column falls from 90 to 30 while the second rises to 98 ×
        // initmlScale, so the volumes shrink with the variant. The third column is zero in every
        // row.
        rongQi.QDCount = 6;
        rongQi.QDStep = new float[rongQi.QDCount, 3];
        rongQi.QDStep[0, 0] = 90f;
        rongQi.QDStep[0, 1] = 0f;
        rongQi.QDStep[0, 2] = 0f;
        rongQi.QDStep[1, 0] = 85f;
        rongQi.QDStep[1, 1] = 30f * this.initmlScale;
        rongQi.QDStep[1, 2] = 0f;
        rongQi.QDStep[2, 0] = 80f;
        rongQi.QDStep[2, 1] = 60f * this.initmlScale;
        rongQi.QDStep[2, 2] = 0f;
        rongQi.QDStep[3, 0] = 75f;
        rongQi.QDStep[3, 1] = 80f * this.initmlScale;
        rongQi.QDStep[3, 2] = 0f;
        rongQi.QDStep[4, 0] = 70f;
        rongQi.QDStep[4, 1] = 90f * this.initmlScale;
        rongQi.QDStep[4, 2] = 0f;
        rongQi.QDStep[5, 0] = 30f;
        rongQi.QDStep[5, 1] = 98f * this.initmlScale;
        rongQi.QDStep[5, 2] = 0f;

        // Three symmetric rows around a zero middle row: -95.1 pairs with +0.0115 ×
        // initMeshScaleX, and 95.1 pairs with the negated width.
        rongQi.QDSolidCount = 3;
        rongQi.QDSolidStep = new float[rongQi.QDSolidCount, 2];
        rongQi.QDSolidStep[0, 0] = -95.1f;
        rongQi.QDSolidStep[0, 1] = 0.0115f * this.initMeshScaleX;
        rongQi.QDSolidStep[1, 0] = 0f;
        rongQi.QDSolidStep[1, 1] = 0f;
        rongQi.QDSolidStep[2, 0] = 95.1f;
        rongQi.QDSolidStep[2, 1] = -0.0115f * this.initMeshScaleX;

        // qingDaoPoint.y equals the top HRStep height. Update uses half of it as the rotation
        // pivot for angle snaps.
        rongQi.qingDaoPoint = new Vector2(-0.0111f * this.initMeshScaleX, 0.1991f * this.initMeshScaleY);
        rongQi.yBottomQD = 0.002f * this.initMeshScaleY;
        rongQi.maxHeightQD = 0.25f * this.initMeshScaleX;
        rongQi.SQXb2 = 0.2f;
        rongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * this.initMeshScaleY, 0f);
        rongQi.daoGuanAxisMax = new Vector3(0f, 0.1988f * this.initMeshScaleY, 0f);
        rongQi.daoGuanAxisR = 0.009f * this.initMeshScaleX;
        // fMaxV is the last HVStep volume times 1E-06. The largest variant gives 98 → 9.8e-5, and
        // the 6.28 variant gives 6.272 → 6.272e-6. initGasDX runs only after this assignment.
        this.labObj.chemContainer.fMaxV = rongQi.HVStep[rongQi.HVCount - 1, 1] * 1E-06f;
        LabRongQi.initGasDX(this.labObj.chemContainer);

        rongQi.psSolidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        rongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.001f, 0f);
        rongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.01f, 0f);
        rongQi.psFennerelDianTypeBPosition = new Vector3(0f, 0.01f, 0f);
        // Caches the emission and shape modules of each of the four particle systems and stops
        // each one, so none emits until the Draw calls in Update drive them.
        rongQi.psSolidQiPao = this.gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        rongQi.emSolidQiPao = rongQi.psSolidQiPao.emission;
        rongQi.shapeSolidQiPao = rongQi.psSolidQiPao.shape;
        rongQi.psSolidQiPao.Stop();
        rongQi.psLiquidQiPao = this.gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        rongQi.emLiquidQiPao = rongQi.psLiquidQiPao.emission;
        rongQi.shapeLiquidQiPao = rongQi.psLiquidQiPao.shape;
        rongQi.psLiquidQiPao.Stop();
        rongQi.psFennerelDianTypeA = this.gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        rongQi.emFennerelDianTypeA = rongQi.psFennerelDianTypeA.emission;
        rongQi.shapeFennerelDianTypeA = rongQi.psFennerelDianTypeA.shape;
        rongQi.psFennerelDianTypeA.Stop();
        rongQi.psFennerelDianTypeB = this.gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        rongQi.emFennerelDianTypeB = rongQi.psFennerelDianTypeB.emission;
        rongQi.shapeFennerelDianTypeB = rongQi.psFennerelDianTypeB.shape;
        rongQi.psFennerelDianTypeB.Stop();

        // Resets the transform to the pose recorded in Awake. Rotation is cleared to identity
        // before Rotate, so eulerAngles0 is applied from zero and not added to an existing tilt.
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        // Rigidbody flags follow labObj: gravity off and non-kinematic, as set in Awake.
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        // Clamps to the limits and refreshes the anchors, then calls Update directly so the first
        // frame already has meshes, menu states and links computed.
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        this.Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Update()
    {
        // Keeps the companion at its parent's origin with no local rotation while it is active.
        if (this.gmeFenCengShape.activeSelf)
        {
            this.gmeFenCengShape.transform.localPosition = Vector3.zero;
            this.gmeFenCengShape.transform.localEulerAngles = Vector3.zero;
        }
        // Syncs the substance found under this key. When this object's volume of it differs from
        // vFenCeng, the difference is added to the companion by volume, and vFenCeng then records
        // the new volume. For example, going from 2 to 5 adds 3. If this object lacks the
        // substance (index -1), nothing is synced.
        if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556)) != -1
            && this.vFenCeng != this.labObj.chemContainer.yp_tiji[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))])
        {
            this.labFenCengShape.chemContainer.AddYP_By_ml(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556), this.labObj.chemContainer.yp_tiji[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))] - this.vFenCeng);
            // The two dissolved substances are brought up to this tube's mole amounts, so only the
            // change since the last sync is added.
            if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786)) != -1)
            {
                int idxFenCeng = this.labFenCengShape.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786));
                // Example: this object holds 0.03 mol and the companion 0.01 mol, so 0.02 is
                // added. A substance absent from the companion counts as 0.
                this.labFenCengShape.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786), this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786))] - (idxFenCeng != -1 ? this.labFenCengShape.chemContainer.yp_mol[idxFenCeng] : 0f));
            }
            if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814)) != -1)
            {
                int idxFenCeng = this.labFenCengShape.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814));
                this.labFenCengShape.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814), this.labObj.chemContainer.yp_mol[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814))] - (idxFenCeng != -1 ? this.labFenCengShape.chemContainer.yp_mol[idxFenCeng] : 0f));
            }
            this.vFenCeng = this.labObj.chemContainer.yp_tiji[this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(29556))];
        }
        // The sealed flag is rebuilt every frame. It is reset to false and becomes true only
        // through the check in the loop below.
        this.labObj.chemContainer.isMiFeng = false;
        for (int i = 0; i < this.labObj.linkedBys.Count; i++)
        {
            LabObject linkedByObject = Lab3D.FindLabObjectByGuid(this.labObj.linkedBys[i].linkByGuid);
            // Only the first linked-by object whose name has the prefix and which itself has
            // linkedBys is examined. The loop breaks after it whether or not it lies within 0.001
            // of linkByCenterShiGuanKou.
            if (linkedByObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18452)) && linkedByObject.linkedBys.Count > 0)
            {
                if (Vector3.Distance(this.linkByCenterShiGuanKou.transform.position, linkedByObject.gmeObj.transform.position) < 0.001f)
                {
                    this.labObj.chemContainer.isMiFeng = true;
                }
                break;
            }
        }
        // Slot 0 is switched off at any angle other than 0 or 180. The link-enable block near the
        // end of Update applies the same rule again after it re-enables the slots.
        if (this.labObj.intDates[0] != 0 && this.labObj.intDates[0] != 180)
        {
            this.labObj.linkToPropertys[0].isEnable = false;
        }
        // Menu states are recomputed only when both menu flags are on. Entry 0 starts at 1, and
        // any one of these forces it to 0: sealed, pouring, isDaoZhi, anything linked by, more
        // than one link-to, or a single link-to of a type other than the excepted one.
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
                if (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    this.labObj.labMenu.iMenuState[0] = 0;
                }
            }
            // Entries 5 and 6 default to 2. Entry 5 drops to 0 when intDates[0] is 0, entry 6 when
            // it is -45, and either one drops to 0 when the object is linked to more than one
            // object.
            if (this.labObj.labMenu.iMenuState[5] != -1)
            {
                this.labObj.labMenu.iMenuState[5] = 2;
                if (this.labObj.intDates[0] == 0)
                {
                    this.labObj.labMenu.iMenuState[5] = 0;
                }
                if (this.labObj.linkedTos.Count > 1)
                {
                    this.labObj.labMenu.iMenuState[5] = 0;
                }
                if (this.labObj.linkedTos.Count == 2 && this.labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    this.labObj.labMenu.iMenuState[5] = 0;
                }
            }
            if (this.labObj.labMenu.iMenuState[6] != -1)
            {
                this.labObj.labMenu.iMenuState[6] = 2;
                if (this.labObj.intDates[0] == -45)
                {
                    this.labObj.labMenu.iMenuState[6] = 0;
                }
                if (this.labObj.linkedTos.Count > 1)
                {
                    this.labObj.labMenu.iMenuState[6] = 0;
                }
                if (this.labObj.linkedTos.Count == 2 && this.labObj.linkedTos[0].linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                {
                    this.labObj.labMenu.iMenuState[6] = 0;
                }
            }
            // Entry 1 is 1 only while isDaoZhi or isQingDao is set, and 0 otherwise.
            if (this.labObj.labMenu.iMenuState[1] != -1)
            {
                this.labObj.labMenu.iMenuState[1] = 1;
                if (!this.labObj.labRongQi.isDaoZhi && !this.labObj.labRongQi.isQingDao)
                {
                    this.labObj.labMenu.iMenuState[1] = 0;
                }
            }
            // Entry 2 is 0 with several link-tos or with a single link-to of a non-excepted type,
            // and 1 otherwise.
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
        // Pouring forces forceDeg to 180 and clears isForceDeg. While shaking, angle snaps are
        // skipped altogether.
        if (this.labObj.labRongQi.isQingDao)
        {
            this.labObj.labRongQi.isForceDeg = false;
            this.labObj.labRongQi.forceDeg = 180f;
        }
        else if (!this.labObj.labRongQi.isZhenDang)
        {
            int deg = this.labObj.intDates[0];
            // A snap happens only when intDates[0] is one of the four angles and forceDeg is more
            // than 1 degree from it. With target -45, a forceDeg of 0 (45 off) snaps, but -44.5
            // does not. Any other intDates[0] value never triggers a snap.
            if ((deg == 0 && Mathf.Abs(this.labObj.labRongQi.forceDeg) > 1f)
                || (deg == -45 && Mathf.Abs(this.labObj.labRongQi.forceDeg - -45f) > 1f)
                || (deg == -95 && Mathf.Abs(this.labObj.labRongQi.forceDeg - -95f) > 1f)
                || (deg == 180 && Mathf.Abs(this.labObj.labRongQi.forceDeg - 180f) > 1f))
            {
                this.labObj.labRongQi.isForceDeg = true;
                this.labObj.labRongQi.forceDeg = this.labObj.intDates[0];
                // The pivot is at local (0, qingDaoPoint.y / 2, 0), which is about y 0.0996 at
                // initMeshScaleY 1. Rotating about a point leaves that point fixed, so the world
                // pivot computed once stays valid for both RotateAround calls. The first call
                // undoes the current z tilt, identity clears any x or y rotation, and the second
                // call applies the target about z.
                Vector3 rotateCenter = new Vector3(0f, this.labObj.labRongQi.qingDaoPoint.y / 2f, 0f);
                Vector3 rotateCenterWorld = base.gameObject.transform.TransformPoint(rotateCenter);
                this.labObj.gmeObj.transform.RotateAround(rotateCenterWorld, Vector3.forward, -this.labObj.gmeObj.transform.eulerAngles.z);
                this.labObj.gmeObj.transform.rotation = Quaternion.identity;
                this.labObj.gmeObj.transform.RotateAround(rotateCenterWorld, Vector3.forward, this.labObj.intDates[0]);
            }
        }
        // At -95, while not pouring and with nothing linked by, the liquid is cleared every frame
        // this holds.
        if (!this.labObj.labRongQi.isQingDao && this.labObj.labRongQi.forceDeg == -95f && this.labObj.linkedBys.Count == 0)
        {
            this.labObj.chemContainer.ClearLiquid();
        }
        // DrawAll rebuilds the liquid, gas and solid meshes from the container state. It takes the
        // mesh objects by ref.
        this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
        // Unless all liquid equals the synced volume vFenCeng, the liquid mesh is trimmed twice.
        // The first cut starts from initMesh with this object's cut plane. The second cuts that
        // result with the companion's plane, using the opposite side argument.
        if (this.vFenCeng != this.labObj.chemContainer.all_yeti_tiji)
        {
            this.mesh.mesh = LabMesh.CreatCutMesh(1, 0f, this.labObj.labRongQi.cutPlanePosition, this.labObj.labRongQi.initMesh, this.mesh.mesh);
            this.mesh.mesh = LabMesh.CreatCutMesh(-1, 0f, this.labFenCengShape.labRongQi.cutPlanePosition, this.mesh.mesh, this.mesh.mesh);
        }
        this.labObj.labRongQi.DrawQiPao(this.labObj, ref this.gmePSQiPaoTypeA, ref this.gmePSQiPaoTypeB);
        this.labObj.labRongQi.DrawFennerelDian(this.labObj, ref this.gmePSFennerelDianTypeA, ref this.gmePSFennerelDianTypeB);
        // Steam stays off while sealed. Otherwise DrawZhengQi decides its output each frame.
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
        // While the object is on the named layer and Lab3D.mouseState is 1, the body is held
        // still: gravity and kinematic off, put to sleep, velocity zeroed. Otherwise the flags
        // come back from labObj, the body is woken, and only the y velocity is kept, so horizontal
        // motion is dropped each frame.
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
        // Shadows are on when the global switch is set or the object is on the named layer, and
        // off otherwise.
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
        // A shake starts only when nothing is linked by and there are no link-tos, or exactly one
        // link-to of the excepted type. Otherwise the request is cancelled at once by clearing
        // isZhenDang.
        if (this.labObj.labRongQi.isZhenDang && !this.isShaking)
        {
            if (this.labObj.linkedBys.Count == 0
                && (this.labObj.linkedTos.Count == 0
                    || (this.labObj.linkedTos.Count == 1 && this.labObj.linkedTos[0].linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))))
            {
                this.backupPosition = base.gameObject.transform.position;
                this.backupeulerAngles = base.gameObject.transform.eulerAngles;
                // The first two characters of mlType must parse as a number. A parsed 20 places
                // the spawned pivot 0.15 above the object.
                Vector3 shakePosition = base.gameObject.transform.position + new Vector3(0f, float.Parse(this.mlType.Substring(0, 2)) * 0.0075f, 0f);
                this.gmeShake = Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(48886)), shakePosition, Quaternion.identity) as GameObject;
                // The isShaking block below runs in this same frame, so the first swing step
                // happens immediately.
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
            // After lifeTimeZD seconds, the saved pose is restored, the pivot is destroyed and
            // isZhenDang is cleared.
            if (Time.time - this.startTimeZD > this.labObj.labRongQi.lifeTimeZD)
            {
                this.isShaking = false;
                base.gameObject.transform.position = this.backupPosition;
                base.gameObject.transform.eulerAngles = this.backupeulerAngles;
                Object.Destroy(this.gmeShake);
                this.labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                // Each frame the object is parented under the pivot, the pivot's z angle is set,
                // and the local rotation is zeroed so the object takes the pivot's rotation. It is
                // then unparented with its world pose kept, so the rest of Update and the physics
                // see a free object.
                base.gameObject.transform.parent = this.gmeShake.transform;
                // The angle ping-pongs. While boolZD is true it rises toward maxRadZD, then it
                // falls toward minRadZD, moving speedZD per second; speedZD 90 with a 0.02 s frame
                // moves 1.8 per frame. Any value above 180 is negated first, so 190 becomes -190.
                if (this.labObj.labRongQi.boolZD)
                {
                    if (this.labObj.labRongQi.currentRadZD > 180f)
                    {
                        this.labObj.labRongQi.currentRadZD = -this.labObj.labRongQi.currentRadZD;
                    }
                    if (this.labObj.labRongQi.currentRadZD < this.labObj.labRongQi.maxRadZD)
                    {
                        this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        this.labObj.labRongQi.boolZD = false;
                        this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else if (this.labObj.labRongQi.currentRadZD > this.labObj.labRongQi.minRadZD)
                {
                    this.labObj.labRongQi.currentRadZD -= this.labObj.labRongQi.speedZD * Time.deltaTime;
                }
                else
                {
                    this.labObj.labRongQi.boolZD = true;
                    this.labObj.labRongQi.currentRadZD += this.labObj.labRongQi.speedZD * Time.deltaTime;
                }
                this.gmeShake.transform.eulerAngles = new Vector3(0f, 0f, this.labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                base.gameObject.transform.parent = null;
            }
        }
        // While pouring, shaking or at -45, every link slot except the excepted type is disabled.
        // In all other states every slot is enabled again, but for the first holder slot while
        // tilted.
        if (this.labObj.labRongQi.isQingDao || this.labObj.labRongQi.isZhenDang || this.labObj.intDates[0] == -45)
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
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
            if (this.labObj.intDates[0] != 0 && this.labObj.intDates[0] != 180)
            {
                this.labObj.linkToPropertys[0].isEnable = false;
            }
        }
        // Anchors are refreshed before Lab3D.UpdateLinkTos so it reads current positions.
        // UpdateTransFormForLink and FixPosition may then move the object, so the anchors are
        // refreshed again to match the final pose.
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        this.UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        // Adds colliders on the named layer without a duplicate check, so a repeated enter adds a
        // second entry. Each exit removes one.
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
            this.labObj.gmeLinkByColliders.Add(other.gameObject);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778)))
        {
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

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Colours depend on which of three substance keys are present, checked in order. Blends
        // use t = (Time.time - startTimeZD) / lifeTimeZD, which Color.Lerp clamps to 0..1, so t is
        // 0.5 halfway through a shake and 1 at its end. Each frame starts from liquidMaterial's
        // current colour, so the blend builds up across frames, and fenCengMaterial also blends
        // from liquidMaterial's colour.
        if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(126134)) != -1)
        {
            if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814)) != -1)
            {
                // isShaked latches true once any shake is seen. It is cleared only in the branch
                // below where the third key is absent.
                if (this.labObj.labRongQi.isZhenDang)
                {
                    this.isShaked = true;
                }
                if (this.isShaked)
                {
                    if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786)) != -1)
                    {
                        this.fenCengMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.6392157f, 0.1254902f, 0.6392157f, 0.49411765f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                        this.liquidMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(1f, 0.41568628f, 0.13333334f, 0.5882353f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                    }
                    else
                    {
                        this.fenCengMaterial.color = new Color(0.6392157f, 0.1254902f, 0.6392157f, 0.49411765f);
                        this.liquidMaterial.color = new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f);
                        this.isShaked = false;
                    }
                }
                else
                {
                    this.liquidMaterial.color = new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f);
                    this.fenCengMaterial.color = new Color(0.6392157f, 0.1254902f, 0.6392157f, 0.49411765f);
                }
            }
            else if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(120786)) != -1)
            {
                if (this.labObj.labRongQi.isZhenDang)
                {
                    this.isShaked = true;
                }
                if (this.isShaked)
                {
                    if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814)) != -1)
                    {
                        this.fenCengMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.6392157f, 0.1254902f, 0.6392157f, 0.49411765f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                    }
                    else
                    {
                        this.fenCengMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                    }
                    this.liquidMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(1f, 0.3529412f, 0f, 0.5882353f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                }
                else
                {
                    // Before any shake, startTimeZD is 0, so t is Time.time / lifeTimeZD and stays
                    // clamped at 1 once that much time has passed.
                    this.liquidMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.7058824f, 0.7764706f, 0.8f, 0.19607843f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                    this.fenCengMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.7607843f, 0.41960785f, 0.11372549f, 0.4509804f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                }
            }
        }
        else if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(126274)) != -1)
        {
            if (this.labObj.chemContainer.GetYPIndex(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(108814)) != -1)
            {
                if (this.labObj.labRongQi.isZhenDang)
                {
                    this.isShaked = true;
                }
                if (this.isShaked)
                {
                    this.fenCengMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                    this.liquidMaterial.color = Color.Lerp(this.liquidMaterial.color, new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f), (Time.time - this.startTimeZD) / this.labObj.labRongQi.lifeTimeZD);
                }
                else
                {
                    this.liquidMaterial.color = new Color(0.69803923f, 0.7764706f, 0.8f, 0.2f);
                    this.fenCengMaterial.color = new Color(0.6392157f, 0.1254902f, 0.6392157f, 0.49411765f);
                }
            }
        }
        else
        {
            // With none of the keys present, the companion material is set fully transparent
            // (alpha 0).
            this.fenCengMaterial.color = new Color(0f, 0f, 0f, 0f);
        }
        // Each particle system is corrected with its emitter child's local position. The last
        // argument is 0 for both QiPao systems and 1 and 2 for the FennerelDian pair.
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psSolidQiPao, this.labObj, this.gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psLiquidQiPao, this.labObj, this.gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeA, this.labObj, this.gmePSFennerelDianTypeA.transform.localPosition, 1);
        LabRongQi.PSXiuZheng(this.labObj.labRongQi.psFennerelDianTypeB, this.labObj, this.gmePSFennerelDianTypeB.transform.localPosition, 2);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Guarded because the anchor child may be missing. Both link-by slots then keep their last
        // positions.
        if (this.linkByCenterShiGuanKou != null)
        {
            this.labObj.linkByPropertys[0].position = this.linkByCenterShiGuanKou.transform.position;
            this.labObj.linkByPropertys[1].position = this.linkByCenterShiGuanKou.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Slots 0, 1 and 3 follow linkToCenter. Slot 2 follows the object's origin, which matches
        // how UpdateTransFormForLink places it.
        this.labObj.linkToPropertys[0].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[1].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[2].position = base.gameObject.transform.position;
        this.labObj.linkToPropertys[3].position = this.linkToCenter.transform.position;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No snapping while the object is held on the named layer with mouseState 1.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // For every non-excepted link the body becomes kinematic and is snapped to the partner
            // anchor plus relativePosition. Except for slot 2's type, it is then moved back by
            // linkToCenter's local offset turned into a world vector. With an offset of (0, 0.1,
            // 0) at scale 1 and no rotation, the origin lands 0.1 below the target, so
            // linkToCenter itself sits on it.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkType == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30800))
                {
                    this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                else
                {
                    this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition - base.gameObject.transform.TransformVector(this.linkToCenter.transform.localPosition);
                }
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || this.labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinkByFather = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, gmeLinkByFather.transform.position.z);
                }
            }
        }
    }

    private GameObject gmeBody;

    /// <summary>
    /// Child whose world position anchors link-to slots 0, 1 and 3 and offsets the snap in
    /// UpdateTransFormForLink.
    /// </summary>
    private GameObject linkToCenter;

    /// <summary>
    /// Child that anchors both link-by slots and is the reference point for the sealed check.
    /// </summary>
    private GameObject linkByCenterShiGuanKou;

    /// <summary>
    /// Pivot spawned from Resources for the duration of a shake and destroyed when it ends.
    /// </summary>
    private GameObject gmeShake;

    private GameObject gmeLiquidMesh;

    private float initMeshScaleX;

    private float initMeshScaleY;

    private float initmlScale;

    private GameObject gmeGasMesh;

    private GameObject gmeSolidMesh;

    private GameObject gmeSolidMeshFenMo;

    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    private GameObject gmePSQiPaoTypeA;

    private GameObject gmePSQiPaoTypeB;

    /// <summary>
    /// Assigned on the component. Start stops it, and Update either stops it or hands it to
    /// DrawZhengQi.
    /// </summary>
    public ParticleSystem psParticleSteam;

    private GameObject gmePSFennerelDianTypeA;

    private GameObject gmePSFennerelDianTypeB;

    private LabObjectChem labObj;

    /// <summary>
    /// Variant key set from the name prefix in Awake. Its first two characters are parsed as a
    /// number when a shake starts.
    /// </summary>
    private string mlType;

    /// <summary>
    /// Variant value from Awake. Divided by 98.125 it gives initmlScale.
    /// </summary>
    private float fml;

    /// <summary>
    /// Inset applied to the desktop limits on x and z.
    /// </summary>
    private float halfR;

    /// <summary>
    /// Time.time when the last shake began. Also the start of LateUpdate's colour blends.
    /// </summary>
    private float startTimeZD;

    private bool isShaking;

    /// <summary>
    /// Companion object assigned on the component. Update pins it, copies one substance into it,
    /// and uses its cut plane to trim this object's liquid mesh.
    /// </summary>
    public GameObject gmeFenCengShape;

    private LabObjectChem labFenCengShape;

    /// <summary>
    /// Volume of the synced substance last copied to the companion. Update adds only the change
    /// since then.
    /// </summary>
    private float vFenCeng;

    private MeshFilter mesh;

    private Material liquidMaterial;

    private Material fenCengMaterial;

    /// <summary>
    /// Latch set by any shake that keeps LateUpdate on its blended colour path.
    /// </summary>
    private bool isShaked;
}
