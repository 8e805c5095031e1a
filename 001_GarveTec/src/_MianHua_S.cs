/*
 * Builds one lab item on Awake and registers it as a LabObject in Lab3D.labObjs, with a
 * desktop-bounded position limit, one link point and a one-entry menu. It then keeps its
 * GameObject in step with that record. Start applies the stored initial transform and clamps it.
 * Each Update refreshes the link-point positions, lets Lab3D.UpdateLinkTos resolve links, moves
 * the object to follow what it is linked to, clamps again and refreshes the link points a second
 * time. intDates[0] holds a z angle that is shared with linked partners and mirrored into
 * limitMinEulerAngles.z every frame.
 */
using UnityEngine;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class _MianHua_S : MonoBehaviour
{
    /// <summary>
    /// The record that Lab3D code reads for this object; it is created in Awake, so Start and
    /// Update depend on Awake having run first.
    /// </summary>
    private LabObject labObj;
    /// <summary>
    /// Child whose world position is copied into both link points every frame.
    /// </summary>
    private GameObject linkToCenter;
    /// <summary>
    /// These two fields are set only in the early return of UpdateTransFormForLink, during
    /// animation.
    /// </summary>
    private bool isFirstShiGuanJia;
    private float timeJiShi;

    void Awake()
    {
        // The post-increment gives this instance the current counter value and advances the shared
        // counter, so successive instances get distinct suffixes.
        gameObject.name = Lab3D.curXiuGai.CSXG(@"棉花") + Lab3D.ObjNameNO++;//此物体创建时对象名称
        linkToCenter = Lab3D.GetChildGameObjectStartsWith(gameObject, Lab3D.curXiuGai.CSXG(@"linkToCenter"));

        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;//此物体名称
        labObj.parentName = string.Empty;
        labObj.prefabName = Lab3D.curXiuGai.CSXG(@"棉花$2021-3-3");//此物体创建时的模型名称
        labObj.type = Lab3D.curXiuGai.CSXG(@"快");//此物体种类
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        //可调整 此物体属性
        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The bounds are the desktop box inset by 0.016 on x and z only, which keeps the object
        // 0.016 inside each side edge; y uses the desktop limits unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.016f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.016f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.016f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.016f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        // Only z matters here: Start and Update overwrite this with (0, 0, intDates[0]).
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = Lab3D.curXiuGai.CSXG(@"axisc");
        linkToProperty.linkNameSW = Lab3D.curXiuGai.CSXG(@"LabObjectChem");
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        linkToProperty.rangeMin.x = 0;
        linkToProperty.rangeMin.y = 0;
        linkToProperty.rangeMin.z = 0;
        // UpdateLinkToPropertys writes entries 0 and 1, so the list needs a second entry by the
        // time Start runs; this is the only one added directly in Awake.
        labObj.linkToPropertys.Add(linkToProperty);
        Lab3D.AddTCBoxA(labObj, Lab3D.curXiuGai.CSXG(@"快"));

        // intDates[0] is a z angle in degrees, starting at 0; linking to a non-axisc partner
        // copies that partner's value here.
        labObj.intDates.Add(0);
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        // Both menu arrays are sized to match iCount, which is one entry.
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu[0] = Lab3D.curXiuGai.CSXG(@"点燃或装入试管");
        labObj.labMenu.iMenuState[0] = 2;
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        // Resetting to identity before Rotate makes the result exactly eulerAngles0, instead of
        // adding it to whatever rotation the object already had.
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        // With the settings from Awake this is skipped, since isRigidbody is false; turning it on
        // requires a Rigidbody component, or GetComponent returns null.
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void Update()
    {
        labObj.limitMinEulerAngles = new Vector3(0, 0, labObj.intDates[0]);

        // Child scaling runs only when there are at least two links. With several axisc partners,
        // the last matching type in list order sets the scale.
        if (labObj.linkedTos.Count > 1)
        {
            for (int i = 0; i < labObj.linkedTos.Count; i++)
            {
                //对第(i)个粘接其他物体处理
                if (labObj.linkedTos[i].linkType == Lab3D.curXiuGai.CSXG(@"axisc"))
                {
                    // The partner is looked up by guid every frame rather than cached.
                    LabObject labObj2 = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid);
                    if (labObj2.type == Lab3D.curXiuGai.CSXG(@"蜡烛"))
                    {
                        transform.GetChild(0).transform.localScale = new Vector3(0.8f, 0.9f, 0.8f);
                    }
                    else if (labObj2.type == Lab3D.curXiuGai.CSXG(@"物体2"))
                    {
                        transform.GetChild(0).transform.localScale = new Vector3(0.6f, 0.7f, 0.6f);
                    }
                    else if (labObj2.type == Lab3D.curXiuGai.CSXG(@"吸管片1"))
                    {
                        transform.GetChild(0).transform.localScale = new Vector3(0.5f, 0.6f, 0.5f);
                    }
                }
            }//end for
        }
        // Link points are refreshed before UpdateLinkTos so it matches against current positions,
        // and again after clamping so they end the frame at the object's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //下面一般不用修改
    //-------------------------------------------------------
    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        // Both link points sit at linkToCenter, whatever position Awake gave them.
        labObj.linkToPropertys[0].position = linkToCenter.transform.position;
        labObj.linkToPropertys[1].position = linkToCenter.transform.position;
    }

    public void UpdateTransFormForLink()
    {
        // While the object is on the animation layer and mouseState is 1, all follow logic is
        // skipped for this frame.
        if (gameObject.layer == LayerMask.NameToLayer(Lab3D.curXiuGai.CSXG(@"animation")))//动画中
        {
            if (Lab3D.mouseState == 1)
            {
                isFirstShiGuanJia = true;
                timeJiShi = 0f;
                return;
            }
        }
        foreach (var l in labObj.linkedTos)
        {
            if (l.linkType != Lab3D.curXiuGai.CSXG(@"axisc"))
            {
                //firstLabObj粘接匹配时记录如下数据
                var firstLabObj = Lab3D.FindLabObjectByGuid(l.guid);
                // The partner's offset from its link point is applied at 20%. Example: with the
                // partner at y 1.0, the link point at y 0.9 and relativePosition zero, the result
                // is y 0.9 + 0.02 = 0.92.
                Vector3 tmpOffSet = firstLabObj.gmeObj.transform.position - l.linkByProperty.position;
                labObj.gmeObj.transform.position = l.linkByProperty.position + l.relativePosition + tmpOffSet * 0.2f;

                // The partner's angle is adopted and applied as a pure z rotation, which replaces
                // any x and y rotation.
                labObj.intDates[0] = firstLabObj.intDates[0];
                labObj.gmeObj.transform.rotation = Quaternion.identity;
                labObj.gmeObj.transform.Rotate(0, 0, labObj.intDates[0]);
                continue;
            }
            // For axisc links only z is followed, leaving x and y free; this applies while
            // animating or when this is the only link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer(Lab3D.curXiuGai.CSXG(@"animation")) || labObj.linkedTos.Count == 1)//动画中
            {
                GameObject linkedGme = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGme.transform.position.z);
            }
        }//end foreach
    }
    //--------------------------------------
}
