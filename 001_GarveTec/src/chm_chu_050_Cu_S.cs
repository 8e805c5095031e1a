/*
 * Registers a linkable lab container with the Lab3D scene system, then each frame checks whether
 * its outlet point sits in a container's liquid and drives a reaction effect from that. Awake
 * builds the LabObjectChem record and its two link points, and gives the particle emitter the body
 * mesh's vertices. Start configures the chem container and runs one Update at once. Update adjusts
 * the first link point's height, finds the container around gmeIn, steps startNum (0 not started,
 * 1 running, 2 left the liquid after running), plays or freezes particles and trims the emitter
 * mesh to the liquid level. It then re-syncs link positions and the transform.
 */
using UnityEngine;


/// <summary>
/// S流量控制器
/// </summary>
public partial class chm_chu_050_Cu_S : MonoBehaviour {
    /// <summary>
    /// vertices holds the body mesh vertices read in Awake; Update checks its last entry for the
    /// -10000 marker that trimming uses.
    /// </summary>
    Vector3[] vertices, VerticesStart;

    //body小上游物体
    GameObject gmeBody;
    //小出口
    public GameObject gmeIn;

    LabObjectChem labObj;
    public GameObject gmeParticleSystem;
    public GameObject GameStart;
    ParticleSystem PsCD;
    private int[] psReducePSCount;
    private Color[] psReducePSColor;
    private int psReduceCount;
    int YWState = 0;
    float _hieght;
    Mesh mesh;


    Mesh meshStart;
    //0关物体使能   1打开物体使能
    int startNum = 0;
    /// <summary>
    /// Last liquid height seen while the reaction runs; it stays 0 until the first sample, so the
    /// first deltaH is 0.
    /// </summary>
    float oldLiuideH;
    /// <summary>
    /// Height margin added above the liquid surface when trimming the emitter mesh; Update picks it
    /// from liquid-height bands.
    /// </summary>
    public float _CanShu = 0.04f;

    // Use this for initialization
    void Awake() {
        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to match: if
        // the counter was 5, the name is "Obj5", the counter becomes 6 and the shown name ends in
        // 5.
        gameObject.name = "Obj" + Lab3D.ObjNameNO++;
        //初始化actionobj的基础数据
        labObj = new LabObjectChem();
        //prefab的名字，通过prefab的名字查询prefab的路径
        labObj.prefabName = "cq_chu_c_liulian_2";
        //obj的类型
        labObj.type = "LiuQi1";
        //obj的名字，显示在对象面板上
        labObj.showName = "CH流体连结容器" + (Lab3D.ObjNameNO - 1);
        //obj是否有动力 不受力会掉落 受力可以推动
        labObj.isRigidbody = false;
        // 该物体体否受重力影响
        labObj.isUseGravity = false;
        //obj的名字
        labObj.name = gameObject.name;

        labObj.gmeObj = this.gameObject;

        //将自己组装成blockDictionary
        labObj.isFreeObject = true;
        //分割线
        labObj.parentName = "";
        //obj是否具有阴影
        labObj.isCastShadows = true;
        //初始姿态
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.isKinematic = false;
        // Position limits come from the scene's desktop bounds.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);

        //限制类型
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //准备linkToProperty
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        // First link point; Update later replaces index 0 with an entry of the same type whose
        // rangeMin.y follows a linked object's liquid height.
        linkToProperty.linkType = JiaMiTools.ASCII85.Decode("5_mn^");
        linkToProperty.linkNameSW = "LiuQi1";
        linkToProperty.position = base.gameObject.transform.position;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.isCheckByColliderTrigger = false;
        linkToProperty.rangeMin = new Vector3(0, 0.1f, 0);
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
        //类型+名称保证不重复
        linkToProperty2.linkType = JiaMiTools.ASCII85.Decode("HbIr");
        linkToProperty2.linkNameSW = "LiuQi1";
        linkToProperty2.position = base.gameObject.transform.position;
        linkToProperty2.zRevType = 1;
        linkToProperty2.isCheckByColliderTrigger = false;
        linkToProperty2.xRevType = 1;
        linkToProperty2.yRevType = 1;
        // The second link point has a much smaller vertical range than the first (0.005 against
        // 0.1).
        linkToProperty2.rangeMin = new Vector3(0, 0.005f, 0);
        labObj.linkToPropertys.Add(linkToProperty2);

        Lab3D.AddTCBoxA(labObj, "LiuQi1");
        //添加进字典，否则不会被系统执行
        Lab3D.labObjs.Add(labObj);
        GameStart = Lab3D.GetChildGameObjectStartsWith(gameObject, "Real");
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "body");

        // The emitter's shape mesh gets the body vertices, so particles spawn over the body
        // surface until Update trims the vertices above the liquid.
        ParticleSystem pSystem = gmeParticleSystem.GetComponent<ParticleSystem>();
        mesh = pSystem.shape.mesh;
        vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
        VerticesStart = vertices;
        mesh.vertices = vertices;
    }

    // Use this for initialization
    void Start() {
        //初始化actionobj的基础数据
        PsCD = gmeParticleSystem.GetComponent<ParticleSystem>();
        // Capacity limits are set before initGasDX and ClearYP; a single solid entry "SolidYP" of
        // amount 1 is then added and marked as type 1.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.fMaxSolidV = 0.0000014f;
        LabRongQi.initGasDX(labObj.chemContainer);
        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("SolidYP", 1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("SolidYP")] = 1;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running one full Update here resolves links, parent container and particle state during
        // Start.
        Update();
    }

    // Update is called once per frame
    void Update() {
        // Only links of the first link type are handled; each one rewrites linkToPropertys[0].
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != JiaMiTools.ASCII85.Decode("5_mn^")) {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) {
                continue;
            }
            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            LabObjectChem linkedLab = Lab3D.FindLabObjectByGameObject(gmeLinked) as LabObjectChem;
            // When the linked object's liquid is higher than 0.0752, rangeMin.y becomes height -
            // 0.2 (0.09 gives -0.11); otherwise it is the fixed -0.126.
            if (linkedLab != null && linkedLab.labRongQi.liquidHeight > 0.0752f) {
                Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
                if (linkToProperty.rangeMin.y == linkedLab.labRongQi.liquidHeight - 0.2f) {
                    continue;
                }
                //类型+名称保证不重复
                linkToProperty.linkType = JiaMiTools.ASCII85.Decode("5_mn^");
                linkToProperty.linkNameSW = "LiuQi1";
                linkToProperty.position = base.gameObject.transform.position;
                linkToProperty.xRevType = 1;
                linkToProperty.zRevType = 1;
                linkToProperty.yRevType = 1;
                linkToProperty.rangeMin.x = 0;
                linkToProperty.rangeMin.y = linkedLab.labRongQi.liquidHeight - 0.2f;
                linkToProperty.rangeMin.z = 0;
                // The whole entry at index 0 is replaced, so position and rotation types are
                // filled in again each time.
                labObj.linkToPropertys[0] = linkToProperty;
            }
            else {
                Lab3D.LinkToProperty linkToProperty2 = new Lab3D.LinkToProperty();
                if (linkToProperty2.rangeMin.y == -0.126f) {
                    continue;
                }
                linkToProperty2.linkType = JiaMiTools.ASCII85.Decode("5_mn^");
                linkToProperty2.linkNameSW = "LiuQi1";
                linkToProperty2.position = base.gameObject.transform.position;
                linkToProperty2.xRevType = 1;
                linkToProperty2.zRevType = 1;
                linkToProperty2.yRevType = 1;
                linkToProperty2.rangeMin.x = 0;
                linkToProperty2.rangeMin.y = -0.126f;
                linkToProperty2.rangeMin.z = 0;
                labObj.linkToPropertys[0] = linkToProperty2;
            }
        }

        string oldParentName = labObj.parentName;
        float fHR = 0f;
        // Returns the container holding the outlet point and writes fHR; fHR > 0 is treated as the
        // outlet above the liquid, 0 or less as inside it.
        LabObjectChem tankLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out fHR);
        // A container whose name starts with "Tank" ends the frame here, so particles, startNum
        // and link sync are not updated.
        if (tankLab != null && tankLab.name.StartsWith("Tank")) {
            return;
        }

        if (tankLab != null) {
            labObj.parentName = tankLab.name;
            labObj.chemContainer.parentLabObj = tankLab;
            if (fHR > 0f) {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else {
                // Re-entering liquid after leaving it (state 2) resets to 0, so the reaction and
                // its colour tween can start again.
                if (startNum == 2) {
                    startNum = 0;
                }
                //液面
                labObj.chemContainer.isInParentLiquid = true;
            }
        }
        else {
            // With no container around the outlet, both particle systems are frozen by setting
            // playbackSpeed to 0 instead of being stopped.
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying) {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0f;
                Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, "ParticleSystem2").GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }
            labObj.parentName = "";
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        // A change of parent container flags the auto reaction for an update.
        if (oldParentName != labObj.parentName) {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }
        UpdateParticleSystem(PsCD, labObj);

        if (labObj.chemContainer.isInParentLiquid) {
            // The reaction runs only while the container has both "FeCl2" and "al" entries.
            if (tankLab != null && tankLab.chemContainer.GetYPIndex("FeCl2") != -1 && tankLab.chemContainer.GetYPIndex("al") != -1) {
                // True only on the frame startNum moves from 0 to 1.
                bool reactionStarted = startNum == 0;
                if (startNum == 0) {
                    startNum = 1;
                }
                Color32 color = Lab3D.GetChildGameObjectStartsWith(gameObject, "body").GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
                // The tween starts on the frame the reaction starts, and only while the emission
                // colour is exactly (150,150,150,255).
                // This gates the colour change on the body's untouched material.
                if (reactionStarted && color.r == 150 && color.g == 150 && color.b == 150 && color.a == 255) {
                    // Tweens the body colour from its current value to the fixed target colour
                    // over 3 seconds; iTween calls fun with each step.
                    iTween.ValueTo(gameObject, iTween.Hash("from", Lab3D.GetChildGameObjectStartsWith(gameObject, "body").GetComponent<MeshRenderer>().material.color,
                        "to", new Color(0.40784314f, 0.2f, 0.1254902f, 1f), "time", 3, "onupdate", "fun"));
                }
                // Restarts the emitters at half speed when they are stopped or were frozen by a
                // speed of 0.
                if (!gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying || gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed == 0) {
                    gmeParticleSystem.GetComponent<ParticleSystem>().Play();
                    gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
                    Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, "ParticleSystem2").GetComponent<ParticleSystem>().Play();
                    Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, "ParticleSystem2").GetComponent<ParticleSystem>().playbackSpeed = 0.5f;
                }
                // While the reaction runs, the container's "al" amount is set to 0 on every frame
                // its amount is above 0.
                if (tankLab.chemContainer.yp_mol[tankLab.chemContainer.GetYPIndex("al")] > 0) {
                    tankLab.chemContainer.yp_mol[tankLab.chemContainer.GetYPIndex("al")] = 0f;
                }
            }
        }
        else if (startNum == 1) {
            // Leaving the liquid while running moves to state 2, which freezes the particles
            // below.
            startNum = 2;
        }

        if (startNum == 1) {
            // startNum can only still be 1 here when tankLab is non-null, because every path
            // without a container sets isInParentLiquid false and moves 1 to 2.
            if (tankLab.labRongQi.liquidHeight < 0.074f && tankLab.labRongQi.liquidHeight > 0) {
                float liquidH = tankLab.labRongQi.liquidHeight;
                float deltaH = 0f;
                if (oldLiuideH != 0f) {
                    deltaH = liquidH - oldLiuideH;
                }
                oldLiuideH = liquidH;

                // Picks _CanShu by band: a height of 0.045 falls in [0.043, 0.0533) and is below
                // 0.048152603, so it gives 0.07; below 0.0364 the previous value is kept.
                if (tankLab.labRongQi.liquidHeight > 0.0364f && tankLab.labRongQi.liquidHeight < 0.043f) {
                    if (tankLab.labRongQi.liquidHeight < 0.0397f) {
                        _CanShu = 0.04f;
                    }
                    else {
                        _CanShu = 0.05f;
                    }
                }
                else if (tankLab.labRongQi.liquidHeight >= 0.043f && tankLab.labRongQi.liquidHeight < 0.0533052f) {
                    if (tankLab.labRongQi.liquidHeight < 0.048152603f) {
                        _CanShu = 0.07f;
                    }
                    else {
                        _CanShu = 0.08f;
                    }
                }
                else if (tankLab.labRongQi.liquidHeight >= 0.0533052f && tankLab.labRongQi.liquidHeight < 0.06552321f) {
                    if (tankLab.labRongQi.liquidHeight < 0.059414204f) {
                        _CanShu = 0.09f;
                    }
                    else {
                        _CanShu = 0.1f;
                    }
                }
                else if (tankLab.labRongQi.liquidHeight >= 0.06552321f) {
                    _CanShu = 0.11f;
                }

                // A vertex whose z exceeds liquid height + container y + _CanShu is moved to (0,
                // 0, -10000); with height 0.05, container y 0.8 and margin 0.08 the cutoff is
                // 0.93.
                Vector3[] p = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                for (int i = 0; i < mesh.vertexCount; i++) {
                    if (p[i].z > tankLab.labRongQi.liquidHeight + tankLab.gmeObj.transform.position.y + _CanShu) {
                        p[i].x = 0;
                        p[i].y = 0;
                        p[i].z = -10000f;
                    }
                }

                mesh.vertices = p;
                // When the height changed by at least 0.00001 and the last entry of vertices has
                // the -10000 marker, the emitter gets the full body vertices back.
                if (!(Mathf.Abs(deltaH) < 0.00001f) && vertices[mesh.vertexCount - 1].z == -10000f) {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
            }
            else if (tankLab.labRongQi.liquidHeight > 0.074f) {
                if (!PsCD.isPlaying) {
                    PsCD.Play();
                }
                if (mesh.vertices != gmeBody.GetComponent<MeshFilter>().mesh.vertices) {
                    mesh.vertices = gmeBody.GetComponent<MeshFilter>().mesh.vertices;
                }
            }
        }
        else if (startNum == 2) {
            if (gmeParticleSystem.GetComponent<ParticleSystem>().isPlaying) {
                gmeParticleSystem.GetComponent<ParticleSystem>().playbackSpeed = 0f;
                Lab3D.GetChildGameObjectStartsWith(gmeParticleSystem, "ParticleSystem2").GetComponent<ParticleSystem>().playbackSpeed = 0f;
            }
        }

        // Links are read and written, link targets are updated, the transform follows them and
        // position and velocity are clamped; the link points are then written again so they match
        // the moved transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// iTween's "onupdate" target, called by name with each tweened colour.
    /// </summary>
    void fun(Color value) {
        Lab3D.GetChildGameObjectStartsWith(gameObject, "body").GetComponent<MeshRenderer>().material.color = value;
    }

    //从labObjUntil中将数据读回来
    public void UpdateLinkByPropertys() {
    }

    //将数据写到labObjUntil的action字典里
    //连接到左侧上游的部分
    //通过左侧连结点赋值
    public void UpdateLinkToPropertys() {
        // Copies the current position into the first three link entries.
        labObj.linkToPropertys[0].position = labObj.gmeObj.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
        labObj.linkToPropertys[2].position = labObj.gmeObj.transform.position;
    }

    //传动管道位置
    public void UpdateTransFormForLink() {
        // While a linked object is dragged (layer GmeObjLinked with mouseState 1), the position is
        // not overridden.
        if (gameObject.layer == LayerMask.NameToLayer("GmeObjLinked") && Lab3D.mouseState == 1) {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos) {
            // Links of any other type snap the position to the linked point plus its relative
            // offset; the first link type adds a further 0.06 drop.
            if (linkedTo.linkType != JiaMiTools.ASCII85.Decode("5_Ay8")) {
                if (linkedTo.linkType == JiaMiTools.ASCII85.Decode("5_mn^")) {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0, -0.06f, 0);
                }
                else {
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                }
                continue;
            }
            // For this type only the z coordinate follows the linked object; outside the
            // GmeObjLinked layer this happens only when there is exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("GmeObjLinked")) {
                if (labObj.linkedTos.Count != 1) {
                    continue;
                }
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null) {
                GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    gmeLinked.transform.position.z
                );
            }
        }
    }

    void UpdateParticleSystem(ParticleSystem Ps1, LabObjectChem lab) {

        // Reads the live particles of PsCD; the buffer is sized to the current particle count.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[PsCD.particleCount];

        int count = PsCD.GetParticles(particles);

        for (int i = 0; i < count; i++) {
            Vector3 position = particles[i].position;
            // A particle at exactly x 0 and z 0 is moved far away and given zero remaining
            // lifetime, so it is removed on the next particle update.
            if (position.x == 0 && position.z == 0) {
                particles[i].position = new Vector3(0, 0, 10000);
                particles[i].remainingLifetime = 0;
            }
        }
        PsCD.SetParticles(particles, count);
    }
}
