/*
 * Drives a lab utensil that scoops solid reagent out of one container and tips it into another,
 * while keeping its own chemContainer, mass and links up to date. Awake builds a LabObjectChem
 * with a menu and desk limits and adds it to Lab3D.labObjs, and Start fills the shape and volume
 * tables. While the object is dragged, Update raycasts for a target container, snaps the object
 * beside it and sets isAddYP or isDelYP. Once mouseState becomes 0, those flags start GetYP, DelYP
 * or DelYPToShaoBei, which share gmeRongQi, YPname and YPZhiLiangInYC with the per-frame transfer
 * that Update runs while PS plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;

public class _YaoChi_S : MonoBehaviour
{
    private const string PrefabNameText = "unreadable-prefab-name";
    private const string SolidMeshName = "unreadable-solid-mesh";
    private const string KeLiMeshPrefix = "unreadable-particle-mesh-";
    /// <summary>
    /// The seven prefixes decide which hit objects can be targets. RongQiName0 and RongQiName6 get
    /// the tilt-in-place pour, RongQiName5 is the only one scooped from, and RongQiName1 changes
    /// the flip direction.
    /// </summary>
    private const string RongQiName0 = "unreadable-container-0";
    private const string RongQiName1 = "unreadable-container-1";
    private const string RongQiName2 = "unreadable-container-2";
    private const string RongQiName3 = "unreadable-container-3";
    private const string RongQiName4 = "unreadable-container-4";
    private const string RongQiName5 = "unreadable-container-5";
    private const string RongQiName6 = "unreadable-container-6";
    private const string PositionChildName = "unreadable-child-name";
    private const string RaycastLayerName = "unreadable-layer-name";

    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;
    public ParticleSystem PS;
    private string YPname;
    private float YPZhiLiangInYC;//药品倾倒的质量
    /// <summary>
    /// These flags are set while dragging and read once mouseState turns 0. Each one starts a
    /// single coroutine and is then cleared.
    /// </summary>
    private bool isAddYP, isDelYP;
    /// <summary>
    /// This is the container currently snapped to. It is null after a rejected target or after a
    /// ray miss that undoes a snap.
    /// </summary>
    private GameObject gmeRongQi;
    /// <summary>
    /// This object receives mass during a pour. It is only assigned in the solid-holding branches,
    /// so scooping leaves it unchanged.
    /// </summary>
    private LabObjectChem labAddYPByYC;
    private GameObject gmeLiquidMesh;//液体形状
    private GameObject gmeGasMesh;//气体形状
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    /// <summary>
    /// These ten children are found by the prefix plus the index 0–9 and are handed to DrawAll by
    /// ref every frame.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// Set when the object snaps to a target. While it is set, a ray miss puts the object back
    /// under the cursor. Pouring clears it so a miss mid-pour does nothing.
    /// </summary>
    private bool isFirstChangePosition;
    private string[] CanAddYPByYC = new string[7];
    private GameObject gmeChild;
    private GameObject Controller_right, Controller_left;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeObjMain = gameObject;
        // The name takes a post-incremented global counter, so each instance gets a unique name.
        // With ObjNameNO at 3 the name is ChemRongQi3 and the counter becomes 4.
        gmeObjMain.name = "ChemRongQi" + Lab3D.ObjNameNO++;
        CanAddYPByYC[0] = RongQiName0;
        CanAddYPByYC[1] = RongQiName1;
        CanAddYPByYC[2] = RongQiName2;
        CanAddYPByYC[3] = RongQiName3;
        CanAddYPByYC[4] = RongQiName4;
        CanAddYPByYC[5] = RongQiName5;
        CanAddYPByYC[6] = RongQiName6;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "M_RongQi");
        // PS stays stopped until DelYP or DelYPToShaoBei plays it, and Update's transfer runs only
        // while it plays.
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "ChemLiquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "M_XYProjection");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, SolidMeshName);
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "M_XYFineParticl");
        for (int i = 0; i < 10; i++)
        {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, KeLiMeshPrefix + i);
        }

        //基本属性
        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = PrefabNameText;
        labObj.type = "ChemRongQi";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The limits are the scene's desktop bounds, with the lower y raised by 0.006.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, "ChemRongQi");
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState must agree on four entries.
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = "装药品";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "装液体药品";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "装固体药品";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = "移走药品";
        labObj.labMenu.iMenuState[3] = 2;
        // labObj is built in Awake so that Start and Update, which run later, can rely on it and
        // on its registration.
        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start(){
        gmeChild = Lab3D.GetChildGameObjectStartsWith(gameObject, "Child");
        // Each of the five HRStep rows holds two values. The table is filled before CreatInitMesh
        // is called. FenMoXiuZhengInRongQi reads row 0 column 0 of a target's table as its lower
        // cutoff.
        labObj.labRongQi.HRCount = 5;
        labObj.labRongQi.degStep = 6;
        labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        labObj.labRongQi.HRStep[0, 0] = 0.001f;
        labObj.labRongQi.HRStep[0, 1] = 0.0041f;
        labObj.labRongQi.HRStep[1, 0] = 0.002f;
        labObj.labRongQi.HRStep[1, 1] = 0.006f;
        labObj.labRongQi.HRStep[2, 0] = 0.003f;
        labObj.labRongQi.HRStep[2, 1] = 0.0081f;
        labObj.labRongQi.HRStep[3, 0] = 0.004f;
        labObj.labRongQi.HRStep[3, 1] = 0.0112f;
        labObj.labRongQi.HRStep[4, 0] = 0.005f;
        labObj.labRongQi.HRStep[4, 1] = 0.0135f;
        labObj.labRongQi.CreatInitMesh(true, true, true);

        // fMaxV comes from column 1 of the last HVStep row: 6.5 × 0.000001 = 6.5e-6. Adding rows
        // moves the source of this value, because the code indexes HVCount - 1.
        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        int i = 0;
        labObj.labRongQi.HVStep[i, 0] = 0.002f;
        labObj.labRongQi.HVStep[i, 1] = 0.6f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.003f;
        labObj.labRongQi.HVStep[i, 1] = 1.5f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0035f;
        labObj.labRongQi.HVStep[i, 1] = 2.7f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0042f;
        labObj.labRongQi.HVStep[i, 1] = 4.2f;
        i++;
        labObj.labRongQi.HVStep[i, 0] = 0.0045f;
        labObj.labRongQi.HVStep[i, 1] = 6.5f;
        i++;
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 0.000001f;
        LabRongQi.initGasDX(labObj.chemContainer);

        // This reapplies the transform captured in Awake. Rotation is reset to identity before
        // Rotate so the Euler angles are not added to an existing rotation.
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
        // Calling Update directly runs one frame of drawing, mass and link syncing before the
        // first real frame.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void LateUpdate(){
        
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update(){
        // While an iTween is attached, layer 0 takes the object out of MovedLayer. That skips the
        // drag targeting below and turns shadows off unless isAlwaysShowShadow is set.
        if (transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }

        if (gmeObjMain.layer == LayerMask.NameToLayer("MovedLayer") && Lab3D.mouseState == 1)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // In VR, the ray comes from the controller instead of the mouse, but only when
            // ShowLine.UseObj is this object and the left button was not pressed this frame.
            if (CameraMain_S.IsVR && !Input.GetMouseButtonDown(0) && ShowLine.UseObj == gameObject)
            {
                ray = new Ray(ShowLine.VRcontroller_obj.transform.position, ShowLine.VRcontroller_dir);
            }
            // NameToLayer gives a layer index, and shifting 1 by it builds the single-layer mask
            // that the raycast accepts, out to a distance of 100.
            LayerMask layer = 1 << LayerMask.NameToLayer(RaycastLayerName);
            LabObjectChem otherLabObj = null;
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 100, layer))
            {
                // A hit counts only if it is one of Lab3D.Players. The loop ends after that match.
                foreach (GameObject player in Lab3D.Players)
                {
                    if (hit.transform != player.transform)
                    {
                        continue;
                    }

                    bool isCanAdd = false;
                    for (int j = 0; j < CanAddYPByYC.Length; j++)
                    {
                        if (hit.transform.gameObject.name.StartsWith(CanAddYPByYC[j]))
                        {
                            otherLabObj = Lab3D.FindLabObjectByGameObject(hit.transform.gameObject) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }

                    // If the name is not listed, otherLabObj stays null, and the short-circuit
                    // stops it from being dereferenced. Unlisted targets and targets whose
                    // isMiFeng is set drop any pending action.
                    if (!isCanAdd || otherLabObj.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }

                    // Holding a solid means the object pours into the target. Otherwise it can
                    // only scoop, and only from RongQiName5.
                    if (isHaveSolid())
                    {
                        if (hit.transform.gameObject.name.StartsWith(RongQiName0) || hit.transform.gameObject.name.StartsWith(RongQiName6))
                        {
                            Vector3 rongQiAngles = hit.transform.localEulerAngles;
                            // The tilt-in-place pour only snaps when the target's local z angle is
                            // within 0.01 degrees of zero.
                            if (Mathf.Abs(rongQiAngles.z) <= 0.01f)
                            {
                                Vector3 newPosition;
                                if (hit.transform.gameObject.name.StartsWith(RongQiName0))
                                {
                                    Vector3 rongQiScale = hit.transform.Find(RongQiName0).localScale;
                                    // Height scales with the child's x scale relative to 0.513. At
                                    // scale 0.513 the ratio is 1 and y is target y + 0.14. At
                                    // 1.026 the ratio is 2 and y is target y + 0.26. z is forced
                                    // to 0.
                                    float scaleRatio = rongQiScale.x / 0.513f;
                                    newPosition = new Vector3(hit.transform.position.x + 0.05f, scaleRatio * 0.12f + 0.02f + hit.transform.position.y, 0);
                                }
                                else
                                {
                                    newPosition = new Vector3(hit.transform.position.x + 0.05f, hit.transform.position.y + 0.05f, 0);
                                }
                                gmeObjMain.transform.position = newPosition;
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = hit.transform.gameObject;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                        }
                        else
                        {
                            // Setting mouseState to 0 here lets the release block below start
                            // DelYP in this same frame. The other branches wait for the user to
                            // release the mouse.
                            Lab3D.mouseState = 0;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, PositionChildName).transform.position;
                            gmeRongQi = hit.transform.gameObject;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            // Tilted targets, and RongQiName1 at 90 degrees or less, get a
                            // y-flipped pose with z = 90 − target z. Others get z = target z + 90.
                            // For a target at 30 degrees, that gives 60 or 120.
                            if (otherLabObj.labRongQi.isQingDao
                                || (otherLabObj.gmeObj.name.StartsWith(RongQiName1) && otherLabObj.gmeObj.transform.localEulerAngles.z <= 90))
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                            }
                            isDelYP = true;
                            Lab3D.isMouseCtrlButton = true;
                        }
                    }
                    else if (hit.transform.gameObject.name.StartsWith(RongQiName5))
                    {
                        gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, PositionChildName).transform.position;
                        gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 90);
                        isAddYP = true;
                        isFirstChangePosition = true;
                        Lab3D.isMouseCtrlButton = true;
                        gmeRongQi = hit.transform.gameObject;
                    }
                    break;
                }
            }
            else if (isFirstChangePosition)
            {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                Lab3D.isMouseCtrlButton = false;
                Vector3 v = Camera.main.WorldToScreenPoint(transform.position);
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, v.z));
                gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        if (Lab3D.mouseState == 0)
        {
            if (isAddYP)
            {
                Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // The object moves over 1 s to a point 0.08 short of the target's center along the
                // approach line. From 0.2 away, it ends 0.08 away. GetYP waits that same second.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - toRongQi.normalized * 0.08f, 1);
                base.StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP)
            {
                // For the tilt-in-place targets, the object rotates in place to −40 on x. For
                // other targets, it moves in to 0.085 × its x scale from the target.
                if (gmeRongQi.name.StartsWith(RongQiName0) || gmeRongQi.name.StartsWith(RongQiName6))
                {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1);
                    base.StartCoroutine("DelYPToShaoBei");
                }
                else
                {
                    Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - toRongQi.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1);
                    base.StartCoroutine("DelYP");
                }
                isDelYP = false;
            }
        }

        // The transfer below runs every frame that PS plays.
        if (PS.isPlaying)
        {
            // Clearing this stops a ray miss during the pour from snapping the object back.
            isFirstChangePosition = false;
            // A zero mass marks the first frame of a pour. The held mass is captured once here and
            // reused by every later frame, and DelYP and DelYPToShaoBei reset it to zero when the
            // pour ends. If the held reagent cannot be found, GetYPIndex returns -1 and no mass
            // is captured or added.
            if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
            }
            if (labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                // Moles removed per frame are deltaTime × 0.01 × captured mass ÷ midu. With 3 g,
                // midu 1.5 and deltaTime 0.02, that is 0.0004.
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(YPname)] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);
            }
            // The receiver gains captured mass × deltaTime, doubled for targets other than
            // RongQiName0 and RongQiName6. With 3 g and deltaTime 0.02, that is 0.06 g or 0.12 g
            // per frame.
            if (gmeRongQi.name.StartsWith(RongQiName0) || gmeRongQi.name.StartsWith(RongQiName6))
            {
                if (YPZhiLiangInYC > 0)
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime);
            }
            else
            {
                if (YPZhiLiangInYC > 0)
                    labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2);
                // gmeChild spins at 70 degrees per second about x. The direction depends on
                // whether the target's world z is below 90. DelYP rotates it back to zero.
                if (gmeRongQi.transform.eulerAngles.z < 90)
                {
                    gmeChild.transform.Rotate(new Vector3(70, 0, 0) * Time.deltaTime);
                }
                else
                {
                    gmeChild.transform.Rotate(new Vector3(-70, 0, 0) * Time.deltaTime);
                }
            }
        }

        // Shadows are cast while the object is dragged or when the global flag is set.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("MovedLayer"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = ShadowCastingMode.Off;
        }

        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        // Mass is the Rigidbody mass if one exists, plus all_zhi_liang × 0.001, minus all_fuli,
        // plus the masses of linked-by objects. Linked-by objects that are being dragged are left
        // out. With no Rigidbody and 3 in all_zhi_liang, the contents add 0.003 before all_fuli is
        // subtracted.
        labObj.mass = 0;
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkByObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == 1 && linkByObj.gmeObj.layer == LayerMask.NameToLayer("MovedLayer"))
            {
                continue;
            }
            labObj.mass += linkByObj.mass;
        }

        // Properties are published before UpdateLinkTos reads links, then the linked transform is
        // applied and clamped. They are published again so that others read the clamped position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
private IEnumerator GetYP()
{
    LabObjectChem rongQi = null;
    bool isHaveYP = false;
    // The one-second wait matches the MoveTo that Update started.
    yield return new WaitForSeconds(1.0f);

    // The object lifts to 0.07 above the target's position child while the contents are taken.
    iTween.MoveTo(gmeObjMain, new Vector3(transform.position.x, gmeRongQi.transform.Find(PositionChildName).position.y + 0.07f, transform.position.z), 1);
    rongQi = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;

    for (int i = 0; i < rongQi.chemContainer.yp.Count; i++)
    {
        if (rongQi.chemContainer.yp[i].wutai == "wutai")
        {
            YPname = rongQi.chemContainer.yp[i].symbol;
            // A scoop needs at least 1 g of the first solid. It removes up to 2 ml worth of moles
            // from the source, never more than the source holds, since moles = ml × density /
            // molar mass, while it puts 1.5 ml into the
            // spatula. That amount is replaced by 3 ml after the tilt.
            if (rongQi.chemContainer.yp_zhiliang[i] >= 1f)
            {
                isHaveYP = true;
                labObj.chemContainer.AddYP_By_ml(YPname, 1.5f);
                rongQi.chemContainer.yp_mol[i] -= Mathf.Min(2f * rongQi.chemContainer.yp[i].midu / rongQi.chemContainer.yp[i].fenziliang, rongQi.chemContainer.yp_mol[i]);
                LabRongQi.UpdateChemContainer(rongQi.chemContainer, 0);
            }
            // The loop stops at the first solid either way. If that solid holds under 1 g, nothing
            // is scooped, even when later solids would qualify.
            break;
        }
    }
    yield return new WaitForSeconds(0.5f);

    iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
    yield return new WaitForSeconds(0.5f);

    if (isHaveYP)
    {
        // ClearYP runs first so the held amount becomes exactly 3 ml instead of 1.5 + 3 = 4.5.
        labObj.chemContainer.ClearYP();
        labObj.chemContainer.AddYP_By_ml(YPname, 3f);
    }
}
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private IEnumerator DelYP()
{
    // The one-second wait matches the approach MoveTo from Update. Then PS starts, which turns on
    // Update's per-frame transfer.
    yield return new WaitForSeconds(1);
    PS.Play();
    if (labObj.chemContainer.GetYPIndex(YPname) != -1)
    {
        ChemYP chemYP = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        // The particle colour comes from the held reagent's colour fields when YPname is found.
        // Otherwise the previous start colour stays.
        PS.startColor = new Color(chemYP.color_R, chemYP.color_G, chemYP.color_B, chemYP.color_A);
    }
    PS.startSize = 0.0001f;
    // This pour runs Update's transfer for 0.5 s.
    yield return new WaitForSeconds(0.5f);
    PS.Stop();
    PS.Clear();
    labObj.chemContainer.ClearYP();
    // Zeroing the captured mass makes the next pour capture afresh in Update.
    YPZhiLiangInYC = 0;
    Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
    // The object backs off to 0.08 × its x scale short of the target's position child. After 0.8 s
    // both it and gmeChild rotate back to zero.
    iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, PositionChildName).transform.position - toRongQi.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1);
    yield return new WaitForSeconds(0.8f);
    iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
    iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
}
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private IEnumerator DelYPToShaoBei( )
    {
        // Unlike DelYP, this starts at once, so the −40 rotation and the one-second pour overlap.
        PS.Play();
        if (labObj.chemContainer.GetYPIndex(YPname) != -1)
        {
            ChemYP chemYP = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(chemYP.color_R, chemYP.color_G, chemYP.color_B, chemYP.color_A);
        }
        yield return new WaitForSeconds(1);
        PS.Stop();
        PS.Clear();
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1);
        labObj.chemContainer.ClearYP();
    }


    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    bool isHaveSolid()
{
    bool isHave = false;
    for (var i = 0; i < labObj.chemContainer.yp.Count; i++)
    {
        if (labObj.chemContainer.yp[i].wutai == "wutai")
        {
            isHave = true;
            break;
        }
    }

    return isHave;
}

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void FenMoXiuZhengInRongQi(ParticleSystem ps,GameObject otherGmeObj){
        LabObjectChem otherLabObj=Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        ParticleSystem.Particle[] ptc = new ParticleSystem.Particle[ps.particleCount];
        int particleCount = ps.GetParticles(ptc);
        for (int i = 0; i < particleCount; i++)
        {
            Vector3 posInRongQi = otherLabObj.gmeObj.transform.InverseTransformPoint(ptc[i].position);
            float y = posInRongQi.y;
            if (otherLabObj.labRongQi.isQingDao)
            {
                float yInRongQi;
                if (LabRongQi.WorldPositionInWitchRongQi(ptc[i].position, out yInRongQi) == null)
                {
                    ptc[i].position = new Vector3(0, 0, 10000);
                    ptc[i].remainingLifetime = 0;
                }
            }
            else
            {
                if (y < otherLabObj.labRongQi.HRStep[0, 0])
                {
                    ptc[i].position = new Vector3(0, 0, 1000);
                    ptc[i].remainingLifetime = 0;
                }
            }
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys(){
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys(){
        // Each link property gets this object's current position, so objects linked to it read
        // where it is now.
        foreach (Lab3D.LinkToProperty Link in labObj.linkToPropertys)
        {
            Link.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // 拖动中的对象不跟随连接
        if (gmeObjMain.layer == LayerMask.NameToLayer("MovedLayer") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For links not of type "Y", position becomes the link's property position plus the
            // stored offset. With several such links, the last one applied wins.
            if (linkedTo.linkType != "Y")
            {
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // 根据属性类型更新位置
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("MovedLayer") || labObj.linkedTos.Count == 1)
            {
                var linkObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(
                    labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y,
                    linkObj.transform.position.z
                );
            }
        }
    }
}
