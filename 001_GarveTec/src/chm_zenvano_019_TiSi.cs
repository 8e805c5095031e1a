/*
 * Registers a wire as a lab object with the Lab3D scene and then, each frame, simulates what
 * happens to it when dipped into containers and heated. Awake builds and registers the
 * LabObjectChem record, and Start fills its chemistry and caches the flame start positions; Update
 * depends on both having run. Each frame Update finds the container under gmeIn, builds up the Na
 * and K counters from that container's contents, tints the mesh by temperature, and above 340
 * plays one of three particle-flame pairs while draining the counters. It ends by syncing link
 * positions through the Lab3D helpers.
 */
using UnityEngine;

public partial class chm_zenvano_019_TiSi : MonoBehaviour
{
    private Mesh mesh;
    private Vector3[] vertices;
    public GameObject gmeIn;
    public GameObject gmeShapeTieSi;

    public GameObject gmeFireNa_1;
    public GameObject gmeFireNa_2;
    private ParticleSystem psFireNa_1;
    private ParticleSystem psFireNa_2;

    public GameObject gmeFireK_1;
    public GameObject gmeFireK_2;
    private ParticleSystem psFireK_1;
    private ParticleSystem psFireK_2;

    public GameObject gmeFireNaK_1;
    public GameObject gmeFireNaK_2;
    private ParticleSystem psFireNaK_1;
    private ParticleSystem psFireNaK_2;
    private LabObjectChem labObj;

    private int iHeatingType_TS;
    private int iHeatingType_HC;

    private Vector3 startPos_Na;
    private Vector3 startPos_K;
    private Vector3 startPos_NaK;

    public GameObject gmeBoLi;

    // Use this for initialization
    private void Awake()
    {
        mesh = gmeShapeTieSi.GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        psFireNa_1 = gmeFireNa_1.GetComponent<ParticleSystem>();
        psFireNa_2 = gmeFireNa_2.GetComponent<ParticleSystem>();

        psFireK_1 = gmeFireK_1.GetComponent<ParticleSystem>();
        psFireK_2 = gmeFireK_2.GetComponent<ParticleSystem>();

        psFireNaK_1 = gmeFireNaK_1.GetComponent<ParticleSystem>();
        psFireNaK_2 = gmeFireNaK_2.GetComponent<ParticleSystem>();

        // All six flame systems start stopped, so Update's isPlaying checks only become true once
        // a burn branch calls Play.
        psFireNa_1.Stop();
        psFireNa_2.Stop();
        psFireK_1.Stop();
        psFireK_2.Stop();
        psFireNaK_1.Stop();
        psFireNaK_2.Stop();

        labObj = new LabObjectChem();
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        // ObjNameNO is read and then incremented, and showName subtracts one, so both names carry
        // the same number: if ObjNameNO was 3, the object becomes LabObjTieSi3, showName ends in
        // #3, and the counter moves on to 4.
        gameObject.name = "LabObjTieSi" + Lab3D.ObjNameNO++;
        labObj.gmeObj = gameObject;
        labObj.showName = "铁丝#" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.settingDialogName = string.Empty;
        labObj.scale0 = transform.localScale;
        labObj.isFreeObject = true;
        //根据不同的容器可能不一样 都放在 KinematicObject 里 
        labObj.prefabName = "KinematicObject/" + "BuiltInName_TieSi";
        labObj.limitPYType = 2;
        labObj.name = gameObject.name;
        labObj.limitPZType = 2;
        // The lowest allowed position is 0.005 above the desktop minimum in y, while x, z and the
        // maximum follow the desktop bounds exactly.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // The current local rotation is stored as the minimum rotation limit.
        labObj.limitMinEulerAngles = this.transform.localEulerAngles;
        Lab3D.AddTCBoxA(labObj, "TCBox_TieSi");
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitEXType = 1;
        labObj.limitPXType = 2;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.chemContainer.isShowWDAndQY = false;
        Lab3D.labObjs.Add(labObj);

    }

    private void Start()
    {
        // Start puts the object back to the position, rotation and scale recorded in Awake, using
        // identity followed by Rotate so that eulerAngles0 is applied from a clean rotation.
        labObj.chemContainer.isMiFeng = true;
        labObj.mass = 0.01f;
        labObj.gmeObj.transform.localScale = labObj.scale0;
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        iHeatingType_TS = 0;
        iHeatingType_HC = 0;

        // The contents are cleared before K is added, so GetYPIndex("K") on the next line finds
        // the entry just created.
        labObj.chemContainer.ClearYP();
        labObj.chemContainer.AddYP("K", 0.01f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("K")] = 1;
        labObj.chemContainer.iHeatingType = 0;
        labObj.chemContainer.fMaxV = 1f;
        // These local positions are cached before any flame has been moved, because each burn
        // branch snaps its flame back here when it starts and then lowers it while it grows.
        startPos_Na = gmeFireNa_1.transform.localPosition;
        startPos_K = gmeFireK_1.transform.localPosition;
        startPos_NaK = gmeFireNaK_1.transform.localPosition;
    }

    private void setActive()
    {
        // Invoked two seconds after the Na-K flame stops, this hides gmeBoLi, which the Na-K
        // branch showed when that flame started.
        gmeBoLi.SetActive(false);
    }

    private float time_HCl;
    /// <summary>
    /// isHaveZZ becomes true once Na or K was found in a liquid, and enables the Cl branch below;
    /// time_HCl counts the seconds spent in that branch.
    /// </summary>
    private bool isHaveZZ;
    /// <summary>
    /// Na and K are per-second counters that rise while the container liquid holds those entries,
    /// are capped at 6, and fall by 0.2 per second while burning, so a full counter lasts 30
    /// seconds of flame.
    /// </summary>
    private float Na;
    private float K;
    private void Update()
    {
        float waterDistance;

        // While an iTween is attached and ShowLine.UseObj is this object, ShowLine.IsResUse is
        // set.
        if (gameObject.GetComponent<iTween>() != null)
        {
            if (ShowLine.UseObj == gameObject)
            {
                ShowLine.IsResUse = true;
            }
        }

        if ((Na > 0) || (K > 0))
        {
            // Once either counter is positive, any collider named "In" within 0.15 pulls the wire
            // to 0.07 above it over 0.5 s. The null check stops a new move from starting while one
            // is still attached.
            Collider[] hitColliders = Physics.OverlapSphere(this.transform.position, 0.15f);
            int i = 0;
            while (i < hitColliders.Length)
            {
                Collider c = hitColliders[i];
                if (c.name == "In")
                {
                    if (gameObject.GetComponent<iTween>() == null)
                    {
                        iTween.MoveTo(gameObject, c.transform.position + new Vector3(0, 0.07f, 0), 0.5f);
                    }
                }
                i++;
            }
        }

        // The parent name is captured before the container lookup, so a change can be detected
        // after it and the container can be flagged to re-run its automatic reactions.
        string parentName = labObj.parentName;
        waterDistance = 0;
        // waterDistance is gmeIn's height above the container's liquid surface. Here a positive
        // value counts as in the liquid, and a non-null container with waterDistance <= 0 counts
        // as in the vessel but not in the liquid.
        LabObjectChem witchRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out waterDistance);
        if (witchRongQi == null)
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        else
        {
            labObj.parentName = witchRongQi.name;
            labObj.chemContainer.parentLabObj = witchRongQi;
            if (waterDistance > 0)
            {
                labObj.chemContainer.isInParentLiquid = true;
                // Being in liquid resets the temperature to 20, which also puts out any flame
                // through the check that follows.
                labObj.chemContainer.wendu = 20f;

                // While Cl is present, 0.001 per second of it is removed and the parent link is
                // cleared for this frame. After five seconds isHaveZZ is reset, although the Na
                // and K checks below still read witchRongQi and can set it again.
                if (isHaveZZ && witchRongQi.name.StartsWith("LabObj"))
                {
                    int iHCl = witchRongQi.chemContainer.GetYPIndex("Cl");
                    if ((iHCl != -1) && (witchRongQi.chemContainer.yp_mol[iHCl] > 0))
                    {
                        witchRongQi.chemContainer.yp_mol[iHCl] -= 0.001f * Time.deltaTime;
                        time_HCl += Time.deltaTime;
                        labObj.parentName = string.Empty;
                        labObj.chemContainer.parentLabObj = null;
                        labObj.chemContainer.isInParentLiquid = false;
                        if (time_HCl > 5)
                        {
                            isHaveZZ = false;
                            time_HCl = 0;
                        }
                    }
                }

                int iNK = witchRongQi.chemContainer.GetYPIndex("Na");
                int iK = witchRongQi.chemContainer.GetYPIndex("K");
                if ((iNK != -1) && (witchRongQi.chemContainer.yp_mol[iNK] > 0))
                {
                    isHaveZZ = true;
                    Na += Time.deltaTime;
                    if (Na > 6)
                    {
                        Na = 6;
                    }
                }

                if ((iK != -1) && (witchRongQi.chemContainer.yp_mol[iK] > 0))
                {
                    isHaveZZ = true;
                    K += Time.deltaTime;
                    if (K > 6)
                    {
                        K = 6;
                    }
                }
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
        }

        if (parentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        // Any temperature up to 100 stops all three flame pairs, whatever the counters hold.
        if (labObj.chemContainer.wendu <= 100)
        {
            if (psFireK_1.isPlaying)
            {
                psFireK_1.Stop();
                psFireK_2.Stop();
            }
            if (psFireNaK_1.isPlaying)
            {
                psFireNaK_1.Stop();
                psFireNaK_2.Stop();
            }
            if (psFireNa_1.isPlaying)
            {
                psFireNa_1.Stop();
                psFireNa_2.Stop();
            }
        }

        if (labObj.chemContainer.wendu > 300)
        {
            // The red channel runs from 0.5 to 1. For example, at 427.5 degrees (427.5 − 300) /
            // 255 = 0.5, halved to 0.25, which gives red 0.75; from 555 upward the value is
            // clamped to 1 and red reaches 1.
            float hongdu = (labObj.chemContainer.wendu - 300) / 255.0f;
            if (hongdu > 1)
            {
                hongdu = 1;
            }
            hongdu /= 2f;

            gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(hongdu + 0.5f, 0.5f, 0.5f);

            if (labObj.chemContainer.wendu > 340)
            {
                // The combined flame takes priority over the single ones: only one branch runs per
                // frame, and the combined one needs both counters positive.
                if ((Na > 0) && (K > 0))
                {
                    if (psFireNaK_1.isPlaying == false)
                    {
                        gmeBoLi.SetActive(true);
                        WaringMessage._instance.ShowWarningMesssage("钠钾合金燃烧", 0, 4f);
                        psFireNaK_1.Play();
                        psFireNaK_2.Play();
                        // The sizes start at 0.03 and 0.02 and grow by 0.03 per second until the
                        // first reaches 0.05, which takes about 0.67 s, while the flame drifts
                        // down 0.005 per second.
                        psFireNaK_1.startSize = 0.03f;
                        psFireNaK_2.startSize = 0.02f;
                        gmeFireNaK_1.transform.localPosition = startPos_NaK;
                    }

                    if (psFireNaK_1.startSize < 0.05f)
                    {
                        psFireNaK_1.startSize += 0.03f * Time.deltaTime;
                        psFireNaK_2.startSize += 0.03f * Time.deltaTime;
                        gmeFireNaK_1.transform.localPosition += new Vector3(0, -0.005f * Time.deltaTime, 0);
                    }
                    Na -= Time.deltaTime * 0.2f;
                    K -= Time.deltaTime * 0.2f;
                    // The temperature is pinned at 500 so that the over-340 branch keeps running
                    // every frame until the counters run out.
                    labObj.chemContainer.wendu = 500f;
                }
                else if (K > 0)
                {
                    if (psFireK_1.isPlaying == false)
                    {
                        psFireK_1.Play();
                        psFireK_2.Play();
                        psFireK_1.startSize = 0.03f;
                        psFireK_2.startSize = 0.02f;
                        gmeFireK_1.transform.localPosition = startPos_K;
                    }

                    if (psFireK_1.startSize < 0.05f)
                    {
                        psFireK_1.startSize += 0.03f * Time.deltaTime;
                        // The second K flame grows by 0.02 per second, unlike the 0.03 used by the
                        // other pairs.
                        psFireK_2.startSize += 0.02f * Time.deltaTime;
                        gmeFireK_1.transform.localPosition += new Vector3(0, -0.005f * Time.deltaTime, 0);
                    }
                    K -= Time.deltaTime * 0.2f;
                    labObj.chemContainer.wendu = 500f;
                }
                else if (Na > 0)
                {
                    if (psFireNa_1.isPlaying == false)
                    {
                        psFireNa_1.Play();
                        psFireNa_2.Play();
                        psFireNa_1.startSize = 0.03f;
                        psFireNa_2.startSize = 0.03f;
                        gmeFireNa_1.transform.localPosition = startPos_Na;
                        _MessageTiShi_S._instance.ShowMessage("钠的热管爆了", "钠的热管体内装有金属钠，热的热管会释放热量！30年前钠的爆炸！");
                    }

                    if (psFireNa_1.startSize < 0.05f)
                    {
                        psFireNa_1.startSize += 0.03f * Time.deltaTime;
                        psFireNa_2.startSize += 0.03f * Time.deltaTime;
                        gmeFireNa_1.transform.localPosition += new Vector3(0, -0.005f * Time.deltaTime, 0);
                    }
                    Na -= Time.deltaTime * 0.2f;
                    labObj.chemContainer.wendu = 500f;
                }
            }
        }
        else
        {
            gmeShapeTieSi.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
        }

        // These checks stop each flame once its counters reach zero. The combined flame needs both
        // counters at or below zero before it stops.
        if (psFireNa_1.isPlaying)
        {
            if (Na <= 0)
            {
                psFireNa_1.Stop();
                psFireNa_2.Stop();
            }
        }
        if (psFireK_1.isPlaying)
        {
            if (K <= 0)
            {
                psFireK_1.Stop();
                psFireK_2.Stop();
            }
        }
        if (psFireNaK_1.isPlaying)
        {
            if ((K <= 0) && (Na <= 0))
            {
                psFireNaK_1.Stop();
                psFireNaK_2.Stop();
                Invoke(nameof(setActive), 2f);
            }
        }

        // The link properties are updated both before and after the link, position and velocity
        // fixes, so that objects linked to this one read the position it ends the frame with.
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
        // Each LinkToProperty gets the current world position of this object for its linked
        // objects to read.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Links are not applied while the object is on the Selected layer and Lab3D.mouseState is
        // 1, so the object is left where it is during that state.
        if ((gameObject.layer == LayerMask.NameToLayer("Selected")) && (Lab3D.mouseState == 1))
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "TieLink")
            {
                // For every link type other than TieLink, the wire is made kinematic and snapped
                // to the linked object's position plus the stored offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            //虽然锁住但还未移除连接时 执行这段   以防报错
            if ((labObj.gmeObj.layer == LayerMask.NameToLayer("Selected")) || (labObj.linkedTos.Count == 1))
            {
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
                {
                    GameObject gmeLinkedObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinkedObj.transform.position.z);
                }
            }
        }

    }
}
