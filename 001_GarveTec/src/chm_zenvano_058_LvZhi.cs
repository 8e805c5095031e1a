/*
 * Simulates one reacting container in the lab scene. Awake builds and registers its LabObjectChem
 * record, with position limits, three link points and a menu. Start finds the partner records,
 * fills the container's shape and volume tables, and restores the stored transform. Each Update
 * keeps the seal animation, powder transfer and links in step. Once the container is at heating
 * type 3 and at least 800 degrees while holding both YaoPin1 and YaoPin2, Update runs a timed
 * sequence measured from PsTime, with flare, sparks, light, sound and smoke, and deletes its own
 * record after 11 seconds. OnDestroy removes the detached effect root and the record behind
 * gmeFenCeng.
 */
using UnityEngine;

public class chm_zenvano_058_LvZhi : MonoBehaviour
{
#pragma warning disable 0108
    public GameObject LvZhi_2;
    /// <summary>
    /// Filled in Start by matching each registered record's gmeObj against the inspector reference;
    /// it stays null when nothing matches.
    /// </summary>
    private LabObjectChem labLvZhi_2;

    public GameObject gmeLZ_2_s;
    private LabObjectChem labLZ_2_s;

    public GameObject gmeFenCeng;
    private LabObjectChem labFenCeng;

    /// <summary>
    /// Found by direct child name. Its Animator is frozen in Awake and started once the object is
    /// on the LinkTo layer. While it is active the container counts as sealed (isMiFeng).
    /// </summary>
    private GameObject zheShaZhi;

    /// <summary>
    /// Detached from this object in Start so it stays in world space. Update copies this object's
    /// position to it every frame, and OnDestroy destroys it separately because it is no longer a
    /// child.
    /// </summary>
    public GameObject gmePS;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmePointLight;

    public ParticleSystem psSmoke_Smoke;
    private ParticleSystem psFlare;
    private ParticleSystem psSparks;
    public ParticleSystem psFlare_2;

    private GameObject gmeBody;
    
    private GameObject linkToCenter;
    private LabObjectChem labObj;

    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Set to 1 in Awake, so the HVStep heights in Start are used exactly as written.
    /// </summary>
    private float initMeshScale;

    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children whose names start with keli0 to keli9, and passed by ref to
    /// DrawAll each frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];

    

    /// <summary>
    /// Time.time of the first reaction frame. A value of 0 means no reaction is running. Every
    /// phase of the sequence compares Time.time - PsTime against fixed seconds, and the value is
    /// reset to 0 at the 11 second cleanup.
    /// </summary>
    private float PsTime;

    /// <summary>
    /// Template that is cloned exactly once, on the first frame after the 5 second mark of the
    /// reaction.
    /// </summary>
    public GameObject RS_WUTI;

    bool isStartDiJia;
    bool isFirstDiJia;
    float old_H2OMass;
    float new_H2OMass;

    Material objMainMat;

    /// <summary>
    /// AudioSource on this object. It is started during the first second of the reaction and
    /// stopped after 6 seconds.
    /// </summary>
    AudioSource rs_yinran;

    void Awake()
    {
        Lab3D.LinkToProperty tcLink;

        rs_yinran = GetComponent<AudioSource>();
        // Body mesh, found by the object-type prefix. Update tints it when liquid is present,
        // hides it and moves it far away at 2 seconds, and restores it at cleanup.
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, Lab3D.iLABOBJ_CHEM_ZENVANO);
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "linkToCenter");
        // transform.Find searches only direct children, so a missing child makes the .gameObject
        // access throw here.
        zheShaZhi = transform.Find("zheShaZhi").gameObject;
        // Speed 0 holds the animation on its first frame until Update raises the speed to 2.
        zheShaZhi.GetComponent<Animator>().speed = 0;

        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "yunwu");
        objMainMat = gmeBody.GetComponent<MeshRenderer>().material;
        initMeshScale = 1f;

        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gameObject, "haojiao");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gameObject, Lab3D.iNODENAME_fen_mo_4dong);

        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gameObject, "keli"+ i.ToString());

        // Post-increment gives every instance a distinct name. For example, if the counter is 3
        // the name becomes LvZhi_3 and the counter becomes 4. DeleteLabObject later finds the
        // record by this name.
        gameObject.name = "LvZhi_" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.parentName = "";
        labObj.prefabName = "chm_zenvano_058_LvZhi";

        labObj.type = Lab3D.iLABOBJ_CHEM_ZENVANO;


        // Start reapplies these stored values to the transform, so they act as the spawn pose.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;//用来控制生成后的状态是平滑移动（会读取刚体进行合理的显示变化）还是瞬间移动（一次到最后位置）


        //-----------刚体设置--------------

        //控制刚体约束类型 0：自由；1：沿地面滑动；2：固定
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Only x and z are pulled 0.03 inside the desktop bounds, while y uses the desktop bounds
        // directly. For example, a desktopMin.x of -0.5 gives a limit of -0.47.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.03f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        //液面高度
        tcLink = new Lab3D.LinkToProperty();
        // Link 0 always sits at this object's origin, because UpdateLinkToPropertys rewrites its
        // position every frame.
        tcLink.linkType = "液面高度";
        tcLink.linkNameSW = "LYSFD";
        tcLink.position = new Vector3(0, 0, 0);
        tcLink.xRevType = 1;
        tcLink.yRevType = 1;
        tcLink.zRevType = 1;
        tcLink.rangeMin.x = 0f; tcLink.rangeMin.y = 0f; tcLink.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(tcLink);


        tcLink = new Lab3D.LinkToProperty();
        // Link 1 is disabled until the seal animation has played through. After that, the last
        // block of Update switches it on and off from the partner's state.
        tcLink.linkType = Lab3D.iLABOBJ_CHEM_ZENVANO;
        tcLink.linkNameSW = "LYSFD";
        tcLink.position = linkToCenter.transform.position;
        tcLink.xRevType = 1;
        tcLink.yRevType = 1;
        tcLink.zRevType = 1;
        tcLink.rangeMin.x = 0f;
        tcLink.rangeMin.y = 0;
        tcLink.rangeMin.z = 0f;
        tcLink.isEnable = false;
        labObj.linkToPropertys.Add(tcLink);

        //试剂二连接
        tcLink = new Lab3D.LinkToProperty();
        // Link 2 has yRevType 2 and a y range of 0 to 0. During the 4 to 7 second phase, Update
        // lowers its rangeMin.y to -0.05.
        tcLink.linkType = "试剂二";
        tcLink.linkNameSW = "LYSFD";
        tcLink.position = linkToCenter.transform.position;
        tcLink.xRevType = 1;
        tcLink.yRevType = 2;
        tcLink.zRevType = 1;
        tcLink.rangeMin.x = 0f;
        tcLink.rangeMin.y = 0;
        tcLink.rangeMin.z = 0f;
        tcLink.rangeMax.y = 0;
        labObj.linkToPropertys.Add(tcLink);

        // UpdateLinkToPropertys writes indices 0 to 3 of linkToPropertys, so the order in which
        // entries are added here decides which slot each index refers to.
        Lab3D.AddTCBoxA(labObj, Lab3D.iLABOBJ_CHEM_ZENVANO);

        labObj.isMenuEnable = false;//是否提供订阅和菜单交互

        // The menu is filled even though isMenuEnable is false. It has five entries whose state is
        // either -1 or 2.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);

        labObj.labMenu.iCount = 5;
        labObj.labMenu.strMenu = new string[5];
        labObj.labMenu.iMenuState = new int[5];
        labObj.labMenu.strMenu[0] = "Menu1";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "Menu2";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "Menu3";
        labObj.labMenu.iMenuState[2] = -1;
        labObj.labMenu.strMenu[3] = "Menu4";
        labObj.labMenu.iMenuState[3] = -1;
        labObj.labMenu.strMenu[4] = "Menu5";
        labObj.labMenu.iMenuState[4] = 2;

        // Registering here during Awake is what lets the Start loops of this and other objects
        // find the record in labObjs.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // A pattern switch on reference equality. Each record whose gmeObj equals one of the two
        // inspector objects is cast to LabObjectChem and kept.
        foreach (LabObject i in Lab3D.labObjs)
        {
            switch (i.gmeObj)
            {
                case var value when value == LvZhi_2:
                    labLvZhi_2 = i as LabObjectChem;
                    break;
                case var value1 when value1 == gmeLZ_2_s:
                    labLZ_2_s = i as LabObjectChem;
                    break;
                default:
                    break;
            }
        }

        // Update and OnDestroy read this record without checking it for null.
        labFenCeng = Lab3D.FindLabObjectByGameObject(gmeFenCeng) as LabObjectChem;

        // The effect root keeps its world position and from now on only follows this object
        // through Update.
        gmePS.transform.SetParent(null);

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        // Every effect starts stopped, with the light off, so the reaction sequence begins from an
        // idle state.
        psFlare.Stop();
        psSparks.Stop();
        psFlare_2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;

        labObj.labRongQi.HRCount = 2;
        labObj.labRongQi.degStep = 6f;
        // HRCount must be set before this line, because it sizes the table that follows.
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0;
        labObj.labRongQi.HRStep[0, 1] = 0f;
        labObj.labRongQi.HRStep[1, 0] = 0.057f;
        labObj.labRongQi.HRStep[1, 1] = 0.0365f;

        labObj.labRongQi.CreatInitMesh(true, true, true);

        // Four rows, each pairing a height with a value in the second column. The last row, 0.057
        // and 20, is also read below to set the container capacity.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f * initMeshScale;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.0169f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 1f;
        labObj.labRongQi.HVStep[2, 0] = 0.0442f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 5f;
        labObj.labRongQi.HVStep[3, 0] = 0.057f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 20f;

        labObj.labRongQi.QDCount = 2;
        labObj.labRongQi.QDStep = new float[labObj.labRongQi.QDCount, 3];
        labObj.labRongQi.QDStep[0, 0] = 60f;
        labObj.labRongQi.QDStep[0, 1] = 0f;
        labObj.labRongQi.QDStep[0, 2] = 0f;
        labObj.labRongQi.QDStep[1, 0] = 15f;
        labObj.labRongQi.QDStep[1, 1] = 100f;
        labObj.labRongQi.QDStep[1, 2] = 0f;

        labObj.labRongQi.QDSolidCount = 3;
        labObj.labRongQi.QDSolidStep = new float[labObj.labRongQi.QDSolidCount, 2];
        labObj.labRongQi.QDSolidStep[0, 0] = -90f;
        labObj.labRongQi.QDSolidStep[0, 1] = 0f;
        labObj.labRongQi.QDSolidStep[1, 0] = 0f;
        labObj.labRongQi.QDSolidStep[1, 1] = 0f;
        labObj.labRongQi.QDSolidStep[2, 0] = 90f;
        labObj.labRongQi.QDSolidStep[2, 1] = 0f;

        labObj.labRongQi.qingDaoPoint = new Vector2(-0.0434f, 0.1458f);
        labObj.labRongQi.speedXiShuQD = 20f;
        labObj.labRongQi.isFaMenOpen = true;
        labObj.labRongQi.yBottomQD = 0.083f;
        labObj.labRongQi.yRongQi = 0;
        labObj.labRongQi.maxHeightQD = 0.01f;

        // Takes the second column of the last HV row, so 20 × 1e-06 gives 2e-05. Adding or
        // reordering rows changes the capacity.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        LabRongQi.initGasDX(labObj.chemContainer);

        // Resetting rotation to identity before Rotate makes the stored Euler angles absolute
        // rather than added to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // isRigidbody is false in Awake, so this branch is skipped as configured.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // The direct call computes the first frame's state, including links and meshes, before
        // anything is rendered.
        Update();
    }

    void LateUpdate()
    {
    }

    void Update()
    {
        if (labObj.chemContainer.all_yeti_tiji > 0 && gmeBody.activeSelf)
        {
            // The renderer's material is fetched again each frame, and the grey tint is applied
            // only while the body is visible and liquid is present.
            gmeBody.GetComponent<MeshRenderer>().material.color = new Color(0.78431374f, 0.78431374f, 0.78431374f);
        }

        if (zheShaZhi.activeSelf)
        {
            if (gameObject.layer == LayerMask.NameToLayer("LinkTo"))
                zheShaZhi.GetComponent<Animator>().speed = 2;

            AnimatorStateInfo info0 = zheShaZhi.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);

            // A normalizedTime of 1 or more means one full pass of the state. The animator object
            // is then hidden, the body shown and link 1 enabled. Because zheShaZhi is now
            // inactive, later frames take the else branch and unseal the container.
            if (info0.normalizedTime >= 1)
            {
                zheShaZhi.GetComponent<Animator>().speed = 0;
                zheShaZhi.SetActive(false);
                gmeBody.SetActive(true);
                labObj.linkToPropertys[1].isEnable = true;
            }

            labObj.chemContainer.isMiFeng = true;
        }
        else
        {
            labObj.chemContainer.isMiFeng = false;
        }

        // Clamps the height at 0 so the object cannot sink below the floor plane.
        if (transform.position.y < 0)
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);

        gmePS.transform.position = transform.position;

        // Requires a chm_zenvano_058_isCJ component on this object. When linked, all solid goes to
        // the partner containers. When not linked, solid above 0.5 drains at 0.1 per frame, for
        // example 0.8 falls to 0.7. Otherwise, for example at 0.3, everything is dropped at once.
        if (labObj.labRongQi.solidV > 0 && GetComponent<chm_zenvano_058_isCJ>().isCaiJian)
        {
            if (isLinkedToLvZhi())
            {
                LabRongQi.SendYaoPin("Powder", labObj.chemContainer, labLvZhi_2.chemContainer, labObj.labRongQi.solidV);
                LabRongQi.SendYaoPin("Powder", labFenCeng.chemContainer, labLZ_2_s.chemContainer, labFenCeng.labRongQi.solidV);
            }
            else if (labObj.labRongQi.solidV > 0.5f)
            {
                LabRongQi.SendYaoPin("Powder", labObj.chemContainer, null, 0.1f);
                LabRongQi.SendYaoPin("Powder", labFenCeng.chemContainer, null, 0.1f);
            }
            else
            {
                LabRongQi.SendYaoPin("Powder", labObj.chemContainer, null, labObj.labRongQi.solidV);
                LabRongQi.SendYaoPin("Powder", labFenCeng.chemContainer, null, labFenCeng.labRongQi.solidV);
            }
        }

        // While the flare plays, the heating type and temperature are forced every frame, which
        // keeps the reaction branch below active until the flare is stopped.
        if (psFlare.isPlaying)
        {
            labObj.chemContainer.iHeatingType = 3;
            labObj.chemContainer.wendu = 1000;
        }

        if (labObj.chemContainer.iHeatingType == 3 && labObj.chemContainer.wendu >= 800)
        {
            float molFirst = 0f;
            float molSecond = 0f;

            // GetYPIndex returns -1 for a missing reagent, and the mole amount then stays 0.
            int ypIndex = labObj.chemContainer.GetYPIndex("YaoPin1");
            if (ypIndex != -1)
                molFirst = labObj.chemContainer.yp_mol[ypIndex];

            ypIndex = labObj.chemContainer.GetYPIndex("YaoPin2");
            if (ypIndex != -1)
                molSecond = labObj.chemContainer.yp_mol[ypIndex];

            if ((molFirst > 0 && molSecond > 0) || psFlare.isPlaying)
            {
                ParticleSystem.EmissionModule emFlare = psFlare.emission;
                ParticleSystem.ShapeModule shFlare = psFlare.shape;
                ParticleSystem.EmissionModule emSparks = psSparks.emission;
                ParticleSystem.EmissionModule emFlare2 = psFlare_2.emission;

                // Runs only on the first reaction frame. The flare and spark settings are chosen
                // there from how much solid labFenCeng holds.
                if (PsTime == 0)
                {
                    PsTime = Time.time;

                    if (labFenCeng.labRongQi.solidV > 1)
                    {
                        psFlare.startLifetime = 0.1f;
                        shFlare.radius = 0.4f;
                        emSparks.rate = new ParticleSystem.MinMaxCurve(500);
                    }
                    else
                    {
                        psFlare.startLifetime = 0.12f;
                        shFlare.radius = 0.4f;
                        emSparks.rate = new ParticleSystem.MinMaxCurve(400);
                    }
                    psFlare.startSize = 0.1f;
                    psFlare.gravityModifier = -0.7f;
                }

                if (!rs_yinran.isPlaying && Time.time - PsTime < 1)
                    rs_yinran.Play();

                // The second sound starts only inside the 2 to 3 second window, at pitch 0.2.
                if (rs_yinran.isPlaying && Time.time - PsTime < 3 && Time.time - PsTime > 2
                    && !linkToCenter.GetComponent<AudioSource>().isPlaying)
                {
                    linkToCenter.GetComponent<AudioSource>().Play();
                    linkToCenter.GetComponent<AudioSource>().pitch = 0.2f;
                }

                psFlare.Play();

                // The light is first enabled at 0.2 seconds and dims by 2 per second until 0.7
                // seconds, so it drops from 3 to about 2. Outside that window its intensity is
                // reset to 3, which includes every frame after 0.7 seconds.
                if (Time.time - PsTime < 0.7f && Time.time - PsTime > 0.2f)
                {
                    gmePointLight.GetComponent<Light>().enabled = true;
                    gmePointLight.GetComponent<Light>().intensity -= Time.deltaTime * 2;
                }
                else
                {
                    gmePointLight.GetComponent<Light>().intensity = 3;
                }

                // During the first 2 seconds emission climbs linearly. With solid, 500 + t × 250
                // gives 750 at 1 second and 1000 at 2 seconds, matching the fixed 1000 used
                // afterwards. Without solid it reaches 800 and then drops to 700.
                if (Time.time - PsTime < 2)
                {
                    psFlare.startLifetime += Time.deltaTime / 20;
                    if (labFenCeng.labRongQi.solidV > 0)
                        emFlare.rate = new ParticleSystem.MinMaxCurve(500 + (Time.time - PsTime) * 250);
                    else
                        emFlare.rate = new ParticleSystem.MinMaxCurve(500 + (Time.time - PsTime) * 150);
                    shFlare.radius += Time.deltaTime / 20;
                }
                else
                {
                    if (labFenCeng.labRongQi.solidV > 0)
                    {
                        psFlare.startLifetime = 0.2f;
                        emFlare.rate = new ParticleSystem.MinMaxCurve(1000);
                        emFlare2.rate = new ParticleSystem.MinMaxCurve(1000);
                    }
                    else
                    {
                        psFlare.startLifetime = 0.16f;
                        emFlare.rate = new ParticleSystem.MinMaxCurve(700);
                        emFlare2.rate = new ParticleSystem.MinMaxCurve(700);
                    }
                    shFlare.radius = 0.5f;
                }

                // After 1 second sparks play, and the partner record is deleted if that object
                // lies within 0.05 of this one.
                if (Time.time - PsTime > 1)
                {
                    if (LvZhi_2 != null && Vector3.Distance(LvZhi_2.transform.position, transform.position) < 0.05f)
                        Lab3D.DeleteLabObject(labLvZhi_2.name);
                    psSparks.Play();
                }
                else
                {
                    psSparks.Stop();
                }

                // The isPlaying guard makes this block run once, at 2 seconds. It hides the body
                // and moves it far away, and it clears solids only when more than 1 remains.
                if (Time.time - PsTime > 2 && !psFlare_2.isPlaying)
                {
                    psFlare_2.Play();
                    psFlare_2.startSize = 0.1f;
                    psFlare_2.gravityModifier = 0.3f;
                    gmeBody.SetActive(false);
                    gmeBody.transform.position = new Vector3(1000, 1000, 0);

                    if (labObj.labRongQi.solidV > 1)
                    {
                        labObj.chemContainer.ClearSolid();
                        labFenCeng.chemContainer.ClearSolid();
                    }
                }

                psSmoke_Smoke.Play();
            }
        }

        // This timeline runs on every frame after the start, whether or not the reaction condition
        // still holds.
        if (PsTime != 0)
        {
            if (Time.time - PsTime > 6)
            {
                rs_yinran.Stop();
                linkToCenter.GetComponent<AudioSource>().Stop();
            }

            // startSize begins at 0.1 and shrinks by 0.1 per second, so once this phase is reached
            // the flare falls below 0.01 in under a second. The heating values are then reset,
            // which ends the reaction branch.
            if (Time.time - PsTime > 7)
            {
                psFlare.startSize -= 0.1f * Time.deltaTime;
                psFlare.gravityModifier -= 0.7f * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * Time.deltaTime;
                if (psFlare.startSize < 0.01f)
                {
                    psFlare.Stop();
                    psSparks.Stop();
                    psFlare_2.Stop();
                    gmePointLight.GetComponent<Light>().enabled = false;
                }
                labObj.chemContainer.iHeatingType = 0;
                labObj.chemContainer.wendu = 200;
            }

            // On every frame in this window, links are removed, link 2's lower range is widened
            // and a downward velocity change of 1 is applied.
            if (Time.time - PsTime > 4 && Time.time - PsTime < 7)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                labObj.linkToPropertys[2].rangeMin.y = -0.05f;
                transform.GetComponent<Rigidbody>().AddForce(Vector3.down, ForceMode.VelocityChange);
            }

            if (Time.time - PsTime > 5 && Time.time - PsTime < 7 && psFlare.isPlaying)
            {
                // Elapsed time minus 5 is at most deltaTime only on the first frame past 5
                // seconds, so the clone is made once.
                if (RS_WUTI != null && Time.time - PsTime - 5 <= Time.deltaTime)
                {
                    GameObject rsObj = Instantiate(RS_WUTI, RS_WUTI.transform.position, Quaternion.identity);
                    rsObj.name = "RS_WUTI";
                    rsObj.transform.SetParent(null);
                    rsObj.SetActive(true);
                }

                psFlare.startSize -= 0.1f * Time.deltaTime;
                psFlare.gravityModifier += 0.7f * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * Time.deltaTime;
                psFlare_2.startLifetime -= 0.1f * Time.deltaTime;
                psFlare_2.gravityModifier -= 0.7f * Time.deltaTime;

                // Shrinking from 0.1 at 0.1 per second passes 0.01 at about 5.9 seconds. The
                // effects then stop and the heat is reset inside this window.
                if (psFlare.startSize < 0.01f)
                {
                    psFlare.Stop();
                    psSparks.Stop();
                    psFlare_2.Stop();
                    gmePointLight.GetComponent<Light>().enabled = false;
                    labObj.chemContainer.iHeatingType = 0;
                    labObj.chemContainer.wendu = 200;
                }
            }

            if (Time.time - PsTime > 9 && Time.time - PsTime < 10.5f)
            {
                ParticleSystem.EmissionModule emSmoke = psSmoke_Smoke.emission;
                // Smoke emission tapers from 30 at 9 seconds to 0 at 10.5 seconds, for example 10
                // at 10 seconds.
                emSmoke.rate = new ParticleSystem.MinMaxCurve(30 - (Time.time - PsTime - 9) * 20);
            }

            // At cleanup the object is moved far away, the body is reset, PsTime is cleared and
            // the record is deleted. The return skips the link and mesh updates for this frame.
            if (Time.time - PsTime > 11)
            {
                Lab3D.RemoveLinkTos(labObj, true);
                transform.position = new Vector3(100, 100, 89);
                gmeBody.SetActive(true);
                gmeBody.transform.localPosition = new Vector3(0, 0.0565f, 0);
                PsTime = 0;
                Lab3D.DeleteLabObject(labObj.name);
                return;
            }
        }

        // Link 1 is disabled when both this container and the partner hold solid while unlinked,
        // or when the partner's body is hidden. Otherwise it follows this body's visibility.
        if (labLvZhi_2 != null)
        {
            if (!isLinkedToLvZhi() && labLvZhi_2.labRongQi.solidV > 0 && labObj.labRongQi.solidV > 0)
                labObj.linkToPropertys[1].isEnable = false;
            else if (labLvZhi_2.gmeObj != null && !labLvZhi_2.gmeObj.GetComponent<chm_zenvano_058_LvZhi_2>().gmeBody.activeSelf)
                labObj.linkToPropertys[1].isEnable = false;
            else if (gmeBody.activeSelf)
                labObj.linkToPropertys[1].isEnable = true;
            else
                labObj.linkToPropertys[1].isEnable = false;
        }

        // Rebuilds the liquid, gas and solid meshes from the container state. The mesh fields are
        // passed by ref.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);

        // Link positions are refreshed before the link update and the link-driven move, then
        // refreshed again after clamping so they match the final transform.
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
        // Indices 0 and 3 follow the object origin, while indices 1 and 2 follow the linkToCenter
        // child.
        labObj.linkToPropertys[0].position = base.gameObject.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
        labObj.linkToPropertys[2].position = linkToCenter.transform.position;
        labObj.linkToPropertys[3].position = base.gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Returns early when the object is on the LinkTo layer and Lab3D.mouseState is 1, so no
        // link moves the object in that state.
        if (base.gameObject.layer == LayerMask.NameToLayer("LinkTo") && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo i in labObj.linkedTos)
        {
            switch (i.linkType)
            {
                case "滴加头":
                    // Only z is matched to the linked object, and only when on the LinkTo layer or
                    // when this is the sole link.
                    if (labObj.gmeObj.layer == LayerMask.NameToLayer("LinkTo") || labObj.linkedTos.Count == 1)
                    {
                        GameObject tmpGme = Lab3D.FindLabObjectByGuid(i.guid).gmeObj;
                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, tmpGme.transform.position.z);
                    }
                    break;
                case "液面高度":
                    labObj.gmeObj.transform.position = i.linkByProperty.position + i.relativePosition;
                    break;
                default:
                    // Moves the object so that linkToCenter lands 0.002 above the linked point.
                    // This is skipped while both this container and the partner hold solid.
                    if (!(labObj.labRongQi.solidV > 0 && labLvZhi_2.labRongQi.solidV > 0))
                        labObj.gmeObj.transform.position = i.linkByProperty.position + i.relativePosition - linkToCenter.transform.localPosition + new Vector3(0, 0.002f, 0);
                    break;
            }
        }
    }


    /// <summary>
    /// Any link of type iLABOBJ_CHEM_ZENVANO counts as a link to the second foil.
    /// </summary>
    private bool isLinkedToLvZhi()
    {
        // Returns true at the first matching link. An empty list gives false.
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            if (labObj.linkedTos[i].linkType != Lab3D.iLABOBJ_CHEM_ZENVANO)
            {
                continue;
            }
            return true;
        }
        return false;

    }

    void OnDestroy()
    {
        if (gmePS != null)
        {
            GameObject.DestroyImmediate(gmePS);
        }
        // When the object of the labFenCeng record still exists, that record is deleted along with
        // this one.
        if (labFenCeng.gmeObj != null)
        {
            Lab3D.DeleteLabObject(labFenCeng.name);
        }
    }
}
