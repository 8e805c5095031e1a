/*
 * Registers this object as a movable lab object on the desktop, then watches the gmeJiuJingDeng
 * object. Awake builds a LabObject with placement limits and adds it to Lab3D, and Start caches
 * the _JiuJingDeng_S component and hides gmePlanes. Each Update checks whether that component's
 * iDianRanState is 2 and this object is held near a point just above gmeJiuJingDeng. If so, it
 * lifts the object into place and freezes Lab3D for two seconds. It then moves the object aside,
 * hides its mesh, shows gmePlanes and makes it ungraspable. UpdateTransFormForLink makes the
 * object follow the objects it is linked to.
 */
using UnityEngine;

public class chm_chu_011_HuoChaiA : MonoBehaviour
{
    //==========
    public GameObject gmeJiuJingDeng;
    public GameObject gmePlanes;
    _JiuJingDeng_S script_JiuJingDeng;
    
    float fTimeStart;
    float fTimeEnd;

    bool isStart = false;

    LabObject labObj;

    //==========
    // Add Mono Behaviour Messages.
    void Awake()
    {
        // The shared counter is read and then incremented, so each instance gets its own suffix; a
        // counter of 5 gives "Box5" and leaves 6.
        gameObject.name = "Box" + Lab3D.ObjNameNO++;
        labObj = new LabObject();

        //Variable init for run mode.
        labObj.type = "";
        labObj.prefabName = "";
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.parentName = "";
        labObj.isSeparateXZ = true;
        // X and Z stay 0.03 inside the desktop edges, and Y runs from 0.005 above the desktop
        // minimum up to 3 above its maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.03f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.03f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.03f, Lab3D.labScene.desktopMax.y + 3f, Lab3D.labScene.desktopMax.z - 0.03f);
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;

        // The object is registered with the "0_omb_chu_011" tag before it joins Lab3D.labObjs.
        Lab3D.AddTCBoxA(labObj, "0_omb_chu_011");
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // This runs in Start, after every Awake, so gmeJiuJingDeng is set up before its component
        // is read here.
        script_JiuJingDeng = gmeJiuJingDeng.GetComponent<_JiuJingDeng_S>();
        gmePlanes.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (script_JiuJingDeng.iDianRanState == 2)
        {
            // The target is 0.1 above gmeJiuJingDeng, and the object must be within 0.07 of it.
            if (Vector3.Distance(gameObject.transform.position, gmeJiuJingDeng.transform.position + new Vector3(0f, 0.1f, 0f)) < 0.07f)
            {
                // isStart latches, so the start time, the first tween and the freeze happen only
                // once.
                if (!isStart)
                {
                    fTimeStart = Time.realtimeSinceStartup;
                    iTween.MoveTo(gameObject, gmeJiuJingDeng.transform.position + new Vector3(0f, 0.117f, 0f), 1f);
                    Lab3D.isFreeze = true;
                    isStart = true;
                }

                // realtimeSinceStartup ignores Time.timeScale, so the two seconds pass even while
                // the scene is frozen.
                if (Time.realtimeSinceStartup - fTimeStart > 2f)
                {
                    iTween.MoveTo(gameObject, gmeJiuJingDeng.transform.position + new Vector3(0.15f, 0.117f, 0f), 1f);
                    // This layer is what UpdateTransFormForLink checks when deciding whether to
                    // move the object.
                    gameObject.layer = LayerMask.NameToLayer("NotGrasped");
                    gmePlanes.SetActive(true);
                    gameObject.GetComponent<MeshRenderer>().enabled = false;
                    Lab3D.isFreeze = false;
                }
            }
        }
    }

    //==========
    public void UpdateTransFormForLink()
    {
        // An ungraspable object is not moved while Lab3D.mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("NotGrasped") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // A link with a type snaps the object to the linked position plus its stored offset,
            // and makes its body kinematic.
            if (linkedTo.linkType != "")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 pv = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                labObj.gmeObj.transform.position = pv;
                labObj.gmeObj.transform.position = pv;
                continue;
            }

            // For an untyped link, only Z is copied from the linked object, and only when the
            // object is ungraspable or has exactly one link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("NotGrasped") || labObj.linkedTos.Count == 1)
            {
                GameObject linkedGme = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGme.transform.position.z);
            }
        }
    }

}
