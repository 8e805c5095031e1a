/*
 * Sets up a lab container object in the 3D scene and keeps it updated every frame. Awake finds the
 * child meshes, fills a LabObjectChem with placement limits, one LinkMove link point and a
 * two-entry menu, then registers it in Lab3D.labObjs. Start fills the shape tables the container
 * geometry is built from, sets the maximum volume and puts the object at its saved pose. Each
 * Update then redraws the contents, refreshes the link positions and moves the object to follow
 * whatever it is linked to.
 */
using UnityEngine;

public class chm_zenvano_035_DiGuan : MonoBehaviour
{

    GameObject gmeObjMain;
    MeshRenderer meshRenderJiaoTou;
    GameObject gmeLiquidMesh;
    float initMeshScale;

    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    GameObject[] gmeSolidMeshKeLi;
    LabObjectChem labObj;
    /// <summary>
    /// Child object whose world position is copied into the first link entry each time the link
    /// properties are refreshed.
    /// </summary>
    GameObject LinkToCenter;

    void Awake()
    {
        gmeObjMain = gameObject;
        // The post-increment gives each instance a distinct name, so objects created from the same
        // prefab can be told apart.
        gmeObjMain.name = "scene_chem_DiGuan" + Lab3D.ObjNameNO++;
        meshRenderJiaoTou = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "JiaoTouP").GetComponent<MeshRenderer>();
        LinkToCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkTo");
        initMeshScale = 1f;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidFenMo");

        // Looks up ten children named SolidKeLi0 through SolidKeLi9; the array is passed by ref to
        // DrawAll every frame.
        int iCount = 10;
        gmeSolidMeshKeLi = new GameObject[iCount];
        for (int k = 0; k < iCount; k++)
        {
            gmeSolidMeshKeLi[k] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidKeLi" + k);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;//初始化成功与否标志
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;//父亲的编号
        labObj.prefabName = "chm_zenvano_035_DiGuan";//驱动对应的Prefab资源名称
        labObj.type = "chm_DiGuan";//编号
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
        // Keeps the object 0.005 inside the desktop bounds on x and z, while y uses the desktop
        // bounds as they are.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 2;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitMaxEulerAngles = new Vector3(0f, 0f, 360f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 2;
        labObj.limitMinVelocity = Vector3.zero;
        // Sets the upper velocity limit, with z at 180.
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 180f);

        Lab3D.LinkToProperty linkPropertyTo;
        linkPropertyTo = new Lab3D.LinkToProperty();
        linkPropertyTo.linkType = "LinkMove";
        linkPropertyTo.linkNameSW = "LinkTo";
        linkPropertyTo.isStrong = true;
        // This is captured in Awake; UpdateLinkToPropertys overwrites it with the current position
        // every frame.
        linkPropertyTo.position = LinkToCenter.transform.position;
        linkPropertyTo.xRevType = 1;
        linkPropertyTo.yRevType = 1;
        linkPropertyTo.zRevType = 1;
        linkPropertyTo.rangeMin.x = 0f;
        linkPropertyTo.rangeMin.y = -0.06f;
        linkPropertyTo._rangeMin.y = -0.06f;
        linkPropertyTo._rangeMax.y = 0.06f;
        linkPropertyTo.rangeMin.z = 0f;
        // This becomes index 0 of linkToPropertys, the entry that UpdateLinkToPropertys refreshes
        // from LinkToCenter.
        labObj.linkToPropertys.Add(linkPropertyTo);

        Lab3D.AddTCBoxA(labObj, "chm_DiGuan");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // initMeshScale is 1, so the menu sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu[0] = "底管内压状态";
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[1] = "底管外压状态";
        labObj.labMenu.iMenuState[1] = 1;

        Lab3D.labObjs.Add(labObj);
    }
    void Start()
    {
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.HRCount = 6;
        labObj.labRongQi.degStep = 6;
        // Six rows of two values each; the first column rises from 0 to 0.12185, and CreatInitMesh
        // reads the table, so it must be filled before that call.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];

        labObj.labRongQi.HRStep[0, 0] = 0.0f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.0007f * initMeshScale;

        labObj.labRongQi.HRStep[1, 0] = 0.0234f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.0007f * initMeshScale;

        labObj.labRongQi.HRStep[2, 0] = 0.02662f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.00116f * initMeshScale;

        labObj.labRongQi.HRStep[3, 0] = 0.03004f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.00195f * initMeshScale;

        labObj.labRongQi.HRStep[4, 0] = 0.03475f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.00258f * initMeshScale;

        labObj.labRongQi.HRStep[5, 0] = 0.12185f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.0026f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];

        labObj.labRongQi.HVStep[0, 0] = 0.0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.000f;

        labObj.labRongQi.HVStep[1, 0] = 0.03f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.100f;

        labObj.labRongQi.HVStep[2, 0] = 0.0553f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1.000f;

        labObj.labRongQi.HVStep[3, 0] = 0.11f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 3.000f;

        // The last row's second value is scaled by 1e-6, so 3.000 gives an fMaxV of 3e-6.
        double fV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-6f;
        labObj.chemContainer.fMaxV = (float)fV;

        labObj.gmeObj.transform.position = labObj.position0;//将对象放到该场景目标位置，这时的position0是由进入下一场景时，本场景在上一场景结束以前的位置
        // Resetting to identity before Rotate means eulerAngles0 is applied from zero rather than
        // added to the prefab's rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;//3D端第一次进入该实验情景设备旋转量为0
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);//将对象按初始欧拉角旋转
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is set to false in Awake, so with these settings both Rigidbody branches are
        // skipped.
        if (labObj.isRigidbody)//查看该对象是否有刚体
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;//3D端第一次进入该实验情景时约束该对象的重力
        if (labObj.isRigidbody)//查看该对象是否有刚体
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;//3D端第一次进入该实验情景时约束该对象的运动学
        Lab3D.FixPosition(labObj);//3D端第一次进入该实验情景时约束该对象的位置
        Lab3D.FixVelocity(labObj);//3D端第一次进入该实验情景时约束该对象的线速度和角速度

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update by hand draws the contents and places the object at once, without waiting
        // for the first frame.
        Update();
    }
    void Update()
    {
        Vector3 angleJiaoTou = transform.eulerAngles;
        // Euler z is reported in the range [0, 360), so a small tilt the other way reads as about
        // 359 and turns menu entry 0 off.
        if (angleJiaoTou.z <= 1f)
        {
            labObj.labMenu.iMenuState[0] = 1;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 0;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);//液体高度

        labObj.labRongQi.DealYiChu(labObj);
        // The link properties are refreshed both before UpdateLinkTos and again at the end. This
        // way the stored positions match the transform after it has been moved and clamped.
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
        // Index 1 must already exist when this runs, or the list indexer throws.
        labObj.linkToPropertys[0].position = LinkToCenter.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;

    }

    //更新桌面位置
    public void UpdateTransFormForLink()
    {
        // While a ChemCanShu-layer object is being dragged, the mouse controls it, so
        // link-following is skipped.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ChemCanShu") && Lab3D.mouseState == Lab3D.MouseAction.Drag)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links that are not LinkMove, the object is pinned to its partner. It is made
            // kinematic, placed at the partner's link point plus the stored offset, and given the
            // partner's rotation.
            if (linkedTo.linkType != "LinkMove")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                Vector3 eulerAngles = labObj.gmeObj.transform.eulerAngles;

                // The sign of the offset's y follows the tilt. Above 90 degrees it is made
                // positive, otherwise negative: with y = -0.03 at z = 180 it becomes 0.03. The
                // flipped value is stored on the link entry and carries over to later frames.
                if (eulerAngles.z > 90f)
                {
                    if (linkedTo.relativePosition.y < 0)
                        linkedTo.relativePosition.y *= -1;
                }
                else
                {
                    if (linkedTo.relativePosition.y > 0)
                        linkedTo.relativePosition.y *= -1;
                }

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.eulerAngles = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj.transform.eulerAngles;
                continue;
            }

            GameObject gmeOtherMain = null;
            // Outside the ChemCanShu layer, a LinkMove link is followed only when it is the
            // object's only link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ChemCanShu"))
            {
                if (labObj.linkedTos.Count != 1)
                    continue;
            }
            gmeOtherMain = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is taken from the partner; x and y stay where they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeOtherMain.transform.position.z);
        }


    }

}
