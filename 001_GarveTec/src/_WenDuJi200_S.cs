/*
 * Simulates a thermometer in a 3D lab scene. Awake builds a LabObject with limits, one link
 * property and a one-entry menu, and registers it in Lab3D.labObjs. Start and Update both depend
 * on that labObj. Each frame, Update moves fWenDu toward a target that depends on where the
 * thermometer sits relative to a container. It then resizes the scale model, moves the render
 * camera and display to match, and sets rigidbody state from the layer and mouse state. Finally it
 * updates the links and applies the position and velocity limits.
 */
using UnityEngine;
using UnityEngine.UI;

public class _WenDuJi200_S : MonoBehaviour
{
    /// <summary>
    /// Any inspector value is replaced in Awake by the child whose name starts with "链接点_标点"; its
    /// world position feeds link property 0, and its local position offsets the body for "方向"
    /// links.
    /// </summary>
    public GameObject gmeLinkToCenter;
    
    /// <summary>
    /// 刻度模型
    /// </summary>
    public GameObject gmeKeDu;

    /// <summary>
    /// 摄像头，不是main camera
    /// </summary>
    public GameObject gmeCamera;

    /// <summary>
    /// 显示部分
    /// </summary>
    GameObject gmeShow;

    /// <summary>
    /// A copy of the camera's target texture for this instance, so that several thermometers do not
    /// draw into one shared texture asset.
    /// </summary>
    RenderTexture renderTexture;

    /// <summary>
    /// 温度计单位文本
    /// </summary>
    GameObject gmeTextNoraml;

    GameObject gmePointText;

    LabObject labObj;

    /// <summary>
    /// Inset applied to the x and z desktop bounds in Awake, keeping the object that far inside the
    /// desktop edges.
    /// </summary>
    float halfR;

    /// <summary>
    /// 温度计的温度
    /// </summary>
    [HideInInspector]
    public float fWenDu;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        gmeShow = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "显示部分");

        if (gmeCamera != null)
        {
            // Rendering into the copy and handing that copy to the display's RawImage gives each
            // instance its own view.
            renderTexture = Instantiate<RenderTexture>(gmeCamera.GetComponent<Camera>().targetTexture);
            gmeCamera.GetComponent<Camera>().targetTexture = renderTexture;
        }

        if (gmeShow != null)
        {
            if (renderTexture != null)
            {
                GameObject gme = Lab3D.GetChildGameObjectStartsWith(gmeShow, "温度文本");
                gme.GetComponent<RawImage>().texture = renderTexture;
            }

            // The display starts hidden; Update shows it only when the thermometer is in an
            // unsealed container.
            gmeShow.SetActive(false);
        }

        gmeLinkToCenter = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "链接点_标点");
        this.gameObject.name = "DW温度计" + (Lab3D.ObjNameNO++);

        labObj = new LabObject();

        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.showName = "DW温度计" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "温度计";
        labObj.type = "温度计";
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isSeparateXZ = false;

        {
            // Stores the rigidbody settings so that Start and Update can restore them after the
            // physics freeze in Update; with no rigidbody, the defaults are no gravity, not
            // kinematic, and a mass of 0.03.
            Rigidbody gr = labObj.gmeObj.GetComponent<Rigidbody>();
            if (gr != null)
            {
                labObj.isRigidbody = true;
                labObj.isUseGravity = gr.useGravity;
                labObj.isKinematic = gr.isKinematic;
                labObj.mass = gr.mass;
            }
            else
            {
                labObj.isRigidbody = false;
                labObj.isUseGravity = false;
                labObj.isKinematic = false;
                labObj.mass = 0.03f;
            }
        }

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The position bounds are Lab3D.labScene's desktop box, inset by halfR on x and z only.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + halfR, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + halfR);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - halfR, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - halfR);

        labObj.limitEXType = 0;
        labObj.limitEYType = 0;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0f, -10f, 0f);
        labObj.limitMaxVelocity = new Vector3(0f, 0f, 0f);

        {
            // A single "方向" link property whose y range is ±0.13 in both range pairs;
            // UpdateLinkToPropertys refreshes its position each frame.
            Lab3D.LinkToProperty linked = null;
            linked = new Lab3D.LinkToProperty();
            linked.linkType = "方向";
            linked.linkNameSW = "温度计";
            linked.position = new Vector3(0f, 0f, 0f);
            linked.xRevType = 1;
            linked.yRevType = 2;
            linked.zRevType = 1;
            linked.rangeMin.x = 0.0f;
            linked.rangeMin.y = -0.13f;
            linked.rangeMax.y = 0.13f;
            linked._rangeMin.y = -0.13f;
            linked._rangeMax.y = 0.13f;
            linked.rangeMin.z = 0f;
            labObj.linkToPropertys.Add(linked);
        }

        Lab3D.AddTCBoxA(labObj, "温度计");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30f, 30f, 0f);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = "菜单";
        labObj.labMenu.iMenuState[0] = 2;

        labObj.settingDialogName = string.Empty;

        Lab3D.labObjs.Add(labObj);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        // Resetting to identity before Rotate makes the final rotation equal the stored Euler
        // angles instead of adding them to the current rotation.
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

        // Runs one update step at once so temperature, scale and display are set during Start;
        // Unity still calls Update each frame afterwards.
        Update();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        // Runs once: the first time the object is on layer "HY物理隐藏", limitEXType changes from 0 to
        // 1 and the local rotation is zeroed.
        if ((labObj.limitEXType == 0) && (base.gameObject.layer == LayerMask.NameToLayer("HY物理隐藏")))
        {
            labObj.limitEXType = 1;
            base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        float fZhiR = 0f;
        LabObjectChem ll = LabRongQi.WorldPositionInWitchRongQi(base.gameObject.transform.position, out fZhiR);

        if (ll != null)
        {
            // Below -0.005 the reading heads straight to the liquid temperature at half the gap
            // per second. Positive rates under 3 are raised to 3 so heating does not stall.
            // Example: liquid 80, reading 20 gives 30 per second; a gap of 4 gives 2, which is
            // raised to 3.
            if (fZhiR < -0.005f)
            {
                float fVelocity = (ll.chemContainer.wendu - fWenDu) / 2f;

                if ((fVelocity < 3f) && (fVelocity > 0f))
                {
                    fVelocity = 3f;
                }

                fWenDu += fVelocity * Time.deltaTime;
            }
            else if (ll.chemContainer.isMiFeng)
            {
                float fVelocity = 0f;
                // The depth ratio is (fZhiR + 0.005) over (fDownZhi − cut plane y), with fDownZhi
                // = 1.2 × the last HVStep row's first value. In a sealed container the target
                // drops 10 per unit ratio, and the reading moves only if the target exceeds 20.
                // Example: liquid 90, ratio 0.5 gives target 85, moving at (85 − reading)/3.
                float fDownZhi = ll.labRongQi.HVStep[ll.labRongQi.HVCount - 1, 0] * 1.2f;
                float fDownWenDu = ll.chemContainer.wendu - (fZhiR + 0.005f) / (fDownZhi - ll.labRongQi.cutPlanePosition.y) * 10f;

                if (fDownWenDu > 20f)
                {
                    fVelocity = (fDownWenDu - fWenDu) / 3f;
                }

                if ((fVelocity < 2f) && (fVelocity > 0f))
                {
                    fVelocity = 2f;
                }

                fWenDu += fVelocity * Time.deltaTime;
            }
            else
            {
                float fDownZhi = ll.labRongQi.HVStep[ll.labRongQi.HVCount - 1, 0] * 1.2f;
                // Interpolates from the liquid temperature toward the environment in Celsius
                // (environmentT minus 273.15). Example: liquid 90, environment 293.15, ratio 0.5
                // gives 90 − 0.5 × 70 = 55, approached at a fifth of the gap per second with a
                // positive floor of 2.
                float fUpWenDu = ll.chemContainer.wendu - (fZhiR + 0.005f) / (fDownZhi - ll.labRongQi.cutPlanePosition.y) * (ll.chemContainer.wendu - (Lab3D.environmentT - 273.15f));
                float fVelocity = (fUpWenDu - fWenDu) / 5f;

                if ((fVelocity < 2f) && (fVelocity > 0f))
                {
                    fVelocity = 2f;
                }

                fWenDu += fVelocity * Time.deltaTime;
            }

            // In a sealed container the display's visibility is left unchanged.
            if ((!gmeShow.activeSelf) && (!ll.chemContainer.isMiFeng))
            {
                gmeShow.SetActive(true);
            }
        }
        else
        {
            // Outside any container, the reading drifts toward environmentT − standardT at a
            // seventh of the gap per second, with no minimum rate.
            fWenDu += (Lab3D.environmentT - Lab3D.standardT - fWenDu) / 7f * Time.deltaTime;

            if (gmeShow.activeSelf)
            {
                gmeShow.SetActive(false);
            }
        }

        if (fWenDu <= 200f)
        {
            // Maps 0 to 4.25, 100 to 7.229 and 200 to 10.208. Above 200 the scale is held at
            // 10.2028, while values below 0 shrink below 4.25 with no lower limit.
            gmeKeDu.transform.localScale = new Vector3(1f, 4.25f + fWenDu * 5.958f / 200f, 1f);
        }
        else
        {
            gmeKeDu.transform.localScale = new Vector3(1f, 10.2028f, 1f);
        }

        Transform zhongxinT = gmeCamera.transform;
        // lossyScale includes parent scaling; at full scale the camera sits at 0.01116 + 0.20416 =
        // 0.21532, following the top of the scale model.
        zhongxinT.localPosition = new Vector3(0f, 0.01116f + 0.20416f * (gmeKeDu.transform.lossyScale.y / 10.208f), -0.0247f);

        if (gmeShow != null)
        {
            // The display keeps its own x but follows the camera's height and the body's z.
            gmeShow.transform.position = new Vector3(gmeShow.transform.position.x, gmeCamera.transform.position.y, base.gameObject.transform.position.z);
        }

        if (gmeTextNoraml != null)
        {
            // Places the label at the screen point of gmePointText, as seen by the main camera.
            Vector3 xinT = UnityEngine.Camera.main.WorldToScreenPoint(gmePointText.transform.position);
            gmeTextNoraml.transform.position = xinT;
        }

        // On layer "HY物理隐藏" with mouseState 1, physics is frozen: no gravity, asleep and zero
        // velocity. Otherwise the stored settings return and only the vertical velocity is kept.
        if ((base.gameObject.layer == LayerMask.NameToLayer("HY物理隐藏")) && (Lab3D.mouseState == 1))
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }

            if ((!Lab3D.isMouseCtrlButton) && (gmeTextNoraml != null))
            {
                Destroy(gmeTextNoraml);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Order: refresh the link properties, let Lab3D update the links, snap to the link
        // targets, then clamp. The properties are refreshed again so that they match the clamped
        // position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
        
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Requires at least two link properties: index 0 follows the link point and index 1
        // follows the body.
        labObj.linkToPropertys[0].position = gmeLinkToCenter.transform.position;
        labObj.linkToPropertys[1].position = labObj.gmeObj.transform.position;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // Skips snapping in the same layer and mouse state in which Update freezes physics.
        if ((labObj.gmeObj.layer == LayerMask.NameToLayer("HY物理隐藏")) && (Lab3D.mouseState == 1))
        {
            return;
        }

        // Each link sets the position outright, so a later link overrides an earlier one. "方向"
        // links subtract the link point's local offset so that point, rather than the pivot, lands
        // on the target.
        foreach (Lab3D.LinkedTo item in labObj.linkedTos)
        {
            if (item.linkType != "拖拽点")
            {
                if (item.linkToProperty.linkType == "方向")
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition - gmeLinkToCenter.transform.localPosition;
                }
                else
                {
                    labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
                }
            }
            else if ((labObj.gmeObj.layer == LayerMask.NameToLayer("HY物理隐藏")) || (labObj.linkedTos.Count == 1))
            {
                // A "拖拽点" link copies only the target's z, and only when the object is on the
                // hidden layer or this is its sole link.
                GameObject gxxx = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gxxx.transform.position.z);
            }
        }
    }
}
