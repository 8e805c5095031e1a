/*
 * Registers the attached object as a lab object and keeps it in step with the scene each frame.
 * Awake finds the child meshes, builds a LabObjectChem with its starting transform, desktop
 * position limits and one "Center" link point, and adds it to Lab3D.labObjs. Start fills the
 * container's step tables, builds its meshes, sets its maximum volume and restores the saved
 * transform. Each Update switches the rigidbody between frozen and free by layer and mouse state,
 * redraws the contents, snaps to linked objects and clamps position and velocity. Link positions
 * are refreshed before and after the snapping, so other objects read where this one ended up.
 */
using UnityEngine;

public class chm_zenvano_042_BoLiPian : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObjectChem labObj;
    GameObject linkByCenter;

    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children named "Solid_1_0" to "Solid_1_9", filled by index in Awake and passed by ref to
    /// DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi;
    void Awake()
    {
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "Link_Center");
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid_0");
        gmeSolidMeshKeLi = new GameObject[10];
        for(int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "Solid_1_"+i);
        }

        gmeObjMain = gameObject;
        // The counter is post-incremented, so the name and showName use the same number: with
        // ObjNameNO at 5, the name ends in 5, the counter becomes 6, and showName is "#5".
        gmeObjMain.name = "chm_zenvano_042_BoLiPian" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.showName = "#" + (Lab3D.ObjNameNO-1);
        labObj.parentName = string.Empty;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Needs a Rigidbody on this object; without one GetComponent returns null and reading mass
        // throws.
        labObj.mass = gmeObjMain.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lowest allowed y is 0.003 above the desktop minimum; the other bounds match the
        // desktop exactly.
        labObj.limitMinPosition= new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f,Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "Center";
        linkByProperty.linkNameSW = "Link_Center";
        linkByProperty.maxLinkCount = 1;
        // Acceptance box for the centre link: ±0.04 in x and z, but -0.01 to 0.02 in y.
        linkByProperty.rangeMin.x = -0.04f;
        linkByProperty.rangeMax.x = 0.04f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.02f;
        linkByProperty.rangeMin.z = -0.04f;
        linkByProperty.rangeMax.z = 0.04f;
        labObj.linkByPropertys.Add(linkByProperty);
        Lab3D.AddTCBoxA(labObj, linkByProperty.linkType);

        Lab3D.labObjs.Add(labObj);

    }
    void Start()
    {
        // The three HRStep rows must be filled before CreatInitMesh, which builds the meshes from
        // them.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6f;

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.002f;
        labObj.labRongQi.HRStep[0, 1] = 0.010f;
        labObj.labRongQi.HRStep[1, 0] = 0.0021f;
        labObj.labRongQi.HRStep[1, 1] = 0.015f;
        labObj.labRongQi.HRStep[2, 0] = 0.0022f;
        labObj.labRongQi.HRStep[2, 1] = 0.040f;

        labObj.labRongQi.CreatInitMesh(true,true,true);

        labObj.labRongQi.HVCount = 2;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0022f;
        labObj.labRongQi.HVStep[1, 1] = 2f;

        // Maximum volume comes from the last HVStep row: 2 × 1e-6 gives 2e-6.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1,1] * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity first so Rotate applies the saved angles from zero instead
        // of adding them to the current rotation.
        labObj.gmeObj.transform.rotation= Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody false, so this block runs only if the flag is changed before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    void Update()
    {
        // While on the "NotRing" layer with mouseState 1, the body is held: no gravity, asleep,
        // zero velocity.
        if (gmeObjMain.layer == LayerMask.NameToLayer("NotRing") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                // Only vertical velocity is kept, so the object can still fall but stops drifting
                // sideways.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y,0);
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // Link points are refreshed before UpdateLinkTos, which works from them, and again after
        // snapping and clamping so they match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    //根据GmeObj更新Link
    public void UpdateLinkByPropertys()
    {
        // Only index 0 exists; Awake adds a single link property.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToPropperty in labObj.linkToPropertys)
        {
            linkToPropperty.position = labObj.gmeObj.transform.position;
        }
    }
    //为Link对象赋Transform属性
    public void UpdateTransFormForLink()
    {
        // Same held state as in Update: no snapping while the object is being held.
        if (gmeObjMain.layer == LayerMask.NameToLayer("NotRing") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Each link that is not "ZhiDing" places the object at its link point plus an offset;
            // with several, the last one in the list wins.
            if (linkedTo.linkType != "ZhiDing")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("NotRing") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject go = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, go.transform.position.z);
                }
            }
        }
    }
}
