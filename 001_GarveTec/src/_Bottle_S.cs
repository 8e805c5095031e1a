/*
 * Sets up a lab bottle as a chemistry container and keeps it in step with the shared Lab3D scene
 * each frame. Awake finds the child objects, fills a LabObjectChem record with physics limits,
 * link slots and a menu, and adds it to Lab3D.labObjs. Start fills the container geometry tables
 * in labRongQi, sets the capacity, stops the particle systems, restores the saved pose and runs
 * one Update. Update recomputes isMiFeng and mass, draws contents, switches rigidbody behaviour
 * while dragged or while isQingDao is set, runs the isZhenDang rocking, and re-syncs link
 * positions. LateUpdate then corrects particle placement.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Runtime.CompilerServices;

public partial class _Bottle_S : MonoBehaviour {
    /// <summary>
    /// World pose saved when a rocking run starts and written back when lifeTimeZD runs out.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;

	GameObject gmeObjMain;					
	GameObject gmeBody;						
	GameObject gmeLinkByCenter;				
	GameObject gmeTextNoraml;				
	GameObject gmePointText;				
	GameObject gmeShake;					
	GameObject gmeLiquidMesh;				
	/// <summary>
	/// Set to 1 in Awake. Every geometry length in Start and the menu position are multiplied by
	/// it, so changing it scales them all together.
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
	LabObjectChem labObj;					//主物体
	/// <summary>
	/// Time.time at the start of a rocking run, compared against lifeTimeZD in Update.
	/// </summary>
	float startTimeZD;						
	/// <summary>
	/// True while gmeShake exists and drives the bottle, so Update does not start a second run on
	/// top of the first.
	/// </summary>
	bool isShaking;

	[MethodImpl(MethodImplOptions.NoInlining)]
    void Awake(){
        // While loading, the first child whose name contains "_Bottle_S" is taken out of labObjs
        // and destroyed at once. The break means any later matching children are left alone.
        if (Lab3D.isLoading)
        {
            foreach (Transform child in base.transform)
            {
                if (child.gameObject.name.IndexOf("_Bottle_S") != -1)
                {
                    Lab3D.labObjs.Remove(Lab3D.FindLabObjectByGameObject(child.gameObject));
                    UnityEngine.Object.DestroyImmediate(child.gameObject);
                    break;
                }
            }
        }
        gmeObjMain = base.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "_Body");
        gmeLinkByCenter = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LinkByCenter");
        gmePSQiPaoTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "XiTu/typeA");
        gmePSQiPaoTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "XiTu/typeB");
        gmePSFennerelDianTypeA = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "XiTu/typeA");
        gmePSFennerelDianTypeB = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "");
        gmePointText = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "PointText");
        // ObjNameNO is post-incremented, so the name takes the current number and the counter
        // moves on. The showName below subtracts one to reuse that same number.
        gmeObjMain.name = "_Bottle_S" + Lab3D.ObjNameNO++;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "LiquidMesh");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "GasMesh");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshFenMo");
        // Ten granule mesh slots are looked up under the names SolidMeshKeLi0 through
        // SolidMeshKeLi9.
        gmeSolidMeshKeLi = new GameObject[10];
        for (int index = 0; index < 10; index++)
        {
            gmeSolidMeshKeLi[index] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidMeshKeLi" + index);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Worked example: if ObjNameNO was 4, the root becomes "_Bottle_S4", the counter becomes
        // 5, and showName ends in 5 - 1 = 4.
        labObj.showName = "玻璃瓶" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // Reads the mass from the root Rigidbody. If the root has none, GetComponent returns null
        // and this line throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The position bounds are copied from the scene's desktop box into new vectors, so the
        // record does not share the scene's values.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        // One link-by slot named "LinkByCenter" that holds at most one object. Its box spans ±0.04
        // in x and z and -0.12 to 0.03 in y around a point that UpdateLinkByPropertys refreshes
        // from gmeLinkByCenter.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkNameSW = "LinkByCenter";
        linkByProperty.maxLinkCount = 1;
        linkByProperty.linkType = "";
        linkByProperty.rangeMin.x = -0.04f;
        linkByProperty.rangeMax.x = 0.04f;
        linkByProperty.rangeMin.y = -0.12f;
        linkByProperty.rangeMax.y = 0.03f;
        linkByProperty.rangeMin.z = -0.04f;
        linkByProperty.rangeMax.z = 0.04f;
        labObj.linkByPropertys.Add(linkByProperty);

        // Four link-to entries follow, all named "_Bottle_S" with a zero position.
        // UpdateLinkToPropertys overwrites each position with the root's world position, so the
        // zero only lasts until the first refresh.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "";
        linkToProperty.linkNameSW = "_Bottle_S";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "";
        linkToProperty.linkNameSW = "_Bottle_S";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        // Only this second entry sets ryRevType and ry (0.015). The third and fourth set just
        // yRevType and rangeMin.y.
        linkToProperty.ryRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        linkToProperty.ry = 0.015f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "";
        linkToProperty.linkNameSW = "_Bottle_S";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "";
        linkToProperty.linkNameSW = "_Bottle_S";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0f;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "");
        labObj.isMenuEnable = true;
        // Five menu slots. Text is set for slots 1–3 and states for slots 0–3. Slot 1 starts at 1
        // and the others at -1. Slot 4's state keeps the int array default of 0.
        labObj.labMenu = new LabMenu();
        // With initMeshScale at 1 the menu sits at (30, 30, 0).
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "";
        labObj.labMenu.strMenu[1] = "关闭水龙头";
        labObj.labMenu.strMenu[2] = "旋转气压卡环";
        labObj.labMenu.strMenu[3] = "调节旋钮满量程摇动3-5下";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = 1;
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.iMenuState[3] = -1;
        labObj.settingDialogName = "";
        // The record is registered last, so Lab3D only sees it once it is fully configured.
        Lab3D.labObjs.Add(labObj);
    }

	[MethodImpl(MethodImplOptions.NoInlining)]
    void Start(){
        // Outside loading, the first child whose name contains "_Bottle_S" is moved up to this
        // bottle's parent. Its record's parentName is set to this bottle's name, so the nesting is
        // kept by name instead of by hierarchy. This relies on labObj from Awake, which Unity runs
        // before Start.
        if (!Lab3D.isLoading)
        {
            foreach (Transform child in base.transform)
            {
                if (child.gameObject.name.IndexOf("_Bottle_S") != -1)
                {
                    child.SetParent(base.gameObject.transform.parent);
                    Lab3D.FindLabObjectByGameObject(child.gameObject).parentName = labObj.name;
                    break;
                }
            }
        }

        // Seven rows of two values. The first column rises from 0.002 to 0.426. CreatInitMesh is
        // called only after the whole table is filled.
        labObj.labRongQi.HRCount = 7;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HRStep[0, 1] = 0.03f * initMeshScale;
        labObj.labRongQi.HRStep[1, 0] = 0.013f * initMeshScale;
        labObj.labRongQi.HRStep[1, 1] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[2, 0] = 0.3569f * initMeshScale;
        labObj.labRongQi.HRStep[2, 1] = 0.061f * initMeshScale;
        labObj.labRongQi.HRStep[3, 0] = 0.3699f * initMeshScale;
        labObj.labRongQi.HRStep[3, 1] = 0.0594f * initMeshScale;
        labObj.labRongQi.HRStep[4, 0] = 0.3871f * initMeshScale;
        labObj.labRongQi.HRStep[4, 1] = 0.0521f * initMeshScale;
        labObj.labRongQi.HRStep[5, 0] = 0.409f * initMeshScale;
        labObj.labRongQi.HRStep[5, 1] = 0.037f * initMeshScale;
        labObj.labRongQi.HRStep[6, 0] = 0.426f * initMeshScale;
        labObj.labRongQi.HRStep[6, 1] = 0.025f * initMeshScale;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Three rows pairing a value with 0, 600 and 650. The second column of the last row sets
        // fMaxV below: 650 × 1E-06 = 0.00065. So this table must be filled before that line.
        labObj.labRongQi.HVCount = 3;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int step = 0;
        labObj.labRongQi.HVStep[step, 0] = 0.002f * initMeshScale;
        labObj.labRongQi.HVStep[step, 1] = 0f;
        step++;
        labObj.labRongQi.HVStep[step, 0] = 0.1345f * initMeshScale;
        labObj.labRongQi.HVStep[step, 1] = 600f;
        step++;
        labObj.labRongQi.HVStep[step, 0] = 0.163f * initMeshScale;
        labObj.labRongQi.HVStep[step, 1] = 650f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        step = 0;
        labObj.labRongQi.QDStep[step, 0] = 90f;
        labObj.labRongQi.QDStep[step, 1] = 0f;
        labObj.labRongQi.QDStep[step, 2] = 0f;
        step++;
        labObj.labRongQi.QDStep[step, 0] = 28f;
        labObj.labRongQi.QDStep[step, 1] = 70f;
        labObj.labRongQi.QDStep[step, 2] = 0f;

        // Symmetric table: -90 pairs with 0.018, 0 with 0, and 90 with -0.018 (all times
        // initMeshScale).
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        step = 0;
        labObj.labRongQi.QDSolidStep[step, 0] = -90f;
        labObj.labRongQi.QDSolidStep[step, 1] = 0.018f * initMeshScale;
        step++;
        labObj.labRongQi.QDSolidStep[step, 0] = 0f;
        labObj.labRongQi.QDSolidStep[step, 1] = 0f;
        step++;
        labObj.labRongQi.QDSolidStep[step, 0] = 90f;
        labObj.labRongQi.QDSolidStep[step, 1] = -0.018f * initMeshScale;

        // These values carry an extra 0.6 factor that the tables above lack. For example,
        // qingDaoPoint y = 0.466 × 1 × 0.6 = 0.2796 and daoGuanAxisMax y = 0.163 × 0.6 = 0.0978.
        labObj.labRongQi.qingDaoPoint = new Vector2(-0.023f * initMeshScale * 0.6f, 0.466f * initMeshScale * 0.6f);
        labObj.labRongQi.yBottomQD = 0.0012f;
        labObj.labRongQi.maxHeightQD = 0.291f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0f, 0.002f * initMeshScale * 0.6f, 0f);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0f, 0.163f * initMeshScale * 0.6f, 0f);
        labObj.labRongQi.daoGuanAxisR = 0.01f * initMeshScale;
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1E-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        labObj.labRongQi.psSolidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psLiquidQiPaoPosition = new Vector3(0f, 0.005f, 0f);
        labObj.labRongQi.psFennerelDianTypeAPosition = new Vector3(0f, 0.05f, 0f);
        // Each particle system is cached with its emission and shape modules and then stopped, so
        // none of them emits when the scene starts.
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
        labObj.labRongQi.psFennerelDianTypeB = gmePSFennerelDianTypeA.GetComponent<ParticleSystem>();
        labObj.labRongQi.emFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.emission;
        labObj.labRongQi.shapeFennerelDianTypeB = labObj.labRongQi.psFennerelDianTypeB.shape;
        labObj.labRongQi.psFennerelDianTypeB.Stop();

        // Restores the pose saved in Awake. Resetting to identity before Rotate makes the result
        // the saved Euler angles rather than those angles added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        // Clamps the pose, syncs the link positions, and calls Update once so meshes, mass and
        // links are computed before the first frame.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate(){
        // Runs after every Update has moved the bottle. Each system is corrected using its source
        // object's local position, with mode 0 for the two bubble systems and 1 for the third.
        LabRongQi.PSXiuZheng(labObj.labRongQi.psSolidQiPao, labObj, gmePSQiPaoTypeA.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psLiquidQiPao, labObj, gmePSQiPaoTypeB.transform.localPosition, 0);
        LabRongQi.PSXiuZheng(labObj.labRongQi.psFennerelDianTypeA, labObj, gmePSFennerelDianTypeA.transform.localPosition, 1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update(){
        // isMiFeng is rebuilt every frame. It stays false unless some linked-by record resolves to
        // an object whose name starts with "_Bottle_S". Records that resolve to null are skipped,
        // and the loop stops at the first match.
        labObj.chemContainer.isMiFeng = false;
        for (int index = 0; index < labObj.linkedBys.Count; index++)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(labObj.linkedBys[index].linkByGuid);
            if (linkedByObj != null && linkedByObj.name.StartsWith("_Bottle_S"))
            {
                labObj.chemContainer.isMiFeng = true;
                break;
            }
        }

        // Under auto control, menu slot 1 is forced back to state 1 each frame unless it has been
        // disabled with -1.
        if (labObj.isMenuEnable && labObj.isMenuAutoControl)
        {
            if (labObj.labMenu.iMenuState[1] != -1)
            {
                labObj.labMenu.iMenuState[1] = 1;
            }
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DrawQiPao(labObj, ref gmePSQiPaoTypeA, ref gmePSQiPaoTypeB);
        labObj.labRongQi.DrawFennerelDian(labObj, ref gmePSFennerelDianTypeA, ref gmePSFennerelDianTypeA);
        labObj.labRongQi.DealQingDao(labObj, 0f);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is rebuilt every frame: the rigidbody mass (0 if there is none), plus all_zhi_liang
        // × 0.001, minus all_fuli, plus the mass of each linked-by object. Example: a body of 0.2
        // with all_zhi_liang 300 and all_fuli 0.05 gives 0.2 + 0.3 - 0.05 = 0.45.
        labObj.mass = 0f;
        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        if (body != null)
        {
            labObj.mass = body.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkedByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // A linked object on the NullBox layer is left out of the sum while mouseState is 1.
            if (Lab3D.mouseState != 1 || linkedByObj.gmeObj.layer != LayerMask.NameToLayer("NullBox"))
            {
                labObj.mass += linkedByObj.mass;
            }
        }

        // The label follows PointText in screen coordinates, but only when a label exists.
        if (gmeTextNoraml != null)
        {
            gmeTextNoraml.transform.position = Camera.main.WorldToScreenPoint(gmePointText.transform.position);
        }

        // While the bottle is held (NullBox layer with mouseState 1) or isQingDao is set, the body
        // is frozen: gravity off, put to sleep and given zero velocity.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("NullBox") && Lab3D.mouseState == 1) || labObj.labRongQi.isQingDao)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            // The label is destroyed in this state unless the ctrl modifier is active.
            if (!Lab3D.isMouseCtrlButton && gmeTextNoraml != null)
            {
                UnityEngine.Object.Destroy(gmeTextNoraml);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            // Otherwise the record's physics flags are restored and only vertical velocity is
            // kept. For example, (0.3, -1, 0.2) becomes (0, -1, 0), which removes horizontal
            // drift.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
            rigidbody.velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        // A rocking request starts only when none is running, and only if the bottle is free or
        // hangs by a single "LineByRopeItemAlways" link. In any other case the request is cleared.
        // The pose is saved and a "MinRadZDPosition" pivot is created at the bottle's position to
        // act as parent.
        if (labObj.labRongQi.isZhenDang && !isShaking)
        {
            if (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LineByRopeItemAlways"))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                Vector3 shakePosition = base.gameObject.transform.position;
                gmeShake = UnityEngine.Object.Instantiate(Resources.Load("MinRadZDPosition"), shakePosition, Quaternion.identity) as GameObject;
                base.gameObject.transform.parent = gmeShake.transform;
                isShaking = true;
                startTimeZD = Time.time;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (isShaking)
        {
            // Once lifeTimeZD has passed, the saved pose is written back, the pivot is destroyed
            // and the request is cleared.
            if (Time.time - startTimeZD > labObj.labRongQi.lifeTimeZD)
            {
                isShaking = false;
                base.gameObject.transform.position = backupPosition;
                base.gameObject.transform.eulerAngles = backupeulerAngles;
                UnityEngine.Object.Destroy(gmeShake);
                labObj.labRongQi.isZhenDang = false;
            }
            else
            {
                base.gameObject.transform.parent = gmeShake.transform;
                if (labObj.labRongQi.boolZD)
                {
                    // An angle above 180 is negated so it re-enters the swing range from the
                    // negative side.
                    if (labObj.labRongQi.currentRadZD > 180f)
                    {
                        labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
                    }
                    // currentRadZD moves at speedZD per second toward maxRadZD or minRadZD. boolZD
                    // holds the direction and flips at each limit. Example: speedZD 60 and
                    // deltaTime 0.02 give a 1.2 step per frame.
                    if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
                    {
                        labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                    else
                    {
                        labObj.labRongQi.boolZD = false;
                        labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                    }
                }
                else if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
                {
                    labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                }
                else
                {
                    labObj.labRongQi.boolZD = true;
                    labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                }
                // The pivot is tilted about z and the bottle's local rotation is zeroed so it
                // takes the pivot's tilt. Clearing the parent then keeps that world pose, leaving
                // the bottle free between frames.
                gmeShake.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);
                base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                base.gameObject.transform.parent = null;
            }
        }

        // While pouring or rocking, every link slot is disabled except rope links. Otherwise all
        // slots are re-enabled, so the disabling only lasts as long as the state does.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                if (ltp.linkType != "LineByRopeItemAlways")
                {
                    ltp.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty lbp in labObj.linkByPropertys)
            {
                lbp.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
            {
                ltp.isEnable = true;
            }
        }

        // The body casts shadows only while held on the NullBox layer or when the global
        // always-show flag is set.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("NullBox"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Positions are refreshed before Lab3D.UpdateLinkTos reads them. The bottle then snaps to
        // its links and is clamped, and the positions are refreshed again so other objects see the
        // final pose.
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
    public void UpdateLinkByPropertys(){

		// Only slot 0 is refreshed. Awake adds exactly one link-by slot.
		labObj.linkByPropertys[0].position = gmeLinkByCenter.transform.position;
	}	

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys(){

		// Every link-to slot takes the root's world position, whatever its settings.
		foreach(Lab3D.LinkToProperty l in labObj.linkToPropertys)
		{
			l.position = labObj.gmeObj.transform.position;
		}
	}	

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink(){
        // While the bottle is being held it is not moved by its links.
        if (gmeObjMain.layer == LayerMask.NameToLayer("NullBox") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For a non-rope link the body turns kinematic and is placed at the linked-by point
            // plus relativePosition. If there are several such links, the last one sets the final
            // position.
            if (linkedTo.linkType != "LineByRopeItemAlways")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("NullBox") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    Vector3 position = labObj.gmeObj.transform.position;
                    labObj.gmeObj.transform.position = new Vector3(position.x, position.y, linkedObj.transform.position.z);
                }
            }
        }
    }	
}
