/*
 * Registers this object as a chemistry lab item with two sockets that others can link into and two
 * attach points of its own, then keeps that registration in step with the scene every frame. Awake
 * builds the LabObjectChem record (movement limits, link properties, menu) and adds it to
 * Lab3D.labObjs. Start restores the recorded transform and rigidbody flags, clamps the object, and
 * runs one Update pass at once. Each Update reads the chemical container to drive the sealed flag,
 * gas colour and solid meshes, sets rigidbody behaviour for dragging, then moves and clamps the
 * object and refreshes link points. The link property lists are read by index, so the order of the
 * Add calls in Awake must match the indices written in UpdateLinkByPropertys and
 * UpdateLinkToPropertys.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _YouXingGuan_S : MonoBehaviour
{
    //定义对象
    private GameObject gmeBody;

    /// <summary>
    /// Child objects whose world positions are copied into the link properties; the first two are
    /// sockets (linkByPropertys 0 and 1), the last two are this object's own attach points.
    /// </summary>
    private GameObject linkByCenter1;
    private GameObject linkByCenter2;
    private GameObject linkToCenter1;
    private GameObject linkToCenter2;
    /// <summary>
    /// Found under the socket objects, not under the root; each cylinder's renderer is shown only
    /// while its socket is occupied.
    /// </summary>
    private GameObject cylinder1;
    private GameObject cylinder2;
    private GameObject sphere1;
    private GameObject sphere2;

    /// <summary>
    /// Tinted every frame with the container's mixed gas colour.
    /// </summary>
    public MeshRenderer MRInnerGasMesh;

    /// <summary>
    /// The seven solid meshes are always shown, hidden, re-materialled and coloured together as one
    /// group.
    /// </summary>
    public MeshRenderer MRInnerSolidMesh1;
    public MeshRenderer MRInnerSolidMesh2;
    public MeshRenderer MRInnerSolidMesh3;
    public MeshRenderer MRInnerSolidMesh4;
    public MeshRenderer MRInnerSolidMesh5;
    public MeshRenderer MRInnerSolidMesh6;
    public MeshRenderer MRInnerSolidMesh7;
    private LabObjectChem labObj;
    private float initMeshScale;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55006));
        // The global counter is read and then incremented, so each instance gets a distinct name;
        // labObj.name copies it below, so the rename must come first.
        this.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55022) + Lab3D.ObjNameNO++;
        linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18282));
        linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42704));
        linkToCenter1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602));
        linkToCenter2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632));
        // These lookups search the socket objects, so the cylinders and spheres must be their
        // descendants for the lookups to succeed.
        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18334));
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31662));
        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18356));
        sphere2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31684));
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(55050);
        labObj.type = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19584);
        // The scene-placed transform is saved here and put back on the object in Start.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        labObj.isCastShadows = true;
        // Start and Update call GetComponent<Rigidbody>() on this object because of this flag, so
        // the prefab needs a Rigidbody.
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        // Each position axis uses type 2 with both a minimum and a maximum, while the rotation and
        // velocity axes below use type 1 and only set a minimum.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The desktop bounds are shrunk by 0.06 on each side in x and 0.03 in z, and the floor is
        // raised by 0.0222; for a desk spanning x 0 to 1, the allowed x range is 0.06 to 0.94.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // The socket is keyed by the same name string used to find linkByCenter1, takes one link
        // at most, and accepts a match within ±0.01 in x and y but only ±0.0001 in z.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18496);
        linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18282);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        // The second socket mirrors the first and is keyed to linkByCenter2's name string, so it
        // becomes index 1.
        linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18496);
        linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42704);
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Four link-to entries follow: each attach point is registered once per link type, giving
        // indices 0 and 1 for linkToCenter1 and 2 and 3 for linkToCenter2.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602);
        linkToProperty.position = linkToCenter1.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 2;
        // The y window runs from -0.035 to 0.045 and is not centred on the attach point, while
        // _rangeMin and _rangeMax span ±0.09 in y.
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0f, -0.09f, -0f);
        linkToProperty._rangeMax = new Vector3(0f, 0.09f, 0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602);
        linkToProperty.position = linkToCenter1.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 2;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0f, -0.09f, -0f);
        linkToProperty._rangeMax = new Vector3(0f, 0.09f, 0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19748);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632);
        linkToProperty.position = linkToCenter2.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 2;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0f, -0.09f, -0f);
        linkToProperty._rangeMax = new Vector3(0f, 0.09f, 0f);
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19124);
        linkToProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632);
        linkToProperty.position = linkToCenter2.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 2;
        linkToProperty.rangeMin.y = -0.035f;
        linkToProperty.rangeMax.y = 0.045f;
        linkToProperty._rangeMin = new Vector3(-0f, -0.09f, -0f);
        linkToProperty._rangeMax = new Vector3(0f, 0.09f, 0f);
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19584));
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount must equal the lengths of strMenu and iMenuState; the first entry gets state 1
        // and the other two get state 2.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(30336);
        labObj.labMenu.strMenu[2] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42846);
        //以上初始化
        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // The container's maximum volume is set before it is passed to initGasDX.
        labObj.chemContainer.fMaxV = 0.0002f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity before Rotate, so the final rotation equals
        // eulerAngles0 and is not added on top of the placed rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamping runs after the transform is restored, so a saved position outside the desk
        // bounds is pulled back in before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here applies the container visuals and link placement immediately instead
        // of waiting for the first frame.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The flag is cleared every frame and set only when exactly two objects are linked in,
        // which with one link per socket means both sockets are filled.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count == 2)
        {
            labObj.chemContainer.isMiFeng = true;
        }
        // The solid volume passed on is twice the container's all_guti_tiji, so 0.5 becomes 1.
        labObj.labRongQi.solidV = labObj.chemContainer.all_guti_tiji * 2;
        labObj.labRongQi.MixQiTi(labObj.chemContainer);
        MRInnerGasMesh.material.color = labObj.labRongQi.gasColor;
        labObj.labRongQi.DealYiChu(labObj);

        // Below 50 all solid meshes are hidden; at 50 or above they are shown, so 49.9 hides them
        // and 50 shows them.
        if (labObj.chemContainer.all_zhi_liang < 50)
        {
            MRInnerSolidMesh1.enabled = false;
            MRInnerSolidMesh2.enabled = false;
            MRInnerSolidMesh3.enabled = false;
            MRInnerSolidMesh4.enabled = false;
            MRInnerSolidMesh5.enabled = false;
            MRInnerSolidMesh6.enabled = false;
            MRInnerSolidMesh7.enabled = false;
        }
        else
        {
            // isChanged is cleared only in this branch, so while the value stays under 50 a
            // pending material reload waits until it reaches 50.
            if (labObj.isChanged)
            {
                labObj.isChanged = false;
                bool hasSpecialSolid = false;
                // yp and yp_mol are read with the same index, so the two lists must stay parallel;
                // the loop stops at the first listed symbol above 0.01 mol.
                for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
                {
                    string symbol = labObj.chemContainer.yp[i].symbol;
                    if ((symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22528)
                        || symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42998)
                        || symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(22504)
                        || symbol == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43034))
                        && labObj.chemContainer.yp_mol[i] > 0.01f)
                    {
                        hasSpecialSolid = true;
                        break;
                    }
                }
                if (hasSpecialSolid)
                {
                    // One material path is used when any listed symbol is present and another
                    // otherwise, and each renderer loads it separately.
                    MRInnerSolidMesh1.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh2.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh3.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh4.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh5.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh6.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                    MRInnerSolidMesh7.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43064)) as Material;
                }
                else
                {
                    MRInnerSolidMesh1.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh2.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh3.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh4.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh5.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh6.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                    MRInnerSolidMesh7.material = Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(43154)) as Material;
                }
            }
            // Meshes are re-enabled and recoloured every frame in this branch, even when no
            // material was reloaded.
            MRInnerSolidMesh1.enabled = true;
            MRInnerSolidMesh2.enabled = true;
            MRInnerSolidMesh3.enabled = true;
            MRInnerSolidMesh4.enabled = true;
            MRInnerSolidMesh5.enabled = true;
            MRInnerSolidMesh6.enabled = true;
            MRInnerSolidMesh7.enabled = true;
            // Renderer.material gives each renderer its own material instance, so the colour is
            // set on all seven one by one.
            Color color = LabRongQi.MixGuTi_Only_Color(labObj.chemContainer);
            MRInnerSolidMesh1.material.color = color;
            MRInnerSolidMesh2.material.color = color;
            MRInnerSolidMesh3.material.color = color;
            MRInnerSolidMesh4.material.color = color;
            MRInnerSolidMesh5.material.color = color;
            MRInnerSolidMesh6.material.color = color;
            MRInnerSolidMesh7.material.color = color;
        }

        // While the object is on the named layer and Lab3D.mouseState is 1, the body is held
        // still: gravity off, put to sleep, velocity zeroed.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Outside that state the recorded flags are restored and only vertical velocity is
            // kept, so (0.2, -1, 0.3) becomes (0, -1, 0).
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // A socket counts as occupied when Lab3D finds a link made into it under that socket name.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18282)) == null)
            cylinder1.GetComponent<Renderer>().enabled = false;
        else
            cylinder1.GetComponent<Renderer>().enabled = true;

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(42704)) == null)
            cylinder2.GetComponent<Renderer>().enabled = false;
        else
            cylinder2.GetComponent<Renderer>().enabled = true;

        // The points are refreshed before the link update so it sees current positions, and again
        // after moving and clamping so the stored points match the object's final pose this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //更新关联变换点
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Indices 0 and 1 follow the order of the Add calls in Awake.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;
    }
    //更新被关联变换点
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Both entries of each attach point share its position; index 4 takes the root position,
        // so the list needs at least five entries here.
        labObj.linkToPropertys[0].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter1.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[3].position = linkToCenter2.transform.position;
        labObj.linkToPropertys[4].position = gameObject.transform.position;
    }
    //通过被关联变换点得到关联体位置
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Same held-object test as in Update: while it is held, link placement is skipped so the
        // drag is not overridden.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For every link type except the named one, the body becomes kinematic and is placed
            // so that its attach point sits on the other object's socket.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                if (linkedTo.linkToProperty.linkNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31602))
                {
                    // TransformVector turns the attach point's local offset into a world offset
                    // that includes rotation and scale; with the socket at (1,0,0), zero
                    // relativePosition and an offset of (0,0.05,0), the root ends at (1,-0.05,0).
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition
                        - this.gameObject.transform.TransformVector(linkToCenter1.transform.localPosition);
                }
                else if (linkedTo.linkToProperty.linkNameSW == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(31632))
                {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition
                        - this.gameObject.transform.TransformVector(linkToCenter2.transform.localPosition);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                //获取关联体3D对象
                GameObject gmeLinkByObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                // x and y stay where the object already is, so the object keeps its own position
                // in the plane and only lines up with the linked object in depth.
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkByObj.transform.position.z);
            }
        }
    }
}
