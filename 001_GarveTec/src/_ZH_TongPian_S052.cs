/*
 * A Unity component that sets up a lab object carrying a sulfuric-acid reagent and keeps it in
 * step with the shared Lab3D scene. Awake builds the labObj record, registers it in Lab3D.labObjs
 * and gives it link points, menu entries and its starting transform. Start reapplies that
 * transform and loads the reagent. Each frame, Update finds the enclosing container, scales the
 * object by the reagent left and rebuilds its mass. It then sets rigidbody state from the drag
 * state and runs the link updates around Lab3D's position and velocity corrections.
 */
using UnityEngine;


public class _ZH_TongPian_S052 : MonoBehaviour
{
    Mesh mesh;
    public GameObject gmeMeiTiao;
    /// <summary>
    /// gmeCollider is rescaled together with this object every frame, so its collider follows the
    /// remaining reagent amount.
    /// </summary>
    public GameObject gmeIn, gmeCollider;
    LabObjectChem labObj;


    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.limitPXType = 2; labObj.limitEXType = 1;
        labObj.limitPYType = 2; labObj.limitEYType = 1;
        labObj.limitPZType = 2; labObj.limitEZType = 1;
        // The lower position limit sits 0.005 above the desktop's minimum height, while the upper
        // limit matches the desktop maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinEulerAngles = transform.localEulerAngles;
        // Two link points are declared, "left" and "bottom"; the bottom point's name "BC_x" is the
        // same name passed to AddTCBoxA below.
        Lab3D.LinkToProperty tmp = new Lab3D.LinkToProperty();
        tmp.linkType = "left";
        tmp.linkNameSW = "zuobiao";
        tmp.position = new Vector3(0, 0, 0);
        tmp.xRevType = 1; tmp.yRevType = 1; tmp.zRevType = 1;
        tmp.rangeMin.x = 0.03f; tmp.rangeMin.y = 0.0011f; tmp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(tmp);
        tmp = new Lab3D.LinkToProperty();
        tmp.linkType = "bottom";
        tmp.linkNameSW = "BC_x";
        tmp.position = new Vector3(0, 0, 0);
        tmp.xRevType = 1; tmp.yRevType = 1; tmp.zRevType = 1;
        tmp.rangeMin.x = 0; tmp.rangeMin.y = 0.003f; tmp.rangeMin.z = 0;
        labObj.linkToPropertys.Add(tmp);
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "界面_10010";
        labObj.labMenu.strMenu[1] = "界面_10011";
        labObj.labMenu.strMenu[2] = "界面_10012";
        labObj.labMenu.iCount = 3;
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.chemContainer.isShowWDAndQY = false;
        labObj.settingDialogName = string.Empty;
        labObj.isMenuEnable = false;
        labObj.gmeObj = gameObject;
        // ObjNameNO is post-incremented here, and showName uses ObjNameNO - 1, so both names carry
        // the same number (counter 7 gives suffix 7 to both and leaves the counter at 8).
        gameObject.name = "合蓝玻璃片_" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.showName = "同_" + (Lab3D.ObjNameNO - 1);
        // Rigidbody settings are copied into labObj; without a Rigidbody the record falls back to
        // mass 1, no gravity and not kinematic.
        if(GetComponent<Rigidbody>() !=null)
        {
            labObj.isRigidbody = true;
            labObj.mass = GetComponent<Rigidbody>().mass;
            labObj.isUseGravity = GetComponent<Rigidbody>().useGravity;
            labObj.isKinematic = GetComponent<Rigidbody>().isKinematic;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.mass = 1;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
        }
        labObj.isCastShadows = true;
        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;
        // These snapshots are what Start writes back onto the transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        Lab3D.AddTCBoxA(labObj, "BC_x");
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity first so that Rotate applies the saved Euler angles
        // from a neutral orientation instead of adding to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        // Clearing the reagent list first means the container holds only the sulfuric acid added
        // below, at 0.05.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("化学药剂_硫酸", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("化学药剂_硫酸")] = 1;
    }
    // Update is called once per frame
    void Update()
    {
        // The previous parent name is kept so that a container change can set
        // isAutoFanYingNeedUpdate further down.
        string oldParentName = labObj.parentName;
        float biaoji_heigth = 0;
        LabObjectChem pLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gameObject.transform.position, out biaoji_heigth);
        if (pLabObj != null)
        {
            labObj.parentName = pLabObj.name;
            labObj.chemContainer.parentLabObj = pLabObj;
            pLabObj.chemContainer.sonLabObj = labObj;
            // A positive height means the object is outside the parent's liquid; zero or negative
            // counts as inside it.
            if (biaoji_heigth > 0)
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
        if (oldParentName != labObj.parentName)
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;

        float siz2_w;
        // The Y scale is the remaining reagent amount divided by the starting 0.05, so 0.05 gives
        // scale 1 and 0.025 gives 0.5.
        siz2_w = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("化学药剂_硫酸")];
        gameObject.transform.localScale = new Vector3(1, siz2_w / 0.05f, 1);
        gmeCollider.transform.localScale = new Vector3(1, siz2_w / 0.05f, 1);

        // Mass is rebuilt from zero every frame from the Rigidbody mass, plus 0.001 times the
        // zhiliang of each "printYP" entry, plus the mass of each linked-by object. For example,
        // 0.01 plus a printYP entry of 2 gives 0.012.
        labObj.mass = 0;
        Rigidbody labRig = labObj.gmeObj.GetComponent<Rigidbody>();
        if (labRig != null)
            labObj.mass = labRig.mass;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "printYP")
            {
                labObj.chemContainer.iType[i] = 1;
                labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
            }
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject slaveLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the left mouse button is down, linked objects on the Default layer are left
            // out of the sum.
            if (Lab3D.mouseState == Lab3D.MouseState.LeftMouseDown && slaveLabObj.gmeObj.layer == LayerMask.NameToLayer("Default"))
                continue;
            labObj.mass += slaveLabObj.mass;
        }

        // On the Default layer with the left button down, the body is made non-gravitational, put
        // to sleep and stopped. Otherwise its stored gravity and kinematic flags return, it is
        // woken, and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == Lab3D.MouseState.LeftMouseDown)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Vector3 tmp = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, tmp.y, 0);
        }

        // The link steps run before Lab3D's position and velocity fixes and again after them, so
        // link positions and linked transforms use the corrected position.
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
    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        // Every link-to point takes the object's current world position, replacing the zero
        // positions set in Awake.
        foreach (var linkTo in labObj.linkToPropertys)
        {
            linkTo.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Links are not applied under the same layer and mouse condition that suspends physics in
        // Update.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == Lab3D.MouseState.LeftMouseDown)
            return;
        foreach (var linkedTo in labObj.linkedTos)
        {
            // A "jinlv" link only copies the linked object's z coordinate, and only on the Default
            // layer or when it is the sole link; it never makes the body kinematic.
            if (linkedTo.linkType == "jinlv")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
                {
                    GameObject belinkedobj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, belinkedobj.transform.position.z);
                }
                continue;
            }
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            // Any other link makes the body kinematic and places it at the linked property's
            // position plus the stored offset; a "left" link also fixes the rotation at (90, 0,
            // 90).
            labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            if (linkedTo.linkType == "left")
            {
                labObj.gmeObj.transform.localEulerAngles = new Vector3(90, 0, 90);
            }
        }
    }
}
