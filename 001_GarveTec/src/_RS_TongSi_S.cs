/*
 * Registers a lab object holding sulfur and a copper amount with the shared Lab3D registry, then
 * runs its burning behaviour every frame. Awake builds the LabObjectChem record with its desktop
 * movement limits and a three-entry menu. Start places the object, seeds the container with 0.01
 * sulfur and zero copper, and stops the flare, sparks and smoke effects. Update uses the two
 * amounts to move the effects, collapse mesh vertices, tint the material and decide from the
 * enclosing container's O2 fraction whether burning runs. It then syncs links before and after
 * Lab3D clamps position and velocity.
 */
using System.Collections.Generic;
using UnityEngine;

public class _RS_TongSi_S : MonoBehaviour
{
    /// <summary>
    /// Instance mesh from MeshFilter.mesh. Update writes its vertices in place each frame and never
    /// restores them, so the collapse is cumulative.
    /// </summary>
    private Mesh mesh;
    public GameObject gmeShapeTongsi;
    public GameObject gmePS;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeSmoke;
    public GameObject gmeIn;

    private ParticleSystem psFlare;
    private ParticleSystem psSparks;
    private ParticleSystem psSmoke;

    private LabObjectChem labObj;

    /// <summary>
    /// Only 0 (idle) and 3 (burning) are assigned. Update starts the particle systems only on the
    /// change from 0 to 3.
    /// </summary>
    private int iHeatingType_Cu;

    private void Awake()
    {
        mesh = gmeShapeTongsi.GetComponent<MeshFilter>().mesh;

        // Post-increment gives a unique name, and showName reuses the same number through
        // ObjNameNO - 1. A counter of 5 yields "LabObj5" and a label ending in 5, leaving the
        // counter at 6.
        this.gameObject.name = "LabObj" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();

        labObj.gmeObj = this.gameObject;

        labObj.name = this.gameObject.name;

        labObj.showName = "铜皿 " + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "_ST/RS_Scene11/_07_TongSi";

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

        // The minimum height sits 0.005 above the desktop's lower bound.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // Only the minimum angles are taken, copied from the current local rotation.
        labObj.limitMinEulerAngles = transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, "Flask1_Req");
        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;

        // Both arrays have three entries to match iCount.
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "查看装置参数";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "查看液体状态";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "加热";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = string.Empty;
        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The effects root is detached from this object. Update copies the position to it each
        // frame, and OnDestroy destroys it because it is no longer a child.
        gmePS.transform.SetParent(null);
        // This render queue is set on the material asset returned by Resources.Load, not on a
        // per-renderer copy.
        Material mat_Cu = Resources.Load("_ST/RS_2_Scene11/_07_TongSi/Cu", typeof(Material)) as Material;
        mat_Cu.renderQueue = 2010;

        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset before Rotate applies the stored Euler angles, so the stored
        // orientation is set rather than added to the current one.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        iHeatingType_Cu = 0;
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = LabChemContainer.HeatingType.OffFire;

        labObj.chemContainer.ClearYP();
        // These 0.01 amounts match the 0.01 divisor Update uses to place the flare.
        labObj.mass = 0.01f;
        labObj.chemContainer.AddYP("S", 0.01f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("S")] = 1;
        labObj.chemContainer.AddYP("Cu_s", 0f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Cu_s")] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke = gmeSmoke.GetComponent<ParticleSystem>();
        psFlare.Stop();
        psSparks.Stop();
        psSmoke.Stop();

        // Smoke is listed in Lab3D.psWorlds here and removed in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke);
    }

    void LateUpdate()
    {
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke);
    }

    // Update is called once per frame
    void Update()
    {
        gmePS.transform.position = this.transform.position;

        float fS = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")];
        float fCu = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Cu_s")];

        // The flare's z is 0.04 minus 0.04 times the fraction of the starting 0.01 still present
        // as S plus Cu. At 0.01 it is 0, and at 0.005 it is 0.02. Smoke trails the flare by 0.005.
        gmeFlare.transform.localPosition = new Vector3(0, 0, 0.04f - 0.04f * (fS + fCu) / 0.01f);
        gmeSmoke.transform.localPosition = new Vector3(0, 0, 0.04f - 0.04f * (fS + fCu) / 0.01f - 0.005f);

        for (int i = 0; i < labObj.chemContainer.fcs.Count; i++)
        {
            if (labObj.chemContainer.fcs[i].name == "O2")
            {
                // The O2 feed runs at a fixed speed and is disabled once copper reaches 0.003.
                labObj.chemContainer.fcs[i].fSpeed = 0.0001f;
                if (fCu >= 0.003f)
                {
                    labObj.chemContainer.fcs[i].isEnabled = false;
                }
                else
                {
                    labObj.chemContainer.fcs[i].isEnabled = true;
                }
            }
        }

        {
            Vector3[] vertices = mesh.vertices;

            // Vertices behind the flare collapse onto the axis at the flare's z. Because the mesh
            // persists, consumed parts stay collapsed even if the flare later moves back.
            for (int i = 0; i < mesh.vertexCount; i++)
            {
                if (vertices[i].z < gmeFlare.transform.localPosition.z)
                {
                    vertices[i].x = 0;
                    vertices[i].y = 0;
                    vertices[i].z = gmeFlare.transform.localPosition.z;
                }
            }
            mesh.vertices = vertices;
        }

        {
            // Each channel fades linearly to black as copper goes from 0 to 0.003 and is clamped
            // at 0. At fCu 0.0015 the factor is 0.5, so r is about 0.427.
            float r = 0.85490197f * (1f - fCu / 0.003f);
            if (r < 0)
                r = 0;
            float g = 0.40392157f * (1f - fCu / 0.003f);
            if (g < 0)
                g = 0;
            float b = 0.050980393f * (1f - fCu / 0.003f);
            if (b < 0)
                b = 0;
            Color colorCu = new Color(r, g, b);

            if (labObj.chemContainer.wendu > 300f)
            {
                // Above 300 degrees the red boost is (wendu - 300) / 255, capped at 1 and
                // quartered, then added to r and capped again. At 1000 degrees this adds 0.25.
                float fRed = (labObj.chemContainer.wendu - 300f) / 255f;
                if (fRed > 1)
                    fRed = 1;
                fRed /= 4;
                fRed += colorCu.r;
                if (fRed > 1)
                    fRed = 1;

                gmeShapeTongsi.GetComponent<MeshRenderer>().material.color = new Color(fRed, colorCu.g, colorCu.b);
            }
            else
            {
                gmeShapeTongsi.GetComponent<MeshRenderer>().material.color = colorCu;

                // The shader floats change only at or below 300 degrees. Above that they keep
                // their last values.
                float p = 0.82f * (1f - fCu / 0.003f);
                if (p < 0)
                    p = 0;
                gmeShapeTongsi.GetComponent<MeshRenderer>().material.SetFloat("_Float1", p);

                float o = 0.48f * (1f - fCu / 0.003f);
                if (o < 0)
                    o = 0;
                gmeShapeTongsi.GetComponent<MeshRenderer>().material.SetFloat("_Float0", o);
            }
        }

        string parentNameOld = labObj.parentName;
        float rateH = 0f;
        // gmeIn's position picks the enclosing container. A positive rateH is treated as being
        // above its liquid, and zero or less as being inside it.
        LabObjectChem parentGraidient = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out rateH);

        if (parentGraidient == null)
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        else
        {
            labObj.parentName = parentGraidient.name;
            labObj.chemContainer.parentLabObj = parentGraidient;
            if (rateH > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }
        }

        // A change of container flags the automatic reactions for recalculation.
        if (parentNameOld != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float ratet_qiti = 0f;
        if (parentGraidient != null)
        {
            float mol_qiti = 0f;
            int index_qiti = parentGraidient.chemContainer.GetYPIndex("O2");
            if (index_qiti != -1)
            {
                mol_qiti = parentGraidient.chemContainer.yp_mol[index_qiti];
            }

            // A near-zero gas total gives a fraction of 0, which avoids dividing by it.
            if (parentGraidient.chemContainer.all_qiti_mol < 1e-10)
            {
                ratet_qiti = 0f;
            }
            else
            {
                ratet_qiti = mol_qiti / parentGraidient.chemContainer.all_qiti_mol;
            }
        }

        // Inside liquid there is no oxygen access. Temperature moves a tenth of the gap toward the
        // container's temperature each frame.
        if (labObj.chemContainer.isInParentLiquid)
        {
            ratet_qiti = 0f;
            if (parentGraidient == null)
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20f) / 10f;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - parentGraidient.chemContainer.wendu) / 10f;
            }
        }

        // Ignition needs an O2 fraction above 0.1, some sulfur and more than 200 degrees. If O2 is
        // enough but another condition fails, the previous state is kept.
        if (ratet_qiti > 0.1)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")] > 0 && labObj.chemContainer.wendu > 200f)
            {
                labObj.chemContainer.iHeatingType = LabChemContainer.HeatingType.HighWen;
                if (iHeatingType_Cu == 0)
                {
                    psFlare.Play();
                    psSparks.Play();
                    psSmoke.Play();
                }
                iHeatingType_Cu = 3;
            }
        }
        else
        {
            iHeatingType_Cu = 0;
            psFlare.Stop();
            psSparks.Stop();
            psSmoke.Stop();
        }

        // Non-positive sulfur is clamped to 0 and stops burning, overriding any ignition earlier
        // in this frame.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")] > 0))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("S")] = 0f;
            iHeatingType_Cu = 0;
            psFlare.Stop();
            psSparks.Stop();
            psSmoke.Stop();
        }

        if (iHeatingType_Cu == 3)
        {
            labObj.chemContainer.iHeatingType = LabChemContainer.HeatingType.HighWen;
        }
        else
        {
            labObj.chemContainer.iHeatingType = LabChemContainer.HeatingType.OffFire;
        }

        if (iHeatingType_Cu == 3)
        {
            // While burning, temperature is pinned at 1000, which keeps the 200-degree ignition
            // condition true.
            labObj.chemContainer.wendu = 1000;
        }

        // Links are refreshed before and after FixPosition and FixVelocity, so linked properties
        // end the frame at the clamped position.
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
        // Publishes this object's current position to every property that links to it.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Link snapping is skipped while the object is on the menu layer and mouseState is 1.
        if (this.gameObject.layer == LayerMask.NameToLayer("Shiyanwu_Menu") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // Any link other than "Top" makes an attached rigidbody kinematic and snaps the object
            // to the linked position plus its stored offset.
            if (lt.linkType != "Top")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }

            // A "Top" link aligns only z, and only on the menu layer or when it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Shiyanwu_Menu") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
            }
        }
    }

    private void OnDestroy()
    {
        Lab3D.psWorlds.Remove(psSmoke);
        DestroyImmediate(gmePS);
    }
}
