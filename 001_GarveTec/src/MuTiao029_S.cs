/*
 * Drives a burner object in the lab scene that lights with a match animation, burns a fuel entry
 * and reacts to oxygen and shaking. Awake registers a LabObjectChem with its menu, desktop limits
 * and a numbered name. Start puts 0.1 mol of "甲烷" in its sealed container and stops the smoke.
 * Update moves through iDianRanState: it animates the match, then, while lit, scales the fuel body
 * and wick, reads the O2 fraction of a nearby open "烧杯", sizes or stops the flame and consumes
 * fuel. ZhengDangXiMie and _ShakeGame share _KongQiStartSize, driving it to zero on fast movement
 * or shaking, and Update applies that value as the flame size.
 */
using UnityEngine;

public partial class MuTiao029_S : MonoBehaviour
{
    /// <summary>
    /// OldPos is the flame position seen by the previous ZhengDangXiMie call, with Vector3.zero
    /// meaning none yet; the backup pose is taken when a shake starts and restored when it ends.
    /// </summary>
    Vector3 OldPos, backupPosition, backupeulerAngles;
    public Material Huox ;

    public GameObject gmeHuoXin  , gmeBodyCube , gmeFire , gmeHuoChai;

    private GameObject gmeSmoke;

    /// <summary>
    /// The states are -1 unlit, 0 ready for the match, 1 match moving and 2 burning; the match
    /// animation only begins from 0.
    /// </summary>
    public int iDianRanState = -1; //分析是否引燃

    public LabObjectChem labObj;

    /// <summary>
    /// Set to 3 while the flame burns and 0 otherwise; at the end of each lit frame it is copied
    /// into chemContainer.iHeatingType.
    /// </summary>
    float iHeatingType_HC = 0;

    /// <summary>
    /// Time of the last match tween retry; a new MoveTo is sent once more than 1 s has passed.
    /// </summary>
    float _addiTween;  //添加时间差
    
    /// <summary>
    /// Starts at 0.03 on ignition and is set back to 0.03 by rich oxygen; fast movement and the end
    /// of a shake set it to 0, and shaking shrinks it over time.
    /// </summary>
    float _KongQiStartSize; //空气的100%对应的火焰大小

    private GameObject parentObj;
    private LabObjectChem parentLabObjChem;

    /// <summary>
    /// The name takes the current ObjNameNO and then increments it, and showName subtracts one, so
    /// both share a number: with ObjNameNO at 5, both end with 5 and the counter becomes 6.
    /// </summary>
    void Awake()
    {
        name = "酒精灯" + Lab3D.ObjNameNO++;
        gmeHuoChai.SetActive(false);

        labObj = new LabObjectChem();
        labObj.name = gameObject.name;
        labObj.gmeObj = this.gameObject;
        Lab3D.labObjs.Add(labObj);

        labObj.isUseGravity = false;
        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        #region MENU
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);
        // The menu arrays have two slots, but only slot 0 gets a state and text.
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.strMenu[0] = "开灯";
        labObj.labMenu.iCount = 2;
        #endregion
        #region INIT
        labObj.isFreeObject = true;
        labObj.position0 = gameObject.transform.position;
        labObj.eulerAngles0 = gameObject.transform.eulerAngles;
        labObj.scale0 = gameObject.transform.localScale;
        labObj.isCastShadows = true;
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEZType = 1;
        labObj.limitEYType = 1;
        labObj.limitEXType = 1;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        // Position is limited to the desktop box; Update raises the lower y bound by 0.2 once the
        // object is above 0.2.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.showName = "酒精灯" + (Lab3D.ObjNameNO - 1);

        labObj.parentName = string.Empty;
        #endregion
        Lab3D.AddTCBoxA(labObj, "酒精灯");

    }
    void Start()
    {
        // The container is sealed and given 0.1 mol, which Update treats as the full level when it
        // divides by 0.1.
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.AddYP("甲烷", 0.1f);
        labObj.chemContainer.fMaxV = 1;
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("甲烷")] = 1;
        labObj.chemContainer.iHeatingType = 0;

        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "烟雾");
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
    }

    void Update()
    {
        // While the object is dragged as a snapshot and sits below y 0.2, it is tweened up to 0.21
        // over one second.
        if (gameObject.layer == LayerMask.NameToLayer("快照物体") && Lab3D.mouseState == 1)
        {
            Vector3 currentPos = transform.position;
            if (currentPos.y < 0.2f)
            {
                iTween.MoveTo(gameObject, new Vector3(currentPos.x, 0.21f, currentPos.z), 1.0f);
            }
        }
        Vector3 nowPos = transform.position;
        if (nowPos.y > 0.2f)
        {
            transform.eulerAngles = Vector3.zero;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.2f, Lab3D.labScene.desktopMin.z);
        }

        #region 点燃
        if (labObj.isDianRaning == true)
        {
            // With exactly one object linked to it, the ignition request is dropped and the state
            // goes back to 0.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    // The match is reset to its local start and tweened over one second to a point
                    // beside the lamp; state 1 then waits for it to arrive.
                    gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    gmeHuoChai.SetActive(true);
                    iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0), 1.0f);
                    iDianRanState = 1;
                }
                if (iDianRanState == 1)
                {
                    // Arrival within 1 mm lights the lamp: the flame shows at size 0.03, the wick
                    // material changes, and the match is stopped, hidden and reset.
                    if (Vector3.Distance(gmeHuoChai.transform.position, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0)) < 0.001f)
                    {
                        labObj.isDianRaning = false;
                        gmeHuoChai.SetActive(false);
                        gmeFire.SetActive(true);
                        gmeHuoXin.GetComponent<MeshRenderer>().material = Huox;
                        if (gmeFire.GetComponent<ParticleSystem>().isPlaying == false)
                        {
                            gmeFire.GetComponent<ParticleSystem>().Play();
                        }
                        _KongQiStartSize = 0.03f;
                        gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                        iDianRanState = 2;
                        iTween.Stop(gmeHuoChai);
                        gmeHuoChai.transform.localPosition = new Vector3(0.0148f, -0.1976f, 0);
                    }
                    else if (Time.time - _addiTween > 1)
                    {
                        iTween.MoveTo(gmeHuoChai, gameObject.transform.position + new Vector3(-0.03f, -0.1971936f, 0), 1.0f);
                        _addiTween = Time.time;
                    }
                }
            }
        }
        #endregion

        if (iDianRanState == 2)
        {
            #region ON
            iHeatingType_HC = 3;
            // The body's y scale and the wick height follow mol / 0.1; for example, 0.05 mol gives
            // a scale of 0.5 and a wick y of -0.2 * 0.5 + 0.0025 = -0.0975.
            float mol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("甲烷")];
            gmeBodyCube.transform.localScale = new Vector3(1, mol / 0.1f, 1);
            gmeHuoXin.transform.localPosition = new Vector3(0, -0.2f * (mol / 0.1f) + 0.0025f, 0);
            gmeFire.transform.position = gmeHuoXin.transform.position;

            #region CAST CHILD
            // The parent is found again each lit frame: the first collider named "烧杯" within 0.01
            // of the flame gives the root object, which is looked up as a LabObjectChem.
            parentObj = null;
            parentLabObjChem = null;
            string parentName = labObj.parentName;
            if (gmeFire.activeInHierarchy)
            {
                Collider[] colliders = Physics.OverlapSphere(gmeFire.transform.position, 0.01f);
                for (int i = 0; i < colliders.Length; i++)
                {

                    if (colliders[i].name == "烧杯")
                    {
                        parentObj = Lab3D.GetRootGameObjectFormChild(colliders[i].gameObject, 2);
                        parentLabObjChem = Lab3D.FindLabObjectByGameObject(parentObj) as LabObjectChem;
                        break;
                    }

                }
            }
            #endregion

            float tjfs = 0;
            // Inside an open container, tjfs is O2 mol divided by all gas mol. A nearly gas-free
            // container counts as air at 0.21, and fractions below 0.03 are raised to 0.031, which
            // puts them in the middle flame band.
            if (parentLabObjChem != null && parentLabObjChem.labRongQi.isFaMenOpen == true)
            {
                labObj.parentName = parentLabObjChem.name;
                labObj.chemContainer.parentLabObj = parentLabObjChem;

                float qtmol = 0;
                int iQTIndex = parentLabObjChem.chemContainer.GetYPIndex("O2");
                if (iQTIndex != -1)
                {
                    qtmol = parentLabObjChem.chemContainer.yp_mol[iQTIndex];
                }

                if (parentLabObjChem.chemContainer.all_qiti_mol < 0.00005f)
                {
                    tjfs = 0.21f;
                }
                else
                {
                    tjfs = qtmol / parentLabObjChem.chemContainer.all_qiti_mol;
                    if (tjfs < 0.03f)
                    {
                        tjfs = 0.031f;
                    }
                }
            }
            else
            {
                // In open air the fraction is 0.21, and fuel burns at 0.0005 mol per second, so a
                // full 0.1 mol lasts 200 s; burning stops if the flame size is 0 or the particles
                // are not playing.
                tjfs = 0.21f;
                if (gmeFire.GetComponent<ParticleSystem>().startSize == 0 || gmeFire.GetComponent<ParticleSystem>().isPlaying == false)
                {
                    iHeatingType_HC = 0;
                }
                if (iHeatingType_HC == 3)
                {
                    int iJWIndex = labObj.chemContainer.GetYPIndex("甲烷");
                    if (labObj.chemContainer.yp_mol[iJWIndex] > 0f)
                    {
                        labObj.chemContainer.yp_mol[iJWIndex] -= 0.0005f * Time.deltaTime;
                    }
                }
            }

            // parentName was captured before this frame, so a change of container marks the
            // reactions for an update.
            if (parentName != labObj.parentName)
            {
                labObj.chemContainer.isAutoFanYingNeedUpdate = true;
            }

            // Oxygen richer than 0.22 enlarges the flame to 0.05 * (tjfs - 0.21) + 0.03, for
            // example 0.0695 in pure O2. Air at 0.21 falls in the middle band, which uses
            // _KongQiStartSize.
            if (tjfs > 0.22)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = 0.05f * (tjfs - 0.21f) + 0.03f;
                iHeatingType_HC = 3;
                _KongQiStartSize = 0.03f;
            }
            else if (tjfs > 0.03)
            {
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize;
                ZhengDangXiMie();
            }
            else
            {
                // This branch plays smoke only if the flame had been burning, then stops the
                // flame, darkens the wick and returns to the unlit state.
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iDianRanState = -1;
                iHeatingType_HC = 0;
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }

            // When the fuel is used up it is clamped at 0, and the flame is hidden and the wick
            // darkened, while iDianRanState stays 2.
            if (labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("甲烷")] <= 0)
            {
                #region OFF
                labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("甲烷")] = 0;
                if (iHeatingType_HC == 3)
                {
                    gmeSmoke.GetComponent<ParticleSystem>().Play();
                }
                iHeatingType_HC = 0;
                gmeFire.SetActive(false);
                gmeHuoXin.GetComponent<MeshRenderer>().material.color = new Color(0.1f, 0.1f, 0.1f);
                #endregion
            }

            labObj.chemContainer.iHeatingType = (iHeatingType_HC == 3 ? 3 : 0);
            #endregion
        }

        // This runs every frame whatever the state: a visible flame with a size in (0, 0.03] gets
        // the movement check, and a size of 0 resets the local rotation.
        if (gmeFire.activeSelf == true && gmeFire.GetComponent<ParticleSystem>().startSize <= 0.03f && gmeFire.GetComponent<ParticleSystem>().startSize > 0)
        {
            ZhengDangXiMie();
        }
        else if (gmeFire.GetComponent<ParticleSystem>().startSize == 0)
        {
            gameObject.transform.localEulerAngles = Vector3.zero;
        }

        if (labObj.labRongQi.isZhenDang)
        {
            _ShakeGame();
        }

    }

    /// <summary>
    /// Nothing happens while the object is dragged as a snapshot. A link of any type other than
    /// "支架_有加热功能" pins the object kinematically at the link point plus its offset. A heating-stand
    /// link only aligns z, and only for a snapshot or when it is the single link.
    /// </summary>
    public void UpdateTransFormForLink()
    {
        
        if (Lab3D.mouseState == 1 && gameObject.layer == LayerMask.NameToLayer("快照物体"))
            return;


        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "支架_有加热功能")
            {
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            if (labObj.gmeObj.layer != LayerMask.NameToLayer("快照物体") && labObj.linkedTos.Count != 1)
                continue;

            LabObject targetLabObj = Lab3D.FindLabObjectByGuid(linkedTo.guid);
            if (targetLabObj == null)
                continue;

            GameObject targetGameObject = targetLabObj.gmeObj;
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, targetGameObject.transform.position.z);
        }
    }

    /// <summary>
    /// _zhenDang allows a new shake to start, isShaking covers the two-second shake, and
    /// startTimeZD marks when it began.
    /// </summary>
    bool _zhenDang = true;
    float startTimeZD;
    bool isShaking = false;
    /// <summary>
    /// The check runs only at a flame size of exactly 0.03. Speed is the distance since the last
    /// call divided by deltaTime, so moving 0.1 in a 0.016 s frame gives 6.25, which is above 5 and
    /// zeroes _KongQiStartSize; the middle band then applies size 0.
    /// </summary>
    void ZhengDangXiMie()
    {
        if (gmeFire.GetComponent<ParticleSystem>().startSize != 0.03f)
            return;

        Vector3 pos = gmeFire.transform.position;
        float delta;

        #region 计算当前与上次火焰的差值
        if (Vector3.zero == OldPos)
        {
            delta = 0;
        }
        else
        {
            delta = Vector3.Distance(pos, OldPos);
        }
        #endregion

        OldPos = pos;

        if (delta / Time.deltaTime > 5)
        {
            _KongQiStartSize = 0;
        }
    }

    void _ShakeGame()
    {
        if (!isShaking && _zhenDang)
        {
            // A shake starts only when nothing is linked to the object and it has no links, or a
            // single heating-stand link; otherwise the shake request is cleared.
            if (labObj.linkedBys.Count == 0 && (labObj.linkedTos.Count == 0 || (labObj.linkedTos.Count == 1 && labObj.linkedTos[0].linkType == "支架_有加热功能")))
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
            return;

        // After two seconds the pose is restored, the flag is cleared, the flame size is zeroed,
        // and links are re-enabled unless isQingDao is set.
        if (Time.time - startTimeZD > 2)
        {
            isShaking = false;
            _zhenDang = true;
            gameObject.transform.position = backupPosition;
            gameObject.transform.eulerAngles = backupeulerAngles;
            labObj.labRongQi.isZhenDang = false;
            _KongQiStartSize = 0;
            if (!labObj.labRongQi.isQingDao)
            {
                foreach (Lab3D.LinkByProperty byProperty in labObj.linkByPropertys)
                {
                    byProperty.isEnable = true;
                }
                foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
                {
                    linkToProperty.isEnable = true;
                }
            }
            return;
        }

        // The z angle swings between minRadZD and maxRadZD at speedZD per second, and boolZD holds
        // the direction; in the rising branch, values above 180 are negated first, so 190 becomes
        // -190.
        if (labObj.labRongQi.boolZD == false)
        {
            if (labObj.labRongQi.currentRadZD > labObj.labRongQi.minRadZD)
            {
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
            else
            {
                labObj.labRongQi.boolZD = true;
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
        }
        else
        {
            if (labObj.labRongQi.currentRadZD > 180)
            {
                labObj.labRongQi.currentRadZD = -labObj.labRongQi.currentRadZD;
            }
            if (labObj.labRongQi.currentRadZD < labObj.labRongQi.maxRadZD)
            {
                labObj.labRongQi.currentRadZD += labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);

            }
            else
            {
                labObj.labRongQi.boolZD = false;
                labObj.labRongQi.currentRadZD -= labObj.labRongQi.speedZD * Time.deltaTime;
                gameObject.transform.eulerAngles = new Vector3(0, 0, labObj.labRongQi.currentRadZD);
            }
        }

        // The object is detached from its parent. While it shakes or is tipped, its links are
        // disabled except a heating-stand linkTo, so it can stay on the stand.
        gameObject.transform.parent = null;
        if (labObj.labRongQi.isQingDao || labObj.labRongQi.isZhenDang)
        {
            foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
            {
                linkByProperty.isEnable = false;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                if (linkToProperty.linkType != "支架_有加热功能")
                {
                    linkToProperty.isEnable = false;
                }
            }
        }
        else
        {
            foreach (Lab3D.LinkByProperty byProperty in labObj.linkByPropertys)
            {
                byProperty.isEnable = true;
            }
            foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
            {
                linkToProperty.isEnable = true;
            }
        }

        // The size shrinks by 0.015 per second, so 0.03 reaches 0 in two seconds, the length of a
        // shake; negative values are clamped to 0.
        if (_KongQiStartSize >= 0)
        {
            _KongQiStartSize -= 0.015f * Time.deltaTime;
        }
        else
        {
            _KongQiStartSize = 0;
        }
    }
}
