/*
 * Sets up a desk-bound lab object and, each frame, keeps its links and position in step with the
 * objects it is attached to. A trigger contact from a matching collider snaps it beside that
 * object and starts a four-second phase. During that phase it bobs up and down, and the other
 * object's chm_zenvano_058_MeiTiao component gets isMoCa set. The fields MoCaToMeiTiao, timeToMoCa
 * and meiTiao carry that phase from OnTriggerEnter into Update. Awake must run first, because
 * Start and Update both read labObj.
 */
using UnityEngine;
using DG.Tweening;
using System.Runtime.CompilerServices;

public class chm_zenvano_058_ShaZhi : MonoBehaviour
{
    private LabObject labObj;
    /// <summary>
    /// Stays true until Update first sees the object on a certain layer; while it is true,
    /// OnTriggerEnter ignores every contact.
    /// </summary>
    private bool isFirstClick = true;
    private bool MoCaToMeiTiao;
    /// <summary>
    /// Seconds elapsed in the current phase. While it is zero, Update starts the tween; while it is
    /// nonzero, OnTriggerEnter rejects new contacts.
    /// </summary>
    private float timeToMoCa;
    private GameObject meiTiao;
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        gameObject.name = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(112566) + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(112584) + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;
        labObj.parentName = string.Empty;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.scale0 = transform.localScale;

        labObj.isKinematic = false;
        labObj.isFreeObject = true;
        labObj.limitPZType = 2;
        labObj.isUseGravity = false;

        labObj.isRigidbody = false;
        labObj.isCastShadows = true;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // The floor sits 0.001 above the desktop. Update raises it to 0.02 once the object first
        // reaches the checked layer.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.001f, Lab3D.labScene.desktopMin.z);
        labObj.limitEZType = 0;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        // Registers a bounding box and adds the object to the global list, so Lab3D routines can
        // find and constrain it.
        Lab3D.AddTCBoxA(labObj, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(112592));
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    // Update is called once per frame

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Runs at most once, because isFirstClick is cleared here: it resets the child's rotation
        // and lifts the minimum height.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && isFirstClick)
        {
            transform.GetChild(0).localEulerAngles = new Vector3(0f, 0f, 0f);
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.02f, Lab3D.labScene.desktopMin.z);
            isFirstClick = false;
        }

        // Runs only on the first frame of a phase, before timeToMoCa grows. Eight yoyo loops of
        // 0.5 s take 4 s, which matches the cutoff below, and an even count ends at the start
        // height.
        if (MoCaToMeiTiao && timeToMoCa == 0f)
        {
            transform.DOMove(transform.position + new Vector3(0f, 0.03f, 0f), 0.5f, false).SetLoops(8, LoopType.Yoyo);
            if (meiTiao)
            {
                meiTiao.GetComponent<chm_zenvano_058_MeiTiao>().isMoCa = true;
            }
        }

        if (MoCaToMeiTiao)
        {
            timeToMoCa += Time.deltaTime;
            if (timeToMoCa > 4f)
            {
                // Clearing all three fields lets OnTriggerEnter accept a new contact.
                MoCaToMeiTiao = false;
                meiTiao = null;
                timeToMoCa = 0f;
            }
        }

        // While the phase is active, the partner and its parent are moved to another layer.
        // ShowLine.IsResUse is set if either one is ShowLine.UseObj.
        if (meiTiao != null && meiTiao.transform.parent != null && MoCaToMeiTiao)
        {
            meiTiao.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            meiTiao.transform.parent.gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            if (ShowLine.UseObj == meiTiao)
            {
                ShowLine.IsResUse = true;
            }
            else if (ShowLine.UseObj == meiTiao.transform.parent.gameObject)
            {
                ShowLine.IsResUse = true;
            }
        }

        // Link data is refreshed both before and after the position fix, so linked objects read
        // the corrected position.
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

    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Each outgoing link stores this object's current world position for whatever is linked to
        // it.
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            ltp.position = labObj.gmeObj.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // While the object is on the checked layer and Lab3D.mouseState is 1, links do not move
        // it.
        if (gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // For other link types, the body becomes kinematic and follows the parent's position
            // plus an offset. For this type, only z is copied, and only on the checked layer or
            // when there is a single link.
            if (lt.linkType != JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) || labObj.linkedTos.Count == 1)
            {
                GameObject gObj = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gObj.transform.position.z);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
    {
        // Only colliders whose name starts with the given prefix can start a phase.
        if (!other.name.StartsWith(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(60814)))
        {
            return;
        }
        if (isFirstClick)
        {
            return;
        }
        if (timeToMoCa != 0f)
        {
            return;
        }
        // meiTiao is set before the checks below, so an early return leaves it assigned while
        // MoCaToMeiTiao stays false.
        meiTiao = other.gameObject;
        if (meiTiao.GetComponent<chm_zenvano_058_MeiTiao>().isInLvZhi)
        {
            return;
        }
        if (meiTiao.GetComponent<chm_zenvano_058_MeiTiao>().isMoCa)
        {
            return;
        }
        gameObject.layer = LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
        if (ShowLine.UseObj == gameObject)
        {
            ShowLine.UseObj = null;
        }
        // Snaps 0.045 below an unparented collider, or 0.015 above a parented one.
        if (other.transform.parent == null)
        {
            transform.position = other.transform.position + new Vector3(0f, -0.045f, 0f);
        }
        else
        {
            transform.position = other.transform.position + new Vector3(0f, 0.015f, 0f);
        }
        // The next Update sees this flag with timeToMoCa at zero and starts the bobbing tween.
        MoCaToMeiTiao = true;
    }
}
