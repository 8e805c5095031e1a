/*
 * Registers this object with Lab3D on Awake, recording its starting transform, desktop limits, a
 * one-entry RESET menu and one link point, and then keeps it attached to whatever object it is
 * linked to. While linked and armed by isFirstMove, Update moves it just below the host until
 * timeJiShi reaches 0.7 seconds of frame time, then toward a point past the host's "Shap" child,
 * snapping and disarming once within 1 mm. The clamp angles and Shape rotation follow the host's
 * name prefix and its intDates[0]. When unlinked and tilted away from 90 degrees on x, the clamps
 * reset and the approach is re-armed. Link positions are refreshed both before and after Lab3D
 * clamps the position each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 实验对象 ：  管子
/// 描述：初始化、Update状态
/// </summary>
public class _ShiGuanJia_S : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObject labObj;
    private GameObject LinkByCenter, Shape, JiaZiRight, JiaZiLeft;
    private float timeJiShi;
    void Awake()
    {
        JiaZiRight = Lab3D.GetChildGameObjectByName(gameObject, "JiaZiRight");
        JiaZiLeft = Lab3D.GetChildGameObjectByName(gameObject, "JiaZiLeft");

        gmeObjMain = gameObject;
        LinkByCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, "Link");
        Shape = Lab3D.GetChildGameObjectByName(gameObject, "Shape");

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.type = "TCBoxA";
        labObj.prefabName = "FlashLab0020/_ShiGuanJia_S3";
        Lab3D.labObjs.Add(labObj);

        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;

        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = false;
        labObj.isCastShadows = true;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The x and z limits are pulled 0.01 inside the desktop edges; y uses the desktop bounds
        // as they are.
        labObj.limitMinPosition = new Vector3(
            Lab3D.labScene.desktopMin.x + 0.01f,
            Lab3D.labScene.desktopMin.y,
            Lab3D.labScene.desktopMin.z + 0.01f);
        labObj.limitMaxPosition = new Vector3(
            Lab3D.labScene.desktopMax.x - 0.01f,
            Lab3D.labScene.desktopMax.y,
            Lab3D.labScene.desktopMax.z - 0.01f);

        labObj.isMenuEnable = true;

        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[] { "RESET" };
        labObj.labMenu.iMenuState = new int[] { 2 };

        labObj.parentName = string.Empty;

        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "TCBoxA";
        linkByProperty.linkNameSW = "LinkC";
        linkByProperty.maxLinkCount = 1;
        // The link point accepts partners within ±0.03 on x and z, with no tolerance on y.
        linkByProperty.rangeMin.x = -0.03f; linkByProperty.rangeMin.y = 0f; linkByProperty.rangeMin.z = -0.03f;
        linkByProperty.rangeMax.x = 0.03f; linkByProperty.rangeMax.y = 0f; linkByProperty.rangeMax.z = 0.03f;
        labObj.linkByPropertys.Add(linkByProperty);
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

    }
    // Use this for initialization
    void Start()
    {
        gmeObjMain.transform.position = labObj.position0;

        // Rotation is reset to identity first so that eulerAngles0 is applied as an absolute
        // orientation rather than added to the current one.
        transform.rotation = Quaternion.identity;

        gmeObjMain.transform.Rotate(labObj.eulerAngles0);

        gmeObjMain.transform.localScale = labObj.scale0;

        if (labObj.isRigidbody)
        {
            gmeObjMain.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;

            gmeObjMain.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Update is called once here so that link and clamp positions are correct before the first
        // rendered frame.
        Update();
    }

    /// <summary>
    /// Does the same two-stage approach as Update, timed by WaitForSeconds instead of the timeJiShi
    /// counter.
    /// </summary>
    IEnumerator Move()
    {
        LabObject labObjLink = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);

        iTween.MoveTo(gmeObjMain, labObjLink.gmeObj.transform.position - new Vector3(0, 0.02f, 0), 0.7f);

        yield return new WaitForSeconds(0.7f);

        Transform t = Lab3D.GetChildGameObjectStartsWith(labObjLink.gmeObj, "Shap").transform;

        //开始沉淀
        iTween.MoveTo(gmeObjMain, labObjLink.gmeObj.transform.position + (t.position - labObjLink.gmeObj.transform.position) * 4 / 3, 2f);

    }
    void Update()
    {
        // isFirstMove starts false, so this approach runs only after the unlinked, tilted branch
        // below has set it true.
        if (labObj.linkedBys.Count > 0 && isFirstMove)
        {
            LabObject labObjLink = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
            // While the host is being dragged, the return skips all of the rest of Update,
            // including the link and clamp steps.
            if (labObjLink.gmeObj.layer == LayerMask.NameToLayer(aGlobal.SelectLayerName) && Lab3D.mouseState == 1)
                return;

            if (timeJiShi < 0.7f)
            {
                // MoveTo is issued again on every frame of the first 0.7 seconds, so the tween
                // keeps retargeting as the host moves.
                iTween.MoveTo(gmeObjMain, labObjLink.gmeObj.transform.position - new Vector3(0, 0.02f, 0), 0.7f);
                timeJiShi += Time.deltaTime;
            }
            else
            {
                Transform t = Lab3D.GetChildGameObjectStartsWith(labObjLink.gmeObj, "Shap").transform;
                Vector3 target = labObjLink.gmeObj.transform.position + (t.position - labObjLink.gmeObj.transform.position) * 4f / 3f;
                iTween.MoveTo(gmeObjMain, target, 1.8f);
                // Within 1 mm the tween is stopped and the exact target is written, which ends the
                // approach and rewinds the timer for the next one.
                if (Vector3.Distance(gmeObjMain.transform.position, target) <= 0.001f)
                {
                    iTween.Stop();
                    gmeObjMain.transform.position = target;
                    isFirstMove = false;
                    timeJiShi = 0f;
                }
            }
        }

        if (labObj.linkedBys.Count > 0)
        {
            LabObject labObjLink = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);

            if (labObjLink != null)
            {
                string clipName = labObjLink.name;

                // Each host-name prefix has its own clamp opening: 84/96, 83/97 or 80/100 degrees.
                // Any other name leaves the clamps as they were.
                if (clipName.StartsWith("YaLiBeng_CP_"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 84f, 0f);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 96f, 0f);
                }
                else if (clipName.StartsWith("FennerelJiChi_CP_"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 83f, 0f);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 97f, 0f);
                }
                else if (clipName.StartsWith("Other_CP_"))
                {
                    JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 80f, 0f);
                    JiaZiRight.transform.localEulerAngles = new Vector3(0f, 100f, 0f);
                }

                Shape.transform.rotation = Quaternion.identity;
                // The host's intDates[0] sets the x angle, so the host must have at least one
                // entry there.
                Shape.transform.Rotate(labObjLink.intDates[0], -90f, 0f);
            }
        }
        else
        {
            Vector3 v = transform.eulerAngles;
            // eulerAngles are in 0 to 360, so an x of 80 gives a gap of 10 and resets the object,
            // while 88 gives 2 and does not.
            if (Mathf.Abs(v.x - 90f) > 5f)
            {
                JiaZiLeft.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                JiaZiRight.transform.localEulerAngles = new Vector3(0f, 90f, 0f);
                Shape.transform.localEulerAngles = new Vector3(0f, -90f, 0f);
                isFirstMove = true;
            }
            else if (gameObject.layer == LayerMask.NameToLayer(aGlobal.SelectLayerName) && Lab3D.mouseState == 1)
            {
                // While the object is dragged near upright, it is raised 0.08 and its rotation is
                // zeroed on each such frame.
                transform.position += new Vector3(0, 0.08f, 0);
                transform.eulerAngles = Vector3.zero;
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        // Link data is refreshed first so that UpdateTransFormForLink positions the object from
        // current link points.
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        // Refreshed again after clamping so the stored link positions match the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
    bool isFirstMove;
    public void UpdateLinkByPropertys()
    {
        // Index 0 is the link point added in Awake, which follows the child found by the "Link"
        // prefix.
        labObj.linkByPropertys[0].position = LinkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkto in labObj.linkToPropertys)
            linkto.position = labObj.gmeObj.transform.position;
    }

    //被连接物体执行此方法
    public void UpdateTransFormForLink()
    {
        // Nothing is moved while the user is dragging this object.
        if (gameObject.layer == LayerMask.NameToLayer(aGlobal.SelectLayerName) && Lab3D.mouseState == 1)
            return;
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            switch (linkedTo.linkType)
            {
                case "GuanZhui_3":
                    // For GuanZhui_3 links, only z is copied from the partner, and only when this
                    // object is selected or has exactly one linkedTo.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer(aGlobal.SelectLayerName) && labObj.linkedTos.Count != 1)
                        continue;
                    GameObject gmeObjLinkLab3 = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(
                        labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y,
                        gmeObjLinkLab3.transform.position.z);

                    break;

                default:
                    // Any other link type places the object at the partner's link point plus the
                    // stored relative offset.
                    labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    break;
            }

        }
    }

}
