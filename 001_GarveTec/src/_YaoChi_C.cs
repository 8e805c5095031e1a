/*
 * Drives a draggable vessel in the lab scene that takes solids out of some tube-shaped objects and
 * pours them into others. Awake builds and registers a LabObjectChem with its menu and position
 * limits, and Start fills the vessel's size tables and draws the first frame. While the vessel is
 * dragged on the Desktop layer, each Update raycasts at the Tube layer and poses the vessel either
 * to fetch, when it holds no solid, or to pour, when it does. On release the pose becomes iTween
 * motion plus a coroutine, and while the particle system plays and isStopSend is false, the
 * snapshotted solid masses flow frame by frame into the target. Every frame then recomputes mass,
 * redraws contents and keeps link positions in step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JLSGUbWRWlHBPFk832;

public class _YaoChi_C : MonoBehaviour {
    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;
    public ParticleSystem PS;
    private string YPname;
    /// <summary>
    /// Snapshot of the solids taken when a pour starts, keyed 0, 1, 2… by the counter j; Update
    /// reads it by index 0..Count-1, so Clear and j = 0 must always happen together.
    /// </summary>
    private Dictionary<int, KeyValuePair<string, float>> oneYPZhiLiangInYC = new Dictionary<int, KeyValuePair<string, float>>();
    private int j;
    /// <summary>
    /// Result of the last sumZhiLiangYP call; DelYPToShaoBei empties the vessel only when this is
    /// at most 0.02.
    /// </summary>
    private float remainYPZhiLiangInYC;
    private bool isAddYP;
    private bool isDelYP;
    /// <summary>
    /// Public; while true, the per-frame transfer in Update is paused even if the particles still
    /// play.
    /// </summary>
    public bool isStopSend;
    private GameObject gmeRongQi;
    /// <summary>
    /// Chem object of the pour target, looked up from gmeRongQi when a pour pose is taken.
    /// </summary>
    private LabObjectChem labAddYPByYC;
    private GameObject gmeLiquidMesh;
    private GameObject gmeGasMesh;
    private GameObject gmeSolidMesh;
    private GameObject gmeSolidMeshFenMo;
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// Marks that the vessel has been snapped into a pose, so a later raycast miss knows to undo
    /// it; the transfer loop also clears it.
    /// </summary>
    private bool isFirstChangePosition;
    /// <summary>
    /// Name prefixes of hit objects the vessel may interact with; a hit whose name starts with none
    /// of these resets the pose.
    /// </summary>
    string[] CanAddYPByYC = new string[7];
    private GameObject gmeChild;
    void Awake() {
        CanAddYPByYC[0] = "TongGuan";
        CanAddYPByYC[1] = "SiNieQi";
        CanAddYPByYC[2] = "XiNiShui_PiZhi";
        CanAddYPByYC[3] = "XiNiShui_PiZhi_Guan";
        CanAddYPByYC[4] = "XiNiShuiPing";
        CanAddYPByYC[5] = "YinGuan";
        CanAddYPByYC[6] = "ConnectTube";
        gmeObjMain = this.gameObject;
        // The shared counter makes each instance name unique, for example _YaoChi_C0, then
        // _YaoChi_C1.
        gmeObjMain.name = "_YaoChi_C" + Lab3D.ObjNameNO++;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Liquid");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Solid");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidFenMo");
        for (int i = 0; i < 10; i++) {
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "SolidKeLi" + i);
        }
        labObj = new LabObjectChem();
        {
            labObj.gmeObj = gmeObjMain;
            labObj.name = gmeObjMain.name;
            labObj.parentName = "";
            labObj.prefabName = "_YaoChi_C";
            labObj.type = "_YaoChi_C";
            labObj.position0 = this.transform.position;
            labObj.eulerAngles0 = this.transform.eulerAngles;
            labObj.scale0 = this.transform.localScale;
            labObj.isCastShadows = true;
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 0;
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            // The lower bound sits 0.006 above the desktop minimum in y, so FixPosition keeps the
            // vessel just above the surface.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
            Lab3D.AddTCBoxA(labObj, "_YaoChi_C");
            labObj.isMenuEnable = true;
            labObj.labMenu = new LabMenu();
            {
                labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0);
                labObj.labMenu.iCount = 4;
                labObj.labMenu.strMenu = new string[4];
                // Every entry is set to 2 just below.
                labObj.labMenu.iMenuState = new [] { 0, 0, 0, 0 };
                {
                    labObj.labMenu.strMenu[0] = "添加盖子";
                    labObj.labMenu.iMenuState[0] = 2;
                    labObj.labMenu.strMenu[1] = "推进容器";
                    labObj.labMenu.iMenuState[1] = 2;
                    labObj.labMenu.strMenu[2] = "拖动容器";
                    labObj.labMenu.iMenuState[2] = 2;
                    labObj.labMenu.strMenu[3] = "下有支架";
                    labObj.labMenu.iMenuState[3] = 2;
                }
            }
            // Registration in the global list lets the Lab3D lookups, such as
            // FindLabObjectByGameObject and FindLabObjectByGuid, resolve this object.
            Lab3D.labObjs.Add(labObj);
        }
    }
    /// <summary>
    /// Relies on labObj from Awake, which Unity runs first; the radius table must be filled before
    /// CreatInitMesh builds the meshes from it.
    /// </summary>
    void Start() {
        gmeChild = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "GasColor");
        {
            // Five rows of height and radius pairs, with heights rising 0.001 at a time up to
            // 0.005.
            labObj.labRongQi.HRCount = 5;
            labObj.labRongQi.degStep = 6f;
            labObj.labRongQi.HRStep = new float[labObj.labRongQi.HRCount, 2];
        }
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
        {
            // Five rows of height and volume pairs; the last volume, 6.5, sets the capacity.
            labObj.labRongQi.HVCount = 5;
            labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        }
        labObj.labRongQi.HVStep[0, 0] = 0.002f;
        labObj.labRongQi.HVStep[0, 1] = 0.6f;
        labObj.labRongQi.HVStep[1, 0] = 0.003f;
        labObj.labRongQi.HVStep[1, 1] = 1.5f;
        labObj.labRongQi.HVStep[2, 0] = 0.0035f;
        labObj.labRongQi.HVStep[2, 1] = 2.7f;
        labObj.labRongQi.HVStep[3, 0] = 0.0042f;
        labObj.labRongQi.HVStep[3, 1] = 4.2f;
        labObj.labRongQi.HVStep[4, 0] = 0.0045f;
        labObj.labRongQi.HVStep[4, 1] = 6.5f;
        // The top volume is divided by one million, so 6.5 becomes a fMaxV of 0.0000065.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] / 1000000f;
        LabRongQi.initGasDX(labObj.chemContainer);
        // Resets the transform from the values captured in Awake: identity rotation first, then
        // the stored Euler angles.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody) {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update once here makes the contents and links drawn before the first real frame.
        Update();
    }
    void LateUpdate() {
        if ((PS.isPlaying == false)) {
            return;
        }
    }
    void Update() {
        // While an iTween is running the vessel leaves the Desktop layer, so neither the drag
        // branch nor the release branch below runs during an animation.
        if (((transform.GetComponent<iTween>() != null))) {
            gmeObjMain.layer = 0;
        }
        // Drag branch: mouseState 1 while the vessel is on the Desktop layer.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            LayerMask layer = (1 << LayerMask.NameToLayer("Tube"));
            LabObjectChem labObjHit = null;
            if (Physics.Raycast(ray, out RaycastHit hit, 100f, layer)) {
                // Only a hit that is one of the Lab3D.Players objects is handled; the break at the
                // end stops after the first match.
                foreach (var gme in Lab3D.Players) {
                    if (hit.transform != gme.transform) {
                        continue;
                    }
                    bool isCanAdd = false;
                    int a = 0;
                    while (a < CanAddYPByYC.Length) {
                        if ((hit.transform.gameObject.name.StartsWith(CanAddYPByYC[a]))) {
                            labObjHit = Lab3D.FindLabObjectByGameObject(hit.transform.gameObject) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                        a++;
                    }
                    // labObjHit is only read when isCanAdd is true, because of short-circuit
                    // evaluation; a sealed target (isMiFeng) cancels any pose as well.
                    if (!isCanAdd || labObjHit.chemContainer.isMiFeng) {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }
                    // Holding any solid selects a pour pose, with isDelYP set; otherwise only a
                    // fetch pose, with isAddYP set, is possible.
                    if (isHaveSolid()) {
                        if (hit.transform.gameObject.name.StartsWith("TongGuan")) {
                            // The pose is only taken when the target stands upright, with a z
                            // angle within 0.01 degrees.
                            if (Mathf.Abs(hit.transform.localEulerAngles.z) <= 0.01f) {
                                Vector3 hitScale = hit.transform.Find("TongGuan").localScale;
                                // Height comes from the child's x scale; for example, a scale of
                                // 1.026 gives a height of 2, which places the vessel 0.255 above
                                // the hit object's position and 0.06 to its right, tilted 15
                                // degrees.
                                float height = hitScale.x / 0.513f;
                                gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, height * 0.12f + 0.015f + hit.transform.position.y, 0f);
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = hit.transform.gameObject;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                        } else if (hit.transform.gameObject.name.StartsWith("ConnectTube")) {
                            if (Mathf.Abs(hit.transform.localEulerAngles.z) <= 0.01f) {
                                Vector3 hitScale = hit.transform.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39682)).localScale;
                                float height = hitScale.x / 0.513f;
                                gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, height * 0.12f + 0.015f + hit.transform.position.y, 0f);
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                                isDelYP = true;
                                isFirstChangePosition = true;
                                Lab3D.isMouseCtrlButton = true;
                                gmeRongQi = hit.transform.gameObject;
                                labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            }
                        } else {
                            // Setting mouseState to 0 releases the drag at once, so the release
                            // branch below starts the pour in the same frame.
                            Lab3D.mouseState = 0;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "top").transform.position;
                            gmeRongQi = hit.transform.gameObject;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;
                            // A tilted target (isQingDao), or a SiNieQi with z at most 90, gets a
                            // mirrored pose at 90 minus its tilt; others get their tilt plus 90.
                            if (labObjHit.labRongQi.isQingDao || (labObjHit.gmeObj.name.StartsWith("SiNieQi") && labObjHit.gmeObj.transform.localEulerAngles.z <= 90f)) {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 180, 90 - gmeRongQi.transform.localEulerAngles.z);
                            } else {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90);
                            }
                            isDelYP = true;
                            Lab3D.isMouseCtrlButton = true;
                        }
                    } else {
                        // A fetch pose is only taken at YinGuan or ConnectTube; other allowed
                        // names leave the vessel where it is.
                        if (hit.transform.gameObject.name.StartsWith("YinGuan")) {
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "top").transform.position;
                            gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 90);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = hit.transform.gameObject;
                        } else if (hit.transform.gameObject.name.StartsWith("ConnectTube")) {
                            Vector3 hitScale = hit.transform.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(39682)).localScale;
                            float height = hitScale.x / 0.513f;
                            gmeObjMain.transform.position = new Vector3(hit.transform.position.x + 0.06f, height * 0.12f + 0.015f + hit.transform.position.y, 0f);
                            gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 15);
                            isAddYP = true;
                            isFirstChangePosition = true;
                            Lab3D.isMouseCtrlButton = true;
                            gmeRongQi = hit.transform.gameObject;
                        }
                    }
                    break;
                }
            } else if (isFirstChangePosition) {
                isAddYP = false;
                isDelYP = false;
                gmeRongQi = null;
                isFirstChangePosition = false;
                Lab3D.isMouseCtrlButton = (false);
                Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
                transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPos.z));
                gmeObjMain.transform.position = new Vector3(transform.position.x, transform.position.y, 0.0f);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }
        // Release branch: runs once the mouse state returns to 0 while the vessel is still on the
        // Desktop layer.
        if ((gmeObjMain.layer == LayerMask.NameToLayer("Desktop")) && Lab3D.mouseState == 0) {
            if (isAddYP) {
                Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Stops 0.08 short of the target's centre along the line between them.
                iTween.MoveTo(gmeObjMain, (gmeRongQi.transform.position - toRongQi.normalized * 0.08f), 1f);
                StartCoroutine(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54422));
                isAddYP = false;
            }
            if (isDelYP) {
                // Appends every solid's current mass under keys that continue from j.
                for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
                    if ((labObj.chemContainer.yp[i].wutai == "固体")) {
                        YPname = labObj.chemContainer.yp[i].symbol;
                        oneYPZhiLiangInYC.Add(j, new KeyValuePair<string, float>(YPname, labObj.chemContainer.yp_zhiliang[(labObj.chemContainer.GetYPIndex(YPname))]));
                        j++;
                    }
                }
                // A TongGuan target gets a -40 degree tilt in x; any other target gets a move that
                // stops 0.085 times the vessel's x scale short.
                if ((gmeRongQi.name.StartsWith("TongGuan"))) {
                    iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                    StartCoroutine(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54436));
                } else {
                    Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - toRongQi.normalized * 0.085f * gmeObjMain.transform.localScale.x, 1f);
                    StartCoroutine(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54468));
                }
                isDelYP = false;
            }
        }
        // Per-frame transfer, scaled by Time.deltaTime so the rate does not depend on frame rate.
        if (PS.isPlaying && !isStopSend) {
            isFirstChangePosition = false;
            for (int i = 0; i < oneYPZhiLiangInYC.Count; i++) {
                if ((gmeRongQi.name.StartsWith("TongGuan"))) {
                    // For a TongGuan target, mass moves from this vessel to the target; for
                    // example, a 2 g entry at a deltaTime of 0.02 moves 0.04 g each frame.
                    labAddYPByYC.chemContainer.AddYP_By_g(oneYPZhiLiangInYC[i].Key, oneYPZhiLiangInYC[i].Value * Time.deltaTime);
                    labObj.chemContainer.AddYP_By_g(oneYPZhiLiangInYC[i].Key, -oneYPZhiLiangInYC[i].Value * Time.deltaTime);
                    sumZhiLiangYP(oneYPZhiLiangInYC);
                } else {
                    // For other targets, the target gains value times 0.975 times deltaTime times
                    // 2 (2 g at 0.02 gives 0.078 g a frame), and this vessel's contents are not
                    // reduced here.
                    labAddYPByYC.chemContainer.AddYP_By_g(oneYPZhiLiangInYC[i].Key, ((oneYPZhiLiangInYC[i].Value * 0.975f) * Time.deltaTime) * 2f);
                    LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);
                    // The GasColor child spins at 70 degrees per second, with its direction set by
                    // whether the target's z tilt is under 90.
                    if (gmeRongQi.transform.eulerAngles.z < 90f) {
                        gmeChild.transform.Rotate(new Vector3(70f, 0f, 0f) * Time.deltaTime);
                    } else {
                        gmeChild.transform.Rotate(new Vector3(-70f, 0f, 0f) * Time.deltaTime);
                    }
                }
            }
        }
        if ((Lab3D.isAlwaysShowShadow) || (gmeObjMain.layer == LayerMask.NameToLayer("Desktop"))) {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
         else {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);
        // Mass is the rigidbody mass, if any, plus all_zhi_liang times 0.001, minus all_fuli.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null) {
            labObj.mass = rigidbody.mass;
        }
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;
        foreach (var linkedBy in labObj.linkedBys) {
            LabObject linkedByLabObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // While dragging, objects still on the Desktop layer are left out of the total;
            // otherwise every object linked by this one adds its mass.
            if (Lab3D.mouseState != 1) {
                labObj.mass += linkedByLabObject.mass;
            } else {
                if ((linkedByLabObject.gmeObj.layer != LayerMask.NameToLayer("Desktop"))) {
                    labObj.mass += linkedByLabObject.mass;
                }
            }
        }
        // Link data is refreshed before and after the position is clamped, so that linked objects
        // read the final position.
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
    /// Sums the present masses of the snapshotted symbols and stores the total in
    /// remainYPZhiLiangInYC; with an empty snapshot, the stored value is left as it was.
    /// </summary>
    float sumZhiLiangYP(Dictionary<int, KeyValuePair<string, float>> oneYPZhiLiangInYC) {
        float sum = 0;
        for (int j = 0; j < oneYPZhiLiangInYC.Count; j++) {
            sum += labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(oneYPZhiLiangInYC[j].Key)];
            remainYPZhiLiangInYC = sum;
        }
        sum = 0;
        return (remainYPZhiLiangInYC);
    }
    /// <summary>
    /// Coroutine: after 1 s it backs the vessel off toward the target's "top" child and takes
    /// solids from the target, then after 0.5 s tilts the vessel to 13 degrees.
    /// </summary>
    IEnumerator GetYP() {
        yield return new WaitForSeconds(1f);
        Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "top").transform.position - toRongQi.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1f);
        LabObjectChem fromYaoCao = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
        float sumv = 0;
        // Total volume of the target's solids, used below to split a 3.3 g intake.
        for (int i = 0; i < fromYaoCao.chemContainer.yp.Count; i++) {
            if ((fromYaoCao.chemContainer.yp[i].wutai == "固体")) {
                sumv += fromYaoCao.chemContainer.yp_tiji[i];
            }
        }
        for (int i = 0; i < fromYaoCao.chemContainer.yp.Count; i++) {
            if ((fromYaoCao.chemContainer.yp[i].wutai == "固体")) {
                YPname = fromYaoCao.chemContainer.yp[i].symbol;
                // Each solid is capped at 3.3 times its share of the solid volume; for volumes 1
                // and 3 the caps are 0.825 and 2.475, so a 0.5 g entry in the first moves whole
                // and larger ones move only the cap.
                if ((fromYaoCao.chemContainer.yp_zhiliang[i] <= ((3.3f * fromYaoCao.chemContainer.yp_tiji[i]) / sumv))) {
                    labObj.chemContainer.AddYP_By_g(YPname, fromYaoCao.chemContainer.yp_zhiliang[i]);
                    fromYaoCao.chemContainer.AddYP_By_g(YPname, -fromYaoCao.chemContainer.yp_zhiliang[i]);
                } else {
                    labObj.chemContainer.AddYP_By_g(YPname, ((3.3f * fromYaoCao.chemContainer.yp_tiji[i]) / sumv));
                    fromYaoCao.chemContainer.AddYP_By_g(YPname, ((-3.3f * fromYaoCao.chemContainer.yp_tiji[i]) / sumv));
                }
                LabRongQi.UpdateChemContainer(fromYaoCao.chemContainer, 0);
            }
        }
        yield return new WaitForSeconds(0.5f);
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13f), 0.5f);
    }
    /// <summary>
    /// Coroutine: after 1 s it plays the particles tinted like the YPname solid, the last one
    /// snapshotted; after 0.5 s it empties this vessel and the snapshot, backs away, then levels
    /// the vessel and the GasColor child.
    /// </summary>
    IEnumerator DelYP() {
        yield return new WaitForSeconds(1f);
        PS.Play();
        isStopSend = false;
        // GetYPIndex returns -1 for an absent symbol; in that case the particles keep their
        // previous colour.
        if (labObj.chemContainer.GetYPIndex(YPname) != -1) {
            ChemYP chemYPbyYC = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(chemYPbyYC.color_R, chemYPbyYC.color_G, chemYPbyYC.color_B, chemYPbyYC.color_A);
        }
        PS.startSize = 0.0001f;
        yield return new WaitForSeconds(0.5f);
        PS.Stop();
        PS.Clear();
        labObj.chemContainer.ClearYP();
        oneYPZhiLiangInYC.Clear();
        j = 0;
        Vector3 toRongQi = gmeRongQi.transform.position - gmeObjMain.transform.position;
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "top").transform.position - toRongQi.normalized * 0.08f * gmeObjMain.transform.localScale.x, 1f);
        yield return new WaitForSeconds(0.8f);
        iTween.RotateTo(gmeObjMain, new Vector3(0f, 0f, 0f), 0.5f);
        iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
    }
    /// <summary>
    /// Coroutine: plays the tinted particles for 1 s, refreshes the target container, levels the
    /// vessel, and empties itself only if at most 0.02 g of the poured solids remained.
    /// </summary>
    IEnumerator DelYPToShaoBei() {
        PS.Play();
        isStopSend = false;
        if (labObj.chemContainer.GetYPIndex(YPname) != -1) {
            ChemYP chemYPIn = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
            PS.startColor = new Color(chemYPIn.color_R, chemYPIn.color_G, chemYPIn.color_B, chemYPIn.color_A);
        }
        yield return new WaitForSeconds(1f);
        PS.Stop();
        PS.Clear();
        LabRongQi.UpdateChemContainer(labAddYPByYC.chemContainer, 0);
        iTween.RotateTo(gmeObjMain, Vector3.zero, 1f);
        if (remainYPZhiLiangInYC <= 0.02f) {
            labObj.chemContainer.ClearYP();
        }
        oneYPZhiLiangInYC.Clear();
        j = 0;
    }
    /// <summary>
    /// True as soon as any yp entry has the solid marker; false for an empty container.
    /// </summary>
    bool isHaveSolid() {
        bool hasSolid = false;
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++) {
            hasSolid = false;
            if ((labObj.chemContainer.yp[i].wutai == "固体")) {
                hasSolid = true;
                break;
            }
        }
        return (hasSolid);
    }
    /// <summary>
    /// Removes particles that fall outside the target: for a tilted target, particles in no
    /// container; otherwise those below the target's first HRStep height in its local space.
    /// </summary>
    void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj) {
        ParticleSystem.Particle[] _particleArray;
        int n;
        float x;
        float y;
        float z;
        LabObjectChem fenMoLabObjByYaoCao;
        fenMoLabObjByYaoCao = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        Vector3 localPos;
        localPos = fenMoLabObjByYaoCao.gmeObj.transform.InverseTransformPoint(ps.transform.position);
        _particleArray = new ParticleSystem.Particle[ps.particleCount];
        n = ps.GetParticles(_particleArray);
        for (int count = 0; count < n; count++) {
            localPos = fenMoLabObjByYaoCao.gmeObj.transform.InverseTransformPoint(_particleArray[count].position);
            x = localPos.x;
            y = localPos.y;
            z = localPos.z;
            if (fenMoLabObjByYaoCao.labRongQi.isQingDao) {
                if ((LabRongQi.WorldPositionInWitchRongQi(_particleArray[count].position, out float h)) == null) {
                    // Particles are removed by moving them far away and setting their remaining
                    // lifetime to zero, then written back with SetParticles.
                    _particleArray[count].position = new Vector3(0f, 0f, 10000f);
                    _particleArray[count].remainingLifetime = 0f;
                }
            } else {
                if ((y < fenMoLabObjByYaoCao.labRongQi.HRStep[0, 0])) {
                    _particleArray[count].position = new Vector3(0f, 0f, 1000f);
                    _particleArray[count].remainingLifetime = 0f;
                }
            }
        }
        ps.SetParticles(_particleArray, n);
    }
    public void UpdateLinkByPropertys() { }
    public void UpdateLinkToPropertys() {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys) {
            // Publishes the current position to each link this object offers, so that objects
            // linked to it can follow.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink() {
        // Skipped while the vessel is being dragged, so the mouse, not the link, decides its
        // position.
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desktop") && Lab3D.mouseState == 1) {
            return;
        }
        foreach (var linkedTo in labObj.linkedTos) {
            if (linkedTo.linkType != "Rotate") {
                // A non-Rotate link snaps the position to the linked point plus an offset; with
                // several such links, the last one wins.
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A Rotate link only copies the z coordinate of the linked object, and only when this
            // object is on the Desktop layer or has exactly one link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Desktop") || labObj.linkedTos.Count == 1) {
                GameObject linkedToGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedToGmeObj.transform.position.z);
            }
        }
    }
}
