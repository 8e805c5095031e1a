/*
 * Drives one burnable strip object in the lab scene, which registers a LabObjectChem with the
 * shared Lab3D lists when it wakes and loads its reagent and effects in Start. Each Update runs a
 * fixed sequence: it scales the strip to the remaining MgChangHouBoXY amount, finds the container
 * around the burning tip, and reads that container's O2 and Cl2 fractions. It then decides whether
 * burning starts, continues or stops, and ramps the flare and spark particles in or out. It
 * finishes by syncing links and position limits. The detached particle root gmePS and the two
 * smoke systems registered in Lab3D.psWorlds are released in OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class _RS_MeiTiao_S : MonoBehaviour {


    Mesh mesh;



    public GameObject gmeMeiTiao;


    public GameObject gmePS;
    public GameObject gmeIn;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeSmoke_Mg_O2;
    public GameObject gmeSmoke_Mg_Cl2;
    public GameObject gmePointLight;

    public GameObject gmeCanBeFired;
    public GameObject gmeCollider;



    ParticleSystem psFlare;
    ParticleSystem psSparks;
    ParticleSystem psSmoke_Mg_O2;
    ParticleSystem psSmoke_Mg_Cl2;
    public ParticleSystem psSmoke_Smoke;

    LabObjectChem labObj;


    /// <summary>
    /// Burning state held by this script: 0 means not burning and 3 means burning; it is copied
    /// into chemContainer.iHeatingType every frame.
    /// </summary>
    int iHeatingType_Mg = 0;

    /// <summary>
    /// Ramp flags for the effects block; when both are set, the stop ramp takes priority.
    /// </summary>
    bool isPSStoping = false;
    bool isPSStarting = false;

    void Awake() {
        // The shared counter is read and then incremented, so with ObjNameNO at 5 the name becomes
        // "Object5", the counter becomes 6, and showName below uses 6 - 1 = 5.
        gameObject.name = "Object" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = gameObject;

        labObj.name = gameObject.name;
        labObj.showName = "试剂瓶" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = "";

        labObj.prefabName = "_LorneZa/Prefab/_RS_MeiTiao_S";
        labObj.isFreeObject = true;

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

        // Confines the object to the desktop bounds, with a 5 mm lift on the minimum height;
        // Update lowers this minimum as the strip shortens.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        // The angle limits take the spawn orientation as their minimum.
        labObj.limitMinEulerAngles = transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, LabMeiTiaoS.meiTiaoSChangHouBoXY);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);

        // Three menu entries, each starting in state 2; the array lengths must match iCount.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;

        labObj.labMenu.strMenu[0] = "燃烧";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "油渍";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "菌落";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = "";
        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.labObjs.Add(labObj);

    }
    // Use this for initialization
    void Start() {

        // Detaches the particle root so it does not inherit this object's rotation or scale;
        // Update moves it to the tip by hand every frame, and OnDestroy destroys it explicitly.
        gmePS.transform.SetParent(null);

        Material m = (Material)Resources.Load("_LorneZa/Material/_RS_Mat_MeiTiao_S", typeof(Material));
        // Changes the render queue on the material returned by Resources.Load.
        m.renderQueue = 2010;

        // Rebuilds the transform from the values saved in Awake, applying the saved Euler angles
        // as a rotation from identity.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        iHeatingType_Mg = 0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;

        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        // Starts with 0.05 mol of strip reagent; every scale factor in Update is measured against
        // this full amount.
        labObj.chemContainer.AddYP(LabMeiTiaoS.MgChangHouBoXY, 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(LabMeiTiaoS.MgChangHouBoXY)] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
        psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();

        // The Cl2 smoke is not stopped here, unlike the other three systems.
        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Mg_O2.Stop();

        gmePointLight.GetComponent<Light>().enabled = false;

        // Registered in a shared list so other lab code can reach them; OnDestroy removes these
        // same two entries.
        Lab3D.psWorlds.Add(psSmoke_Mg_O2);
        Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);

    }

    void LateUpdate() {

        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);

    }

    void Update() {

        float mg_mol;

        LabObjectChem parentLab;

        string pLabName;
        float parentLiquidH;

        float o2Rate;
        float cl2Rate;
        float o2_mol;
        float cl2_mol;
        int ypIndex;

        //物理区
        {
            gmePS.transform.position = transform.position;

            // Reads the remaining amount, which drives the visual length below.
            mg_mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(LabMeiTiaoS.MgChangHouBoXY)];

            // Length ratio example: with 0.025 mol left, the Y scale is 0.5, and gmeIn sits at
            // 0.0735 - 0.03675 = 0.03675, which is where the shortened end now lies.
            gmeMeiTiao.transform.localScale = new Vector3(1, mg_mol / 0.05f, 1);
            gmeCollider.transform.localScale = new Vector3(1, mg_mol / 0.05f, 1);

            gmeIn.transform.localPosition = new Vector3(0, 0.0735f - 0.0735f * mg_mol / 0.05f, 0);
            // Lowers the minimum height by the same offset as gmeIn, so the shortened strip can
            // rest as low as the full-length one could.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * mg_mol / 0.05f), Lab3D.labScene.desktopMin.z);

            // This assignment supersedes the one at the top of the block, so effects and the
            // container test use the burning end, not the object pivot.
            gmePS.transform.position = gmeIn.transform.position;

            gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;
        }

        //液面检测区
        {
            parentLab = null;
            pLabName = labObj.parentName;

            // Tests the burning end, not the object origin; the out value tells whether that point
            // is above the liquid.
            parentLab = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out parentLiquidH);

            if (parentLab != null) {
                labObj.parentName = parentLab.name;
                labObj.chemContainer.parentLabObj = parentLab;

                // A positive height means the point is above the parent's liquid surface; zero or
                // less counts as submerged.
                if (parentLiquidH > 0) {
                    labObj.chemContainer.isInParentLiquid = false;
                } else {
                    labObj.chemContainer.isInParentLiquid = true;
                }
            } else {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }

            // Flags reaction recalculation only when the containing object changes, including
            // entering or leaving any container.
            if (pLabName != labObj.parentName) {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }
        }

        //气体比例
        {
            o2Rate = 0;
            cl2Rate = 0;

            if (parentLab != null) {
                o2_mol = 0;
                cl2_mol = 0;

                ypIndex = parentLab.chemContainer.GetYPIndex(LabMeiTiaoS.O2);
                if (ypIndex != -1) {
                    o2_mol = parentLab.chemContainer.yp_mol[ypIndex];
                }

                ypIndex = parentLab.chemContainer.GetYPIndex(LabMeiTiaoS.Cl2);
                if (ypIndex != -1) {
                    cl2_mol = parentLab.chemContainer.yp_mol[ypIndex];
                }

                // Guards against dividing by an empty gas total; both fractions then stay 0, so
                // nothing burns in an empty container.
                if (parentLab.chemContainer.all_qiti_mol < 1e-10) {
                    o2Rate = 0;
                    cl2Rate = 0;
                } else {
                    o2Rate = o2_mol / parentLab.chemContainer.all_qiti_mol;
                    cl2Rate = cl2_mol / parentLab.chemContainer.all_qiti_mol;
                }
            } else {
                // With no surrounding container, the strip is treated as being in open air at 21%
                // O2.
                o2Rate = 0.21f;
                cl2Rate = 0;
            }

            // Submerged: there is no gas, and the temperature moves a tenth of the way to the
            // liquid's each frame (e.g. 310 with liquid at 20 drops to 281), or toward 20 when
            // there is no parent.
            if (labObj.chemContainer.isInParentLiquid) {
                o2Rate = 0;
                cl2Rate = 0;

                if (parentLab != null) {
                    labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - parentLab.chemContainer.wendu) / 10f;
                } else {
                    labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
                }
            }
        }

        //燃烧区
        {
            // Ignition needs more than 10% O2 or more than 10% Cl2, reagent left, and a
            // temperature above 300; if the gas passes but the other checks fail, the state is
            // left as it was.
            if (o2Rate > 0.1f || cl2Rate > 0.1f) {
                if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(LabMeiTiaoS.MgChangHouBoXY)] > 0
                    && labObj.chemContainer.wendu > 300) {

                    labObj.chemContainer.iHeatingType = 3;

                    // On the first burning frame only, this starts the particle systems and sets
                    // the small starting values that the start ramp grows from.
                    if (iHeatingType_Mg == 0) {
                        psFlare.Play();
                        psSparks.Play();

                        if (o2Rate > 0.1f) {
                            psSmoke_Mg_O2.Play();
                        }
                        if (cl2Rate > 0.1f) {
                            psSmoke_Mg_Cl2.Play();
                        }

                        psFlare.startSize = 0.03f;
                        psFlare.startSpeed = 0.015f;
                        psFlare.gravityModifier = -0.21f;
                        psSparks.startSpeed = 0.15f;

                        isPSStarting = true;
                        isPSStoping = false;

                        gmePointLight.GetComponent<Light>().enabled = true;
                    }

                    iHeatingType_Mg = 3;

                    // Restarts smoke whose gas crosses 10% during an ongoing burn, or that the
                    // stop ramp has halted.
                    if (o2Rate > 0.1f && !psSmoke_Mg_O2.isPlaying) {
                        psSmoke_Mg_O2.Play();
                    }
                    if (cl2Rate > 0.1f && !psSmoke_Mg_Cl2.isPlaying) {
                        psSmoke_Mg_Cl2.Play();
                    }
                }
            } else {
                iHeatingType_Mg = 0;
                isPSStoping = true;
                gmePointLight.GetComponent<Light>().enabled = false;
            }

            // A separate check that runs whatever the gas result, so running out of reagent stops
            // burning and clamps the amount to 0.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(LabMeiTiaoS.MgChangHouBoXY)] > 0) {
                ;
            } else {
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(LabMeiTiaoS.MgChangHouBoXY)] = 0;
                iHeatingType_Mg = 0;
                isPSStoping = true;
                gmePointLight.GetComponent<Light>().enabled = false;
            }
        }

        //特效区
        {
            if (isPSStoping) {
                // Fade-out: from a size of 0.1 at 0.1 per second, the flare drops below 0.01 after
                // about 0.9 s, and then all four systems stop.
                psFlare.startSize -= 0.1f * Time.deltaTime;
                psFlare.startSpeed -= 0.05f * Time.deltaTime;
                psFlare.gravityModifier += 0.7f * Time.deltaTime;
                psSparks.startSpeed -= 0.5f * Time.deltaTime;

                if (psFlare.startSize < 0.01f) {
                    psFlare.Stop();
                    psSparks.Stop();
                    psSmoke_Mg_O2.Stop();
                    psSmoke_Mg_Cl2.Stop();

                    isPSStoping = false;
                }
            } else if (isPSStarting) {
                // Fade-in: from 0.03 at 0.1 per second, the size passes 0.1 after about 0.7 s, and
                // then all values snap to their steady targets.
                psFlare.startSize += 0.1f * Time.deltaTime;
                psFlare.startSpeed += 0.05f * Time.deltaTime;
                psFlare.gravityModifier -= 0.7f * Time.deltaTime;
                psSparks.startSpeed += 0.5f * Time.deltaTime;

                if (psFlare.startSize > 0.1f) {
                    psFlare.startSize = 0.1f;
                    psFlare.startSpeed = 0.05f;
                    psFlare.gravityModifier = -0.7f;
                    psSparks.startSpeed = 0.5f;

                    isPSStarting = false;
                }
            }

            if (psFlare.isPlaying && !isPSStoping && !isPSStarting) {
                // The steady size follows O2: at 0.21 it is 0.1 and at 1.0 it is 0.2; with Cl2
                // only (O2 0) it is about 0.073.
                psFlare.startSize = 0.1f + (o2Rate - 0.21f) / 0.79f * 0.1f;
                psSparks.startSpeed = 0.5f + (o2Rate - 0.21f) / 0.79f * 0.5f;
            }

            // The general smoke plays only while the flare burns outside any container.
            if (psFlare.isPlaying) {
                if (parentLab != null) {
                    psSmoke_Smoke.Stop();
                } else if (!psSmoke_Smoke.isPlaying) {
                    psSmoke_Smoke.Play();
                }
            } else {
                psSmoke_Smoke.Stop();
            }

            //发光强度
            if (gmePointLight.GetComponent<Light>().enabled) {
                // Picks a new random intensity each frame to make the light flicker.
                gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(1f, 2f);
            }

            if (iHeatingType_Mg == 3) {
                labObj.chemContainer.iHeatingType = 3;
            } else {
                labObj.chemContainer.iHeatingType = 0;
            }

            if (iHeatingType_Mg == 3) {
                // Holding the temperature at 310 keeps the ignition test above 300 satisfied, so
                // burning continues until the gas or the reagent runs out.
                labObj.chemContainer.wendu = 310f;
            }
        }

        //制作区
        {
            // Link properties are refreshed both before and after the position and velocity fixes,
            // so linked objects see the final clamped position.
            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
            Lab3D.UpdateLinkTos(labObj);
            UpdateTransFormForLink();

            Lab3D.FixPosition(labObj);
            Lab3D.FixVelocity(labObj);

            UpdateLinkByPropertys();
            UpdateLinkToPropertys();
        }
    }


    public void UpdateLinkByPropertys() {


    }
    public void UpdateLinkToPropertys() {


        // Publishes this object's current world position to every object linked to it.
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys) {
            lp.position = labObj.gmeObj.transform.position;

        }
    }

    public void UpdateTransFormForLink() {
        //保覆盖关系
        if (gameObject.layer == LayerMask.NameToLayer(LabFit.DropHandAndCR2) && Lab3D.mouseState == 1) {
            return;
        }

        //同步位置
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos) {

            // For links other than property links, the object becomes kinematic when it has a
            // Rigidbody and is placed at the linked position plus the stored offset.
            if (lt.linkType != Lab3D.LINK_TO_PROP) {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // Property links only align Z with the linked object, and only on the DropHandAndCR2
            // layer or when this is the only link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer(LabFit.DropHandAndCR2) || labObj.linkedTos.Count == 1) {

                GameObject gmeTo = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeTo.transform.position.z);
            }

        }
    }


    private void OnDestroy() {
        Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
        Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);
        // gmePS was detached in Start, so destroying this object does not remove it; it is
        // destroyed here along with the list entries.
        UnityEngine.Object.DestroyImmediate(gmePS);

    }
}
