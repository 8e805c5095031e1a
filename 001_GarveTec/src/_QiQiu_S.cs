/*
 * Registers a lab container object with the shared Lab3D scene and keeps its physics, links and
 * menu in step each frame. Awake finds the child objects by name prefix and fills a new
 * LabObjectChem with a snapshot of the transform, rigidbody flags, desktop movement limits, one
 * link point and a seven-entry menu, then adds it to Lab3D.labObjs. Start reads that record to
 * fill the container's profile tables and restore the transform, so Awake must run first. Update
 * clamps position and velocity, recomputes the sealed flag, menu states and total mass, and
 * switches rigidbody and shadow settings. It then moves the object to follow whatever it is linked
 * to.
 */
using UnityEngine;
using static JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ;
using static Lab3D;
public class _QiQiu_S : MonoBehaviour {
    //几个主要的对象 

    private GameObject gmeObjMain;

    private GameObject gmeBody;
    private GameObject gmeTextNoraml;
    private GameObject gmePointText;
    private GameObject linkByCenter;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Awake sets this to 1, and every length table in Start and the menu offset are multiplied by
    /// it, so the table values are currently used exactly as written.
    /// </summary>
    private float initMeshScale;//初始化时mesh的缩放
    private GameObject gmeGasMesh;
    private GameObject gmeRongQi;
    //为与另一个Script联动
    private LabObjectChem labObj;

    private void Awake()
    {
        //为与另一个Script联动
        LinkToProperty linkToProperty;

        //对象本身
        gmeObjMain = this.gameObject;

        // Each child is found by the start of its name, so renaming a child in the prefab makes
        // the matching field null.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(30992));
        gmeRongQi = Lab3D. GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(92170));
        //修改gameobjectName
        gmeObjMain.name = AiVF0Wc6T(101894) + Lab3D.ObjNameNO++;
        gmePointText =Lab3D. GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(33318));
        linkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(36848));
        gmeLiquidMesh= Lab3D.GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, AiVF0Wc6T(29798));

        initMeshScale = 1;

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;

        //================主要与脚本设置相关======================
        //使用标签
        labObj.name = gmeObjMain.name;
        // Subtracting 1 recovers the number just used in the object name. With the counter now at
        // 6, the display name also ends in 5.
        labObj.showName = AiVF0Wc6T(101908)+ (Lab3D.ObjNameNO-1);

        //父对象名称
        labObj.parentName = string.Empty;

        //Transform的属性
        labObj.position0 = this.transform.position;
        // These snapshots are what Start writes back to the transform, so changes made between
        // Awake and Start are overwritten.
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;

        //刚体的属性
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = true;
        // The object needs a Rigidbody component here, because GetComponent returns null without
        // one and reading its mass then throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        //设置move类型
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Only the lower y bound is raised, by 0.012350 above the desktop minimum. The x and z
        // bounds are the plain desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.012350f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        // The link name is the same string used to find linkByCenter. The link type is the same
        // string Update looks for in linkedTos to set isMiFeng.
        linkToProperty = new LinkToProperty();
        linkToProperty.linkType = AiVF0Wc6T(18496);
        linkToProperty.linkNameSW = AiVF0Wc6T(36848);
        // This zero position does not last, because UpdateLinkToPropertys copies linkByCenter's
        // world position into it in Start and in every Update.
        linkToProperty.position = new Vector3(0f, 0f , 0f);
        linkToProperty.xRevType = 1; linkToProperty.yRevType = 1; linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0f; linkToProperty.rangeMin.y = 0f; linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, AiVF0Wc6T(101894));

        //菜单，与另一个Script联动
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        // iCount and both arrays must all have length 7, since Update indexes entries 0 and 1
        // directly.
        labObj.labMenu.iCount = 7;
        labObj.labMenu.strMenu = new string[7];
        labObj.labMenu.iMenuState = new int[7];

        labObj.labMenu.strMenu[0] = AiVF0Wc6T(30014);
        // Entries 0 and 1 start at -1, and Update only rewrites an entry that is not -1. Their
        // automatic states therefore stay put unless something else changes them first.
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = AiVF0Wc6T(30122);
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = AiVF0Wc6T(30232);
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = AiVF0Wc6T(30336);
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = AiVF0Wc6T(30442);
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.strMenu[5] = AiVF0Wc6T(19292);
        labObj.labMenu.iMenuState[5] = 2;
        labObj.labMenu.strMenu[6] = AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[6] = 0;

        labObj.settingDialogName = AiVF0Wc6T(30550);

        Lab3D.labObjs.Add(labObj);

    }


    // Use this for initialization
    void Start()
    {
        // Nine rows of two values. Column 0 rises from 0.002 to 0.09, while column 1 climbs to
        // 0.045 at row 4 and falls back to 0 at row 8.
        labObj.labRongQi.HRCount = 9;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0020f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0197f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.0044f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0241f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.0197f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.0365f * initMeshScale;

        labObj.labRongQi.HRStep[3, 0] = 0.035f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0438f * initMeshScale;

        labObj.labRongQi.HRStep[4, 0] = 0.045f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.045f * initMeshScale;

        labObj.labRongQi.HRStep[5, 0] = 0.0656f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0394f * initMeshScale;

        labObj.labRongQi.HRStep[6, 0] = 0.0758f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.0336f * initMeshScale;

        labObj.labRongQi.HRStep[7, 0] = 0.086f * initMeshScale;
        labObj.labRongQi.HRStep[7, 1] = 0.0189f * initMeshScale;

        labObj.labRongQi.HRStep[8, 0] = 0.09f * initMeshScale;
        labObj.labRongQi.HRStep[8, 1] = 0 * initMeshScale;

        //初始化材质相关的参数
        labObj.labRongQi.CreatInitMesh(true,true,true);


        // Column 0 rises with column 1, and the last row's 580 is what fMaxV is derived from
        // below.
        labObj.labRongQi.HVCount = 10;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0203f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 100;
        labObj.labRongQi.HVStep[2, 0] = 0.0372f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 200;
        labObj.labRongQi.HVStep[3, 0] = 0.0474f * initMeshScale; labObj.labRongQi.HVStep[3, 1] = 250;
        labObj.labRongQi.HVStep[4, 0] = 0.0603f * initMeshScale; labObj.labRongQi.HVStep[4, 1] = 300;
        labObj.labRongQi.HVStep[5, 0] = 0.0732f * initMeshScale; labObj.labRongQi.HVStep[5, 1] = 350;
        labObj.labRongQi.HVStep[6, 0] = 0.0889f * initMeshScale; labObj.labRongQi.HVStep[6, 1] = 400;
        labObj.labRongQi.HVStep[7, 0] = 0.1041f * initMeshScale; labObj.labRongQi.HVStep[7, 1] = 450;
        labObj.labRongQi.HVStep[8, 0] = 0.1232f * initMeshScale; labObj.labRongQi.HVStep[8, 1] = 500;
        labObj.labRongQi.HVStep[9, 0] = 0.172f * initMeshScale; labObj.labRongQi.HVStep[9, 1] = 580;


        // Column 0 falls from 105 to 30 as column 1 rises from 0 to 580. Column 2 is zero in all
        // seven rows.
        labObj.labRongQi.QDCount = 7;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];

        labObj.labRongQi.QDStep[0, 0] = 105;labObj.labRongQi.QDStep[0, 1] = 0;labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 92;labObj.labRongQi.QDStep[1, 1] = 100;labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 83.43069f;labObj.labRongQi.QDStep[2, 1] = 200;labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 76.8317f;labObj.labRongQi.QDStep[3, 1] = 300;labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 70.9f;labObj.labRongQi.QDStep[4, 1] = 400;labObj.labRongQi.QDStep[4, 2] = 0;
        labObj.labRongQi.QDStep[5, 0] = 61;labObj.labRongQi.QDStep[5, 1] = 500;labObj.labRongQi.QDStep[5, 2] = 0;
        labObj.labRongQi.QDStep[6, 0] = 30;labObj.labRongQi.QDStep[6, 1] = 580;labObj.labRongQi.QDStep[6, 2] = 0;


        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount,2];
        // The rows are symmetric: -105 pairs with 0.04, 0 with 0, and 105 with -0.04.
        labObj.labRongQi.QDSolidStep[0, 0] = -105; labObj.labRongQi.QDSolidStep[0, 1] = 0.04f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 105; labObj.labRongQi.QDSolidStep[2, 1] = -0.04f;

        // The y bounds 0.0020 and 0.1719 sit at the first HRStep column-0 value and just under the
        // last HVStep column-0 value, which is 0.172.
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.0020f, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.1719f, 0);
        labObj.labRongQi.daoGuanAxisR = 0.016f;

        // This takes column 1 of the last HVStep row, 580, times 0.000001, giving 0.00058.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;

        // initGasDX runs after fMaxV is set, so it sees the final capacity.
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity before Rotate, because Rotate adds to the current
        // rotation and would otherwise stack the saved angles onto any existing tilt.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // With the Awake values, gravity is on and the body is kinematic until Update changes
        // these.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
        // Calling Update here computes the frame state immediately, so on the first frame Update
        // runs both here and from the engine.
        Update();
    }

    private void LateUpdate()
    {
    }

    // Update is called once per frame
    void Update()
    {
        int i = 0;
        Rigidbody rigidbody;
        LabObject linkedByLabObj;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // The flag is cleared and rebuilt every frame, so removing the matching link unseals the
        // container on the next Update.
        labObj.chemContainer.isMiFeng = false;
        for (i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType == AiVF0Wc6T(18496))
            {
                labObj.chemContainer.isMiFeng = true;
            }
        }

        // Entry 0 becomes 1 only if the container is not sealed, not isQingDao, not isDaoZhi and
        // has no linkedBys; any one of these sets it to 0. Entry 1 is 1 when isDaoZhi or isQingDao
        // is set, and 0 otherwise.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[0] != -1)
            {
                labObj.labMenu.iMenuState[0] = 1;
                if (labObj.chemContainer.isMiFeng)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.labRongQi.isDaoZhi)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
                if (labObj.linkedBys.Count > 0)
                {
                    labObj.labMenu.iMenuState[0] = 0;
                }
            }

            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
                if (!labObj.labRongQi.isDaoZhi && !labObj.labRongQi.isQingDao)
                {
                    labObj.labMenu.iMenuState[1] = 0;
                }
            }
        }

        // DealYiChu runs before the mass is summed, so the mass reflects the contents after this
        // step.
        labObj.labRongQi.DealYiChu(labObj);

        // The mass is reset first so it does not build up across frames. For example, a rigidbody
        // mass of 0.05 with all_zhi_liang 20 and all_fuli 0.002 gives 0.05 + 0.02 - 0.002 = 0.068.
        labObj.mass = 0;
        rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }

        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        foreach (LinkedBy linkedBy in labObj.linkedBys)
        {
            linkedByLabObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked-by object that is in the named layer while mouseState is 1 is left out of
            // the sum.
            if (Lab3D.mouseState == 1 && linkedByLabObj.gmeObj.layer == LayerMask.NameToLayer(AiVF0Wc6T(482)))
            {
                continue;
            }
            labObj.mass += linkedByLabObj.mass;
        }

        if (gmeTextNoraml != null)
        {
            // WorldToScreenPoint turns the anchor's world position into screen pixels, which keeps
            // the label over the object.
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the object is held with the mouse, or while isQingDao is set, physics is frozen:
        // gravity off, non-kinematic, asleep and at zero velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer(AiVF0Wc6T(482)) && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            // The label is destroyed while held unless the control-button flag is set.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                UnityEngine.Object.Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Shadows are on when always-show is set or the object is in the named layer. Only the
        // first active body variant found is switched, and the second variant needs all three
        // named descendants to exist.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer(AiVF0Wc6T(482)))
        {
            if (gmeBody.transform.Find(AiVF0Wc6T(101916)).gameObject.activeInHierarchy)
            {
                gmeBody.transform.Find(AiVF0Wc6T(101916)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
            else if (gmeBody.transform.Find(AiVF0Wc6T(101908)).gameObject.activeInHierarchy)
            {
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101930)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101954)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101972)).Find(AiVF0Wc6T(101990)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
            }
        }
        else
        {
            if (gmeBody.transform.Find(AiVF0Wc6T(101916)).gameObject.activeInHierarchy)
            {
                gmeBody.transform.Find(AiVF0Wc6T(101916)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
            else if (gmeBody.transform.Find(AiVF0Wc6T(101908)).gameObject.activeInHierarchy)
            {
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101930)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101954)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                gmeBody.transform.Find(AiVF0Wc6T(101908)).Find(AiVF0Wc6T(101972)).Find(AiVF0Wc6T(101990)).GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
            }
        }

        // Link points are refreshed, links are updated, the object follows its targets and is
        // clamped again, and then the link points are refreshed a second time so they match the
        // final clamped position.
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkToPropertys();
    }

    // +++++++++++++++++++++++++ functions ++++++++++++++++++++++++++++++++
    public void UpdateLinkByPropertys()
    {
        // Copies linkByCenter's world position into the first link-by entry, so that list needs at
        // least one entry.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        // Every link point is moved to linkByCenter's world position, so all link points share one
        // location.
        foreach (LinkToProperty linkToProperty in labObj.linkToPropertys) {
            linkToProperty.position = linkByCenter.transform.position;
        }
    }

    public void UpdateTransFormForLink() {
        GameObject linkedGmeObj;

        // The object does not follow its links while it is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer(AiVF0Wc6T(482)) && Lab3D.mouseState == 1) {
            return;
        }

        foreach (LinkedTo linkedTo in labObj.linkedTos) {
            // For any link type other than the checked one, the object turns kinematic and snaps
            // to the target point plus relativePosition. If several such links exist, the last one
            // in the list sets the position.
            if (linkedTo.linkType != AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A link of the checked type is followed only when the object is in the named layer or
            // has exactly one linkedTo.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer(AiVF0Wc6T(482)) && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            //如果被连接的那个物体全局不存在，跳出
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is taken from the target. For example, a position of (0.1, 0.8, 0.2) with the
            // target at z 0.5 becomes (0.1, 0.8, 0.5).
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
        }
    }
}
