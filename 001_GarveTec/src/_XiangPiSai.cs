/*
 * Registers the object it is attached to as a lab item and keeps it placed each frame. Awake reads
 * the game object's name prefix to pick a kind and renames the object using the shared
 * Lab3D.ObjNameNO counter. It then builds a LabObject with a prefab, physics settings, position
 * limits and one link entry, and adds it to Lab3D.labObjs. Start writes back the recorded
 * transform and rigidbody flags, then runs Update once. Each Update turns the object near the
 * floor, freezes or restores physics and sets shadow casting, then passes the shared LabObject
 * through the Lab3D link and limit steps.
 */
using UnityEngine;

public class _XiangPiSai : MonoBehaviour
{
    private GameObject gmeObjMain;
    /// <summary>
    /// Child whose name starts with "光学导轨"; only its Renderer is used, for shadow casting in
    /// Update.
    /// </summary>
    private GameObject gmeBody;

    /// <summary>
    /// Kind chosen in Awake from the name prefix; it stays null when no prefix matches, so the
    /// later mlType chains in Awake set nothing apart from the error log.
    /// </summary>
    private string mlType;
    private LabObject labObj;

    void Awake()
    {
        gmeObjMain = this.gameObject;
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "光学导轨");

        // The prefix is tested on the scene name, which is then replaced by a new name plus the
        // counter, e.g. counter 7 gives a name ending in 7 and leaves the counter at 8.
        if (gmeObjMain.name.StartsWith("升高"))
        {
            mlType = "正在升高";
            gmeObjMain.name = "箭头" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("上升"))
        {
            mlType = "正在上升";
            gmeObjMain.name = "上升箭头" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("导轨"))
        {
            mlType = "正在移动";
            gmeObjMain.name = "光具座" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("光具支架"))
        {
            mlType = "正在平移";
            gmeObjMain.name = "支架" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("降低"))
        {
            mlType = "正在降低";
            gmeObjMain.name = "降低箭头" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("下降"))
        {
            mlType = "正在下降";
            gmeObjMain.name = "下降箭头" + Lab3D.ObjNameNO++;
        }
        else
        {
            Debug.LogError("XiangPiSai Awake gmeObjMain.name error");
        }

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        // The prefab is picked from mlType, not the name, because the name was already replaced
        // above.
        if (mlType == "正在降低")
        {
            labObj.prefabName = "xpsaiScrew";
        }
        else if (mlType == "正在下降")
        {
            labObj.prefabName = "xpsaiFilm";
        }
        else if (mlType == "正在移动")
        {
            labObj.prefabName = "xpsaiBar";
        }
        else if (mlType == "正在平移")
        {
            labObj.prefabName = "xpsaiBrace";
        }
        else if (mlType == "正在升高")
        {
            labObj.prefabName = "xpsaiArrow";
        }
        else if (mlType == "正在上升")
        {
            labObj.prefabName = "xpsaiMedium";
        }
        else
        {
            Debug.LogError("XiangPiSai Awake gmeObjMain.name error");
        }

        labObj.type = "光学元件";

        // These captured values are what Start writes back onto the transform.
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = 0.02f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        if (mlType == "正在降低" || mlType == "正在下降")
        {
            // The lower bound stays 0.005 in from the desktop edges in x and z and raises y by a
            // per-kind offset, e.g. desktopMin.y of 0.8 gives 0.8192 here; an unmatched kind
            // leaves limitMinPosition untouched.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        else if (mlType == "正在移动" || mlType == "正在平移")
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0089f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        else if (mlType == "正在升高" || mlType == "正在上升")
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);
        }
        // The upper bound is inset 0.005 in x and z only; y may reach desktopMax.y.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // One link entry is built with the kind's linkType, a zero position and a zero rangeMin;
        // UpdateLinkToPropertys later writes the live position into the first two entries.
        Lab3D.LinkToProperty linkTo = new Lab3D.LinkToProperty();

        if (mlType == "正在降低" || mlType == "正在下降")
        {
            linkTo.linkType = "吸附";
        }
        else if (mlType == "正在移动" || mlType == "正在平移")
        {
            linkTo.linkType = "跟随";
        }
        else if (mlType == "正在升高" || mlType == "正在上升")
        {
            linkTo.linkType = "追踪";
        }
        linkTo.linkNameSW = "塑料薄膜";

        linkTo.isStrong = true;

        linkTo.position = new Vector3(0, 0, 0);

        linkTo.xRevType = 1;
        linkTo.yRevType = 1;
        linkTo.zRevType = 1;

        linkTo.rangeMin.x = 0;
        linkTo.rangeMin.y = 0;
        linkTo.rangeMin.z = 0;

        labObj.linkToPropertys.Add(linkTo);

        Lab3D.AddTCBoxA(labObj, "塑料薄膜");

        // Registration happens in Awake, so the object is already listed before its own Start
        // runs.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is reset to identity before Rotate, so the result equals eulerAngles0 instead
        // of adding to the current rotation.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            // Assumes a Rigidbody on this object whenever isRigidbody is true, which Awake sets.
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        // Limits are applied and link positions refreshed, then Update is called directly so its
        // placement and physics steps take effect before the first frame's Update.
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Update();
    }

    void Update()
    {
        Vector3 position = this.gameObject.transform.position;
        // Below y 0.04 the object turns over; at or above it, it turns back toward upright. From
        // upright, a 180-degree turn at 10 degrees per call takes 18 calls.
        if (position.y < 0.04f)
        {
            // The rotation turns toward upside down (180 on z) by at most 10 degrees per call.
            this.gameObject.transform.rotation = Quaternion.RotateTowards(this.gameObject.transform.rotation,
                Quaternion.Euler(0, 0, 180), 10);

            Vector3 eulerAngles = this.gameObject.transform.eulerAngles;
            // Until z passes 179 the object is held at y 0.04, so it cannot sink further while it
            // turns.
            if (eulerAngles.z < 179)
            {
                this.gameObject.transform.position = new Vector3(this.gameObject.transform.position.x, 0.04f, this.gameObject.transform.position.z);
            }
        }
        else
        {
            this.gameObject.transform.rotation = Quaternion.RotateTowards(this.gameObject.transform.rotation,
                Quaternion.Euler(0, 0, 0), 10);
        }

        // Hidden layer with mouseState 1 freezes the rigidbody: no gravity, asleep, zero velocity.
        // In any other case the stored gravity and kinematic flags are put back.
        if (gmeObjMain.layer == LayerMask.NameToLayer("hide") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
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

                Rigidbody rigidbody = labObj.gmeObj.GetComponent<Rigidbody>();
                // Only the vertical velocity is kept, so horizontal drift is cancelled each frame,
                // e.g. (0.3, -1, 0.2) becomes (0, -1, 0).
                rigidbody.velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // Shadows are on when forced globally or while on the hidden layer, and off otherwise.
        if (Lab3D.isAlwaysShowShadow)
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }
        else if (gmeObjMain.layer != LayerMask.NameToLayer("hide"))
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }
        else
        {
            gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos and the link move, then again
        // after FixPosition so they hold the final clamped position.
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

    /// <summary>
    /// Needs at least two entries in linkToPropertys, or the indexer throws; both get the current
    /// world position.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        labObj.linkToPropertys[0].position = this.gameObject.transform.position;
        labObj.linkToPropertys[1].position = this.gameObject.transform.position;
    }
    public void UpdateTransFormForLink()
    {
        // Skipped during the same hidden-layer, mouseState 1 freeze that Update applies.
        if (gmeObjMain.layer == LayerMask.NameToLayer("hide") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "相连" pins the object: it turns kinematic and sits at the
            // linking object's position plus the stored offset, and with several such links the
            // last in the list wins. Update resets isKinematic from labObj on the next frame
            // before this runs again.
            if (linkedTo.linkType != "相连")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("hide") || labObj.linkedTos.Count == 1)
            {
                GameObject target = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, target.transform.position.z);
            }
        }
    }
}
