/*
 * A Unity component that registers its GameObject as a lab object with the shared Lab3D scene
 * state, then keeps its physics and link positions in step each frame. Awake builds the labObj
 * record and adds it to Lab3D.labObjs. Start applies the rigidbody and container settings, then
 * runs Update once. Update switches the body between held and free physics, shows Cylinder while a
 * link is found, and moves the object to follow its links. Link slot positions are refreshed both
 * before and after that move.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class _YaSuoQiPing_S : MonoBehaviour
{
    /// <summary>
    /// Built in Awake and read by every other method, so Start, Update and the public methods need
    /// Awake to have run first.
    /// </summary>
    private LabObjectChem labObj;
    private GameObject gmeBody;
    public GameObject linkByCenter;
    public GameObject Cylinder;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public _YaSuoQiPing_S() {
        mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // ObjNameNO is post-incremented, so showName uses ObjNameNO - 1 to get the same number: a
        // counter of 7 gives name suffix 7, the counter becomes 8, and 8 - 1 gives showName suffix
        // 7.
        base.gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54482) + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = base.gameObject;
        labObj.name = base.gameObject.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54510) + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54522);
        labObj.position0 = base.transform.position;
        labObj.eulerAngles0 = base.transform.eulerAngles;
        labObj.scale0 = base.transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        // The object must carry a Rigidbody, or GetComponent returns null and reading mass throws.
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // X and z are inset 0.05 from the desktop bounds and y is not. A desktopMin.x of -1 gives
        // a limit of -0.95.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(18496);
        linkByProperty.linkNameSW = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54600);
        // One link at most. Its range is ±0.01 on x and y but only ±0.0001 on z.
        linkByProperty.maxLinkCount = 1;
        linkByProperty.rangeMin.x = -0.01f;
        linkByProperty.rangeMax.x = 0.01f;
        linkByProperty.rangeMin.y = -0.01f;
        linkByProperty.rangeMax.y = 0.01f;
        linkByProperty.rangeMin.z = -0.0001f;
        linkByProperty.rangeMax.z = 0.0001f;
        labObj.linkByPropertys.Add(linkByProperty);

        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54650));
        labObj.floatDates.Add(5f);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(0f, 0f, 0f);
        // iCount must match the length of both arrays; each state starts at -1.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19292);
        labObj.labMenu.strMenu[1] = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17342);
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.iMenuState[1] = -1;
        labObj.settingDialogName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54676);
        // Registration comes before the link refreshes so the slot positions are set before the
        // first frame.
        Lab3D.labObjs.Add(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // chemContainer is not created here, so it must already exist on labObj by the time Start
        // runs.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.isAutoFanYing = false;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.AddYP(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54832), 1f);
        // Running Update once applies the first frame's physics, visibility and link placement
        // before the engine's own first Update call.
        Update();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        // While held, the body has gravity off, is put to sleep and has its velocity zeroed.
        // Otherwise the saved flags are restored, it wakes, and only y velocity is kept, so it can
        // fall but not slide. For example, (0.3, -2, 0.1) becomes (0, -2, 0).
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            Vector3 velocity = labObj.gmeObj.GetComponent<Rigidbody>().velocity;
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, velocity.y, 0f);
        }

        if (Lab3D.FindLinkedByByLinkNameSW(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(54600)) != null)
        {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            Cylinder.GetComponent<Renderer>().enabled = false;
        }

        // The first refresh gives UpdateLinkTos and UpdateTransFormForLink current slot positions.
        // The second stores the positions after the move and clamp.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        // Only index 0 is written; Awake adds exactly one entry, so the list must not be emptied.
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Uses the same held test as Update, so link placement does not override a drag.
        if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // For any other link type, the object turns kinematic and snaps to the partner slot
            // plus relativePosition. Otherwise only z is copied from the linked object, and only
            // when it is on the held layer or has exactly one link.
            if (linkedTo.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                // A guid with no matching object is skipped; the lookup is then repeated to get
                // gmeObj.
                if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                {
                    continue;
                }
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
}
