/*
 * Turns a scene object into a registered, burnable solid sample and decides each frame whether it
 * is burning, from its temperature and the oxygen share of whatever container holds it. Awake
 * builds the LabObjectChem record (name, movement limits, one link point, a five-entry menu) and
 * adds it to Lab3D.labObjs. Start, which Unity runs after Awake, fills the labRongQi geometry
 * tables, seeds the chemistry with a "RedPhos" entry, stops every effect and runs one Update.
 * Update then redraws, recomputes mass, finds the parent container, moves iHeatingType between 0
 * (not burning) and 3 (burning) with matching light and particles, and re-applies link
 * constraints. OnDestroy undoes the psWorlds registration made in Start.
 */
using System.Collections.Generic;
using UnityEngine;

public class _RS_HongLin_S : MonoBehaviour
{
    /// <summary>
    /// Probe point: its position places the fire effect and is tested each frame to find the
    /// enclosing container.
    /// </summary>
    public GameObject gmeIn;
    LabObjectChem labObj;
    GameObject gmeQingDaoPoint;

    //实际使用模型
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten slots filled in Awake by child-name prefix plus index 0 to 9, and passed by reference to
    /// DrawAll.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// Set to 1 in Awake, so every geometry value in Start is used as written; changing it scales
    /// all of them together.
    /// </summary>
    float initMeshScale;

    public GameObject gmePointLight;
    public GameObject gmeFire_P;
    public GameObject gmeFlare_P;
    public GameObject gmeSmoke_P2O5;
    ParticleSystem psFire_P;
    ParticleSystem psFlare_P;
    ParticleSystem psSmoke_P2O5;
    ParticleSystem psParticleSteam;

    void Awake()
    {
        // ObjNameNO is read and then incremented. With a counter of 3 the name ends in 3 and the
        // counter becomes 4, so showName's ObjNameNO - 1 gives the same 3.
        gameObject.name = "_RS_HongLin_S" + Lab3D.ObjNameNO++;

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "液体");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "气体");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "粉末一");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "粉末二");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "颗粒" + i);
        }
        // GetComponent is called straight on the lookup result, so the prefab must contain a
        // matching child.
        psParticleSteam = Lab3D.GetChildGameObjectStartsWith(gameObject, "水蒸气").GetComponent<ParticleSystem>();

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "红磷-" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "_RS_HongLin_S";
        labObj.isFreeObject = true;
        labObj.type = "_RS_HongLin_S";

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.mass = 0.01f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The allowed position box is the desktop bounds inset by 0.08 on x and 0.04 on z on each
        // side, with y left at the desktop limits.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        #region 部件连接设置
        Lab3D.LinkToProperty thisLinkToProperty = new Lab3D.LinkToProperty();
        thisLinkToProperty.linkType = "线位移";
        thisLinkToProperty.linkNameSW = "_RS_HongLin_S";
        thisLinkToProperty.position = new Vector3(0, 0, 0);
        thisLinkToProperty.xRevType = 1;
        thisLinkToProperty.yRevType = 2;
        thisLinkToProperty.zRevType = 1;
        thisLinkToProperty.rangeMin.x = 0.01f;
        thisLinkToProperty.rangeMin.y = -0.19f;
        thisLinkToProperty.rangeMax.y = 0.0f;
        thisLinkToProperty._rangeMin.y = -0.19f;
        thisLinkToProperty._rangeMax.y = 0.0f;
        thisLinkToProperty.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(thisLinkToProperty);
        #endregion

        // Called only after the link property is added, so it sees a filled linkToPropertys list.
        Lab3D.AddTCBoxA(labObj, "_RS_HongLin_S");

        #region 设置菜单
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        //菜单文字
        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.strMenu[0] = "旋转";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "火焰/停止";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "平移";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "设置";
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.strMenu[4] = "删除";
        labObj.labMenu.iMenuState[4] = 2;
        #endregion

        labObj.settingDialogName = string.Empty;
        labObj.chemContainer.isShowWDAndQY = false;
        // Registration is the last step, so other code that walks labObjs only sees this record
        // after it is fully configured.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Detaching the fire makes it independent of this object's hierarchy. Update puts it back
        // at gmeIn's position every frame.
        gmeFire_P.transform.SetParent(null);

        Material matHongLin = Resources.Load("Materials/_RS_HongLin_S", typeof(Material)) as Material;
        // Changes the loaded Resources material asset, so every renderer sharing it draws at queue
        // 2010, just after Unity's default geometry queue of 2000.
        matHongLin.renderQueue = 2010;

        labObj.labRongQi.SQXb2 = 0.85f;

        // Eleven rows of pairs with both columns rising. Row 0's first value 0.000371 reappears as
        // yBottomQD and daoGuanAxisMin.y, row 9's 0.008173 as daoGuanAxisMax.y, and row 10's
        // second value 0.010331 as daoGuanAxisR and the negated qingDaoPoint x.
        labObj.labRongQi.HRCount = 11;
        labObj.labRongQi.degStep = 3;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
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

        // Called once HRCount, degStep and HRStep are all set.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        #region 导管
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * initMeshScale, 0.008378f * initMeshScale, 0);

        // Three rows pairing -90, 0 and 90 with offsets -0.001's mirror: +0.001, 0 and -0.001.
        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90; labObj.labRongQi.QDSolidStep[0, 1] = 0.001f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0; labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90; labObj.labRongQi.QDSolidStep[2, 1] = -0.001f * initMeshScale;

        labObj.labRongQi.yBottomQD = 0.000371f * initMeshScale;
        // maxHeightQD is the bottom height plus 0.05.
        labObj.labRongQi.maxHeightQD = 0.000371f * initMeshScale + 0.05f;
        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.000371f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.008173f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.010331f * initMeshScale;
        #endregion

        // The row at height 0.0083 carries 1, the same value fMaxV gets below. The last row
        // continues to 10 at height 0.08.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0.000371f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0.0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0043f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0083f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1f;
        labObj.labRongQi.HVStep[3, 0] = 0.08f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10f;

        // Five rows whose first column falls from 12 to 3 while the second rises from 0 to 1; the
        // third column is 0 in every row.
        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 12; labObj.labRongQi.QDStep[0, 1] = 0.0f; labObj.labRongQi.QDStep[0, 2] = 0.0f;
        labObj.labRongQi.QDStep[1, 0] = 9; labObj.labRongQi.QDStep[1, 1] = 0.2f; labObj.labRongQi.QDStep[1, 2] = 0.0f;
        labObj.labRongQi.QDStep[2, 0] = 6; labObj.labRongQi.QDStep[2, 1] = 0.4f; labObj.labRongQi.QDStep[2, 2] = 0.0f;
        labObj.labRongQi.QDStep[3, 0] = 4.5f; labObj.labRongQi.QDStep[3, 1] = 0.6f; labObj.labRongQi.QDStep[3, 2] = 0.0f;
        labObj.labRongQi.QDStep[4, 0] = 3; labObj.labRongQi.QDStep[4, 1] = 1.0f; labObj.labRongQi.QDStep[4, 2] = 0.0f;

        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.fMaxSolidV = 1.4e-6f;
        LabRongQi.initGasDX(labObj.chemContainer);

        gmePointLight.GetComponent<Light>().enabled = false;

        psFire_P = gmeFire_P.GetComponent<ParticleSystem>();
        psFlare_P = gmeFlare_P.GetComponent<ParticleSystem>();
        psSmoke_P2O5 = gmeSmoke_P2O5.GetComponent<ParticleSystem>();

        psFire_P.Stop();
        psFlare_P.Stop();
        psSmoke_P2O5.Stop();

        // Because this entry is added here, the per-frame lookup of "RedPhos" in Update depends on
        // Start having run.
        labObj.chemContainer.AddYP("RedPhos", 0.04f);
        // The index is looked up right after AddYP, so it refers to the entry just added.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("RedPhos")] = 1;
        labObj.chemContainer.fanYingSpeed = 0.05f;
        labObj.chemContainer.iHeatingType = 0;

        psParticleSteam.Stop();

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is set false in Awake, so this branch is skipped unless that flag is
        // changed.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Paired with the Remove in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke_P2O5);

        // Runs one refresh at once, so meshes, effects and links reflect the new setup without
        // waiting for Unity's frame loop.
        Update();
    }

    void LateUpdate()
    {
        // Runs after every Update in the frame, so it sees the smoke settings Update chose this
        // frame.
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_P2O5);
    }
    //刷新
    void Update()
    {
        LabObjectChem containerPar = null;
        string strOldParentName;
        float scaleHR;
        float mP2O5 = 0.0f;

        gmeFire_P.transform.position = gmeIn.transform.position;
        // Cleared at the start of every frame so the check after DrawAll sees only this frame's
        // value; this class never sets it to true itself.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DealYiChu(labObj);
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        if (!labObj.chemContainer.isMiFeng)
        {
            labObj.labRongQi.DrawZhengQi(psParticleSteam);
        }
        labObj.labRongQi.DealQingDao(labObj, 0f);

        //惯量要计算
        labObj.mass = 0.01f;
        // Mass is 0.01 plus all_zhi_liang scaled by 0.001, plus the mass of each object linked to
        // this one. For example, all_zhi_liang of 2 with nothing linked gives 0.012.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f;
        foreach (Lab3D.LinkedBy lb in labObj.linkedBys)
        {
            LabObject temlabObj = Lab3D.FindLabObjectByGuid(lb.linkByGuid);
            // A linked object that is being dragged (mouseState 1 on the GrabbedObject layer) is
            // left out of the mass.
            if (Lab3D.mouseState == 1 && temlabObj.gmeObj.layer == LayerMask.NameToLayer("GrabbedObject"))
            {
                continue;
            }
            labObj.mass += temlabObj.mass;
        }

        // The test is strictly greater than 400. Burning pins wendu to exactly 400 further down,
        // so this does not fire again while iHeatingType stays 3. The fire effect starts only on
        // the change from 0.
        if (labObj.chemContainer.wendu > 400)
        {
            if (labObj.chemContainer.iHeatingType == 0)
            {
                psFire_P.Play();
            }
            labObj.chemContainer.iHeatingType = 3;
        }

        strOldParentName = labObj.parentName;
        scaleHR = 0.0f;
        // scaleHR starts at 0, so a container found with scaleHR still 0 or negative counts as
        // being inside the parent's liquid; only a positive value means above it.
        containerPar = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out scaleHR);
        if (containerPar != null)
        {
            labObj.parentName = containerPar.name;
            labObj.chemContainer.parentLabObj = containerPar;
            if (scaleHR > 0)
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
            containerPar = null;
        }
        // Any change of parent, including entering or leaving a container, asks for the reaction
        // state to be recomputed.
        if (strOldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        mP2O5 = 0.0f;
        if (containerPar == null)
        {
            // With no container around it, a fixed share of 0.21 is used. That falls in the middle
            // band below: burning with no light or flare, and smoke at rate 30.
            mP2O5 = 0.21f;
        }
        else
        {
            float molP2O5 = 0.0f;
            // The fraction compares the parent's "O2" moles against its total gas moles; if
            // the parent holds no "O2" entry the fraction stays 0 and the flame goes out.
            int iP2O5Index = containerPar.chemContainer.GetYPIndex("O2");
            if (iP2O5Index != -1)
            {
                molP2O5 = containerPar.chemContainer.yp_mol[iP2O5Index];
            }
            // Treats a near-empty gas total as no oxygen instead of dividing by it.
            if (containerPar.chemContainer.all_qiti_mol < 1e-10)
            {
                mP2O5 = 0.0f;
            }
            else
            {
                mP2O5 = molP2O5 / containerPar.chemContainer.all_qiti_mol;
            }
        }

        // Bands for the oxygen share: above 0.22 gives the light, flare and smoke at 75; above
        // 0.05 gives smoke only at 30; otherwise the flame goes out. For example, 0.5 of 2 mol is
        // 0.25, the top band, while 0.1 of 2 mol is exactly 0.05 and puts it out.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            if (mP2O5 > 0.22f)
            {
                gmePointLight.GetComponent<Light>().enabled = true;
                if (!psFlare_P.isPlaying)
                {
                    psFlare_P.Play();
                }
                // If the smoke is already playing only its rate is raised. Otherwise it is started
                // with whatever emission settings it already has.
                if (psSmoke_P2O5.isPlaying)
                {
                    ParticleSystem.EmissionModule em = psSmoke_P2O5.emission;
                    em.enabled = true;
                    em.type = ParticleSystemEmissionType.Time;
                    em.rate = new ParticleSystem.MinMaxCurve(75);
                }
                else
                {
                    psSmoke_P2O5.Play();
                }
            }
            else if (mP2O5 > 0.05f)
            {
                gmePointLight.GetComponent<Light>().enabled = false;
                psFlare_P.Stop();
                ParticleSystem.EmissionModule em = psSmoke_P2O5.emission;
                em.enabled = true;
                em.type = ParticleSystemEmissionType.Time;
                em.rate = new ParticleSystem.MinMaxCurve(30);
                if (!psSmoke_P2O5.isPlaying)
                {
                    psSmoke_P2O5.Play();
                }
            }
            else
            {
                //火焰停止燃烧
                labObj.chemContainer.iHeatingType = 0;
                gmePointLight.GetComponent<Light>().enabled = false;
                psFire_P.Stop();
                psFlare_P.Stop();
                psSmoke_P2O5.Stop();
            }
        }

        // Runs after the oxygen bands, so running out of "RedPhos" overrides them. It stops only
        // the light and the fire; flare and smoke are left to the next frame's band check, which
        // skips all bands once iHeatingType is 0.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("RedPhos")] <= 0)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFire_P.Stop();
        }

        // Sitting in the parent's liquid is checked last and stops every effect, overriding both
        // earlier outcomes.
        if (labObj.chemContainer.isInParentLiquid)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFire_P.Stop();
            psFlare_P.Stop();
            psSmoke_P2O5.Stop();
        }

        // Only a sample still burning after all three checks has its temperature held at 400.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            labObj.chemContainer.wendu = 400;
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // A new random intensity every frame makes the light flicker.
            gmePointLight.GetComponent<Light>().intensity = Random.Range(0.5f, 1.0f);
        }

        // While dragged, the body is put to sleep with gravity off and velocity zeroed. Otherwise
        // the configured flags return and horizontal velocity is cleared while vertical motion is
        // kept.
        if (gameObject.layer == LayerMask.NameToLayer("GrabbedObject") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link data is refreshed, the object is moved to satisfy its links and clamped to its
        // limits, and then link data is refreshed again so stored link positions match the final,
        // clamped position.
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
    /// <summary>
    /// Every link point is placed 0.01 along +x from the object's current position, recomputed each
    /// call.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty thisLTP in labObj.linkToPropertys)
        {
            //管口位置信息
            thisLTP.position = labObj.gmeObj.transform.position + new Vector3(0.01f, 0, 0);
        }
    }
    public void UpdateTransFormForLink()
    {
        // Links do not move the object while the user is dragging it.
        if (gameObject.layer == LayerMask.NameToLayer("GrabbedObject") && Lab3D.mouseState == 1) return;

        foreach (Lab3D.LinkedTo thisLTo in labObj.linkedTos)
        {
            if (thisLTo.linkType != "无约束")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // For a constrained link the object follows the linked part with a 0.02 offset
                // along -x and becomes kinematic when it has a Rigidbody.
                labObj.gmeObj.transform.position = thisLTo.linkByProperty.position + thisLTo.relativePosition - new Vector3(0.02f, 0.0f, 0);
                // When a constrained link puts the object below y 0, relativePosition is raised
                // for later calls. With the object at -0.01 and the link point at 0.02 (gap 0.03),
                // y rises by 0.01 so it next lands at 0. With the link point at 0.08 (gap 0.09),
                // it rises by a fixed 0.035 per call.
                if (labObj.gmeObj.transform.position.y < 0.0f)
                {
                    if (thisLTo.linkByProperty.position.y - labObj.gmeObj.transform.position.y > 0.05f)
                    {
                        thisLTo.relativePosition = thisLTo.relativePosition + new Vector3(0.0f, 0.035f, 0.0f);
                    }
                    else
                    {
                        thisLTo.relativePosition = thisLTo.relativePosition + new Vector3(0.0f, -labObj.gmeObj.transform.position.y);
                    }
                }
            }
            else
            {
                // For the link type named in the test above, z is matched to the linked object
                // only while this object is grabbed or has exactly one link; x and y are left
                // unchanged.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("GrabbedObject") && labObj.linkedTos.Count != 1) continue;
                LabObject linkedLabObj = Lab3D.FindLabObjectByGuid(thisLTo.guid);
                if (linkedLabObj == null) continue;
                GameObject linkedObj = linkedLabObj.gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }

    void OnDestroy()
    {
        Lab3D.psWorlds.Remove(psSmoke_P2O5);
        // Destroys the ParticleSystem component on the detached fire object, which no longer sits
        // under this object.
        DestroyImmediate(psFire_P);
    }
}
