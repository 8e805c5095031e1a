/*
 * Sets up a scene object whose chemistry container holds 0.1 of "Chem_MuTan", and each frame
 * drives its burning from the container it sits in. Awake fills a LabObjectChem record and adds it
 * to Lab3D.labObjs. Start restores the spawn transform, unparents the flare and stops both
 * particle systems. Update finds the parent container and reads the Chem_WangGuo gas fraction
 * there to set reaction speed, heating state, colour, size and tilt, then applies link and
 * position fixes. LateUpdate keeps spark particles inside the parent container's height/radius
 * profile.
 */
using UnityEngine;

public partial class _RS_MuTan_S : MonoBehaviour

{
    /// <summary>
    /// Flare offset taken in Start while the flare is still a child; Update adds it to this
    /// object's world position, so the flare follows the object without inheriting its rotation or
    /// scale.
    /// </summary>
    Vector3 initGmeFlareLocalPosition;
    public GameObject gmeFlare;
    public GameObject gmeSparks;
    public GameObject gmeCubeMuTan1;
    public GameObject gmeCubeMuTan2;
    public GameObject gmeQianBi1;
    public GameObject gmeQianBi2;
    /// <summary>
    /// Start-time rotations of the two QianBi objects; Update resets to these before tilting, so
    /// the tilt does not pile up frame after frame.
    /// </summary>
    private Quaternion qQianBi1, qQianBi2;
    private _MuTiaoDuan_S scriptMuTiaoDuan;
    private ParticleSystem psFlare, psSparks;
    private LabObjectChem labObj;

    // Awake is called when the script instance is being loaded.
    void Awake()

    {
        // 本对象游戏物体的唯一标识名字 分配一次 绝不重复 绝不能修改
        gameObject.name = Lab3D.ObjNameNO++.ToString();

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;

        // 本对象名字
        labObj.name = gameObject.name;
        // The post-increment above already advanced ObjNameNO, so subtracting 1 matches
        // gameObject.name; e.g. counter 7 gives name "7", counter becomes 8, and the showName
        // suffix is 7.
        labObj.showName = "木炭" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "_RS_MuTan_Prefab";

        //设置碰撞体的属性
        labObj.isFreeObject = true;

        //记录出生的刚体位置
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        // 本对象的 刚体 的属性
        labObj.isCastShadows = true;//碰撞阴影开启
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;//使用重力
        labObj.isKinematic = false;//碰撞时会不会跳走

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        //在桌面下不可用
        labObj.limitMinPosition
            = new Vector3(Lab3D.labScene.desktopMin.x,
                          Lab3D.labScene.desktopMin.y + 0.005f,//不要贴着桌面
                          Lab3D.labScene.desktopMin.z);

        labObj.limitMaxPosition
            = new Vector3(Lab3D.labScene.desktopMax.x,
                          Lab3D.labScene.desktopMax.y,
                          Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //linkObj
        Lab3D.AddTCBoxA(labObj, "图标_木炭");

        //菜单对象
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount, strMenu and iMenuState must agree in length, because entries 0 to 2 are filled
        // one by one below.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.isShowing = false;
        labObj.labMenu.strMenu[0] = "拿起";
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.strMenu[1] = "松开";
        labObj.labMenu.iMenuState[1] = 2;
        labObj.labMenu.strMenu[2] = "设置";
        labObj.labMenu.iMenuState[2] = 2;

        labObj.settingDialogName = string.Empty;

        labObj.chemContainer.isShowWDAndQY = false;

        // Added last, after every field is set, because other code looks objects up in
        // Lab3D.labObjs by name.
        Lab3D.labObjs.Add(labObj);
    }


    // Start is called before the first frame update
    void Start()

    {
        // Must be read before SetParent(null); once unparented, localPosition would equal the
        // world position.
        initGmeFlareLocalPosition = gmeFlare.transform.localPosition;
        gmeFlare.transform.SetParent(null);

        // Rebuilds the transform from the values recorded in Awake: identity rotation first, then
        // Rotate by eulerAngles0.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;

        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iHeatingType = 0;

        qQianBi1 = gmeQianBi1.transform.rotation;
        qQianBi2 = gmeQianBi2.transform.rotation;

        labObj.chemContainer.ClearYP();
        labObj.mass = 0.01f;

        // 0.1 is the full amount; Update divides the remaining mol by 0.1f for size, tilt and the
        // burnt-out test, so those divisors must change with it.
        labObj.chemContainer.AddYP("Chem_MuTan", 0.1f);

        labObj.chemContainer.iType[
            labObj.chemContainer.GetYPIndex("Chem_MuTan")] = 1;

        labObj.chemContainer.fanYingSpeed = 0.5f;  // s^-1

        psFlare = gmeFlare.GetComponent<ParticleSystem>();
        psSparks = gmeSparks.GetComponent<ParticleSystem>();
        // Both systems start stopped; only the f > 0.3 branch in Update plays them, and only while
        // iHeatingType is 3.
        psFlare.Stop();
        psSparks.Stop();
    }

    // LateUpdate is called after all Update functions have been called.
    void LateUpdate()
    {
        // Spark confinement runs only while sparks play and the object sits in a container.
        if (!psSparks.isPlaying)
            return;

        //没有放在容器中
        if (labObj.parentName == string.Empty)
            return;

        ParticleSystem ps = psSparks;

        // Finds the parent's record by matching its name against parentName.
        LabObjectChem labObjP = null;
        foreach (LabObject labObject in Lab3D.labObjs)
            if (labObject.name == labObj.parentName)
            {
                labObjP = labObject as LabObjectChem;
                break;
            }

        //火花发射点转换到容器的局部坐标
        Vector3 center = labObjP.gmeObj.transform.
                         InverseTransformPoint(ps.transform.position);

        ParticleSystem.Particle[] ary;
        ary = new ParticleSystem.Particle[ps.particleCount];
        // GetParticles may return fewer than the array length; only the first count entries are
        // edited and written back.
        int count = ps.GetParticles(ary);

        for (int i = 0; i < count; i++)
        {
            //粒子转换到容器的局部坐标
            Vector3 v3 = labObjP.gmeObj.transform.
                         InverseTransformPoint(ary[i].position);
            // n is the particle's height in the container's local frame and is compared with
            // column 0 of HRStep.
            float n = v3.y;
            float x = v3.x;
            float z = v3.z;
            float s = 0.001f;

            //从发射点向外扩散
            float dx = x - center.x;
            float dz = z - center.z;
            float dist = Mathf.Sqrt(dx * dx + dz * dz);
            float rad = Math3D.XYToRad(dx, dz);
            // Pushes each spark outward at 0.01 units per second in the container's XZ plane,
            // keeping its angle; e.g. distance 0.02 with deltaTime 0.02 becomes 0.0202.
            dist += 0.01f * Time.deltaTime;
            x = center.x + dist * Mathf.Cos(rad);
            z = center.z + dist * Mathf.Sin(rad);

            bool isOut = false;

            // HRStep rows are read as (height, radius) pairs ordered by height; anything below the
            // first height plus margin s counts as outside.
            if (n < labObjP.labRongQi.HRStep[0, 0] + s)
            {
                //在底座以下
                isOut = true;
            }
            else
            {
                // br is measured from the container's local axis (x = z = 0), not from the emitter
                // centre.
                float br = Mathf.Sqrt(x * x + z * z);

                for (int by = 0;
                         by < labObjP.labRongQi.HRCount - 1; by++)
                {
                    if (n >= labObjP.labRongQi.HRStep[by, 0]
                        && n < labObjP.labRongQi.HRStep[by + 1, 0])
                    {
                        // Linear interpolation: t = (n - h0) / (h1 - h0), r = r0 + t·(r1 - r0) -
                        // s; e.g. h0 0, h1 0.1, r0 0.02, r1 0.04, n 0.05 gives t 0.5, r 0.029.
                        // Above the last row no segment matches and isOut stays false.
                        float r = labObjP.labRongQi.HRStep[by, 1]
                            + (1 - (labObjP.labRongQi.HRStep[by + 1, 0] - n) / (labObjP.labRongQi.HRStep[by + 1, 0] - labObjP.labRongQi.HRStep[by, 0]))
                            * (labObjP.labRongQi.HRStep[by + 1, 1] - labObjP.labRongQi.HRStep[by, 1])
                            - s;

                        //在容器壁外
                        isOut = br > r;
                        break;
                    }
                }
            }

            if (isOut)
            {
                //在此框外
                ary[i].position = new Vector3(0, 10000, 0);
                // Parked far away with zero lifetime, so the system drops the particle.
                ary[i].remainingLifetime = 0;
            }
            else
            {
                /// transform方法可以把以物体位置为坐标零点的局部坐标，转换为世界坐标——transform.TransformPoint(Vector3.zero);
                ary[i].position = labObjP.gmeObj.transform.
                      TransformPoint(new Vector3(x, n, z));
            }
        }
        // Writes back only the count particles that were read.
        ps.SetParticles(ary, count);
    }

    // Update is called once per frame
    void Update()
    {
        //Flare 跟随木炭
        gmeFlare.transform.position = transform.position + initGmeFlareLocalPosition;

        float mol = labObj.chemContainer.yp_mol[
                   labObj.chemContainer.
                   GetYPIndex("Chem_MuTan")];

        //木炭大小随剩余量变化
        float size = mol / 0.1f;
        // Scale is linear in mol / 0.1; at 0.05 the size factor 0.5 gives (0.0055, 0.0085,
        // 0.0035).
        gmeCubeMuTan1.transform.localScale
             = new Vector3(0.011f * size, 0.017f * size, 0.007f * size);

        //所在的容器
        string oldParentName = labObj.parentName;
        float fH = 0;
        // The container is found from the flare's world position; positive fH is treated as above
        // the liquid, zero or less as inside it.
        LabObjectChem e = LabRongQi.WorldPositionInWitchRongQiByHRStep(
                              labObj, gmeFlare.transform.position, out fH);
        if (e == null)
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        else
        {
            labObj.parentName = e.name;
            labObj.chemContainer.parentLabObj = e;
            if (fH > 0)
                labObj.chemContainer.isInParentLiquid = false;
            else
                labObj.chemContainer.isInParentLiquid = true;
        }

        if (oldParentName != labObj.parentName)
        {
            // A change of parent flags the container so its automatic reactions are recomputed.
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }

        //氧气的比例
        float f = 0.21f;
        // Without a container f stays 0.21; in liquid it is 0; otherwise it is the share of
        // Chem_WangGuo in the container's total gas moles.
        if (e != null)
        {
            //在液体中
            if (labObj.chemContainer.isInParentLiquid)
            {
                f = 0;
                // Temperature closes a tenth of the gap to the liquid each frame; e.g. 500 against
                // 20 becomes 452.
                labObj.chemContainer.wendu -= (labObj.chemContainer.wendu - e.chemContainer.wendu) / 10f;
            }
            else
            {
                float o2 = 0;
                int index = e.chemContainer.GetYPIndex("Chem_WangGuo");
                if (index != -1)
                {
                    o2 = e.chemContainer.yp_mol[index];
                }

                // Guards the division when the container holds almost no gas.
                if (e.chemContainer.all_qiti_mol < 1e-10)
                {
                    f = 0;
                }
                else
                {
                    f = o2 / e.chemContainer.all_qiti_mol;
                }
            }
        }

        // Above 0.3 the speed is 2 and particles start if already burning; 0.03 to 0.3 gives 0.5
        // and stops them; at or below 0.03 burning ends. The default 0.21 lies in the middle band,
        // so particles play only in richer gas.
        if (f > 0.3f)
        {
            //Set other Dels to Burn quickly!
            labObj.chemContainer.fanYingSpeed = 2;

            if (labObj.chemContainer.iHeatingType == 3 && !psFlare.isPlaying)
            {
                psFlare.Play();
                psSparks.Play();
            }
        }
        else
        if (f > 0.03f)
        {
            labObj.chemContainer.fanYingSpeed = 0.5f;

            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
        }
        else
        {
            if (labObj.chemContainer.iHeatingType == 3)
            {
                psFlare.Stop();
                psSparks.Stop();
            }
            labObj.chemContainer.iHeatingType = 0;
        }

        // Above 300 the colour follows temperature; burning starts above 400 with fuel left, and
        // while burning the temperature is held at no less than 400.
        if (labObj.chemContainer.wendu > 300)
        {
            //开始燃烧
            if (mol > 0 && labObj.chemContainer.wendu > 400)
            {
                labObj.chemContainer.iHeatingType = 3;
            }

            if (mol <= 0)
            {
                labObj.chemContainer.iHeatingType = 0;
            }

            if (labObj.chemContainer.iHeatingType == 3
                && labObj.chemContainer.wendu < 400)
            {
                labObj.chemContainer.wendu = 400;
            }

            // Glow ramps from 270 to 470; e.g. 370 gives 0.5 and 400 gives 0.65, capped at 1.
            float deg = (labObj.chemContainer.wendu - 270) / 200;
            if (deg > 1)
                deg = 1;

            if (mol > 0 && labObj.chemContainer.iHeatingType == 3 && f > 0.3f)
            {
                deg = 1;
            }
            else
            if (mol > 0 && labObj.chemContainer.iHeatingType == 3
                && f <= 0.21f && f > 0.03f)
            {
                // Scales glow by the gas fraction: unchanged at 0.21, halved at 0.12.
                deg = deg * (f - 0.03f) / (0.21f - 0.03f);
            }
            else
            if (f <= 0.03 || mol == 0)
            {
                deg = 0;
            }

            //From black to Orange
            float g = (204 * deg + 26) / 255;
            // At deg 0 both channels are 26/255 ≈ 0.102, the unlit grey used below; at deg 1 they
            // are 230/255 and 90/255.
            float h = (64 * deg + 26) / 255;

            gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color
            = new Color(g, h, 0);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color
            = new Color(g, h, 0);
        }
        else
        if (labObj.chemContainer.iHeatingType != 3)
        {
            // Reached only at or below 300 when not burning; a burning object at that temperature
            // keeps its last colour.
            gmeCubeMuTan1.GetComponent<MeshRenderer>().material.color
            = new Color(0.102f, 0.102f, 0.102f);
            gmeCubeMuTan2.GetComponent<MeshRenderer>().material.color
            = new Color(0.102f, 0.102f, 0.102f);
        }

        //木炭已经烧完
        if (!(labObj.chemContainer.yp_mol[
               labObj.chemContainer.
               GetYPIndex("Chem_MuTan")] > 0))
        {
            // The !(x > 0) test also catches NaN, and the amount is clamped to 0 before burning
            // stops.
            labObj.chemContainer.yp_mol[
               labObj.chemContainer.
               GetYPIndex("Chem_MuTan")] = 0;
            labObj.chemContainer.iHeatingType = 0;
            psFlare.Stop();
            psSparks.Stop();
        }

        // p rises from 0 when full to 1 when used up, tilting both parts by up to -1.5 degrees
        // about z; at 0.05 the tilt is -0.75.
        float p = 1 - mol / 0.1f;
        gmeQianBi1.transform.rotation = qQianBi1;
        gmeQianBi1.transform.Rotate(0, 0, -1.5f * p);
        gmeQianBi2.transform.rotation = qQianBi2;
        gmeQianBi2.transform.Rotate(0, 0, -1.5f * p);

        // Link properties are refreshed, positions applied and fixed, then properties refreshed
        // again so they match the corrected transform.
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
    public void UpdateLinkToPropertys()

    {
        // Types 0 and 2 copy this object's world position; every other type is left unchanged.
        foreach (Lab3D.LinkToProperty e in labObj.linkToPropertys)
        {
            switch (e.type)
            {
                case 0: //Temperature
                    e.position = labObj.gmeObj.transform.position;
                    break;
                case 1:
                    break;
                case 2: //warmRadius
                    e.position = labObj.gmeObj.transform.position;
                    break;
                case 3:
                    break;

                default:
                    break;
            }
        }
    }

    public void UpdateTransFormForLink()

    {
        // On the "touzi" layer with mouseState 1, link positioning is skipped for this frame.
        if (gameObject.layer == LayerMask.NameToLayer("touzi"))
        {
            if (Lab3D.mouseState == 1)//mouseObj分离
            {
                return;
            }
        }

        foreach (Lab3D.LinkedTo link in labObj.linkedTos)
        {
            // A non-"tieqiu" link makes any Rigidbody kinematic and snaps the object to the link
            // position plus its offset; with several such links the last one wins. A "tieqiu" link
            // only copies z, and only on the "touzi" layer or when it is the sole link.
            if (link.linkType != "tieqiu")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position
                    = link.linkByProperty.position
                    + link.relativePosition;
            }
            else
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("touzi")
                    || labObj.linkedTos.Count == 1)
                {
                    GameObject eLabObj = Lab3D.FindLabObjectByGuid(link.guid).gmeObj;

                    labObj.gmeObj.transform.position
                        = new Vector3(labObj.gmeObj.transform.position.x,
                                      labObj.gmeObj.transform.position.y,
                                      eLabObj.transform.position.z);
                }
            }
        }
    }
}
