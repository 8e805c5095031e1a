/*
 * Sets up an object registered with Lab3D. Awake builds its menu, movement limits and reset
 * transform, and Start fills its container geometry tables, seeds two gas entries and parks the
 * fire effects. Each frame, Update redraws the contents and adds the mass of linked objects. It
 * then finds which other container the gmeIn point sits in and drives a flame whose size and
 * colour follow the share of "一_氢气" in that container's gas. Finally it syncs the Rigidbody and
 * link positions and clamps to the scene limits, refreshing link properties before and after the
 * clamp.
 */
using UnityEngine;

public class _RS_LiuFen_S : MonoBehaviour
{
    /// <summary>
    /// Its world position is where the fire is placed each frame, and it is the point tested
    /// against other containers to find the parent.
    /// </summary>
    public GameObject gmeIn;
    LabObjectChem labObj;

    GameObject gmeQingDaoPoint;
    GameObject gmeLiquidMesh;
    GameObject gmeGasMesh;
    GameObject gmeSolidMesh;
    GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children whose names start with "用固体_0" to "用固体_9", then passed by ref
    /// to DrawAll every frame.
    /// </summary>
    GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    float initMeshScale;
    public GameObject gmePointLight;
    public GameObject gmeFire;
    public GameObject gmeFlare;
    ParticleSystem psFireS;
    ParticleSystem psFlare;
    ParticleSystem psParticleSteam;

    void Awake()
    {
        // ObjNameNO is read before it is incremented, so with a counter of 7 the name is "对象7",
        // the counter becomes 8, and showName (counter minus 1) is also "对象7".
        name = "对象" + (Lab3D.ObjNameNO++);

        labObj = new LabObjectChem();

        labObj.showName = "对象" + (Lab3D.ObjNameNO - 1);
        labObj.name = name;
        labObj.gmeObj = gameObject;
        Lab3D.labObjs.Add(labObj);

        // Lookups match a name prefix, so "用固体" is also a prefix of the "用固体_粉末" and numbered
        // children fetched below.
        psParticleSteam = Lab3D.GetChildGameObjectStartsWith(gameObject, "蒸汽").GetComponent<ParticleSystem>();

        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "用液体");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "用气体");
        initMeshScale = 1f;
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "用固体");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, "用固体_粉末");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "用固体_" + i);
        }

        //界面
        labObj.labMenu = new LabMenu();
        // Five entries, all with state 2; iCount must match the array length of 5.
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.strMenu[0] = "温度";
        labObj.labMenu.strMenu[1] = "体积";
        labObj.labMenu.strMenu[2] = "质量";
        labObj.labMenu.strMenu[3] = "固体";
        labObj.labMenu.strMenu[4] = "气体";
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.iMenuState[3] = 2;
        labObj.labMenu.iMenuState[4] = 2;
        labObj.labMenu.iCount = 5;

        //数据

        labObj.chemContainer.isShowWDAndQY = false;//界面显示温度气压
        labObj.isFreeObject = true;

        //联动
        labObj.limitVZType = 1;
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitPZType = 2;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        // The allowed box is the desktop inset by 0.08 on x and 0.04 on z at each side, with the y
        // bounds unchanged; for a desktopMin.x of 0, the minimum x becomes 0.08.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);
        labObj.limitMinVelocity = Vector3.zero;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitEXType = 1;

        labObj.isMenuEnable = true;
        labObj.settingDialogName = "";

        labObj.parentName = "";

        //Rigidbody设置
        labObj.prefabName = "LiquidFlask_F";
        // The reset transform is captured here and reapplied at the end of Start.
        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.mass = 0.01f;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isCastShadows = true;

        Lab3D.AddTCBoxA(labObj, "TCBoxA");
    }

    void Start()
    {
        // Every height, radius and pour point below is scaled by initMeshScale, set to 1 in Awake.
        labObj.labRongQi.yBottomQD = 0.000371f * initMeshScale;
        labObj.labRongQi.maxHeightQD = 0.000371f * initMeshScale + 0.05f;
        labObj.labRongQi.qingDaoPoint = new Vector3(-0.010331f * initMeshScale, 0.008378f * initMeshScale, 0f);
        // Eleven rows. Column 0 rises from 0.000371, equal to yBottomQD, to 0.0083. Column 1 rises
        // to 0.010331, which is reused as daoGuanAxisR and, negated, as qingDaoPoint.x.
        labObj.labRongQi.HRCount = 11;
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

        labObj.labRongQi.degStep = 3;

        labObj.labRongQi.SQXb2 = 0.85f;

        // Only the HRStep table, degStep and SQXb2 are set before this call; the QD and HV tables
        // are filled after it.
        labObj.labRongQi.CreatInitMesh(true, true, true);

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        // Pairs an angle with an offset: -90 gives 0.001, 0 gives 0 and 90 gives -0.001, so the
        // sign of the offset is opposite to the sign of the angle.
        labObj.labRongQi.QDSolidStep[0, 0] = -90;
        labObj.labRongQi.QDSolidStep[0, 1] = 0.001f * initMeshScale;
        labObj.labRongQi.QDSolidStep[1, 0] = 0;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90;
        labObj.labRongQi.QDSolidStep[2, 1] = -0.001f * initMeshScale;

        labObj.labRongQi.QDCount = 5;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        // Five rows in which column 0 falls from 12 to 3 while column 1 rises from 0 to 1; column
        // 2 is 0 in every row.
        labObj.labRongQi.QDStep[0, 0] = 12;
        labObj.labRongQi.QDStep[0, 1] = 0;
        labObj.labRongQi.QDStep[0, 2] = 0;
        labObj.labRongQi.QDStep[1, 0] = 9;
        labObj.labRongQi.QDStep[1, 1] = 0.2f;
        labObj.labRongQi.QDStep[1, 2] = 0;
        labObj.labRongQi.QDStep[2, 0] = 6;
        labObj.labRongQi.QDStep[2, 1] = 0.4f;
        labObj.labRongQi.QDStep[2, 2] = 0;
        labObj.labRongQi.QDStep[3, 0] = 4.5f;
        labObj.labRongQi.QDStep[3, 1] = 0.6f;
        labObj.labRongQi.QDStep[3, 2] = 0;
        labObj.labRongQi.QDStep[4, 0] = 3;
        labObj.labRongQi.QDStep[4, 1] = 1;
        labObj.labRongQi.QDStep[4, 2] = 0;


        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        // Column 0 heights map to column 1 values 0, 0.5, 1 and 10, with 0.0083 (the last HRStep
        // height) mapping to 1.
        labObj.labRongQi.HVStep[0, 0] = 0.000371f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0;
        labObj.labRongQi.HVStep[1, 0] = 0.0043f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0083f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1;
        labObj.labRongQi.HVStep[3, 0] = 0.08f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 10;

        labObj.labRongQi.daoGuanAxisMin = new Vector3(0, 0.000371f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisMax = new Vector3(0, 0.008173f * initMeshScale, 0);
        labObj.labRongQi.daoGuanAxisR = 0.010331f * initMeshScale;

        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.fMaxSolidV = 0.0000014f;
        LabRongQi.initGasDX(labObj.chemContainer);
        psFireS = gmeFire.GetComponent<ParticleSystem>();

        psFlare = gmeFlare.GetComponent<ParticleSystem>();

        // The flame starts unlit, with the light off and both particle systems stopped below.
        gmePointLight.GetComponent<Light>().enabled = false;

        // Detached so the fire takes no rotation or scale from this object; Update moves it to
        // gmeIn every frame.
        gmeFire.transform.SetParent(null);

        // Resources.Load returns the shared material asset, so the render queue change affects
        // every renderer using that material.
        Material material = Resources.Load("FireMaterial", typeof(Material)) as Material;
        material.renderQueue = 2010;

        psFireS.Stop();
        psFlare.Stop();

        // Both gas entries are created here, so the GetYPIndex lookups for them in Update find
        // valid indices.
        labObj.chemContainer.AddYP("一_氧气", 0.03f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("一_氧气")] = 1;
        labObj.chemContainer.AddYP("一_氢气", 0);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("一_氢气")] = 1;

        labObj.chemContainer.iHeatingType = 0;

        psParticleSteam.Stop();

        // Rotation is reset to identity before Rotate, so eulerAngles0 is applied as an absolute
        // orientation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // With isRigidbody set to false in Awake, this block is skipped.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs one Update at once, so mass, parent and flame state are set as soon as Start ends.
        Update();
    }

    void Update()
    {
        gmeFire.transform.position = gmeIn.transform.position;

        // Cleared before DrawAll so that steam is drawn only if the flag is still false after
        // drawing.
        labObj.chemContainer.isMiFeng = false;

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        if (!labObj.chemContainer.isMiFeng)
            labObj.labRongQi.DrawZhengQi(psParticleSteam);

        labObj.labRongQi.DealQingDao(labObj, 0f);

        //取得锁定物体质量
        labObj.mass = 0.01f;
        // The base mass is 0.01 plus all_zhi_liang scaled by 0.001; an all_zhi_liang of 50 gives
        // 0.06 before linked masses are added.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f;

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject o = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);

            // While mouseState is 1, linked objects on the "仪器附属" layer are left out of the total.
            if (Lab3D.mouseState == 1)
            {
                if (o.gmeObj.layer == LayerMask.NameToLayer("仪器附属"))
                    continue;
            }

            labObj.mass += o.mass;
        }

        // Above 350 the fire starts once, when iHeatingType is still 0, and iHeatingType is
        // switched to 3.
        if (labObj.chemContainer.wendu > 350)
        {
            if (labObj.chemContainer.iHeatingType == 0)
                psFireS.Play();

            labObj.chemContainer.iHeatingType = 3;
        }

        LabObjectChem chem = null;
        string lastParentName = labObj.parentName;

        float vol = 0;
        // Looks up the container that holds gmeIn. A positive vol sets isInParentLiquid to false;
        // zero or less sets it to true.
        chem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out vol);

        if (chem != null)
        {
            labObj.parentName = chem.name;
            labObj.chemContainer.parentLabObj = chem;

            if (vol > 0)
                labObj.chemContainer.isInParentLiquid = false;
            else
                labObj.chemContainer.isInParentLiquid = true;
        }
        else
        {
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            chem = null;
        }

        // A change of parent, including to or from none, flags the automatic reaction for an
        // update.
        if (lastParentName != labObj.parentName)
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;

        float v = 0;

        if (chem == null)
        {
            // With no parent, v is fixed at 0.21, which falls in the middle band below: fixed
            // small flame, no light, no flare.
            v = 0.21f;
        }
        else
        {
            float totalV = 0;

            int yi = chem.chemContainer.GetYPIndex("一_氢气");

            if (yi != -1)
                totalV = chem.chemContainer.yp_mol[yi];

            // Guards the division; a parent with almost no gas gives v of 0, which puts out a
            // burning flame.
            if (chem.chemContainer.all_qiti_mol < 0.0000000001)
                v = 0;
            else
                v = totalV / chem.chemContainer.all_qiti_mol;
        }

        if (psFireS.isPlaying)
        {
            // With 0.02 mol of "一_氢气" out of 0.04 mol total, v is 0.5, so the start size is 0.03 +
            // 0.02 × 0.5 = 0.04 and the colour channels scale by 0.5.
            if (v > 0.22f)
            {
                psFireS.startSize = 0.03f + 0.02f * v;
                psFireS.startColor = new Color(0f, 0.18039216f * v, 0.5372549f * v, 0.6392157f * v);
                psFlare.startSize = 0.03f + 0.02f * v;

                gmePointLight.GetComponent<Light>().enabled = true;

                if (!psFlare.isPlaying)
                    psFlare.Play();
            }
            else if (v > 0.1f)
            {
                psFireS.startSize = 0.03f;
                psFireS.startColor = new Color(0f, 0.02745098f, 0.5372549f, 0.0627451f);

                gmePointLight.GetComponent<Light>().enabled = false;

                psFlare.Stop();
            }
            else
            {
                // At v of 0.1 or less, the heating type returns to 0 and both effects stop.
                labObj.chemContainer.iHeatingType = 0;

                gmePointLight.GetComponent<Light>().enabled = false;

                psFireS.Stop();
                psFlare.Stop();
            }
        }

        // If this object's own two gas amounts add up to zero or less, the flame goes out whatever
        // the parent holds.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("一_氧气")] + labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("一_氢气")] > 0))
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFireS.Stop();
        }

        // Being inside the parent's liquid always puts the flame out, after the v-based branches
        // have run.
        if (labObj.chemContainer.isInParentLiquid)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmePointLight.GetComponent<Light>().enabled = false;
            psFireS.Stop();
            psFlare.Stop();
        }

        // While iHeatingType is 3, wendu is held at 400, which stays above the 350 threshold
        // checked at the top of Update.
        if (labObj.chemContainer.iHeatingType == 3)
            labObj.chemContainer.wendu = 400;

        // The intensity is re-rolled between 0.5 and 1 each frame, so the lit flame flickers.
        if (gmePointLight.GetComponent<Light>().enabled)
            gmePointLight.GetComponent<Light>().intensity = Random.Range(0.5f, 1f);

        // On the "仪器附属" layer with mouseState 1, the body is stopped and put to sleep. Otherwise
        // its stored flags are restored and horizontal velocity is cleared while vertical velocity
        // is kept.
        if (gameObject.layer == LayerMask.NameToLayer("仪器附属") && Lab3D.mouseState == 1)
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

        // Link properties are refreshed before links move this object and again after FixPosition,
        // so linked objects read the clamped position.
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
        // Every outgoing link property receives this object's current world position, which other
        // objects read through linkByProperty.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // On that layer with mouseState 1, links do not move this object.
        if (gameObject.layer == LayerMask.NameToLayer("仪器附属") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            GameObject gmeObj = null;

            // A "d0" link copies only the target's z. It is applied when this object is on the
            // "仪器附属" layer or has exactly one link.
            if (linkedTo.linkType == "d0")
            {
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("仪器附属") && labObj.linkedTos.Count != 1)
                    continue;

                gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position
                    = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        gmeObj.transform.position.z);
            }
            else
            {
                // Other link types make the body kinematic and place it at the linked property's
                // position plus relativePosition; with several such links, the last one decides
                // the position.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }

    void OnDestroy()
    {
        // Removes the fire ParticleSystem component immediately.
        DestroyImmediate(psFireS);
    }
}
