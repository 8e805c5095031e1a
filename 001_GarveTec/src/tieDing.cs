/*
 * Keeps a lab object whose CJS amount drives the size of a child shape. Awake builds and registers
 * a LabObjectChem with placement limits and a three-entry menu. Start resets the transform and
 * loads the container with 0.01 of CJS. Each frame, Update rescales the shape from the amount
 * left, finds which container (if any) holds the gmeIn point, records that parent and whether the
 * object is in its liquid, then runs the link steps. Awake must run first, since Start and Update
 * read the labObj and cached vertices it sets up.
 */
using UnityEngine;

public partial class tieDing : MonoBehaviour
{
    Vector3[] vertices;
    private Mesh mesh;
    public GameObject gmeIn;
    public GameObject gmeShapeTieSi;
    private LabObjectChem labObj;
    private LabObjectChem parentLabObj;
    void Awake()
    {
        // mesh is the per-object instance returned by MeshFilter.mesh, and vertices keeps its
        // unscaled shape, which Update scales from on every frame.
        mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        // Post-increment: name takes the current counter, and showName below adds ObjNameNO - 1,
        // so both carry the same number.
        name = OLUIJJOJHDRNIHLKHYP.ILUINP("VDK") + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = name;
        labObj.showName = OLUIJJOJHDRNIHLKHYP.ILUINP("TCDDFFOAAN") + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = OLUIJJOJHDRNIHLKHYP.ILUINP("JHVZIYTMLHKVL");
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;          // 仅能设置X, W的最小值。
        labObj.limitPYType = 2;          // 仅能设置X, W的最小值。
        labObj.limitPZType = 2;          // 仅能设置X, W的最小值。
        // The minimum height sits 0.005 above the desktop minimum, so the object is held just over
        // the desktop surface.
        labObj.limitMinPosition = new Vector3(
                            Lab3D.labScene.desktopMin.x,
                            Lab3D.labScene.desktopMin.y + 0.005f,
                            Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(
                            Lab3D.labScene.desktopMax.x,
                            Lab3D.labScene.desktopMax.y,
                            Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = transform.localEulerAngles;
        Lab3D.AddTCBoxA(labObj, OLUIJJOJHDRNIHLKHYP.ILUINP("LDRBDMOCRB"));
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState must all describe the same number of entries, three here.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = OLUIJJOJHDRNIHLKHYP.ILUINP("TCSD");
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = OLUIJJOJHDRNIHLKHYP.ILUINP("AHBELQ");
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.strMenu[2] = OLUIJJOJHDRNIHLKHYP.ILUINP("TCNT");
        labObj.labMenu.iMenuState[2] = 1;
        labObj.settingDialogName = OLUIJJOJHDRNIHLKHYP.ILUINP("FAMLFUEYKXYKXURNDJTCCYXOSE");
        labObj.chemContainer.isShowWDAndQY = false;

        // The object is added to the shared list only after it is fully configured.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before Rotate, so the result equals eulerAngles0 instead
        // of adding to whatever rotation was there.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        {
            // 0.01 is the full amount, and Update divides by this same 0.01, so the two values
            // must change together.
            labObj.chemContainer.AddYP(OLUIJJOJHDRNIHLKHYP.ILUINP("CJS"), 0.01f);
            labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(OLUIJJOJHDRNIHLKHYP.ILUINP("CJS"))] = 1;
        }
    }

    void Update()
    {
        float h = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(OLUIJJOJHDRNIHLKHYP.ILUINP("CJS"))];
        // Example: h = 0.005 gives a fraction of 0.5 and v.y = 0.04 - 0.02 = 0.02, so the shape is
        // placed 0.02 below the origin in local space and scaled to 0.5 in X; at h = 0.01 the
        // offset is 0 and the scale is 1.
        Vector3 v = new Vector3(0, 0.04f-0.04f * (h/0.01f), 0);

        gmeShapeTieSi.transform.position = transform.TransformPoint(-v);
        gmeShapeTieSi.transform.localScale = 
            new Vector3(h / 0.01f, 1, 1);

        Vector3[] shrunk = (Vector3[])vertices.Clone();
        for (int i = 0; i < mesh.vertexCount; i++)
        {
            // The cached vertices, scaled in X and Y by the fraction left, h/0.01, go into a copy
            // that is written into the mesh, so the shape follows the remaining material and
            // does not shrink again on every frame.
            shrunk[i].x = vertices[i].x * (h / 0.01f);
            shrunk[i].y = vertices[i].y * (h / 0.01f);
        }
        mesh.vertices = shrunk;

        // isInParent becomes true only on the frame the object first enters the parent's liquid,
        // not while it stays there.
        bool isInParent = false;
        LabObjectChem parentLabObj = null;
        string oldParentName = labObj.parentName;
        float hrStep = 0;
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, 
            gmeIn.transform.position, out hrStep);
        if (parentLabObj != null)
        {
            labObj.parentName = parentLabObj.name;
            labObj.chemContainer.parentLabObj = parentLabObj;
            // A positive hrStep counts as out of the liquid; zero or less counts as in it.
            if (hrStep > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                if (!labObj.chemContainer.isInParentLiquid)
                {
                    isInParent = true;
                }
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        // A reaction refresh is requested when the parent changes, including on leaving one, or on
        // first entering the liquid.
        if (oldParentName != labObj.parentName || isInParent)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // Link data is pushed before FixPosition and again after it, so linked objects see the
        // corrected position.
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
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lbp in labObj.linkToPropertys)
        {
            // Only the position is copied, so each entry holds where this object is now.
            lbp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // While the object is on the interactable layer and mouseState is 1, no link moves it.
        if (gameObject.layer == LayerMask.NameToLayer("interactable"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType == LabGameVarConst.LaboratoryTable2Tie)
            {
                // Table links snap only Z to the table's Z, and only when the object is
                // interactable or this is its sole link; X and Y stay free.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("interactable") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(lt.guid) != null)
                    {
                        GameObject gmeTable = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(
                            labObj.gmeObj.transform.position.x,
                            labObj.gmeObj.transform.position.y,
                            gmeTable.transform.position.z);
                    }
                }
            }
            else
            {
                // Other links set the position outright, so any Rigidbody is made kinematic to
                // keep physics from fighting it; with several such links, the last one wins.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
        }
    }
}
