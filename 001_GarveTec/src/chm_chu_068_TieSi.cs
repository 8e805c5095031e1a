using UnityEngine;


    public partial class chm_chu_068_TieSi : MonoBehaviour {
        /// <summary>
        /// Cached copy of the wire mesh's vertices. Update edits this array in place and writes it
        /// back, so any vertex it moves stays moved in later frames.
        /// </summary>
        Vector3[] vertices;
        private Mesh mesh;

    public GameObject gmeIn;
    public GameObject gmeShapeTieSi;

    private LabObjectChem labObj;
    private LabObjectChem parentLabObj;
    private bool istrue;

    void Awake () {
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        // The name takes the counter before it is incremented, so showName uses ObjNameNO-1 to
        // carry the same number as the name.
        gameObject.name = "tiesi" + Lab3D.ObjNameNO++;

        labObj.isCastShadows = true;
        labObj.isFreeObject = true;
        labObj.name = gameObject.name;
        labObj.showName = "铁丝" + (Lab3D.ObjNameNO-1);
        labObj.parentName = string.Empty;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.settingDialogName = string.Empty;
        // Movement is bounded by the desktop box, with the lower y raised by 0.005 so the object
        // stays just above the surface.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x , Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinEulerAngles = gameObject.transform.localEulerAngles;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        Lab3D.AddTCBoxA(labObj, "yangbian");

        labObj.prefabName = string.Empty;
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // strMenu, iMenuState and iCount must agree: three entries, each with state 2.
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "display";
        labObj.labMenu.strMenu[1] = "properties";
        labObj.labMenu.strMenu[2] = "hideChemistryObject";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iCount = 3;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        // Reading MeshFilter.mesh gives this object its own mesh instance, so the vertex edits in
        // Update do not change other objects using the same asset.
        mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;

        // The spawn transform is stored here and re-applied in Start.
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;

        labObj.chemContainer.isShowWDAndQY = false;
        Lab3D.labObjs.Add(labObj);
    }

            void Start () {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resetting to identity before rotating makes the final rotation equal eulerAngles0,
        // whatever rotation was set between Awake and Start.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;

        // The contents are cleared and then filled with 0.01 of one substance. Update treats 0.01
        // as the full amount.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("wld_2015.12.21_tiesi", 0.01f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("wld_2015.12.21_tiesi")] = 1;

    }

    float a;
    Vector3 v3;
    void Update () {
        // The ratio a/0.01 is the fraction left. At a=0.005 the ratio is 0.5, so v3.y=0.02, the
        // shape shifts by -0.02 along local y and its x scale is 0.5. At full amount nothing
        // shifts, and at a=0 the x scale is 0.
        a = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("wld_2015.12.21_tiesi")];
        v3 = new Vector3(0, 0.04f - 0.04f * (a / 0.01f), 0);

        gmeShapeTieSi.transform.position = transform.TransformPoint(v3 * -1);
        gmeShapeTieSi.transform.localScale = new Vector3(a / 0.01f, 1f, 1f);

        // Every vertex whose z lies below v3.y is moved onto the axis at z=v3.y. As the amount
        // falls the threshold rises and more vertices collapse.
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            if (vertices[i].z < v3.y)
            {
                vertices[i].x = 0;
                vertices[i].y = 0;
                vertices[i].z = v3.y;
            }
        }

        mesh.vertices = vertices;

        LabObjectChem tmpLabObj = null;
        string oldParentName = labObj.parentName;
        bool istmp = false;

        float f = 0;
        // This finds the container holding gmeIn's world position. A positive f counts as above
        // the liquid, and zero or below counts as inside it.
        tmpLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out f);

        if (tmpLabObj == null)
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        else
        {
            labObj.parentName = tmpLabObj.name;
            labObj.chemContainer.parentLabObj = tmpLabObj;
            tmpLabObj.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA;

            if (f > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                if (!labObj.chemContainer.isInParentLiquid)
                {
                    // istmp is set only on the frame the object first enters the parent's liquid.
                    istmp = true;
                }
                labObj.chemContainer.isInParentLiquid = true;
            }
        }

        // Reactions are flagged for update when the parent changes (enter, leave or switch) or
        // when the object enters the liquid. Leaving the liquid inside the same container does not
        // flag them.
        if (oldParentName != labObj.parentName || istmp)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // The link sync runs both before and after the link and position fixes, so the links see
        // this frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys() {
        
    }

    /// <summary>
    /// Publishes the current world position to each link property, so objects linked to this one
    /// can follow it.
    /// </summary>
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink() {
        if (gameObject.layer == LayerMask.NameToLayer("rongqi") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // Links other than "refs" pin the position to the linked position plus the offset. Any
            // Rigidbody is made kinematic so physics does not pull the object away.
            if (linkedTo.linkType != "refs")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "refs" link only copies the z of the linked object. It is skipped unless the
            // object is on the "rongqi" layer or has exactly one link, and when its guid finds no
            // object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("rongqi") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;

            GameObject gmelink = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmelink.transform.position.z);
        }
    }
    }
