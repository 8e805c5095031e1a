/*
 * Animates a lab sample and its reactions from where it sits and how hot its container is. Awake
 * caches named child effects and detaches the mist particle system. Start finds the dish lab
 * object and hides its product model. Each frame, Update looks up the containing vessel and, on a
 * qualifying frame, picks one of four temperature-driven reactions, each run by a coroutine.
 * LateUpdate, which reads labParent and fwater set earlier in the same frame by Update, handles
 * the in-liquid reaction. OnTriggerStay runs a timed step sequence inside the collider named
 * "WS-zs" when no temperature reaction was chosen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class chm_zenvano_037_K : MonoBehaviour
{
    /// <summary>
    /// Filled in Start from the matching lab object; Update and OnTriggerStay compare
    /// transform.parent against this object's transform.
    /// </summary>
    private GameObject gmeZhengFaMin;
    private LabObjectChem labZhengFaMin;
    /// <summary>
    /// Dish temperature, read once when the reaction type is chosen.
    /// </summary>
    private float startWenDu;
    /// <summary>
    /// One-shot request: set when a type is chosen, then cleared by Update before dispatch, so each
    /// reaction method runs only once.
    /// </summary>
    private bool startFanYin;
    /// <summary>
    /// Stays 0 until a temperature band picks 2 to 5; OnTriggerStay's timed sequence only proceeds
    /// while this is below 2.
    /// </summary>
    private int fanYinType;
    private float timeInZhengFaMin;
    /// <summary>
    /// Seconds spent inside the "WS-zs" trigger with isCaShi set; the windows in OnTriggerStay are
    /// measured against it.
    /// </summary>
    private float timeInFire;
    /// <summary>
    /// Reset to zero each time a drift tween starts in LateUpdate.
    /// </summary>
    private float timeInWater;
    private ParticleSystem psRed;
    private ParticleSystem psQiPao;
    private bool isFirst;
    /// <summary>
    /// Step counter for the timed sequence, moving from 0 to 4; each time window acts only at the
    /// matching step, so a step fires once even though OnTriggerStay runs every physics step.
    /// </summary>
    private int changState;
    private LabObjectChem labParent;
    private bool isInZhengFaMin;
    /// <summary>
    /// Out value from the container lookup in Update; a negative value starts the in-liquid branch
    /// of LateUpdate.
    /// </summary>
    private float fwater;
    private AudioSource audioSource;
    private bool canMove;
    /// <summary>
    /// Horizontal radius kept around the parent; recomputed on each in-liquid frame and otherwise
    /// holds its last value.
    /// </summary>
    private float limitR;
    private ParticleSystem fireInWater;
    private ParticleSystem psShuiWu;
    private GameObject cube;
    private Material cubeMaterial;
    private GameObject chanWu;
    private GameObject chanWuShape;
    private ParticleSystem[] psHongRes;
    private ParticleSystem smoke;
    private Light fireLight;
    private ParticleSystem fireType1;
    private ParticleSystem fireType4;
    private ParticleSystem fireType5;
    /// <summary>
    /// Shrinking uses startScale / 2.5 per second, so starting from x = 1 the scale falls to the
    /// 0.01 cutoff after about 2.48 s of shrinking.
    /// </summary>
    private Vector3 startScale;

    public string gmeObj_Name;

    [HideInInspector]
    public bool isCaShi;
    private void Awake()
    {
        // Children are looked up by name, so renaming any of them in the prefab breaks these
        // lookups.
        cube = Lab3D.GetChildGameObjectByName(base.gameObject, "cube");
        fireLight = Lab3D.GetChildGameObjectByName(base.gameObject, "fireLight").GetComponent<Light>();
        psQiPao = Lab3D.GetChildGameObjectByName(base.gameObject, "psQiPao").GetComponent<ParticleSystem>();
        psRed = Lab3D.GetChildGameObjectByName(base.gameObject, "psRed").GetComponent<ParticleSystem>();
        psShuiWu = Lab3D.GetChildGameObjectByName(base.gameObject, "psShuiWu").GetComponent<ParticleSystem>();
        smoke = Lab3D.GetChildGameObjectByName(base.gameObject, "psSmoke").GetComponent<ParticleSystem>();
        fireType1 = Lab3D.GetChildGameObjectByName(base.gameObject, "fire-1").GetComponent<ParticleSystem>();
        fireInWater = Lab3D.GetChildGameObjectByName(base.gameObject,"firePosWater").GetComponent<ParticleSystem>();
        fireType4 = Lab3D.GetChildGameObjectByName(base.gameObject, "fire-2").GetComponent<ParticleSystem>();
        fireType5 = Lab3D.GetChildGameObjectByName(base.gameObject, "fire-3").GetComponent<ParticleSystem>();
        // Reading .material gives this renderer its own material instance, so later changes do not
        // reach other objects that share it.
        cubeMaterial = cube.GetComponent<MeshRenderer>().material;
        fireLight.enabled = false;
        startScale = this.transform.localScale;
        // Renaming at wake lets code that finds objects by name see the inspector-set name.
        gameObject.name = gmeObj_Name;
        // Detached so the mist neither moves nor scales with this object and keeps existing when
        // it is deactivated; LateUpdate copies this object's position onto it while it plays.
        psShuiWu.transform.SetParent(null);
    }

    // Use this for initialization
    void Start()
    {
        // The loop does not break, so if several names match the prefix, the last match wins.
        for (int i = 0; i < Lab3D.labObjs.Count; i++)
        {
            if (Lab3D.labObjs[i].name.StartsWith("chm_zenvano_037_ZhengFaMin"))
            {
                labZhengFaMin = (Lab3D.labObjs[i] as LabObjectChem);
                gmeZhengFaMin = labZhengFaMin.gmeObj;
                chanWu = Lab3D.GetChildGameObjectByName(gmeZhengFaMin, "chanWu");
                chanWuShape = Lab3D.GetChildGameObjectByName(chanWu, "DaLiShi");
                // The product starts at zero scale; reactions activate it and tween it to
                // 0.02666667 × 0.001 × 0.02666667.
                chanWu.transform.localScale = new Vector3(0, 0, 0);
                // Collected before SetActive(false): GetComponentsInChildren without
                // includeInactive skips inactive children, so doing it after would find none.
                psHongRes = chanWu.GetComponentsInChildren<ParticleSystem>();
                chanWu.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (smoke.isPlaying)
        {
            LabRongQi.PSXiuZheng_RS_Smoke(smoke);
        }
        // The in-liquid branch needs the containing vessel to hold the named substance and isCaShi
        // to be set.
        if (labParent != null && labParent.chemContainer.GetYPIndex("YP_PLACEHOLDER_1") != -1 && isCaShi)
        {
            timeInWater += Time.deltaTime;
            if (fwater < 0)
            {
                // Reparents under the vessel and tells a holding NieZi component that it no longer
                // holds this object.
                if (transform.parent != labParent.gmeObj.transform)
                {
                    chm_zenvano_037_NieZi nieZi = transform.parent != null ? transform.parent.GetComponent<chm_zenvano_037_NieZi>() : null;
                    if (nieZi != null)
                    {
                        nieZi.isHaveK = false;
                    }
                    transform.SetParent(labParent.gmeObj.transform);
                }
                // These steps repeat on every frame that fwater is negative, not only once.
                cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
                cube.GetComponent<DrawOctahedronSphere>().startChange = true;
                cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.001f;
                fireInWater.Play();
                if (!psShuiWu.isPlaying)
                {
                    psShuiWu.transform.position = transform.position;
                    psShuiWu.Play();
                }
                if (!psQiPao.isPlaying)
                {
                    psQiPao.Play();
                }
                // cutPlanePosition is in vessel-local space; TransformPoint converts it to world
                // space, and only its y is used, pinning the object to that height while x and z
                // are kept.
                Vector3 cutPlane = labParent.gmeObj.transform.TransformPoint(labParent.labRongQi.cutPlanePosition);
                transform.position = new Vector3(transform.position.x, cutPlane.y, transform.position.z);
                canMove = true;
            }
            if (canMove)
            {
                // A new duration is drawn every frame, so a drift starts once timeInWater passes a
                // threshold between about 0.099 and 0.199 s. Each drift moves x by −0.06 to 0.05
                // and z by −0.05 to 0.06.
                float moveTime = Random.Range(0.1f, 0.2f);
                if (timeInWater >= moveTime - 0.001f)
                {
                    timeInWater = 0;
                    iTween.MoveTo(gameObject, iTween.Hash("position", transform.position + new Vector3(Random.Range(-0.06f, 0.05f), 0, Random.Range(-0.05f, 0.06f)), "time", moveTime, "HASH_KEY_PLACEHOLDER", "HASH_VALUE_PLACEHOLDER"));
                }
                // Linear shrink scaled by deltaTime, so the rate is the same at any frame rate.
                transform.localScale -= startScale / 2.5f * Time.deltaTime;
                if (fireInWater.isPlaying)
                {
                    // The flame shrinks by 0.001 per second of drifting.
                    fireInWater.startSize -= 0.001f * Time.deltaTime;
                }
                labParent.gmeObj.layer = LayerMask.NameToLayer("LAYER_PLACEHOLDER_2");
                // Adds 5e-06 of the substance per second, scaled by deltaTime each frame.
                labParent.chemContainer.AddYP("YP_PLACEHOLDER_2", 5e-06f * Time.deltaTime);
                if (labParent.chemContainer.GetYPIndex("YP_PLACEHOLDER_3") != -1)
                {
                    psRed.Play();
                }
                else
                {
                    // Without the third substance this message is requested every frame of
                    // drifting.
                    WaringMessage._instance.ShowMessageTiShi("MESSAGE_PLACEHOLDER");
                }
            }
            // Example: with scale.x = 1, size is 0.009 and limitR becomes HRStep[2, 1] − 0.0045.
            float size = transform.localScale.x * 0.009f;
            if (transform.localScale.x <= 0.01f)
            {
                // The mist is stopped here because it is detached and would otherwise keep playing
                // after this object is hidden.
                gameObject.SetActive(false);
                psShuiWu.Stop();
            }
            limitR = labParent.labRongQi.HRStep[2, 1] - size / 2f;
        }
        // The clamp runs every frame, in liquid or not, but only once the cube has started
        // changing.
        Vector3 localPos = transform.localPosition;
        float distance = Mathf.Sqrt(localPos.x * localPos.x + localPos.z * localPos.z);
        float rad = Math3D.XYToRad(localPos.x, localPos.z);
        if (distance > limitR && cube.GetComponent<DrawOctahedronSphere>().startChange)
        {
            // The angle from Math3D.XYToRad is used with Cos and Sin to put the object back at
            // radius limitR.
            transform.localPosition = new Vector3(limitR * Mathf.Cos(rad), transform.localPosition.y, limitR * Mathf.Sin(rad));
            // Turns about a vertical axis through the parent's x and z at this object's height, at
            // 10 degrees per second, so the object slides along the limit circle.
            transform.RotateAround(new Vector3(transform.parent.position.x, transform.position.y, transform.parent.position.z), Vector3.up, 10f * Time.deltaTime);
        }
        if (psShuiWu.isPlaying)
        {
            psShuiWu.transform.position = transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before LateUpdate, so labParent and fwater are current when LateUpdate reads them.
        labParent = LabRongQi.WorldPositionInWitchRongQiByHRStep(null, transform.position, out fwater);
        if (labParent != null && labParent == labZhengFaMin)
        {
            isInZhengFaMin = true;
        }
        else
        {
            isInZhengFaMin = false;
        }
        if (transform.parent != null && transform.parent == gmeZhengFaMin.transform && isCaShi)
        {
            // The temperature is sampled only while isFirst is set. Examples: 120 gives type 2,
            // 250 gives type 3, 400 gives type 4, and 500 gives type 5. Below 100, no type is set,
            // which leaves OnTriggerStay's timed sequence free to run.
            if (isFirst)
            {
                isFirst = false;
                startWenDu = labZhengFaMin.chemContainer.wendu;
                if (startWenDu >= 100 && startWenDu < 200)
                {
                    startFanYin = true;
                    fanYinType = 2;
                }
                else if (startWenDu >= 200 && startWenDu < 350)
                {
                    startFanYin = true;
                    fanYinType = 3;
                }
                else if (startWenDu > 350 && startWenDu < 490)
                {
                    startFanYin = true;
                    fanYinType = 4;
                }
                else if (startWenDu >= 490)
                {
                    startFanYin = true;
                    fanYinType = 5;
                }
            }
            timeInZhengFaMin += Time.deltaTime;
        }
        if (startFanYin)
        {
            startFanYin = false;
            // Types 2 and 3 share the same reaction.
            switch (fanYinType)
            {
                case 2:
                case 3:
                    FanYinType3();
                    break;
                case 4:
                    FanYinType4();
                    break;
                case 5:
                    FanYinType5();
                    break;
                case 6:
                    FanYinType6();
                    break;
            }
        }
        // Once the prompt check has run, the layer is switched, so it repeats only when the object
        // is put on the first layer again.
        if (gameObject.layer == LayerMask.NameToLayer("LAYER_PLACEHOLDER_1") && Lab3D.mouseState == 1)
        {
            if (transform.parent == null || !transform.parent.name.StartsWith("PARENT_NAME_PLACEHOLDER"))
            {
                WaringMessage._instance.ShowMessageTiShi("请把炒勺举起来放到水中冷却！");
            }
            gameObject.layer = LayerMask.NameToLayer("LAYER_PLACEHOLDER_2");
        }
    }
    private void OnTriggerStay(Collider other)
    {
        // Only the collider with this exact name advances the sequence.
        if (other.name != "WS-zs")
        {
            return;
        }
        if (!isCaShi)
        {
            // Without isCaShi, this warning is requested every physics step inside the trigger.
            WaringMessage._instance.ShowWarningMesssage("请赶快将炒勺放回正发皿或锅中，否则炒勺会持续高温！", 0, 2f);
            return;
        }
        timeInFire += Time.deltaTime;
        // A pending temperature reaction takes precedence over the timed steps.
        if (startFanYin)
        {
            return;
        }
        if (transform.parent != gmeZhengFaMin.transform || fanYinType >= 2)
        {
            return;
        }
        // Example trace: timeInFire 2.5 gives step 1, 7.0 gives step 2, 9.2 gives step 3, and 10.7
        // gives step 4. Because each window needs the previous step, a missed window blocks all
        // later ones.
        if (timeInFire > 2 && timeInFire < 3)
        {
            if (changState == 0)
            {
                cube.GetComponent<DrawOctahedronSphere>().startChange = true;
                cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.1f;
                cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
                // Fades the cube's color to white over 4 s.
                iTween.ColorTo(cube, Color.white, 4);
                changState = 1;
            }
        }
        else if (timeInFire > 6.6f && timeInFire < 7.5f)
        {
            if (changState == 1)
            {
                iTween.ColorTo(cube, new Color(116 / 255f, 107 / 255f, 227 / 255f), 2.4f);
                changState = 2;
            }
        }
        else if (timeInFire > 9 && timeInFire < 9.5f)
        {
            if (changState == 2)
            {
                chanWu.SetActive(true);
                chanWuShape.GetComponent<MeshRenderer>().material.color = new Color(236 / 255f, 236 / 255f, 236 / 255f);
                // The object is lowered by 0.0045, the cube's scale, while the cube shrinks to
                // nothing.
                iTween.ScaleTo(cube, Vector3.zero, 1.5f);
                iTween.MoveTo(gameObject, gameObject.transform.position - new Vector3(0, 0.0045f, 0), 1.5f);
                iTween.ScaleTo(chanWu, new Vector3(0.02666667f, 0.0010f, 0.02666667f), 1);
                changState = 3;
            }
        }
        else if (timeInFire > 10.5f && timeInFire < 11)
        {
            if (changState == 3)
            {
                iTween.ColorTo(chanWuShape, new Color(36 / 255f, 36 / 255f, 36 / 255f), 1);
                ParticleSystem[] pss = psHongRes;
                for (int i = 0; i < pss.Length; i++)
                {
                    pss[i].Play();
                }
                smoke.Play();
                fireLight.enabled = true;
                changState = 4;
                // Ends the final step's effects after a delay.
                StartCoroutine(StopRanShao());
            }
        }
    }

    #region
    /// <summary>
    /// Stops the flame effects 5 s after step 4, then 2 s later fades the product color and shows a
    /// warning.
    /// </summary>
    IEnumerator StopRanShao()
    {
        yield return new WaitForSeconds(5);
        ParticleSystem[] pss2 = psHongRes;
        foreach (ParticleSystem ps in pss2)
        {
            ps.Stop();
        }
        smoke.Stop();
        fireLight.enabled = false;
        yield return new WaitForSeconds(2);
        iTween.ColorTo(chanWuShape, new Color(1f, 245 / 255f, 183 / 255f, 1f), 5);
        _MessageTiShi_S._instance.ShowMessage("警 告!", "有毒气体产生!");
    }
    #endregion

    #region 反应方式1（有烟雾有火焰）
    /// <summary>
    /// Starts the cube change at rate 0.01, then hands the timeline to RanShaoType3, which runs for
    /// about 5 s in total.
    /// </summary>
    void FanYinType3()
    {          
        cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.01f;
        cube.GetComponent<DrawOctahedronSphere>().startChange = true;
        cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
        StartCoroutine(RanShaoType3());
    }

    /// <summary>
    /// The sequence is 1 s, then shrink and burn; 1 s, then darken the product and start its
    /// particles; 3 s, then stop everything and hide.
    /// </summary>
    IEnumerator RanShaoType3()
    {
        yield return new WaitForSeconds(1);

        iTween.ScaleTo(cube, Vector3.zero, 1.6f);
        iTween.MoveTo(gameObject, gameObject.transform.position - new Vector3(0, 0.0045f, 0), 1.6f);
        if (!fireType1.isPlaying)
        {
            fireType1.Play();
        }
        if (!smoke.isPlaying)
        {
            smoke.Play();
        }
        fireLight.enabled = true;
        chanWu.SetActive(true);
        chanWuShape.GetComponent<MeshRenderer>().material.color = new Color(236 / 255f, 236 / 255f, 236 / 255f);
        iTween.ScaleTo(chanWu, new Vector3(0.02666667f, 0.0010f, 0.02666667f), 1);

        yield return new WaitForSeconds(1);

        iTween.ColorTo(chanWuShape, new Color(36 / 255f, 36 / 255f, 36 / 255f), 1);

        ParticleSystem[] pss1 = psHongRes;

        for (int i = 0; i < pss1.Length; i++) {
            ParticleSystem ps = pss1[i];
            ps.Play ();
        }

        yield return new WaitForSeconds (3);

        fireType1.Stop();
        smoke.Stop();
        fireLight.enabled = false;
        // Deactivating the object ends its coroutines at their next yield, but none follows, so
        // the rest of this method still runs in this frame.
        gameObject.SetActive(false);

        ParticleSystem[] pss2 = psHongRes;

        for (int j = 0; j < pss2.Length; j++) {
            ParticleSystem ps = pss2[j];
            ps.Stop ();
        }

        iTween.ColorTo (chanWuShape, new Color (1f, 245 / 255f, 183 / 255f, 1f), 5);

        _MessageTiShi_S._instance.ShowMessage ("警 告!", "有多余气体!");
    }

    #endregion

    #region 反应方式2
    /// <summary>
    /// Starts every effect immediately; RanShaoType4 ends them after 2 s.
    /// </summary>
    void FanYinType4()
    {
        cube.GetComponent<DrawOctahedronSphere>().startChange = true;
        cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.01f;
        cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
        iTween.ScaleTo(cube, Vector3.zero, 1.6f);
        iTween.MoveTo(gameObject, gameObject.transform.position - new Vector3(0, 0.0045f, 0), 1.6f);
        if (!fireType4.isPlaying)
        {
            fireType4.Play();
        }
        if (!smoke.isPlaying)
        {
            smoke.Play();
        }
        fireLight.enabled = true;
        chanWu.SetActive(true);
        iTween.ScaleTo(chanWu, new Vector3(0.02666667f, 0.0010f, 0.02666667f), 1.5f);
        StartCoroutine(RanShaoType4());
    }
    /// <summary>
    /// After 2 s, stops the flame, smoke and light, hides the object, fades the product and shows
    /// the warning.
    /// </summary>
    IEnumerator RanShaoType4()
    {
        yield return new WaitForSeconds(2);

        fireType4.Stop();
        smoke.Stop();
        fireLight.enabled = false;
        gameObject.SetActive(false);
        iTween.ColorTo(chanWuShape, new Color(1f, 245 / 255f, 183 / 255f, 1f), 5);
        _MessageTiShi_S._instance.ShowMessage("警 告!", "有多余气体!");
    }
    #endregion

    #region 反应方式3
    /// <summary>
    /// Uses the same visuals as FanYinType4, but with a recolored, short-range light and a
    /// flickering flame.
    /// </summary>
    void FanYinType5()
    {            
        fireLight.color = new Color(0.94117647F, 0.50980392F, 0.98039216F);
        fireLight.range = 0.1f;
        cube.GetComponent<DrawOctahedronSphere>().startChange = true;
        cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.01f;
        cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
        iTween.ScaleTo(cube, Vector3.zero, 1.6f);
        iTween.MoveTo(gameObject, gameObject.transform.position - new Vector3(0, 0.0045f, 0), 1.6f);
        if (!fireType5.isPlaying)
        {
            fireType5.Play();
        }
        if (!smoke.isPlaying)
        {
            smoke.Play();
        }
        fireLight.enabled = true;
        chanWu.SetActive(true);
        iTween.ScaleTo(chanWu, new Vector3(0.02666667f, 0.0010f, 0.02666667f), 1.5f);
        StartCoroutine(RanShaoType5());
    }

    /// <summary>
    /// Flickers fireType5 at 0.3 s intervals, stopping and restarting it twice, and finishes
    /// everything after 1.5 s.
    /// </summary>
    IEnumerator RanShaoType5()
    {
        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();

        yield return new WaitForSeconds(0.3f);

        fireType5.Play();

        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();

        yield return new WaitForSeconds(0.3f);

        fireType5.Play();

        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();
        smoke.Stop();
        fireLight.enabled = false;
        gameObject.SetActive(false);
        iTween.ColorTo(chanWuShape, new Color(1f, 245 / 255f, 183 / 255f, 1f), 5);
        _MessageTiShi_S._instance.ShowMessage("警 告!", "有多余气体!");
    }
    #endregion

    #region 反应方式4
    /// <summary>
    /// Same flicker as FanYinType5, but the product model is never activated or recolored.
    /// </summary>
    void FanYinType6()
    {
        fireLight.color = new Color(240 / 255f, 130 / 255f, 250 / 255f);
        fireLight.range = 0.1f;
        cube.GetComponent<DrawOctahedronSphere>().startChange = true;
        cube.GetComponent<DrawOctahedronSphere>().changeOneTime = 0.01f;
        cube.transform.localScale = new Vector3(0.0045f, 0.0045f, 0.0045f);
        iTween.ScaleTo(cube, Vector3.zero, 1.6f);
        iTween.MoveTo(gameObject, gameObject.transform.position - new Vector3(0, 0.0045f, 0), 1.6f);
        if (!fireType5.isPlaying)
        {
            fireType5.Play();
        }
        if (!smoke.isPlaying)
        {
            smoke.Play();
        }
        fireLight.enabled = true;
        StartCoroutine(RanShaoType6());
    }
    /// <summary>
    /// Same 1.5 s flicker timeline as RanShaoType5, ending without a product color fade.
    /// </summary>
    IEnumerator RanShaoType6()
    {
        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();

        yield return new WaitForSeconds(0.3f);

        fireType5.Play();

        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();

        yield return new WaitForSeconds(0.3f);

        fireType5.Play();

        yield return new WaitForSeconds(0.3f);

        fireType5.Stop();
        smoke.Stop();
        fireLight.enabled = false;
        gameObject.SetActive(false);

        _MessageTiShi_S._instance.ShowMessage("警 告!", "有多余气体!");
    }
    #endregion
}
