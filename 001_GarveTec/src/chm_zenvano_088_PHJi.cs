/*
 * Registers a pH-reading instrument in the shared Lab3D registry in Awake and restores its stored
 * transform in Start. Each Update then tests whether its CheckPoint child sits inside a container,
 * shows that container's pH with digit objects, and keeps its link positions in step. Placement
 * limits, link records and the registry entry all live on the labObj record, which Lab3D and
 * LabRongQi read. Awake must run before Start and Update, because both of them use labObj.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_088_PHJi : MonoBehaviour
{
    private LabObject labObj;

    private GameObject checkPoint;

    public GameObject[] xiaoShu;
    public GameObject[] geWei;
    public GameObject[] ShiWei;

    private bool isInWater = false;

    private float ph = 0;

    private int ge; //个位
    private int xs; //小数点 

    void Awake()
    {
        // The counter is incremented after use, so the display number is counter minus one. For
        // example, with ObjNameNO at 5 the object becomes ...PHJi5, shown as PH计5, and the counter
        // becomes 6.
        labObj = new LabObjectChem();
        // (1)
        gameObject.name = "chm_zenvano_088_PHJi" + Lab3D.ObjNameNO++;       //场景中的脚本激活状态下下要有唯一的

        labObj.name = gameObject.name;                      //该实验对象的显示名称   必须有unique

        labObj.showName = "PH计" + (Lab3D.ObjNameNO - 1);       //该实验对象的显示名称
        labObj.prefabName = string.Empty;                   //该实验对象的对应的预设体名称
        labObj.parentName = string.Empty;                   //该对象的parent对象名称如果为空字符串则不处理
        // Update tests this child's world position against containers, not the object's own
        // origin.
        checkPoint = Lab3D.GetChildGameObjectByName(this.gameObject, "CheckPoint");



        labObj.gmeObj = this.gameObject;                            //该对象对应的实例化后的游戏对象的引用   ※※※※有unique属性
        labObj.position0 = this.transform.position;                 //设定该实验对象初始局部座标,   ※※※※有unique属性
        labObj.eulerAngles0 = this.transform.eulerAngles;           //设定该实验对象初始欧拉角,     ※※※※有unique属性
        labObj.scale0 = this.transform.localScale;                  //该实验对象的初始大小      ※※※※有unique属性
        // At first the floor is 0.003 above the desktop. Update lowers it once the object is
        // picked up.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.003f, Lab3D.labScene.desktopMin.z); //局部坐标限制
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);  //局部坐标限制
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);                //局部坐标限制
        labObj.limitEXType = 0;                                   //X轴是否限制至平面
        labObj.limitEYType = 1;                                   //y轴是否限制至平面
        labObj.limitEZType = 1;                                   //z轴是否限制至平面
        labObj.limitPXType = 2;                                   //x轴是否限制至平面
        labObj.limitPYType = 2;                                   //y轴是否限制至平面
        labObj.limitPZType = 2;                                   //z轴是否限制至平面

        labObj.isRigidbody = false;                                  //是否是可抓取物体
        labObj.isFreeObject = true;                                 //是否是自由物体onlyBox
        labObj.isUseGravity = false;                                 //是否收重力影响
        labObj.isKinematic = false;                                //是否是刚体
        labObj.isCastShadows = true;


        // This lets one object whose name carries the 088 prefix link to it, within this offset
        // box around its position.
        Lab3D.LinkByProperty linkByProperty = new Lab3D.LinkByProperty();
        linkByProperty.linkType = "chm_zenvano_088_PHJi";
        linkByProperty.linkNameSW = LabScene.PREFIX_CHM_088;
        linkByProperty.rangeMin = new Vector3(-0.03f, -0.04f, -0.1f);
        linkByProperty.rangeMax = new Vector3(0.03f, 0.01f, 0.1f);
        linkByProperty.maxLinkCount = 1;
        labObj.linkByPropertys.Add(linkByProperty);
        // (2)
        Lab3D.AddTCBoxA(labObj, "chm_zenvano_088_PHJi");
        // (3)
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Rotation is reset before Rotate so that eulerAngles0 is applied absolutely, not added to
        // the prefab's rotation. The closing Update call fills in the display before the first
        // frame.
        gameObject.transform.position = labObj.position0;
        gameObject.transform.rotation = Quaternion.identity;
        gameObject.transform.Rotate(labObj.eulerAngles0);
        gameObject.transform.localScale = labObj.scale0;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Update();
    }

    void Update()
    {
        LabObjectChem labObjectChem = null;
        // This runs only once, the first time the object is on the UsingTool layer. It switches
        // limitEXType from 0 to 1 and drops the 0.003 margin.
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("UsingTool"))
        {
            labObj.limitEXType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        }

        if (labObj.limitEXType == 1)
        {
            // While something is linked to it, the floor is the desktop. Otherwise the object may
            // sit 0.006 below it.
            if (labObj.linkedBys.Count > 0)
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
            }
            else
            {
                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y - 0.006f, Lab3D.labScene.desktopMin.z);
            }
        }

        float length = 0;
        labObjectChem = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, checkPoint.transform.position, out length);
        if (labObjectChem == null)
        {
            isInWater = false;
            ph = 0;
        }
        else if (length < 0)
        {
            // While linked, a warning is shown instead of a reading. The pH is read only when the
            // object first enters the liquid, so later changes in the container are not shown
            // until it leaves and comes back.
            if (labObj.linkedBys.Count != 0)
            {
                WaringMessage._instance.ShowWarningMesssage("请勿移动", 0, 2f);
            }
            else if (!isInWater)
            {
                ph = labObjectChem.chemContainer.GetPH();
                isInWater = true;
            }
        }
        else
        {
            isInWater = false;
            ph = 0;
        }

        ShowPH(ph);

        // Link positions are refreshed both before and after repositioning, so anything that reads
        // them sees this frame's final transform.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        //更新我对其他物体的约束
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        //确保物体不移动
        Lab3D.FixPosition(labObj);         //主要是给橡胶类物体使用
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    public void UpdateLinkByPropertys()
    {
        // Only index 0 is updated, which matches the single link property added in Awake.
        labObj.linkByPropertys[0].position = gameObject.transform.position;
    }

    public void UpdateLinkToPropertys()
    {
        foreach (var linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// 联动
    /// </summary>
    public void UpdateTransFormForLink()
    {
        // While this object is being dragged, link-driven repositioning is skipped so it does not
        // fight the mouse.
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("UsingTool"))
        {
            return;
        }
        foreach (var item in labObj.linkedTos)
        {
            GameObject gmeObjLinedBy = null;
            // A non-bubble link pins this object at the linking object's position plus the stored
            // offset. A bubble link makes only z follow the linking object.
            if (item.linkType != LabScene.LINKTYPE_BUBBLE)
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = item.linkByProperty.position + item.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("UsingTool") || labObj.linkedTos.Count == 1)
            {
                gmeObjLinedBy = Lab3D.FindLabObjectByGuid(item.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinedBy.transform.position.z);
            }
        }
    }


    /// <summary>
    /// 显示ph值的状态
    /// </summary>
    /// <param name="pH"></param>
    void ShowPH(float pH)
    {

        string str, strtemp;
        float temp_f;
        // The value is formatted to one decimal, and each digit comes from subtracting 48, the
        // code of '0'. For example, 7.36 becomes "7.4", giving ge 7 and xs 4. A value of 12.5
        // shows ShiWei[1] and formats 2.5, giving ge 2 and xs 5.
        if (pH < 10)
        {
            str = pH.ToString("0.0");

            ge = str[0] - 48;
            xs = str[2] - 48;

            ShiWei[0].SetActive(true);
            ShiWei[1].SetActive(false);
        }
        else
        {
            ShiWei[0].SetActive(false);
            ShiWei[1].SetActive(true);

            temp_f = pH - 10;
            strtemp = temp_f.ToString("0.0");
            ge = strtemp[0] - 48;
            xs = strtemp[2] - 48;
        }

        // The element whose index equals the digit is shown and all the others are hidden. A digit
        // beyond the array length hides every element.
        for (int i = 0; i < geWei.Length; i++)
        {
            if (i != ge)
            {
                geWei[i].SetActive(false);
            }
            else
            {
                geWei[i].SetActive(true);
            }

        }
        for (int i = 0; i < xiaoShu.Length; i++)
        {
            if (i != xs)
            {
                xiaoShu[i].SetActive(false);
            }
            else
            {
                xiaoShu[i].SetActive(true);
            }
        }
    }
}
