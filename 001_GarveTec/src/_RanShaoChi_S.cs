/*
 * Sets up one lab vessel object in the 3D chemistry lab scene and keeps it updated each frame.
 * Awake creates a LabObjectChem, registers it in Lab3D.labObjs, builds its five-entry menu, finds
 * its child meshes and steam particle system, and sets its position limits. Start fills the
 * labRongQi shape and fill tables, builds the initial mesh, restores the stored transform and runs
 * one Update pass. Each Update redraws the contents, rebuilds mass from contents and linked
 * objects, switches the Rigidbody between drag and physics behaviour, and moves the object to
 * follow its links. Start depends on Awake having stored position0, scale0 and eulerAngles0.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class _RanShaoChi_S : MonoBehaviour
{
    /// <summary>
    /// Shared record for this object; every method reads and writes state through it, and Lab3D
    /// sees the same instance through labObjs.
    /// </summary>
    private LabObjectChem labObj;
    private GameObject gmeQingDaoPoint;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi;
    private float initMeshScale;
    private ParticleSystem psParticleSteam;
    
    [MethodImpl(MethodImplOptions.NoInlining)]


    void Awake()
    {
        labObj = new LabObjectChem();
        Lab3D.labObjs.Add(labObj);
        gameObject.name = "ZhiNingDing" + Lab3D.ObjNameNO++;
        labObj.name = gameObject.name;
        labObj.showName = "制冷器" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = "";
        labObj.gmeObj = gameObject;


        labObj.settingDialogName = "";
        labObj.prefabName = "_RanShaoChi_r";
        labObj.eulerAngles0 = transform.eulerAngles;

        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        labObj.labMenu = new LabMenu();
        // iCount and iMenuState must match the five strMenu entries; every entry gets state 2,
        // including the "EMPTY" slot.
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "构件";
        labObj.labMenu.strMenu[1] = "EMPTY";
        labObj.labMenu.strMenu[2] = "连接";
        labObj.labMenu.strMenu[3] = "网络";
        labObj.labMenu.strMenu[4] = "设置";
        labObj.isMenuEnable = true;
        labObj.labMenu.iCount = 5;
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);


        // Ten fixed slots, filled by looking up children named "MakeAndDot0" through
        // "MakeAndDot9".
        gmeSolidMeshKeLi = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "MakeAndDot" + i);
        }
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "Fluid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "HQ");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "QD");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "FenMo");
        // GetComponent is called directly on the lookup result, so the prefab needs a child
        // starting with "BinPen" that carries a ParticleSystem; Start and Update use
        // psParticleSteam without a null check.
        psParticleSteam = Lab3D.GetChildGameObjectStartsWith(gameObject, "BinPen").GetComponent<ParticleSystem>();

        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.mass = 0.01f;
        // The limits are the desktop bounds inset by 0.08 on x and 0.04 on z, with y unchanged.
        // Example: desktopMin.x of 0 gives a minimum x of 0.08.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        //物体池使用的
        labObj.position0 = transform.position;
        // Start resets the transform to position0, eulerAngles0 and scale0, so these must be
        // captured here before anything moves the object.
        labObj.scale0 = transform.localScale;
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]


    void Start()
    {
        // Steam starts stopped; Update draws it later only while the container is not sealed.
        psParticleSteam.Stop();
        labObj.labRongQi.SQXb2 = 0.85f;

        // The array is sized from HRCount, so the 11 rows filled below (indices 0 to 10) must
        // match it. Column 0 rises from 0.000371 to 0.0083.
        labObj.labRongQi.HRCount = 11;
        labObj.labRongQi.degStep = 3.0f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        // Every height and radius below is scaled by initMeshScale, set to 1 in Awake.
        labObj.labRongQi.HRStep[0, 0] = 0.000371f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.001398f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.000644f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.002769f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.001084f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.00407f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.001708f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.00531f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.002464f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.006469f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.003396f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.007535f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.004421f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.008434f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.005596f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.009215f * initMeshScale;
        labObj.labRongQi.HRStep[8, 0] = 0.00683f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0.009836f * initMeshScale;
        labObj.labRongQi.HRStep[9, 0] = 0.008173f * initMeshScale;
        labObj.labRongQi.HRStep[9, 1] = 0.010273f * initMeshScale;
        labObj.labRongQi.HRStep[10, 0] = 0.0083f * initMeshScale;
        labObj.labRongQi.HRStep[10, 1] = 0.010331f * initMeshScale;

        // Runs once the HRStep table is complete; the tables that follow are filled after the mesh
        // is created.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        //设置清道的位置 
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * initMeshScale, 0.008378f * initMeshScale, 0.0f);

        // Three symmetric rows: -90 maps to 0.001, 0 to 0 and 90 to -0.001.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90.0f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.001f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0.0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0.0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90.0f;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.001f * initMeshScale;

        // The bottom equals the lowest HRStep height. The 0.05 added for the maximum is not
        // scaled, so with a scale of 1 the maximum is 0.050371.
        labObj.labRongQi.yBottomQD = 0.000371f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.000371f * initMeshScale + 0.05f;

        // The axis runs from the bottom height to the row 9 height (0.008173), with the top radius
        // as its radius.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.000371f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.008173f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.010331f * initMeshScale;

        // Column 1 rises with column 0: 0.000371 maps to 0, 0.0043 to 0.5 and 0.0083 to 1.0. The
        // last row, at 0.08, lies far above the top HRStep height and maps to 10.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.000371f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.004300f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.008300f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1.0f;
        labObj.labRongQi.HVStep[3, 0] = 0.08f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10.0f;

        // Column 0 falls from 12 to 3 while column 1 rises from 0 to 1; column 2 is 0 in every
        // row.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 12.0f;
        labObj.labRongQi.QDStep[0, 1] = 0.0f;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 9.0f;
        labObj.labRongQi.QDStep[1, 1] = 0.2f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 6.0f;
        labObj.labRongQi.QDStep[2, 1] = 0.4f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 4.5f;
        labObj.labRongQi.QDStep[3, 1] = 0.6f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 3.0f;
        labObj.labRongQi.QDStep[4, 1] = 1.0f;
        labObj.labRongQi.QDStep[4, 2] = 0;

        // Both capacities are set before initGasDX receives the container.
        labObj.chemContainer.fMaxV = 0.000001f;
        labObj.chemContainer.fMaxSolidV = 0.0000014f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity first, so Rotate applies eulerAngles0 as an absolute pose
        // rather than adding it to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // Awake sets isRigidbody to false, so this block runs only if the flag is true by the time
        // Start runs.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Runs one pass at once, so on the first frame Update runs here and again when Unity calls
        // it.
        Update();
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]


    void Update()
    {
        // Cleared every frame so steam is drawn unless one of the two calls below sets the flag
        // again during this frame.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DealYiChu(labObj);
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0.0f);

        // Mass is rebuilt from the base 0.01 each frame so the additions never accumulate.
        // Example: all_zhi_liang 20 and all_fuli 0.005 give 0.01 + 0.02 - 0.005 = 0.025.
        labObj.mass = 0.01f;
        labObj.mass = labObj.mass + labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjLink = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object's mass is left out only while the mouse is in state 1 and that
            // object is on the Default layer.
            if (Lab3D.mouseState != 1 || (labObjLink.gmeObj.layer != LayerMask.NameToLayer("Default")))
            {
                labObj.mass = labObj.mass + labObjLink.mass;
            }
        }

        // In the drag state the body is frozen: gravity off, put to sleep and zero velocity.
        // Otherwise the stored flags are restored and only vertical velocity is kept.
        if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link properties are refreshed before links are updated and the transform follows them.
        // They are refreshed again after clamping, so linked objects read the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]


    public void UpdateLinkByPropertys()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]


    public void UpdateLinkToPropertys()
    {
        foreach (var ltp in labObj.linkToPropertys)
        {
            // Objects linked to this one read this position, adding their own relativePosition
            // offsets.
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]


    public void UpdateTransFormForLink()
    {
        // While the object is being dragged, the drag position is kept and no link is applied.
        if (base.gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {//鼠标拖拽状态
            return;
        }
        foreach (var ltp in labObj.linkedTos)
        {
            GameObject gmeLinkedBy;
            // For any link other than "FixRotate", the position is overwritten each time through
            // the loop, so with several such links the last one in linkedTos wins.
            if (ltp.linkType != "FixRotate")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = ltp.linkByProperty.position + ltp.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                // A "FixRotate" link copies only z from the linked object, and only when this
                // object is on the Default layer or has exactly one link.
                gmeLinkedBy = Lab3D.FindLabObjectByGuid(ltp.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkedBy.transform.position.z);
            }
        }
    }
}
