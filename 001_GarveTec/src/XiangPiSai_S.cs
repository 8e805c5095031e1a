/*
 * Registers the object with the shared Lab3D registry as a LabObject and keeps its pose, physics
 * and link data in step with that registry every frame. Awake builds the LabObject, choosing its
 * type by whether the object's name begins with "Right" or "Left", and renames the object with the
 * shared Lab3D.ObjNameNO counter. Start restores the recorded transform and rigidbody flags, then
 * runs the same clamp and link steps once. Update tilts the object by height, toggles physics by
 * layer and mouse state, sets shadows, and then runs a fixed sequence of link updates and clamps.
 * labObj is shared by every method, so Awake must succeed before the others run.
 */
using DG.Tweening;
using UnityEngine;

public class XiangPiSai_S : MonoBehaviour
{
    //---- Base ----

    GameObject gmeObjMain;
    GameObject gmeBody;
    
    string mlType;

    // 变量参数
    LabObject labObj;

    /// <summary>
    /// The two branches differ only in mlType, the name prefix, labObj.type and the minimum y
    /// offset. If the name has neither prefix, only an error is logged and labObj stays unset.
    /// </summary>
    void Awake()
    {
        gmeObjMain = gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "Body");

        Lab3D.LinkToProperty linkToPropertyA;

        if (gmeObjMain.name.StartsWith("Right"))
        {
            mlType = "Right";

            // Post-increment gives a unique name: with ObjNameNO at 7 the object becomes "Right7"
            // and the counter moves to 8.
            gmeObjMain.name = "Right" + Lab3D.ObjNameNO++;

            labObj = new LabObject();
            labObj.type = "RightPin";
            labObj.parentName = string.Empty;
            labObj.prefabName = "XiangPiSai_S_Pin";
            labObj.name = gmeObjMain.name;
            labObj.gmeObj = gmeObjMain;
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;
            // Keeps the object 0.005 inside the desktop bounds on x and z and lifts the floor by
            // 0.0192, so desktopMin (0, 0.8, 0) gives a minimum of (0.005, 0.8192, 0.005).
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;
            //--
            linkToPropertyA = new Lab3D.LinkToProperty();
            linkToPropertyA.position = new Vector3(0, 0, 0);
            linkToPropertyA.rangeMin.x = 0;
            linkToPropertyA.rangeMin.y = 0;
            linkToPropertyA.rangeMin.z = 0;
            linkToPropertyA.xRevType = 1;
            linkToPropertyA.yRevType = 1;
            linkToPropertyA.zRevType = 1;
            linkToPropertyA.isStrong = true;
            linkToPropertyA.linkType = "linkToPropertyA1";
            linkToPropertyA.linkNameSW = "TCBoxA";
            // The link is added before AddTCBoxA and before the object is put into Lab3D.labObjs,
            // so it is already in place when those calls receive the object.
            labObj.linkToPropertys.Add(linkToPropertyA);
            //--
            labObj.isCastShadows = true;
            //-- 如果有物理引擎
            labObj.isRigidbody = true;
            labObj.isUseGravity = true;
            labObj.isKinematic = false;
            labObj.mass = 0.02f;

            Lab3D.AddTCBoxA(labObj, "TCBoxA"); 
            Lab3D.labObjs.Add(labObj);
        }
        else if (gmeObjMain.name.StartsWith("Left"))
        {
            mlType = "Left";

            gmeObjMain.name = "Left" + Lab3D.ObjNameNO++;

            labObj = new LabObject();
            labObj.type = "LeftPin";
            labObj.parentName = string.Empty;
            labObj.prefabName = "XiangPiSai_S_Pin";
            labObj.name = gmeObjMain.name;
            labObj.gmeObj = gmeObjMain;
            labObj.position0 = transform.position;
            labObj.eulerAngles0 = transform.eulerAngles;
            labObj.scale0 = transform.localScale;
            // Same clamp as the Right branch, but the lower y offset is 0.01193 instead of 0.0192.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);

            labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);
            labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
            labObj.limitPXType = 2;
            labObj.limitPYType = 2;
            labObj.limitPZType = 2;
            labObj.limitEXType = 1;
            labObj.limitEYType = 1;
            labObj.limitEZType = 0;
            //--
            linkToPropertyA = new Lab3D.LinkToProperty();
            linkToPropertyA.position = new Vector3(0, 0, 0);
            linkToPropertyA.rangeMin.x = 0;
            linkToPropertyA.rangeMin.y = 0;
            linkToPropertyA.rangeMin.z = 0;
            linkToPropertyA.xRevType = 1;
            linkToPropertyA.yRevType = 1;
            linkToPropertyA.zRevType = 1;
            linkToPropertyA.isStrong = true;
            linkToPropertyA.linkType = "linkToPropertyA1";
            linkToPropertyA.linkNameSW = "TCBoxA";
            labObj.linkToPropertys.Add(linkToPropertyA);
            //--
            labObj.isCastShadows = true;
            //-- 如果有物理引擎
            labObj.isRigidbody = true;
            labObj.isUseGravity = true;
            labObj.isKinematic = false;
            labObj.mass = 0.02f;

            Lab3D.AddTCBoxA(labObj, "TCBoxA"); 
            Lab3D.labObjs.Add(labObj);
        }
        else
        {
            UnityEngine.Debug.LogError("no find sw ！！！");
        }
    }

    void Start()
    {
        // Resets rotation to identity before Rotate so that eulerAngles0 is applied from a known
        // starting orientation rather than added to the current one.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here applies the first frame's tilt, physics and link handling at once,
        // rather than waiting for the engine's first Update.
        Update();
    }

    void Update()
    {
        Vector3 v = gameObject.transform.position;

        // RotateTowards turns at most 10 degrees per call, so going from upright to 180 degrees
        // about z takes 18 frames.
        if (v.y < 0.04f)
        {
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 180), 10);

            // While the turn is still under way (z below 179), y is held at 0.04; once the turn is
            // nearly done, y is free again.
            if (gameObject.transform.eulerAngles.z < 179)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.04f, gameObject.transform.position.z);
            }
        }
        else
        {
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), 10);
        }

        // On the "TableFloor" layer with mouseState 1, gravity is turned off and the body is put
        // to sleep with zero velocity, so it does not drift while in that state.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TableFloor") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Keeps only the vertical velocity, removing any sideways slide while the object
            // falls.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        if (Lab3D.isAlwaysShowShadow) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else if (gmeObjMain.layer == LayerMask.NameToLayer("TableFloor")) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        else gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;

        // The link properties are refreshed both before and after the clamps, so positions
        // corrected by FixPosition are written back into the links within the same frame.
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
        // Both entries are set to the object's current position; this indexes entry 1 as well as
        // the one Awake adds.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
        labObj.linkToPropertys[1].position = gameObject.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // Uses the same layer and mouse condition as Update, so links do not move the object while
        // it is in that state.
        if (gmeObjMain.layer == LayerMask.NameToLayer("TableFloor") && Lab3D.mouseState == 1) return;

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Every link type other than "linkFromPropertyA1" snaps the object to the linking
            // property's position plus its stored offset and makes the body kinematic, so physics
            // cannot pull it away.
            if (linkedTo.linkType != "linkFromPropertyA1")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // A "linkFromPropertyA1" link is only followed when the object is on "TableFloor" or
            // has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("TableFloor") && labObj.linkedTos.Count != 1) continue;

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null) continue;

            GameObject gmeLinked = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is taken from the linked object; x and y keep their current values.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLinked.transform.position.z);
        }
    }
}
