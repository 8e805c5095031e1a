/*
 * Registers this object as a lab object with position, rotation and velocity limits and a
 * one-entry menu, then each frame applies mouse-state rigidbody rules, link updates and the
 * desktop limits. On a trigger with a parentless object whose name starts with
 * "Lab85_3D:00010097770", it parents that object to itself, swaps bigNieZi for smallNieZi and sets
 * isHaveNa. While holding, reaching a matching target (by a short downward raycast in Update or by
 * trigger) moves it along a two-point DOTween path and starts MoveNieZi. That coroutine hands the
 * held object to NaParent, restores bigNieZi and moves this object away. isMove and isHaveNa are
 * shared by Update, OnTriggerEnter and the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;


public class chm_zenvano_014_NieZi : MonoBehaviour
{
    /// <summary>
    /// Created in Awake, so Start and Update depend on Awake having run first.
    /// </summary>
    private LabObject labObj;
    public GameObject bigNieZi;
    public GameObject smallNieZi;
    /// <summary>
    /// Set when an object is picked up in OnTriggerEnter and cleared in MoveNieZi; both drop paths
    /// require it.
    /// </summary>
    private bool isHaveNa;
    /// <summary>
    /// While true, Update moves the object to a looked-up layer each frame; the drop and mouseState
    /// checks test for the Default layer.
    /// </summary>
    private bool isMove;
    /// <summary>
    /// Target that receives the held object when MoveNieZi finishes.
    /// </summary>
    private GameObject NaParent;
    private GameObject Na;

    void Awake()
    {
        // The counter is read and then incremented, so showName uses ObjNameNO - 1 to get the same
        // number: if the counter is 5, the name ends in 5, the counter becomes 6, and showName
        // uses 6 - 1 = 5.
        gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(98054) + Lab3D.ObjNameNO++;
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(111642) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;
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
        // Keeps the object 0.080 inside the desktop on x and 0.040 on z, at least 0.005 above its
        // minimum y, with an upper y bound 2000 above the maximum.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.080f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.040f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.080f, Lab3D.labScene.desktopMax.y + 2000f, Lab3D.labScene.desktopMax.z - 0.040f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        // Z rotation uses limit type 0, unlike X and Y.
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = Vector3.zero;

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(16590));

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState[0] = 0;
        labObj.settingDialogName = string.Empty;

        // Registration in the shared list is the last step, after all fields are filled.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is reset to identity before Rotate, so the result is exactly eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        // Awake sets isRigidbody false, so this block only runs if that field changes before
        // Start.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();

        // Direction stays down; Update only moves the origin.
        ray = new Ray(transform.position, Vector3.down);
    }

    private Ray ray;
    private RaycastHit hit;
    void Update()
    {
        if (isMove)
        {
            gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(25751));
        }

        // Shifting then inverting gives a mask of every layer except the one named here, so the
        // raycast ignores objects on that layer.
        int layerMask = 1 << LayerMask.NameToLayer("Lab85_3D:00010097770");
        layerMask = ~layerMask;

        ray.origin = transform.position;
        if (Physics.Raycast(ray, out hit, 0.1f, layerMask))
        {
            GameObject rootObject = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);
            // A drop starts only on the Default layer with mouseState 0.
            if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 0)
            {
                if (rootObject.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966)) && isHaveNa)
                {
                    isMove = true;
                    ShowLine.IsResUse = true;
                    gameObject.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38753);
                    Lab3D.UpdatePlayerAndPlayerControl();
                    NaParent = rootObject;

                    // First point changes only the height, to 0.095 above the hit object; the
                    // second moves horizontally over it. From (1, 0.8, 2) with a target at (1.3,
                    // 0.7, 2.1): (1, 0.795, 2), then (1.3, 0.795, 2.1), over one second.
                    Vector3[] myVectorArray = new Vector3[2];
                    myVectorArray[0] = new Vector3(transform.position.x, hit.transform.position.y + 0.095f, transform.position.z);
                    myVectorArray[1] = new Vector3(hit.transform.position.x, myVectorArray[0].y, hit.transform.position.z);
                    gameObject.transform.DOPath(myVectorArray, 1.0f, PathType.Linear);
                    StartCoroutine(MoveNieZi());
                }
            }
        }

        // With mouseState 1 on Default, the object is laid at z -90, its minimum height rises to
        // 0.016 and its rigidbody is stopped; otherwise gravity and kinematic come back from
        // labObj and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0, 0, -90);
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.080f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.040f);
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Properties are refreshed, links applied, limits clamped, then properties refreshed again
        // so linked objects see the clamped position.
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
        // Publishes the current position to every linked property.
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // Links are not applied under the same condition that freezes the rigidbody in Update.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For other link types, the object is made kinematic and snapped to the linked
            // position plus its offset.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(11010))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For the looked-up type, only z is aligned to the target, on the Default layer or
            // when this is the only link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
            {
                GameObject targetGameObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetGameObject.transform.position.z);
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // The parent check skips objects already held by something; the picked object sits 0.012
        // below this one.
        if (other.name.StartsWith("Lab85_3D:00010097770") && other.transform.parent == null)
        {
            other.transform.SetParent(this.transform);
            other.transform.position = this.transform.position + new Vector3(0, -0.012f, 0);
            Na = other.gameObject;
            Na.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38753);
            isHaveNa = true;
            bigNieZi.SetActive(false);
            smallNieZi.SetActive(true);
            return;
        }

        bool isWater = other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28966));
        // Only the looked-up prefix or names starting with "Na" are drop targets.
        if (!isWater && !other.name.StartsWith("Na"))
        {
            return;
        }

        if (!isHaveNa)
        {
            return;
        }

        isMove = true;
        ShowLine.IsResUse = true;
        gameObject.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(38753);
        Lab3D.UpdatePlayerAndPlayerControl();

        if (isWater)
        {
            NaParent = other.gameObject;
        }
        else
        {
            // For "Na" names, the target is that object's parent.
            NaParent = other.transform.parent.gameObject;
        }

        Vector3[] myVectorArray = new Vector3[2];
        myVectorArray[0] = new Vector3(transform.position.x, other.transform.position.y+0.095f, transform.position.z);
        myVectorArray[1] = new Vector3(other.transform.position.x, myVectorArray[0].y, other.transform.position.z);
        gameObject.transform.DOPath(myVectorArray, 1.0f, PathType.Linear);
        StartCoroutine(MoveNieZi());
    }

    IEnumerator MoveNieZi()
    {
        // The two-second wait outlasts the one-second path, so the handover happens after arrival;
        // the held object then sinks 0.045 over 0.5 s.
        yield return new WaitForSeconds(2);
        Na.transform.parent = NaParent.transform;
        isMove = false;
        isHaveNa = false;
        Na.transform.DOMove(Na.transform.position + Vector3.down * 0.045f, 0.5f);
        bigNieZi.SetActive(true);
        smallNieZi.SetActive(false);
        yield return new WaitForSeconds(0.5f);
        // After the sink finishes, this object is moved to (0, 1000, 0).
        this.transform.position = new Vector3(0, 1000, 0);
    }

}
