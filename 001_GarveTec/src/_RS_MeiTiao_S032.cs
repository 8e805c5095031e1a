/*
 * Drives a burnable strip in the lab scene: Awake registers a LabObjectChem with position limits,
 * a link point and a three-entry menu, and Start loads it with 0.05 of "Mg" and resets its
 * transform and effects. Each Update shrinks the strip and its collider in step with the remaining
 * Mg, finds the container holding the strip's moving end, and reads that container's GAS_1 and
 * GAS_2 fractions (0.21 and 0 when there is none). Burning starts when a fraction exceeds 0.1, Mg
 * remains and the temperature is above 300. Flame, sparks, smoke and a flickering light then ramp
 * up, and they ramp down once the gas fractions drop, the strip is immersed or Mg runs out. The
 * same pass recomputes mass, sets Rigidbody state from the layer and Lab3D.mouseState, and runs
 * the link and position-fixing steps.
 */
using UnityEngine;

public class _RS_MeiTiao_S032 : MonoBehaviour
{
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

    private Mesh mesh;

    private ParticleSystem psFlare;

    private ParticleSystem psSparks;

    private ParticleSystem psSmoke_Mg_O2;

    private ParticleSystem psSmoke_Mg_Cl2;

    public ParticleSystem psSmoke_Smoke;

    private LabObjectChem labObj;

    /// <summary>
    /// Burning state for this strip: 3 while burning, 0 otherwise. Update copies it into
    /// chemContainer.iHeatingType near the end of each frame.
    /// </summary>
    private int iHeatingType_Mg;

    /// <summary>
    /// Set while the flame is fading out. Update checks it before isPSStarting, so a fade-out wins
    /// over a ramp-up still in progress.
    /// </summary>
    private bool isPSStoping;

    private bool isPSStarting;

    private bool isFirstSelected;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // The name takes the counter's current value and then increments it, and showName uses
        // ObjNameNO - 1, so both carry the same number. For example, with ObjNameNO at 4 the name
        // ends in 4, showName ends in 4 and the counter becomes 5.
        base.gameObject.name = "Exp_WithGroup_32CircuitBreaker_MeiTiao" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        labObj.showName = "镁带" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "Exp_WithGroup_32CircuitBreaker_MeiTiao";
        labObj.isFreeObject = true;
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        // Captures the prefab's Rigidbody settings so that Start and the non-held branch of Update
        // can restore them later. Without a Rigidbody, mass defaults to 1.
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.isRigidbody = true;
            labObj.isUseGravity = rigidbody.useGravity;
            labObj.isKinematic = rigidbody.isKinematic;
            labObj.mass = rigidbody.mass;
        }
        else
        {
            labObj.isRigidbody = false;
            labObj.isUseGravity = false;
            labObj.isKinematic = false;
            labObj.mass = 1f;
        }
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The lower Y limit sits 0.005 above the desktop minimum. Update lowers it further as the
        // strip shrinks.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = base.transform.localEulerAngles;

        // A single link point whose position UpdateLinkToPropertys overwrites every frame with
        // this object's world position.
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "SW";
        linkToProperty.linkNameSW = "镁带";
        linkToProperty.position = new Vector3(0f, 0f, 0f);
        linkToProperty.xRevType = 1;
        linkToProperty.rangeMin.x = 0.03f;
        linkToProperty.yRevType = 1;
        linkToProperty.rangeMin.y = 0.0011f;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.z = 0f;
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, "bszbpj0006");

        labObj.isMenuEnable = true;
        // Three menu entries, each starting with state 2. The array lengths must match iCount.
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "手扭镁带";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "点燃镁带";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "熔断器";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = string.Empty;
        labObj.chemContainer.isShowWDAndQY = false;
        Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Detaching gmePS keeps the particle emitters from inheriting this object's rotation and
        // scale. Update then moves it by hand, and OnDestroy has to destroy it separately.
        gmePS.transform.SetParent(null);
        Material material = Resources.Load("Materials/SmokeTransparent", typeof(Material)) as Material;
        // Changes the render queue on the material loaded from Resources, so every object using
        // that material sees the new value.
        material.renderQueue = 2010;
        labObj.gmeObj.transform.position = labObj.position0;
        // Resets the rotation to identity first, so Rotate applies the stored Euler angles from
        // zero rather than on top of the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        iHeatingType_Mg = 0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 5E-05f;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.ClearYP();
        // This value is temporary, because Update rebuilds mass from scratch every frame.
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("Mg", 0.05f);
        // Flags the Mg entry with type 1, the same value Update gives to every solid ("S") entry.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Mg")] = 1;
        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
        psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();
        // Starts with the effects off. Update plays them only when ignition conditions are met.
        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Mg_O2.Stop();
        gmePointLight.GetComponent<Light>().enabled = false;
        // The smoke systems stay registered in Lab3D.psWorlds until OnDestroy removes them.
        Lab3D.psWorlds.Add(psSmoke_Mg_O2);
        Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void LateUpdate()
    {
        // Runs after every Update in the frame, so it works on the particle settings that Update
        // has just changed.
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void Update()
    {
        if (isFirstSelected && base.gameObject.layer == LayerMask.NameToLayer("Item") && Lab3D.mouseState == 1)
        {
            base.gameObject.transform.eulerAngles = Vector3.zero;
            labObj.limitMinEulerAngles = base.transform.localEulerAngles;
            isFirstSelected = false;
        }

        gmePS.transform.position = base.transform.position;
        float mgMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")];
        // The strip's height follows remaining Mg divided by the initial 0.05. For example, mgMol
        // 0.025 gives a Y scale of 0.5, and gmeIn moves to 0.0735 - 0.03675 = 0.03675.
        gmeMeiTiao.transform.localScale = new Vector3(1f, mgMol / 0.05f, 1f);
        gmeCollider.transform.localScale = new Vector3(1f, mgMol / 0.05f, 1f);
        gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * mgMol / 0.05f, 0f);
        // Lowers the minimum Y by the same offset gmeIn has moved. At mgMol 0.025 the limit
        // becomes desktopMin.y + 0.005 - 0.03675.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * mgMol / 0.05f), Lab3D.labScene.desktopMin.z);
        // This must run before the container lookup, so the lookup tests the strip's shrinking end
        // rather than the object's origin.
        gmePS.transform.position = gmeIn.transform.position;
        gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;

        string oldParentName = labObj.parentName;
        float depth = 0f;
        // A positive depth means the end point is above the liquid. Zero or below counts as
        // immersed.
        LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out depth);
        if (rongQi != null)
        {
            labObj.parentName = rongQi.name;
            labObj.chemContainer.parentLabObj = rongQi;
            if (depth > 0f)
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
        }
        // Flags the reaction for an update only when the container actually changed, whether
        // entering, leaving or switching.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float gasFraction1 = 0f;
        float gasFraction2 = 0f;
        if (rongQi != null)
        {
            float gasMol1 = 0f;
            float gasMol2 = 0f;
            int gasIndex = rongQi.chemContainer.GetYPIndex("GAS_1");
            if (gasIndex != -1)
            {
                gasMol1 = rongQi.chemContainer.yp_mol[gasIndex];
            }
            gasIndex = rongQi.chemContainer.GetYPIndex("GAS_2");
            if (gasIndex != -1)
            {
                gasMol2 = rongQi.chemContainer.yp_mol[gasIndex];
            }
            // Guards against dividing by a near-zero total gas amount, which would give huge or
            // NaN fractions.
            if (rongQi.chemContainer.all_qiti_mol < 1E-10)
            {
                gasFraction1 = 0f;
                gasFraction2 = 0f;
            }
            else
            {
                gasFraction1 = gasMol1 / rongQi.chemContainer.all_qiti_mol;
                gasFraction2 = gasMol2 / rongQi.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // With no container around, GAS_1 defaults to 0.21, which makes flame size and spark
            // speed come out at their base values.
            gasFraction1 = 0.21f;
            gasFraction2 = 0f;
        }

        // Immersion zeroes both fractions, which forces the stop branch. The temperature also
        // moves a tenth of the gap per frame toward the container's, or toward 20 with no
        // container. For example, 310 in a 20-degree liquid drops to 281 in one frame.
        if (labObj.chemContainer.isInParentLiquid)
        {
            gasFraction1 = 0f;
            gasFraction2 = 0f;
            if (rongQi != null)
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - rongQi.chemContainer.wendu) / 10f;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
            }
        }

        // If a fraction is above 0.1 but Mg is gone or the temperature is 300 or lower, neither
        // branch changes the burning state.
        if (gasFraction1 > 0.1f || gasFraction2 > 0.1f)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0f && labObj.chemContainer.wendu > 300f)
            {
                labObj.chemContainer.iHeatingType = 3;
                // Only on the transition from not burning: effects start small, and the ramp in
                // Update grows them over about 0.7 s, for example startSize 0.03 to 0.1 at 0.1 per
                // second.
                if (iHeatingType_Mg == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                    if (gasFraction1 > 0.1f)
                    {
                        psSmoke_Mg_O2.Play();
                    }
                    if (gasFraction2 > 0.1f)
                    {
                        psSmoke_Mg_Cl2.Play();
                    }
                    psFlare.startSize = 0.030000001f;
                    psFlare.startSpeed = 0.015000001f;
                    psFlare.gravityModifier = -0.21000001f;
                    psSparks.startSpeed = 0.15f;
                    isPSStarting = true;
                    isPSStoping = false;
                    gmePointLight.GetComponent<Light>().enabled = true;
                }
                iHeatingType_Mg = 3;
                // Handles a gas fraction that rises above 0.1 while the strip is already burning.
                if (gasFraction1 > 0.1f && !psSmoke_Mg_O2.isPlaying)
                {
                    psSmoke_Mg_O2.Play();
                }
                if (gasFraction2 > 0.1f && !psSmoke_Mg_Cl2.isPlaying)
                {
                    psSmoke_Mg_Cl2.Play();
                }
            }
        }
        else
        {
            // Starts the fade but leaves isPSStarting as it is. The stopping branch below takes
            // priority over it.
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // The negated comparison also catches negative and NaN amounts and clamps them to zero,
        // which ends burning.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0f))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] = 0f;
            iHeatingType_Mg = 0;
            isPSStoping = true;
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        if (isPSStoping)
        {
            psFlare.startSize -= 0.1f * Time.deltaTime;
            psFlare.startSpeed -= 0.05f * Time.deltaTime;
            psFlare.gravityModifier += 0.7f * Time.deltaTime;
            psSparks.startSpeed -= 0.5f * Time.deltaTime;
            // Starting from 0.1, startSize falls below 0.01 after about 0.9 s, and then all four
            // systems stop.
            if (psFlare.startSize < 0.01f)
            {
                psFlare.Stop();
                psSparks.Stop();
                psSmoke_Mg_O2.Stop();
                psSmoke_Mg_Cl2.Stop();
                isPSStoping = false;
            }
        }
        else if (isPSStarting)
        {
            psFlare.startSize += 0.1f * Time.deltaTime;
            psFlare.startSpeed += 0.05f * Time.deltaTime;
            psFlare.gravityModifier -= 0.7f * Time.deltaTime;
            psSparks.startSpeed += 0.5f * Time.deltaTime;
            // The ramp ends by snapping to the full values: size 0.1, flame speed 0.05, gravity
            // -0.7 and spark speed 0.5.
            if (psFlare.startSize > 0.1f)
            {
                psFlare.startSize = 0.1f;
                psFlare.startSpeed = 0.05f;
                psFlare.gravityModifier = -0.7f;
                psSparks.startSpeed = 0.5f;
                isPSStarting = false;
            }
        }

        // Once the ramp is done, size and spark speed scale with GAS_1. At 0.21 they are 0.1 and
        // 0.5, and at 1.0 they are 0.2 and 1.0.
        if (psFlare.isPlaying && !isPSStoping && !isPSStarting)
        {
            psFlare.startSize = 0.1f + (gasFraction1 - 0.21f) / 0.79f * 0.1f;
            psSparks.startSpeed = 0.5f + (gasFraction1 - 0.21f) / 0.79f * 0.5f;
        }

        // The extra smoke plays only while the flame burns outside any container.
        if (psFlare.isPlaying)
        {
            if (rongQi != null)
            {
                psSmoke_Smoke.Stop();
            }
            else if (!psSmoke_Smoke.isPlaying)
            {
                psSmoke_Smoke.Play();
            }
        }
        else
        {
            psSmoke_Smoke.Stop();
        }

        // Mass is rebuilt each frame from the Rigidbody mass, plus every solid entry's yp_zhiliang
        // scaled by 0.001, plus linked objects. For example, yp_zhiliang 1.2 adds 0.0012.
        labObj.mass = 0f;
        Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            labObj.mass = rigidbody.mass;
        }
        for (int i = 0; i < labObj.chemContainer.yp.Count; i++)
        {
            if (labObj.chemContainer.yp[i].wutai == "S")
            {
                labObj.chemContainer.iType[i] = 1;
                labObj.mass += labObj.chemContainer.yp_zhiliang[i] * 0.001f;
            }
        }
        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject linkObject = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            // Skips a linked object's mass only when Lab3D.mouseState is 1 and that object is on
            // the Item layer.
            if (Lab3D.mouseState != 1 || linkObject.gmeObj.layer != LayerMask.NameToLayer("Item"))
            {
                labObj.mass += linkObject.mass;
            }
        }

        // When the object is on the Item layer and mouseState is 1, gravity is turned off and
        // velocity zeroed. Otherwise the saved flags are restored and only vertical velocity is
        // kept.
        if (base.gameObject.layer == LayerMask.NameToLayer("Item") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
            Lab3D.GetChildGameObjectByName(base.gameObject, "CHILD_NAME").SetActive(true);
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                Vector3 velocity = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, velocity.y, 0f);
            }
            Lab3D.GetChildGameObjectByName(base.gameObject, "CHILD_NAME").SetActive(false);
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // Picks a new random intensity between 1 and 2 every frame while the light is on.
            gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2f);
        }
        if (iHeatingType_Mg == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }
        // Pinning the temperature to 310, above the 300 ignition threshold, keeps burning going
        // until gas, immersion or Mg stops it.
        if (iHeatingType_Mg == 3)
        {
            labObj.chemContainer.wendu = 310f;
        }

        // Link positions are refreshed, links applied, the transform snapped, and position and
        // velocity fixed. The refresh then runs again so link data matches the corrected
        // transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Every link point follows the object's world position, ignoring the stored offset of
        // zero.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No link placement while the object is on the Item layer and mouseState is 1.
        if (base.gameObject.layer == LayerMask.NameToLayer("Item") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Non-"HRavatar" links make the body kinematic, place it at the linked point plus its
            // offset, and fix the rotation at (90, 0, 90).
            if (linkedTo.linkType != "HRavatar")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.localEulerAngles = new Vector3(90f, 0f, 90f);
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Item") || labObj.linkedTos.Count == 1)
            {
                // For "HRavatar" links, only Z is copied from the linked object, and only on the
                // Item layer or when this is the sole link.
                GameObject linkObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkObject.transform.position.z);
            }
        }
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void OnDestroy()
    {
        // Removes the smoke systems registered in Start.
        Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
        Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);
        // gmePS was detached in Start, so it is not destroyed with this object and must be
        // destroyed here.
        UnityEngine.Object.DestroyImmediate(gmePS);
    }
}
