/*
 * A movable lab object registers itself with Lab3D on wake and, once labObj.isDianRaning is set,
 * tweens the gmeHuoChai object to a point beside itself and then turns on the gmeFire particle
 * effect. Each frame it also settles its rigidbody, finds the container holding the flame point,
 * and puts the flame out when that container's O2 share of gas moles is under 6%. It then
 * refreshes its link data and transform. Contact with a few named objects makes its box collider a
 * trigger.
 */
using System;
using UnityEngine;

public partial class _LaZhu_S : MonoBehaviour
{
    Vector3 oldHuoChai;
    public GameObject gmeHuoChai;
    public GameObject gmeFire;
    public GameObject gmeSmoke;
    public int iDianRanState = 0;//0 need dianran 1,dianranning  2,dianran
    private LabObjectChem labObj; //封装三维空间的基本操作
    private float fpersent;
    private float fO2mol;
    private int state = 0;//0, begin

    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.isShowing =false;
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "拿起";
        labObj.parentName = string.Empty;
        labObj.gmeObj = this.gameObject;
        // ObjNameNO is post-incremented, so showName subtracts one to match: with ObjNameNO at 5
        // both names end in 5 and the counter moves to 6.
        labObj.gmeObj.name = "gmeLaZhu"+Lab3D.ObjNameNO++;
        labObj.name = this.gameObject.name;
        labObj.showName = "gmeLaZhu"+(Lab3D.ObjNameNO-1);
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isSeparateXZ = false;
        labObj.isFreeObject = true;
        labObj.isCastShadows = true;
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        // Position limits are copied from the shared desktop bounds, so the scene must exist
        // before this Awake runs.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitMinAngleVelocity = Vector3.zero;
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.chemContainer.fMaxV = 1f;
        //linkToProperty set
        Lab3D.LinkToProperty lp = new Lab3D.LinkToProperty();
        lp.linkNameSW = "gmeHuoChai";
        lp.xRevType = 2;
        lp.yRevType = 1;
        lp.zRevType = 1;
        // The linked gmeHuoChai may sit within ±0.03 on x relative to this object's position.
        lp.rangeMin.x = -0.03f;
        lp.rangeMin.y = 0.001f;
        lp.rangeMin.z = 0f;
        lp.rangeMax.x = 0.03f;
        lp.position = new Vector3(0f, 0f, 0f);
        lp.linkType = Lab3D.Link_Property;
        labObj.linkToPropertys.Add(lp);

        // Recorded before the object is hidden; the flame and the other object stay inactive until
        // lighting is requested.
        oldHuoChai = gmeHuoChai.transform.position;
        gmeFire.SetActive(false);
        gmeHuoChai.SetActive(false);
        labObj.position0 = this.transform.position;
        Lab3D.labObjs.Add(labObj);

        Lab3D.AddTCBoxA(labObj, "gmeLaZhu");
    }

    void Update()
    {
        if (labObj.isDianRaning)
        {
            if (iDianRanState == 0)
            {
                gmeHuoChai.transform.position += new UnityEngine.Vector3(0.02f, 0.0372f, 0f) * 3.0f;
                gmeHuoChai.SetActive(true);
                iTween.MoveTo(gmeHuoChai, this.transform.localPosition + new UnityEngine.Vector3(0.025f, 0.0372f, 0f) * 3.0f, 1f);
            }
        }
        // Lighting runs as a state machine. State 0 places the object at local (0.24, 0.1116, 0)
        // and starts a one-second tween to this object's position plus (0.075, 0.1116, 0), then
        // moves to state 1.
        if (labObj.isDianRaning)
        {
            if (iDianRanState == 0)
            {
                gmeHuoChai.transform.localPosition = new UnityEngine.Vector3(0.08f, 0.0372f, 0f) * 3.0f;
                gmeHuoChai.SetActive(true);
                iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new UnityEngine.Vector3(0.025f, 0.0372f, 0f) * 3.0f, 1f);
                iDianRanState = 1;
            }
            else if (iDianRanState == 1)
            {
                // While in state 1 the tween is reissued each frame until the object is within
                // 0.001 of the target. It is then hidden, parked at 1e8 on every axis and stopped,
                // and the fire is shown and played.
                if (UnityEngine.Vector3.Distance(gmeHuoChai.transform.position, this.gameObject.transform.position + new UnityEngine.Vector3(0.025f, 0.0372f, 0f) * 3f) < 0.001f)
                {
                    labObj.isDianRaning = false;
                    gmeHuoChai.SetActive(false);
                    gmeHuoChai.transform.position = new Vector3(1e+08f, 1e+08f, 1e+08f);
                    gmeFire.SetActive(true);
                    gmeFire.GetComponent<ParticleSystem>().Play();
                    iDianRanState = 2;
                    iTween.Stop(gmeHuoChai);
                }
                else
                {
                    iTween.MoveTo(gmeHuoChai, this.gameObject.transform.position + new UnityEngine.Vector3(0.025f, 0.0372f, 0f) * 3.0f, 1f);
                }
            }
        }
        // State 2 keeps the other object hidden and the fire object active on every later frame.
        if (iDianRanState == 2)
        {
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
                gmeHuoChai.transform.position = new Vector3(1e+08f, 1e+08f, 1e+08f);
            }
            if (!gmeFire.activeSelf)
            {
                gmeFire.SetActive(true);
            }
        }

        // While on the "desktop" layer with Lab3D.mouseState equal to 1, the body is held still.
        // Otherwise gravity is restored and only vertical speed is kept.
        if (this.gameObject.layer == LayerMask.NameToLayer("desktop") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
        }

        string oldParentName = labObj.parentName;
        float hStepY = 0f;
        // The container test uses the flame's world position, not the object's. A positive hStepY
        // counts as above the liquid; zero or less counts as in it, which stops the flame and
        // clears heating.
        LabObjectChem labRongQi = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out hStepY);
        if (labRongQi != null)
        {
            labObj.parentName = labRongQi.name;
            labObj.chemContainer.parentLabObj = labRongQi;
            if (hStepY > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
                labObj.chemContainer.iHeatingType = 0;//不用加热
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }
        }
        else
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        // Moving into or out of a container, or between containers, sets the flag for a reaction
        // refresh.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        //在某个容器，且与里面的气体(氧气)->发生火焰
        float percent = 0f;
        // Outside any container the O2 share is taken as 0.21. Inside one it is O2 moles over
        // total gas moles, and near-zero gas gives 0 to avoid division by zero. Example: 0.02 of
        // 0.1 mol gives 0.2 and the flame stays; 0.005 of 0.1 gives 0.05 and it goes out.
        if (labRongQi == null)
        {
            percent = 0.21f;
        }
        else
        {
            int indexO2 = labRongQi.chemContainer.GetYPIndex("O2");
            fO2mol = 0f;
            if (indexO2 != -1)
            {
                fO2mol = labRongQi.chemContainer.yp_mol[indexO2];
            }
            if (labRongQi.chemContainer.all_qiti_mol < 0.0000000001)
            {
                percent = 0f;
            }
            else
            {
                percent = fO2mol / labRongQi.chemContainer.all_qiti_mol;
            }
        }
        // Below 6% the flame stops and the state returns to 0, so it can be lit again. Smoke plays
        // only if heating type was 3 before the reset.
        if (percent < 0.06f)
        {
            //no  fire
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
            labObj.chemContainer.iHeatingType = 0;
            gmeFire.GetComponent<ParticleSystem>().Stop();
            iDianRanState = 0;
        }

        // Link data is refreshed both before and after the position and velocity fixes, so the
        // stored link positions match the final transform of this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //碰撞检测
    void OnCollisionStay(Collision collision)
    {
        // Once the collider is a trigger, the early return skips all further checks.
        BoxCollider boxCollider = this.gameObject.GetComponent<BoxCollider>();
        if (boxCollider.isTrigger)
        {
            return;
        }
        string otherName = collision.gameObject.name;
        // Only horizontal x distance is compared. The allowed gap grows from 0.0205 to 0.04 across
        // the five name prefixes, and contact within it turns this collider into a trigger.
        float dx = Mathf.Abs(this.gameObject.transform.position.x - collision.transform.position.x);
        if (otherName.StartsWith("gmePrefix1"))
        {
            if (dx <= 0.0205f)
            {
                boxCollider.isTrigger = true;
            }
        }
        else if (otherName.StartsWith("gmePrefix2"))
        {
            if (dx <= 0.0246f)
            {
                boxCollider.isTrigger = true;
            }
        }
        else if (otherName.StartsWith("gmePrefix3"))
        {
            if (dx <= 0.028f)
            {
                boxCollider.isTrigger = true;
            }
        }
        else if (otherName.StartsWith("gmePrefix4"))
        {
            if (dx <= 0.0305f)
            {
                boxCollider.isTrigger = true;
            }
        }
        else if (otherName.StartsWith("gmePrefix5"))
        {
            if (dx <= 0.04f)
            {
                boxCollider.isTrigger = true;
            }
        }
    }


    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Each link-to entry copies this object's current world position, which is what the linked
    /// gmeHuoChai range is measured from.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty lp in labObj.linkToPropertys)
        {
            lp.position = labObj.gmeObj.transform.position;
        }
    }
    //可以直接在桌子上拖动的物体，且可以链接到该物体
    public void UpdateTransFormForLink() //update this object transform only，不能改变其linkedBy 对象
    {
        //桌面定位
        if (this.gameObject.layer == LayerMask.NameToLayer("desktop") && Lab3D.mouseState == 1)
        {
            return;
        }
        // Links that are not property links force the body kinematic and snap this object to the
        // linker's position plus the stored offset. Property links only align z with the linked
        // object, and only when on the desktop layer or when it is the sole link.
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            if (lt.linkType != Lab3D.Link_Property)
            {
                //set to kinematic property
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }
            // fix trans
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("desktop") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObjLinkToBy = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                    labObj.gmeObj.transform.position.y, gmeObjLinkToBy.transform.position.z);
            }
        }
    }
}
