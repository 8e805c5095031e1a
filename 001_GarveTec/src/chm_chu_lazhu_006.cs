/*
 * Drives a candle-like lab object: Awake registers a LabObjectChem with one menu entry and two
 * link points, and Update runs the per-frame behaviour. A fire particle system is the central
 * switch: while it plays, the animator runs, the wick child is tweened darker and the menu state
 * reads 1. Each frame the point marked by gmedot is tested against lab containers. Inside a beaker
 * with the fire lit, species are added to the beaker's chemistry. On leaving it, the beaker is
 * reset once. The tail of Update and Start share one link/position fixing sequence, which must run
 * after Awake has filled labObj.
 */
using UnityEngine;

public class chm_chu_lazhu_006 : MonoBehaviour {

	/// <summary>
	/// Particle system whose isPlaying state drives the animation, the menu state, the wick tint
	/// and the beaker reaction in Update.
	/// </summary>
	public GameObject gmeFire;

    /// <summary>
    /// Reference point for the horizontal window in Update; with the dot inside that window and low
    /// enough, the fire and smoke are stopped.
    /// </summary>
    public GameObject gmeShuiCao;
    GameObject gmeSmoke;
    GameObject gmeZhuXing;
    GameObject gmedot;

    new LabObjectChem labObj;

    /// <summary>
    /// Last container the dot was found in; it is kept after leaving so the beaker can be reset
    /// once.
    /// </summary>
    LabObjectChem LastParentLaobject;

    Animator AniLaZhu;

    /// <summary>
    /// Set while the lit object is adding species to a beaker; it makes the reset on leaving happen
    /// a single time.
    /// </summary>
    bool InShaoBei = false;

    ParticleSystem smoke_End;

    float fpersent;
    float fO2mol = 0;

    int state;

    bool _Yanwu;

    void Awake()
    {
        //-----初始化 LabObject
        labObj = new LabObjectChem();
        labObj.gmeObj = this.gameObject;
        labObj.parentName = "";

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.strMenu = new string[1];
        // Only one menu slot exists; Update sets iMenuState[0] to 1 while the fire plays and to 0
        // otherwise.
        labObj.labMenu.strMenu[0] = "点燃喷灯";
        labObj.labMenu.iMenuState[0] = 0;
        labObj.labMenu.iCount = 1;
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

        Lab3D.LinkToProperty atb;

        atb = new Lab3D.LinkToProperty();
        atb.linkType = "ZhuXing";
        atb.linkNameSW = "";
        atb.position = new Vector3(0, 0, 0);
        atb.xRevType = 1;
        atb.rangeMin.x = 0.0f;
        atb.yRevType = 1;
        // The y minimum is 0.001 for the ZhuXing link and 0 for the ShuiCao link.
        atb.rangeMin.y = 0.001f;
        atb.zRevType = 1;
        atb.rangeMin.z = 0.0f;
        labObj.linkToPropertys.Add(atb);

        atb = new Lab3D.LinkToProperty();
        atb.linkType = "ShuiCao";
        atb.linkNameSW = "";
        atb.position = new Vector3(0, 0, 0);
        atb.yRevType = 1;
        atb.ryRevType = 1;
        atb.rangeMin.y = 0.0f;
        atb.ry = 0.1f;
        labObj.linkToPropertys.Add(atb);


        Lab3D.AddTCBoxA(labObj, this.gameObject.name);

        labObj.name = this.gameObject.name;
        labObj.showName = this.gameObject.name + (Lab3D.ObjNameNO - 1);
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 1;

        labObj.limitEYType = 1;

        labObj.limitEZType = 1;

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isUseGravity = true;

        labObj.scale0 = transform.localScale;

        Lab3D.labObjs.Add(labObj);

        // Expects the animator on the first child; Update drives it through the "isStart" bool and
        // its speed.
        AniLaZhu = transform.GetChild(0).transform.GetComponent<Animator>();
    }



    // Use this for initialization
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;

        //---吸热类型-->根据 ChemConst.cs 文件
        labObj.chemContainer.iHeatingType = 3;//-加热

        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "QiRan/hfire");

        // The smoke starts stopped and is played only when an extinguish finishes in Update.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();

        gmeZhuXing = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "ZhuXuanZhou/ZhuXing");

        gmedot = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "effect_pridot");

        // The same refresh, link, snap and fix sequence as at the end of Update; the properties
        // are refreshed again afterwards so the link points reflect the corrected position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the ZhuXing child glued to the dot every frame; the dot is also the point used for
        // container detection below.
        gmeZhuXing.transform.position = gmedot.transform.position;

        if (gmeFire.GetComponent<ParticleSystem>().isPlaying == true)
        {
            AniLaZhu.SetBool("isStart", true);
            AniLaZhu.speed = 0.01f;

            // The tween starts only while the wick is still exactly white, so once fun has written
            // a grey value no new tween is started.
            if (gmeZhuXing.transform.GetChild(0).GetComponent<MeshRenderer>().material.color == Color.white)
            {
                // Tweens from white to grey over 2 seconds, calling fun by name with each
                // interpolated Color.
                iTween.ValueTo(gameObject, iTween.Hash("from", gmeZhuXing.transform.GetChild(0).GetComponent<MeshRenderer>().material.color, "to", new Color(0.2784314f, 0.2784314f, 0.2784314f, 1f), "time", 2, "onupdate", "fun"));
            }
        }
        else
        {
            AniLaZhu.SetBool("isStart", false);
            AniLaZhu.speed = 0.0f;
        }

        if (gmeFire.GetComponent<ParticleSystem>().isPlaying == true)
        {
            labObj.labMenu.iMenuState[0] = 1;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 0;
        }

        //火焰大小
        if (labObj.isXiMieing == true)
        {
            if (gmeFire.GetComponent<ParticleSystem>().isPlaying == true)
            {
                if (gmeFire.GetComponent<ParticleSystem>().startSize > 0)
                {
                    gmeFire.GetComponent<ParticleSystem>().startSize -= Time.deltaTime * 0.15f;
                }
                else
                {
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                }
            }
            else
            {
                labObj.isXiMieing = false;
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
        }

        // Clamps the object so it never sinks below world y = 0.
        if (transform.position.y < 0)
        {
            transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        }

        if (transform.parent == null)
        {
            // While the object is held with the mouse (mouseState 1), the body is kinematic so
            // physics does not fight the drag.
            if (gameObject.layer == LayerMask.NameToLayer("DragAble") && Lab3D.mouseState == 1)
            {
                GetComponent<Rigidbody>().isKinematic = true;
            }
            else
            {
                GetComponent<Rigidbody>().isKinematic = false;
            }
        }

        //＃＃＃＃＃＃＃＃＃ 添加物质到化学容器 

        LabObjectChem parentLabObj = null;
        float fInLiquid = 0;

        // fInLiquid is filled by the container lookup; a positive value sets isInParentLiquid to
        // false, and 0 or less sets it to true.
        parentLabObj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmedot.transform.position, out fInLiquid);

        if (parentLabObj != null)
        {
            LastParentLaobject = parentLabObj;
            labObj.parentName = parentLabObj.name;
            labObj.chemContainer.parentLabObj = parentLabObj;

            if (fInLiquid > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
            }

            if (parentLabObj.name.StartsWith("BeakerNamePrefix") && gmeFire.GetComponent<ParticleSystem>().isPlaying == true)
            {
                // Below 0.04 mol, each frame adds 0.0001 of ChemConst.YP_ShuiYang and of
                // ChemConst.YP_ShuiZhengQi. Starting from 0, with nothing else changing the
                // amount, the threshold is reached after about 400 frames. The next frame then
                // clears the beaker down to 0.00001.
                if (parentLabObj.chemContainer.yp_mol[parentLabObj.chemContainer.GetYPIndex(ChemConst.YP_ShuiYang)] < 0.04f)
                {
                    InShaoBei = true;
                    Lab3D.GetChildGameObjectStartsWith(parentLabObj.gmeObj, "BeakerChildEffect").SetActive(true);
                    parentLabObj.chemContainer.AddYP(ChemConst.YP_ShuiYang, 0.0001f);
                    parentLabObj.chemContainer.AddYP(ChemConst.YP_ShuiZhengQi, 0.0001f);
                }
                else
                {
                    parentLabObj.chemContainer.ClearYP();
                    parentLabObj.chemContainer.AddYP(ChemConst.YP_ShuiYang, 0.00001f);
                    LabRongQi.UpdateChemContainer(parentLabObj.chemContainer, 0);
                }
            }
        }
        else
        {
            // The window is ±0.0966 around gmeShuiCao's x, and the dot's world y must be below
            // 0.0598; inside it the heating type drops to 0 and both particle systems stop.
            if (gmedot.transform.position.x > gmeShuiCao.transform.position.x - 0.0966f && gmedot.transform.position.x < gmeShuiCao.transform.position.x + 0.0966f && gmedot.transform.position.y < 0.0598f)
            {
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                gmeSmoke.GetComponent<ParticleSystem>().Stop();
            }
            else
            {
                labObj.parentName = "";
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
            }

            // Runs once after leaving a beaker where the reaction was active. It flags the
            // beaker's chm_chu_006_ShaoBei component and clears its contents. It then leaves 0.005
            // of ChemConst.YP_ShuiYang in it.
            if (LastParentLaobject != null && InShaoBei == true)
            {
                LastParentLaobject.gmeObj.GetComponent<chm_chu_006_ShaoBei>()._Stop = true;
                LastParentLaobject.chemContainer.ClearYP();
                LabRongQi.UpdateChemContainer(LastParentLaobject.chemContainer, 0);
                LastParentLaobject.chemContainer.AddYP(ChemConst.YP_ShuiYang, 0.005f);
                InShaoBei = false;
            }
        }
        //＃＃＃＃＃＃＃＃＃＃

        if (gameObject.layer == LayerMask.NameToLayer("DragAble") && Lab3D.mouseState == 1)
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
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void fun(Color value)
    {
        gmeZhuXing.transform.GetChild(0).GetComponent<MeshRenderer>().material.color = value;
    }

    //从LabObject对象更新有接口物体
    public void UpdateLinkByPropertys()
    {
    }

    //更新LabObject对象的连接属性
    public void UpdateLinkToPropertys()
    {

        // Both link points (ZhuXing and ShuiCao) fall through to default, so each one is moved to
        // the object's current world position.
        foreach (var tBoxPart in labObj.linkToPropertys)
        {
            switch (tBoxPart.linkType)
            {
                default:
                    tBoxPart.position = labObj.gmeObj.transform.position;
                    break;
            }

        }
    }

    public void UpdateTransFormForLink()
    {
        // Link snapping is skipped entirely while the object is being dragged.
        if (gameObject.layer == LayerMask.NameToLayer("DragAble") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (var link in labObj.linkedTos)
        {

            GameObject gmeRongQi;

            switch (link.linkType)
            {
                case "ShuiCao":

                    // When the object is not on the DragAble layer and has more than one link, the
                    // ShuiCao link is ignored. Otherwise only the z coordinate is aligned with the
                    // linked object, and x and y are left free.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer("DragAble") && labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }

                    // Links whose guid no longer resolves to a lab object are skipped rather than
                    // dereferenced.
                    if (Lab3D.FindLabObjectByGuid(link.guid) == null)
                    {
                        continue;
                    }

                    gmeRongQi = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeRongQi.transform.position.z);
                    break;
                default:
                    // For any other link the body is made kinematic and the object is placed at
                    // the linked property's position plus the stored relative offset.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                    labObj.gmeObj.transform.position = link.linkByProperty.position + link.relativePosition;
                    break;
            }

        }
    }


}
