/*
 * Drives a tabletop flame object in the lab. Awake registers it with Lab3D as a LabObjectChem, and
 * Start sets up its flame and smoke particles. Each frame, Update keeps it above the desk and
 * tests whether the flame sits inside another chemistry object's tube. In one named scene, Update
 * also puts the flame out when that vessel's gas ratio is too low. It then switches its Rigidbody
 * by drag state and runs the link steps, refreshing the link properties before and after Lab3D
 * corrects position and velocity.
 */
using UnityEngine;

public class _LaZhu_SY : MonoBehaviour
{
    public GameObject gmeFire;
    GameObject gmeSmoke;
    LabObjectChem labObj;
    /// <summary>
    /// Gas ratio recomputed each Update in the named scene; it is 0.21 when the flame is in no
    /// tube.
    /// </summary>
    float fpersent;

    float fO2mol;

    int state;

    const string strYPName = "YP_NAME";


    /// <summary>
    /// Builds the record Lab3D uses for this object; Start relies on labObj existing, and other
    /// scripts see the object only once it is added to Lab3D.labObjs at the end.
    /// </summary>
    void Awake()
    {
        
        //创建类的副本.
        labObj = new LabObjectChem();

        //把当前脚本关联的游戏物体存入.
        labObj.gmeObj = this.gameObject;

        //然后赋值一个唯一的物体名称.
        this.gameObject.name = "_LaZhu_SY" + Lab3D.ObjNameNO ;

        //把修改后的类存入.
        labObj.name = this.gameObject.name;
        // The post-increment runs after both names are built, so they share one number: with
        // ObjNameNO at 5, name and showName are both _LaZhu_SY5 and the counter becomes 6.
        labObj.showName = "_LaZhu_SY"+Lab3D.ObjNameNO++;

        //保存位置信息.
        labObj.position0 = transform.position;
        //保存角度信息.
        labObj.eulerAngles0 = transform.eulerAngles;
        //保存比例信息.
        labObj.scale0 = transform.localScale;

        //保存关联的父物体，这个用于搬动桌子烧杯的时候，把相关联的玻璃棒一并搬动.
        labObj.parentName = string.Empty;


        //设置物体是否需要使用重力.
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;


        //下面是限制移动范围.
        labObj.limitPXType = 2;
        // Movement is bounded by the current scene's desktop box, copied at Awake time.
        labObj.limitMinPosition = new Vector3( Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3( Lab3D.labScene.desktopMax.x,  Lab3D.labScene.desktopMax.y,  Lab3D.labScene.desktopMax.z);
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(270f, 170F, 0f);


        //是否是运动物体之间的联动属性开始.
        Lab3D.LinkToProperty LP = new Lab3D.LinkToProperty();
        LP.rangeMin.x = 0f;
        LP.rangeMin.y = 0.001f;
        LP.rangeMin.z = 0f;
        LP.position = new Vector3(0f,0f,0f);
        LP.xRevType = 1;
        LP.yRevType = 1;
        LP.zRevType = 1;
        LP.linkType = "回中位置";
        LP.linkNameSW = "_LaZhu_SY";
        labObj.linkToPropertys.Add(LP);
        //end.


        //添加当前物体的碰撞体边界框参数.
        Lab3D.AddTCBoxA(labObj, "_LaZhu_SY");

        //加入实验物体列表.
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;

        labObj.chemContainer.iHeatingType = 3;

        // The smoke particles are the first child whose name starts with Smoke; they stay stopped
        // until the flame dies for lack of gas.
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Smoke");


        // This is the size Update shrinks away when the flame dies; at 0.15 per second, 0.027
        // reaches zero in about 0.18 s.
        gmeFire.GetComponent<ParticleSystem>().startSize = 0.027f;

        gmeSmoke.GetComponent<ParticleSystem>().Stop();

    }

    // Update is called once per frame
    void Update()
    {
        //不允许落到桌面以下.
        if (transform.position.y < 0f)
        {
            transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
        }

        // Only an unparented object is switched here: kinematic while the player drags it, dynamic
        // otherwise.
        if (this.gameObject.transform.parent == null)
        {
            if (this.gameObject.layer == LayerMask.NameToLayer("ChemLayer") && Lab3D.mouseState == 1)
                GetComponent<Rigidbody>().isKinematic = true;
            else
                GetComponent<Rigidbody>().isKinematic = false; //允许水平方向任意移动.
        }


        // Looks for the first other chemistry object whose tube holds the flame point; after the
        // loop daoGuangLO is non-null only if the flame is inside that tube and past its cut
        // plane.
        Vector3 posFire = gmeFire.transform.position;
        LabObjectChem daoGuangLO = null;
        foreach (LabObject l in Lab3D.labObjs)
        {
            if (l.name == labObj.name)
                continue;

            daoGuangLO = l as LabObjectChem;
            if (daoGuangLO == null)
                continue;


            // In the candidate's local space the tube is a cylinder along local y, and R2 is the
            // squared distance from that axis.
            Vector3 p = daoGuangLO.gmeObj.transform.InverseTransformPoint( posFire);
            float R2 = p.x * p.x + p.z * p.z;
            // The top bound is lowered by 0.02 so a flame right at the rim is not counted as
            // inside; comparing squared values needs no square root.
            if (p.y >= daoGuangLO.labRongQi.daoGuanAxisMin.y && p.y <= daoGuangLO.labRongQi.daoGuanAxisMax.y - 0.02f && R2 <= daoGuangLO.labRongQi.daoGuanAxisR * daoGuangLO.labRongQi.daoGuanAxisR)
            {
                bool bPassCutPlane;
                // For an isDaoZhi vessel the flame must be below the cut plane, otherwise above
                // it.
                if (daoGuangLO.labRongQi.isDaoZhi)
                { //倒置.
                    bPassCutPlane = p.y < daoGuangLO.labRongQi.cutPlanePosition.y;
                }
                else
                { //正置，有砍面.
                    bPassCutPlane = p.y > daoGuangLO.labRongQi.cutPlanePosition.y;
                }

                // Past the plane the flame is inside: the vessel becomes the parent and the search
                // ends with daoGuangLO kept.
                if (bPassCutPlane)
                {
                    labObj.parentName = daoGuangLO.name;
                    break;
                }

                //熄灭火焰.
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                labObj.parentName = string.Empty;
                daoGuangLO = null;
                break;
            }

            // Not inside this candidate: clear the result and keep searching.
            labObj.parentName = string.Empty;
            daoGuangLO = null;
        }


        // The gas-ratio check runs only in this scene; elsewhere only the tube test above puts the
        // flame out.
        if (Lab3D.currentSceneName == "化学仿真实验：氯气的实验室制法")
        {
            fpersent = 0f;

            if (daoGuangLO == null)
            {
                fpersent = 0.21f;
            }
            else
            {
                // If the vessel holds no "YP_NAME" entry, fO2mol counts as zero.
                int iYP = daoGuangLO.chemContainer.GetYPIndex(strYPName);
                if (iYP != -1)
                    fO2mol = daoGuangLO.chemContainer.yp_mol[iYP];
                else
                    fO2mol = 0f;

                // A near-zero gas total gives a ratio of 0, which avoids dividing by zero and
                // counts as no gas left.
                if (daoGuangLO.chemContainer.all_qiti_mol < 1E-10)
                    fpersent = 0f;
                else
                    fpersent = fO2mol / daoGuangLO.chemContainer.all_qiti_mol;
            }

            // Below 6 percent the flame dies: for example, 0.01 mol of the entry in 0.2 mol of gas
            // gives 0.05, so it fades.
            if (fpersent < 0.06f)
            {
                // Smoke starts only once, because iHeatingType is set to 0 right after, so later
                // frames skip this.
                if (labObj.chemContainer.iHeatingType == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                labObj.chemContainer.iHeatingType = 0;

                if (gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
                {
                    // The shrink is scaled by frame time; once the size is no longer positive, the
                    // system is stopped.
                    gmeFire.GetComponent<ParticleSystem>().startSize -= Time.deltaTime * 0.15f;
                }
                else
                {
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                }
            }
        }


        // While dragged, the body sleeps with gravity off and zero velocity; otherwise gravity
        // returns and only vertical velocity is kept, so it can fall but not slide.
        if (this.gameObject.layer == LayerMask.NameToLayer("ChemLayer") && Lab3D.mouseState == 1)
        {//玩家正在操作当前物体.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 0f);
            }
        }
        else
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = true;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0f);
            }
        }

        // Refreshed before Lab3D updates links so it reads this frame's position, and again at the
        // end so linked objects see the corrected one.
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
    /// Copies the current world position into each property that other objects link to.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty l in labObj.linkToPropertys)
        {
            l.position = labObj.gmeObj.transform.position;
        }
    }

    /// <summary>
    /// Skipped while the player drags the object, so the drag takes priority over any link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        if (base.gameObject.layer == LayerMask.NameToLayer("ChemLayer") && Lab3D.mouseState == 1)
        {
            return;
        }


        foreach (Lab3D.LinkedTo l in labObj.linkedTos)
        {
            GameObject lgme = null;

            // Any link other than 保持连接 pins the object kinematically at the linked position plus
            // its stored offset.
            if (l.linkType != "保持连接")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = (l.linkByProperty.position + l.relativePosition);
                labObj.gmeObj.transform.position = (l.linkByProperty.position + l.relativePosition);
                continue;
            }

            // Keep-links apply only on ChemLayer or when this is the only link, and they align
            // only z with the linked object.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("ChemLayer") && labObj.linkedTos.Count != 1)
                continue;

            if (Lab3D.FindLabObjectByGuid(l.guid) != null)
            {
                lgme = Lab3D.FindLabObjectByGuid(l.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, lgme.transform.position.z);
            }
        }
    }

    }
