/*
 * Simulates a burning stick in a 3D lab scene. Awake registers a LabObjectChem for it in Lab3D,
 * and Start gives that object's container 0.1 mol of O2, which works as the stick's burn budget.
 * Each frame, Update first animates a match into place when lighting is requested. While
 * iDianRanState is 2 it then shortens the stick, looks for a container around the flame, reads
 * that container's oxygen fraction, and sizes or stops the flame. Shaking (_ShakeGame) and fast
 * motion (ZhengDangXiMie) change the air-level flame through the shared _KongQiStartSize.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public partial class chm_chu_MuTiao : MonoBehaviour {
    /// <summary>
    /// Pose saved when a shake starts and put back when the shake ends.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles;
    /// <summary>
    /// Flame position from the last ZhengDangXiMie sample. Vector3.zero means there is no sample
    /// yet.
    /// </summary>
    Vector3 OldPos;
    public Material Huox;
    public GameObject gmeHuoXin;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    private GameObject gmeSmoke;
    public LabObjectChem labObj;
    public GameObject gmeHuoChai;
    /// <summary>
    /// Lighting state: 0 means idle, 1 means the match is moving in, 2 means burning and -1 means
    /// out. Update returns early from every state except 2.
    /// </summary>
    public int iDianRanState = 0;

    /// <summary>
    /// Flame size used while the oxygen fraction is in the air band. It is set to 0.03 on lighting
    /// and drained by shaking and fast motion.
    /// </summary>
    float _KongQiStartSize = 0;
    /// <summary>
    /// Time the match tween was last reissued. This throttles retries to one per second.
    /// </summary>
    float _addiTween = 0;
    void Awake()
    {
        // The shared counter is read and then incremented. With ObjNameNO at 5, name becomes
        // "MuTiao5", the counter becomes 6, and showName rebuilds "MuTiao5" from 6 - 1.
        name = "MuTiao" + Lab3D.ObjNameNO++;
        labObj = new LabObjectChem();
        labObj.name = name;
        labObj.showName = "MuTiao" + (Lab3D.ObjNameNO - 1);
        labObj.gmeObj = gameObject;
        labObj.parentName = "";
        Lab3D.labObjs.Add(labObj);

        labObj.labMenu = new LabMenu();
        labObj.isMenuEnable = true;
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);

        // Two menu slots are allocated, but only slot 0 gets text and a state here.
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "放大";

        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        labObj.isCastShadows = true;

        labObj.scale0 = this.transform.localScale;
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;

        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isFreeObject = true;
        labObj.isUseGravity = false;
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // The lowest allowed position is 0.2 above the desktop minimum. The other bounds are the
        // desktop limits.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        // The match stays hidden until lighting starts.
        gmeHuoChai.SetActive(false);
        Lab3D.AddTCBoxA(labObj, "MuTiao");
    }

    float fpersent = 0;  //氧气占比
    void Start()
    {
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "Particle System");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();

        // This O2 amount is the burn budget. Update scales the stick length by yp_mol / 0.1, so
        // this value must match that divisor.
        labObj.chemContainer.AddYP("O2", 0.1f);
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("O2")] = 1;
        // Heating type 3 marks the stick as hot. Update only consumes O2 and emits smoke while it
        // is 3, and it sets 0 once the flame goes out.
        labObj.chemContainer.iHeatingType = 3;
        labObj.chemContainer.isMiFeng = true;
    }

    float fO2mol = 0;   //容器内O2的量
    bool _zhenDang = true;
    float startTimeZD;
    bool isShaking = false;
    void Update()
    {
        #region 点燃
        if (labObj.isDianRaning)
        {
            // Lighting is cancelled while exactly one object is linked to the stick.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // The match is reset to a fixed local offset, then tweened for one second to a
                    // world point computed from the stick's current position.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
                    iDianRanState = 1;
                }
                if (iDianRanState == 1)
                {
                    // The stick lights only when the match is within 0.001 of the target.
                    if (Vector3.Distance(gmeHuoChai.transform.position, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f)) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                        {
                            gmeFire.GetComponent<ParticleSystem>().Play();
                        }
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        // The flame size is 0.03 exactly. ZhengDangXiMie only runs while startSize
                        // equals this value.
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;
                        iTween.Stop(gmeHuoChai);
                        // Stopping the tween before resetting the local position keeps the match
                        // from drifting on the next lighting.
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    }
                    else if (Time.time - _addiTween > 1f)
                    {
                        iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0f), 1f);
                        _addiTween = Time.time;
                    }
                }
            }
        }
        #endregion
        // State -1 (burnt out) and states 0 and 1 skip all burning logic below.
        if (iDianRanState != 2)
        {
            return;
        }
        #region 燃烧长度
        float fRemain = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")];
        // The length ratio is remaining O2 / 0.1. For example, 0.05 mol gives a body scale of 0.5
        // and a wick local y of -0.2 * 0.5 + 0.0025 = -0.0975, so the tip follows the shortened
        // end.
        gmeBodyCube.transform.localScale = new Vector3(1f, fRemain / 0.1f, 1f);
        gmeHuoXin.transform.localPosition = new Vector3(0f, -0.2f * (fRemain / 0.1f) + 0.0025f, 0f);
        gmeFire.transform.position = gmeHuoXin.transform.position;
        #endregion
        #region 检测所在容器
        Vector3 firePos = gmeFire.transform.position;
        LabObjectChem chemObje = null;
        // Each candidate container is tested in its own local space. After the loop, chemObje is
        // non-null only if the flame is in the gas region of a container, because every other path
        // clears it.
        foreach (LabObject labObject in Lab3D.labObjs)
        {
            if (labObject.name == labObj.name)
            {
                continue;
            }
            chemObje = labObject as LabObjectChem;
            if (chemObje == null)
            {
                continue;
            }
            Vector3 localPos = chemObje.gmeObj.transform.InverseTransformPoint(firePos);
            // The upper bound is lowered by 0.02, so a flame right at the opening does not count
            // as inside.
            if (localPos.y >= chemObje.labRongQi.daoGuanAxisMin.y && localPos.y <= chemObje.labRongQi.daoGuanAxisMax.y - 0.02f)
            {
                bool isInAir;
                // For an inverted (isDaoZhi) container, the gas side of the cut plane is flipped.
                if (chemObje.labRongQi.isDaoZhi)
                {
                    isInAir = localPos.y < chemObje.labRongQi.cutPlanePosition.y;
                }
                else
                {
                    isInAir = localPos.y > chemObje.labRongQi.cutPlanePosition.y;
                }
                // The squared radial distance is compared with daoGuanAxisR squared, which avoids
                // a square root.
                float fDis2 = localPos.x * localPos.x + localPos.z * localPos.z;
                if (isInAir)
                {
                    if (fDis2 <= chemObje.labRongQi.daoGuanAxisR * chemObje.labRongQi.daoGuanAxisR)
                    {
                        labObj.parentName = chemObje.name;
                        break;
                    }
                }
                else if (fDis2 <= chemObje.labRongQi.daoGuanAxisR * chemObje.labRongQi.daoGuanAxisR)
                {
                    //伸入液体中熄灭
                    labObj.chemContainer.iHeatingType = 0;
                    // Dipping the flame below the cut plane darkens the wick and stops the fire.
                    // It does not set iDianRanState to -1.
                    gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                    gmeFire.GetComponent<ParticleSystem>().Stop();
                    labObj.parentName = "";
                    chemObje = null;
                    break;
                }
            }
            labObj.parentName = "";
            chemObje = null;
        }
        #endregion
        #region 计算氧气余量
        if (chemObje != null)
        {
            int iO2_NO = chemObje.chemContainer.GetYPIndex("O2");
            fO2mol = 0;
            if (iO2_NO != -1)
            {
                fO2mol = chemObje.chemContainer.yp_mol[iO2_NO];
            }
            // The fraction is forced to 0 when almost no gas is present, which avoids dividing by
            // zero.
            if (chemObje.chemContainer.all_qiti_mol < 0.0000000001)
            {
                fpersent = 0;
            }
            else
            {
                fpersent = fO2mol / chemObje.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container, the oxygen fraction is fixed at 0.21.
            fpersent = 0.21f;
            if (labObj.chemContainer.iHeatingType == 3)     //高温状态
            {
                int iIndex = labObj.chemContainer.GetYPIndex("O2");
                if (labObj.chemContainer.yp_mol[iIndex] > 0)
                {
                    // The stick only consumes its own O2 in open air, at 0.0005 mol/s. A full 0.1
                    // mol budget lasts 200 seconds.
                    labObj.chemContainer.yp_mol[iIndex] -= 0.0005f * Time.deltaTime;
                }
            }
        }
        #endregion
        #region 火焰大小
        // At exactly 0.21, open air falls into the middle band. In pure O2 (fraction 1) the size
        // is 0.05 * 0.79 + 0.01 = 0.0495.
        if (fpersent > 0.22)
        {
            gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (fpersent - 0.21f) + 0.01f;
            labObj.chemContainer.fanYingSpeed = 1f;
        }
        else if (fpersent > 0.1)
        {
            // In the air band, the flame takes _KongQiStartSize. Once shaking or fast motion sets
            // that to 0, the flame still plays but at zero size.
            gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
            ZhengDangXiMie();
            labObj.chemContainer.fanYingSpeed = 0.3f;
        }
        else
        {
            // Smoke only starts if the stick was still hot, so it fires once on going out.
            if (labObj.chemContainer.iHeatingType == 3)
            {
                gmeSmoke.GetComponent<ParticleSystem>().Play();
            }
            iDianRanState = -1;
            labObj.chemContainer.iHeatingType = 0;
            gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            gmeFire.GetComponent<ParticleSystem>().Stop();
        }

        // Own O2 is clamped at 0.001 rather than 0. The fire and wick are hidden once the budget
        // is used up.
        if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] <= 0.001f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("O2")] = 0.001f;
            gmeFire.SetActive(false);
            gmeHuoXin.SetActive(false);
        }

        // Motion is checked only while the flame is active with a size in (0, 0.03]. A size of
        // exactly 0 instead resets the local rotation.
        if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0)
        {
            ZhengDangXiMie();
        }
        else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0)
        {
            gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        #endregion

        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }
    }

    public void UpdateTransFormForLink()
    {
        // Position is left alone while the stick is on the TubeCollider layer and Lab3D.mouseState
        // is 1.
        if (gameObject.layer == LayerMask.NameToLayer("TubeCollider") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkTo in labObj.linkedTos)
        {
            // A link of any other type pins the stick kinematically at the linked position plus
            // the stored offset.
            if (linkTo.linkType != "LT:Link To")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkTo.linkByProperty.position + linkTo.relativePosition;
                continue;
            }
            // A "LT:Link To" link only copies the linked object's z, and only on the TubeCollider
            // layer or when it is the sole link.
            if (labObj.gmeObj.layer == LayerMask.NameToLayer("TubeCollider") || labObj.linkedTos.Count == 1)
            {
                if (Lab3D.FindLabObjectByGuid(linkTo.guid) != null)
                {
                    GameObject gmeLink = Lab3D.FindLabObjectByGuid(linkTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeLink.transform.position.z);
                }
            }
        }
    }
    #region 振荡熄灭
    void ZhengDangXiMie()
    {
        // This runs only at the untouched lighting size. After the first frame of shake decay
        // changes the size, motion is no longer checked.
        if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
        {
            return;
        }
        Vector3 nowPos = gmeFire.transform.position;
        float distance = 0;
        if (OldPos != Vector3.zero)
        {
            distance = Vector3.Distance(nowPos, OldPos);
        }
        OldPos = nowPos;
        // Speed is distance over frame time. For example, a move of 0.1 in 0.016 s is 6.25 per
        // second, which exceeds 5 and zeroes the air-band size.
        if (distance / Time.deltaTime > 5)
        {
            _KongQiStartSize = 0;
        }
    }
    #endregion

    #region 震荡摇摆动画
    private void _ShakeGame()    //开启震荡
    {
        if (!isShaking && _zhenDang)
        {
            // A shake starts only when nothing links to the stick and it has either no outgoing
            // links or a single "LT:Link To" link. Otherwise the shake request is cleared.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "LT:Link To")))
            {
                backupPosition = gameObject.transform.position;
                backupeulerAngles = gameObject.transform.eulerAngles;
                isShaking = true;
                startTimeZD = Time.time;
                _zhenDang = false;
            }
            else
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
            }
        }
        if (!isShaking)
        {
            return;
        }
        // After 2 seconds the pose is restored, the shake is re-armed and the air-band size is set
        // to 0. A completed shake therefore leaves an air-level flame at zero size.
        if (Time.time - startTimeZD > 2)        //摇晃结束，恢复原位
        {
            isShaking = false;
            _zhenDang = true;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0;
            if (!labObj.labRongQi.isQingDao)
            {
                foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
                {
                    linkBy.isEnable = true;
                }
                foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
                {
                    linkTo.isEnable = true;
                }
            }
            return;
        }
        if (labObj.labRongQi.boolZD)
        {
            // Angles above 180 are negated. For example, 190 becomes -190.
            if (labObj.labRongQi.currentRadZD > 180)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }
            // The angle swings between minRadZD and maxRadZD at speedZD per second. boolZD flips
            // at each bound, and the angle is written as a world z rotation.
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
            gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
        }
        else
        {
            if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
        }
        // The stick is detached from any parent while shaking.
        gameObject.transform.parent = null;
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                // "LT:Link To" links stay enabled during the shake. All others are disabled.
                if (linkTo.linkType == "LT:Link To")
                {
                    continue;
                }
                linkTo.isEnable = false;
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty linkBy in labObj.linkByPropertys)
            {
                linkBy.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkTo in labObj.linkToPropertys)
            {
                linkTo.isEnable = true;
            }
        }
        // A decay of 0.015 per second takes the 0.03 lighting size to 0 in about 2 seconds,
        // matching the shake length. A small negative overshoot is clamped to 0 on the next call.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.015f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0;
        }
    }
    #endregion

}
