/*
 * Sets up and runs one small spray bottle in a 3D lab scene. Awake finds the child models and
 * particle systems, builds a LabObjectChem record with its limits, link properties and menu, and
 * registers it in Lab3D.labObjs. Start then fills the container's LabRongQi tables and hooks up
 * the particle systems. Update runs each frame: it sprays water along a fixed ray while the valve
 * flag is set, redraws contents, recomputes mass and freezes or releases the rigidbody. It also
 * re-syncs link positions in a fixed order around Lab3D.UpdateLinkTos, FixPosition and
 * FixVelocity.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.UI;

public class _XiaoPenPing_S : MonoBehaviour
{
    //CreatLabObject
    GameObject gmeObjMain;
    GameObject gmeBody;
    GameObject gmeTextNoraml;
    GameObject gmePointText;
    //RongQi3DModel
    GameObject gmeLiquidMesh;
    /// <summary>
    /// Multiplies every geometry value in Start and the menu position in Awake; it is fixed at 1 in
    /// Awake, so all tables keep their literal values.
    /// </summary>
    float initMeshScale;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots, filled in Awake by children whose names start with "Sklyz_hj" plus the index 0 to
    /// 9; the array is handed to DrawAll by reference.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    GameObject gmePSQiPaoTypeA;
    GameObject gmePSQiPaoTypeB;
    GameObject gmePSFennerelDianTypeA;
    GameObject gmePSFennerelDianTypeB;
    //Editor
    private LabObjectChem labObj;
    GameObject gmePenShui;
    ParticleSystem psPenShui;

    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "body");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psguPQmpA_hj");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psgbPQmpB_hj");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(gameObject, "psguPCdA_hj");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(gameObject, "psgbPCdB_hj");
        gmePenShui = Lab3D.GetChildGameObjectByName(gameObject, "shuipenqi_hj");
        psPenShui = gmePenShui.GetComponent<ParticleSystem>();
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "pointText");
        // Reads the shared counter, then increments it, so each instance gets a distinct suffix.
        // For example, counter 3 gives "_XiaoPenPing_S_3" and leaves the counter at 4.
        gmeObjMain.name = "_XiaoPenPing_S_" + Lab3D.ObjNameNO++;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "lpinshui_hj");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "dpinshui_hj");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "spinshui_hj");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sfm_hj");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Sklyz_hj" + i);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Subtracting 1 recovers the number just used in the object name, so with the counter now
        // at 4 the suffix is 3, matching "_XiaoPenPing_S_3".
        labObj.showName = "实验材料" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;//空字符串表示未设定
        labObj.prefabName = "_02_XiaoPenPing_S";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        // These three flags are applied to the Rigidbody in Start and restored from here in Update
        // whenever the body is not frozen.
        labObj.isRigidbody = true;//刚体
        labObj.isUseGravity = true;//重力
        labObj.isKinematic = false;//运动学
        // Requires a Rigidbody on the root; this is only the starting mass, because Update
        // recomputes it every frame.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position limits are copied from the scene's desktop bounds at Awake time, so later
        // changes to desktopMin or desktopMax do not reach this object.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        Lab3D.LinkToProperty tempLinkToProperty = new Lab3D.LinkToProperty();
        tempLinkToProperty.linkType = "位移";
        tempLinkToProperty.linkNameSW = "位移";
        tempLinkToProperty.position = new Vector3(0f, 0f, 0f);
        tempLinkToProperty.xRevType = 1;
        tempLinkToProperty.rangeMin.x = 0f;
        tempLinkToProperty.yRevType = 1;
        tempLinkToProperty.rangeMin.y = 0f;
        tempLinkToProperty.zRevType = 1;
        tempLinkToProperty.rangeMin.z = 0f;
        // The four link properties all start at the origin; UpdateLinkToPropertys overwrites their
        // position with the object's position every time it runs.
        labObj.linkToPropertys.Add(tempLinkToProperty);

        tempLinkToProperty = new Lab3D.LinkToProperty();
        tempLinkToProperty.linkType = "旋转";
        tempLinkToProperty.linkNameSW = "位移";
        tempLinkToProperty.position = new Vector3(0f, 0f, 0f);
        tempLinkToProperty.yRevType = 1;
        tempLinkToProperty.ryRevType = 1;
        tempLinkToProperty.rangeMin.y = 0f;
        tempLinkToProperty.ry = 0.015f;
        labObj.linkToPropertys.Add(tempLinkToProperty);

        tempLinkToProperty = new Lab3D.LinkToProperty();
        tempLinkToProperty.linkType = "移动位置";
        tempLinkToProperty.linkNameSW = "位移";
        tempLinkToProperty.position = new Vector3(0f, 0f, 0f);
        tempLinkToProperty.yRevType = 1;
        tempLinkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(tempLinkToProperty);

        tempLinkToProperty = new Lab3D.LinkToProperty();
        tempLinkToProperty.linkType = "联动位置";
        tempLinkToProperty.linkNameSW = "位移";
        tempLinkToProperty.position = new Vector3(0f, 0f, 0f);
        tempLinkToProperty.yRevType = 1;
        tempLinkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(tempLinkToProperty);

        Lab3D.AddTCBoxA(labObj, "TC_BoxB_V1");
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30 * initMeshScale, 30 * initMeshScale, 0f);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new String[labObj.labMenu.iCount];
		labObj.labMenu.strMenu[0] = "打开";
        labObj.labMenu.strMenu[1] = "微量滴管检查气密性";
        labObj.labMenu.strMenu[2] = "双孔塞检查气密性";
        labObj.labMenu.strMenu[3] = "加入药品";

        labObj.labMenu.iMenuState = new int[labObj.labMenu.iCount];
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -1;

        labObj.settingDialogName = "DlgXiaoPenPing_S";
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        psPenShui.Stop();

        // The eight rows below are assigned before CreatInitMesh is called. Each row holds two
        // values, and the first column rises from 0.002 to 0.163.
        labObj.labRongQi.HRCount = 8;
        labObj.labRongQi.degStep = 6f;

        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HRStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.013f * initMeshScale; labObj.labRongQi.HRStep[1, 1] = 0.0358f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.1345f * initMeshScale; labObj.labRongQi.HRStep[2, 1] = 0.0358f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.1472f * initMeshScale; labObj.labRongQi.HRStep[3, 1] = 0.0322f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.1539f * initMeshScale; labObj.labRongQi.HRStep[4, 1] = 0.0274f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.1552f * initMeshScale; labObj.labRongQi.HRStep[5, 1] = 0.0263f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.1602f * initMeshScale; labObj.labRongQi.HRStep[6, 1] = 0.0196f * initMeshScale;
        labObj.labRongQi.HRStep[7, 0] = 0.163f * initMeshScale; labObj.labRongQi.HRStep[7, 1] = 0.0163f * initMeshScale;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Rows pair three of the heights above (0.002, 0.1345, 0.163) with second values 0, 600
        // and 650; the last row also sets fMaxV below.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.002f * initMeshScale; labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.1345f * initMeshScale; labObj.labRongQi.HVStep[1, 1] = 600f;
        labObj.labRongQi.HVStep[2, 0] = 0.163f * initMeshScale; labObj.labRongQi.HVStep[2, 1] = 650f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 90f; labObj.labRongQi.QDStep[0, 1] = 0f; labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 28f; labObj.labRongQi.QDStep[1, 1] = 70f; labObj.labRongQi.QDStep[1, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // The three rows are symmetric about 0: -90 pairs with 0.018, 0 with 0, and 90 with
        // -0.018.
        labObj.labRongQi.QDSolidStep[0, 0] = -90f; labObj.labRongQi.QDSolidStep[0, 1] = 0.018f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f; labObj.labRongQi.QDSolidStep[2, 1] = -0.018f * initMeshScale;

        labObj.labRongQi.qingDaoPoint = (new Vector2(-0.0548f, 0.1802f))*initMeshScale;
        labObj.labRongQi.yBottomQD = 0.002f;
        // With the scale at 1 this gives 0.1934 + 0.05 = 0.2434.
        labObj.labRongQi.maxHeightQD = 0.1934f * initMeshScale + 0.05f;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.163f * initMeshScale, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;

        // Takes the second value of the last HVStep row and scales it by 0.000001, so 650 gives
        // 0.00065. Adding a row to HVStep changes this capacity.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount-1,1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);

        // Each particle system's emission and shape modules are cached on labRongQi, and each
        // system is stopped so nothing plays until the drawing code starts it.
        labObj.labRongQi.psSolidQiPao = gmePSQiPaoTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emSolidQiPao = labObj.labRongQi.psSolidQiPao.emission;
        labObj.labRongQi.shapeSolidQiPao = labObj.labRongQi.psSolidQiPao.shape;
        labObj.labRongQi.psSolidQiPao.Stop();

        labObj.labRongQi.psLiquidQiPao = gmePSQiPaoTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emLiquidQiPao = labObj.labRongQi.psLiquidQiPao.emission;
        labObj.labRongQi.shapeLiquidQiPao = labObj.labRongQi.psLiquidQiPao.shape;
        labObj.labRongQi.psLiquidQiPao.Stop();

        labObj.labRongQi.psFennerelDianTypeA = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.emission;
        labObj.labRongQi.shapeFennerelDianTypeA = labObj.labRongQi.psFennerelDianTypeA.shape;
        labObj.labRongQi.psFennerelDianTypeA.Stop();

        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeB.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Rotation is reset to identity before Rotate, so the result equals the recorded Euler
        // angles rather than adding them to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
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
        // Calling Update directly applies drawing, mass and physics state in the same frame Start
        // runs, before the engine's own first Update.
        Update();
    }

    void Update()
    {
        // Cleared at the start of every frame.
        labObj.chemContainer.isMiFeng = false;

        //喷水状态
        if (labObj.labRongQi.isFaMenOpen)
        {
            psPenShui.Play();
            RaycastHit hit;
            // The direction is a fixed world-space vector and does not follow the bottle's
            // rotation. A miss sends nothing.
            Ray ray = new Ray(gmePenShui.transform.position, new Vector3(-0.0395f, -0.021f, 0f));
            if (Physics.Raycast(ray, out hit))
            {
                // A hit on an object named with "T_" sends water only if it maps to a
                // LabObjectChem; any other hit sends with a null target.
                if (hit.collider.gameObject.name.StartsWith("T_"))
                {
                    LabObjectChem labObjectChem = Lab3D.FindLabObjectByGameObject(hit.collider.gameObject) as LabObjectChem;
                    if (labObjectChem != null)
                    {
                        LabRongQi.SendYaoPin("ysW_H2O_V2", labObj.chemContainer, labObjectChem.chemContainer, 3f);
                    }
                }
                else
                {
                    LabRongQi.SendYaoPin("ysW_H2O_V2", labObj.chemContainer, null, 3f);
                }
            }
            labObj.labRongQi.isFaMenOpen = false;
        }
        else if (psPenShui.isPlaying)
        {
            psPenShui.Stop();
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeB);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        // Mass is the Rigidbody mass plus contents scaled by 0.001, minus all_fuli. For example,
        // 0.2 + 50 × 0.001 − 0 = 0.25. Linked objects then add their mass.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjLinkedBy = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While the mouse state is 1, linked objects on the Desktop layer are left out of the
            // sum.
            if (Lab3D.mouseState == 1 && labObjLinkedBy.gmeObj.layer == LayerMask.NameToLayer("Desktop"))
            {
                continue;
            }
            labObj.mass += labObjLinkedBy.mass;
        }

        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While dragged on the Desktop layer with mouse state 1, or while isQingDao is set, the
        // body is held still: no gravity, asleep, zero velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Horizontal velocity is zeroed and only the vertical part is kept, so the bottle can
            // fall but not slide sideways.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // The body casts shadows only when shadows are forced globally or it sits on the Desktop
        // layer.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("Desktop"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        // Link properties are refreshed before UpdateLinkTos reads them and again after position
        // fixing, so other objects see this frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void LateUpdate()
    {
        // Applied to the two bubble systems with mode 0 and to fennerelDian type A with mode 1,
        // each with its child's local position.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Copies the current world position into every link property, so objects linked to this one
    /// follow it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Skipped while the bottle is being dragged on the Desktop layer, so a drag is not undone
        // by links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "对齐")
            {
                // Any link other than "对齐" makes the body kinematic and places it at the linked
                // property plus the offset. For example, (0.1, 0.8, 0) + (0, 0.05, 0) gives (0.1,
                // 0.85, 0).
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Desktop") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
                }
            }
        }
    }
}
