/*
 * Registers this object with Lab3D as a chemistry lab object, with desktop position limits and one
 * mouse link, and plays a particle effect while it touches the liquid. Awake builds labObj and
 * adds it to Lab3D.labObjs, and Start then clamps it through Lab3D. Each Update turns links on or
 * off from the limit types, moves the transform to follow linked objects, clamps again and
 * refreshes the link positions. LateUpdate runs after this and pins z to 0 whenever nothing is
 * linked.
 */
using UnityEngine;

public class CengXiZhiTiao : MonoBehaviour
{
    /// <summary>
    /// The record shared with the Lab3D helpers; every method here reads or updates it.
    /// </summary>
    private LabObjectChem labObj;

    /// <summary>
    /// When true, Update switches limitEXType from 0 to 1 once the object is on the
    /// LabCanNotCollider layer. The switch only goes one way.
    /// </summary>
    public bool canStand;

    // 目标物H，且物体碰撞到烧杯时，播放该粒子特效
    public bool canPlayPS;

    /// <summary>
    /// Counts seconds of contact with the liquid, and only while canPlayPS is set. It is never
    /// reset here, so once 30 seconds have built up the effect stays off.
    /// </summary>
    private float timer;                      // 记时器
    private ParticleSystem psNH4Cl;           // 粒子特效

    void Awake()
    {
        // Expects a child named PS_CuCl2 that has a ParticleSystem; without it this line throws
        // and the rest of Awake never runs.
        psNH4Cl = Lab3D.GetChildGameObjectByName(gameObject, "PS_CuCl2").GetComponent<ParticleSystem>();

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.type = "LabObjectChem";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
        labObj.mass = 0.001f;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;
        labObj.chemContainer.labObj = labObj; //chemContainer的全局标识必须为所属labObj
        // Keeps the object 0.005 inside the desktop bounds on x and z. The y bounds are the
        // desktop heights themselves.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 90);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;


        Lab3D.LinkToProperty link = new Lab3D.LinkToProperty();
        link.linkType = "mouse";
        link.linkNameSW = "";
        link.position = new Vector3(0, 0, 0);
        link._rangeMax.x = 0.005f;
        link._rangeMax.y = 0;
        link._rangeMin.x = -0.005f;
        link._rangeMin.y = -0.12f;
        link.rangeMin.x = 0;
        link.rangeMin.y = -0.12f;
        link.rangeMin.z = 0;
        link.isStrong = true;
        link.xRevType = 1;
        link.yRevType = 1;
        link.zRevType = 1;
        // Added here in Awake so Lab3D can find the object when Start calls FixPosition and
        // FixVelocity.
        Lab3D.labObjs.Add(labObj);
        labObj.linkToPropertys.Add(link);
    }
    void Start()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running one Update now means the first frame already has the same link state and clamped
        // position as later frames.
        Update();
    }

    void LateUpdate()
    {
        if (labObj.linkedTos.Count <= 0)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
    }

    void Update()
    {
        if (canStand == true && labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("LabCanNotCollider"))
        {
            labObj.limitEXType = 1;
        }

        if (labObj.limitEXType == 1)
        {
            if (labObj.limitEZType == 0)
            {
                // For example, with limitEXType 1 and limitEZType 0 the lowest y is the desktop
                // height plus 0.02; otherwise it is plus 0.005.
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z + 0.005f);
            }
            else
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.005f);
            }
        }

        // While EX is 0 or EZ is 1, every link except the mouse link is turned off, so the object
        // can still be dragged. Otherwise every link is turned on.
        if (labObj.limitEXType == 0 || labObj.limitEZType == 1)
        {
            foreach (Lab3D.LinkByProperty link in labObj.linkByPropertys)
            {
                link.isEnable = false;
            }

            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
            {
                if (link.linkType == "mouse") continue;
                link.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty link in labObj.linkByPropertys)
            {
                link.isEnable = true;
            }

            foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
            {
                link.isEnable = true;
            }
        }

        // The links must match the current position before Lab3D resolves linkedTos and the
        // transform moves.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Clamping can move the object, so the link positions are copied again and other objects
        // see the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // 粒子特效
    private void OnTriggerStay(Collider other)
    {
        if (other.name != "LiquidCuCl2") return;

        if (canPlayPS)
        {
            timer += Time.deltaTime;

            // The effect runs for the first 30 accumulated seconds of contact and is stopped after
            // that.
            if (timer < 30)
            {
                if (!psNH4Cl.isPlaying)
                {
                    psNH4Cl.Play();
                }
            }

            else if (psNH4Cl.isPlaying)
            {
                psNH4Cl.Stop();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Only the playback stops; timer keeps its count, so when the object touches the liquid
        // again the count carries on.
        if (other.name == "LiquidCuCl2")
        {
            if (psNH4Cl.isPlaying)
            {
                psNH4Cl.Stop();
            }
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
        {
            // Each link takes the object's own world position.
            link.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 计算link的transform属性
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // While the object is on that layer and Lab3D.mouseState is 1, the transform is left where
        // it is.
        if (gameObject.layer == LayerMask.NameToLayer("LabCanNotCollider") && Lab3D.mouseState == 1) return;

        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            if (link.linkType != "mouse")
            {
                // Non-mouse links make the body kinematic and snap it to the holder.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                continue;
            }

            // A mouse link changes only z, copying it from the linked object. This happens only on
            // the LabCanNotCollider layer or when that link is the only one.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabCanNotCollider") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(link.guid) != null)
                {
                    GameObject beLinkToGmeObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, beLinkToGmeObj.transform.position.z);
                }
            }
        }
    }
}
