/*
 * Runs a Unity lab scene in which a heated vessel drips and steams particles into the ShaoBei
 * object, with a match animation that lights the fire. Awake collects child objects, registers a
 * LabObject with a two-slot menu in Lab3D.labObjs, and sizes the particle buffer. The trigger
 * callbacks set _InShaoBei when a collider named like ShaoBei is present while the fire is
 * showing. Update then pulls droplet particles toward Z each frame and switches on four vapour
 * systems 7 s later. Update also steps the match through states 0→1→2; a linkedBys count of one
 * resets it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_QinQi : MonoBehaviour
{
    public GameObject ShaoBei;

    private GameObject ShuiDi;
    private ParticleSystem PsShuiDi;
    private GameObject gmePs;
    private bool _InShaoBei = false;

    /// <summary>
    /// Shared scratch buffer for GetParticles/SetParticles, used by Update, the triggers and
    /// OnJishu; its length fixes how many particles are read.
    /// </summary>
    private ParticleSystem.Particle[] arrPar;
    /// <summary>
    /// One Time.time entry per frame while outside the beaker, cleared on exit, so its first and
    /// last entries measure how long that phase has run.
    /// </summary>
    private List<float> _time = new List<float>();
    private int arrCount = 0;

    public float speed;
    public float Z = 0.05f;

    public LabObject labObj;
    public int iDianRanState = 0;//0无 1煮茶
    public GameObject gmeHuoChai;
    public GameObject gmeFire;
    private GameObject PsShaoBeiBi;
    /// <summary>
    /// Four vapour systems under PsShaoBeiBi, always set to the same playback speed.
    /// </summary>
    private GameObject[] _PsShuiWu = new GameObject[4];
    private float _CurrentTime = 0f;

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Awake()
    {
        #region 寻找子物体
        PsShaoBeiBi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "ps_shaobeibi");
        gmeFire = Lab3D.GetChildGameObjectStartsWith(gameObject, "ps_houhuo");
        gmePs = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "ps_shaobei");
        gmeHuoChai = transform.Find("huochai").gameObject;
        PsShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "ps_shaobei").GetComponent<ParticleSystem>();
        // Sized once from maxParticles, so GetParticles can return up to that many particles and
        // no more.
        arrPar = new ParticleSystem.Particle[PsShuiDi.maxParticles];
        #endregion

        #region 基础属性
        labObj = new LabObject();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.isMenuEnable = true;
        #endregion

        #region 菜单属性
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35f, 0f, 0f);
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "打开";
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        #endregion

        // Registered before the vapour setup below, so the menu entry exists even if that setup
        // fails.
        Lab3D.labObjs.Add(labObj);

        // Vapour stays hidden until Update has counted 7 s of dripping.
        PsShaoBeiBi.SetActive(false);
        _PsShuiWu[0] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "ps_shuiwu1");
        _PsShuiWu[1] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "ps_shuiwu2");
        _PsShuiWu[2] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "ps_shuiwu3");
        _PsShuiWu[3] = Lab3D.GetChildGameObjectStartsWith(PsShaoBeiBi, "ps_shuiwu4");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Looked up in Start, not Awake, but still before any trigger callback can call SetActive
        // on it.
        ShuiDi = Lab3D.GetChildGameObjectStartsWith(ShaoBei, "ps_xiajiangshaobeibi");
        PsShuiDi.playbackSpeed = 0.007f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        #region 降水
        if (_InShaoBei)
        {
            // _CurrentTime is latched in OnTriggerStay; with _CurrentTime = 3, vapour appears once
            // Time.time passes 10.
            if (Time.time - _CurrentTime > 7f)
            {
                PsShaoBeiBi.SetActive(true);
                float shuiWuCount = _PsShuiWu[0].GetComponent<ParticleSystem>().particleCount;
                // Speed is chosen from the first system's count only: under 980 particles all four
                // run at 0.3, otherwise all drop to 0.05.
                if (shuiWuCount < 980f)
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.3f;
                }
                else
                {
                    _PsShuiWu[0].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[1].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[2].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                    _PsShuiWu[3].GetComponent<ParticleSystem>().playbackSpeed = 0.05f;
                }
            }

            PsShuiDi.playbackSpeed = 0.007f;
            speed = 0.00003f;
            // arrCount can be below the buffer length, and only that many entries are edited and
            // written back.
            arrCount = PsShuiDi.GetParticles(arrPar);

            for (int i = 0; i < arrCount; i++)
            {
                // Particles past z 0.05 are moved far off to (0,0,-10000) before the pull below.
                if (arrPar[i].position.z > 0.05f)
                {
                    arrPar[i].position = new Vector3(0f, 0f, -10000f);
                }
                Vector3 posnew = arrPar[i].position;
                Vector3 vect = new Vector3(posnew.x, posnew.y, Z);
                // With speed 0.00003, a particle at z 0 and Z 0.05 moves 0.0000015 toward Z per
                // frame.
                arrPar[i].position = Vector3.Lerp(arrPar[i].position, vect, speed);
            }

            PsShuiDi.SetParticles(arrPar, arrCount);
            // After 100 live droplets, emission slows to 0.001 for the rest of this frame.
            if (PsShuiDi.particleCount >= 100)
            {
                PsShuiDi.playbackSpeed = 0.001f;
            }
        }
        else
        {
            // Adding before reading keeps _time non-empty, so the index 0 lookup below is valid.
            _time.Add(Time.time);
            PsShuiDi.playbackSpeed = 0f;
            speed = 0.00007f;

            // Remaining particles are only moved after 10 s outside the beaker, measured from the
            // first stored frame.
            if (_time[_time.Count - 1] - _time[0] > 10f)
            {
                arrCount = PsShuiDi.GetParticles(arrPar);

                for (int i = 0; i < arrCount; i++)
                {
                    // Only even indices move: z up to 0.025 for all of them, up to 0.035 for
                    // multiples of 6, and above that for multiples of 12.
                    if (i % 2 != 0)
                        continue;
                    Vector3 pos = arrPar[i].position;
                    if (pos.z <= 0.025f)
                    {
                        if (pos.z > 0.05f)
                        {
                            arrPar[i].position = new Vector3(0f, 0f, -10000f);
                        }
                        Vector3 posnew = arrPar[i].position;
                        Vector3 vect = new Vector3(posnew.x, posnew.y, Z);
                        arrPar[i].position = Vector3.Lerp(arrPar[i].position, vect, speed);
                    }
                    else if (i % 3 == 0)
                    {
                        // Reached only by indices divisible by 6 whose z exceeds 0.025.
                        if (pos.z <= 0.035f)
                        {
                            if (pos.z > 0.05f)
                            {
                                arrPar[i].position = new Vector3(0f, 0f, -10000f);
                            }
                            Vector3 posnew = arrPar[i].position;
                            Vector3 vect = new Vector3(posnew.x, posnew.y, Z);
                            arrPar[i].position = Vector3.Lerp(arrPar[i].position, vect, speed);
                        }
                        else if (i % 4 == 0)
                        {
                            // Reached by multiples of 12 above 0.035; this branch sends z over
                            // 0.05 to +10000, not -10000.
                            if (pos.z > 0.05f)
                            {
                                arrPar[i].position = new Vector3(0f, 0f, 10000f);
                            }
                            Vector3 posnew = arrPar[i].position;
                            Vector3 vect = new Vector3(posnew.x, posnew.y, Z);
                            arrPar[i].position = Vector3.Lerp(arrPar[i].position, vect, speed);
                        }
                    }
                }

                PsShuiDi.SetParticles(arrPar, arrCount);
            }
        }
        #endregion

        #region 煮茶
        // Fixed world offset from this object, used as the match's travel end point.
        Vector3 target = gameObject.transform.position + new Vector3(0.07f, 0.045f, 0f);
        if (labObj.isDianRaning)
        {
            // A linkedBys count of one cancels lighting before the match is shown.
            if (labObj.linkedBys.Count == 1)
            {
                labObj.isDianRaning = false;
                iDianRanState = 0;
            }
            else
            {
                if (iDianRanState == 0)
                {
                    gmeHuoChai.transform.localPosition = new Vector3(-0.04440002f, -0.1323f, 0f);
                    gmeHuoChai.SetActive(true);
                    // Tween of 1 s; the arrival check below ends it.
                    iTween.MoveTo(gmeHuoChai, target, 1f);
                    iDianRanState = 1;
                }

                // Arrival within 0.001 units counts as lit: the match is hidden and reset, and the
                // fire is shown and played if not already playing.
                if (iDianRanState == 1 && Vector3.Distance(gmeHuoChai.transform.position, target) < 0.001f)
                {
                    labObj.isDianRaning = false;
                    gmeHuoChai.SetActive(false);
                    gmeFire.SetActive(true);
                    if (!gmeFire.GetComponent<ParticleSystem>().isPlaying)
                    {
                        gmeFire.GetComponent<ParticleSystem>().Play();
                    }
                    iDianRanState = 2;
                    iTween.Stop(gmeHuoChai);
                    gmeHuoChai.transform.localPosition = new Vector3(-0.04440002f, -0.1323f, 0f);
                }
            }
        }
        else if (iDianRanState == 2)
        {
            // In state 2 this is re-applied every frame, so other code that hides the fire or
            // shows the match is undone.
            if (gmeHuoChai.activeSelf)
            {
                gmeHuoChai.SetActive(false);
            }
            if (!gmeFire.activeSelf)
            {
                gmeFire.SetActive(true);
            }
        }
        #endregion

        #region 菜单状态
        // Menu slot 0 reads 2 while lighting or lit, and 1 otherwise.
        if (iDianRanState == 1 || iDianRanState == 2)
        {
            labObj.labMenu.iMenuState[0] = 2;
        }
        else
        {
            labObj.labMenu.iMenuState[0] = 1;
        }

        // Runs after the lighting block, so a linkedBys count of one turns the fire off in the
        // same frame that state 2 turned it on.
        if (labObj.linkedBys.Count == 1)
        {
            iDianRanState = 0;
            gmeFire.SetActive(false);
        }
        #endregion
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerEnter(Collider other)
    {
        #region 滴落
        if (other.name == ShaoBei.name)
        {
            // Dripping begins on entry only if the fire is already showing; otherwise
            // OnTriggerStay can begin it later.
            if (gmeFire.activeSelf)
            {
                _InShaoBei = true;
                ShuiDi.SetActive(true);
                PsShuiDi.Play();
            }
        }
        #endregion

        // Counts particles above z 0.06 on every trigger entry, whatever collider entered.
        int arrCount = PsShuiDi.GetParticles(arrPar);
        int nub = 0;

        for (int j = 0; j < arrCount; j++)
        {
            Vector3 pos = arrPar[j].position;
            if (pos.z <= 0.06f)
                continue;
            nub = nub + 1;
        }

        // With 100 or more such particles, gmePs is deactivated and reactivated in the same call.
        if (nub >= 100)
        {
            gmePs.SetActive(false);
            gmePs.SetActive(true);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerExit(Collider other)
    {
        #region 滴落
        if (other.name != ShaoBei.name)
            return;
        #endregion

        // With no fire, the exit leaves _InShaoBei and _time unchanged.
        if (!gmeFire.activeSelf)
            return;
        _InShaoBei = false;
        _time.Clear();
        // Update's else branch sets playback to 0 on the next frame anyway.
        PsShuiDi.playbackSpeed = 0.001f;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnTriggerStay(Collider other)
    {
        #region 滴落
        if (other.name != ShaoBei.name)
            return;

        // While i is still 0, _CurrentTime follows each stay frame, so it holds the frame on which
        // dripping began.
        if (i == 0)
        {
            _CurrentTime = Time.time;
        }

        if (!gmeFire.activeSelf)
            return;
        // Setting i to 2 makes this start run once per component lifetime; i is never reset.
        if (i != 0)
            return;
        i = 2;

        _InShaoBei = true;
        ShuiDi.SetActive(true);
        PsShuiDi.Play();
        #endregion
    }

    /// <summary>
    /// Gate for OnTriggerStay: 0 until dripping first starts, then 2.
    /// </summary>
    int i = 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnJishu()
    {
        #region 倒水计数
        // Uses the same z > 0.06 test as OnTriggerEnter, counted into the local nub.
        int arrCount = PsShuiDi.GetParticles(arrPar);
        int nub = 0;

        for (int i = 0; i < arrCount; i++)
        {
            Vector3 pos = arrPar[i].position;
            if (pos.z <= 0.06f)
                continue;
            nub = nub + 1;
        }
        #endregion
    }
}
