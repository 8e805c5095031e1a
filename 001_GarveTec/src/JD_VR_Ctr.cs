/*
 * Drives one SteamVR hand controller in a 3D lab scene. Each frame it reads the controller's
 * buttons, trackpad and pose into the static ShowLine state, picks lab objects by ray or by
 * trigger contact, and moves the held object either rigidly with the hand or along planes, lines
 * and box limits from Lab3D translate controls. Update always runs PlayerInputTest first, then
 * branches into creation, release, teleport or trackpad locomotion, UI pointing, or the select and
 * grab path. ChooseUse fills UseObj, the grab-mode flags, HitParnet, ChildIndex and
 * relativeVector3; CtrUse and MoveGameObjectByVROperator read them on later frames until
 * ReleasedUse restores the parent and clears them. A dashed parabolic arc of LineRenderer segments
 * marks the teleport target, and it shares one material with the stylus line.
 */
using JLSGUbWRWlHBPFk832;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.SceneManagement;
using Valve.VR;

public partial class JD_VR_Ctr : MonoBehaviour
{
    /// <summary>
    /// Plane that constrained moves are projected onto. Start looks it up by one of two names, and
    /// MoveGameObjectByVROperator reparents and reorients it for every constrained move.
    /// </summary>
    public GameObject TCControlPlane;

    /// <summary>
    /// Read by CtrUse to send the held object through MoveGameObjectByVROperator instead of
    /// parenting it to the hand.
    /// </summary>
    public bool isHasTCBoxA = false;

    public GameObject VRCanvasPos;
    public GameObject VRCanvas;
    public GameObject HandModel;

    /// <summary>
    /// Stylus colour while the ray targets nothing usable. colorStay below is used while it hovers
    /// a pickable object or the UI.
    /// </summary>
    private Color colorExit = new Color(1f, 0.01f, 0.01f);

    private Color colorStay = new Color(1f, 0.02f, 1f);
    /// <summary>
    /// ///射线
    /// </summary>
    public GameObject RayOrigin;
    public GameObject BiaoDian;
    /// <summary>
    /// Latest ray hit from RayCastObj. ChooseUse reads it in the same frame for the grab point and
    /// the grab offset.
    /// </summary>
    RaycastHit hit;
    /// <summary>
    /// Pointer line drawn from RayOrigin. Point 0 is set every frame in Update, and point 1 by
    /// whichever branch handles the frame.
    /// </summary>
    private LineRenderer _stylusLine;

    /// <summary>
    /// Runtime copy of the pointer material. The stylus and every arc dash share it, so the red or
    /// green set in GetHitTime also tints the stylus.
    /// </summary>
    Material handMater;

    /// <summary>
    /// Pop-up menu canvas that ChooseUse keeps beside the selected object. canvas_VR_2 below is the
    /// second canvas moved with it.
    /// </summary>
    private GameObject canvas_VR;

    private GameObject canvas_VR_2;

    private CameraMain_S cameraMain;
    private GameObject gmeFaMen;

    /// <summary>
    /// ///抛物线
    /// </summary>
    public GameObject Line_Parent;
    /// <summary>
    /// Layers the teleport arc can land on; GetHitTime linecasts each arc segment against this
    /// mask.
    /// </summary>
    public LayerMask HitLayer;

    [Range(0, 1f)]
    private float segmentBreak;
    [Range(0, 10f)]
    private float startVelocity;
    float currentTime;
    float currentTimeOffset;
    float hitTime;         // 命中目标的运行时间
    float arcDuration;     // 抛物线运行时间
    float arcTimeOffset;   // 抛物线开始时间
    bool IsUseGravity = true;

    /// <summary>
    /// Number of dash LineRenderers. CreateArc builds this many, and DrawArc, GetHitTime and
    /// HideLine all loop up to it.
    /// </summary>
    int segmentCount;
    /// <summary>
    /// One LineRenderer per dash, created in CreateArc under Line_Parent and indexed
    /// 0..segmentCount-1.
    /// </summary>
    List<LineRenderer> LineRendererList;
    RaycastHit hitInfo;

    /// <summary>
    /// Set by GetHitTime only when some arc segment hits HitLayer. PlayerMove teleports on axis
    /// release only while it is true.
    /// </summary>
    bool _canMove = false;

    // The arc's start velocity, a held object's place in the hand, and the offset from the hand's
    // hit point to the object it moves.
    Vector3 arcSpeed;
    Vector3 localPosition;
    Vector3 relativeVector3;

    public float LMD;

    #region
    /// <summary>
    /// hapticAction drives the axis-press flags, uiInteractAction the trigger flags, and touchPos
    /// gives the 2D trackpad position read while it is touched.
    /// </summary>
    public SteamVR_Action_Boolean hapticAction;
    public SteamVR_Action_Boolean uiInteractAction;
    public SteamVR_Action_Vector2 touchPos;

    /// <summary>
    /// touch marks the trackpad as touched, and menu snaps VRCanvas back to VRCanvasPos.
    /// </summary>
    public SteamVR_Action_Boolean touch;
    public SteamVR_Action_Boolean menu;

    /// <summary>
    /// Which hand's input these actions are read from.
    /// </summary>
    public SteamVR_Input_Sources handType;
    #endregion

    /// <summary>
    /// Trackpad angle from the previous touched frame. PlayerInputTest compares it with the new
    /// angle to find the slide direction, and a touch release resets it to 0.
    /// </summary>
    private float LastFrameAngle;
    private float _moveAngle;

    #region
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Registers the hand model as the shared controller object and renames it to the shared
        // name. Without a model, an empty object with that name stands in until VRStart sets
        // VRcontroller_obj from HandModel.
        if (HandModel)
        {
            ShowLine.VRcontroller_obj = HandModel;
            HandModel.name = ShowLine.VRcontroller_name;
        }
        else
            ShowLine.VRcontroller_obj = new GameObject(ShowLine.VRcontroller_name);

        // ShowLine fields are static, so values from an earlier instance would persist. Clearing
        // these keeps a stale press or UI state from acting before the first input poll.
        ShowLine.TriggerPressedThisFrame = false;

        ShowLine.IsVRUI = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Both menu canvases must exist. ChooseUse reads canvas_VR's children on every selecting
        // frame.
        canvas_VR = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(186));
        canvas_VR_2 = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(212));

        cameraMain = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>();

        // The control plane may exist under either of two names; the first name is preferred when
        // both exist.
        if (GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(262)))
        {
            TCControlPlane = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(262));
        }
        else
        {
            TCControlPlane = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(294));
        }

        VRCanvas = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(322));

        // Empty marker for the ray's hit point. ChooseUse parents it to a ray-grabbed object so
        // that the stylus end follows the object.
        ShowLine.HitPos = new GameObject(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(354));

        // Landing marker for the teleport arc, hidden until GetHitTime finds a hit.
        BiaoDian.SetActive(false);
        // The stylus tapers from 3 mm at the hand to 1 mm at the far end.
        _stylusLine = base.gameObject.AddComponent<LineRenderer>();
        _stylusLine.startWidth = 0.003f;
        _stylusLine.endWidth = 0.001f;

        // Instantiate gives a separate copy of the loaded material, so colour changes here leave
        // the asset unchanged.
        handMater = (Material)Instantiate(Resources.Load(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(370)));
        _stylusLine.material = handMater;

        ShowLine.KeyBoard = VRCanvasPos.transform;

        // CreateArc must run after handMater is created, because every dash takes this material.
        CreateArc();

        VRStart();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // Nothing below runs, input polling included, until Lab3D.isUnlocked is set.
        if (!Lab3D.isUnlocked)
            return;

        // Must come first, since it refreshes the controller pose and the press and release flags
        // that every later branch reads.
        PlayerInputTest();
        _stylusLine.SetPosition(0, RayOrigin.transform.position);

        if (ShowLine.IsCreating)
            VRCreatOBJ(ShowLine.QJXState);

        // IsResUse is a request for a forced release, for example from the time-limit branch
        // below. ReleasedUse clears it and does nothing more when no object is held.
        if (ShowLine.TriggerReleasedThisFrame || ShowLine.IsResUse)
            ReleasedUse();

        // While teleporting or walking, selection and grabbing are skipped for the frame. The
        // stylus collapses to its origin so only the arc shows.
        if (ShowLine.Droping)
        {
            _stylusLine.SetPosition(1, RayOrigin.transform.position);
            PlayerMove(ShowLine.MoveState);
            return;
        }

        // While the pointer is over VR UI, the line ends at the UI point and all object targets
        // are cleared. The hit marker is hidden so no object looks selected.
        if (ShowLine.IsVRUI)
        {
            _stylusLine.SetPosition(1, ShowLine.UIPoint);
            handMater.color = colorStay;
            ShowLine.ShotObj = null;
            ShowLine.ObjInSelecting = null;
            if (ShowLine.HitPos.activeSelf)
                ShowLine.HitPos.SetActive(false);
            return;
        }

        // After a reload or release, the last used object is found again by the name Lab3D keeps
        // for the last selection.
        if (ShowLine.lastUseObj == null && Lab3D.lastSelectedGmeObjName != string.Empty)
            ShowLine.lastUseObj = GameObject.Find(Lab3D.lastSelectedGmeObjName);

        // With an object held, the frame manipulates it; otherwise it looks for a target. Pressing
        // the axis with nothing held starts Droping, which PlayerMove handles from the next frame.
        if (ShowLine.UseObj != null)
        {
            CtrUse();
        }
        else
        {
            ChooseUse();
            if (ShowLine.isAxisPressed)
                ShowLine.Droping = true;
        }

        if (!ShowLine.HitPos.activeSelf)
            ShowLine.HitPos.SetActive(true);

        // Stored only on frames that reach this point. After a Droping or UI frame the next hand
        // delta spans several frames.
        ShowLine.VRcontroller_Lastpos = ShowLine.VRcontroller_pos;

        // Once the current time passes CameraMain_S.limitTime, outside one scene, the app quits if
        // a named object is absent. Otherwise mouse control and freezing are switched on and a
        // forced release is requested on every frame.
        if (DateTime.Now >= CameraMain_S.limitTime)
        {
            if (SceneManager.GetActiveScene().name != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(414))
            {
                if (GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(440)) == null)
                    Application.Quit();

                Lab3D.isMouseCtrlButton = true;
                Lab3D.isFreeze = true;
                ShowLine.IsResUse = true;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void LateUpdate()
    {
        if (ShowLine.UseObj != null)
        {
            // Runs after all Update calls, so the held object stays on this layer even if another
            // script changes it during the frame. ChooseUse and RayCastObj use the same layer for
            // the current selection.
            ShowLine.UseObj.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void VRCreatOBJ(int i)
    {
        // While an object is being created its rotation is reset every frame, so the hand's
        // rotation never tilts it.
        if (ShowLine.isCreatingObj != null)
        {
            ShowLine.isCreatingObj.transform.rotation = Quaternion.identity;
        }

        if (i == 2)
        {
            // Mode 2: the object sits where the controller ray meets a plane given by normal
            // (0,0,1) and the origin, and follows the ray each frame.
            Vector3 planePoint = ShowLine.Plane_Line_Point(new Vector3(0, 0, 1), Vector3.zero, ShowLine.VRcontroller_dir, ShowLine.VRcontroller_pos);
            ShowLine.isCreatingObj.transform.position = planePoint;

            if (ShowLine.TriggerReleasedThisFrame || ShowLine.AxisReleasedThisFrame)
            {
                // Removing VRGameObject fixes the new object in place, and ReleasedUse then clears
                // the grab state.
                Destroy(ShowLine.isCreatingObj.GetComponent<VRGameObject>());
                ShowLine.IsCreating = false;
                ShowLine.HitPos.transform.SetParent(null);
                ReleasedUse();
            }
        }
        else if (i == 1)
        {
            Ray createRay = new Ray(ShowLine.VRcontroller_pos, ShowLine.VRcontroller_dir);
            // Mode 1: the object follows a 10-unit raycast against one layer only, and stays put
            // on frames where that ray misses.
            int layerMask = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(502));
            RaycastHit createHit;

            if (Physics.Raycast(createRay, out createHit, 10, layerMask))
            {
                ShowLine.isCreatingObj.transform.position = createHit.point;
            }

            if (ShowLine.TriggerReleasedThisFrame || ShowLine.AxisReleasedThisFrame)
            {
                ShowLine.IsCreating = false;
                ShowLine.HitPos.transform.SetParent(null);

                // On release the ray is cast again. A hit places the object, but a miss deletes
                // the LabObject recorded as last selected, so an object dropped off the valid
                // surface is removed.
                if (Physics.Raycast(createRay, out createHit, 10, layerMask))
                {
                    Destroy(ShowLine.isCreatingObj.GetComponent<VRGameObject>());
                    ShowLine.isCreatingObj.transform.position = createHit.point;
                }
                else
                {
                    LabObject tmpObj = Lab3D.FindLabObjectByName(Lab3D.lastSelectedGmeObjName);
                    if (tmpObj != null)
                    {
                        Lab3D.DeleteLabObject(tmpObj.gmeObj.name);
                    }
                    else
                    {
                        print(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(520));
                    }
                }
                ReleasedUse();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ReleasedUse()
    {
        // Cleared before the early return, so a forced release request is consumed even when
        // nothing is held.
        ShowLine.IsResUse = false;

        if (ShowLine.UseObj == null)
            return;

        // Only objects that were reparented while held are restored: VRGameObject instances, or
        // non-TCControler objects that still have a parent. Constrained TCControler objects stay
        // where the move code put them.
        if (ShowLine.UseObj.GetComponent<VRGameObject>() != null
            || (ShowLine.UseObj.GetComponent<TCControler>() == null && ShowLine.UseObj.transform.parent != null))
        {
            // The world position is saved before reparenting and written back afterwards, so the
            // object stays where the hand left it.
            Vector3 releasePosition = ShowLine.UseObj.transform.position;
            if (ShowLine.HitParnet != null)
            {
                ShowLine.UseObj.transform.parent = ShowLine.HitParnet.transform;
                // ChildIndex was recorded at grab time, so the object returns to its old slot
                // among its siblings.
                ShowLine.UseObj.transform.SetSiblingIndex(ShowLine.ChildIndex);
                ShowLine.HitParnet.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            }
            else
            {
                ShowLine.UseObj.transform.parent = null;
            }
            ShowLine.UseObj.transform.position = releasePosition;
        }

        ShowLine.lastUseObj = ShowLine.UseObj;
        // Lab3D keeps the root's name, not the held child's, as the last selection; Update uses it
        // to find lastUseObj again.
        Lab3D.lastSelectedGmeObjName = ShowLine.lastUseObj.transform.root.name;
        Lab3D.isMouseSelected = false;

        // Clearing UseObj and both mode flags sends Update back to ChooseUse next frame. HitPos is
        // unparented so it no longer follows the dropped object.
        ShowLine.UseObj = null;
        ShowLine.HitParnet = null;
        ShowLine.ObjInHandforTrigger = null;

        ShowLine.HitPos.transform.SetParent(null);
        ShowLine.UsedByTrigger = false;
        ShowLine.UsedByRay = false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void PlayerMove(int i)
    {
        if (i == 0)
        {
            DrawArc();
            _stylusLine.SetPosition(1, RayOrigin.transform.position);

            if (ShowLine.AxisReleasedThisFrame)
            {
                if (_canMove)
                {
                    // Moves the rig root so the head, not the rig origin, lands over the drop
                    // point. With an unrotated, unscaled root and head local (0.3, 1.6, -0.2), the
                    // root goes to Drop_point - (0.3, 0, -0.2), which puts the head 1.6 above
                    // Drop_point.
                    base.gameObject.transform.root.position = ShowLine.Drop_point - ShowLine.VR_Head.transform.localPosition
                        + new Vector3(0, ShowLine.VR_Head.transform.localPosition.y, 0);
                }
                // The arc is hidden and Droping ends on axis release whether or not the teleport
                // happened.
                Line_Parent.SetActive(false);
                ShowLine.Droping = false;
            }
        }
        else if (i == 1)
        {
            // TouchInt comes from the trackpad sector in PlayerInputTest: 1 and 2 move along and
            // against the controller's pointing direction, 3 and 4 along its left and right. Each
            // frame moves 0.2 units, and Translate with no Space argument applies the vector in
            // the root's own axes.
            switch (ShowLine.TouchInt)
            {
                case 1:
                    base.transform.root.Translate(ShowLine.VRcontroller_dir * 0.2f);
                    break;
                case 2:
                    base.transform.root.Translate(-ShowLine.VRcontroller_dir * 0.2f);
                    break;
                case 3:
                    base.transform.root.Translate(-ShowLine.VRcontroller_obj.transform.right * 0.2f);
                    break;
                case 4:
                    base.transform.root.Translate(ShowLine.VRcontroller_obj.transform.right * 0.2f);
                    break;
                default:
                    break;
            }

            // Axis release also sets TouchInt to 0 in PlayerInputTest, which stops the walking.
            if (ShowLine.AxisReleasedThisFrame)
            {
                ShowLine.Droping = false;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void CtrUse()
    {
        bool isTranCtrl = false;
        // An object listed in Lab3D.tranCtrls is moved through its translate control and is never
        // parented to the hand.
        for (int index = 0; index < Lab3D.tranCtrls.Count; index++)
        {
            if (Lab3D.tranCtrls[index].gameObject == ShowLine.UseObj)
            {
                isTranCtrl = true;
                break;
            }
        }

        if (ShowLine.UsedByRay)
        {
            // HitPos was parented to the object at grab time, so the line end follows the grabbed
            // point.
            _stylusLine.SetPosition(1, ShowLine.HitPos.transform.position);

            // A constrained object without VRGameObject is moved by the hand's displacement since
            // the last frame, through the control, link or free-translation rules in
            // MoveGameObjectByVROperator.
            if (ShowLine.UseObj.GetComponent<VRGameObject>() == null
                && (ShowLine.UseObj.GetComponent<TCControler>() != null || isTranCtrl || isHasTCBoxA))
            {
                MoveGameObjectByVROperator(ShowLine.UseObj, ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos);
                return;
            }

            // Parenting to the controller makes the object move rigidly with the hand. It is done
            // once, on the first frame the parent differs, and the local offset is stored then.
            if (ShowLine.UseObj.transform.parent != ShowLine.VRcontroller_obj.transform)
            {
                if (ShowLine.HitParnet != null && ShowLine.UseObj.transform.parent != null)
                {
                    ShowLine.HitParnet = ShowLine.UseObj.transform.parent.gameObject;
                }
                ShowLine.UseObj.transform.parent = ShowLine.VRcontroller_obj.transform;
                localPosition = ShowLine.UseObj.transform.localPosition;
            }

            if (ShowLine.IsCreating == false)
            {
                // Skipped while creating, since VRCreatOBJ places a newly created object itself.
                ShowLine.CtrOBJ();
            }
        }
        else if (ShowLine.UsedByTrigger)
        {
            if (ShowLine.UseObj.GetComponent<VRGameObject>() == null
                && (ShowLine.UseObj.GetComponent<TCControler>() != null || isTranCtrl || isHasTCBoxA))
            {
                MoveGameObjectByVROperator(ShowLine.UseObj, ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos);
            }
            else if (ShowLine.UseObj.transform.parent != ShowLine.VRcontroller_obj.transform)
            {
                ShowLine.UseObj.transform.parent = ShowLine.VRcontroller_obj.transform;
                localPosition = ShowLine.UseObj.transform.localPosition;
            }

            // In contact mode no pointer is drawn, so the line collapses to the ray origin.
            _stylusLine.SetPosition(1, RayOrigin.transform.position);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void ChooseUse()
    {
        // An object touched by the hand's trigger collider takes precedence over anything the ray
        // hits, and the ray is not cast on that frame.
        if (ShowLine.ObjInHandforTrigger != null)
        {
            ShowLine.ObjInHandforRay = null;
            ShowLine.ObjInSelecting = ShowLine.ObjInHandforTrigger;
            _stylusLine.SetPosition(1, RayOrigin.transform.position);
        }
        else
        {
            RayCastObj();
            ShowLine.ObjInSelecting = ShowLine.ObjInHandforRay != null ? ShowLine.ObjInHandforRay : null;
        }

        if (ShowLine.TriggerPressedThisFrame)
        {
            // A press with no target sets UseObj to null. The else branch further down then only
            // resets the previous selection's layers.
            ShowLine.UseObj = ShowLine.ObjInSelecting;

            // TriggerByVR must be 0 for a grab; RayCastObj sets it back to 0 only once the trigger
            // is up after state 2.
            if (ShowLine.ObjInHandforTrigger != null && ShowLine.TriggerByVR == 0)
            {
                if (ShowLine.ObjInHandforTrigger.transform.parent != null)
                {
                    ShowLine.HitParnet = ShowLine.ObjInHandforTrigger.transform.parent.gameObject;
                    // The parent and sibling index are saved so ReleasedUse can put the object
                    // back in the same place.
                    ShowLine.ChildIndex = ShowLine.UseObj.transform.GetSiblingIndex();
                }
                ShowLine.UsedByTrigger = true;
            }
            else if (ShowLine.ObjInHandforRay != null && ShowLine.TriggerByVR == 0)
            {
                // The hit marker is attached to the object at the exact hit point and becomes the
                // stylus end while the object is held.
                ShowLine.HitPos.transform.parent = ShowLine.UseObj.transform;
                ShowLine.HitPos.transform.position = hit.point;
                if (ShowLine.ObjInHandforRay.transform.parent != null)
                {
                    ShowLine.HitParnet = ShowLine.ObjInHandforRay.transform.parent.gameObject;
                    ShowLine.ChildIndex = ShowLine.UseObj.transform.GetSiblingIndex();
                }
                ShowLine.UsedByRay = true;
            }

            if (ShowLine.UseObj != null)
            {
                Lab3D.lastSelectedGmeObjName = ShowLine.UseObj.transform.root.name;

                if (ShowLine.lastUseObj)
                {
                    // The previous selection's children are reset with the same layer names that
                    // ReleasedUse restores, which removes its selected look before the new one is
                    // applied.
                    ShowLine.CheckChild(ShowLine.lastUseObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(558), 1);
                }

                // Tagged objects put their whole hierarchy on the selected layer; objects with the
                // player-controller tag change only their own layer.
                if (ShowLine.UseObj.tag == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(596))
                {
                    ShowLine.CheckChild(ShowLine.UseObj.transform.root.gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482), 2);
                }
                else if (ShowLine.UseObj.tag == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(612))
                {
                    ShowLine.UseObj.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
                }

                // Offset from the object's origin to the grabbed point, the ray hit or the hand.
                // Constrained moves subtract it so the grabbed point, not the origin, tracks the
                // ray or hand.
                if (ShowLine.UsedByRay)
                {
                    relativeVector3 = hit.point - ShowLine.UseObj.transform.position;
                }
                else if (ShowLine.UsedByTrigger)
                {
                    relativeVector3 = ShowLine.VRcontroller_pos - ShowLine.UseObj.transform.position;
                }

                isHasTCBoxA = false;
                LabObject lo = Lab3D.FindLabObjectByGameObject(ShowLine.UseObj);
                if (lo != null)
                {
                    foreach (Lab3D.LinkedTo link in lo.linkedTos)
                    {
                        if (link.linkType == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                        {
                            // isHasTCBoxA is cleared at the start of each grab and set here only
                            // while the grabbed object is linked to a control box.
                            isHasTCBoxA = true;
                            break;
                        }
                    }
                }
                // Saved for MoveGameObjectByVROperator, which moves the control plane here.
                ShowLine.RayCastPoint = hit.point;

                LabObject menuObj = Lab3D.FindLabObjectByName(ShowLine.UseObj.name);
                // For objects with a menu, all three pop-up panels are opened and bound to this
                // LabObject. Both VR canvases are first moved to distant points, and the follow
                // code at the end of this method places canvas_VR again when its conditions hold.
                if (menuObj != null && menuObj.isMenuEnable)
                {
                    #region
                    GameObject panelVR = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>().gmePanelPopMenu_VR;
                    panelVR.SetActive(true);
                    canvas_VR.transform.position = new Vector3(1000, 1000, 0);
                    Lab3D.menuLabObject = menuObj;
                    panelVR.GetComponent<Canvas3Script>().labObj = menuObj;
                    panelVR.GetComponent<Canvas3Script>().labObj.labMenu.iShowType = 2;
                    panelVR.GetComponent<Canvas3Script>().Rerect();

                    GameObject panelVR2 = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>().gmePanelPopMenu_VR_2;
                    panelVR2.SetActive(true);
                    canvas_VR_2.transform.position = new Vector3(100, 100, 0);
                    panelVR2.GetComponent<Canvas3Script>().labObj = menuObj;
                    panelVR2.GetComponent<Canvas3Script>().labObj.labMenu.iShowType = 2;
                    panelVR2.GetComponent<Canvas3Script>().Rerect();

                    GameObject panel = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>().gmePanelPopMenu;
                    panel.SetActive(true);
                    Lab3D.menuLabObject = menuObj;
                    panel.GetComponent<_PanelPopMenu_S>().labObj = menuObj;
                    panel.GetComponent<_PanelPopMenu_S>().ReSetRect();
                    #endregion
                }
            }
            else if (!ShowLine.IsVRUI && ShowLine.lastUseObj != null && Lab3D.mouseState == 1)
            {
                ShowLine.CheckChild(ShowLine.lastUseObj, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540), sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(558), 1);
            }
        }

        // The menu follows a target only while its first child is shown and it has exactly one
        // child.
        if (!canvas_VR.transform.GetChild(0).gameObject.activeSelf)
            return;
        if (canvas_VR.transform.childCount != 1)
            return;

        // Only the head's yaw is copied, so the menu turns with the user but stays upright.
        canvas_VR.transform.localEulerAngles = new Vector3(0, ShowLine.VR_Head.transform.localEulerAngles.y, 0);

        Transform followTr;
        Vector3 canvas2Offset;
        // Follow target priority: the object under the mouse, then the held object, then the last
        // used one. Without any of these the menu stays where it is.
        if (cameraMain.hitObjByMouse != null)
        {
            followTr = cameraMain.hitObjByMouse.transform;
            canvas2Offset = cameraMain.relativeByHit;
        }
        else if (ShowLine.UseObj != null)
        {
            followTr = ShowLine.UseObj.transform;
            canvas2Offset = relativeVector3;
        }
        else if (ShowLine.lastUseObj != null)
        {
            followTr = ShowLine.lastUseObj.transform;
            canvas2Offset = relativeVector3;
        }
        else
        {
            return;
        }

        // Horizontal vector from the target toward the head; the target is lifted to head height
        // so the direction has no vertical part.
        Vector3 toHead = ShowLine.VR_Head.transform.position
            - new Vector3(followTr.position.x, ShowLine.VR_Head.transform.position.y, followTr.position.z);
        Vector3 headDir = toHead.normalized;
        float canvasWidth = canvas_VR.GetComponent<RectTransform>().rect.width;

        // The offset grows with canvas width: a 300-wide canvas gives 300 * 0.0002 / 1.5 = 0.04 to
        // the right, plus 0.02 up and 0.03 back.
        Vector3 canvasPos = followTr.position + relativeVector3 + new Vector3(canvasWidth * 0.0002f / 1.5f, 0.02f, -0.03f);
        // When the rotation's w is positive, the canvas is pushed toward the head by its
        // rotation's y component divided by 3.
        if (canvas_VR.transform.rotation.w > 0)
        {
            canvasPos = canvasPos + headDir * (canvas_VR.transform.rotation.y / 3f);
        }
        canvas_VR.transform.position = canvasPos;

        // The second canvas uses a smaller width factor; 300 gives 0.034.
        canvas_VR_2.transform.position = followTr.position + canvas2Offset + new Vector3(canvasWidth * 0.00017f / 1.5f, 0.02f, 0);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void RayCastObj()
    {
        // The colour is chosen from the previous frame's targets, before this frame's cast clears
        // them. Objects held by the ray, or shot objects whose names start with any of five
        // prefixes, count as usable.
        if (ShowLine.ObjInHandforRay != null
            || (ShowLine.ShotObj != null
                && (ShowLine.ShotObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(664))
                    || ShowLine.ShotObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(678))
                    || ShowLine.ShotObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(696))
                    || ShowLine.ShotObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(720))
                    || ShowLine.ShotObj.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(734)))))
        {
            handMater.color = colorStay;
        }
        else
        {
            handMater.color = colorExit;
        }

        // For 0.2 s after ShowLine.fTimeTriggleExit, no ray is cast and the line collapses, so a
        // target is not picked right after the hand leaves a trigger collider. A value of 0 means
        // no exit has been recorded.
        if (Time.time - ShowLine.fTimeTriggleExit < 0.2f && ShowLine.fTimeTriggleExit != 0)
        {
            _stylusLine.SetPosition(1, RayOrigin.transform.position);
            return;
        }

        // A shot object is cleared only in trigger state 0, and then refilled from this frame's
        // hit.
        if (ShowLine.TriggerByVR == 0)
        {
            ShowLine.ShotObj = null;
        }
        ShowLine.ObjInHandforRay = null;

        // State 2 is kept while the trigger is held and drops to 0 once it is released.
        if (!ShowLine.isTriggerPressed && ShowLine.TriggerByVR == 2)
        {
            ShowLine.TriggerByVR = 0;
        }

        Ray ray = new Ray(ShowLine.VRcontroller_pos, ShowLine.VRcontroller_dir);

        int firstIgnoreLayer = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(746));
        int secondIgnoreLayer = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(778));
        int thirdIgnoreLayer = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(810));
        int priorityLayer = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(834));

        int objectMask;
        // Two-pass cast: if anything on the priority layer lies within 100 units, only that layer
        // counts. Otherwise every layer except three is allowed.
        if (Physics.Raycast(ray, out hit, 100, priorityLayer))
        {
            objectMask = priorityLayer;
        }
        else
        {
            objectMask = ~(firstIgnoreLayer | secondIgnoreLayer | thirdIgnoreLayer);
        }

        // On a miss both targets are cleared and the line is drawn 6 units along the pointing
        // direction.
        if (!Physics.Raycast(ray, out hit, 100, objectMask))
        {
            if (ShowLine.ObjInHandforRay != null && ShowLine.ObjInHandforTrigger == null)
            {
                HandVibrate(1000, colorExit);
            }
            ShowLine.ObjInHandforRay = null;
            ShowLine.ShotObj = null;
            _stylusLine.SetPosition(1, ShowLine.VRcontroller_dir * 6f + RayOrigin.transform.position);
            return;
        }

        if (ShowLine.TriggerByVR != 2)
        {
            ShowLine.ShotObj = hit.collider.gameObject;
        }

        ShowLine.HitPos.transform.position = hit.point;
        ShowLine.NormalTr = null;

        string hitName = hit.collider.name;

        // The hit is classified in order: a surface tag, two name prefixes for shot objects, a
        // prefix for whole-root grabs, and everything else except valve parts, which go through
        // ShowLine.CheckParent to find the grab target.
        if (hit.collider.transform.tag == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(852))
        {
            ShowLine.NormalTr = hit.collider.gameObject;
        }
        else if (hitName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(872)))
        {
            ShowLine.ObjInHandforRay = hit.collider.transform.root.gameObject;
        }
        else if (hitName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(894)))
        {
            if (ShowLine.TriggerByVR == 0 || ShowLine.TriggerByVR == 2)
            {
                ShowLine.ShotObj = hit.collider.transform.parent.gameObject;
            }
        }
        else if (hitName.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(664)))
        {
            if (ShowLine.TriggerByVR == 0)
            {
                ShowLine.ShotObj = hit.collider.gameObject;
            }
        }
        else if (!hitName.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(910)))
        {
            ShowLine.ObjInHandforRay = ShowLine.CheckParent(hit.collider.transform);
        }

        // Valve parts are matched by a name substring. A trigger press sets the valve child's type
        // from a second substring and shows it, and a press on anything else hides the last valve
        // child that was found.
        if (hitName.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(910)))
        {
            gmeFaMen = Lab3D.GetChildGameObjectByName(hit.collider.transform.parent.gameObject, sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(944));
            if (ShowLine.TriggerPressedThisFrame)
            {
                if (gmeFaMen != null)
                {
                    if (hitName.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(958)))
                    {
                        gmeFaMen.GetComponent<chm_FaMen>().strType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(982);
                    }
                    else if (hitName.Contains(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1002)))
                    {
                        gmeFaMen.GetComponent<chm_FaMen>().strType = sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1026);
                    }
                    gmeFaMen.SetActive(true);
                }
                else
                {
                    Debug.LogError(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1046));
                }
            }
        }
        else if (ShowLine.TriggerPressedThisFrame && gmeFaMen != null)
        {
            gmeFaMen.SetActive(false);
        }

        // Pressing on a player controller makes it the only selected one: every player and
        // controller returns to the normal layer and its flag is cleared, and then the hit one
        // alone goes on the selected layer.
        if (ShowLine.TriggerPressedThisFrame && hit.collider.transform.tag == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(612))
        {
            foreach (GameObject gmePlayer in Lab3D.Players)
            {
                gmePlayer.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            }
            foreach (GameObject gmeController in Lab3D.PlayerControllers)
            {
                gmeController.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(540));
            }
            foreach (LabObject lab in Lab3D.labObjs)
            {
                lab.isPlayerControlSelected = false;
            }
            hit.collider.gameObject.layer = LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482));
        }

        _stylusLine.SetPosition(1, hit.point);
    }

    /// <summary>
    /// /////触摸反馈震动
    /// </summary>
    /// <param name="i"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void HandVibrate(ushort i, Color co)
    {
        // Feedback is shown only by recolouring the shared pointer material.
        handMater.color = co;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void MoveGameObjectByVROperator(GameObject tmpGmeObj, Vector3 oldPosition, Vector3 newPosotion)
    {
        bool Hited = false;

        // LabObjects with mouse operation turned off are not moved by the controller at all.
        LabObject labObj = Lab3D.FindLabObjectByName(tmpGmeObj.name);
        if (labObj != null && !labObj.isMouseOperateEnable)
            return;

        // Only the first translate control whose object matches is used; Hited marks that a rule
        // moved the object.
        foreach (Lab3D.TranslateControl control in Lab3D.tranCtrls)
        {
            if (control.gameObject != tmpGmeObj)
                continue;

            if (control.type == 0)
            {
                // Type 0 is free movement: the object follows the hand's world displacement since
                // last frame.
                tmpGmeObj.transform.Translate(newPosotion - oldPosition, Space.World);
            }
            else
            {
                // For other types the control plane is set in the object's parent space using the
                // control's local position and rotation, so the plane moves with the parent.
                TCControlPlane.transform.SetParent(tmpGmeObj.transform.parent);
                TCControlPlane.transform.localRotation = Quaternion.identity;
                TCControlPlane.transform.localPosition = control.position;
                TCControlPlane.transform.Rotate(control.rotate);

                // Ray mode: the plane is moved to the grab point and the controller ray is cast
                // against one layer. The hit minus the grab offset keeps the grabbed point under
                // the ray.
                if (ShowLine.UsedByRay)
                {
                    TCControlPlane.transform.position = ShowLine.RayCastPoint;
                    Ray ray = new Ray(ShowLine.VRcontroller_pos, ShowLine.VRcontroller_dir);
                    int mask = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(746));
                    RaycastHit planeHit;
                    if (Physics.Raycast(ray, out planeHit, 100, mask))
                    {
                        tmpGmeObj.transform.position = planeHit.point - relativeVector3;
                    }
                }
                else if (ShowLine.UsedByTrigger)
                {
                    // Contact mode: the hand is projected onto the plane, whose normal is the
                    // plane's local up axis.
                    Vector3 footPoint = Math3D.GetFootOfPlane3D(ShowLine.VRcontroller_pos, TCControlPlane.transform.TransformDirection(0, 1, 0), TCControlPlane.transform.position);
                    tmpGmeObj.transform.position = footPoint - relativeVector3;
                }

                // Type 1 can clamp each local axis on its own. With min (0,0,0), max (1,2,1) and
                // local (1.5, -0.2, 0.5), the result is (1, 0, 0.5).
                if (control.type == 1 && control.isCheckMinMax)
                {
                    float x = tmpGmeObj.transform.localPosition.x;
                    float y = tmpGmeObj.transform.localPosition.y;
                    float z = tmpGmeObj.transform.localPosition.z;
                    if (x < control.min.x) x = control.min.x;
                    if (x > control.max.x) x = control.max.x;
                    if (y < control.min.y) y = control.min.y;
                    if (y > control.max.y) y = control.max.y;
                    if (z < control.min.z) z = control.min.z;
                    if (z > control.max.z) z = control.max.z;
                    tmpGmeObj.transform.localPosition = new Vector3(x, y, z);
                }

                // Types 2 and 3 project the local position onto the line from lineBegin to
                // lineEnd, passing true for type 3 only.
                if (control.type == 2 || control.type == 3)
                {
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(tmpGmeObj.transform.localPosition, control.lineBegin, control.lineEnd, control.type == 3);
                }
            }

            Hited = true;
            break;
        }

        // Without a translate control, the first link of the control-box type decides the move.
        // The plane is turned 90° about x and placed at the grab point, and a ray from this
        // component's transform is cast along its forward.
        if (labObj != null && !Hited)
        {
            foreach (Lab3D.LinkedTo link in labObj.linkedTos)
            {
                if (link.linkType != sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(648))
                    continue;

                LabObject linkedObj = Lab3D.FindLabObjectByGuid(link.guid);
                TCControlPlane.transform.position = linkedObj.gmeObj.transform.position;
                TCControlPlane.transform.rotation = Quaternion.identity;
                TCControlPlane.transform.Rotate(90, 0, 0);
                TCControlPlane.transform.position = ShowLine.RayCastPoint;

                Ray handRay = new Ray(base.transform.position, base.transform.forward);
                int mask = 1 << LayerMask.NameToLayer(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(746));
                RaycastHit terrainHit;
                if (Physics.Raycast(handRay, out terrainHit, 100, mask))
                {
                    // The object moves only when that ray hits; a ray grab keeps the grabbed point
                    // on the hit, a contact grab keeps it at this transform.
                    if (ShowLine.UsedByRay)
                    {
                        tmpGmeObj.transform.position = terrainHit.point - relativeVector3;
                    }
                    else if (ShowLine.UsedByTrigger)
                    {
                        tmpGmeObj.transform.position = base.transform.position - relativeVector3;
                    }
                }

                Hited = true;
                break;
            }
        }

        // Objects with neither a control nor such a link move freely with the hand.
        if (!Hited)
        {
            tmpGmeObj.transform.Translate(newPosotion - oldPosition, Space.World);
        }

        // After every move Lab3D.FixPosition gets the LabObject, which can be null, and the new
        // position is stored as the last moved position.
        Lab3D.FixPosition(labObj);
        ShowLine.oldPositionUsedByMove = tmpGmeObj.transform.position;
        ShowLine.isFirstMove = false;

        // Some named handles notify their parent after each move, one message per name.
        // SendMessage's default options log an error when no component on the parent has the
        // method.
        if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1076))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1108));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1150))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1182));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1224))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1256));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1298))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1330));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1372))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1404));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1446))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1478));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1520))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1572));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1634))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1686));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1748))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1800));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1862))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1914));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(1976))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2028));
        }
        else if (tmpGmeObj.name == sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2090))
        {
            tmpGmeObj.transform.parent.gameObject.SendMessage(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2142));
        }
    }

    #region
    [MethodImpl(MethodImplOptions.NoInlining)]
    void CreateArc()
    {
        // Each dash is its own child of Line_Parent, so hiding Line_Parent hides the whole arc.
        LineRendererList = new List<LineRenderer>(segmentCount);

        for (int i = 0; i < segmentCount; i++)
        {
            GameObject line = new GameObject(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2204) + i);
            line.transform.SetParent(Line_Parent.transform);

            LineRendererList.Add(line.AddComponent<LineRenderer>());
            {
                LineRendererList[i].startWidth = 0.01f;
                LineRendererList[i].endWidth = 0.01f;

                // Dashes share handMater, so GetHitTime's red or green applies to the arc and the
                // stylus together.
                LineRendererList[i].material = handMater;

                LineRendererList[i].shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                LineRendererList[i].receiveShadows = false;
                LineRendererList[i].lightProbeUsage = UnityEngine.Rendering.LightProbeUsage.Off;
                LineRendererList[i].reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;

                // Dashes start hidden; SetPostion turns on the ones DrawArc uses.
                LineRendererList[i].enabled = false;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void DrawArc()
    {
        // Line_Parent is shown on first draw and hidden by PlayerMove on axis release.
        if (!Line_Parent.activeSelf)
        {
            Line_Parent.SetActive(true);
        }

        float dashDuration = arcDuration / segmentCount;
        arcSpeed = HandModel.transform.forward * startVelocity;

        // The phase advances at a fifth of real time and wraps after one dash plus one gap, which
        // makes the dashes crawl toward the target. With dash 0.1 and gap 0.05, it wraps after
        // 0.75 s.
        currentTimeOffset = (Time.time - arcTimeOffset) * 0.2f;
        if (currentTimeOffset > dashDuration + segmentBreak)
        {
            currentTimeOffset = 0;
            arcTimeOffset = Time.time;
        }

        float time = currentTimeOffset;
        // The hit time is found before drawing so the dash loop can stop at the landing point.
        hitTime = GetHitTime(out hitInfo);

        int Num = 0;
        while (Num < segmentCount)
        {
            Vector3 startPos = GetTimePosition(time);
            Vector3 endPos = GetTimePosition(time + dashDuration);

            SetPostion(Num, startPos, endPos);

            // Dashes start one dash plus one gap apart. The loop stops after the first dash whose
            // next start passes hitTime, so the last dash can extend past the landing point.
            time += (dashDuration + segmentBreak);
            Num++;
            if (time > hitTime)
            {
                break;
            }
        }
        // Dashes not used this frame are hidden, so a shorter arc leaves no stale segments.
        HideLine(Num);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPostion(int index, Vector3 StartPostion, Vector3 endPostion)
    {
        LineRendererList[index].enabled = true;
        LineRendererList[index].SetPosition(0, StartPostion);
        LineRendererList[index].SetPosition(1, endPostion);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Vector3 GetTimePosition(float time)
    {
        // Standard ballistic position p0 + v t + g t²/2. With t = 1, arcSpeed (0, 0, 5) and
        // gravity (0, -9.81, 0), the point is 5 ahead and 4.905 below the hand.
        Vector3 G = IsUseGravity ? Physics.gravity : Vector3.zero;

        return HandModel.transform.position + time * arcSpeed + 0.5f * time * time * G;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public float GetHitTime(out RaycastHit hitInfo)
    {
        // The arc is sampled in segmentCount straight pieces of equal time, and each piece is
        // linecast against HitLayer.
        float rayStep = arcDuration / segmentCount;

        float startTime = 0f;
        Vector3 startPos = GetTimePosition(startTime);
        hitInfo = default(RaycastHit);

        for (int i = 0; i < segmentCount; i++)
        {
            float endTime = rayStep + startTime;
            Vector3 endPos = GetTimePosition(endTime);

            if (Physics.Linecast(startPos, endPos, out hitInfo, HitLayer))
            {
                _canMove = true;
                // The landing marker and drop point sit 0.1 above the surface hit.
                Vector3 dropPoint = hitInfo.point + Vector3.up * 0.1f;
                BiaoDian.transform.position = dropPoint;
                ShowLine.Drop_point = dropPoint;
                BiaoDian.SetActive(true);

                float lastRayStep = Vector3.Distance(startPos, endPos);
                float lastRayLength = hitInfo.distance;
                handMater.color = Color.green;
                // The hit time is interpolated within the segment. A segment starting at time 0.3,
                // 2 units long with the hit 0.5 along it and step 0.1, gives 0.3 + 0.25 * 0.1 =
                // 0.325.
                return startTime + lastRayLength / lastRayStep * rayStep;
            }

            // Each segment that misses sets no-teleport and red, so these values stand when the
            // whole arc misses.
            _canMove = false;
            handMater.color = Color.red;
            BiaoDian.SetActive(false);

            startPos = endPos;
            startTime = endTime;
        }

        // With no hit, DrawArc's stop test never fires and every dash is drawn.
        return float.MaxValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void HideLine(int Num)
    {
        // Disables every dash from index Num to the end of the list.
        for (int i = Num; i < segmentCount; i++)
        {
            LineRendererList[i].enabled = false;
        }
    }

    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    void VRStart()
    {
        ShowLine.HandState = 1;
        ShowLine.VRcontroller_obj = HandModel;
        ShowLine.VRcontroller_Lastpos = HandModel.transform.position;

        if (VRCanvas != null && VRCanvasPos != null)
        {
            // Lerp with t = 1 returns the end point, so the canvas snaps straight to VRCanvasPos.
            VRCanvas.transform.position = Vector3.Lerp(VRCanvas.transform.position, VRCanvasPos.transform.position, 1);
        }
    }

    #region
    /// <summary>
    /// 增亮
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    void AddHighLight()
    {
        // The two controller parts are looked up by name each frame until found, then each gets
        // one VR_Hight with its own state value, 2 for the first and 3 for the second.
        if (!ShowLine.Obj_trigger)
        {
            ShowLine.Obj_trigger = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2234));
            if (ShowLine.Obj_trigger && ShowLine.Obj_trigger.GetComponent<VR_Hight>() == null)
            {
                ShowLine.Obj_trigger.AddComponent<VR_Hight>();
                ShowLine.Obj_trigger.GetComponent<VR_Hight>().StateObj = 2;
            }
        }

        if (!ShowLine.Obj_trackpad)
        {
            ShowLine.Obj_trackpad = GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(2252));
            if (ShowLine.Obj_trackpad && ShowLine.Obj_trackpad.GetComponent<VR_Hight>() == null)
            {
                ShowLine.Obj_trackpad.AddComponent<VR_Hight>();
                ShowLine.Obj_trackpad.GetComponent<VR_Hight>().StateObj = 3;
            }
        }
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    void PlayerInputTest()
    {
        AddHighLight();

        ShowLine.VRcontroller_pos = HandModel.transform.position;
        ShowLine.VRcontroller_rot = HandModel.transform.rotation;
        ShowLine.VRcontroller_dir = HandModel.transform.forward;

        // Press and release flags last one frame: they are cleared here and set only on the frame
        // SteamVR reports the change. The held-state checks keep a repeated down from counting
        // twice.
        ShowLine.TriggerPressedThisFrame = false;
        ShowLine.TriggerReleasedThisFrame = false;
        ShowLine.AxisPressedThisFrame = false;
        ShowLine.AxisReleasedThisFrame = false;

        if (uiInteractAction.GetStateDown(handType))
        {
            if (!ShowLine.isTriggerPressed)
            {
                ShowLine.TriggerPressedThisFrame = true;
            }
            ShowLine.isTriggerPressed = true;
            // The trigger also acts as the mouse button for Lab3D: 1 while pressed, 0 after
            // release.
            Lab3D.mouseState = 1;

            // On the first trigger press, UI control is switched over once through CameraMain_S.
            if (!CameraMain_S.IsChange)
            {
                CameraMain_S.IsChange = true;
                GameObject.Find(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(238)).GetComponent<CameraMain_S>().ChangeUiControl();
            }
        }
        else if (uiInteractAction.GetStateUp(handType))
        {
            if (ShowLine.isTriggerPressed)
            {
                ShowLine.TriggerReleasedThisFrame = true;
            }
            ShowLine.isTriggerPressed = false;
            Lab3D.mouseState = 0;
        }

        if (touch.GetStateDown(handType))
        {
            ShowLine.isAxisTouch = true;
        }
        else if (touch.GetStateUp(handType))
        {
            ShowLine.isAxisTouch = false;
            LastFrameAngle = 0f;
            ShowLine.Touch_angel = 0f;
        }

        if (hapticAction.GetStateDown(handType))
        {
            if (!ShowLine.isAxisPressed)
            {
                ShowLine.AxisPressedThisFrame = true;
            }
            ShowLine.isAxisPressed = true;
        }
        else if (hapticAction.GetStateUp(handType))
        {
            if (ShowLine.isAxisPressed)
            {
                ShowLine.AxisReleasedThisFrame = true;
            }
            ShowLine.isAxisPressed = false;
            // Releasing the axis sets TouchInt to 0, which stops trackpad walking in PlayerMove.
            ShowLine.TouchInt = 0;
        }

        if (menu.GetStateDown(handType) && VRCanvas != null && VRCanvasPos != null)
        {
            VRCanvas.transform.position = Vector3.Lerp(VRCanvas.transform.position, VRCanvasPos.transform.position, 1);
        }

        if (ShowLine.isAxisTouch)
        {
            ShowLine.TouchPos = touchPos.GetAxis(handType);
            // The sector branches treat this angle as 0 to 360 degrees.
            ShowLine.Touch_angel = ShowLine.Angle(new Vector2(1, 0), ShowLine.TouchPos);
            ShowLine.Touch_dif_angel = LastFrameAngle - ShowLine.Touch_angel;

            // Only changes between 1 and 20 degrees set the slide direction: from 50 to 45 gives 5
            // and direction 0. Smaller jitter and larger jumps, such as a wrap from 359 to 1,
            // leave it unchanged.
            if (ShowLine.Touch_dif_angel > 1 && ShowLine.Touch_dif_angel < 20)
            {
                ShowLine.Sliding_Dir = 0;
            }
            else if (ShowLine.Touch_dif_angel < -1 && ShowLine.Touch_dif_angel > -20)
            {
                ShowLine.Sliding_Dir = 1;
            }

            float angle = ShowLine.Touch_angel;
            // The pad is split into four 90° sectors: 90° gives 1, 10° gives 4, 270° gives 2 and
            // 200° gives 3. Exact borders such as 45 or 180 match no branch and keep the previous
            // TouchInt.
            if (angle > 45 && angle < 135)
            {
                ShowLine.TouchInt = 1;
            }
            else if ((angle > 0 && angle < 45) || (angle > 315 && angle < 360))
            {
                ShowLine.TouchInt = 4;
            }
            else if (angle > 225 && angle < 315)
            {
                ShowLine.TouchInt = 2;
            }
            else if ((angle > 135 && angle < 180) || (angle > 180 && angle < 225))
            {
                ShowLine.TouchInt = 3;
            }

            LastFrameAngle = ShowLine.Touch_angel;
        }

        // While ray-holding, a hand move over 0.005 is classed by its angle to the pointing
        // direction: 0–45° gives 2, pushing along the ray; 135–180° gives 1, pulling back. Angles
        // between leave Move_State unchanged.
        if (ShowLine.UsedByRay && ShowLine.UseObj != null
            && Vector3.Distance(ShowLine.VRcontroller_Lastpos, ShowLine.VRcontroller_pos) > 0.005f)
        {
            ShowLine.Move_Dir = ShowLine.VRcontroller_pos - ShowLine.VRcontroller_Lastpos;
            ShowLine.Move_Angle = Vector3.Angle(ShowLine.Move_Dir, ShowLine.VRcontroller_dir);

            if (ShowLine.Move_Angle >= 0 && ShowLine.Move_Angle <= 45)
            {
                ShowLine.Move_State = 2;
            }
            else if (ShowLine.Move_Angle <= 180 && ShowLine.Move_Angle >= 135)
            {
                ShowLine.Move_State = 1;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider other)
    {
        // Contact events reach ShowLine only while nothing is held, so touching other objects
        // cannot change the contact target during a grab.
        if (ShowLine.UseObj == null)
        {
            ShowLine.HandEnterObj(other);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerStay(Collider other)
    {
        if (ShowLine.UseObj == null)
        {
            ShowLine.HandStayObj(other);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerExit(Collider other)
    {
        if (ShowLine.UseObj == null)
        {
            ShowLine.HandExitObj(other);
        }
    }
    #endregion
}
