/*
 * Simulates a small lab item that burns away its stock of the "FeCl3" substance and registers it
 * with Lab3D as a draggable, menu-enabled object. Awake builds the LabObjectChem descriptor with
 * movement limits, collision box and menu. Start resets the transform, loads 0.010 of "FeCl3" and
 * stops all effects. Each Update finds the container holding gmeIn, shrinks the mesh as "FeCl3" is
 * used up, tints it by temperature, and reads the container's O2 and Cl2 fractions to start or
 * stop the flare, sparks, light and smoke before running the link updates. LateUpdate then keeps
 * spark particles inside that container's HRStep profile.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public partial class _RS_TieSi_S : MonoBehaviour
{
    /// <summary>
    /// Working copy of the mesh vertices, cached once in Awake; Update collapses entries in place
    /// and writes them back, so a collapsed vertex is never restored.
    /// </summary>
    Vector3[] vertices;
    Mesh mesh;
    public GameObject gmeIn;
    public GameObject gmeShapeTieSi;
    public GameObject gmePS;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmePointLight;
    public GameObject gmeSmoke_FeCl3;

    ParticleSystem psFlare;
    ParticleSystem psSparks;
    ParticleSystem psSmoke_FeCl3;

    LabObjectChem labObj;

    /// <summary>
    /// Latched heating flags; either one set to 3 makes Update write 3 into
    /// chemContainer.iHeatingType.
    /// </summary>
    int iHeatingType_TS;
    int iHeatingType_HC;

    private void Awake()
    {
        mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;

        // The post-increment means showName below uses ObjNameNO - 1 to get the same number: with
        // ObjNameNO at 5, both end in 5 and the counter becomes 6.
        this.gameObject.name = "试管" + (Lab3D.ObjNameNO++);

        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;

        labObj.name = this.gameObject.name;
        labObj.showName = "试管" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.prefabName = "Prefabs/Objects/3DRS_001_TieSi_S";

        labObj.isFreeObject = true;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The minimum y is raised 0.005 above the desktop so the object stays just above the
        // surface.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        // Only the minimum angles are set, taken from the rotation in the scene.
        labObj.limitMinEulerAngles = this.transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, "TieSi_S:TCBox_Face_TieSi_S");

        labObj.isMenuEnable = true;//对象可以被鼠标click激活菜单

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;

        labObj.labMenu.strMenu[0] = "注：货车显示菜单";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "移到";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "重置";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = string.Empty;

        labObj.chemContainer.isShowWDAndQY = false;

        Lab3D.labObjs.Add(labObj);
    }//end Awake
    private void Start()
    {
        // Detaching gmePS lets Update place it in world space each frame; OnDestroy must destroy
        // it explicitly because it is no longer a child.
        gmePS.transform.SetParent(null);

        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        iHeatingType_TS = 0;
        iHeatingType_HC = 0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.ClearYP();

        labObj.mass = 0.010f;

        labObj.chemContainer.AddYP("FeCl3", 0.010f);
        // Sets the iType entry for "FeCl3", using GetYPIndex to find the slot that AddYP just
        // filled.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("FeCl3")] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_FeCl3 = gmeSmoke_FeCl3.GetComponent<ParticleSystem>();

        psFlare.Stop();
        psSparks.Stop();
        psSmoke_FeCl3.Stop();

        gmePointLight.GetComponent<Light>().enabled = false;

        Lab3D.psWorlds.Add(psSmoke_FeCl3);
    }
    private void LateUpdate()
    {
        // Only runs while sparks are playing or a parent container is known. If no registered
        // object has parentName, the method returns early and also skips the smoke correction at
        // the end.
        if (psSparks.isPlaying || labObj.parentName != string.Empty)
        {
            ParticleSystem ps = psSparks;
            LabObjectChem labObjOther;

            labObjOther = null;
            foreach (var lop in Lab3D.labObjs)
            {
                if (lop.name == labObj.parentName)
                {
                    labObjOther = lop as LabObjectChem;
                    break;
                }
            }

            if (labObjOther == null)
            {
                return;
            }

            // Works in the parent container's local space so particles can be tested against its
            // HRStep rows of height and radius.
            Vector3 tTubePos = labObjOther.gmeObj.transform.InverseTransformPoint(ps.transform.position);

            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
            int pn = ps.GetParticles(particles);

            for (int k = 0; k < pn; k++)
            {
                Vector3 v3 = labObjOther.gmeObj.transform.InverseTransformPoint(particles[k].position);

                float fy = v3.y;
                float fx = v3.x;
                float fz = v3.z;
                float fWall = 0.001f;

                //粒子沿水平方向向外扩散
                float fdx = fx - tTubePos.x;
                float fdz = fz - tTubePos.z;
                float fJingmiR = Mathf.Sqrt(fdx * fdx + fdz * fdz);
                float fJingmiRad = Math3D.XYToRad(fdx, fdz);
                fJingmiR += 0.01f * Time.deltaTime;
                fx = tTubePos.x + fJingmiR * Mathf.Cos(fJingmiRad);
                fz = tTubePos.z + fJingmiR * Mathf.Sin(fJingmiRad);

                bool isOut = false;
                // Particles below the first HRStep height plus the 0.001 wall are culled.
                if (fy < labObjOther.labRongQi.HRStep[0, 0] + fWall)
                {
                    isOut = true;
                }
                else
                {
                    float fDist = Mathf.Sqrt(fx * fx + fz * fz);
                    // Finds the HRStep row pair around the particle height. If the height is above
                    // the last row, no pair matches and the particle is kept.
                    for (int i = 0; i < labObjOther.labRongQi.HRCount - 1; i++)
                    {
                        if (fy >= labObjOther.labRongQi.HRStep[i, 0] && fy < labObjOther.labRongQi.HRStep[i + 1, 0])
                        {
                            // Linearly interpolates the allowed radius and subtracts the wall.
                            // With rows (0, 0.01) and (0.1, 0.02) and fy 0.05, the factor is 0.5,
                            // so fr = 0.015 - 0.001 = 0.014.
                            float fr = labObjOther.labRongQi.HRStep[i, 1] + (1.0f - (labObjOther.labRongQi.HRStep[i + 1, 0] - fy) / (labObjOther.labRongQi.HRStep[i + 1, 0] - labObjOther.labRongQi.HRStep[i, 0])) * (labObjOther.labRongQi.HRStep[i + 1, 1] - labObjOther.labRongQi.HRStep[i, 1]) - fWall;
                            if (fDist > fr)
                            {
                                isOut = true;
                            }
                            break;
                        }
                    }
                }

                if (isOut)
                {
                    // Moving the particle far away and zeroing its lifetime makes it vanish on the
                    // particle system's next step.
                    particles[k].position = new Vector3(0, 1e30f, 0);
                    particles[k].remainingLifetime = 0.0f;
                }
                else
                {
                    particles[k].position = labObjOther.gmeObj.transform.TransformPoint(new Vector3(fx, fy, fz));
                }
            }

            ps.SetParticles(particles, pn);
        }

        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_FeCl3);
    }//end LateUpdate
    void Update()
    {
        LabObjectChem labObjOther = null;
        string oldParentName = labObj.parentName;

        float fDepth = 0;
        // A positive fDepth is treated as being above the parent's liquid; zero or less as being
        // inside it.
        labObjOther = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out fDepth);
        if (labObjOther != null)
        {
            labObj.parentName = labObjOther.name;
            labObj.chemContainer.parentLabObj = labObjOther;
            if (fDepth > 0)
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

        // A change of parent flags the container so its automatic reactions are recomputed.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float fhh = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("FeCl3")];

        // The emitter rises toward the item's origin as "FeCl3" is used up. With fhh 0.005, the
        // offset is 0.04 - 0.04 * 0.5 = 0.02; with a full 0.010, it is 0.
        Vector3 vgspdis = new Vector3(0, 0.04f - 0.04f * (fhh / 0.010f), 0);
        gmePS.transform.position = this.transform.TransformPoint(vgspdis);

        for (int h = 0; h < mesh.vertexCount; h++)
        {
            // Vertices below the burn height are collapsed onto one point at that height, hiding
            // the consumed part of the mesh.
            if (vertices[h].z < vgspdis.y)
            {
                vertices[h].x = 0;
                vertices[h].y = 0;
                vertices[h].z = vgspdis.y;
            }
        }
        mesh.vertices = vertices;

        // The red channel goes from 0.5 up to 1.0 between 300 and 555 degrees. At 427.5, (127.5 /
        // 255) / 2 = 0.25, giving a red of 0.75.
        if (labObj.chemContainer.wendu > 300)
        {
            float fRed = (labObj.chemContainer.wendu - 300) / 255f;
            if (fRed > 1)
            {
                fRed = 1;
            }
            fRed /= 2;
            gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(fRed + 0.5f, 0.50f, 0.50f);
        }
        else
        {
            gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.50f, 0.50f);
        }

        float fGas1 = 0;
        float fGas2 = 0;
        if (labObjOther == null)
        {
            // Outside any container, the O2 fraction is a fixed 0.21, which is below the 0.3
            // threshold that sparks need.
            fGas1 = 0.21f;
            fGas2 = 0;
        }
        else if (LabRongQi.WorldPositionInWitchRongQiInWater(gmePS.transform.position) != null)
        {
            fGas1 = 0;
            fGas2 = 0;
        }
        else
        {
            float fmol1 = 0;
            int iIndex = labObjOther.chemContainer.GetYPIndex("O2");
            if (iIndex != -1)
            {
                fmol1 = labObjOther.chemContainer.yp_mol[iIndex];
            }
            float fmol2 = 0;
            iIndex = labObjOther.chemContainer.GetYPIndex("Cl2");
            if (iIndex != -1)
            {
                fmol2 = labObjOther.chemContainer.yp_mol[iIndex];
            }

            // A near-zero gas total gives zero fractions instead of dividing by it.
            if (labObjOther.chemContainer.all_qiti_mol < 1e-10)
            {
                fGas1 = 0;
                fGas2 = 0;
            }
            else
            {
                fGas1 = fmol1 / labObjOther.chemContainer.all_qiti_mol;
                fGas2 = fmol2 / labObjOther.chemContainer.all_qiti_mol;
            }
        }

        if (labObj.chemContainer.isInParentLiquid)
        {
            fGas1 = 0;
            fGas2 = 0;
            if (labObjOther != null)
            {
                // Inside liquid, the temperature moves a tenth of the way toward the parent's each
                // frame: 100 against 20 becomes 92. Without a parent, it moves toward 20.
                labObj.chemContainer.wendu = labObj.chemContainer.wendu - (labObj.chemContainer.wendu - labObjOther.chemContainer.wendu) / 10;
            }
            else
            {
                labObj.chemContainer.wendu = labObj.chemContainer.wendu - (labObj.chemContainer.wendu - 20) / 10;
            }
        }

        if (fGas1 > 0.3f || fGas2 > 0.1f)
        {
            // Ignition needs heating type 3, or enough Cl2 together with a temperature above 200.
            // Setting iHeatingType_TS to 3 here is written back into the container at the end of
            // Update, so later frames stay lit without outside heat while "FeCl3" remains.
            if (labObj.chemContainer.iHeatingType == 3 || (fGas2 > 0.1f && labObj.chemContainer.wendu > 200))
            {
                if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("FeCl3")] > 0)
                {
                    iHeatingType_TS = 3;
                }

                if (!psFlare.isPlaying)
                {
                    psFlare.Play();
                }
                if (!psSparks.isPlaying && fGas1 > 0.3f)
                {
                    gmePointLight.GetComponent<Light>().enabled = true;
                    psSparks.Play();
                }
                if (fGas2 > 0.1f && (labObj.chemContainer.wendu > 200 || labObj.chemContainer.iHeatingType == 3))
                {
                    psSmoke_FeCl3.Play();
                }
            }
        }
        else
        {
            iHeatingType_TS = 0;
            psFlare.Stop();
            psSparks.Stop();
            psSmoke_FeCl3.Stop();
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // Sparks and the point light need more than 0.3 of O2; in a Cl2-only burn, only the flare
        // and smoke run.
        if (fGas1 <= 0.3f)
        {
            gmePointLight.GetComponent<Light>().enabled = false;
            psSparks.Stop();
        }

        // Clamps a negative amount to zero and stops every effect once the stock is gone.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("FeCl3")] <= 0)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("FeCl3")] = 0;
            iHeatingType_TS = 0;
            psFlare.Stop();
            psSparks.Stop();
            psSmoke_FeCl3.Stop();
            gmePointLight.GetComponent<Light>().enabled = false;
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // Picks a new random intensity between 1 and 2 each frame, which makes the light
            // flicker.
            gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2f);
        }

        if (iHeatingType_HC == 3 || iHeatingType_TS == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }

        // The link properties are refreshed both before and after FixPosition and FixVelocity, so
        // linked objects read the final position for this frame.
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
        // Publishes this object's current world position to every object linked to it.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while the object is on the Water layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("Water") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "XXFXL" snaps the object to the linked position plus its
            // stored offset and makes any Rigidbody kinematic.
            if (linkedTo.linkType != "XXFXL")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // "XXFXL" links only copy the linked object's z, and only when the object is on the
            // Water layer or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("Water") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                continue;

            GameObject linkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObj.transform.position.z);
        }
    }

    private void OnDestroy()
    {
        // Removes the smoke system from the shared list that Start added it to.
        Lab3D.psWorlds.Remove(psSmoke_FeCl3);
        DestroyImmediate(gmePS);
    }

}//end class _RS_TieSi_S : MonoBehaviour
