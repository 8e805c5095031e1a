/*
 * Runs an air-bag lab object. Awake registers it with Lab3D as a LabObject with desktop position
 * limits and one link-by point. It also sets the child animator to the last frame of its "inflate"
 * clip with "v" at 0. Each Update does several things: a click on the KaiGuan object toggles the
 * air path; the tube list is searched for a valve linked to this object; and "v" is set to -0.001
 * while the path is open and the valve pressure is above 101350. Update then sets rigidbody state,
 * refreshes link points and pins the object to its links. Start syncs physics and calls Update
 * once.
 */
using UnityEngine;
using System;

public class QiNang : MonoBehaviour
{

    /// <summary>
    /// Shared with Lab3D through Lab3D.labObjs; its fSwitch2 holds the air-path switch state, 1 for
    /// open and 0 for closed.
    /// </summary>
    private LabObject labObj;//实验对象信息
    private GameObject gmeBody;

    public GameObject linkByCenter;
    public GameObject Cylinder;
    public GameObject KaiGuan;
    public TextMesh tiShi;
    private Animator ani;
    bool _switchbool = false;

    private bool isPlayAni=false;
    /// <summary>
    /// Seconds accumulated while "v" is negative; below 100 the switch handle follows fSwitch2,
    /// from 100 on it follows the tip text.
    /// </summary>
    private float timeForStart = 0;

    /// <summary>
    /// The valve found through the tube list, or null when nothing is linked to this object.
    /// </summary>
    private LabObjectChem tempLabShiGuan = null; // 因为实验开始。在给变量赋值，就会创建新的变量;

    void Awake()
    {
        //初始化实验对象信息===============================BEGIN============================

        ani = transform.GetChild(0).GetComponent<Animator>();
        ani.speed = 1;
        // Normalized time 1 puts the clip at its end, and Update only ever sets "v" to 0 or
        // -0.001.
        ani.Play("inflate", 0, 1f);
        ani.SetFloat("v", 0);

        // The post-increment names the object with the current number, so showName uses ObjNameNO
        // - 1 to match: with ObjNameNO at 5 both get 5 and the counter becomes 6.
        gameObject.name = "气囊" + Lab3D.ObjNameNO++;
        labObj = new LabObject();

        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "气囊" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = string.Empty;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        labObj.isCastShadows = true;
        labObj.isRigidbody = true;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.mass = labObj.gmeObj.GetComponent<Rigidbody>().mass;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // The x and z limits are inset 0.05 from the desktop bounds on each side; y uses the
        // bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.05f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.05f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.05f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.05f);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 180, 0);


        Lab3D.LinkByProperty labLinkByProperty = null;
        labLinkByProperty = new Lab3D.LinkByProperty();
        labLinkByProperty.linkType = "气囊接口口";         //即与它连接的连接区的类型.必须赋值，因为这是连接区与被连接区配对的条件
        labLinkByProperty.linkNameSW = "气囊接口口";
        labLinkByProperty.maxLinkCount = 1;       //配对成功后，还将检查该连接区被连接的个数是否不超过限定个数
        labLinkByProperty.rangeMin.x = -0.01f;    //附近连接区的检测范围，相对于linkProperty.position 应用于x轴
        labLinkByProperty.rangeMax.x = 0.01f;    //附近连接区的检测范围，相对于linkProperty.position 应用于x轴
        labLinkByProperty.rangeMin.y = -0.01f;    //附近连接区的检测范围，相对于linkProperty.postion 应用于Y轴
        labLinkByProperty.rangeMax.y = 0.01f;    //附近连接区的检测范围，相对于linkProperty.postion 应用于Y轴
        labLinkByProperty.rangeMin.z = -0.0001f;    //附近连接区的检测范围，相对于linkProperty.postion 应用于Z轴
        labLinkByProperty.rangeMax.z = 0.0001f;    //附近连接区的检测范围，相对于linkProperty.postion 应用于Z轴
        // This is index 0 of linkByPropertys, which UpdateLinkByPropertys writes to directly.
        labObj.linkByPropertys.Add(labLinkByProperty);
        Lab3D.AddTCBoxA(labObj, "气囊");
        Lab3D.labObjs.Add(labObj);
        //初始化实验对象信息===============================END===============================


    }

    void Start()
    {
        // Starts with the air path open, so the handle angle in Update is 90 - 1 * 90 = 0.
        labObj.fSwitch2 = 1;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Calling Update here applies the link, animation and physics state before the first
        // regular frame.
        Update();
    }

    public void UpdateLinkByPropertys()
    {
        labObj.linkByPropertys[0].position = linkByCenter.transform.position;
    }
    public void UpdateLinkToPropertys()
    {

        foreach (Lab3D.LinkToProperty itemToProperty in labObj.linkToPropertys)
        {
            itemToProperty.position = labObj.gmeObj.transform.position;
        }
    }
   
    public void UpdateTransFormForLink()
    {
        // Skips snapping while the object is being dragged, that is, while it is on the
        // ignore-raycast layer with mouseState 1.
        if (gameObject.layer == LayerMask.NameToLayer("ignore raycast") && Lab3D.mouseState == 1)
        {
            return;//当鼠标左键在此对象被按下时
        }

        foreach (Lab3D.LinkedTo labTo in labObj.linkedTos)
        {
            // For every link type other than "太空船", the body becomes kinematic and sits at the
            // link point plus the stored offset.
            if (labTo.linkType != "太空船")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labTo.linkByProperty.position + labTo.relativePosition;
                //游戏对象的位置= 被连接区的位置 + (下面这个是我们定义的变量告诉了游戏对象应该在什么位置) 
                continue;
            }
            // "太空船" links only align z, and only while dragging or when this is the sole link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ignore raycast") && labObj.linkedTos.Count != 1)
            {
                continue;
            }
            GameObject gmeBind = Lab3D.FindLabObjectByGuid(labTo.guid).gmeObj;//找到它连接上的游戏对象
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeBind.transform.position.z);
        }
    }

    void Update()
    {
        if (timeForStart < 100)
        {
            // fSwitch2 1 gives 0 degrees and fSwitch2 0 gives 90 degrees.
            KaiGuan.transform.localEulerAngles = new Vector3(270, 90 - labObj.fSwitch2 * 90);
        }
        else if (tiShi.text == "气路已禁止！")
        {
            KaiGuan.transform.localEulerAngles = new Vector3(270, 90);
        }
        else
        {
            KaiGuan.transform.localEulerAngles = new Vector3(270, 0);
        }

        if (KaiGuan.layer == LayerMask.NameToLayer("ignore raycast") && Lab3D.mouseState == 1)
        {
            // Clearing mouseState makes one press toggle only once, instead of flipping again on
            // the next frame.
            Lab3D.mouseState = 0;
            if (labObj.fSwitch2 == 1)
            {
                tiShi.text = "气路已禁止！";
                labObj.fSwitch2 = 0;
            }
            else
            {
                tiShi.text = "气路已开启！";
                labObj.fSwitch2 = 1;
            }
        }

        if (labObj.linkedBys.Count > 0)
        {
            // Only the first linked-by entry is used to find the tube.
            LabObject linkedLab = Lab3D.FindLabObjectByGuid(labObj.linkedBys[0].linkByGuid);
            for (int i = 0; i < ChemCommon.logicDaoGuans.Count; i++)
            {
                if (!ReferenceEquals(ChemCommon.logicDaoGuans[i].daoGuan1, linkedLab) && !ReferenceEquals(ChemCommon.logicDaoGuans[i].daoGuan2, linkedLab))
                {
                    continue;
                }
                // labObj1 is checked after labObj2, so it wins when both ends are valves, and a
                // later matching tube overrides an earlier one.
                if (ChemCommon.logicDaoGuans[i].labObj2 != null && ChemCommon.logicDaoGuans[i].labObj2.name.StartsWith("气阀"))
                {
                    tempLabShiGuan = ChemCommon.logicDaoGuans[i].labObj2 as LabObjectChem;
                }
                if (ChemCommon.logicDaoGuans[i].labObj1 == null)
                {
                    continue;
                }
                if (ChemCommon.logicDaoGuans[i].labObj1.name.StartsWith("气阀"))
                {
                    // When labObj1 is the valve, labObj1 is what gets stored.
                    tempLabShiGuan = ChemCommon.logicDaoGuans[i].labObj1 as LabObjectChem;
                }
            }
        }
        else
        {
            tempLabShiGuan = null;
        }

        var pos = ani.GetCurrentAnimatorStateInfo(0);
        // The clip runs only while its normalized time is within 0 to 1, the switch is open, and
        // the valve's fPa is above 101350.
        if (pos.normalizedTime >= 0 && pos.normalizedTime <= 1 && labObj.fSwitch2 == 1
            && tempLabShiGuan != null && tempLabShiGuan.chemContainer.fPa > 101350)
        {
            timeForStart += Time.deltaTime;
            ani.SetFloat("v", -0.001f);
        }
        else
        {
            ani.SetFloat("v", 0);
        }

        // While dragged, the body has no gravity and no velocity. Otherwise the stored flags come
        // back and only vertical velocity is kept.
        if (gameObject.layer == LayerMask.NameToLayer("ignore raycast") && Lab3D.mouseState == 1)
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
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // The cylinder is visible only while something is linked on the "气囊接口口" link name.
        if (Lab3D.FindLinkedByByLinkNameSW(labObj, "气囊接口口") != null)
        {
            Cylinder.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            Cylinder.GetComponent<Renderer>().enabled = false;
        }

        // Link points are refreshed, links updated and snapped, position and velocity passed to
        // Lab3D, then link points refreshed again so they match the final position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
}
