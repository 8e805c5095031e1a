/*
 * Sets up and runs one container object in the 3D lab scene. Awake finds its child meshes, builds
 * a LabObjectChem with its position limits, link point and three-item menu, and registers it in
 * Lab3D.labObjs. Start fills the labRongQi step tables, derives the container's maximum volume,
 * restores the recorded pose and runs one Update pass. Each frame, Update redraws the contents and
 * handles pouring and overflow. It then recomputes mass, including attached objects, and settles
 * the transform against its links before clamping position and velocity.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_007_LvZhi : MonoBehaviour
{
    GameObject gmeObjMain = null;
    GameObject gmeBody = null;
    GameObject gmeBoLiBang = null;
    
    /// <summary>
    /// initMeshScale multiplies the HVStep heights in Start; Awake keeps it at 1, so those heights
    /// are used as written.
    /// </summary>
    GameObject gmeLiquidMesh = null; float initMeshScale = 1;
    GameObject gmeGasMesh = null;
    GameObject gmeSolidMesh = null;
    GameObject gmeSolidMeshFenMo = null;
    /// <summary>
    /// Ten slots, filled in Awake from children whose names start with Fe followed by the index,
    /// and passed by reference to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA = null;
    GameObject gmePSQiPaoTypeB = null;
    GameObject gmePSFennerelDianTypeA = null;
    GameObject gmePSFennerelDianTypeB = null;
    
    LabObjectChem labObj = null;
    bool isStartDiJia = false;
    bool isFirstDiJia = true;
    float old_H2OMass = 0;  //上一个H20的质量
    float new_H2OMass = 0;  //这一个H20的质量

    Material objMainMat = null; //烧杯模型

    void Awake()
    {        
        gmeObjMain = this.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "чаша"); //烧杯整体      
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "yeti");    //液体    
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "gas");    //混合气体
        initMeshScale = 1;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "CaO");  //CaO 固体
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Fe(powder)"); //固体Fe
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Fe" + i);    //沉淀
        }                

        // The shared counter ObjNameNO gives each instance its own suffix; labObj.name copies the
        // name after this so both agree.
        this.name = "煅烧-" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();        
        
        labObj.gmeObj = gameObject;            
        
        labObj.name = gameObject.name;
        
        labObj.type = "Obj3D"; labObj.prefabName = "LabObjectChem";
        labObj.parentName = string.Empty;
        
        // The pose captured here is reapplied in Start, so any move of the transform between Awake
        // and Start is undone.
        labObj.position0 = transform.position;        
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale; 
        
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;

        // The allowed box is the desktop shrunk by 0.03 on each X and Z side while Y keeps the
        // desktop bounds; e.g. desktopMin.x of 0 gives a minimum X of 0.03.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;

        labObj.limitPXType = 2; labObj.limitPYType = 2; labObj.limitPZType = 2;  //位置是否在盒子内随便 XYZ   1-正常，不可超出盒子，0-一直固定不变，2-随便玩
        labObj.limitEXType = 1; labObj.limitEYType = 1; labObj.limitEZType = 0;  //角度是否在盒子内随便 XYZ   1-正常，不可超出盒子，0-一直固定不变，2-随便玩
        labObj.limitVXType = 1; labObj.limitVYType = 1; labObj.limitVZType = 1;  //速度                         1-正常，不可超出盒子，0-一直固定不变，2-随便玩

        ////////////////////////////////////////////////////////////////////////

        labObj.linkToPropertys.Add(new Lab3D.LinkToProperty()
        {
            linkNameSW = "Obj3D",
            linkType = "SW",
            rangeMin = new Vector3(0.0f, -0.003f, 0),
            position = new Vector3(0, 0, 0),
            xRevType = 1,
            yRevType = 1,
            zRevType = 1
        });

        Lab3D.AddTCBoxA(labObj, "Obj3D");
        ////////////////////////////////////////////////////////////////////////
        labObj.isMenuEnable = true;
        // strMenu, iMenuState and iCount must stay in step: three entries, each with state 2.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.strMenu = new string[3];        
        labObj.labMenu.strMenu[0] = "打开法门";
        labObj.labMenu.strMenu[1] = "导出参数";
        labObj.labMenu.strMenu[2] = "Obj3D-69";

        labObj.labMenu.iCount = 3;
        labObj.labMenu.iMenuState = new int[3];        
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        ////////////////////////////////////////////////////////////////////////
        Lab3D.labObjs.Add(labObj);        
    }

    void Start()
    {        
        // HRCount sizes the HRStep rows below, and the whole table is filled before CreatInitMesh
        // is called.
        labObj.labRongQi.HRCount = 3;
        labObj.labRongQi.degStep = 6;      
        
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];       
        labObj.labRongQi.HRStep[0, 0] = 0; labObj.labRongQi.HRStep[0, 1] = 0;       
        labObj.labRongQi.HRStep[1, 0] = 0.0268f; labObj.labRongQi.HRStep[1, 1] = 0.0159f;
        labObj.labRongQi.HRStep[2, 0] = 0.0577f; labObj.labRongQi.HRStep[2, 1] = 0.0371f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // HVStep pairs a height, scaled by initMeshScale, with a second value; the last row's
        // second value, 10, also sets fMaxV below.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.0f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 1;
        labObj.labRongQi.HVStep[2, 0] = 0.0502f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 5;
        labObj.labRongQi.HVStep[3, 0] = 0.0582f * initMeshScale; labObj.labRongQi.HVStep[3, 1] = 10;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 60;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 15;
        labObj.labRongQi.QDStep[1, 1] = 100;
        labObj.labRongQi.QDStep[1, 2] = 0;

        // All three solid rows start at zero; only rows 0 and 2 are then set, to -90 and 90, so
        // row 1 stays at (0, 0).
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        for (int i = 0; i < labObj.labRongQi.QDSolidCount; i++)
        {
            labObj.labRongQi.QDSolidStep[i, 0] = 0;            
            labObj.labRongQi.QDSolidStep[i, 1] = 0;            
        }

        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = 0;


        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);

        labObj.labRongQi.speedXiShuQD = 20;

        labObj.labRongQi.isFaMenOpen = true;

        labObj.labRongQi.yBottomQD = 0.083f;

        #region "生成器体积初始"
        labObj.labRongQi.yRongQi = 0;
        labObj.labRongQi.maxHeightQD = 0.01f;

        // Takes the last HVStep second-column value and scales it by 1e-06: 10 × 1e-06 = 1e-05.
        // Adding or reordering HVStep rows changes this value.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        #endregion

        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before Rotate because Rotate adds to the current rotation;
        // without the reset the stored angles would stack on the existing ones.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is false from Awake, so this branch is skipped unless the flag changes; when
        // taken, it needs a Rigidbody component on the object.
        if (labObj.isRigidbody)
        {            
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update pass straight away, so the contents are drawn and the mass is computed
        // as part of setup.
        Update();
    }


    void Update()
    {
        // Cleared each frame, so the container counts as unsealed while DrawAll and the pouring
        // and overflow steps run.
        labObj.chemContainer.isMiFeng = false;      

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        if (labObj.labRongQi.isQingDao)
        {            
            // Pouring is handled only while isQingDao is set; the overflow handling below runs
            // every frame.
            labObj.labRongQi.DealQingDao(labObj, 0.005f);            
        }
        labObj.labRongQi.DealYiChu(labObj);            

        // Mass is rebuilt from scratch each frame as 0.05 plus the contents mass × 0.001, minus
        // all_fuli. For example, all_zhi_liang 20 and all_fuli 0 give 0.05 + 0.02 = 0.07.
        labObj.mass = 0.05f;
        labObj.mass += (labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli);

        List<Lab3D.LinkedBy> llist = labObj.linkedBys;        
        // Each linked-by object adds its own mass unless it is on the LabObjectFree layer; while
        // mouseState is 1, none are added.
        foreach (Lab3D.LinkedBy lTo in llist)
        {
            LabObject labTaget = Lab3D.FindLabObjectByGuid(lTo.linkByGuid);
            if (labTaget.gmeObj.layer == LayerMask.NameToLayer("LabObjectFree")) continue;

            if (Lab3D.mouseState == 1) continue;

            labObj.mass += labTaget.mass;
        }

        // Link properties are refreshed before UpdateLinkTos, so that step works with this frame's
        // position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Refreshed again because FixPosition may have moved the object, so the stored link
        // positions match the final clamped position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Both link properties take the current world position; Update calls this both before and
        // after the transform is settled.
        labObj.linkToPropertys[0].position = this.gameObject.transform.position; //更新量
        labObj.linkToPropertys[1].position = this.gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // No link snapping happens while mouseState is 1 or while the object is on the
        // LabObjectFree layer.
        if ((Lab3D.mouseState == 1) || (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjectFree"))) return;

        List<Lab3D.LinkedTo> llist = labObj.linkedTos;
        foreach (Lab3D.LinkedTo lTo in llist)
        {
            // With exactly one entry in linkedTos every iteration is skipped, so snapping only
            // happens when two or more links exist; entries of type ignore are skipped too.
            if (labObj.linkedTos.Count == 1) continue;

            if (lTo.linkType == "ignore") continue;

            GameObject gmeTargetObj = Lab3D.FindLabObjectByGuid(lTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTargetObj.transform.position.z);
            // The position becomes the link's property position plus relativePosition, replacing
            // the z-only assignment above; with several links, the last entry that is not ignored
            // decides the position.
            labObj.gmeObj.transform.position = lTo.linkByProperty.position + lTo.relativePosition;

        }
    }
}
