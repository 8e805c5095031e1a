/*
 * Drives a draggable lab object in the Lab3D scene that scoops a solid out of one container and
 * tips it into another. Awake registers a LabObjectChem record with placement limits and a
 * four-entry menu, and Start gives the object its own small container shape and capacity. Each
 * Update, while the object is dragged over a Player on the "YaoChi" layer whose name starts with a
 * CanAddYPByYC prefix, it snaps into a pose at that target and sets isAddYP or isDelYP. On mouse
 * release those flags start GetYP, DelYP or DelYPToShaoBei. While the particle system plays,
 * Update moves substance from this container into labAddYPByYC frame by frame, and every frame it
 * redraws the contents, recomputes mass and re-applies links.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_062_YaoChi_3g : MonoBehaviour {

    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    private GameObject gmeBody;

    public ParticleSystem PS;
    /// <summary>
    /// Symbol of the held substance, set in GetYP from the source container's first solid; DelYP
    /// and the pouring code in Update look it up by this symbol.
    /// </summary>
    private string YPname;
    /// <summary>
    /// Mass of YPname read from this container on the first playing frame; 0 means not yet read,
    /// and both pouring coroutines reset it to 0.
    /// </summary>
    private float YPZhiLiangInYC;
    /// <summary>
    /// Pending actions set while dragging and consumed once on release: isAddYP starts GetYP,
    /// isDelYP starts DelYP or DelYPToShaoBei.
    /// </summary>
    private bool isAddYP, isDelYP;
    private GameObject gmeRongQi;
    /// <summary>
    /// Record that receives poured substance; it is set only in the branches taken while this
    /// object holds a solid.
    /// </summary>
    private LabObjectChem labAddYPByYC;
    private GameObject gmeLiquidMesh, gmeGasMesh, gmeSolidMesh, gmeSolidMeshFenMo;
    /// <summary>
    /// Filled in Awake from children "Dry_JS6Hwp0" to "Dry_JS6Hwp9" and passed to DrawAll.
    /// </summary>
    private GameObject[] gmeSolidMeshKeLi = new GameObject[10];
    /// <summary>
    /// True after the object snaps to a target, so that a later ray miss undoes the snap exactly
    /// once.
    /// </summary>
    private bool isFirstChangePosition;
    /// <summary>
    /// Name prefixes of objects this one reacts to; indexes 0 and 6 get the level-target handling,
    /// 5 is the only source when empty, and 1 changes the tilt.
    /// </summary>
    private string[] CanAddYPByYC = new string[7];
    private GameObject gmeChild;
    private GameObject Controller_right, Controller_left;
    /// <summary>
    /// Running total of the capped transfer in Update; it stops the pour at 3.
    /// </summary>
    private float fAdded;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        gmeObjMain = gameObject;
        // The post-incremented counter gives every instance a distinct name, which is also copied
        // into labObj.name.
        gmeObjMain.name = "chm_chu_062_YaoChi_3g_" + Lab3D.ObjNameNO++;
        CanAddYPByYC[0] = "yaochi60";
        CanAddYPByYC[1] = "CanAddYP_1";
        CanAddYPByYC[2] = "CanAddYP_2";
        CanAddYPByYC[3] = "CanAddYP_3";
        CanAddYPByYC[4] = "CanAddYP_4";
        CanAddYPByYC[5] = "CanAddYP_5";
        CanAddYPByYC[6] = "CanAddYP_6";
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Circle_cGzHWm");
        // Keeps the particle system silent until a pouring coroutine calls Play, because Update
        // treats a playing system as a pour in progress.
        PS.Stop();
        gmeLiquidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Wet_PnvxOo");
        gmeGasMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Gas_LkYPfH");
        gmeSolidMesh = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dry_4Y5b4q");
        gmeSolidMeshFenMo = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dry_536EXk");
        for (int i = 0; i < 10; i++)
            gmeSolidMeshKeLi[i] = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Dry_JS6Hwp" + i);

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;
        labObj.prefabName = "chm_chu_062_YaoChi_3g";
        labObj.type = "chm_chu_062_YaoChi_3g";
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = 0f;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The lower bound sits 0.006 above the desktop minimum; the other bounds are the desktop
        // limits.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.006f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        Lab3D.AddTCBoxA(labObj, "chm_chu_062_YaoChi_3g");

        // Four menu entries, each with state 2.
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 4;
        labObj.labMenu.strMenu = new string[4];
        labObj.labMenu.iMenuState = new int[4];
        labObj.labMenu.strMenu[0] = " 图谱";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = " 燃烧";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = " 移液";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu[3] = " 称量";
        labObj.labMenu.iMenuState[3] = 2;
        // Registration lets Lab3D lookups by game object or guid find this record.
        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
        gmeChild = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "PlastiCover");

        // Five HRStep pairs describe the shape passed to CreatInitMesh; HRStep[0, 0] is also the
        // lowest local y that FenMoXiuZhengInRongQi lets powder particles keep.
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

        labObj.labRongQi.HVCount = 5;
        labObj.labRongQi.HVStep = new float[labObj.labRongQi.HVCount, 2];
        {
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
        }
        // Capacity comes from the last HVStep row: 6.5 * 1e-06 = 6.5e-06.
        labObj.chemContainer.fMaxV = labObj.labRongQi.HVStep[labObj.labRongQi.HVCount - 1, 1] * 1e-06f;
        LabRongQi.initGasDX(labObj.chemContainer);

        // Re-applies the pose captured in Awake before positions and velocities are fixed.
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
        // Runs one Update at once so meshes, mass and links are correct before the first frame.
        this.Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        if (PS.isPlaying)
        { }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Update()
    {
        Ray ray;
        RaycastHit hit;
        LayerMask layerMask;
        // A running tween moves the object to layer 0, so the drag handling below and the drag
        // check in UpdateTransFormForLink are skipped while it animates.
        if (this.transform.GetComponent<iTween>() != null)
        {
            gmeObjMain.layer = 0;
        }
        if (gmeObjMain.layer == LayerMask.NameToLayer("ZhuangZhi") && Lab3D.mouseState == 1)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // In VR, when the button was not just pressed and this object is the one in use, the
            // ray comes from the controller instead of the mouse.
            if (CameraMain_S.IsVR && !Input.GetMouseButtonDown(0) && ShowLine.UseObj == this.gameObject)
            {
                ray = new Ray(ShowLine.VRcontroller_obj.transform.position, ShowLine.VRcontroller_dir);
            }
            // Only colliders on the "YaoChi" layer within 100 units are hit.
            layerMask = 1 << LayerMask.NameToLayer("YaoChi");
            LabObjectChem labRongQi = null;

            if (Physics.Raycast(ray, out hit, 100, layerMask))
            {
                // Only a hit that is one of Lab3D.Players is handled, and the break at the end of
                // the body stops after the first match.
                foreach (GameObject Player in Lab3D.Players)
                {
                    if (hit.transform != Player.transform)
                        continue;

                    bool isCanAdd = false;
                    for (int j = 0; j < CanAddYPByYC.Length; j++)
                    {
                        if (hit.transform.gameObject.name.StartsWith(CanAddYPByYC[j]))
                        {
                            labRongQi = Lab3D.FindLabObjectByGameObject(hit.transform.gameObject) as LabObjectChem;
                            isCanAdd = true;
                            break;
                        }
                    }

                    // labRongQi stays null when no prefix matched; the short-circuit on isCanAdd
                    // keeps it from being dereferenced. A sealed (isMiFeng) target also cancels
                    // any pending action.
                    if (!isCanAdd || labRongQi.chemContainer.isMiFeng)
                    {
                        isAddYP = false;
                        isDelYP = false;
                        gmeRongQi = null;
                        break;
                    }

                    // Holding a solid means the object can only unload into the target.
                    if (isHaveSolid())
                    {
                        if (hit.transform.gameObject.name.StartsWith("yaochi60") || hit.transform.gameObject.name.StartsWith(CanAddYPByYC[6]))
                        {
                            Vector3 mXuanZhuan = hit.transform.localEulerAngles;
                            // Level targets are used only when their local z angle is within 0.01
                            // of zero.
                            if (Math.Abs(mXuanZhuan.z) <= 0.01f)
                            {
                                Vector3 start;
                                if (hit.transform.gameObject.name.StartsWith("yaochi60"))
                                {
                                    Vector3 scale = hit.transform.Find("yaochi60").localScale;
                                    // The height follows the child's scale: with scale.x 0.513,
                                    // fScale is 1 and the object sits 0.12 + 0.025 = 0.145 above
                                    // the target and 0.06 to its right.
                                    float fScale = scale.x / 0.513f;
                                    start = new Vector3(hit.transform.position.x + 0.06f, fScale * 0.12f + 0.025f + hit.transform.position.y, 0);
                                }
                                else
                                {
                                    start = new Vector3(hit.transform.position.x + 0.06f, hit.transform.position.y + 0.05f, 0);
                                }
                                gmeObjMain.transform.position = start;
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
                            // Setting mouseState to 0 ends the drag, so the release block below
                            // runs in this same Update and starts DelYPToShaoBei at once.
                            Lab3D.mouseState = 0;
                            gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "PipeCleaner").transform.position;
                            gmeRongQi = hit.transform.gameObject;
                            labAddYPByYC = Lab3D.FindLabObjectByGameObject(gmeRongQi) as LabObjectChem;
                            isFirstChangePosition = true;

                            // For an upright target (z = 0) this branch gives angles (0, 180, 90)
                            // and the other gives (0, 0, 90), so the two tilt toward opposite
                            // sides.
                            if (labRongQi.labRongQi.isQingDao || (labRongQi.gmeObj.name.StartsWith(CanAddYPByYC[1]) && labRongQi.gmeObj.transform.localEulerAngles.z <= 90f))
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 180f, 90f - gmeRongQi.transform.localEulerAngles.z);
                            }
                            else
                            {
                                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, gmeRongQi.transform.localEulerAngles.z + 90f);
                            }
                            isDelYP = true;
                            Lab3D.isMouseCtrlButton = true;
                        }
                    }
                    else if (hit.transform.gameObject.name.StartsWith(CanAddYPByYC[5]))
                    {
                        gmeObjMain.transform.position = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "PipeCleaner").transform.position;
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

                // Keeping the current screen depth holds the object at the same distance from the
                // camera while it follows the mouse.
                Vector3 screenPoint = Camera.main.WorldToScreenPoint(this.transform.position);
                this.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));
                gmeObjMain.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, 0);
                gmeObjMain.transform.localEulerAngles = new Vector3(0, 0, 0);
            }
        }

        // mouseState 0 means released; each pending flag is cleared after use so its coroutine
        // starts only once.
        if (Lab3D.mouseState == 0)
        {
            if (isAddYP)
            {
                Vector3 position = gmeRongQi.transform.position - gmeObjMain.transform.position;
                // Moves along the line toward the target and stops 0.08 short of its position.
                iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - position.normalized * 0.08f, 1f);
                StartCoroutine("GetYP");
                isAddYP = false;
            }
            if (isDelYP)
            {
                if (gmeRongQi.name.StartsWith("yaochi60") || gmeRongQi.name.StartsWith(CanAddYPByYC[6]))
                {
                    // Tips the object to x = -40, keeping y and z; DelYP waits 1 s for this turn
                    // before emitting.
                    iTween.RotateTo(gmeObjMain, new Vector3(-40f, gmeObjMain.transform.localEulerAngles.y, gmeObjMain.transform.localEulerAngles.z), 1f);
                    StartCoroutine("DelYP");
                }
                else
                {
                    Vector3 poisition = gmeRongQi.transform.position - gmeObjMain.transform.position;
                    // The stand-off scales with the object's size: at localScale.x 1 it stops
                    // 0.085 short of the target.
                    iTween.MoveTo(gmeObjMain, gmeRongQi.transform.position - (poisition.normalized * 0.085f) * gmeObjMain.transform.localScale.x, 1f);
                    StartCoroutine("DelYPToShaoBei");
                }
                isDelYP = false;
            }
        }

        // A playing particle system marks a pour in progress; it also clears isFirstChangePosition
        // so a ray miss no longer moves the object.
        if (PS.isPlaying)
        {
            isFirstChangePosition = false;
            // The held mass is read once, on the first playing frame, and reused as the rate base
            // until a coroutine resets it.
            if (YPZhiLiangInYC == 0 && labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                YPZhiLiangInYC = labObj.chemContainer.yp_zhiliang[labObj.chemContainer.GetYPIndex(YPname)];
            }
            if (labObj.chemContainer.GetYPIndex(YPname) != -1)
            {
                // Own stock drops by deltaTime * 0.01 * mass / midu per frame; at deltaTime 0.02
                // and mass 3 that is 0.0006 / midu.
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(YPname)] -= Time.deltaTime * 0.01f * YPZhiLiangInYC / labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)].midu;
                LabRongQi.UpdateChemContainer(labObj.chemContainer, 0);
            }

            // Level targets get a capped transfer of 3 per second: at deltaTime 0.02 each frame
            // adds 0.06, and if fAdded is 2.97 the last frame adds only 0.03 so the total is
            // exactly 3 before the system stops.
            if (gmeRongQi.name.StartsWith("yaochi60") || gmeRongQi.name.StartsWith(CanAddYPByYC[6]))
            {
                float dt = 3.0f * Time.deltaTime;
                if (fAdded + dt >= 3.0f)
                {
                    dt = 3.0f - fAdded;
                    fAdded = 0;
                    PS.Stop();
                    PS.Clear();
                }
                // fAdded is also reset to 0 by DelYP and DelYPToShaoBei before the next pour.
                fAdded += 3.0f * Time.deltaTime;
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, dt);
            }
            else
            {
                // Other targets get an uncapped rate of twice the read mass per second: mass 3 at
                // deltaTime 0.02 adds 0.12 per frame.
                labAddYPByYC.chemContainer.AddYP_By_g(YPname, YPZhiLiangInYC * Time.deltaTime * 2f);

                // The "PlastiCover" child turns at 70 degrees per second, in a direction set by
                // the target's world z angle; DelYP turns it back to zero.
                Vector3 mXuanZhuan = gmeRongQi.transform.eulerAngles;
                if (mXuanZhuan.z < 90f)
                    gmeChild.transform.Rotate(new Vector3(70f, 0, 0) * Time.deltaTime);
                else
                    gmeChild.transform.Rotate(new Vector3(-70f, 0, 0) * Time.deltaTime);
            }
        }

        // Shadows are on while the object is being dragged on the "ZhuangZhi" layer or when the
        // scene forces them.
        if (Lab3D.isAlwaysShowShadow || gmeObjMain.layer == LayerMask.NameToLayer("ZhuangZhi"))
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else
        {
            gmeBody.GetComponent<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

        // Redraws liquid, gas and solid meshes from the container contents, then DealYiChu
        // processes the record.
        labObj.labRongQi.DrawAll(labObj, ref gmeLiquidMesh, ref gmeGasMesh, ref gmeSolidMeshFenMo, ref gmeSolidMeshKeLi);
        labObj.labRongQi.DealYiChu(labObj);

        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        // Mass is the rigidbody mass (0 without one) plus 0.001 times the contents' all_zhi_liang,
        // minus all_fuli.
        labObj.mass += labObj.chemContainer.all_zhi_liang * 0.001f - labObj.chemContainer.all_fuli;

        // Objects linked to this one add their mass, except one that is currently being dragged.
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject labObjTmp = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState != 1 || labObjTmp.gmeObj.layer != LayerMask.NameToLayer("ZhuangZhi"))
            {
                labObj.mass += labObjTmp.mass;
            }
        }

        // Link properties are refreshed before and after the position fix so objects linked to
        // this one read the corrected position.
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
    IEnumerator GetYP()
    {
        // Waits for the 1 s MoveTo toward the source to finish.
        yield return new WaitForSeconds(1f);

        // Lifts the object to 0.07 above the source's "PipeCleaner" child, keeping its own x.
        iTween.MoveTo(gmeObjMain, new Vector3(this.transform.position.x, gmeRongQi.transform.Find("PipeCleaner").position.y + 0.07f, 0f), 1f);
        LabObjectChem labRongQi = Lab3D.FindLabObjectByGameObject(gmeRongQi.gameObject) as LabObjectChem;

        bool isGot = false;
        // Only the first solid entry is considered; the break runs after it whether or not
        // anything was taken.
        for (int i = 0; i < labRongQi.chemContainer.yp.Count; i++)
        {
            if (labRongQi.chemContainer.yp[i].wutai != "s")
                continue;

            // A solid with at least 1 g yields 3 g: 3 g are added here and 3 / fenziliang mol
            // removed from the source, e.g. 0.03 mol when fenziliang is 100.
            if (labRongQi.chemContainer.yp_zhiliang[i] >= 1f)
            {
                YPname = labRongQi.chemContainer.yp[i].symbol;
                isGot = true;
                labObj.chemContainer.AddYP_By_g(YPname, 3f);
                labRongQi.chemContainer.yp_mol[i] -= 3f / labRongQi.chemContainer.yp[i].fenziliang;
                LabRongQi.UpdateChemContainer(labRongQi.chemContainer, 0);
            }
            break;
        }
        yield return new WaitForSeconds(0.5f);

        // Levels the object to a 13 degree tilt as it lifts away.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 13), 0.5f);
        yield return new WaitForSeconds(0.5f);

        // Clearing and re-adding leaves exactly 3 g of that one substance in this container.
        if (isGot)
        {
            labObj.chemContainer.ClearYP();
            labObj.chemContainer.AddYP_By_g(YPname, 3f);
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelYP()
    {
        // Waits for the 1 s tilt started in Update.
        yield return new WaitForSeconds(1f);

        PS.Play();
        // Expects YPname to be in this container; its colour tints the particles.
        ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
        PS.startSize = 0.0001f;
        // Emission lasts 0.5 s, and Update performs the capped transfer during this time.
        yield return new WaitForSeconds(0.5f);

        PS.Stop();
        PS.Clear();
        fAdded = 0;
        // Whatever is left in this container is discarded once the pour ends.
        labObj.chemContainer.ClearYP();
        YPZhiLiangInYC = 0;
        Vector3 position = gmeRongQi.transform.position - gmeObjMain.transform.position;
        // Backs away toward the target's "PipeCleaner" child, 0.08 times the object's scale short
        // of it.
        iTween.MoveTo(gmeObjMain, Lab3D.GetChildGameObjectStartsWith(gmeRongQi, "PipeCleaner").transform.position - (position.normalized * 0.08f * gmeObjMain.transform.localScale.x), 1f);
        yield return new WaitForSeconds(0.8f);

        // Both the object and its child return to zero rotation.
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 0.5f);
        iTween.RotateTo(gmeChild, Vector3.zero, 0.5f);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    IEnumerator DelYPToShaoBei()
    {
        // Starts at once because Update has already snapped the object to the target's
        // "PipeCleaner" child; the 1 s MoveTo runs alongside.
        PS.Play();
        ChemYP yp = labObj.chemContainer.yp[labObj.chemContainer.GetYPIndex(YPname)];
        PS.startColor = new Color(yp.color_R, yp.color_G, yp.color_B, yp.color_A);
        // For this second Update adds to the target at the uncapped rate.
        yield return new WaitForSeconds(1f);

        PS.Stop();
        PS.Clear();
        fAdded = 0;
        YPZhiLiangInYC = 0;
        iTween.RotateTo(gmeObjMain, new Vector3(0, 0, 0), 1f);
        // The container is emptied after the object starts turning upright.
        labObj.chemContainer.ClearYP();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool isHaveSolid()
    {
        bool isHaveSolid;
        // Returns true at the first entry whose wutai is "s"; an empty container gives false.
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "s")
            {
                isHaveSolid = true;
                return isHaveSolid;
            }
        }
        isHaveSolid = false;
        return isHaveSolid;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void FenMoXiuZhengInRongQi(ParticleSystem ps, GameObject otherGmeObj)
    {
        // This local labObj is the other object's record and hides the field of the same name
        // inside this method.
        LabObjectChem labObj = Lab3D.FindLabObjectByGameObject(otherGmeObj) as LabObjectChem;
        // The buffer is sized to the current count. Only the count of particles returned is
        // written back.
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
        int count = ps.GetParticles(particles);
        for (int i = 0; i < count; i++)
        {
            // Each particle's height is taken in the other object's local frame.
            float localY = labObj.gmeObj.transform.InverseTransformPoint(particles[i].position).y;

            // When that container's isQingDao is set, particles inside any container are kept and
            // all others are removed.
            if (labObj.labRongQi.isQingDao)
            {
                float fWaterDistance;
                if (LabRongQi.WorldPositionInWitchRongQi(particles[i].position, out fWaterDistance) != null)
                {
                    continue;
                }
                // Removal means moving the particle far away and zeroing its lifetime, so it
                // vanishes this frame.
                particles[i].position = new Vector3(0, 0, 10000);
                particles[i].remainingLifetime = 0;
                continue;
            }

            // Otherwise particles below the lowest HRStep height are removed.
            if (localY < labObj.labRongQi.HRStep[0, 0])
            {
                particles[i].position = new Vector3(0, 0, 1000);
                particles[i].remainingLifetime = 0;
            }
        }
        // Writes back only the count returned by GetParticles.
        ps.SetParticles(particles, count);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Copies the current position into every link-to property so linked objects follow this
        // one.
        foreach (var a in labObj.linkToPropertys)
        {
            a.position = labObj.gmeObj.transform.position;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Links are not applied while the object is being dragged.
        if (gmeObjMain.layer == LayerMask.NameToLayer("ZhuangZhi") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo a in labObj.linkedTos)
        {
            GameObject lab;
            // Links other than "position" place the object at the linked property's position plus
            // the stored offset.
            if (a.linkType != "position")
            {
                Vector3 position = a.linkByProperty.position + a.relativePosition;
                labObj.gmeObj.transform.position = position;
                labObj.gmeObj.transform.position = position;
                continue;
            }
            // "position" links apply only while on the "ZhuangZhi" layer or when there is exactly
            // one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ZhuangZhi") && labObj.linkedTos.Count != 1) continue;

            // Links whose guid no longer finds an object are skipped.
            if (Lab3D.FindLabObjectByGuid(a.guid) == null)
            {
                continue;
            }
            lab = Lab3D.FindLabObjectByGuid(a.guid).gmeObj;
            // Only the z coordinate is taken from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, lab.transform.position.z);
        }
    }
}
