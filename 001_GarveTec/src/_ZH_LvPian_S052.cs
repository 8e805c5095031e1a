/*
 * Registers its GameObject as a chemistry lab object that holds 0.05 mol of one substance. Each
 * frame it scales its height by the moles left, tracks which container it sits in, totals its mass
 * and follows the objects it is linked to. Awake builds the shared labObj record and adds it to
 * Lab3D.labObjs. Start resets the transform from the values Awake saved and fills the container.
 * Update then reads and writes that same record every frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _ZH_LvPian_S052 : MonoBehaviour
{
    Mesh mesh;

    public GameObject gmeMeiTiao;
	public GameObject gmeIn;
    public GameObject gmeCollider;

    LabObjectChem labObj = null;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gameObject.name = "_ZH_LvPian_S052" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "S052" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = "_ZH_LvPian_S052";

        // A missing Rigidbody is recorded as non-physical with mass 1, so later code can branch on
        // isRigidbody without fetching the component again.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
 
        {
            if (rigidbody != null)
            {
                labObj.isRigidbody = true;
                labObj.isUseGravity = rigidbody.useGravity;
                labObj.isKinematic = rigidbody.isKinematic;
                labObj.mass = rigidbody.mass;
            }
            else
            {
                labObj.isRigidbody = false;
                labObj.isUseGravity = false;
                labObj.isKinematic = false;
                labObj.mass = 1;
            }
            labObj.isFreeObject = true;
            labObj.isCastShadows=true;
            labObj.chemContainer.isShowWDAndQY = false;
            labObj.parentName = "";
            labObj.settingDialogName = "";

            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;

            // The lower bound sits 0.005 above the desktop minimum in y, which keeps the object
            // just above the desktop surface; x and z use the desktop bounds unchanged.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y+0.005f, Lab3D.labScene.desktopMin.z);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;

            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 1;

            // The starting local rotation becomes the minimum rotation limit.
            labObj.limitMinEulerAngles = transform.localEulerAngles;
        }
        {
            //添加LinkProperty
            Lab3D.LinkToProperty linkToProperty;

            // Two link points are registered, of types MBOX and MBOXA, each with its own rangeMin
            // offset. Their position is only a placeholder here, because UpdateLinkToPropertys
            // overwrites it every frame with the object's world position.
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = Lab3D.LinkToProperty.TYPE.MBOX;
            linkToProperty.linkNameSW = "解剖盘";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin = new Vector3(0.03f, 0.0011f, 0f);
            linkToProperty.yRevType = 1;
            linkToProperty.zRevType = 1;
            labObj.linkToPropertys.Add(linkToProperty);
            linkToProperty = new Lab3D.LinkToProperty();
            linkToProperty.linkType = Lab3D.LinkToProperty.TYPE.MBOXA;
            linkToProperty.linkNameSW = "解剖盘A";
            linkToProperty.position = new Vector3(0, 0, 0);
            linkToProperty.xRevType = 1;
            linkToProperty.rangeMin = new Vector3(0f, 0.003f, 0);
            linkToProperty.yRevType = 1;
            linkToProperty.zRevType = 1;
            labObj.linkToPropertys.Add(linkToProperty);

            Lab3D.AddTCBoxA(labObj, "解剖盘A");
        }
        {
            // The menu is fully built but stays disabled, with every entry state set to 2.
            labObj.isMenuEnable = false;
            labObj.labMenu = new LabMenu();
            labObj.labMenu.iCount = 3;
            labObj.labMenu.strMenu = new string[3];
            labObj.labMenu.strMenu[0] = "拿起";
            labObj.labMenu.strMenu[1] = "删除";
            labObj.labMenu.strMenu[2] = "设置";
            labObj.labMenu.iMenuState = new int[3];
            labObj.labMenu.iMenuState[0] = 2;
            labObj.labMenu.iMenuState[1] = 2;
            labObj.labMenu.iMenuState[2] = 2;
            labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
            labObj.labMenu.isShowing = false;
        }

        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Rotation is reset to identity before Rotate, so that Rotate by eulerAngles0 rebuilds the
        // rotation saved in Awake instead of adding to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        if(labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;

        // ClearYP runs first so that the container holds only this one substance. Its 0.05 mol
        // becomes the full-height reference that Update divides by.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("乙酸乙酯", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("乙酸乙酯")] = 1;
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        float liquidLevel = 0;

        {
            string parentName_old = labObj.parentName;
            // Finds the container this object's position falls in. A positive liquidLevel marks
            // the object as outside that container's liquid, and zero or below marks it as inside.
            LabObjectChem rongqi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, this.gameObject.transform.position, out liquidLevel);

            if (rongqi != null)
            {
                labObj.parentName = rongqi.name;
                labObj.chemContainer.parentLabObj = rongqi;
                rongqi.chemContainer.sonLabObj = labObj;
                if (liquidLevel > 0)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = true;
                }
            }
            else
            {
                labObj.parentName = string.Empty;
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }
            // A change of container, including leaving one, flags the container's reactions for
            // recalculation.
            if (labObj.parentName != parentName_old)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }
        }

        {
            float mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("乙酸乙酯")];
            // Height follows the remaining moles, for example 0.025 / 0.05 gives a y scale of 0.5.
            // The collider is scaled the same way so that physics matches the visible size.
            this.gameObject.transform.localScale = new Vector3(1f, mol / 0.05f, 1f);
            gmeCollider.transform.localScale = new Vector3(1f, mol / 0.05f, 1f);
        }

        // Mass is rebuilt from scratch each frame: the Rigidbody mass, plus 0.001 times the amount
        // of each substance whose wutai is "WT" (50 adds 0.05), plus the mass of every object
        // linked onto this one.
        labObj.mass = 0;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if(labObj.chemContainer.yp[i].wutai == "WT")
            {
                labObj.chemContainer.iType[i] = 1;

                labObj.mass = labObj.mass + (labObj.chemContainer.yp_zhiliang[i]) * 0.001f;
            }
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {   
            LabObject labObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While mouseState is 1, linked objects on the Collider layer are left out of the
            // total.
            if (Lab3D.mouseState == 1)
            {
                if (labObject.gmeObj.layer == LayerMask.NameToLayer("Collider"))
                    continue;
            }
            labObj.mass = labObj.mass + labObject.mass;
        }

        if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            if (this.gameObject.layer == LayerMask.NameToLayer("Collider") && Lab3D.mouseState == 1)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            // The saved gravity and kinematic flags are re-applied and the body is woken.
            // Horizontal velocity is zeroed, so only vertical motion such as falling carries over
            // between frames.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link data and the transform are updated before FixPosition and FixVelocity clamp the
        // object. The passes then run again, so that link positions and attached objects reflect
        // the clamped position in the same frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every link point moves with the object's world position, so objects linked to it
            // read its current location.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No snapping happens while this object is on the Collider layer and mouseState is 1.
        if (this.gameObject.layer == LayerMask.NameToLayer("Collider") && Lab3D.mouseState == 1)
        {
            return;
        }

        GameObject gmeLinkByObj = null;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any link other than MBOXA, the object becomes kinematic and is placed at the
            // link point plus its relative offset. An MBOX link also forces a fixed orientation of
            // (90, 0, 90).
            if (linkedTo.linkType != Lab3D.LinkedTo.TYPE.MBOXA)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                if (linkedTo.linkType == Lab3D.LinkedTo.TYPE.MBOX)
                {
                    labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Collider") || labObj.linkedTos.Count == 1)
            {
                gmeLinkByObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkByObj.transform.position.z);
            }
        }
    }
}
