/*
 * Registers a burning lab item with 0.1 mol of 盐 and animates it each frame from that amount.
 * Every frame it finds which container holds the gmeHuoXin tip and reads the oxygen mole fraction
 * of that container's gases, or assumes 0.21 when the tip is in no container. That fraction
 * decides flame size, smoke and whether the burning state in iHeatingType_HC is kept. The state is
 * then copied into the object's own chemContainer.iHeatingType. Awake builds labObj, which Start
 * and Update depend on.
 */
using UnityEngine;

public class _MuTiao_c : MonoBehaviour
{
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;

    private GameObject gmeSmoke;
    LabObjectChem labObj;

    /// <summary>
    /// Burning state: 3 while lit, 0 once put out. Only a fraction above 0.22 sets it to 3, so with
    /// the default 0.21 outside any container it never lights there.
    /// </summary>
    float iHeatingType_HC = 0;
    float fpersent = 0;
    float fO2mol;

    void Awake()
    {
        // The shared counter is read and then incremented, so showName uses ObjNameNO - 1 to get
        // the same number.
        this.gameObject.name = LanguageMan.GetText("MuTiao_3_1") + Lab3D.ObjNameNO.ToString(); Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = LanguageMan.GetText("MuTiao_3_1") + (Lab3D.ObjNameNO - 1).ToString();
        labObj.parentName = string.Empty;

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
        // Height is limited to at least 0.2 above the desktop minimum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        Lab3D.AddTCBoxA(labObj, LanguageMan.GetText("MuTiao_3_1"));
        Lab3D.labObjs.Add(labObj);

    }
    
    void Start()
    {
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "烟");

        // Resets the container to exactly 0.1 mol of 盐 with heating type 3; Update reruns this
        // when 盐 reaches zero.
        labObj.chemContainer.ClearYP();
        labObj.chemContainer.AddYP(Lab3D.YPName.盐.ToString(), 0.1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(Lab3D.YPName.盐.ToString())] = 1;
        labObj.chemContainer.iHeatingType = 3;

        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    void Update()
    {
        LabObjectChem parentLabObj = null;
        string oldParentName = labObj.parentName;
        float fDepth = 0;
        // fDepth comes back through out; a positive depth is treated as being outside the parent's
        // liquid, and zero or below as immersed.
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeHuoXin.transform.position, out fDepth);
        if (parentLabObj != null)
        {
            labObj.parentName = parentLabObj.name;
            labObj.chemContainer.parentLabObj = parentLabObj;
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

        // A parent change flags the container so its reactions are recomputed.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        float fYP = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.YPName.盐.ToString())];
        // The clamp further down keeps 盐 at 0.0001 or more, so this refill only fires if the
        // amount is zeroed before this line runs.
        if (fYP == 0)
        {
            Start();
        }
        // Length follows the remaining fraction of 0.1 mol: at 0.05 mol the body scales to 0.5 and
        // the tip sits at -0.2*0.5+0.0025 = -0.0975.
        gmeBodyCube.transform.localScale = new Vector3(1, fYP / 0.1f, 1);
        gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (fYP / 0.1f) + 0.0025f, 0);
        gmeFire.transform.position = gmeHuoXin.transform.position;

        var f = 0f;

        if (parentLabObj != null)
        {
            float fO2 = 0;
            int iO2 = parentLabObj.chemContainer.GetYPIndex(Lab3D.YPName.氧气.ToString());
            if (iO2 != -1)
            {
                fO2 = parentLabObj.chemContainer.yp_mol[iO2];
            }
            // Guards the division when the container holds practically no gas, which counts as no
            // oxygen.
            if (parentLabObj.chemContainer.all_qiti_mol < 1e-10)
            {
                f = 0;
            }
            else
            {
                f = fO2 / parentLabObj.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            f = 0.21f;
        }

        // Example: f = 0.31 gives a start size of 0.05*0.1+0.03 = 0.035. Between 0.03 and 0.22 the
        // flame shrinks but the state is left as it was, so it does not relight. At 0.03 or below
        // the fire goes out, with smoke only if it was lit.
        if (f > 0.22)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (f - 0.21f) + 0.03f;
            iHeatingType_HC = 3;
        }
        else if (f > 0.03)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.008f;
        }
        else
        {
            if (iHeatingType_HC == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
            iHeatingType_HC = 0;
            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        // The negated test also catches NaN. Once 盐 is spent it is pinned at 0.0001 and the fire
        // object is deactivated; nothing here reactivates it.
        if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.YPName.盐.ToString())] > 0.0001f))
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.YPName.盐.ToString())] = 0.0001f;
            if (iHeatingType_HC == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
            iHeatingType_HC = 0;
            gmeFire.SetActive(false);
            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
        }

        if (iHeatingType_HC == 3)
        {
            labObj.chemContainer.iHeatingType = 3;
        }
        else
        {
            labObj.chemContainer.iHeatingType = 0;
        }
    }

    /// <summary>
    /// Skips while this movable object is being dragged (mouseState 1). A "和" link only copies the
    /// linked object's z, and only when this object is movable or has a single link. Any other link
    /// makes it kinematic and pins it at the link's position plus its offset.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("CanMove"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo el in labObj.linkedTos)
        {
            GameObject goLinkto = null;
            if (el.linkType == "和")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("CanMove") || labObj.linkedTos.Count == 1)
                {
                    goLinkto = Lab3D.FindLabObjectByGuid(el.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, goLinkto.transform.position.z);
                }
            }
            else
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = el.linkByProperty.position + el.relativePosition;
            }
        }
    }
}
