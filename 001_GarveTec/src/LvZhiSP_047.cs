/*
 * Makes a lab object that holds a "KONGQI" gas amount and burns as a fire particle effect, and
 * lets it sit inside vessels and be held by fixtures. Awake registers the object with Lab3D. Start
 * fills its chemistry container and caches the child objects and the base flame size, which Update
 * relies on every frame. Update shrinks the body cube as KONGQI drops and finds the container at
 * the flame's position. It reads that container's O2 share to size or put out the flame, and
 * handles placement and heat-driven ignition. OnTriggerStay and a parent temperature above 220
 * light the fire, and UpdateTransFormForLink moves the object with its links.
 */
using System;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;



public class LvZhiSP_047 : MonoBehaviour
{
    public LabObjectChem labObj = null;

    public Material MatBody = null;
    public GameObject gmeBodyCube = null;  

    public GameObject gmeFire = null;
    private GameObject gmeSmoke = null;
    private GameObject gmeGanGuoQian = null;
    private float _KongQiStartSize = 0f;
    
    private float smokeTime = 0;

    void Awake()
    {
        // The counter is read and then incremented, so showName subtracts one to get the same
        // number: with ObjNameNO at 5, name becomes "Lab5", the counter becomes 6, and showName is
        // "Lab" + (6 - 1) = "Lab5".
        gameObject.name = "Lab" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "Lab" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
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
        // The lowest allowed height is 0.017 above the desktop minimum, while x and z keep the
        // desktop bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.017f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        Lab3D.AddTCBoxA(labObj, "Lab");
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "退出实验";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        // 0.05 is the full KONGQI amount; Update divides by this same 0.05 to get the remaining
        // fraction.
        labObj.chemContainer.AddYP("KONGQI", 0.05f);
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("KONGQI")] = 1;
        labObj.chemContainer.iHeatingType = 0;
        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(gameObject, "ganguoqian");
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "smoke");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        // The flame size is cached once so that Update scales from this base value rather than
        // from a size it already changed.
        _KongQiStartSize = gmeFire.GetComponent<ParticleSystem>().startSize;
    }

    void Update()
    {
        // The KONGQI fraction scales the body cube: 0.05 mol gives (0.02, 0.0001, 0.02), and 0.025
        // mol gives half that on each axis.
        float fKongQi = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("KONGQI")];

        //缩小气体
        gmeBodyCube.transform.localScale = new Vector3((fKongQi / 0.05f) * 0.02f, (fKongQi / 0.05f) * 0.0001f, (fKongQi / 0.05f) * 0.02f);

        LabObjectChem lc = null;
        string strOldParentName = labObj.parentName;
        float fDistance = 0f;
        // This returns the container at the flame's position and sets fDistance; a positive
        // distance means above that container's liquid, and zero or less means inside it.
        lc = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out fDistance);

        if (lc != null)
        {
            labObj.parentName = lc.name;
            labObj.chemContainer.parentLabObj = lc;
            if (fDistance > 0f)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                // When the flame is submerged, the fire stops and heating is cleared.
                labObj.chemContainer.isInParentLiquid = true;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                labObj.chemContainer.iHeatingType = 0;
                for (int i = 0; i < lc.chemContainer.yp.Count; i++)
                {
                    // Each gas in the container that still has moles is added at 0.01 per second,
                    // but only while this object holds no liquid volume.
                    if (lc.chemContainer.yp[i].wutai == "QI" && lc.chemContainer.yp_mol[i] > 0f && labObj.chemContainer.all_yeti_tiji <= 0f)
                    {
                        labObj.chemContainer.AddYP(lc.chemContainer.yp[i].symbol, 0.01f * Time.deltaTime);
                        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(lc.chemContainer.yp[i].symbol)] = 1;
                    }
                }
            }

            // A gas with exactly zero moles in the container gets its yp_tiji set to 60.
            for (int h = 0; h < lc.chemContainer.yp.Count; h++)
            {
                if (lc.chemContainer.yp[h].wutai == "QI" && lc.chemContainer.yp_mol[h] == 0f)
                {
                    lc.chemContainer.yp_tiji[h] = 60f;
                }
            }
        }
        else
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
            lc = null;
        }

        // A change of container, including leaving one, marks the automatic reactions for an
        // update.
        if (strOldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float fO2Ratio = 0f;
        if (lc != null)
        {
            float fO2Mol = 0f;
            int k = lc.chemContainer.GetYPIndex("O2");
            if (k != -1)
            {
                fO2Mol = lc.chemContainer.yp_mol[k];
            }
            // Below 1E-10 total gas moles, the ratio is forced to 0 so nothing is divided by a
            // near-zero amount.
            if (lc.chemContainer.all_qiti_mol < 1E-10)
            {
                fO2Ratio = 0f;
            }
            else
            {
                fO2Ratio = fO2Mol / lc.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // With no container, open air is taken as 0.21 O2.
            fO2Ratio = 0.21f;
        }

        // Only a burning object (heating type 3) changes its flame. Above a 0.22 O2 share the base
        // size is scaled, so 0.5 at full KONGQI gives (0.05 × 0.29 + 0.1) = 0.1145 × base. Above
        // 0.03 the flame tracks the KONGQI fraction. At 0.03 or less, smoke plays and the fire
        // goes out.
        if (labObj.chemContainer.iHeatingType == 3)
        {
            if (fO2Ratio > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = (0.05f * (fO2Ratio - 0.21f) + 0.1f) * (fKongQi / 0.05f) * _KongQiStartSize;
            }
            else if (fO2Ratio > 0.03)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize * (fKongQi / 0.05f);
            }
            else
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }
        }

        // With no KONGQI left, the fire object is deactivated, so later ignition paths must call
        // SetActive(true) again.
        if (fKongQi <= 0f)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmeFire.SetActive(false);
        }

        // This branch runs only while the object is on the "BehindReal" layer and Lab3D.mouseState
        // equals 1.
        if (gameObject.layer == LayerMask.NameToLayer("BehindReal") && Lab3D.mouseState == 1)
        {
            //记录世界坐标
            Vector3 pos = gameObject.transform.position;
            // The height is clamped to at least 0.0421 so the object cannot sink below that level.
            if (pos.y < 0.0421f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.0421f, gameObject.transform.position.z);
            }
            if (!gmeGanGuoQian.activeInHierarchy)
            {
                gmeGanGuoQian.SetActive(true);
            }
            RaycastHit hit;
            // A collider whose name starts with "interactionFixFixVessels" within 3 units below
            // takes the object as its child at local offset (0.4, -2, 0).
            if (Physics.Raycast(new Ray(gameObject.transform.position, Vector3.down), out hit, 3f) && hit.collider.name.StartsWith("interactionFixFixVessels"))
            {
                //设置为被装物
                gameObject.transform.parent = hit.collider.gameObject.transform;
                gameObject.transform.localPosition = new Vector3(0.4f, -2f, 0f);
            }
        }
        else
        {
            // Outside that branch, gmeGanGuoQian is shown only while the fire is active and the
            // object has no parent.
            if (gmeFire.activeInHierarchy && transform.parent == null)
            {
                if (!gmeGanGuoQian.activeInHierarchy)
                {
                    gmeGanGuoQian.SetActive(true);
                }
            }
            else
            {
                gmeGanGuoQian.SetActive(false);
            }
        }

        // This needs the parent's name to match exactly, and it reads the parent's parent, so that
        // object must exist in the hierarchy.
        if (transform.parent != null && transform.parent.gameObject.name == "interactionFixFixVessels")
        {
            foreach (LabObject labObject in Lab3D.labObjs)
            {
                LabObjectChem labChem = labObject as LabObjectChem;
                if (labChem == null)
                {
                    continue;
                }
                // The temperature is copied from the lab object whose gmeObj is the parent's
                // parent.
                if (labChem.gmeObj == transform.parent.parent.gameObject)
                {
                    labObj.chemContainer.wendu = labChem.chemContainer.wendu;
                }
                // The ignition check runs for every lab object in the loop, but once the fire is
                // playing the condition blocks a second start.
                if (labObj.chemContainer.wendu > 220f && (!gmeFire.activeInHierarchy || !gmeFire.GetComponent<ParticleSystem>().isPlaying))
                {
                    gmeFire.SetActive(true);
                    gmeFire.GetComponent<ParticleSystem>().Play();
                    labObj.chemContainer.iHeatingType = 3;
                    labObj.chemContainer.isAutoFanYingNeedUpdate = true;
                }
            }
        }
    }

    /// <summary>
    /// Contact with "bg0" sets burning on every physics step and adds up smokeTime. The total
    /// carries across separate contacts because it resets only when the fire actually starts, one
    /// second or more later.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name.Equals("bg0"))
        {
            labObj.chemContainer.iHeatingType = 3;
            smokeTime += Time.deltaTime;
            if (smokeTime >= 1f && (!gmeFire.activeInHierarchy || !gmeFire.GetComponent<ParticleSystem>().isPlaying))
            {
                gmeFire.SetActive(true);
                gmeFire.GetComponent<ParticleSystem>().Play();
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
                smokeTime = 0f;
            }
        }
    }

    /// <summary>
    /// This does nothing under the same layer and mouse state that Update treats specially.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("BehindReal") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedto in labObj.linkedTos)
        {
            // A link other than "BottleMouth" makes the body kinematic and places it at the linked
            // position plus its relative offset; this needs a Rigidbody on the object.
            if (linkedto.linkType != "BottleMouth")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 pos = linkedto.linkByProperty.position + linkedto.relativePosition;
                labObj.gmeObj.transform.position = pos;
                labObj.gmeObj.transform.position = pos;
                continue;
            }
            // A "BottleMouth" link applies only on the "BehindReal" layer or when it is the sole
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("BehindReal") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            if (Lab3D.FindLabObjectByGuid(linkedto.guid) == null)
            {
                continue;
            }
            //处于瓶口 就是瓶口的坐标
            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedto.guid).gmeObj;
            // Only z is taken from the linked object, so the object lines up with the bottle mouth
            // while keeping its own x and y.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
    }
}
