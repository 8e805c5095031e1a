/*
 * Models a metal pan on the lab desktop that heats, glows, burns away and follows objects it is
 * linked to. Awake gives the GameObject a numbered name, fills a LabObjectChem record with its
 * starting transform and movement limits, and registers it with Lab3D. Start resets the chemical
 * container, loads it with one substance and puts the transform back to the recorded values. Each
 * Update reads the container temperature to drive the flame, the shrinking body and the red tint.
 * It then sets Rigidbody flags and moves the pan with its links, clamping the result to the stored
 * limits.
 */
using UnityEngine;

public class chm_zenvano_019_JinShu : MonoBehaviour
{
    /// <summary>
    /// Created in Awake and shared by every method below, so Start and Update rely on Awake having
    /// run first.
    /// </summary>
    LabObjectChem labObj;

    public ParticleSystem ps;            //粒子系统
    public GameObject gmeBody;           //化学body 实体
    public ParticleSystem pS_HongSe;     //粒子系统

    /// <summary>
    /// Time.time when the flame last began playing, used to stop it ten seconds later.
    /// </summary>
    float time_Start;

    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        labObj = new LabObjectChem();

        if (gameObject.name == "chm_zenvano_019_JinShu_normal")
        {
            // The post-increment writes the current counter into the name, so the display name
            // subtracts one to show the same number: with ObjNameNO at 5 both end in 5 and the
            // counter becomes 6.
            gameObject.name = "JingShuGuo_" + Lab3D.ObjNameNO++;

            labObj.showName = "金属锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "chm_zenvano_019_JinShu_herf")
        {
            gameObject.name = "jingshuguo_herf_" + Lab3D.ObjNameNO++;

            labObj.showName = "金属锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "chm_zenvano_019_JinShu_boll")
        {
            gameObject.name = "chm_zenvano_019_JinShu_boll_" + Lab3D.ObjNameNO++;

            labObj.showName = "金属锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "chm_zenvano_019_JinShu_body")
        {
            gameObject.name = "JingShuGuo_body_" + Lab3D.ObjNameNO++;

            labObj.showName = "金属锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "JingShuGuo_1")
        {
            gameObject.name = "JingShuGuo_" + Lab3D.ObjNameNO++;

            labObj.showName = "铁锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "JingShuGuo_2")
        {
            gameObject.name = "JingShuGuo_" + Lab3D.ObjNameNO++;

            labObj.showName = "铁锅_" + (Lab3D.ObjNameNO - 1);
        }
        else if (gameObject.name == "JingShuGuo_jiaRe")
        {
            gameObject.name = "JingShuGuo_" + Lab3D.ObjNameNO++;

            labObj.showName = "铁锅_" + (Lab3D.ObjNameNO - 1);
        }

        // Every spawn name above shares the code below; a name matching no branch keeps its
        // original name and display name.
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;

        labObj.parentName = "";
        labObj.prefabName = "chm_zenvano_019_JinShu";

        // The spawn transform is stored so Start can restore it after the physics and link setup.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        //是否投射影子
        labObj.isCastShadows = true;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The allowed box is the desktop pulled inward by 0.08 on x and 0.04 on z at both ends,
        // and raised 0.04 at the bottom; the top y is not reduced.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.04f, Lab3D.labScene.desktopMin.z + 0.04f);

        //位置最大
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z - 0.04f);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;

        //设置旋转最小
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //不能上下左右之间移动
        labObj.limitVXType = 1;
        labObj.limitVYType = 1;
        labObj.limitVZType = 1;

        labObj.limitMinVelocity = Vector3.zero;

        // The object is registered with Lab3D, then added to the global list, after all of its
        // fields are filled.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        //添加到全局对象库
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        ps.Stop();
        pS_HongSe.Stop();

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1;            //设置容器最大容纳量
        labObj.chemContainer.iHeatingType = 0;
        // Clearing first means only the substance added below is in the container at the start.
        labObj.chemContainer.ClearYP();            //开局时需要清除一遍液滴

        labObj.mass = 0.01f;

        labObj.chemContainer.AddYP("铁", 0.01f);               //添加液体
        // GetYPIndex runs after AddYP, so the lookup finds the entry that was just added.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("铁")] = 1;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity before Rotate makes the final orientation equal the stored Euler
        // angles instead of adding to whatever rotation the object had.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);            //旋转
        labObj.gmeObj.transform.localScale = labObj.scale0;

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Calling Update here applies the color, physics and link state before the first frame is
        // drawn.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 v3_LiNiangBanScale = new Vector3();
        float fHongSeScale;

        if (labObj.chemContainer.wendu > 300)
        {
            //火焰功能
            if (!ps.isPlaying)
            {
                ps.Play();
                // The timer is set only when playback starts, so the ten-second limit counts from
                // that moment.
                time_Start = Time.time;
            }

            if (Time.time - time_Start >= 10)
                ps.Stop();
        }

        if (ps.isPlaying && gmeBody != null)
        {
            //身体  逐渐变小
            gmeBody.transform.localScale -= new Vector3(Time.deltaTime * 0.1f, 0, Time.deltaTime * 0.1f);

            // Each second of burning takes 0.1 off x and z, so a body at scale 1 drops below 0.1
            // after about nine seconds.
            v3_LiNiangBanScale = gmeBody.transform.localScale;
            if (v3_LiNiangBanScale.x < 0.1f)
            {
                // After DestroyImmediate, Unity's null comparison treats gmeBody as null, so the
                // shrink and color branches are skipped from then on.
                DestroyImmediate(gmeBody);

                ps.Stop();
                ps.GetComponentInChildren<ParticleSystem>().Stop();
            }

            if (pS_HongSe != null && !pS_HongSe.isPlaying)
            {
                pS_HongSe.Play();
            }
        }

        if (labObj.chemContainer.wendu > 200 && gmeBody != null)
        {
            //身体 变成红色
            fHongSeScale = (labObj.chemContainer.wendu - 200) / 255;
            // The red share is capped at half: a temperature of 710 gives 2, is clamped to 1, is
            // halved to 0.5, and shows red 1.0 on a grey base.
            if (fHongSeScale > 1)
                fHongSeScale = 1;
            fHongSeScale /= 2;

            gmeBody.GetComponent<MeshRenderer>().material.color = new Color(fHongSeScale + 0.5f, 0.5f, 0.5f);
        }
        else if (gmeBody != null)
        {
            gmeBody.GetComponent<MeshRenderer>().material.color = new Color(0.5f, 0.5f, 0.5f);
        }

        // While this layer is being dragged (mouseState 1), the body is frozen. Otherwise the
        // stored gravity and kinematic flags come back and horizontal velocity is cleared, so only
        // falling remains.
        if (gameObject.layer == LayerMask.NameToLayer("PourOutMoveNot") && Lab3D.mouseState == 1)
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

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // The link step runs before FixPosition and FixVelocity, so a position copied from a
        // linked object is still clamped to the desktop limits.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    //合体执行的代码
    public void UpdateLinkByPropertys()
    {

    }

    //分体执行的代码
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Every outgoing link records this object's current position so that objects linked to
            // it can follow it.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    //所有连接到当前物体的 需要修改也 覆盖的坐标
    public void UpdateTransFormForLink()
    {
        if (gameObject.layer == LayerMask.NameToLayer("PourOutMoveNot"))
        {
            if (Lab3D.mouseState == 1)
            {
                // During a drag in this layer, link positions are not applied, so the mouse keeps
                // control.
                return;
            }
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            if (linkTo.linkType != "Other1")
            {
                // A link of any type other than "Other1" makes the body kinematic and snaps it to
                // the linked object's position plus the stored offset.
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }

            if (labObj.gmeObj.layer == LayerMask.NameToLayer("PourOutMoveNot") || labObj.linkedTos.Count == 1)
            {
                // An "Other1" link only aligns z with the linked object, and only when this object
                // is in the no-move layer or has exactly one link.
                GameObject gme = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gme.transform.position.z);  //绑定在位置上
            }
        }
    }
}
