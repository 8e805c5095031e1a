/*
 * Sets up and runs one container object in a 3D chemistry lab scene. Awake finds the child parts
 * and registers a LabObjectChem with Lab3D that has a five-entry menu, two link-by points and one
 * link-to point, and it records the starting transform and motion limits. Start fills in the
 * LabRongQi step tables and capacity, restores the recorded transform and runs one Update straight
 * away. Each frame, Update refreshes the chemical container and its meshes, sets up the rigidbody
 * for dragging, switches renderers on or off, then resolves links and clamps the position. The
 * helper methods copy child positions into the link properties so that Lab3D always sees the
 * current points.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;


public class _YingZhiBoLiGuan_S : MonoBehaviour
{
    private GameObject gmeBody;     //整体


    private LabObjectChem labObj;
    private GameObject linkByCenter1;
    private GameObject linkByCenter2;
    private GameObject linkToCenter;
    private GameObject cylinder1;
    private GameObject cylinder2;
    private GameObject sphere1;
    private GameObject sphere2;

    private GameObject gmeLiquidMesh;
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;

    /// <summary>
    /// Holds ten child meshes found under the names SolidMesh_KeLi0 to SolidMesh_KeLi9. The array
    /// is passed by ref to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    // Use this for initialization
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Child objects are found by name prefix, so the prefab's child names must begin with
        // these strings.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Body");
        linkByCenter1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject,"LinkByCenter1");
        linkByCenter2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "LinkByCenter2");
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "LinkToCenter");

        cylinder1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Cylinder");
        cylinder2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Cylinder");

        sphere1 = Lab3D.GetChildGameObjectStartsWith(linkByCenter1, "Sphere");
        sphere2 = Lab3D.GetChildGameObjectStartsWith(linkByCenter2, "Sphere");

        // The liquid mesh starts null and is handed to DrawAll by ref on every frame.
        gmeLiquidMesh = null;
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GasMesh");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMesh");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMesh_FenMo");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "SolidMesh_KeLi" + i);
        }
        // This scale multiplies the step heights in Start. At 1 it leaves them unchanged, for
        // example 0.027 * 1 = 0.027.
        initMeshScale = 1f;


        // The post-increment takes the current counter for this name and then advances it, so
        // ObjNameNO - 1 below gives the same number. If the counter is 3, the name ends in 3, the
        // counter becomes 4 and showName also ends in 3.
        this.gameObject.name = "C17H23NO7S (青霉素)" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.isMenuEnable = true;
        labObj.showName = "小青" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = "小青霉素瓶";
        labObj.type = "_YingZhiBoLiGuan_S";

        labObj.labMenu = new LabMenu();
        // iCount, iMenuState and strMenu are all sized 5 and must stay that way so the indexes 0
        // to 4 line up.
        labObj.labMenu.iCount = 5;
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = 1;
        labObj.labMenu.iMenuState[3] = 1;
        labObj.labMenu.iMenuState[4] = 1;

        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "旋转";
        labObj.labMenu.strMenu[1] = "信息";
        labObj.labMenu.strMenu[2] = "标签";
        labObj.labMenu.strMenu[3] = "移开";
        labObj.labMenu.strMenu[4] = "设置";
        labObj.settingDialogName = "LabSettingPanel_ChangeTransform_BLG";

        Lab3D.labObjs.Add(labObj);


        //------安置节点A---B
        Lab3D.LinkByProperty linkByProperty_A = new Lab3D.LinkByProperty();
        // Link point A takes at most one link of this type at child LinkByCenter1. Its bounds are
        // ±0.01 in x and y and ±0.0001 in z.
        linkByProperty_A.linkType = "Chem_EldTida_A";
        linkByProperty_A.linkNameSW = "LinkByCenter1";
        linkByProperty_A.maxLinkCount = 1;

        linkByProperty_A.rangeMin.x = -0.01f;
        linkByProperty_A.rangeMin.y = -0.01f;
        linkByProperty_A.rangeMin.z = -0.0001f;
        linkByProperty_A.rangeMax.x = 0.01f;
        linkByProperty_A.rangeMax.y = 0.01f;
        linkByProperty_A.rangeMax.z = 0.0001f;

        labObj.linkByPropertys.Add(linkByProperty_A);


        // Link point B matches A, except that it sits at child LinkByCenter2. Update treats the
        // container as closed only when two link-bys are attached.
        Lab3D.LinkByProperty linkByProperty_B = new Lab3D.LinkByProperty();
        linkByProperty_B.linkType = "Chem_EldTida_A";
        linkByProperty_B.linkNameSW = "LinkByCenter2";
        linkByProperty_B.maxLinkCount = 1;

        linkByProperty_B.rangeMin.x = -0.01f;
        linkByProperty_B.rangeMin.y = -0.01f;
        linkByProperty_B.rangeMin.z = -0.0001f;
        linkByProperty_B.rangeMax.x = 0.01f;
        linkByProperty_B.rangeMax.y = 0.01f;
        linkByProperty_B.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty_B);

        //------安置节点--顶
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        // The link-to point begins at the object's Awake position. UpdateLinkToPropertys replaces
        // that position with LinkToCenter's position afterwards.
        linkToProperty.linkType = "Object_PianDaoGan";
        linkToProperty.linkNameSW = "LinkToCenter";
        linkToProperty.xRevType = 2;
        linkToProperty.yRevType = 1;
        linkToProperty.position = this.gameObject.transform.position;
        linkToProperty.rangeMin.x = -0.1f;
        linkToProperty.rangeMax.x = 0.1f;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty._rangeMin = new Vector3(-0.09f, -0.03f, -0.03f);
        linkToProperty._rangeMax = new Vector3(0.09f, 0.03f, 0.03f);
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "_YingZhiBoLiGuan_S");


        //反应箱设置
        labObj.scale0 = this.transform.localScale;
        // Start restores the transform from these three values.
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.position0 = this.transform.position;

        labObj.isKinematic = false;
        // This needs a Rigidbody on the same GameObject. Without one, GetComponent returns null
        // and reading mass throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.isUseGravity = false;
        labObj.isRigidbody = true;
        labObj.isCastShadows = true;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        //position
        labObj.parentName = String.Empty;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The allowed box is the desktop shrunk by the object's margins. If desktopMin.x is -0.5,
        // the minimum x is -0.44, and y is raised by 0.0222 so the object rests on the surface.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.06f, Lab3D.labScene.desktopMin.y + 0.0222f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.06f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;
    }

    // Use this for initialization
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 3f;
        // Each row is a pair of values, and there are HRCount rows.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 1;
        labObj.labRongQi.HRStep[1, 0] = 0.027f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 1;


        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        // This second row pairs 0.027 with 60, while the first row pairs 0 with 0.
        labObj.labRongQi.HVStep[1, 0] = 0.027f;
        labObj.labRongQi.HVStep[1, 1] = 60;

        labObj.labRongQi.SQXb2 = 1.5f;

        labObj.chemContainer.fMaxV = 0.00013f;

        // fMaxV is assigned before this call.
        LabRongQi.initGasDX(labObj.chemContainer);

        //=======================================================================
        //反应箱设置
        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity and then rotating by eulerAngles0 gives exactly the rotation that
        // was recorded in Awake.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody == true)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here lets links, renderers and clamping take effect before the first
        // rendered frame.
        Update();
    }

    // Update is called once per frame
    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    void Update()
    {
        LabRongQi.UpdateChemContainer(labObj.chemContainer, 0f);

        // The flag is cleared every frame, so removing a link opens the container again on the
        // next frame.
        labObj.chemContainer.isMiFeng = false;
        if (labObj.linkedBys.Count == 2)
        {
            labObj.chemContainer.isMiFeng = true;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh,
       ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        // While the object is being dragged with the mouse held (mouseState 1), gravity is turned
        // off and all motion is stopped.
        if (this.gameObject.layer == LayerMask.NameToLayer("DragObjNow") && Lab3D.mouseState == 1)
        {
            if (rigidbody != null)
            {
                rigidbody.useGravity = false;
                rigidbody.isKinematic = false;
                rigidbody.Sleep();
                rigidbody.velocity = Vector3.zero;
            }
        }
        else if (rigidbody != null)
        {
            rigidbody.useGravity = labObj.isUseGravity;
            rigidbody.isKinematic = labObj.isKinematic;
            rigidbody.WakeUp();
            // When not dragging, only vertical speed is kept. A velocity of (0.2, -1, 0.1) becomes
            // (0, -1, 0), so the object can fall but cannot slide.
            rigidbody.velocity = new Vector3(0f, rigidbody.velocity.y, 0f);
        }

        //=========================================================================
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkByCenter2") == null)
        {
            // Each cylinder is shown only while its own link-by point has something attached.
            cylinder2.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            cylinder2.GetComponent<Renderer>().enabled = true;
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "LinkByCenter1") == null)
        {
            cylinder1.GetComponent<Renderer>().enabled = false;
        }
        else
        {
            cylinder1.GetComponent<Renderer>().enabled = true;
        }


        // The body casts a shadow if the global flag is set or if the object is being dragged.
        // Otherwise its shadow is turned off.
        if (Lab3D.isAlwaysShowShadow == true)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (this.gameObject.layer == LayerMask.NameToLayer("DragObjNow"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // The order matters. Link points are refreshed first, Lab3D then resolves link-tos, this
        // object follows its links, and the position is clamped. The final refresh makes the
        // stored points match the clamped transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Index 0 is A at LinkByCenter1 and index 1 is B at LinkByCenter2, in the order they were
        // added in Awake.
        labObj.linkByPropertys[0].position = linkByCenter1.transform.position;
        labObj.linkByPropertys[1].position = linkByCenter2.transform.position;

    }

    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }



    [MethodImplAttribute(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While the object is being dragged with the mouse held, links do not move it.
        if (this.gameObject.layer == LayerMask.NameToLayer("DragObjNow") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Object_PianDaoGan")
            {
                // For a link of any other type, the object becomes kinematic and snaps to the
                // partner's link point plus the stored offset.
                this.gameObject.GetComponent<Rigidbody>().isKinematic = true;
                this.gameObject.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For a link of type Object_PianDaoGan, the object follows only if it is being dragged
            // or if this is its only link-to.
            if (this.gameObject.layer != LayerMask.NameToLayer("DragObjNow") && labObj.linkedTos.Count != 1)
            {
                //额定装配只能有一个    
                continue;
            }

            GameObject gmeObjLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object; x and y stay where they are.
            this.gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gmeObjLinked.transform.position.z);
        }
    }

}
