/*
 * Registers its game object as a lab container, draws liquid from a container it is lowered into,
 * and while pressed releases drops toward the container under the currently selected object. Awake
 * builds the LabObjectChem record with its links, limits and menu and adds it to Lab3D.labObjs;
 * Start fills the profile tables and capacity and then runs Update once. Each Update handles
 * suction, press and release edges through lastMouseState, the timed release loop, the hint
 * countdown, the animator, redraw, rigidbody settings and link placement, in that order. OnDianDi
 * raycasts down from the selected object and either shows a hint through HintAboutHit or spawns a
 * drop through SpawnDrop.
 */
using UnityEngine;

public class _JiaoTouDiGuan_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private MeshRenderer meshRenderJiaoTou;
    private GameObject gmeLiquidMesh;
    /// <summary>
    /// Set to 1 in Awake; every profile height, profile value and menu offset is multiplied by it,
    /// so changing it scales them all together.
    /// </summary>
    private float initMeshScale;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// Ten children found by a name prefix followed by the index 0 to 9, passed by reference to
    /// DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi;
    private LabObjectChem labObj;
    private Animator JiaoTouClip;
    /// <summary>
    /// Set true when Update pulls liquid in; the next Update with no press plays the animation
    /// backward from its end and clears it.
    /// </summary>
    public bool isXiQu;
    private LabObjectChem parentLab;
    /// <summary>
    /// Out value of WorldPositionInWitchRongQiByHRStep; suction happens only while it is negative.
    /// </summary>
    private float fWater;
    /// <summary>
    /// True between OnPointDown and OnPointUp; drives the repeated release loop in Update.
    /// </summary>
    private bool _InDianDi;
    private float fDianDiTime;
    /// <summary>
    /// Minimum seconds between repeated releases; fDianDiTime holds the time of the last one.
    /// </summary>
    private float fDianDiStep = 2;
    /// <summary>
    /// Press time; repeated releases wait at least 0.5 s after it.
    /// </summary>
    private float startTime;
    /// <summary>
    /// Root of the last object OnDianDi targeted; Update hides the hint once the ray hits a
    /// different root.
    /// </summary>
    private GameObject GmeTmpYiqi;
    private GameObject Tishi;
    private GameObject Canvas;
    private GameObject jiaoTou;
    /// <summary>
    /// Remaining hint seconds, counted down in Update; HideTip acts only while it is positive.
    /// </summary>
    private float time_TiShi;
    private int shiJian = 3;//修改提示所持续的时间
    /// <summary>
    /// Lab3D.mouseState from the previous Update; only 0-or-other to 1 counts as a press and only 1
    /// to 0 as a release, so 1 to any other state fires neither.
    /// </summary>
    private int lastMouseState;

    /// <summary>
    /// Maps a numeric id to a string through the JLSGUbWRWlHBPFk832 lookup; every name, prefix,
    /// layer, state and message in this class goes through it.
    /// </summary>
    private static string Str(int id)
    {
        return JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(id);
    }

    private void Awake()
    {
        gmeObjMain = gameObject;
        // The running counter makes each instance name unique, and labObj.name copies it, which
        // FindLabObjectByName lookups depend on.
        gmeObjMain.name = Str(36424) + Lab3D.ObjNameNO++;
        jiaoTou = Lab3D.GetChildGameObjectByName(gmeObjMain, Str(36456));
        JiaoTouClip = GetComponentInChildren<Animator>();
        initMeshScale = 1f;
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Str(29774));
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Str(29798));
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Str(29816));
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Str(29838));
        gmeSolidMeshKeLi = new GameObject[10];
        for (int index = 0; index < 10; index++)
        {
            gmeSolidMeshKeLi[index] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, Str(29870) + index);
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = Str(36474);
        labObj.type = Str(28482);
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
        // Position is kept 0.005 inside the desktop bounds on x and z, while y uses the desktop
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 2;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitMaxEulerAngles = new Vector3(0f, 0f, 360f);
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        // Three link properties are added; the first two share linkNameSW and the same fallback y
        // range of -0.12 to 0, differing in linkType and rangeMin.y.
        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = Str(20354);
        link.linkNameSW = Str(20242);
        link.isStrong = true;
        link.position = new Vector3(0f, 0f, 0f);
        link.xRevType = 1;
        link.yRevType = 2;
        link.zRevType = 1;
        link.rangeMin.x = 0f;
        link.rangeMin.y = -0.12f;
        link.rangeMax.y = 0f;
        link._rangeMin.y = -0.12f;
        link._rangeMax.y = 0f;
        link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);

        link = new Lab3D.LinkToProperty();
        link.linkType = Str(28966);
        link.linkNameSW = Str(20242);
        link.isStrong = true;
        link.position = new Vector3(0f, 0f, 0f);
        link.xRevType = 1;
        link.yRevType = 2;
        link.zRevType = 1;
        link.rangeMin.x = 0f;
        link.rangeMin.y = 0.0024f;
        link.rangeMax.y = 0f;
        link._rangeMin.y = -0.12f;
        link._rangeMax.y = 0f;
        link.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(link);

        // Its position is a snapshot, but UpdateLinkToPropertys overwrites the position of every
        // link property with the object's position each frame.
        link = new Lab3D.LinkToProperty();
        link.linkType = Str(30800);
        link.linkNameSW = Str(20242);
        link.position = gameObject.transform.position;
        link.xRevType = 1;
        link.yRevType = 1;
        link.zRevType = 1;
        link.rangeMin = new Vector3(0f, 0f, 0f);
        link.isCheckByColliderTrigger = false;
        labObj.linkToPropertys.Add(link);

        Lab3D.AddTCBoxA(labObj, Str(28482));
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // The menu offset of 30 by 30 scales with initMeshScale like the profile tables.
        labObj.labMenu.menuPosition = new Vector3(30f * initMeshScale, 30f * initMeshScale, 0f);
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = Str(36556);
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = Str(36658);
        labObj.labMenu.iMenuState[1] = -1;
        labObj.settingDialogName = Str(30550);
        // Registering here makes the object visible to the Lab3D scans used in LateUpdate,
        // FindLabObjectByName and FindLabObjectByGameObject.
        Lab3D.labObjs.Add(labObj);
    }

    private void Start()
    {
        // If the hint object is not under the canvas, Tishi stays null and the first Update
        // creates it from a resource.
        Canvas = GameObject.Find(Str(28412));
        if (Canvas.transform.Find(Str(28428)) != null)
        {
            Tishi = Canvas.transform.Find(Str(28428)).gameObject;
        }

        // Six pairs whose first column rises from 0 to 0.12185; CreatInitMesh builds the meshes
        // from them, and WorldPositionInWitchRongQiByHRStep reads the same table to place
        // positions inside the object.
        labObj.labRongQi.HRCount = 6;
        labObj.labRongQi.degStep = 6f;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0f;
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

        // Four pairs mapping the first column (0 to 0.11) to the second (0 to 3); the last row
        // sets capacity.
        labObj.labRongQi.HVCount = 4;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        labObj.labRongQi.HVStep[0, 0] = 0f;
        labObj.labRongQi.HVStep[0, 1] = 0f;
        labObj.labRongQi.HVStep[1, 0] = 0.03f * initMeshScale;
        labObj.labRongQi.HVStep[1, 1] = 0.1f;
        labObj.labRongQi.HVStep[2, 0] = 0.0553f * initMeshScale;
        labObj.labRongQi.HVStep[2, 1] = 1f;
        labObj.labRongQi.HVStep[3, 0] = 0.11f * initMeshScale;
        labObj.labRongQi.HVStep[3, 1] = 3f;
        // Capacity is the last second-column value times 1e-6, so 3 becomes 3e-6; Update
        // multiplies by 1e6 to get back to 3 before comparing with liquid volumes.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;

        labObj.gmeObj.transform.position = labObj.position0;
        // Rotation is reset to identity before Rotate so the saved Euler angles are applied once,
        // not added to the current rotation.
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
        // Running Update once makes meshes, links and clamping valid before the first rendered
        // frame.
        Update();
    }

    private void LateUpdate()
    {
        // Snapping happens only while the object is on layer 8 and the mouse state is 0.
        if (gameObject.layer != 8 || Lab3D.mouseState != 0)
        {
            return;
        }

        for (int index = 0; index < Lab3D.labObjs.Count; index++)
        {
            string objName = Lab3D.labObjs[index].name;
            // && binds tighter than ||, so a name qualifies if it has the first prefix without the
            // second, or has the third prefix.
            bool candidate = objName.StartsWith(Str(19838)) && !objName.StartsWith(Str(36764)) || objName.StartsWith(Str(28918));
            if (!candidate)
            {
                continue;
            }

            Vector3 position = gameObject.transform.position;
            Vector3 other = Lab3D.labObjs[index].gmeObj.transform.position;
            // Only x is snapped, to the first qualifying object in list order; for example x 0.100
            // against 0.110 differs by 0.010 < 0.015, so x becomes 0.110 and y and z stay.
            if (Mathf.Abs(position.x - other.x) < 0.015f)
            {
                gameObject.transform.position = new Vector3(other.x, gameObject.transform.position.y, gameObject.transform.position.z);
                return;
            }
        }
    }

    private void Update()
    {
        // Suction runs only when free capacity exceeds 0.05 and the mouse is idle; with capacity 3
        // and liquidV 2.9 the gap is 0.1, so it runs.
        if (labObj.chemContainer.fMaxV * 1000000f - labObj.labRongQi.liquidV > 0.05f && Lab3D.mouseState == 0)
        {
            parentLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, transform.position, out fWater);
            if (parentLab != null && !parentLab.chemContainer.isMiFeng)
            {
                // In one scene, a parent with a given name prefix that holds a given substance
                // (GetYPIndex not -1) blocks suction.
                bool locked = Lab3D.currentSceneName == Str(28628)
                    && parentLab.name.StartsWith(Str(19838))
                    && parentLab.chemContainer.GetYPIndex(Str(36794)) != -1;
                if (!locked)
                {
                    // Amount pulled is capacity minus 0.0103 minus the held liquid, clamped at 0;
                    // with 1.0 held it is 3 - 0.0103 - 1.0 = 1.9897.
                    float amount = labObj.chemContainer.fMaxV * 1000000f - 0.0103f - labObj.chemContainer.all_yeti_tiji;
                    if (amount < 0f)
                    {
                        amount = 0f;
                    }

                    if (fWater < 0f)
                    {
                        isXiQu = true;
                        LabRongQi.SendYaoPin(Str(29132), parentLab.chemContainer, labObj.chemContainer, amount);
                        // Both containers are flagged so their meshes are rebuilt after the
                        // transfer.
                        labObj.labRongQi.isReDrawAll = true;
                        parentLab.labRongQi.isReDrawAll = true;
                    }
                }
            }
        }

        // Press and release edges count only while the jiaoTou child is on the named layer.
        if (jiaoTou.layer == LayerMask.NameToLayer(Str(482)))
        {
            if (lastMouseState != 1 && Lab3D.mouseState == 1)
            {
                OnPointDown();
            }
            else if (lastMouseState == 1 && Lab3D.mouseState == 0)
            {
                OnPointUp();
            }
        }

        if (_InDianDi)
        {
            // With a press at t=10 and the last release at 9.0, 10.5 - 9.0 = 1.5 < 2, so the first
            // repeat waits until just after 11.0 and then repeats every 2 s.
            if (Time.time - startTime > 0.5f && Time.time - fDianDiTime > fDianDiStep)
            {
                OnDianDi();
                fDianDiTime = Time.time;
            }

            // A paused animator is restarted slightly past the start with the parameter at 1 so
            // the press animation plays forward.
            if (JiaoTouClip.speed == 0f)
            {
                JiaoTouClip.speed = 1f;
                JiaoTouClip.Play(Str(28512), 0, 0.02f);
                JiaoTouClip.SetFloat(Str(3390), 1f);
            }
        }

        if (time_TiShi > 0f)
        {
            time_TiShi -= Time.deltaTime;
            if (time_TiShi <= 0f)
            {
                time_TiShi = 0f;
            }
        }

        // When no hint object exists, one is created from a resource under the canvas, placed at y
        // 38.9 with z and scale reset, and started with an empty message.
        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load(Str(28532)), new Vector3(0f, 38.9f, 0f), Quaternion.identity) as GameObject;
            Tishi.name = Str(28428);
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0f, 38.9f, 0f);
            Vector3 localPosition = Tishi.transform.localPosition;
            Tishi.transform.localPosition = new Vector3(localPosition.x, localPosition.y, 0f);
            Tishi.transform.localScale = new Vector3(1f, 1f, 1f);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
        }

        // Stored after the edge checks so the next frame compares against this frame's state.
        lastMouseState = Lab3D.mouseState;

        // Hides the hint when the ray below the selected object hits a root other than GmeTmpYiqi,
        // or when the selected object sits in a different container whose opening child is active
        // and it holds more than 0.01 liquid.
        if ((Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem) != null)
        {
            LabObjectChem selected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
            if (selected == null)
            {
                return;
            }

            Vector3 selectedPosition = selected.gmeObj.transform.position;
            Ray ray = new Ray(selectedPosition, Vector3.down);
            int mask = (1 << LayerMask.NameToLayer(Str(2272))) | (1 << LayerMask.NameToLayer(Str(28606)));
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 0.5f, mask))
            {
                GameObject hitRoot = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
                LabObjectChem hitLab = Lab3D.FindLabObjectByGameObject(hitRoot) as LabObjectChem;
                if (hitLab != null)
                {
                    float depth = 0f;
                    LabObjectChem holder = LabRongQi.WorldPositionInWitchRongQiByHRStep(selected, selectedPosition, out depth);
                    if (GmeTmpYiqi != null && hitRoot != GmeTmpYiqi)
                    {
                        HideTip();
                    }

                    if (holder != null)
                    {
                        GameObject opening = Lab3D.GetChildGameObjectByName(holder.gmeObj, Str(2272));
                        if (!ReferenceEquals(holder, hitLab) && opening.activeSelf && selected.chemContainer.all_yeti_tiji > 0.01f)
                        {
                            HideTip();
                        }
                    }
                }
            }
        }

        // Outside a press, a pending suction plays the animation backward from its end with the
        // parameter at -1; once its normalized time reaches 0 it is parked at the start with speed
        // 0 and the parameter at 1.5.
        if (!_InDianDi)
        {
            if (isXiQu)
            {
                JiaoTouClip.speed = 1f;
                JiaoTouClip.Play(Str(28512), 0, 1f);
                JiaoTouClip.Update(0f);
                JiaoTouClip.SetFloat(Str(3390), -1f);
                isXiQu = false;
            }

            AnimatorStateInfo state = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
            if (state.normalizedTime <= 0f)
            {
                JiaoTouClip.Play(Str(28512), 0, 0f);
                JiaoTouClip.SetFloat(Str(3390), 1.5f);
                JiaoTouClip.speed = 0f;
            }
        }

        // With exactly one link the object is kept upright.
        if (labObj.linkedTos.Count == 1 && transform.eulerAngles != Vector3.zero)
        {
            transform.eulerAngles = Vector3.zero;
        }

        // Cleared every frame, so this container never stays sealed between frames before drawing
        // and overflow handling.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        Rigidbody body = labObj.gmeObj.GetComponent<Rigidbody>();
        // While dragged, gravity is off and motion is zeroed; otherwise the labObj settings are
        // restored and only vertical velocity is kept.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Str(482)) && Lab3D.mouseState == 1)
        {
            if (body != null)
            {
                body.useGravity = false;
                body.isKinematic = false;
                body.Sleep();
                body.velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (body != null)
        {
            body.useGravity = labObj.isUseGravity;
            body.isKinematic = labObj.isKinematic;
            body.WakeUp();
            body.velocity = new Vector3(0f, body.velocity.y, 0f);
        }

        // Link positions are refreshed, Lab3D resolves links, the object is moved by them and
        // clamped, then link positions are refreshed again so they match the final transform.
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
    /// Clears the hint message and timer only while a hint is counting down.
    /// </summary>
    private void HideTip()
    {
        if (Tishi != null && time_TiShi > 0f)
        {
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
            time_TiShi = 0f;
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // All link properties follow the object's current position.
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
        {
            link.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link placement is skipped while the object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer(Str(482)) && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            if (link.linkType != Str(648))
            {
                // Each matching link overwrites the position in turn, so with several links the
                // last one wins; 0.0033 lifts the object above the link point.
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition + new Vector3(0f, 0.0033f, 0f);
                if (link.linkType == Str(28966) && transform.eulerAngles == Vector3.zero)
                {
                    bool aligned = false;
                    // The object copies the negated Euler angles of the first other registered
                    // object within 0.01 whose name has the prefix; if none matches, it tilts to
                    // (0, 0, 20).
                    foreach (GameObject player in Lab3D.Players)
                    {
                        if (player == labObj.gmeObj)
                        {
                            continue;
                        }

                        if (!(Mathf.Abs(Vector3.Distance(player.transform.position, transform.position)) < 0.01f))
                        {
                            continue;
                        }

                        if (!player.name.StartsWith(Str(28482)))
                        {
                            continue;
                        }

                        labObj.gmeObj.transform.eulerAngles = player.transform.eulerAngles * -1f;
                        aligned = true;
                        break;
                    }

                    if (!aligned)
                    {
                        labObj.gmeObj.transform.eulerAngles = new Vector3(0f, 0f, 20f);
                    }
                }
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(Str(482)) || labObj.linkedTos.Count == 1)
            {
                // For that link type, only z is aligned to the linked object, and only while
                // dragged or when it is the sole link.
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                Vector3 position = labObj.gmeObj.transform.position;
                labObj.gmeObj.transform.position = new Vector3(position.x, position.y, linkedObj.transform.position.z);
            }
        }
    }

    public void OnPointDown()
    {
        startTime = Time.time;
        _InDianDi = true;
        // Marks the mouse as handled by a control button for Lab3D.
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnPointUp()
    {
        _InDianDi = false;
        // Releasing always triggers one more release attempt, even if the press was shorter than
        // 0.5 s.
        OnDianDi();
        if (JiaoTouClip == null || JiaoTouClip.speed == 0f)
        {
            return;
        }

        // A forward-playing clip is restarted from its end at parameter -2 to play backward; one
        // already within 0.05 of the start is parked there with speed 0.
        if (JiaoTouClip.GetFloat(Str(3390)) > 0f)
        {
            JiaoTouClip.Play(Str(28512), 0, 1f);
            JiaoTouClip.SetFloat(Str(3390), -2f);
        }

        AnimatorStateInfo state = JiaoTouClip.GetCurrentAnimatorStateInfo(0);
        if (state.normalizedTime <= 0.05f)
        {
            JiaoTouClip.Play(Str(28512), 0, 0f);
            JiaoTouClip.SetFloat(Str(3390), 1f);
            JiaoTouClip.speed = 0f;
        }
    }

    private void OnDianDi()
    {
        // No release while a dialog is shown.
        if (Lab3D.isShowingDialog)
        {
            return;
        }

        Lab3D.isMouseCtrlButton = true;
        LabObjectChem selected = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName) as LabObjectChem;
        if (selected == null)
        {
            return;
        }

        // The ray starts at the selected object, not this one, and reaches 0.5 down through the
        // two named layers.
        Vector3 origin = selected.gmeObj.transform.position;
        Ray ray = new Ray(origin, Vector3.down);
        int mask = (1 << LayerMask.NameToLayer(Str(2272))) | (1 << LayerMask.NameToLayer(Str(28606)));
        RaycastHit hit;
        if (!Physics.Raycast(ray, out hit, 0.5f, mask))
        {
            return;
        }

        GameObject targetRoot = Lab3D.GetRootGameObjectFormChild(hit.transform.gameObject, 1);
        LabObjectChem target = Lab3D.FindLabObjectByGameObject(targetRoot) as LabObjectChem;
        if (target == null)
        {
            return;
        }

        GmeTmpYiqi = targetRoot;
        float depth = 0f;
        LabObjectChem holder = LabRongQi.WorldPositionInWitchRongQiByHRStep(selected, origin, out depth);
        GameObject opening = null;
        if (holder != null)
        {
            opening = Lab3D.GetChildGameObjectByName(holder.gmeObj, Str(2272));
        }

        // If the selected object sits in the hit container, or in one whose opening child is
        // inactive, a hint is shown instead of a drop, except in one scene for objects with the
        // given name prefix.
        if (holder != null && (ReferenceEquals(holder, target) || !opening.activeSelf)
            && !(Lab3D.currentSceneName == Str(28628) && selected.name.StartsWith(Str(28482))))
        {
            HintAboutHit(selected, target, origin, hit);
            return;
        }

        // No drop into a target flagged isQingDao or isDaoZhi, into a prefixed target whose
        // intDates[0] exceeds 2 in magnitude, or from a source holding 0.01 or less.
        if (target.labRongQi.isQingDao)
        {
            return;
        }

        if (target.labRongQi.isDaoZhi)
        {
            return;
        }

        if (target.name.StartsWith(Str(19838)) && Mathf.Abs(target.intDates[0]) > 2f)
        {
            return;
        }

        if (!(selected.chemContainer.all_yeti_tiji > 0.01f))
        {
            return;
        }

        _ShuiDi_S drop = SpawnDrop(selected, target, origin, hit);
        if (targetRoot.name.StartsWith(Str(28738)))
        {
            // For this target prefix the landing height rises with horizontal distance: |dx| =
            // 0.0433 gives offset 0.0413 and local height 0.083 + 0.063 = 0.146, converted to
            // world y.
            float offset = Mathf.Abs(origin.x - targetRoot.transform.position.x) - 0.002f;
            Vector3 surface = target.labRongQi.cutPlanePosition;
            if (offset > 0f)
            {
                float height = 0.083f + offset / 0.0413f * 0.063f;
                surface = new Vector3(surface.x, height, surface.z);
            }

            drop.endPosition = new Vector3(hit.point.x, target.gmeObj.transform.TransformPoint(surface).y, hit.point.z);
        }
        else if (targetRoot.name.StartsWith(Str(28754)) && Lab3D.currentSceneName == Str(11648))
        {
            drop.endPosition = hit.point;
        }

        HideTip();
    }

    private void HintAboutHit(LabObjectChem selected, LabObjectChem target, Vector3 origin, RaycastHit hit)
    {
        // The hint is shown for shiJian seconds.
        time_TiShi = shiJian;
        Tishi.GetComponent<_Message_S>().ShowMessage(Str(28770), 0);
        string hitName = hit.transform.name;
        // Length checks are strict, so a name exactly 14, 12, 9 or 7 characters long matches none
        // of the prefixes.
        if (hitName.Length > 14)
        {
            string prefix = hitName.Substring(0, 14);
            // These two prefixes cancel the hint and release a drop anyway if the source holds
            // more than 0.01.
            if (prefix == Str(28796) || prefix == Str(28828))
            {
                HideTip();
                if (selected.chemContainer.all_yeti_tiji > 0.01f)
                {
                    SpawnDrop(selected, target, origin, hit);
                }
            }
        }

        if (hitName.Length > 12 && hitName.Substring(0, 12) == Str(28860))
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage(Str(28888), 0);
        }

        if (hitName.Length > 9 && hitName.Substring(0, 9) == Str(28918))
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage(Str(28940), 0);
        }

        if (hitName.Length <= 7)
        {
            return;
        }

        string shortPrefix = hitName.Substring(0, 7);
        // Only one of these two 7-character messages can apply.
        if (shortPrefix == Str(28966))
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage(Str(28984), 0);
        }
        else if (shortPrefix == Str(19838))
        {
            time_TiShi = shiJian;
            Tishi.GetComponent<_Message_S>().ShowMessage(Str(29012), 0);
        }
    }

    private _ShuiDi_S SpawnDrop(LabObjectChem source, LabObjectChem target, Vector3 origin, RaycastHit hit)
    {
        // The drop is spawned at the origin and tinted with the source liquid color at half alpha;
        // reading material gives this renderer its own material instance.
        GameObject dropObj = Instantiate(Resources.Load(Str(28654)), origin, Quaternion.identity) as GameObject;
        dropObj.GetComponent<MeshRenderer>().material.color = new Color(source.labRongQi.liquidColor.r, source.labRongQi.liquidColor.g, source.labRongQi.liquidColor.b, 0.5f);
        _ShuiDi_S drop = dropObj.GetComponent<_ShuiDi_S>();
        drop.startPosition = origin;
        // Falls to the target's cut-plane height in world space.
        drop.endPosition = new Vector3(hit.point.x, target.gmeObj.transform.TransformPoint(target.labRongQi.cutPlanePosition).y, hit.point.z);
        drop.from = source;
        drop.to = target;
        // Returned so OnDianDi can adjust endPosition for special targets.
        return drop;
    }
}
