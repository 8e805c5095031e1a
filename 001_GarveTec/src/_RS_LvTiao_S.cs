/*
 * Simulates a burnable strip in a 3D chemistry lab scene: it registers itself as a lab object
 * holding 0.05 mol of "Lv", then each frame works out which container it sits in and the O2 and
 * Cl2 fractions around it. When either fraction exceeds 0.1 and the strip is above 300 degrees, it
 * ignites. While burning it drives flare, spark and smoke particles and a flickering light, and
 * shrinks the strip mesh as "Lv" is used up. Awake builds the lab record, Start fills the
 * chemistry and caches particle systems, Update runs the burn state machine and link syncing, and
 * OnDestroy unregisters what Start registered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class _RS_LvTiao_S : MonoBehaviour
{
    Mesh mesh;

    public GameObject gmeLvTiao;
    public GameObject gmePS;
    public GameObject gmeIn;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeSmoke_Lv_O2;
    public GameObject gmeSmoke_Lv_Cl2;
    public GameObject gmePointLight;
    public GameObject gmeCanBeFired;
    public GameObject gmeCollider;
    ParticleSystem psFlare;
    ParticleSystem psSparks;

    ParticleSystem psSmoke_Lv_O2;
    ParticleSystem psSmoke_Lv_Cl2;

    LabObjectChem labObj;
    /// <summary>
    /// Burn state mirrored into chemContainer.iHeatingType each frame: 3 while burning, 0
    /// otherwise; the 0-to-3 transition is what triggers the one-time ignition setup.
    /// </summary>
    int iHeatingType_Mg = 0;

    /// <summary>
    /// When set, the flare and sparks ramp down every frame until the flare start size drops below
    /// 0.01, then all four systems stop.
    /// </summary>
    bool isPSStoping;

    /// <summary>
    /// When set (and not stopping), the flare and sparks ramp up from the ignition values until the
    /// flare start size reaches 0.1.
    /// </summary>
    bool isPSStarting;
    void Awake ()
    {
        // ObjNameNO is read and then incremented, so with a counter of 5 the name is "Model5" and
        // the counter becomes 6; showName below subtracts 1 to get the same "Model5".
        gameObject.name = "Model" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.position0 = transform.position;

        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.limitMinEulerAngles = transform.localEulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.prefabName = this.GetType().Name;
        labObj.parentName = string.Empty;
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "Model" + (Lab3D.ObjNameNO - 1);
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isRigidbody = false;
        labObj.isFreeObject = true;
        labObj.isCastShadows = true;
        // The lowest allowed position sits 0.005 above the desktop; Update lowers this floor
        // further as the strip shortens.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitPXType = labObj.limitPYType = labObj.limitPZType = 2;
        labObj.limitEXType = labObj.limitEYType = labObj.limitEZType = 1;
        Lab3D.AddTCBoxA(labObj, "LvTiao");
        labObj.isMenuEnable = true;
        labObj.settingDialogName = string.Empty;
        labObj.chemContainer.isShowWDAndQY = false;

        labObj.labMenu = new LabMenu();
        // Three menu entries, each given state 2, with matching labels and iCount set to 3.
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.iMenuState[2] = 2;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.strMenu[0] = "移动";
        labObj.labMenu.strMenu[1] = "旋转";
        labObj.labMenu.strMenu[2] = "删除";
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.isShowing = false;

        // Registering in Lab3D.labObjs makes the object visible to the scene's lookups such as
        // container and link searches.
        Lab3D.labObjs.Add(labObj);
    }
    // Use this for initialization
    void Start ()
    {
        // Detaching gmePS keeps the particles in world space so they are not dragged with the
        // strip's transform; Update repositions it manually and OnDestroy must destroy it
        // explicitly.
        gmePS.transform.parent = null;

        Material mat;
        mat = Resources.Load("_LabPrefabs/Sub/_RS_LvTiao_S", typeof(Material)) as Material;
        mat.renderQueue = 2010;

        // Restores the pose captured in Awake, applying eulerAngles0 as a rotation from identity.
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
        // 0.05 mol is the full-length amount; Update divides the current amount by 0.05 to scale
        // the strip, so 0.05 means full length.
        labObj.chemContainer.AddYP("Lv", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Lv")] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Lv_O2 = gmeSmoke_Lv_O2.GetComponent<ParticleSystem>();
        psSmoke_Lv_Cl2 = gmeSmoke_Lv_Cl2.GetComponent<ParticleSystem>();

        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Lv_O2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;

        // Added to the shared psWorlds list here and removed again in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke_Lv_O2);
        Lab3D.psWorlds.Add(psSmoke_Lv_Cl2);
    }

    // Update is called once per frame

    void LateUpdate ()
    {
        // Runs after Update so the systems are adjusted once their position and parameters for the
        // frame are set.
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Lv_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Lv_Cl2);
    }

    void Update ()
    {
        gmePS.transform.position = transform.position;
        float Lv_mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Lv")];
        // Length ratio example: 0.025 mol gives a y-scale of 0.5, and gmeIn moves to 0.0735 -
        // 0.03675 = 0.03675, following the shortened end.
        gmeLvTiao.transform.localScale = new Vector3(1f, Lv_mol / 0.05f, 1f);
        gmeCollider.transform.localScale = new Vector3(1f, Lv_mol / 0.05f, 1f);
        gmeIn.transform.localPosition = new Vector3(0f, (0.0735f - 0.0735f * Lv_mol / 0.05f), 0f);
        // Lowers the position floor by the same offset as gmeIn so the burning end can still reach
        // the desktop height as the strip shortens.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * Lv_mol / 0.05f), Lab3D.labScene.desktopMin.z);
        gmePS.transform.position = gmeIn.transform.position;
        gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;

        LabObjectChem hostParent = null;
        string hostObjectRongQiName_old = labObj.parentName;
        float penetrationDepth = 0f;
        // Returns the container the emitter point is in, if any; a positive penetrationDepth is
        // treated as above the liquid, zero or less as submerged.
        hostParent = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out penetrationDepth);
        if (hostParent != null)
        {
            labObj.parentName = hostParent.name;
            labObj.chemContainer.parentLabObj = hostParent;
            if (penetrationDepth > 0f)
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
            hostParent = null;
        }

        // Moving into or out of a container flags the chemistry reactions for recomputation.
        if (hostObjectRongQiName_old != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float o2_y = 0f;
        float cl2_y = 0f;
        if (hostParent != null)
        {
            float o2_mol = 0f;
            float cl2_mol = 0f;
            int ypIndex = hostParent.chemContainer.GetYPIndex("O2");
            if (ypIndex != -1) o2_mol = hostParent.chemContainer.yp_mol[ypIndex];
            ypIndex = hostParent.chemContainer.GetYPIndex("Cl2");
            if (ypIndex != -1) cl2_mol = hostParent.chemContainer.yp_mol[ypIndex];
            // Guards the division when the host holds essentially no gas: the fractions become
            // zero, which prevents ignition.
            if (hostParent.chemContainer.all_qiti_mol < 1e-10)
            {
                o2_y = 0f;
                cl2_y = 0f;
            }
            else
            {
                o2_y = o2_mol / hostParent.chemContainer.all_qiti_mol;
                cl2_y = cl2_mol / hostParent.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container the strip sees open air: 21% O2 and no Cl2.
            o2_y = 0.21f;
            cl2_y = 0f;
        }

        if (labObj.chemContainer.isInParentLiquid)
        {
            o2_y = 0f;
            cl2_y = 0f;
            if (hostParent != null)
            {
                // Submerged, the temperature moves a tenth of the gap toward the liquid each
                // frame, e.g. 300 with a 20-degree host becomes 272; the zeroed gas fractions then
                // put out the flame.
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - hostParent.chemContainer.wendu) / 10f;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
            }
        }

        // With a gas fraction over 0.1 but a temperature of 300 or below and nothing burning,
        // nothing changes here, so an unlit strip waits to be heated.
        if (o2_y > 0.1f || cl2_y > 0.1f)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Lv")] > 0f && labObj.chemContainer.wendu > 300f)
            {
                labObj.chemContainer.iHeatingType = 3;
                // One-time ignition: effects start small (flare size 0.03) and isPSStarting grows
                // them over roughly 0.7 s to the steady 0.1.
                if (iHeatingType_Mg == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                    if (o2_y > 0.1f) psSmoke_Lv_O2.Play();
                    if (cl2_y > 0.1f) psSmoke_Lv_Cl2.Play();
                    psFlare.startSize = 0.03f;
                    psFlare.startSpeed = 0.015f;
                    psFlare.gravityModifier = -0.21f;
                    psSparks.startSpeed = 0.15f;
                    isPSStarting = true;
                    isPSStoping = false;
                    gmePointLight.GetComponent<Light>().enabled = true;
                }
                iHeatingType_Mg = 3;
                // Smoke for a gas that only passes 0.1 after ignition is started here on later
                // frames.
                if (o2_y > 0.1f && !psSmoke_Lv_O2.isPlaying) psSmoke_Lv_O2.Play();
                if (cl2_y > 0.1f && !psSmoke_Lv_Cl2.isPlaying) psSmoke_Lv_Cl2.Play();
            }
        }
        else
        {
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // Clamps an exhausted or negative amount to zero and triggers the same shutdown as losing
        // the gas.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Lv")] > 0f))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Lv")] = 0f;
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // Stopping is checked first, so it overrides a ramp-up that has not finished.
        if (isPSStoping)
        {
            psFlare.startSize -= 0.1f * Time.deltaTime;
            psFlare.startSpeed -= 0.05f * Time.deltaTime;
            psFlare.gravityModifier += 0.7f * Time.deltaTime;
            psSparks.startSpeed -= 0.5f * Time.deltaTime;
            if (psFlare.startSize < 0.01f)
            {
                psFlare.Stop();
                psSparks.Stop();
                psSmoke_Lv_O2.Stop();
                psSmoke_Lv_Cl2.Stop();
                isPSStoping = false;
            }
        }
        else if (isPSStarting)
        {
            psFlare.startSize += 0.1f * Time.deltaTime;
            psFlare.startSpeed += 0.05f * Time.deltaTime;
            psFlare.gravityModifier -= 0.7f * Time.deltaTime;
            psSparks.startSpeed += 0.5f * Time.deltaTime;
            if (psFlare.startSize > 0.1f)
            {
                psFlare.startSize = 0.1f;
                psFlare.startSpeed = 0.05f;
                psFlare.gravityModifier = -0.7f;
                psSparks.startSpeed = 0.5f;
                isPSStarting = false;
            }
        }

        if (psFlare.isPlaying && !isPSStoping && !isPSStarting)
        {
            // Steady flame scales with oxygen: air (0.21) gives size 0.1 and spark speed 0.5, pure
            // O2 gives 0.2 and 1.0; e.g. 0.6 gives about 0.149.
            psFlare.startSize = 0.1f + (o2_y - 0.21f) / 0.79f * 0.1f;
            psSparks.startSpeed = 0.5f + (o2_y - 0.21f) / 0.79f * 0.5f;
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // A random intensity every frame makes the light flicker.
            gmePointLight.GetComponent<Light>().intensity = UnityEngine.Random.Range(1f, 2f);
        }

        if (iHeatingType_Mg == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }
        if (iHeatingType_Mg == 3)
        {
            // Holding the temperature at 310 keeps it above the 300 ignition threshold, so the
            // strip keeps burning until the gas or "Lv" runs out.
            labObj.chemContainer.wendu = 310f;
        }

        // Link properties are published before and after the position fixes so linked objects see
        // both the pre-fix and corrected positions within the same frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys ()
    {
    }

    public void UpdateLinkToPropertys ()
    {
        // Copies the current world position into every outgoing link so objects linked to this one
        // can follow it.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink ()
    {
        // While on the SJT_NoClone layer and in Penetration mouse mode, link-driven repositioning
        // is skipped entirely.
        if (gameObject.layer == LayerMask.NameToLayer("SJT_NoClone"))
        {
            if (Lab3D.mouseState == Lab3D.MouseState.Penetration)
            {
                return;
            }
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Non-"K" links rigidly attach the object at a fixed offset from the linked property,
            // made kinematic so physics does not pull it away.
            if (linkedTo.linkType != "K")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }
            // A "K" link only aligns z with the parent found by guid, and only on the SJT_NoClone
            // layer or when it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("SJT_NoClone") || labObj.linkedTos.Count == 1)
            {
                GameObject parentObject;
                parentObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, parentObject.transform.position.z);
            }
        }
    }
    void OnDestroy ()
    {
        Lab3D.psWorlds.Remove(psSmoke_Lv_O2);
        Lab3D.psWorlds.Remove(psSmoke_Lv_Cl2);
        // gmePS was detached in Start, so it is no longer a child and has to be destroyed here
        // explicitly.
        UnityEngine.Object.DestroyImmediate(gmePS);

    }
}
