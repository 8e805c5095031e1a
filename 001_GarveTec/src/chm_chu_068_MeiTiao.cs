using UnityEngine;

/// <summary>
/// 棉条。
/// </summary>
public class chm_chu_068_MeiTiao : MonoBehaviour {
    public GameObject gmeMeiTiao;
    public GameObject gmePS;
    public GameObject gmeIn;
    public GameObject gmeCollider;
    public ParticleSystem psQiPao;
    private LabObjectChem labObj;

    void Awake ()
    {
        // Post-increments the shared counter, so showName below subtracts one to reuse the number
        // this object just took.
        gameObject.name = "MeiTiao" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";

        labObj.prefabName = "chm_chu_068_MeiTiao";

        //以上固定代码，以下为自定义部分
        Lab3D.AddTCBoxA(labObj, "棉条");
        // Needs the chemContainer attached by AddTCBoxA on the line above; the two calls can't be
        // swapped.
        labObj.chemContainer.isShowWDAndQY = false;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "固定";
        labObj.labMenu.strMenu[1] = "自由";
        labObj.labMenu.strMenu[2] = "简易自由";
        labObj.labMenu.iCount = 3;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.isShowing = false;
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;

        //物体名称
        labObj.showName = "棉条" + (Lab3D.ObjNameNO - 1);
        //物体设置界面的Title名称
        labObj.settingDialogName = "";
        //是否可弹出菜单
        labObj.isMenuEnable = true;
        labObj.isFreeObject = true;  //自由物体
        labObj.isRigidbody = false;    //带刚体

        labObj.isUseGravity = false;

        labObj.isKinematic = false;    //检查器中刚体组件的IsKinematic属性是否开启
        labObj.isCastShadows = true;    //物体投下阴影
        //位置、旋转与缩放属性
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.position0 = gameObject.transform.position;
        labObj.scale0 = gameObject.transform.localScale;
        //限定移动的位置及角度
        labObj.limitPXType = 2;
        labObj.limitPYType = 2; labObj.limitPZType = 2;
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 1;
        // Moves are clamped to the desktop box; the lower y is raised 0.005, and Update lowers it
        // again as the contents shrink.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        // The current local rotation becomes the minimum angle limit.
        labObj.limitMinEulerAngles = gameObject.transform.localEulerAngles;

        // The object is registered globally only after every field above is set.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // gmePS is detached from this object, so Update has to move it to gmeIn by hand each frame
        // and OnDestroy has to destroy it explicitly.
        gmePS.transform.SetParent(null);
        // Resources.Load returns the shared material asset, so the renderQueue change applies to
        // every renderer that uses it.
        Material newM = Resources.Load("mat_chm_chu_068_MeiTiao_TM", typeof(Material)) as Material;
        newM.renderQueue = 2010;

        // Reapplies the transform captured in Awake: rotation is cleared to identity, then turned
        // by the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.iHeatingType = 0;
        // The container is emptied and then filled with 0.03 of "水"; Update scales the mesh
        // against this same 0.03.
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("水", 0.03f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("水")] = 1;
    }

    void LateUpdate()
    {
        // Runs after Update, so it uses the parent container chosen there this frame.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj.chemContainer.parentLabObj, psQiPao.transform.localPosition, 0);
    }

    void Update ()
    {
        // The remaining amount sets the mesh height, e.g. 0.015 / 0.03 gives a y scale of 0.5; an
        // empty container gives 0.
        float fV = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("水")];
        gmeMeiTiao.transform.localScale = new Vector3(1, fV / 0.03f, 1);

        // The floor drops by 0.0735 times the consumed fraction, e.g. 0.0735 × 0.5 = 0.03675 at
        // half; when full it matches the Awake limit.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * fV / 0.03f), Lab3D.labScene.desktopMin.z);

        gmePS.transform.position = gmeIn.transform.position;

        // The old parent name is kept so a change of container can be detected below.
        string strName = labObj.parentName;
        float fHeight;
        bool isChanged = false;

        // The container is looked up at gmePS's position, not this object's origin; a positive
        // fHeight keeps it out of the liquid.
        LabObjectChem tmpObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position,out fHeight);
        if (tmpObj != null)
        {
            labObj.parentName = tmpObj.name;
            labObj.chemContainer.parentLabObj = tmpObj;
            // This object's qi_pao_molA value is copied onto the parent container.
            tmpObj.chemContainer.qi_pao_molA = labObj.chemContainer.qi_pao_molA;

            if (fHeight > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                // Only entering the liquid counts as a change; staying in or leaving it does not
                // set isChanged.
                if (!labObj.chemContainer.isInParentLiquid) isChanged = true;
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        // Reaction data is flagged for recalculation when the parent container changes or the
        // object enters the liquid.
        if (strName != labObj.parentName || isChanged) labObj.chemContainer.isAutoFanYingNeedUpdate = true;

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // The link properties are written again after FixPosition and FixVelocity, so they hold
        // the corrected position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// 检查链接的情况，执行连接物配置属性到继承者。
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }
    /// <summary>
    /// 检查链接的情况，执行继承者配置属性到连接物。
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        for (int m = 0; m < labObj.linkToPropertys.Count; m++)
        {
            Lab3D.LinkToProperty tmpLtp = labObj.linkToPropertys[m];
            // Each outgoing link entry is given this object's current world position.
            tmpLtp.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("freeObject"))
        {
            // For a free object, links are not applied while Lab3D.mouseState is 1.
            if (Lab3D.mouseState == 1) return;
        }

        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            GameObject tmpGmeObj;
            // A P2P link copies only the z coordinate from the linked object, and only on a
            // free-object layer or when it is the only link.
            if (linkTo.linkType == "P2P")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("freeObject") || labObj.linkedTos.Count == 1)
                {
                    tmpGmeObj = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3(
                        labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        tmpGmeObj.transform.position.z
                     );
                }
                continue;
            }

            // Other link types make any Rigidbody kinematic and place the object at the linked
            // position plus the stored offset.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
        }
    }

    void OnDestroy()
    {
        GameObject.DestroyImmediate(gmePS);
    }
}
