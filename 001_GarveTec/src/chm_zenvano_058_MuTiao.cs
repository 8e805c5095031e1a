/*
 * Unity component for a lab object that holds 0.1 of the Constant.QiYPName_HUOXIN amount and can
 * be lit, burn down and go out. Awake builds and registers labObj with its position limits and a
 * three-entry menu; Start fills its chemContainer and finds the smoke particle child. Each Update
 * runs a small state machine in iDianRanState: when labObj.isDianRaning is set, gmeHuoChai is
 * tweened onto gmeHuoXin (state 1), and arrival lights gmeFire (state 2). While in state 2, the O2
 * fraction of any containing vessel sets the flame size, and burning outside a vessel uses up the
 * amount. ZhengDangXiMie and _ShakeGame put the flame out by zeroing the shared _KongQiStartSize,
 * which the next state-2 frame reads.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class chm_zenvano_058_MuTiao : MonoBehaviour
{
    /// <summary>
    /// backupPosition and backupeulerAngles hold the pose restored when shaking ends; OldPos is the
    /// last flame position sampled by ZhengDangXiMie, with Vector3.zero meaning no sample yet.
    /// </summary>
    Vector3 backupPosition, backupeulerAngles, OldPos;
    public Material Huox;

    public GameObject gmeHuoXin;

    public GameObject gmeBodyCube;

    public GameObject gmeFire;

    private GameObject gmeSmoke;

    public GameObject gmeHuoChai;

    //是否被点燃
    public int iDianRanState;

    public LabObjectChem labObj;

    #region 高教教具属性
    /// <summary>
    /// 加热方式
    /// </summary>
    private float iHeatingType_HC;

    /// <summary>
    /// Time of the last MoveTo re-issued in state 1, so retries happen at most once per second.
    /// </summary>
    private float _addiTween;

    /// <summary>
    /// Flame start size used in normal air; 0.06 once lit, and set to 0 by fast movement or
    /// shaking, which puts the flame out on the next state-2 frame.
    /// </summary>
    private float _KongQiStartSize;

    /// <summary>
    /// _zhenDang allows a new shake to begin; it is cleared while a shake runs and set again after
    /// the two seconds, so a shake cannot restart halfway.
    /// </summary>
    private bool _zhenDang = true;
    private float startTimeZD;

    private bool isShaking;
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        // ObjNameNO is post-incremented, so the showName below uses the same number as this name.
        gameObject.name = "chm_zenvano_058_MuTiao" + Lab3D.ObjNameNO++;

        gmeHuoChai.SetActive(false);

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName ="cmJiaoJu"+ (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;

        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;

        labObj.isCastShadows = true;

        labObj.isRigidbody = false;

        labObj.isUseGravity = false;

        labObj.isKinematic = false;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        // The minimum height is 0.2 above the desktop; the rotation limits below only set a
        // minimum of zero.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "chm_zenvano_058_MuTiao");

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();

        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);

        labObj.labMenu.iCount = 3;

        labObj.labMenu.strMenu = new string[3];

        labObj.labMenu.strMenu[0] = LanguageManager.GetLocalLanguageTxt(HC999.Constant.label_fangsong);
        labObj.labMenu.strMenu[1] = LanguageManager.GetLocalLanguageTxt(HC999.Constant.label_daojishi);
        labObj.labMenu.strMenu[2]= LanguageManager.GetLocalLanguageTxt(HC999.Constant.label_Shanchun);

        labObj.labMenu.iMenuState = new int[3];

        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iMenuState[1] = 1;
        // The first two menu entries get state 1 and the third gets 0.
        labObj.labMenu.iMenuState[2] = 0;

        Lab3D.labObjs.Add(labObj);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Start()
    {
        // Runs after Awake and relies on labObj.chemContainer already existing; the HUOXIN amount
        // of 0.1 added here is the full value that the scale in Update divides by.
        labObj.chemContainer.isMiFeng = true;

        labObj.chemContainer.AddYP(Constant.QiYPName_HUOXIN, 0.1f);
        labObj.chemContainer.fMaxV = 1f;
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(Constant.QiYPName_HUOXIN)] = 1;

        labObj.chemContainer.iHeatingType = 0;
        // The smoke child is found by name prefix and stopped, so it only plays when the flame is
        // put out.
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "chm_zenvano_058_XiaoMoYan");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Update()
    {
        if (labObj.isDianRaning)
        {
            // A single linked-by object cancels the lighting request and resets the state to
            // unlit.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // State 0 places gmeHuoChai at its local start, shows it and starts a
                    // one-second tween to a point just beside gmeHuoXin; the same offset is
                    // checked for arrival below.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0), 1);
                    iDianRanState = 1;
                }

                if (iDianRanState == 1)
                {
                    // Arrival counts as within 0.001 of the target; otherwise the tween is
                    // re-issued once a second so the movement keeps going.
                    if (Vector3.Distance(gmeHuoChai.transform.position, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0)) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        // On arrival gmeHuoChai is parked far away, the fire is turned on with the
                        // air start size, and the state moves to 2 so the burning block below
                        // takes over.
                        gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
                        gmeFire.SetActive(true);
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;

                        if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                            gmeFire.GetComponent<ParticleSystem>().Play();

                        _KongQiStartSize = 0.06f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;

                        iTween.Stop(gmeHuoChai);
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0f);
                    }
                    else if (Time.time - _addiTween > 1f)
                    {
                        iTween.MoveTo(gmeHuoChai, gmeHuoXin.transform.position + new Vector3(0.021f, -0.004f, 0), 1);
                        _addiTween = Time.time;
                    }
                }
            }
        }

        if (iDianRanState == 2)
        {
            // gmeHuoChai is hidden again on every burning frame in case it was left active.
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
                gmeHuoChai.transform.position = new Vector3(100000000, 100000000, 100000000);
            }

            // Burning is assumed by default; the oxygen and fuel checks below can drop it to 0.
            iHeatingType_HC = 3f;

            float huoXinMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Constant.QiYPName_HUOXIN)];
            // The body and gmeHuoXin track the remaining fraction of 0.1; e.g. 0.05 left gives a y
            // scale of 0.5 and a local y of -0.2*0.5+0.0025 = -0.0975.
            gmeBodyCube.transform.localScale = new Vector3(1, huoXinMol / 0.1f, 1);
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (huoXinMol / 0.1f) + 0.0025f, 0);

            gmeFire.transform.position = gmeHuoXin.transform.position;

            LabObjectChem lb = null;
            string strpar = labObj.parentName;
            float detSize = 0f;
            // Finds the vessel the flame position lies in. A positive detSize marks it as not in
            // that vessel's liquid; zero or less marks it as in liquid and sets state -1, so this
            // block stops running from the next frame.
            lb = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeFire.transform.position, out detSize);
            if (lb != null)
            {
                labObj.parentName = lb.name;
                labObj.chemContainer.parentLabObj = lb;
                if (detSize > 0f)
                {
                    labObj.chemContainer.isInParentLiquid = false;
                }
                else
                {
                    labObj.chemContainer.isInParentLiquid = true;
                    iDianRanState = -1;
                }
            }
            else
            {
                labObj.parentName = string.Empty;
                labObj.chemContainer.parentLabObj = null;
                labObj.chemContainer.isInParentLiquid = false;
                lb = null;
            }

            // A change of parent flags the container so its reactions are recomputed.
            if (strpar != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            // count is the O2 mole fraction of the vessel's gas; e.g. 0.3 mol O2 in 1.0 mol of gas
            // gives 0.3. A vessel with almost no gas gives 0, which leads to the extinguish
            // branch.
            float count = 0f;
            if (lb != null)
            {
                float count1 = 0f;
                int state = lb.chemContainer.GetYPIndex("O2");
                if (state != -1)
                {
                    count1 = lb.chemContainer.yp_mol[state];
                }

                if (lb.chemContainer.all_qiti_mol < 1e-10)
                {
                    count = 0f;
                }
                else
                {
                    count = count1 / lb.chemContainer.all_qiti_mol;
                }
            }
            else
            {
                // Outside any vessel the flame sees air at 0.21, which falls in the middle branch,
                // and only here is the amount used up.
                count = 0.21f;
                // A flame with zero size or no playing particles does not count as heating, so
                // nothing is used up.
                if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f || !gmeFire.GetComponent<ParticleSystem>().isPlaying)
                {
                    iHeatingType_HC = 0f;
                }

                if (iHeatingType_HC == 3f)
                {
                    int index = labObj.chemContainer.GetYPIndex(Constant.QiYPName_HUOXIN);
                    if (labObj.chemContainer.yp_mol[index] > 0f)
                    {
                        // At 0.0005 per second, a full 0.1 lasts about 200 seconds of burning in
                        // open air.
                        labObj.chemContainer.yp_mol[index] -= 0.0005f * Time.deltaTime;
                    }
                }
            }

            // Above 22% oxygen the flame grows linearly; e.g. pure O2 (1.0) gives 0.05*0.79+0.06 =
            // 0.0995, larger than the 0.06 air size.
            if (count > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (count - 0.21f) + 0.06f;
                iHeatingType_HC = 3f;
            }
            else if (count > 0.03)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                if (_KongQiStartSize == 0f)
                {
                    iDianRanState = 0;
                    iHeatingType_HC = 0f;
                    gmeFire.GetComponent<ParticleSystem>().startSize = 0f;
                }
                ZhengDangXiMie();
            }
            else
            {
                // At 3% oxygen or less the flame goes out, and the smoke plays only if it was
                // burning up to this point.
                if (iHeatingType_HC == 3f)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iDianRanState = 0;
                iHeatingType_HC = 0f;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }

            // The per-frame decrement can overshoot below zero, so a spent amount is clamped to 0
            // and the fire object is turned off.
            if (!(labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Constant.QiYPName_HUOXIN)] > 0f))
            {
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Constant.QiYPName_HUOXIN)] = 0f;
                if (iHeatingType_HC == 3f)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iHeatingType_HC = 0f;
                gmeFire.SetActive(false);
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
            }

            // Passes the burning state on to the container as heating type 3, or 0 when not
            // burning.
            if (iHeatingType_HC == 3f)
            {
                labObj.chemContainer.iHeatingType = 3;
            }
            else
            {
                labObj.chemContainer.iHeatingType = 0;
            }
        }

        // A flame of zero size resets the object's rotation to zero.
        if (gmeFire.activeSelf && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0f)
        {
            ZhengDangXiMie();
        }
        else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0f)
        {
            gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }

        // A shake lasts for several frames; _ShakeGame keeps its own timers and clears isZhenDang
        // when it finishes.
        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }

        // The link updates run after the flame logic on every frame, so they also run when the
        // object is unlit.
        Lab3D.UpdateLinkTos(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        UpdateTransFormForLink();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkByPropertys()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateLinkToPropertys()
    {
        // Writes to the first link-to entry, so linkToPropertys needs at least one element.
        labObj.linkToPropertys[0].position = gameObject.transform.position;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // No link snapping is done when the object is on the CanMove layer and Lab3D.mouseState is
        // 1.
        if (gameObject.layer == LayerMask.NameToLayer("CanMove") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linko in labObj.linkedTos)
        {
            // For any link other than TC_DinDi, the object follows the linked property position
            // plus its stored offset, and any Rigidbody is made kinematic so physics does not
            // fight the move.
            if (linko.linkType != "TC_DinDi")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linko.linkByProperty.position + linko.relativePosition;
            }
            else
            {
                // A TC_DinDi link only copies the other object's z. It is skipped unless the
                // object is on the CanMove layer or has exactly one link, and it is also skipped
                // when the guid no longer finds an object.
                if (labObj.gmeObj.layer != LayerMask.NameToLayer("CanMove") && labObj.linkedTos.Count != 1)
                {
                    continue;
                }
                if (Lab3D.FindLabObjectByGuid(linko.guid) == null)
                {
                    continue;
                }
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(linko.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ZhengDangXiMie()
    {
        // Acts only while the flame is at exactly the air size of 0.06; any other size returns at
        // once.
        if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.06f)
        {
            return;
        }

        Vector3 curTickPos;
        curTickPos = gmeFire.transform.position;
        float speed = 0f;
        // speed is the distance moved since the last sample, left at 0 on the first sample when
        // OldPos is still zero.
        if (OldPos != Vector3.zero)
        {
            speed = Vector3.Distance(curTickPos, OldPos);
        }

        OldPos = curTickPos;

        // Over 5 units per second puts the flame out; e.g. 0.1 moved in a 0.016 s frame is 6.25.
        // OldPos is reset so the next call starts a fresh sample.
        if (speed / Time.deltaTime > 5f)
        {
            _KongQiStartSize = 0f;
            OldPos = Vector3.zero;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void _ShakeGame()
    {
        if (!isShaking && _zhenDang)
        {
            // A shake may only start when nothing is linked to this object and it is either
            // unlinked or has a single TC_DinDi link; otherwise the request is dropped.
            bool canShake = labObj.linkedBys.Count == 0
                && (labObj.linkedTos.Count == 0
                    || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "TC_DinDi"));
            if (!canShake)
            {
                labObj.labRongQi.isZhenDang = false;
                isShaking = false;
                return;
            }

            backupPosition = gameObject.transform.position;
            backupeulerAngles = gameObject.transform.eulerAngles;

            isShaking = true;
            startTimeZD = Time.time;
            _zhenDang = false;
        }

        if (!isShaking)
        {
            return;
        }

        // After two seconds the pose is restored, the flame size is zeroed so a flame in air goes
        // out, and links are re-enabled unless isQingDao is set.
        if (Time.time - startTimeZD > 2f)
        {
            isShaking = false;
            _zhenDang = true;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0f;
            if (!labObj.labRongQi.isQingDao)
            {
                foreach (Lab3D.LinkByProperty val in labObj.linkByPropertys)
                {
                    val.isEnable = true;
                }
                foreach (Lab3D.LinkToProperty val2 in labObj.linkToPropertys)
                {
                    val2.isEnable = true;
                }
            }
            return;
        }

        if (labObj.labRongQi.boolZD)
        {
            // Values above 180 are negated to bring the angle into the negative range before
            // stepping.
            if (labObj.labRongQi.currentRadZD > 180f)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }

            // The angle sweeps at speedZD per second up to maxRadZD, then back down to minRadZD,
            // and boolZD records the direction of travel.
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
            }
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
        }
        gameObject.transform.eulerAngles = new Vector3(0f, 0f, labObj.labRongQi.currentRadZD);

        // The object is detached from any parent while it shakes so the rotation applies in world
        // space.
        gameObject.transform.parent = null;

        // Links are turned off while shaking so nothing snaps the object back, except TC_DinDi
        // link-to entries, which stay enabled.
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty val in labObj.linkByPropertys)
            {
                val.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty val2 in labObj.linkToPropertys)
            {
                if (val2.linkType != "TC_DinDi")
                {
                    val2.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty val in labObj.linkByPropertys)
            {
                val.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty val2 in labObj.linkToPropertys)
            {
                val2.isEnable = true;
            }
        }

        // The flame shrinks by 0.03 per second while shaking, so 0.06 reaches about 0 after the
        // two seconds; a negative overshoot is clamped to 0 on the next frame.
        if (_KongQiStartSize >= 0f)
        {
            _KongQiStartSize -= 0.03f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0f;
        }
    }
}
