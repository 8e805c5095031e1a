/*
 * Handles mouse drags of scene objects and a few scene buttons for the camera controller.
 * MoveGameObjectByMouse chooses one way to move the dragged object: the first entry in
 * Lab3D.tranCtrls whose gameObject is that object, else the first link in the object's linkedTos
 * whose type matches, else a free drag. The first two ways move the shared TCControlPlane and
 * raycast the mouse onto its layer. Fields RayCastPoint, RayCastPointToPosition,
 * oldPositionUsedByMove and isFirstMove carry state between calls, and every call clears
 * isFirstMove. ClearAll and OnButtonCreatGOClick empty or fill the scene, then both call
 * Lab3D.UpdatePlayerAndPlayerControl.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class CameraMain_S : MonoBehaviour
{
    private void MoveGameObjectByMouse(GameObject tmpGmeObj,
        float oldMouseX, float oldMouseY, float newMouseX, float newMouseY)
    {
        #region Temp Code
        // Both mouse points are converted at a depth equal to the camera-to-object distance, so
        // their difference is a world-space move sized for the object's depth rather than for the
        // near plane.
        Vector3 OldMousePosition = Camera.main.ScreenToWorldPoint(
            new Vector3(
                oldMouseX,
                oldMouseY,
                Vector3.Distance(transform.position, tmpGmeObj.transform.position)));
        Vector3 NewMousePosition = Camera.main.ScreenToWorldPoint(
            new Vector3(
                newMouseX,
                newMouseY,
                Vector3.Distance(transform.position, tmpGmeObj.transform.position)));
        #endregion Temp Code

        bool IsControlBySystem = false;
        LabObject Obj = Lab3D.FindLabObjectByName(tmpGmeObj.name);
        // Only the first control matching the object is used, because the loop breaks after
        // handling it.
        foreach (Lab3D.TranslateControl ctr in Lab3D.tranCtrls)
        {
            if (ctr.gameObject != tmpGmeObj)
            {
                continue;
            }

            // Type 0 moves freely by the mouse delta, the same way as the fallback at the end.
            if (ctr.type == 0)
            {
                tmpGmeObj.transform.Translate(
                    NewMousePosition - OldMousePosition, Space.World);
            }
            else
            {
                // The plane takes the object's parent, so ctr.position and ctr.rotate are applied
                // in the parent's local space.
                TCControlPlane.transform.SetParent(tmpGmeObj.transform.parent);
                TCControlPlane.transform.localRotation
                    = Quaternion.identity;
                TCControlPlane.transform.localPosition
                    = ctr.position;
                TCControlPlane.transform.Rotate(ctr.rotate);

                // On a first move with a non-local control, the object is dropped onto the plane
                // along the plane's local up axis. The shift is subtracted from the grab offset so
                // that hit.point minus the offset keeps the projected spot instead of undoing it.
                if (isFirstMove && !ctr.isLocal)
                {
                    Vector3 PositionBeforeProject = tmpGmeObj.transform.position;
                    tmpGmeObj.transform.position = Math3D.GetFootOfPlane3D(
                        tmpGmeObj.transform.position,
                        TCControlPlane.transform.TransformDirection(0f, 1f, 0f),
                        TCControlPlane.transform.position);
                    RayCastPointToPosition -= tmpGmeObj.transform.position
                        - PositionBeforeProject;
                }

                // The plane keeps its rotation but now passes through the grab point, so ray hits
                // on it land at the same grab height.
                TCControlPlane.transform.position = RayCastPoint;

                Ray MyRay = Camera.main.ScreenPointToRay(new Vector3(
                    Input.mousePosition.x, Input.mousePosition.y, 0));

                RaycastHit hit;

                int MyLayerMask =
                    1 << LayerMask.NameToLayer(Strings.Ins.S746);

                // On a miss within 100 units the object keeps its current, possibly projected,
                // position.
                if (Physics.Raycast(
                    MyRay, out hit, 100f, MyLayerMask))
                {
                    tmpGmeObj.transform.position = hit.point
                        - RayCastPointToPosition;
                }

                // Each local axis is clamped on its own, e.g. local x 0.3 with min 0 and max 0.2
                // becomes 0.2. Because the max check runs second, max wins if min exceeds max.
                if (ctr.type == 1 && ctr.isCheckMinMax)
                {
                    Vector3 NowLocalPosition = tmpGmeObj.transform.localPosition;
                    float x = NowLocalPosition.x, y = NowLocalPosition.y, z = NowLocalPosition.z;

                    if (x < ctr.min.x)
                    {
                        x = ctr.min.x;
                    }
                    if (x > ctr.max.x)
                    {
                        x = ctr.max.x;
                    }
                    if (y < ctr.min.y)
                    {
                        y = ctr.min.y;
                    }
                    if (y > ctr.max.y)
                    {
                        y = ctr.max.y;
                    }
                    if (z < ctr.min.z)
                    {
                        z = ctr.min.z;
                    }
                    if (z > ctr.max.z)
                    {
                        z = ctr.max.z;
                    }

                    tmpGmeObj.transform.localPosition
                        = new Vector3(x, y, z);
                }

                // Types 2 and 3 both move the local position to its foot on the line from
                // lineBegin to lineEnd, and differ only in the last flag passed.
                if (ctr.type == 2)
                {
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(
                        tmpGmeObj.transform.localPosition,
                        ctr.lineBegin,
                        ctr.lineEnd,
                        false
                        );
                }
                else if (ctr.type == 3)
                {
                    tmpGmeObj.transform.localPosition = Math3D.GetFootOfLine3D(
                        tmpGmeObj.transform.localPosition,
                        ctr.lineBegin,
                        ctr.lineEnd,
                        true
                        );
                }
            }

            // A matching control of any type counts as handled, so the link and free-drag branches
            // below are skipped.
            IsControlBySystem = true;
            break;
        }

        // Links are only checked when no control matched and the name lookup found a LabObject.
        // Only the first link of type S648 is used.
        if (Obj != null && !IsControlBySystem)
        {
            foreach (Lab3D.LinkedTo linkTo in Obj.linkedTos)
            {
                if (linkTo.linkType == Strings.Ins.S648)
                {
                    Transform MyTransform = tmpGmeObj.transform;
                    // The object's z is first set to the linked object's z.
                    MyTransform.position = new Vector3(
                        MyTransform.position.x,
                        MyTransform.position.y,
                        Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj.transform.position.z);

                    LabObject LinkedObj = Lab3D.FindLabObjectByGuid(linkTo.guid);
                    TCControlPlane.transform.position = LinkedObj.gmeObj.transform.position;
                    // The plane ends up tilted 90° about x and placed through RayCastPoint,
                    // because the linked position set just before is replaced.
                    TCControlPlane.transform.rotation = Quaternion.identity;
                    TCControlPlane.transform.Rotate(90f, 0f, 0f);
                    TCControlPlane.transform.position = RayCastPoint;

                    // The offset absorbs the z snap and any other change since the last call
                    // ended, so the raycast result keeps them.
                    RayCastPointToPosition -= tmpGmeObj.transform.position
                        - oldPositionUsedByMove;

                    Ray MyRay = Camera.main.ScreenPointToRay(new Vector3(
                        Input.mousePosition.x, Input.mousePosition.y, 0));

                    RaycastHit hit;

                    int MyLayerMask =
                        1 << LayerMask.NameToLayer(Strings.Ins.S746);

                    if (Physics.Raycast(
                        MyRay, out hit, 100f, MyLayerMask))
                    {
                        tmpGmeObj.transform.position = hit.point
                            - RayCastPointToPosition;
                    }

                    IsControlBySystem = true;
                    break;
                }
            }
        }

        // Free drag by the world-space delta computed at the top.
        if (!IsControlBySystem)
        {
            tmpGmeObj.transform.Translate(
                NewMousePosition - OldMousePosition, Space.World);
        }

        // Obj may be null here when the name lookup failed. The final position is saved so the
        // next call's link branch can adjust the offset by it.
        Lab3D.FixPosition(Obj);
        oldPositionUsedByMove = tmpGmeObj.transform.position;
        isFirstMove = false;
    }

    /// <summary>
    /// Only raises Lab3D.isMouseCtrlButton.
    /// </summary>
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }

    /// <summary>
    /// Button objects under the panel are destroyed only when the panel exists, but the button list
    /// is cleared either way.
    /// </summary>
    public void ClearAll()
    {
        if (gmePanelQJXButtons != null)
        {
            foreach (Transform child in gmePanelQJXButtons.transform)
            {
                Destroy(child.gameObject);
            }
        }
        else
        {
            Debug.LogError(Strings.Ins.S59498);
        }
        Lab3D.labQJX.buttons.Clear();
        foreach (GameObject Player in Lab3D.Players)
        {
            // Destroy is deferred to the end of the frame, so retagging first stops tag-based
            // searches later in this frame from finding these objects under their old tag.
            Player.tag = Strings.Ins.tagPoint1;
            Destroy(Player);
        }
        foreach (GameObject PlayerControl in Lab3D.PlayerControllers)
        {
            PlayerControl.tag = Strings.Ins.tagPoint1;
            Destroy(PlayerControl);
        }
        // The object and control lists are emptied and the name counter is reset to 0.
        Lab3D.labObjs.Clear();
        Lab3D.tranCtrls.Clear();
        Lab3D.ObjNameNO = 0;
        // With isTCBoxA set and no object found by S648, one S59540 prefab is created just below
        // the origin, at y -0.0004.
        if (Lab3D.labScene.isTCBoxA)
        {
            LabObject point2
                = Lab3D.FindLabObjectByNameSW(Strings.Ins.S648);
            if (point2 == null)
            {
                Instantiate(Resources.Load(Strings.Ins.S59540), new Vector3(0, -0.0004f, 0), Quaternion.identity);
            }
        }
        Lab3D.UpdatePlayerAndPlayerControl();
    }


    public void OnCameraInit()
    {
        Lab3D.isCameraInit = true;
        Debug.Log(Strings.Ins.S59588);
    }

    public void OnButtonLoadClick()
    {
    }


    public void OnButtonSaveClick()
    {
    }

    /// <summary>
    /// Places six S59606 instances at x ±0.15, ±0.2 and ±0.25 with z -0.08, one S59656 at the
    /// origin, then the same six x positions at z -0.12. All S59606 instances sit at y 0.01.
    /// </summary>
    public void OnButtonCreatGOClick()
    {
        Instantiate(
           Resources.Load(Strings.Ins.S59606),
           new Vector3(-0.15f, 0.01f, -0.08f),
           Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(-0.2f, 0.01f, -0.08f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(-0.25f, 0.01f, -0.08f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.15f, 0.01f, -0.08f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.2f, 0.01f, -0.08f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.25f, 0.01f, -0.08f),
            Quaternion.identity);

        Instantiate(
            Resources.Load(Strings.Ins.S59656),
            new Vector3(0, 0f, 0),
            Quaternion.identity);

        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(-0.15f, 0.01f, -0.12f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(-0.2f, 0.01f, -0.12f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(-0.25f, 0.01f, -0.12f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.15f, 0.01f, -0.12f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.2f, 0.01f, -0.12f),
            Quaternion.identity);
        Instantiate(
            Resources.Load(Strings.Ins.S59606),
            new Vector3(0.25f, 0.01f, -0.12f),
            Quaternion.identity);
        // Refreshes Lab3D's player and controller lists so they include the new instances.
        Lab3D.UpdatePlayerAndPlayerControl();
        Debug.Log(Strings.Ins.S59720);
    }

    public void OnButtonClearClick()
    {
        ClearAll();
        Debug.Log(Strings.Ins.S59768);
    }
}
