/*
 * Builds and runs one tube-shaped lab object in the 3D chemistry scene. Awake finds child
 * GameObjects by name prefix, fills a LabObjectChem with placement limits, physics flags, a
 * five-entry menu, two link-by anchors and one link-to anchor, then registers it in Lab3D.labObjs.
 * Start restores the saved transform, applies the rigidbody flags and fills the container's height
 * step tables before running Update once. Each Update refreshes the chem container, tilts the tube
 * from its isQingDao flag and linked state, draws the contents, switches physics while
 * Lab3D.mouseState is 1, and re-snaps the object to its links.
 */
using UnityEngine;

public class chm_chu_YingZhiBoLiGuan : MonoBehaviour
{
    /// <summary>
    /// Renderer holder whose shadow casting mode Update switches every frame.
    /// </summary>
    private GameObject gmeBody;
    private LabObjectChem labObj;
    /// <summary>
    /// Child anchors whose world positions are copied into linkByPropertys[0] and [1] on every
    /// refresh, so other objects link against where the tube is now.
    /// </summary>
    private GameObject linkByCenter1;
    private GameObject linkByCenter2;
    private GameObject linkToCenter;
    private GameObject cylinder1;
    private GameObject cylinder2;
    private GameObject sphere1;
    private GameObject sphere2;
    /// <summary>
    /// Starts null and is passed by ref to DrawAll, which receives the field itself and not a copy.
    /// </summary>
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Scales the height breakpoints in Start; it stays at 1, so those breakpoints are used as
    /// written.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, one per SolidMeshKeLi0 to SolidMeshKeLi9 child, handed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    /// <summary>
    /// One-shot latch: the tilt under isQingDao is applied only once per stretch of that flag being
    /// true. It defaults to false, so the tilt happens only after at least one Update has seen
    /// isQingDao false.
    /// </summary>
    private bool isZhengZhi;

    private void Awake()
    {
        this.labObj = new LabObjectChem();
        this.gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Body");
        // The global counter is read and then incremented, so showName below uses ObjNameNO - 1 to
        // get the same number; with the counter at 4 the name is HardGlassTube4, the counter
        // becomes 5, and showName is "Hard glass tube4".
        base.gameObject.name = "HardGlassTube" + Lab3D.ObjNameNO++;
        this.linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkByCenter1");
        this.linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkByCenter2");
        this.linkToCenter = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "LinkToCenter");
        this.cylinder1 = Lab3D.GetChildGameObjectStartsWith(this.linkByCenter1, "Cylinder1");
        this.cylinder2 = Lab3D.GetChildGameObjectStartsWith(this.linkByCenter2, "Cylinder2");
        this.sphere1 = Lab3D.GetChildGameObjectStartsWith(this.linkByCenter1, "Sphere1");
        this.sphere2 = Lab3D.GetChildGameObjectStartsWith(this.linkByCenter2, "Sphere2");

        gmeLiquidMesh = null;
        this.initMeshScale = 1f;
        this.gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GasMesh");
        this.gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMesh");
        this.gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshFenMo");
        this.gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            this.gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "SolidMeshKeLi" + i);
        }
        this.labObj.name = base.gameObject.name;
        this.labObj.type = "chm_chu_YingZhiBoLiGuan";
        this.labObj.prefabName = "LaboratoryProject/Prefab/Chm_chu_27_YingZhiBoLiGuan";
        this.labObj.eulerAngles0 = base.transform.eulerAngles;
        this.labObj.position0 = base.transform.position;
        this.labObj.gmeObj = base.gameObject;

        this.labObj.showName = "Hard glass tube" + (Lab3D.ObjNameNO - 1);
        this.labObj.scale0 = base.transform.localScale;
        // Movement box is the desktop bounds shrunk by 0.06 on each x side and 0.03 on each z
        // side, with the floor raised by 0.0222 and the top left at the desktop maximum.
        this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        this.labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        this.labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        this.labObj.limitMinVelocity = Vector3.zero;
        this.labObj.limitEXType = 1;
        this.labObj.limitEYType = 1;
        this.labObj.limitEZType = 0;
        this.labObj.limitVXType = 1;
        this.labObj.limitVYType = 1;
        this.labObj.limitVZType = 1;
        this.labObj.limitPXType = 2;
        this.labObj.limitPYType = 2;
        this.labObj.limitPZType = 2;
        this.labObj.isKinematic = false;
        // Reads mass from the root Rigidbody, so the prefab must carry one; without it this access
        // throws and the object is never registered.
        this.labObj.mass = this.labObj.gmeObj.GetComponent<Rigidbody>().mass;
        this.labObj.isRigidbody = true;
        this.labObj.isUseGravity = false;
        this.labObj.isCastShadows = true;
        this.labObj.isMenuEnable = true;
        this.labObj.labMenu = new LabMenu();
        // strMenu and iMenuState are parallel arrays indexed alike and sized to iCount; entries 2
        // and 3 start in state 2, the rest in state 0.
        this.labObj.labMenu.strMenu = new string[5];
        this.labObj.labMenu.strMenu[0] = "显示物质结构";
        this.labObj.labMenu.strMenu[1] = "显示原子结构";
        this.labObj.labMenu.strMenu[2] = "模拟自动控温";
        this.labObj.labMenu.strMenu[3] = "模拟自动退出";
        this.labObj.labMenu.strMenu[4] = "查看结构封面";
        this.labObj.labMenu.iCount = 5;
        this.labObj.labMenu.iMenuState = new int[5];
        this.labObj.labMenu.iMenuState[0] = 0;
        this.labObj.labMenu.iMenuState[1] = 0;
        this.labObj.labMenu.iMenuState[2] = 2;
        this.labObj.labMenu.iMenuState[3] = 2;
        this.labObj.labMenu.iMenuState[4] = 0;
        this.labObj.settingDialogName = "LaboratoryProject/Prefab/Physics_InputField";
        this.labObj.parentName = string.Empty;
        // intDates[0] tracks the tilt set in Update: it is -90 minus the z angle, so -90 when
        // level, -110 at +20 degrees and -70 at -20 degrees.
        this.labObj.intDates.Add(0);
        this.labObj.intDates[0] = -90;
        // Two link-by anchors that differ only in name; each takes at most one link, within ±0.02
        // in x and z and -0.05 to 0.03 in y around the anchor.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LinkByCenter1";
        linkByProperty.linkType = "Line";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        this.labObj.linkByPropertys.Add(linkByProperty);
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LinkByCenter2";
        linkByProperty.linkType = "Line";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.z = -0.02f;
        linkByProperty.rangeMax.z = 0.02f;
        linkByProperty.rangeMin.x = -0.02f;
        linkByProperty.rangeMax.x = 0.02f;
        linkByProperty.rangeMin.y = -0.05f;
        linkByProperty.rangeMax.y = 0.03f;
        this.labObj.linkByPropertys.Add(linkByProperty);
        // Both the _range vectors and the individual rangeMin/rangeMax components are filled; the
        // position set here is overwritten each frame from the LinkToCenter child.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Line";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty._rangeMin = new Vector3(-0.15f, -0.03f, -0.03f);
        linkToProperty._rangeMax = new Vector3(0.15f, 0.03f, 0.03f);
        linkToProperty.rangeMin.x = -0.15f;
        linkToProperty.rangeMax.x = 0.15f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.xRevType = 2;
        linkToProperty.yRevType = 1;
        this.labObj.linkToPropertys.Add(linkToProperty);
        // Registration comes last, so Lab3D receives an object that is already fully configured.
        Lab3D.AddTCBoxA(this.labObj, "chm_chu_YingZhiBoLiGuan");
        Lab3D.labObjs.Add(this.labObj);
    }

    private void Start()
    {
        // Reapplies the transform captured in Awake; the rotation is reset to identity before
        // Rotate so the saved Euler angles are not added to the current ones.
        this.labObj.gmeObj.transform.localScale = this.labObj.scale0;
        this.labObj.gmeObj.transform.position = this.labObj.position0;
        this.labObj.gmeObj.transform.rotation = Quaternion.identity;
        this.labObj.gmeObj.transform.Rotate(this.labObj.eulerAngles0);
        if (this.labObj.isRigidbody)
        {
            this.labObj.gmeObj.GetComponent<Rigidbody>().useGravity = this.labObj.isUseGravity;
            this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = this.labObj.isKinematic;
        }
        // Clamps the position and velocity to the limits set in Awake before the anchor positions
        // are first published.
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();

        // Each step table row is (height, value). Both HRStep rows give 1, so that value stays
        // constant from height 0 to 0.027, while HVStep goes from 0 at height 0 to 13 at 0.027.
        this.labObj.labRongQi.degStep = 3F;
        this.labObj.chemContainer.fMaxV = 0.00013F;
        this.labObj.labRongQi.HRCount = 2;
        this.labObj.labRongQi.HRStep = new float[this.labObj.labRongQi.HRCount, 2];
        this.labObj.labRongQi.HRStep[0, 0] = (0f * initMeshScale);
        this.labObj.labRongQi.HRStep[0, 1] = 1f;
        this.labObj.labRongQi.HRStep[1, 0] = (0.027f * initMeshScale);
        this.labObj.labRongQi.HRStep[1, 1] = 1f;
        this.labObj.labRongQi.SQXb2 = 1.5f;
        this.labObj.labRongQi.HVCount = 2;
        this.labObj.labRongQi.HVStep = new float[this.labObj.labRongQi.HVCount, 2];
        this.labObj.labRongQi.HVStep[0, 0] = (0f * initMeshScale);
        this.labObj.labRongQi.HVStep[0, 1] = 0f;
        this.labObj.labRongQi.HVStep[1, 0] = 0.027f;
        this.labObj.labRongQi.HVStep[1, 1] = 13F;
        LabRongQi.initGasDX(this.labObj.chemContainer);
        // Runs one Update right away so the container, tilt and meshes are in their current state
        // before the first rendered frame.
        this.Update();
    }

    private void Update()
    {
        LabRongQi.UpdateChemContainer(this.labObj.chemContainer, 0f);
        // isMiFeng is cleared every frame and set only while exactly two linked-by entries exist.
        this.labObj.chemContainer.isMiFeng = false;
        if (this.labObj.linkedBys.Count == 2)
        {
            this.labObj.chemContainer.isMiFeng = true;
        }
        if (this.labObj.labRongQi.isQingDao)
        {
            // Tilt direction follows the first linked-by entry: none or LinkByCenter2 gives +20
            // degrees about z, LinkByCenter1 gives -20. A link with any other name leaves the
            // angle alone, but the latch is still cleared.
            if (this.isZhengZhi)
            {
                if (this.labObj.linkedBys.Count == 0)
                {
                    this.labObj.intDates[0] = -110;
                    base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, 20f);
                }
                else if (this.labObj.linkedBys[0].linkNameSW == "LinkByCenter2")
                {
                    this.labObj.intDates[0] = -110;
                    base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, 20f);
                }
                else if (this.labObj.linkedBys[0].linkNameSW == "LinkByCenter1")
                {
                    this.labObj.intDates[0] = -70;
                    base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, -20f);
                }
                this.isZhengZhi = false;
            }
        }
        else
        {
            // While isQingDao is false the tube is forced level every frame and the latch is
            // rearmed for the next tilt.
            this.labObj.intDates[0] = -90;
            base.transform.eulerAngles = new Vector3(base.transform.eulerAngles.x, base.transform.eulerAngles.y, 0f);
            this.isZhengZhi = true;
        }
        // Contents are drawn before DealQingDao and DealYiChu run, so those two act on the state
        // just drawn.
        this.labObj.labRongQi.DrawAll(this.labObj, ref this.gmeLiquidMesh, ref this.gmeGasMesh, ref this.gmeSolidMeshFenMo, ref this.gmeSolidMeshKeLi);
        this.labObj.labRongQi.DealQingDao(this.labObj, 0f);
        this.labObj.labRongQi.DealYiChu(this.labObj);

        if (base.gameObject.layer == LayerMask.NameToLayer("LabObject") && Lab3D.mouseState == 1)
        {
            // With mouseState 1 on the LabObject layer, gravity is turned off and the body is put
            // to sleep with zero velocity, so it follows the pointer without drifting.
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
            // Otherwise the stored flags are restored and only the vertical velocity is kept,
            // which cancels any sideways slide every frame.
            this.labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, this.labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // The global flag forces shadows on; without it the body casts shadows only while on the
        // LabObject layer.
        if (Lab3D.isAlwaysShowShadow)
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (base.gameObject.layer != LayerMask.NameToLayer("LabObject"))
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            this.gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Anchor positions are refreshed before UpdateLinkTos so links are resolved against this
        // frame's positions, then refreshed again after snapping and clamping so other objects
        // read the final ones.
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(this.labObj);
        this.UpdateTransFormForLink();
        Lab3D.FixPosition(this.labObj);
        Lab3D.FixVelocity(this.labObj);
        this.UpdateLinkByPropertys();
        this.UpdateLinkToPropertys();
    }

    /// <summary>
    /// Index 0 is LinkByCenter1 and index 1 is LinkByCenter2, matching the order they were added in
    /// Awake.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
        this.labObj.linkByPropertys[0].position = this.linkByCenter1.transform.position;
        this.labObj.linkByPropertys[1].position = this.linkByCenter2.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        this.labObj.linkToPropertys[0].position = this.linkToCenter.transform.position;
        this.labObj.linkToPropertys[1].position = this.linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // No snapping while the object is being moved by the mouse, so the pointer keeps control.
        if (Lab3D.mouseState == 1 && base.gameObject.layer == LayerMask.NameToLayer("LabObject"))
        {
            return;
        }
        GameObject linkedGmeObj = null;
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            // A real link makes the body kinematic and places it at the anchor position plus the
            // stored offset; when several links qualify, the last one in the list decides the
            // position.
            if (linkedTo.linkType != "None")
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                this.labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (this.labObj.gmeObj.layer == LayerMask.NameToLayer("LabObject") || this.labObj.linkedTos.Count == 1)
            {
                linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                this.labObj.gmeObj.transform.position = new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
            }
        }
    }
}
