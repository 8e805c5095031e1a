/*
 * Sets up and runs one piece of lab equipment in a Unity chemistry scene. Awake finds the body and
 * the liquid, gas and solid child meshes. It builds a LabObjectChem record holding position,
 * rotation and velocity limits, one static link point, a collision box and a three-entry menu, and
 * registers it in Lab3D.labObjs. Start fills the container's step tables, sets its maximum volume,
 * places the object and runs one Update at once. Each frame, Update redraws the contents, runs
 * either the QingDao step or the filtering step, recomputes mass, and re-syncs links before and
 * after moving the object.
 */
using UnityEngine;

public class _LvZhi_S : MonoBehaviour
{
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeBoLiBang;
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Set to 1 in Awake, so the HVStep heights in Start are used exactly as written.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    /// <summary>
    /// Shared record for this instance: Awake fills it, Start configures its container, and Update
    /// reads and writes it every frame.
    /// </summary>
    LabObjectChem labObj;
    bool isStartDiJia;
    bool isFirstDiJia;
    float old_H2OMass, new_H2OMass;
    Material objMainMat;
    public bool isHaveBoLiBang;

    private void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "xsq_poao");
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sub-Mesh_Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sub-Mesh_Gas");
        initMeshScale = 1;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sub-Mesh_S");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sub-Mesh_SFenMo");
        // Ten slots, filled by the loop with the children whose names start with "Sub-Mesh_SKE0"
        // through "Sub-Mesh_SKE9".
        gmeSolidMeshKeLi = new GameObject[10];

        for (int i = 0; i < 10; i++)
        { gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sub-Mesh_SKE" + i); }

        // The shared counter is post-incremented, so each instance gets a distinct name such as
        // LvZhiQi0, then LvZhiQi1.
        gameObject.name = "LvZhiQi" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = "LabEquipments/LvZhi/LvZhiQi";
        labObj.type = "LvZhiQi";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed area is the desktop bounds pulled in by 0.03 on x and z, with y left as is;
        // a desktopMin.x of -0.5 gives -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + .03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + .03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - .03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - .03f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.LinkToProperty linkToProperty;
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "Static";
        linkToProperty.linkNameSW = "LvZhiQi";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = -0;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "LvZhiQi");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState must agree, so adding an entry means changing all three
        // sizes. Every entry starts at state -1.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "复位";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "打开/关闭出水口"; ;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "打开/关闭夹子";
        labObj.labMenu.iMenuState[2] = -1;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The HR table is filled before CreatInitMesh is called; the HV, QD and QDSolid tables are
        // filled after it.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0; labObj.labRongQi.HRStep[0, 1] = 0;
        labObj.labRongQi.HRStep[1, 0] = 0.0268f; labObj.labRongQi.HRStep[1, 1] = 0.0159f;
        labObj.labRongQi.HRStep[2, 0] = 0.0577f; labObj.labRongQi.HRStep[2, 1] = 0.0371f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0 * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.0502f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 5f;
        labObj.labRongQi.HVStep[3, 0] = 0.0582f * initMeshScale; labObj.labRongQi.HVStep[3, 1] = 10f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 60;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;

        labObj.labRongQi.QDStep[1, 0] = 15;
        labObj.labRongQi.QDStep[1, 1] = 100;
        labObj.labRongQi.QDStep[1, 2] = 0;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];

        // Clears every QDSolid row first, so only the first and last rows get non-zero first
        // columns (-90 and 90).
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            labObj.labRongQi.QDSolidStep[i, 0] = 0;
            labObj.labRongQi.QDSolidStep[i, 1] = 0;
        }
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0;
        labObj.labRongQi.maxHeightQD = 0.01f;

        // Takes the last HV row's second column as the maximum volume and scales it by 1e-6; 10
        // gives 1e-5.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;

        // Rotation is reset to identity before the stored Euler angles are applied, so the
        // start-up pose comes only from eulerAngles0.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calls Update directly so the contents, mass and links are computed once before the first
        // frame.
        Update();
    }

    void Update()
    {

        // Clears the isMiFeng flag on every frame, whatever set it.
        if (labObj.chemContainer.isMiFeng) { labObj.chemContainer.isMiFeng = false; }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // The flag is read again after DealQingDao, so if that call clears it, filtering also runs
        // in the same frame.
        if (labObj.labRongQi.isQingDao)
        { labObj.labRongQi.DealQingDao(labObj, 0); }
        if (!labObj.labRongQi.isQingDao)
        { labObj.labRongQi.DealLvZhiGuoLv(labObj, 0.005f, 1); }

        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt from a base each frame: 0.05 + all_zhi_liang*0.001 - all_fuli. With
        // all_zhi_liang 20 and all_fuli 0.002 this gives 0.068, before attached objects are added.
        labObj.mass = 0.05f;
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObj2 = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While mouseState is 1, attached objects on the NoCollide layer are left out of the
            // mass total.
            if (Lab3D.mouseState == 1)
            {
                if (labObj2.gmeObj.layer == LayerMask.NameToLayer("NoCollide")) continue; ;
            }
            labObj.mass += labObj2.mass;
        }
        // Link properties are refreshed before the linked-to transforms are applied and again
        // after the position is clamped, so other objects read this frame's final position.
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
        // Copies the current world position into the first two link-to entries, so objects linked
        // to this one follow it.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Does nothing while mouseState is 1 and this object is on the NoCollide layer.
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("NoCollide")) return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "Dynamic")
            {
                // A non-Dynamic link snaps the whole position to the linked point plus its stored
                // offset. With several links, the last one processed wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A Dynamic link is applied only when this object is on the NoCollide layer or has
            // exactly one link. It then takes only z from the linked object and keeps x and y.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("NoCollide") && labObj.linkedTos.Count != 1) continue;
            GameObject linkByGmeObj;
            linkByGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkByGmeObj.transform.position.z);
        }
    }
}
