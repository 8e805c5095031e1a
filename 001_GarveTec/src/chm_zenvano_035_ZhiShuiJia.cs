/*
 * Registers a lab part with the Lab3D scene and keeps it placed each frame. Awake builds its
 * LabObject with movement limits inside the desktop bounds and one link property, then adds it to
 * Lab3D.labObjs. Update finds linked RuanDaoGuan objects, refreshes link positions, snaps the part
 * to whatever it is linked to, and applies Lab3D position and velocity fixes. It then either
 * freezes the Rigidbody while the part is held in the hand or lets it move only vertically.
 */
using UnityEngine;

public class chm_zenvano_035_ZhiShuiJia : MonoBehaviour
{
    private GameObject gmeObjMain;//零件
    private LabObject labObj;
    private GameObject RuanDaoGuan;
    void Awake()
    {

        #region 物体初始化
        gmeObjMain = gameObject;
        // The shared counter gives every instance a distinct name, which labObj.name copies below.
        gameObject.name = "正常加的protype" + Lab3D.ObjNameNO++;

        //第一步 创建变量
        labObj = new LabObject();

        //第二步 给变量赋值
        labObj.type = "python_validation_animated_003_saggital_bent";
        labObj.isRigidbody = false;

        labObj.isKinematic = false;

        labObj.isUseGravity = false;
        labObj.isCastShadows = true;
        labObj.mass = 0.02f;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitMinEulerAngles = new Vector3(90, 270, 90);

        // Keeps the part 0.04 in from the desktop edges on x and z and at least 0.013 above its
        // lower y.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.04f, Lab3D.labScene.desktopMin.y + 0.013f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.04f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;
        #endregion

        #region 连接关系
        Lab3D.LinkToProperty l = new Lab3D.LinkToProperty();
        l.linkType = "chm_zenvano_035_ZhiShuiJia";
        l.linkNameSW = "python_validation_animated_003_saggital_bent";
        l.position = gmeObjMain.transform.position;
        l.rangeMin.x = 0;
        l.rangeMin.y = 0;
        l.rangeMin.z = 0;
        l._rangeMin.y = -0.12f;
        l.rangeMin.y = 0;
        l._rangeMax.y = 0;
        l.rangeMax.y = 0;
        l.xRevType = 1;
        l.yRevType = 2;
        l.zRevType = 1;
        l.isStrong = true;
        labObj.linkToPropertys.Add(l);
        Lab3D.AddTCBoxA(labObj, "python_validation_animated_003_saggital_bent");
        #endregion

        Lab3D.labObjs.Add(labObj);
    }

    #region 通用方法
    void Update()
    {
        for (int i = 0; i < labObj.linkedTos.Count; i++)
        {
            // Linked entries whose guid no longer resolves are skipped. RuanDaoGuan ends up
            // holding the last resolving entry whose name starts with RuanDaoGuan.
            if (Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) == null) continue;
            string linkedName = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).name;
            if (!linkedName.StartsWith("RuanDaoGuan")) continue;
            RuanDaoGuan = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid).gmeObj;
            GameObject go = Lab3D.GetChildGameObjectStartsWith(RuanDaoGuan, "ruanDaoGuan");
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        // Link positions are refreshed again after the snapping and fixes so they hold this
        // frame's final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // While held (HandModel layer and mouseState 1), gravity is off, the body sleeps and its
        // velocity is cleared, and the rest of Update is skipped.
        if (gmeObjMain.layer == LayerMask.NameToLayer("HandModel") && Lab3D.mouseState == 1)      //手中拿着：停止物理运动
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
            return;
        }

        if (labObj.gmeObj.GetComponent<Rigidbody>() == null) return;

        labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
        labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
        // Horizontal velocity is dropped and vertical velocity kept, so a released part only moves
        // up or down.
        labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
    }

    public void UpdateLinkByPropertys()
    {

    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty ltp in labObj.linkToPropertys)
        {
            // Copies the current position into each link property so it carries the part's present
            // position.
            ltp.position = labObj.gmeObj.transform.position;
        }

    }
    public void UpdateTransFormForLink()
    {
        // While held with mouseState 1, the hand sets the placement, so no snapping is done.
        if (gameObject.layer == LayerMask.NameToLayer("HandModel"))
        {
            if (Lab3D.mouseState == 1)
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo lt in labObj.linkedTos)
        {
            // Any link other than 装配 makes the body kinematic and sets the position to the linked
            // property's position plus the stored offset.
            if (lt.linkType != "装配")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = lt.linkByProperty.position + lt.relativePosition;
                continue;
            }
            // 装配 links only align z, and only while the part is held or when this is its sole
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("HandModel") && labObj.linkedTos.Count != 1) continue;
            if (Lab3D.FindLabObjectByGuid(lt.guid) == null) continue;
            GameObject gmeObjLinkedTo = Lab3D.FindLabObjectByGuid(lt.guid).gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObjLinkedTo.transform.position.z);
        }
    }
    #endregion
}
