/*
 * Sets up and drives one variant of a physics-enabled lab object. Awake picks a variant from the
 * object's name, renames it with the shared Lab3D counter, builds a LabObject record with
 * placement limits and a fixed link property, and registers it in Lab3D.labObjs. Start applies
 * that record to the transform and rigidbody. Update then runs every frame: it flips the object
 * when it is low, switches the rigidbody between held and free behaviour, sets shadows, and
 * follows linked objects before Lab3D clamps position and velocity. Link properties are refreshed
 * before and after each move, so they carry the current position.
 */
using UnityEngine;

public class _XiKouPingGai_S : MonoBehaviour
{
    /// <summary>
    /// gmeBody is the first child whose name starts with "WanJu"; Update reads its Renderer every
    /// frame for shadows, so that child and its Renderer must exist.
    /// </summary>
    GameObject gmeObjMain, gmeBody;
    /// <summary>
    /// Variant code set in Awake; it selects the prefab name, the minimum height and the link type.
    /// It stays null if the name matched no prefix.
    /// </summary>
    string mlType;
    LabObject labObj;
    void Awake()
    {
        Lab3D.LinkToProperty linkToProperty;

        //绑定游戏体.
        gmeObjMain = gameObject;

        //骨骼-附加组件
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gmeObjMain, "WanJu");

        // Prefix order matters: "CY_XiKouPingGai_S" must be tested before the bare
        // "CY_XiKouPingGai", which would also match it. Each branch appends Lab3D.ObjNameNO and
        // then increments it, so each instance gets its own suffix.
        if (gmeObjMain.name.StartsWith("FC_XiKouPingGai_A"))
        {
            mlType = "Z1_Z2-X1-Y1";
            gmeObjMain.name = "CY_XiKouPingGai_A" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FC_XiKouPingGai_B"))
        {
            mlType = "X1-Z1_Z2";
            gmeObjMain.name = "CY_XiKouPingGai_B" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FC_XiKouPingGai_C"))
        {
            mlType = "Z1-X1_X2";
            gmeObjMain.name = "CY_XiKouPingGai_C" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("FC_XiKouPingGai_D"))
        {
            mlType = "X1_X2-Z1";
            gmeObjMain.name = "CY_XiKouPingGai_D" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("CY_XiKouPingGai_S"))
        {
            mlType = "Z1_Z2-Y1";
            gmeObjMain.name = "CY_XiKouPingGai_S" + Lab3D.ObjNameNO++;
        }
        else if (gmeObjMain.name.StartsWith("CY_XiKouPingGai"))
        {
            mlType = "Y1-X1_X2";
            gmeObjMain.name = "CY_XiKouPingGai_E" + Lab3D.ObjNameNO++;
        }
        else
            Debug.LogError("error");

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.parentName = string.Empty;

        // Maps the variant code back to a prefab name; a name that matched no prefix reaches this
        // else too, logs a second error and leaves prefabName unset.
        if (mlType == "Z1_Z2-Y1")
            labObj.prefabName = "XiKouPingGai_S";
        else if (mlType == "Y1-X1_X2")
            labObj.prefabName = "XiKouPingGai_E";
        else if (mlType == "Z1-X1_X2")
            labObj.prefabName = "XiKouPingGai_C";
        else if (mlType == "X1_X2-Z1")
            labObj.prefabName = "XiKouPingGai_D";
        else if (mlType == "Z1_Z2-X1-Y1")
            labObj.prefabName = "XiKouPingGai_A";
        else if (mlType == "X1-Z1_Z2")
            labObj.prefabName = "XiKouPingGai_B";
        else
            Debug.LogError("error");

        labObj.type = "prefab";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = true;
        labObj.isKinematic = false;
        labObj.mass = 0.02f;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // Only the minimum height differs between variant pairs, while x and z are inset 0.005
        // from the desk edges. For a desk whose min y is 0, this pair may not go below 0.0192.
        if (mlType == "Z1_Z2-Y1" || mlType == "Y1-X1_X2")
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.0192f, Lab3D.labScene.desktopMin.z + 0.005f);
        }

        if (mlType == "Z1-X1_X2" || mlType == "X1_X2-Z1")
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01533f, Lab3D.labScene.desktopMin.z + 0.005f);
        }

        if (mlType == "Z1_Z2-X1-Y1" || mlType == "X1-Z1_Z2")
        {
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y + 0.01193f, Lab3D.labScene.desktopMin.z + 0.005f);
        }

        // Maximum x and z are inset by the same 0.005, while the maximum height is the desk's own.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.005f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // Each variant pair gets its own link type, grouped the same way as the height limits.
        linkToProperty = new Lab3D.LinkToProperty();
        if (mlType == "Z1_Z2-Y1" || mlType == "Y1-X1_X2")
            linkToProperty.linkType = "fixed1";
        else if (mlType == "Z1-X1_X2" || mlType == "X1_X2-Z1")
            linkToProperty.linkType = "fixed2";
        else if (mlType == "Z1_Z2-X1-Y1" || mlType == "X1-Z1_Z2")
            linkToProperty.linkType = "fixed3";
        linkToProperty.linkNameSW = "fixed";
        linkToProperty.isStrong = true;
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        // This becomes entry 0 of linkToPropertys; UpdateLinkToPropertys also writes entry 1, so
        // the list must hold a second entry before Start runs.
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "fixed");

        Lab3D.labObjs.Add(labObj);
    }


    // Use this for initialization
    void Start()
    {
        //位置
        labObj.gmeObj.transform.position = labObj.position0;

        //旋转
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resetting to identity first makes Rotate apply eulerAngles0 from scratch instead of
        // adding it to whatever rotation the object already had.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);

        labObj.gmeObj.transform.localScale = labObj.scale0;

        //Rigidbody
        if (labObj.isRigidbody == true)
        {
            //使用重力
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            // Assumes a Rigidbody is attached whenever isRigidbody is true, which Awake always
            // sets.
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        //位置
        Lab3D.FixPosition(labObj);

        //速度
        Lab3D.FixVelocity(labObj);

        //连接
        UpdateLinkByPropertys();
        // Publishes the restored position into the link properties; the direct Update call that
        // follows applies the per-frame logic once before the first rendered frame.
        UpdateLinkToPropertys();

        // 应用
        Update();
    }

    void Update()
    {
        //代理-重力感应
        if (gameObject.transform.position.y < 0.05f)
        {
            // Below 0.05 the object turns toward 180 degrees about z by at most 10 degrees per
            // call, regardless of frame time, so a half turn takes at least 18 frames.
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 180), 10);

            Vector3 temp_v3_p2 = gameObject.transform.eulerAngles;
            if (temp_v3_p2.z < 179)
            {
                // While the turn is under way the height is pinned to 0.04, which stays below 0.05
                // and keeps this branch active until eulerAngles.z reads 179 or more.
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.04f, gameObject.transform.position.z);
            }
        }
        else
        {
            // Above the threshold it turns back toward identity at the same 10 degrees per call.
            gameObject.transform.rotation = Quaternion.RotateTowards(gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), 10);
        }

        //软装-刚体
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desk") && Lab3D.mouseState == 1)
        {
            // On the Desk layer with mouseState 1 the rigidbody sleeps with gravity off and zero
            // velocity, so physics does not move it.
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
                // Otherwise the gravity and kinematic flags are restored from labObj each frame.
                // Horizontal velocity is zeroed and vertical speed kept, so physics can only move
                // it up or down.
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();//唤醒刚体
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        //软装-内建阴影
        if (Lab3D.isAlwaysShowShadow == true) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On; //内建阴影
        else if (gmeObjMain.layer == LayerMask.NameToLayer("Desk")) gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On; //内建阴影
        else gmeBody.GetComponent<Renderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off; //内建阴影

        //连接
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Between the two refreshes, UpdateLinkTos and UpdateTransFormForLink move the object
        // along with its links, and FixPosition and FixVelocity then clamp the result. The final
        // refresh publishes that clamped position.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        //连接
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    /// <summary>
    /// Has no body; Start calls it once and Update calls it twice per frame.
    /// </summary>
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// 与其他物品连接
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        // Both entries take the same world position, and index 1 must exist.
        labObj.linkToPropertys[0].position = (gameObject.transform.position);
        labObj.linkToPropertys[1].position = (gameObject.transform.position);
    }

    /// <summary>
    /// 父物体运动(基于子孙物体)的连接方式
    /// </summary>
    public void UpdateTransFormForLink()
    {
        //锁定-解锁
        if (gmeObjMain.layer == LayerMask.NameToLayer("Desk") && Lab3D.mouseState == 1) return;

        //跟随
        foreach (var linkedTo in labObj.linkedTos)
        {
            // A non-fixed link makes the rigidbody kinematic and places the object at the linked
            // property's position plus its stored offset. Update restores isKinematic from labObj
            // each frame before this runs, so it is set again for as long as the link lasts.
            if (linkedTo.linkType != "fixed")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = (linkedTo.linkByProperty.position + linkedTo.relativePosition);
                continue;
            }

            // A fixed link moves the object only when it is on the Desk layer or has exactly one
            // link, and then copies just the linked object's z, keeping its own x and y. With
            // several fixed links on the Desk layer, the last one in the list wins.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("Desk") || labObj.linkedTos.Count == 1)
            {
                var linkedGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
            }
        }
    }
}
