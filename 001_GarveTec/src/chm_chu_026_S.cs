/*
 * Runs one Unity chemistry scene with two test tubes, a beaker, a flask and a dropper holding
 * Na2CO3 solution. Start sets up the camera and scene text, finds the lab object for each assigned
 * GameObject, fills the containers and locks both tubes' menus. Update runs every frame after that
 * and relies on Start having filled those references. It pins the flask pressure, turns the
 * soft-water tube's tilt into a forced liquid angle and snaps the tube into the beaker slot when
 * it is dropped close. It also keeps each tube's particle system at its liquid surface and plays
 * it when the tube is shaken with Na2CO3 in it. CXSY, NoMove and QiYeTi are public handlers for UI
 * buttons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class chm_chu_026_S : MonoBehaviour
{
    public GameObject gmeShaoBei;//烧杯
    public GameObject gmeShaoPing;//烧瓶
    public GameObject gmeFeiZaoShui;//肥皂水
    public GameObject gmeShiGuanYingshui;//试管硬水
    public GameObject gmeShiGuanRuanShui;//试管软水
    GameObject PsYin;
    GameObject PsRuan;
    GameObject Rposition;
    public GameObject GmeButtonCXSY;//重新实验
    public GameObject GmeButtonQiYeTi;//气液体
    GameObject BiaoQian;

    LabObjectChem LabShiGuanYing;//试管硬
    LabObjectChem LabShiGuanRuan;//试管软
    LabObjectChem LabFeiZaoShui;//肥皂
    LabObjectChem LabShaoBei;//烧杯
    LabObjectChem LabShiGuan;
    LabObjectChem LabShaoPing;
    ParticleSystem PsR;
    ParticleSystem PsY;
    bool _RuanCount;
    bool _YinCount;    
    int Rs;
    int Ys;
    bool _InShaoBei;
    float _cxsyButtton;
    bool _canBeClick;
    int _Num;
    /// <summary>
    /// Records the start time that Update uses for the two-second delay before the restart button
    /// appears and CXSY responds.
    /// </summary>
    private void Awake()
    {
        _cxsyButtton = Time.time;
        GmeButtonCXSY.SetActive(false);
        GmeButtonQiYeTi.SetActive(true);
    }
    private void Start()
    {
        Lab3D.labScene.backGroundColor1 = new Color(0.31372549f, 0.31372549f, 0.31372549f, 1);
        // These children are found by name prefix; PsRuan is the soft tube's emitter and Rposition
        // is the marker that Rpos moves to the liquid surface.
        PsRuan = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "Ps_ruanliquidwater");
        Rposition = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanRuanShui, "ruanshichanliquid");
        BiaoQian = Lab3D.GetChildGameObjectStartsWith(gmeFeiZaoShui, "BiaoQian");
        Lab3D.labScene.initCameraPosition1 = new Vector3(0.0f, 0.13f, -0.65f);
        Lab3D.labScene.initLookAtPosition1 = new Vector3(0.0f, 0.1f, 0.0f);
        Lab3D.labScene.initfieldOfView1 = 60;
        Lab3D.labScene.initCamrea(GameObject.Find("CenterEyeAnchor").GetComponent<Camera>(), 1);
        Lab3D.currentSceneName = "chm_chu_026";
        //状态标题
        Lab3D.currentSceneTitleName = "2-4 证明焦炭与氧化铁粉末反应产生CO2";

        //image图片右上角的想法标题
        Lab3D.currentSceneNotesName = "证明焦炭与氧化铁粉末反应产生CO2";

        Lab3D.titleNamePY = "拖拽滴管到对应盛有饱和碳酸钠溶液的试管中。";

        // Each registered lab object is matched to a field by GameObject reference, and a field
        // with no match stays null. Update reads LabShaoPing, LabFeiZaoShui, LabShiGuanRuan and
        // LabShiGuanYing with no null checks.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeFeiZaoShui)
            {
                LabFeiZaoShui = item as LabObjectChem;
                LabFeiZaoShui.chemContainer.AddYP("H2O", 1.8f);
                LabFeiZaoShui.chemContainer.AddYP("Na2CO3", 1);
                LabFeiZaoShui.labRongQi.speedXiShuQD=1;

            }
            if (item.gmeObj == gmeShaoPing)
            {
                LabShaoPing = item as LabObjectChem;
                LabShaoPing.chemContainer.AddYP("H2O", 9);
            }
            if (item.gmeObj == gmeShaoBei)
            {
                LabShaoBei = item as LabObjectChem;
                LabShaoBei.chemContainer.AddYP("H2O", 7);
            }
            if (item.gmeObj == gmeShiGuanRuanShui)
            {
                LabShiGuanRuan = item as LabObjectChem;
                LabShiGuanRuan.isMenuAutoControl = true;
                LabShiGuanRuan.labMenu.iMenuState[6] = 0;
                LabShiGuanRuan.labMenu.iMenuState[5] = 0;
                LabShiGuanRuan.labMenu.iMenuState[2] = 1;
                LabShiGuanRuan.labMenu.iMenuState[7] = 0;
                LabShiGuanRuan.labMenu.iMenuState[1] = -1;
                LabShiGuanRuan.labMenu.iMenuState[0] = -1;
            }
            if (item.gmeObj == gmeShiGuanYingshui)
            {
                LabShiGuanYing = item as LabObjectChem;
                // The hard tube starts with H2O, Ks and CaCO3, and its reaction is held at speed 0
                // until Update sees it shaken with Na2CO3.
                LabShiGuanYing.chemContainer.AddYP("H2O", 1);
                LabShiGuanYing.chemContainer.AddYP("Ks", 0.2f);
                LabShiGuanYing.chemContainer.AddYP("CaCO3", 0.2f);
                LabShiGuanYing.chemContainer.fanYingSpeed = 0f;

                LabShiGuanYing.isMenuAutoControl = true;
                LabShiGuanYing.labMenu.iMenuState[6] = 0;
                LabShiGuanYing.labMenu.iMenuState[5] = 0;
                LabShiGuanYing.labMenu.iMenuState[2] = 1;
                LabShiGuanYing.labMenu.iMenuState[7] = 0;
                LabShiGuanYing.labMenu.iMenuState[1] = -1;
                LabShiGuanYing.labMenu.iMenuState[0] = -1;
            }
        }
        // The two ParticleSystem components are cached here, and Update reads their particle
        // counts every frame.
        PsYin = Lab3D.GetChildGameObjectStartsWith(gmeShiGuanYingshui, "Ps_yinliquidwater");
        PsR = PsRuan.GetComponent<ParticleSystem>();
        PsY = PsYin.GetComponent<ParticleSystem>();
    }
    private void LateUpdate()
    {
        // Both LateUpdate and Update set 101325 Pa, so any change another script makes during the
        // frame is overwritten before rendering.
        LabShaoPing.chemContainer.fPa=101325;
    }
    private void Update()
    {
        LabShaoPing.chemContainer.fPa = 101325;
        // The dropper's label turns to 270 degrees while the dropper is inverted (isQingDao) and
        // goes back to 0 otherwise.
        if (LabFeiZaoShui.labRongQi.isQingDao)
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        else
        {
            this.BiaoQian.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        // Unity's Vector3 == allows a tiny tolerance. While the tube sits at 15 degrees in the
        // beaker, its temperature is capped just below 21.
        if (gmeShiGuanRuanShui.transform.localEulerAngles == new Vector3(0, 0, 15))
        {
            if (LabShiGuanRuan.chemContainer.wendu > 21)
            {
                LabShiGuanRuan.chemContainer.wendu = 20.9f;
            }
        }
        // The button is re-enabled every frame once two seconds have passed since Awake.
        if (Time.time - _cxsyButtton > 2)
        {
            _canBeClick = true;
            GmeButtonCXSY.SetActive(true);
        }
        // localEulerAngles.z runs from 0 to 360, so it becomes a signed tilt. For example, z = 15
        // gives 15 and z = 350 gives -10, while angles between 90 and 270 leave deg at 0.
        Vector3 ruanAngles = gmeShiGuanRuanShui.transform.localEulerAngles;
        LabRongQi labRongQi = LabShiGuanRuan.labRongQi;
        labRongQi.isQingDao = false;
        labRongQi.isForceDeg = true;
        int deg = 0;
        if (ruanAngles.z >= 0 && ruanAngles.z <= 90.00001f)
        {
            deg = (int)Mathf.Round(ruanAngles.z);
        }
        if (ruanAngles.z > 270 && ruanAngles.z <= 360)
        {
            deg = (int)Mathf.Round(ruanAngles.z - 360);
        }
        // Liquid is emptied when the tilt reaches about 90 degrees or falls just past 270 (about
        // -90), which means the tube is lying on its side.
        if ((ruanAngles.z > 270 && ruanAngles.z < 271) || ruanAngles.z == 90.00001f)
        {
            LabShiGuanRuan.chemContainer.ClearLiquid();
        }
        // Because isQingDao is cleared and the angle is forced every frame, the container draws
        // its liquid from deg rather than from its own tilt handling.
        LabShiGuanRuan.intDates[0] = deg;
        labRongQi.forceDeg = deg;
        LabShiGuanRuan.labRongQi.isReDrawAll = true;
        // This runs only while the tube is on layer S9 and Lab3D.mouseState equals 1. An upright
        // tube that is not already at the slot and is within 0.05 of the beaker's centre is
        // flagged to snap in.
        if (gmeShiGuanRuanShui.layer == LayerMask.NameToLayer("S9") && Lab3D.mouseState == 1)
        {
            gmeShiGuanRuanShui.GetComponent<CapsuleCollider>().isTrigger = true;
            if (gmeShiGuanRuanShui.transform.position != Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "bijiaodianshichongduanshi").transform.position)
            {
                if (gmeShiGuanRuanShui.transform.localEulerAngles == new Vector3(0, 0, 0))
                {
                    if (Vector3.Distance(gmeShaoBei.transform.position, gmeShiGuanRuanShui.transform.position) <= 0.05f)
                    {
                        _InShaoBei = true;
                    }
                }
            }
            // A seated tube that is dragged more than 0.08 away from the beaker stands upright
            // again.
            if (gmeShiGuanRuanShui.transform.localEulerAngles == new Vector3(0, 0, 15))
            {
                if (Vector3.Distance(gmeShaoBei.transform.position, gmeShiGuanRuanShui.transform.position) > 0.08f)
                {
                    gmeShiGuanRuanShui.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }
        // The snap places the tube at the slot child, tilts it to 15 degrees and moves it to layer
        // S10, so the S9 branch above stops running for it. The flag is cleared so this happens
        // once.
        if (_InShaoBei)
        {
            gmeShiGuanRuanShui.transform.position = Lab3D.GetChildGameObjectStartsWith(gmeShaoBei, "bijiaodianshichongduanshi").transform.position;
            gmeShiGuanRuanShui.transform.localEulerAngles = new Vector3(0, 0, 15);
            gmeShiGuanRuanShui.layer = LayerMask.NameToLayer("S10");
            _InShaoBei = false;
        }
        // While the soft tube isn't being shaken, its surface marker follows Rpos and the emitter
        // points straight up only when the tilt is exactly 0.
        if (!LabShiGuanRuan.labRongQi.isZhenDang)
        {
            Rposition.transform.position = Rpos(gmeShiGuanRuanShui.transform.localEulerAngles.z);
            PsRuan.transform.position = Rposition.transform.position;
            if (gmeShiGuanRuanShui.transform.localEulerAngles.z == 0)
            {
                PsRuan.transform.localEulerAngles = new Vector3(270.0198f, 0, 0);
            }
            else
            {
                PsRuan.transform.localEulerAngles = new Vector3(285, 90, -90);
            }
        }
        if (!LabShiGuanYing.labRongQi.isZhenDang)
        {
            FixPs(gmeShiGuanYingshui, PsYin);
        }
        LabShiGuanYing.labRongQi.maxHeightQD = 0.1633338f;
        LabShiGuanRuan.labRongQi.maxHeightQD = 0.1633338f;
        // Reaching 315 (soft) or 216 (hard) particles slows that emitter to 0.1 and stops it
        // looping, and sets its flag for good. Because of else-if, the hard-tube check is skipped
        // in any frame where the soft count is 315.
        if (PsR.particleCount == 315)
        {
            _RuanCount = true;
            PsR.playbackSpeed = 0.1f;
            PsR.loop = false;
            Rs = 1;
        }
        else if (PsY.particleCount == 216)
        {
            _YinCount = true;
            PsY.playbackSpeed = 0.1f;
            PsY.loop = false;
            Ys = 1;
        }
        // After the soft emitter's cap is reached, it is kept at the liquid surface while
        // particles remain.
        if (Rs == 1)
        {
            if (PsR.particleCount < 315 && PsR.particleCount > 0)
            {
                PsRuan.transform.position = Rposition.transform.position;
            }
        }
        // While the soft tube is shaken, the last H2O and Na2CO3 entries give their moles.
        // Emission needs more than 0.16 mol water and more than 0.0006 mol Na2CO3, so 0.2 and
        // 0.001 start it but 0.2 and 0.0005 don't.
        if (LabShiGuanRuan.labRongQi.isZhenDang)
        {
            bool canFlow = false;
            float waterMol = 0f;
            float soapMol = 0f;
            for (int i = 0; i <= LabShiGuanRuan.chemContainer.yp.Count - 1; i++)//枚举
            {
                if (LabShiGuanRuan.chemContainer.yp[i].symbol == "Na2CO3")
                {
                    soapMol = LabShiGuanRuan.chemContainer.yp_mol[i];
                }
                if (LabShiGuanRuan.chemContainer.yp[i].symbol == "H2O")
                {
                    waterMol = LabShiGuanRuan.chemContainer.yp_mol[i];
                }
            }
            if (waterMol > 0.16f && soapMol > 0.0006f)
            {
                canFlow = true;
            }
            if (canFlow)
            {
                PsR.playbackSpeed = 1f;
                PsRuan.transform.position = Rposition.transform.position;
                PsR.Play();
            }
        }
        else if (!_RuanCount)
        {
            // Until the soft emitter has reached its cap, it keeps following the surface marker
            // while the tube is at rest.
            PsRuan.transform.position = Rposition.transform.position;
            PsY.playbackSpeed = 0.1f;
        }
        // For the hard tube, any Na2CO3 entry is enough, whatever its amount, to start the
        // reaction at speed 0.1 and play its emitter.
        if (LabShiGuanYing.labRongQi.isZhenDang)
        {
            bool hasSoap = false;
            for (int i = 0; i <= LabShiGuanYing.chemContainer.yp.Count - 1; i++)
            {
                if (LabShiGuanYing.chemContainer.yp[i].symbol == "Na2CO3")
                {
                    hasSoap = true;
                }
            }
            if (hasSoap)
            {
                LabShiGuanYing.chemContainer.fanYingSpeed = 0.1f;
                PsY.playbackSpeed = 1f;
                PsY.Play();
            }
        }
        else
        {
            // The reaction pauses whenever the hard tube is not being shaken.
            LabShiGuanYing.chemContainer.fanYingSpeed = 0f;
            if (!_YinCount)
            {
                FixPs(gmeShiGuanYingshui, PsYin);
                PsY.playbackSpeed = 0.1f;
            }
        }
    }
    /// <summary>
    /// Does nothing during the first two seconds; after that it reloads this scene and calls
    /// Lab3D.Init1.
    /// </summary>
    public void CXSY()
    {        
        if (_canBeClick)
        {
            SceneManager.LoadScene("chm_chu_026");
            Lab3D.Init1();
        }
    }
    /// <summary>
    /// Only sets Lab3D.isMouseCtrlButton to true; nothing in this class clears it.
    /// </summary>
    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }
    
    /// <param name="_JiaoDu">旋转角度</param>
    private Vector3 Rpos(float _JiaoDu)
    {
        float templength;//保存临时yg长度
        Vector3 lengthyg;//保存yg世界体笔记点坐标

        float tempMang;//yg盲区的高度

        float H2;
        float X1;
        // The liquid surface point is the tube's position raised by liquidHeight, minus a small
        // offset that is larger when the tube is tilted. When there is liquid, x moves by
        // tan(angle) times that height so the point follows the tilted axis. For example, at 15
        // degrees with liquidHeight 0.05 the height is 0.04915, and x moves about 0.0132 toward
        // negative x.
        templength = 0.00075141f;
        tempMang = 0.00085f;
        if (_JiaoDu != 0)
        {
            templength = tempMang;
        }
        X1 = gmeShiGuanRuanShui.transform.position.x;
        float Y1 = LabShiGuanRuan.labRongQi.liquidHeight + gmeShiGuanRuanShui.transform.position.y - templength;
        H2 = Y1 - gmeShiGuanRuanShui.transform.position.y;
        if (LabShiGuanRuan.labRongQi.liquidHeight > 0)
        {
            X1 = (gmeShiGuanRuanShui.transform.position.x - Mathf.Tan(_JiaoDu * Mathf.PI / 180) * H2);
        }
        // A tilted tube lowers the point by another 0.0011, and z is always kept from the marker's
        // current position.
        if (gmeShiGuanRuanShui.transform.localEulerAngles.z != 0)
        {
            lengthyg = new Vector3(X1, Y1 - 0.0011f, Rposition.transform.position.z);
        }
        else
        {
            lengthyg = new Vector3(X1, Y1, Rposition.transform.position.z);
        }
        return lengthyg;
    }
    /// <summary>
    /// Puts the emitter at the tube's x and z, at the tube's y plus LabShiGuanYing's liquid height,
    /// whichever tube is passed in.
    /// </summary>
    private void FixPs(GameObject gmeShiGuan,GameObject Ps)
    {
        Ps.transform.position = new Vector3(gmeShiGuan.transform.position.x,+LabShiGuanYing.labRongQi.liquidHeight + gmeShiGuan.transform.position.y,
            gmeShiGuan.transform.position.z);
    }
    /// <summary>
    /// Works only once. If the soft tube holds more than 0.01 mol H2O, it empties the tube, hides
    /// the button and sets _Num so later calls do nothing; otherwise a later click can try again.
    /// </summary>
    public void QiYeTi()
    {
        if (_Num == 0)
        {
            for (int i = 0; i < LabShiGuanRuan.chemContainer.yp.Count; i++)
            {
                if (LabShiGuanRuan.chemContainer.yp[i].symbol == "H2O")
                {
                    if (LabShiGuanRuan.chemContainer.yp_mol[i] > 0.01f)
                    {
                        LabShiGuanRuan.chemContainer.ClearLiquid();
                        _Num = 1;
                        GmeButtonQiYeTi.SetActive(false);
                    }
                }
            }
        }
    }
}
