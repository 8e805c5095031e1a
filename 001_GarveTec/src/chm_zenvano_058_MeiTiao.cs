/*
 * Simulates a magnesium ribbon that burns as a lab object. Awake registers it with Lab3D as a
 * LabObjectChem with desk position limits and a menu, and Start loads 0.05 mol of Mg and stops the
 * effects. Each Update sizes the ribbon from the remaining Mg and finds the container, if any,
 * around its tip. It works out that container's gas fractions (0.21 O2 in open air) and burns
 * while a fraction exceeds 0.1 and temperature exceeds 150. Start and stop of burning ramp
 * particle values over frames through isPSStarting and isPSStoping. The fade-out ends in a
 * coroutine that deletes the object one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class chm_zenvano_058_MeiTiao : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake by name prefix from Lab3D.Players; when several objects match, the last
    /// one found wins.
    /// </summary>
    private GameObject LvZhi_1;
    private GameObject LvZhi_2;

    private Mesh mesh;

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

    /// <summary>
    /// Fetched in Start from the matching gme objects, then driven every frame in Update through
    /// startSize, startSpeed and gravityModifier.
    /// </summary>
    private ParticleSystem psFlare;
    private ParticleSystem psSparks;
    private ParticleSystem psSmoke_Mg_O2;
    private ParticleSystem psSmoke_Mg_Cl2;
    public ParticleSystem psSmoke_Smoke;

    private LabObjectChem labObj;

    /// <summary>
    /// Burning state: 3 while burning, 0 otherwise. Effects start only on the change from 0 to 3,
    /// so they are not restarted every frame.
    /// </summary>
    private int iHeatingType_Mg;

    /// <summary>
    /// Takes priority over isPSStarting in Update and is not cleared in this class, so once set the
    /// fade-out always runs through to deletion.
    /// </summary>
    private bool isPSStoping;
    private bool isPSStarting;

    /// <summary>
    /// When true, Update raises the ribbon color by 0.1 per second on each channel while red is
    /// below 1.
    /// </summary>
    public bool isMoCa;

    private Material meiTiaoColor;

    private AudioSource rs_music;

    /// <summary>
    /// Set while touching a ChemLab_ST_ trigger and cleared on exit.
    /// </summary>
    [HideInInspector] public bool isInLvZhi;
    private GameObject lvZhi;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        rs_music = GetComponent<AudioSource>();

        foreach(GameObject gme in Lab3D.Players)
        {
            if (gme.name.StartsWith("LvZhi_1"))
            {
                LvZhi_1 = gme;
            }
            else if (gme.name.StartsWith("LvZhi_2"))
            {
                LvZhi_2 = gme;
            }
        }

        // Renderer.material returns a per-renderer instance, so the brightening in Update changes
        // only this ribbon.
        meiTiaoColor = gmeMeiTiao.transform.GetChild(0).GetComponent<MeshRenderer>().material;

        // Post-increment: with the counter at 4 the name is MeiTiao4 and the counter becomes 5, so
        // showName subtracts 1 to reuse 4.
        gameObject.name = "MeiTiao" + (Lab3D.ObjNameNO++);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "镁条" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.isFreeObject = true;
        // Stored so Start can reapply the initial transform.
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
        // Minimum height starts 0.005 above the desk; Update lowers it as the ribbon shortens.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        // The current angles are kept as the lower angle limit.
        labObj.limitMinEulerAngles = transform.localEulerAngles;

        Lab3D.AddTCBoxA(labObj, "镁条_0");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "参数";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "删除";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "铁丝";
        labObj.labMenu.iMenuState[2] = -1;

        labObj.settingDialogName = string.Empty;
        labObj.chemContainer.isShowWDAndQY = false;

        // Lab3D finds this object through this list, including the deletion by name at the end of
        // burning.
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Detached so the effects stay in world space. Update moves it by hand each frame, and
        // OnDestroy must destroy it because it is no longer a child.
        gmePS.transform.SetParent(null);

        // Changes the loaded material asset itself, so every user of that asset gets render queue
        // 2010.
        Material mt = Resources.Load("DorrerexMetal/NoCull", typeof(Material)) as Material;
        mt.renderQueue = 2010;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the stored Euler angles absolute rather than
        // added to the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        iHeatingType_Mg = 0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iHeatingType = 0;
        // The container is emptied first so only the Mg added next is present; 0.05 mol is the
        // full-length reference for scaling in Update.
        labObj.chemContainer.ClearYP();

        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("Mg", 0.05f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("Mg")] = 1;

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        psSmoke_Mg_O2 = gmeSmoke_Mg_O2.GetComponent<ParticleSystem>();
        psSmoke_Mg_Cl2 = gmeSmoke_Mg_Cl2.GetComponent<ParticleSystem>();

        // Effects and light start off until ignition.
        psFlare.Stop();
        psSparks.Stop();
        psSmoke_Mg_O2.Stop();

        gmePointLight.GetComponent<Light>().enabled = false;

        // Removed again in OnDestroy.
        Lab3D.psWorlds.Add(psSmoke_Mg_O2);
        Lab3D.psWorlds.Add(psSmoke_Mg_Cl2);
    }

    // LateUpdate is called every frame, if the MonoBehaviour is enabled.
    void LateUpdate()
    {      
        // Runs after Update has moved gmePS for this frame.
        LabRongQi.PSXiuZheng_RS_Smoke(psSparks);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_O2);
        LabRongQi.PSXiuZheng_RS_Smoke(psSmoke_Mg_Cl2);
    }

    // Update is called once per frame
    void Update()
    {
        float fL;

        float fMg;

        LabObjectChem LRQOut;

        Color meiTiaoColor0;

        float O2_qr_mol, liti_qr_mol;

        float O2_P, liti_qr_P;

        string parentName0;

        int iIndex_Mg;

        if (isMoCa)
        {
            meiTiaoColor0 = meiTiaoColor.color;
            if (meiTiaoColor0.r < 1)
            {
                meiTiaoColor.color += new Color(0.1f, 0.1f, 0.1f) * Time.deltaTime;
            }
        }

        gmePS.transform.position = transform.position;

        // The Mg entry always exists because Start added it.
        fMg = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")];

        // Length follows remaining Mg: 0.05 mol gives scale 1, 0.025 mol gives 0.5.
        gmeMeiTiao.transform.localScale = new Vector3(1, fMg / 0.05f, 1);
        gmeCollider.transform.localScale = new Vector3(1, fMg / 0.05f, 1);

        // Offset is 0.0735 × (1 − fMg/0.05): half the Mg left gives 0.03675. The desk limit drops
        // by the same amount so the shortened ribbon can still reach the desk.
        gmeIn.transform.localPosition = new Vector3(0f, 0.0735f - 0.0735f * fMg / 0.05f, 0f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f - (0.0735f - 0.0735f * fMg / 0.05f), Lab3D.labScene.desktopMin.z);

        gmePS.transform.position = gmeIn.transform.position;
        gmeCanBeFired.transform.localPosition = gmeIn.transform.localPosition;

        // Kept to detect a change of parent container this frame.
        parentName0 = labObj.parentName;

        // A positive fL is treated as above the liquid, zero or less as submerged.
        LRQOut = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmePS.transform.position, out fL);
        if (LRQOut != null)
        {
            labObj.parentName = LRQOut.name;
            labObj.chemContainer.parentLabObj = LRQOut;

            if (fL > 0)
                labObj.chemContainer.isInParentLiquid = false;
            else
                labObj.chemContainer.isInParentLiquid = true;
        }
        else
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        if (parentName0 != labObj.parentName)
        {
            // Tells the container that its reaction state must be recomputed after moving in or
            // out of a container.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        if (LRQOut != null)
        {
            O2_qr_mol = 0;
            liti_qr_mol = 0;

            iIndex_Mg = LRQOut.chemContainer.GetYPIndex("O2");
            if (iIndex_Mg != -1)
            {
                // The share of reactive gas is read from the "O2" entry of the container and the
                // share of the other gas from "liti". Both are fractions of all gas in the
                // container.
                O2_qr_mol = LRQOut.chemContainer.yp_mol[iIndex_Mg];
            }

            iIndex_Mg = LRQOut.chemContainer.GetYPIndex("liti");
            if (iIndex_Mg != -1)
            {
                liti_qr_mol = LRQOut.chemContainer.yp_mol[iIndex_Mg];
            }

            // A near-zero gas total would give huge fractions, so both are set to 0. Otherwise 0.3
            // mol O2 of 1.0 mol gas gives O2_P 0.3.
            if (LRQOut.chemContainer.all_qiti_mol < 1e-10)
            {
                O2_P = 0;
                liti_qr_P = 0;
            }
            else
            {
                O2_P = O2_qr_mol / LRQOut.chemContainer.all_qiti_mol;
                liti_qr_P = liti_qr_mol / LRQOut.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container the air is treated as 21% O2 with no liti.
            O2_P = 0.21f;
            liti_qr_P = 0;
        }

        // Submerged means no gas. Temperature then moves a tenth of the gap per frame toward the
        // container's value, or 20 without one: 310 with 20 gives 281.
        if (labObj.chemContainer.isInParentLiquid)
        {
            O2_P = 0;
            liti_qr_P = 0;

            if (LRQOut != null)
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - LRQOut.chemContainer.wendu) / 10;
            }
            else
            {
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - 20) / 10;
            }
        }

        // Open air passes at 0.21. Below both limits the else branch resets burning; with enough
        // gas but no Mg or 150 degrees or less, the state is left as it was.
        if (O2_P > 0.1f || liti_qr_P > 0.1f)
        {
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0 && labObj.chemContainer.wendu > 150)
            {
                labObj.chemContainer.iHeatingType = 3;

                // First burning frame: effects start small and isPSStarting grows them toward full
                // size.
                if (iHeatingType_Mg == 0)
                {
                    psFlare.Play();
                    psSparks.Play();

                    if (O2_P > 0.1f)
                        psSmoke_Mg_O2.Play();

                    if (liti_qr_P > 0.1f)
                        psSmoke_Mg_Cl2.Play();

                    psFlare.startSize = 0.03f;
                    psFlare.startSpeed = 0.015f;
                    psFlare.gravityModifier = -0.21f;
                    psSparks.startSpeed = 0.15f;

                    isPSStarting = true;

                    gmePointLight.GetComponent<Light>().enabled = true;
                }

                iHeatingType_Mg = 3;

                // Restarts smoke if a gas crosses 0.1 after ignition.
                if (O2_P > 0.1f && psSmoke_Mg_O2.isPlaying == false)
                {
                    psSmoke_Mg_O2.Play();
                }

                if (liti_qr_P > 0.1f && psSmoke_Mg_Cl2.isPlaying == false)
                {
                    psSmoke_Mg_Cl2.Play();
                }

                if (rs_music.isPlaying == false)
                {
                    rs_music.Play();
                    // Playback skips the first 0.6 s of the clip.
                    rs_music.time = 0.6f;
                }
            }
        }
        else
        {
            iHeatingType_Mg = 0;

            if (psFlare.isPlaying)
                isPSStoping = true;

            gmePointLight.GetComponent<Light>().enabled = false;

            rs_music.Stop();
        }

        // Clamps a negative Mg amount to 0 and ends burning, whatever the gas.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] > 0))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("Mg")] = 0;
            iHeatingType_Mg = 0;

            if (psFlare.isPlaying)
                isPSStoping = true;

            gmePointLight.GetComponent<Light>().enabled = false;
        }

        // Startsize falls 0.1 per second, so from 0.1 it drops below 0.01 in about 0.9 s. The
        // effects then stop and deletion is scheduled.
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
                psSmoke_Mg_O2.Stop();
                psSmoke_Mg_Cl2.Stop();

                StartCoroutine(waitForDelete());
            }
        }
        else if (isPSStarting)
        {
            // From 0.03 at 0.1 per second, size passes 0.1 after about 0.7 s and is then pinned to
            // the steady values.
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

        if (psFlare.isPlaying && isPSStoping == false && isPSStarting == false)
        {
            // Steady size follows O2: 0.21 gives 0.1, higher is capped at 0.1, 0.15 gives about
            // 0.092, and 0 (liti only) gives about 0.073.
            psFlare.startSize = 0.1f + (O2_P - 0.21f) / 0.79f * 0.1f;
            if (psFlare.startSize > 0.1f)
            {
                psFlare.startSize = 0.1f;
            }
            // Sparks are not capped: pure O2 gives 0.5 + 0.5 = 1.0.
            psSparks.startSpeed = 0.5f + (O2_P - 0.21f) / 0.79f * 0.5f;
        }

        // The extra smoke plays only while burning in open air.
        if (psFlare.isPlaying)
        {
            if (LRQOut != null)
            {
                psSmoke_Smoke.Stop();
            }
            else if (psSmoke_Smoke.isPlaying == false)
            {
                psSmoke_Smoke.Play();
            }
        }
        else
        {
            psSmoke_Smoke.Stop();
        }

        if (gmePointLight.GetComponent<Light>().enabled)
        {
            // New random intensity each frame gives a flicker.
            gmePointLight.GetComponent<Light>().intensity = Random.Range(1f, 2.0f);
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
            // Held at 310 while burning, so the 150 threshold stays met until Mg or gas runs out.
            labObj.chemContainer.wendu = 310;
        }

        // Link data is refreshed before and after the position fix, so linked objects read the
        // corrected position.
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

    /// <summary>
    /// Copies the current world position into each link-to entry.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach(Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Skipped while dragged in LinkLayer with mouseState 1. Links other than "LinkType" make the
    /// body kinematic and place it at the link position plus offset; "LinkType" copies only z, and
    /// only in LinkLayer or with a single link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("LinkLayer") && Lab3D.mouseState == 1)
            return;

        GameObject gmeLinked;
        foreach (Lab3D.LinkedTo ltt in labObj.linkedTos)
        {
            if (ltt.linkType != "LinkType")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = ltt.linkByProperty.position + ltt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("LinkLayer") || labObj.linkedTos.Count == 1)
            {
                gmeLinked = Lab3D.FindLabObjectByGuid(ltt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
            }
        }
    }

    /// <summary>
    /// OnDestroy is called when the MonoBehaviour will be destroyed.
    /// </summary>
    void OnDestroy()
    {
        // Undoes the registration done in Start and destroys the detached effects root.
        Lab3D.psWorlds.Remove(psSmoke_Mg_O2);
        Lab3D.psWorlds.Remove(psSmoke_Mg_Cl2);

        DestroyImmediate(gmePS);
    }

    void OnTriggerStay(Collider other)
    {
        LabObjectChem laborj1;
        LabObjectChem LRQOut;

        // When a ribbon held by a chm_zenvano_058_QianZi touches an ST container with solid inside, it
        // is released into that container upside down, 0.1 above it.
        if (other.gameObject.name.StartsWith("ChemLab_ST_") && Lab3D.mouseState == 0 && transform.parent != null)
        {
            LRQOut = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
            if (LRQOut.labRongQi.solidV > 0)
            {
                transform.parent.GetComponent<chm_zenvano_058_QianZi>().isHaveMT = false;
                transform.SetParent(null);
                transform.eulerAngles = new Vector3(0, 0, 180);
                transform.position = other.transform.parent.position + new Vector3(0, 0.1f, 0);

                // Set in this branch too, but lvZhi is not recorded here.
                isInLvZhi = true;
            }

            // Returns in both cases, so a held ribbon never heats the container.
            return;
        }

        if (!other.gameObject.name.StartsWith("ChemLab_ST_"))
            return;

        // Only a free ribbon goes on to snap and heat.
        if (transform.parent != null)
            return;

        isInLvZhi = true;
        lvZhi = other.gameObject;

        // While dragged in LinkLayer it is not snapped into place.
        if (gameObject.layer == LayerMask.NameToLayer("LinkLayer") && Lab3D.mouseState != 0)
            return;

        transform.position = other.transform.parent.position + new Vector3(0, 0.1f, 0);

        // Heats only when the flare is less than 0.05 above the container origin.
        if (!(gmeFlare.gameObject.transform.position.y - other.transform.parent.position.y < 0.05))
            return;

        laborj1 = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;

        // A burning ribbon heats a container holding both YP and O2 to 800 and then starts its own
        // fade-out, so it is used up once. A ribbon that is not burning resets the container to
        // 20.
        if (laborj1 != null && iHeatingType_Mg == 3)
        {
            if (laborj1.chemContainer.GetYPIndex("YP") != -1 && laborj1.chemContainer.GetYPIndex("O2") != -1)
            {
                laborj1.chemContainer.wendu = 800;
                laborj1.chemContainer.iHeatingType = 3;

                if (psFlare.isPlaying)
                    isPSStoping = true;
            }
        }
        else if (laborj1 != null && iHeatingType_Mg == 0)
        {
            laborj1.chemContainer.wendu = 20;
            laborj1.chemContainer.iHeatingType = 0;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving any ChemLab_ST_ trigger clears the state, even when another is still touched.
        if (other.gameObject.name.StartsWith("ChemLab_ST_"))
        {
            isInLvZhi = false;
            lvZhi = null;
        }
    }

    /// <summary>
    /// Waits a second so the fade-out finishes, then clears the holder's flag when the parent name
    /// has that prefix, and removes the object through Lab3D by name.
    /// </summary>
    IEnumerator waitForDelete()
    {
        yield return new WaitForSeconds(1);

        if (transform.parent != null)
        if (transform.parent.name.StartsWith("ChemLab_Renderavgv_"))
        {
            transform.parent.GetComponent<chm_zenvano_058_QianZi>().isHaveMT = false;
        }

        Lab3D.DeleteLabObject(labObj.name);
    }
}
