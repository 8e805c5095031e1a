/*
 * Models a burnable lab object whose single fuel reagent, 0.1 mol at start, drives its length,
 * flame, position limits and heating. Awake builds and registers the LabObjectChem descriptor, and
 * Start then fills its chem container and finds child objects, so Start relies on labObj from
 * Awake. Each frame Update ignites the object from high temperature or a finished match animation.
 * While iDianRanState is 2 it works out the oxygen fraction at the flame from the container it
 * sits in, and from that grows, keeps or puts out the flame and burns fuel. ZhengDangXiMie and
 * _ShakeGame both lower _KongQiStartSize, which Update copies into the flame size, so fast
 * movement or shaking can shrink the flame to nothing.
 */
using JLSGUbWRWlHBPFk832;
using UnityEngine;

public partial class MuTiao_S : MonoBehaviour
{
    /// <summary>
    /// OldPos is the flame position at the last speed sample taken by ZhengDangXiMie, and
    /// Vector3.zero means there is no sample yet. The two backups hold the pose saved when a shake
    /// starts and restored when it ends.
    /// </summary>
    Vector3 OldPos, backupPosition, backupeulerAngles;

    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeCubeXin;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    public GameObject gmeHuoChai;
    /// <summary>
    /// Burning state as the code uses it: 0 idle, 1 match moving to Bottom, 2 burning, -1 put out.
    /// A lighting request does nothing in states 2 and -1, but a temperature above 230 brings any
    /// state back to 2.
    /// </summary>
    public int iDianRanState = 0;
    public LabObjectChem labObj;
    public Transform gmeBottom;

    /// <summary>
    /// Set to 3 while the flame heats and 0 otherwise, and copied into the container's iHeatingType
    /// at the end of the burning block.
    /// </summary>
    float iHeatingType_HC = 0;

    void Awake()
    {
        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
        // number; with the counter at 5, both names get 5 and the counter becomes 6.
        gameObject.name = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82636) + Lab3D.ObjNameNO++;
        gmeHuoChai.SetActive(false);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36018) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;
        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position bounds start as the desktop box; Update later raises only the minimum y,
        // depending on orientation and fuel left.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36018));

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        // Two menu slots are allocated, and only the first slot's text and state are set here.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "BdCws";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 2;

        // Registered last, after every field above is set, so the global list never holds a
        // half-built descriptor.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        gmeBottom = Lab3D.GetChildGameObjectByName(gameObject, "Bottom").transform;
        labObj.chemContainer.isMiFeng = true;
        // 0.1 mol is the full amount: every fuelMol / 0.1 below is the fraction left, and it
        // drives body scale, core length and position limits.
        labObj.chemContainer.AddYP("BePfVfqug", 0.1f);
        labObj.chemContainer.fMaxV = 1.0f;
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("BePfVfqug")] = 1;
        // Starts not heating; only the burning block in Update switches this to 3.
        labObj.chemContainer.iHeatingType = 0;
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "PyrheliometerSmoke");
        // Smoke stays stopped until a flame that was heating goes out.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    // Update is called once per frame
    void Update()
    {
        // Read once per frame, so the scaling below uses the amount before this frame's burn at
        // the consumption step.
        float fuelMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("BePfVfqug")];
        LabObjectChem labObjectChemByKS;
        float sY = 0f;

        // Lying flat on the SP-Fixed layer (x within 2 degrees of 90), x is zeroed, z is forced to
        // 15 in two scenes and kept elsewhere, and the minimum height gets a fixed 0.2 offset.
        if (gameObject.layer == LayerMask.NameToLayer("SP-Fixed") && Mathf.Abs(this.transform.eulerAngles.x - 90f) < 2f)
        {
            if (Lab3D.currentSceneName == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(66554) || Lab3D.currentSceneName == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36034))
            {
                this.transform.eulerAngles = new Vector3(0f, 0f, 15f);
            }
            else
            {
                this.transform.eulerAngles = new Vector3(0f, 0f, this.transform.eulerAngles.z);
            }
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        }
        else if (Mathf.Abs(this.transform.eulerAngles.x) < 2f)
        {
            // The lower position limit rises as the splint burns down. fuelMol/0.1 is the fraction of
            // the 0.1 mol fuel left, so a full splint adds 0.2+0.001 and half (0.05) adds 0.101
            // above the desktop.
            this.labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + fuelMol / 0.1f * (0.2f) + 0.001f, Lab3D.labScene.desktopMin.z);
        }

        // This check repeats every frame while hot, so each frame it resets the flame size to 0.03
        // and the state to 2. That overrides a put-out state and any shrink from movement or
        // shaking.
        if (labObj.chemContainer.wendu > 230f)
        {
            gmeFire.SetActive(true);
            gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
            if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
            {
                gmeFire.GetComponent<ParticleSystem>().Play();
            }
            _KongQiStartSize = 0.03f;
            gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
            iDianRanState = 2;
        }

        if (labObj.isDianRaning)
        {
            // With exactly one object linked to this one, the request is dropped and the state is
            // reset to 0.
            if (labObj.linkedBys.Count == 1)
            {
                this.labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                // The match starts from a fixed local offset and is tweened by iTween to the
                // Bottom child over 1 second.
                if (iDianRanState == 0)
                {
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    this.gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1f);
                    iDianRanState = 1;
                }

                if (iDianRanState == 1)
                {
                    // Arrival is judged by a 0.001 distance. On arrival the flame lights, the
                    // tween stops, the match goes back to its offset, and OldPos is seeded so the
                    // first speed sample measures from here.
                    if (Vector3.Distance(this.gmeHuoChai.transform.position, gmeBottom.position) < 0.001f)
                    {
                        this.labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                        {
                            gmeFire.GetComponent<ParticleSystem>().Play();
                        }
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;
                        iTween.Stop(gmeHuoChai);
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                        OldPos = gmeFire.transform.position;
                    }
                    else if (Time.time - _addiTween > 1f)
                    {
                        iTween.MoveTo(gmeHuoChai, gmeBottom.position, 1f);
                        _addiTween = Time.time;
                    }
                }
            }
        }

        if (iDianRanState == 2)
        {
            iHeatingType_HC = 3f;
            // The body's length shows the fuel left, e.g. 0.05 mol gives y scale 0.5. At 0.03 or
            // less (fuelMol ≤ 0.003) the object deletes itself, and return skips the rest of the frame
            // for the removed object.
            gmeBodyCube.transform.localScale = new Vector3(1f, fuelMol / 0.1f, 1f);
            if (gmeBodyCube.transform.localScale.y <= 0.03f)
            {
                Lab3D.DeleteLabObject(labObj.name);
                return;
            }

            // fuelMol*10 ≤ 0.95 is the same test as body scale ≤ 0.95. The core is kept 0.05 longer
            // than the body so it shows past the burnt end.
            if (fuelMol * 10f <= 0.95f)
            {
                this.gmeCubeXin.transform.localScale = new Vector3(1, fuelMol / 0.1f + 0.05f, 1);
            }
            gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (fuelMol / 0.1f) + 0.0025f, 0f);

            // The particles follow the core, so the flame point used for the container lookup
            // below moves as the body shortens.
            gmeFire.transform.position = gmeHuoXin.transform.position;

            // Saved before the lookup so a change of container can be detected further down.
            string sParentName = labObj.parentName;

            //灯芯插入其他容器
            labObjectChemByKS = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out sY);

            if (labObjectChemByKS != null)
            {
                labObj.parentName = labObjectChemByKS.name;
                labObj.chemContainer.parentLabObj = labObjectChemByKS;

                // A positive sY, or a container holding no liquid, counts as not in its liquid.
                if (sY > 0f || labObjectChemByKS.chemContainer.liquidV <= 0)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    // The flame goes out in the liquid. The rest of the block still runs this
                    // frame with the oxygen fraction computed below.
                    labObj.chemContainer.isInParentLiquid = true;
                    iDianRanState = -1;
                    iHeatingType_HC = 0f;
                    gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                }
            }
            else
            {
                labObj.parentName = string.Empty;
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
                labObjectChemByKS = null;
            }

            // Leaving a container counts as a change too, since parentName becomes empty.
            if (sParentName != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            // aao is the oxygen fraction the flame sees. isKongQi marks open air, the only case
            // that burns fuel, and isBiLi means the fraction comes from the container's gases.
            float aao = 0f;
            bool isKongQi = false;
            bool isBiLi = false;

            if (labObjectChemByKS == null)
            {
                fKongQiConstant = 0f;
                aao = 0.21f;
                isKongQi = true;
            }
            else if (Lab3D.currentSceneName == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82776))
            {
                // In this scene the flame gets air for 5 seconds, counted in fKongQiConstant, and
                // then none. This holds only for a container with the looked-up prefix whose
                // ClipRect material name does not start with "Huomiano". No fuel is consumed here
                // because isKongQi stays false.
                GameObject gmeZQP = null;
                if (labObjectChemByKS.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60972)))
                {
                    gmeZQP = Lab3D.GetChildGameObjectByName(labObjectChemByKS.gmeObj, "ClipRect");
                }

                if (gmeZQP != null && !gmeZQP.GetComponent<MeshRenderer>().material.name.StartsWith("Huomiano"))
                {
                    fKongQiConstant += Time.deltaTime;
                    if (fKongQiConstant < 5f)
                    {
                        aao = 0.21f;
                    }
                    else
                    {
                        aao = 0f;
                    }
                }
                else
                {
                    isBiLi = true;
                }
            }
            else if (labObjectChemByKS.gmeObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(82814)))
            {
                // Containers whose object name starts with this prefix count as open air, and the
                // timer resets.
                fKongQiConstant = 0f;
                aao = 0.21f;
                isKongQi = true;
            }
            else
            {
                isBiLi = true;
            }

            // Example: 0.01 mol oxygen in 0.02 mol of gas gives 0.5. A missing oxygen entry gives
            // 0, and a total under 1e-10 gives 0 without dividing.
            if (isBiLi)
            {
                float fYangQiMol = 0f;
                int iYangQi = labObjectChemByKS.chemContainer.GetYPIndex(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(36002));
                if (iYangQi != -1)
                {
                    fYangQiMol = labObjectChemByKS.chemContainer.yp_mol[iYangQi];
                }

                if (labObjectChemByKS.chemContainer.all_qiti_mol < 0.0000000001)
                {
                    aao = 0f;
                }
                else
                {
                    aao = fYangQiMol / labObjectChemByKS.chemContainer.all_qiti_mol;
                }
            }

            // Burning takes 0.0005 mol per second only while the flame plays with a nonzero size.
            // A full 0.1 mol reaches the 0.003 mol deletion point after about (0.1 - 0.003) /
            // 0.0005 = 194 seconds.
            if (isKongQi)
            {
                if (gmeFire.GetComponent<ParticleSystem>().startSize == 0 || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
                {
                    iHeatingType_HC = 0f;
                }

                if (iHeatingType_HC == 3f)
                {
                    int iIndex = labObj.chemContainer.GetYPIndex("BePfVfqug");
                    if (labObj.chemContainer.yp_mol[iIndex] > 0f)
                    {
                        labObj.chemContainer.yp_mol[iIndex] -= 0.0005f * Time.deltaTime;
                    }
                }
            }

            // Above open air, the flame grows: pure oxygen (1.0) gives 0.05 * 0.79 + 0.03 =
            // 0.0695. This branch also restores _KongQiStartSize to 0.03, undoing any shrink from
            // movement or shaking.
            if (aao > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (aao - 0.21f) + 0.03f;
                iHeatingType_HC = 3f;
                _KongQiStartSize = 0.03f;
                OldPos = gmeFire.transform.position;
            }
            else if (aao > 0.03)
            {
                // Open air (0.21) lands in this band, so the flame takes the movement-reduced size
                // and the speed check runs.
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                ZhengDangXiMie();
            }
            else
            {
                // At 0.03 or less the flame goes out, and smoke plays only if it was heating.
                if (iHeatingType_HC == 3f)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iDianRanState = -1;
                iHeatingType_HC = 0f;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }

            // Clamped to 0 so a frame's burn cannot leave a negative amount.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("BePfVfqug")] <= 0)
            {
                //燃烧完了熄灭
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("BePfVfqug")] = 0f;
                if (iHeatingType_HC == 3f)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iHeatingType_HC = 0f;
                gmeFire.SetActive(false);
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            }

            if (iHeatingType_HC == 3f)
            {
                labObj.chemContainer.iHeatingType = 3;
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
            }
        }

        // Runs for any small lit flame, in or out of the burning block. When ZhengDangXiMie
        // already ran this frame, the second call measures zero movement because OldPos was just
        // updated.
        if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
        {
            ZhengDangXiMie();
        }

        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }

        // Runs after limitMinPosition is updated this frame, so the new limits are the ones passed
        // in.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
    }

    /// <summary>
    /// Time of the last match tween restart, used to space restarts 1 second apart.
    /// </summary>
    float _addiTween = 0;
    public float _KongQiStartSize = 0.03f;
    //variables for shake effect
    float fKongQiConstant;
    /// <summary>
    /// _zhenDang is true when a new shake may begin; isShaking marks a shake in progress, which
    /// started at startTimeZD.
    /// </summary>
    bool _zhenDang = true;
    float startTimeZD;
    bool isShaking = false;


    /// <summary>
    /// Lights the splint at once, without the match: the flame starts and the splint goes straight
    /// to the burning state, as when it is heated past 230 degrees.
    /// </summary>
    public void DianRanImmediately()
    {
        gmeFire.SetActive(true);
        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
        {
            gmeFire.GetComponent<ParticleSystem>().Play();
        }
        _KongQiStartSize = 0.03f;
        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
        iDianRanState = 2;
        OldPos = gmeFire.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("SP-Fixed") && Lab3D.mouseState == 1)
        {
            return;
        }
        // For each link not of type "WLQE", the object turns kinematic and snaps to the linked
        // position plus its offset, so with several links the last one wins.
        foreach (Lab3D.LinkedTo linkedTo in this.labObj.linkedTos)
        {
            if (linkedTo.linkType != "WLQE")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Transform bb = labObj.gmeObj.transform;
                Vector3 cc = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = cc;
                bb.position = cc;
            }
        }
    }

    /// <summary>
    /// Only a flame at exactly the resting size 0.03 is checked.
    /// </summary>
    void ZhengDangXiMie()
    {
        if (gmeFire.GetComponent<ParticleSystem>().startSize == 0.03f)
        {
            float fv1 = 0;
            Vector3 position = this.gmeFire.transform.position;
            // Speed is the distance since the last sample divided by deltaTime: moving 0.1 in
            // 0.016 s gives 6.25, which is over the limit of 5. Update then copies the zero size
            // into the flame, and the open-air check stops the heating.
            if (OldPos == Vector3.zero)
                fv1 = 0;
            else
                fv1 = Vector3.Distance(position, OldPos);
            OldPos = position;
            if ((fv1 / Time.deltaTime) > 5f)
            {
                _KongQiStartSize = 0f;
            }
        }
    }

    //摇晃游戏物体
    void _ShakeGame()
    {
        // A shake starts only for a free object: nothing linked to it, and at most one outgoing
        // link, which must be of type "WLQE". Otherwise the request is cleared.
        if (!isShaking && _zhenDang)
        {
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "WLQE")))
            {
                backupPosition = base.gameObject.transform.position;
                backupeulerAngles = base.gameObject.transform.eulerAngles;
                isShaking = true;
                startTimeZD = Time.time;
                _zhenDang = false;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }

        if (!isShaking)
        {
            return;
        }

        // After 2 seconds the saved pose comes back and the flame size is zeroed. Links are
        // re-enabled unless isQingDao is set.
        if (Time.time - startTimeZD > 2)
        {
            isShaking = false;
            _zhenDang = true;
            base.gameObject.transform.position = backupPosition;
            base.gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            this._KongQiStartSize = 0f;
            if (!labObj.labRongQi.isQingDao)
            {
                foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
                {
                    linkByProperty.isEnable = true;
                }
                foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
                {
                    linkToProperty.isEnable = true;
                }
            }
            return;
        }

        // The angle swings between minRadZD and maxRadZD at speedZD per second, and boolZD marks
        // the rising phase. Values above 180 are negated before the comparison.
        if (labObj.labRongQi.boolZD == true)
        {
            if (labObj.labRongQi.currentRadZD > 180f)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }

            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                //上升阶段
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        else
        {
            if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                //开始下降阶段
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
        }
        // Only z is driven, so any x or y tilt is cleared during the shake.
        base.gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

        base.gameObject.transform.parent = null;

        // While shaking or tilting, incoming links and every outgoing link except "WLQE" are
        // disabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "WLQE")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkByProperty in this.labObj.linkByPropertys)
            {
                linkByProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in this.labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // Shrinking at 0.015 per second, a size of 0.03 reaches 0 in 2 seconds, the length of one
        // shake. The size is floored at 0.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.015f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0f;
        }
    }
}
