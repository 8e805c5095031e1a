/*
 * Registers this object with the Lab3D scene and moves a sodium object ("Na") between lab
 * containers through timed tween sequences. Each frame, Update casts a short ray downward and,
 * when the object's layer is CanTipMenu and mouseState is 0, the name prefix of the hit root
 * (PeiYangMin, LvZhi, ShiMianWang) chooses a coroutine. OnTriggerEnter with gmeGuangKouPing either
 * spawns a new Na from NaPrefab or returns the held one. The isHaveNa, isMove and putback fields
 * and the isCaShi/isQieGe flags on the held Na's chm_zenvano_040_Na component decide which branch
 * may run. Each coroutine waits as long as the tween it starts, so the moves do not overlap.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class chm_zenvano_040_NieZi : MonoBehaviour {

    public GameObject gmeGuangKouPing;
    /// <summary>
    /// Set in Start by matching gmeObj against Lab3D.labObjs and cast to LabObjectChem. It stays
    /// null if nothing matches, yet OnTriggerEnter reads it whenever gmeGuangKouPing is hit.
    /// </summary>
    LabObjectChem labGuangKouPing;


    public GameObject smallNieZi;
    public GameObject bigNieZi;
    public GameObject littleNieZi;
    public GameObject NaPrefab;
    public bool isHaveNa;
    public GameObject NaShape;
    public GameObject NaShape2;

    /// <summary>
    /// Both are found by child name in waitForNa. shapeNa is used by PutDownNaForShiMianWang, so
    /// that coroutine depends on waitForNa having run first.
    /// </summary>
    GameObject cubeNa;
    GameObject shapeNa;

    /// <summary>
    /// Set true only by Update's mouseState 1 branch while a Rigidbody is present. OnTriggerEnter
    /// requires it before spawning a Na.
    /// </summary>
    bool canGetNa = false;
    GameObject Na;
    GameObject NaParent;
    /// <summary>
    /// True while a tween sequence runs. Update then forces the layer to Default every frame, which
    /// fails the CanTipMenu checks, so no new placement starts mid-sequence.
    /// </summary>
    bool isMove = false;

    /// <summary>
    /// Once set by CaShiNa, Update lerps the material colour using timer / 5. Color.Lerp clamps t,
    /// so after 2.5 s the colour is halfway and after 5 s or more it stays at the end colour.
    /// </summary>
    bool changeColor = false;

    /// <summary>
    /// Set at the end of PutDownNaForGuangKouPing and required by the ShiMianWang branch of Update.
    /// </summary>
    public bool putback = false;

    float timer;

    /// <summary>
    /// Built in Start pointing straight down. Update refreshes only its origin.
    /// </summary>
    Ray ray;
    RaycastHit hit;

    LabObject labObj = null;

    public GameObject gmeKnife;

    public GameObject gmePeiYangMin;
    GameObject gmeNaAnima;


    [Header("搁置小纳颗粒的位置")]
    public GameObject otherNieZi;

    /// <summary>
    /// Four named children of gmePeiYangMin, looked up in Awake. PutDownNaForGuangKouPing carries
    /// them on otherNieZi and then re-parents them to gmeGuangKouPing.
    /// </summary>
    Transform[] path = new Transform[4];

    /// <summary>
    /// cube, animator and material are captured from the LvZhi target in Update and used by CaShiNa
    /// and the colour lerp.
    /// </summary>
    GameObject cube;
    Animator animator;
    Material material;





    void Awake()
    {
        // The counter is read and then incremented, so showName below uses ObjNameNO - 1 to get
        // the same number. For example, with ObjNameNO at 5 the name is NieZi5, the counter
        // becomes 6, and showName ends in 5.
        this.gameObject.name = "NieZi" + Lab3D.ObjNameNO++;

        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.prefabName = "";
        labObj.name = this.gameObject.name;
        labObj.showName = "称量瓶" + (Lab3D.ObjNameNO - 1);
        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        // The limits are inset 0.08 in x and 0.04 in z from the desktop bounds, with the minimum y
        // 0.005 above the desktop. The +2000 on max y leaves the height practically unbounded.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.005f, Lab3D.labScene.desktopMin.z + 0.04f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.08f, Lab3D.labScene.desktopMax.y + 2000, Lab3D.labScene.desktopMax.z - 0.04f);



        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);
        labObj.limitMinVelocity = Vector3.zero;

        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isMenuEnable = true;
        labObj.isCastShadows = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.iCount = 1;
        labObj.labMenu.strMenu = new string[1];
        labObj.labMenu.strMenu[0] = "百科";
        labObj.labMenu.iMenuState = new int[1];
        labObj.labMenu.iMenuState[0] = 0;


        labObj.limitEXType = 1;
        labObj.limitPXType = 2;
        labObj.limitVXType = 1;

        labObj.limitEYType = 1;
        labObj.limitPYType = 2;
        labObj.limitVYType = 1;

        labObj.limitEZType = 0;
        labObj.limitPZType = 2;
        labObj.limitVZType = 1;

        labObj.parentName = string.Empty;
        labObj.settingDialogName = string.Empty;


        // The "tailLiquid" link type is the same one that UpdateTransFormForLink treats separately
        // from other links.
        Lab3D.AddTCBoxA(labObj, "tailLiquid");

        // These lookups need gmePeiYangMin assigned and its children present with exactly these
        // names.
        gmeNaAnima = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "NaAnima");
        path[0] = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "在偏磷酸钠里面").transform;
        path[1] = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "在氢氧化铜").transform;
        path[2] = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "纯盐酸里面").transform;
        path[3] = Lab3D.GetChildGameObjectByName(gmePeiYangMin, "浓硫酸里面").transform;

        // Start searches this same list for gmeGuangKouPing. Unity runs every Awake in the scene
        // before any Start, so entries added here are visible there.
        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        foreach (LabObject a in Lab3D.labObjs)
        {
            if (a.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = a as LabObjectChem;
            }

        }

        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Runs the per-frame logic once so the Rigidbody flags, links and limits apply before the
        // first rendered frame.
        Update();

        ray = new Ray(transform.position, Vector3.down);
    }

    void Update()
    {
        if (isMove)
        {
            // Clears the ShowLine use flag only when this object is the current ShowLine.UseObj.
            if (ShowLine.UseObj == this.gameObject)
            {
                ShowLine.IsResUse = true;
            }

            this.gameObject.layer = LayerMask.NameToLayer("Default");
        }

        if (material && changeColor)
        {
            timer += Time.deltaTime;
            material.color = Color.Lerp(Color.white, new Color(0.7490196f, 0.7490196f, 0.7176471f), timer / 5f);
        }

        // The mask excludes the Na layer, so the Na held below this object does not block the
        // 0.1-unit ray.
        int mask = 1 << (LayerMask.NameToLayer("Na"));
        mask = ~mask;
        ray.origin = transform.position;

        if (Physics.Raycast(ray, out hit, 0.1f, mask))
        {
            GameObject pObj = Lab3D.GetRootGameObjectFormChild(hit.collider.gameObject, 1);

            if (this.gameObject.layer == LayerMask.NameToLayer("CanTipMenu") && Lab3D.mouseState == 0)
            {
                // This branch needs a held Na that has isCaShi set but not isQieGe. A Na without
                // isCaShi only shows the warning.
                if (pObj.name.StartsWith("PeiYangMin"))
                {
                    if (Na != null && isHaveNa && !Na.GetComponent<chm_zenvano_040_Na>().isQieGe)
                    {
                        if (Na.GetComponent<chm_zenvano_040_Na>().isCaShi)
                        {
                            isMove = true;
                            NaParent = pObj;
                            // Moves to 0.02 above the target in 1 s. The coroutine's first 1 s
                            // wait matches this tween.
                            DG.Tweening.ShortcutExtensions.DOMove(transform, new Vector3(pObj.transform.position.x, pObj.transform.position.y + 0.02f, pObj.transform.position.z), 1f);
                            StartCoroutine(PutDownNaForPeiYangMin(0.006f));
                        }
                        else
                        {
                            WaringMessage._instance.ShowMessageJinZenvano("气泵在关闭状态下无法使用搅拌纳的功能");
                        }
                    }
                }
                else if (pObj.name.StartsWith("LvZhi"))
                {
                    // The branch excludes an Na that already has isCaShi, and CaShiNa sets that
                    // flag, so it runs once per Na.
                    if (Na != null && isHaveNa && !Na.GetComponent<chm_zenvano_040_Na>().isCaShi)
                    {
                        isMove = true;
                        NaParent = pObj;
                        DG.Tweening.ShortcutExtensions.DOMove(transform, new Vector3(pObj.transform.position.x, pObj.transform.position.y + 0.02f, pObj.transform.position.z), 1f);

                        // Captures the child "Na", the Animator and the skinned material that
                        // CaShiNa and the colour lerp need.
                        cube = pObj.transform.Find("Na").gameObject;
                        animator = pObj.GetComponent<Animator>();
                        material = pObj.GetComponentInChildren<SkinnedMeshRenderer>().material;

                        StartCoroutine(CaShiNa());
                    }
                }
                else if (pObj.name.StartsWith("ShiMianWang"))
                {
                    // Also requires putback, which is set only after the PutDownNaForGuangKouPing
                    // sequence.
                    if (Na != null && isHaveNa && putback)
                    {
                        if (Na.GetComponent<chm_zenvano_040_Na>().isQieGe)
                        {
                            isMove = true;
                            NaParent = pObj;
                            DG.Tweening.ShortcutExtensions.DOMove(transform, new Vector3(pObj.transform.position.x, pObj.transform.position.y + 0.015f, pObj.transform.position.z), 1f);
                            StartCoroutine(PutDownNaForShiMianWang(0.005f));
                        }
                        else
                        {
                            WaringMessage._instance.ShowMessageJinZenvano("缺少加磁搅动装置");
                        }
                    }
                }
            }
        }

        if (this.gameObject.layer == LayerMask.NameToLayer("CanTipMenu") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                // While mouseState is 1 on CanTipMenu, the object is tilted to -90° about z. Its
                // minimum height is raised to 0.016 and physics is frozen, so it hangs still while
                // moved.
                labObj.gmeObj.transform.localEulerAngles = new Vector3(0, 0, -90);

                labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.08f, Lab3D.labScene.desktopMin.y + 0.016f, Lab3D.labScene.desktopMin.z + 0.04f);
                canGetNa = true;

                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else
        {
            // Otherwise the stored gravity and kinematic settings are restored, and only vertical
            // velocity is kept. For example, (0.3, -1, 0.2) becomes (0, -1, 0), so the object
            // falls without sliding.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
            }
        }

        // The order matters: links are refreshed, Lab3D applies them, the object snaps to its
        // links, limits clamp it, and the links are refreshed again so linked objects see the
        // clamped position.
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
        // Copies this object's world position into every link it owns.
        foreach (Lab3D.LinkToProperty a in labObj.linkToPropertys)
        {
            a.position = labObj.gmeObj.transform.position;
        }

    }

    public void UpdateTransFormForLink()
    {
        // Skipped during the mouseState 1 case so links do not override the user's movement.
        if (this.gameObject.layer == LayerMask.NameToLayer("CanTipMenu") && Lab3D.mouseState == 1)
            return;

        foreach (Lab3D.LinkedTo a in labObj.linkedTos)
        {
            GameObject gmeObj = null;

            // For any link other than tailLiquid, the object becomes kinematic and snaps to the
            // linked owner's position plus the stored offset.
            if (a.linkType != "tailLiquid")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = a.linkByProperty.position + a.relativePosition;
                continue;
            }

            // tailLiquid links apply only on the CanTipMenu layer or when exactly one link exists.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("CanTipMenu") && labObj.linkedTos.Count != 1)
                continue;

            gmeObj = Lab3D.FindLabObjectByGuid(a.guid).gmeObj;

            // Only z is aligned with the linked object; x and y are kept.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // Reacts to gmeGuangKouPing only while nothing is linked to it, and not while that object
        // is itself on the CanTipMenu layer.
        if (other.gameObject == gmeGuangKouPing && labGuangKouPing.linkedBys.Count == 0)
        {
            if (other.gameObject.layer == LayerMask.NameToLayer("CanTipMenu"))
            {
                return;
            }

            // Pickup case: nothing is held and canGetNa is set. The object jumps to the "yaoshui"
            // child and dips 0.03 over 1 s before waitForNa spawns the Na.
            if (!isHaveNa && Na == null && canGetNa)
            {
                isHaveNa = true;
                isMove = true;
                ShowLine.UseObj = null;
                transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "yaoshui").transform.position;
                DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position - new Vector3(0, 0.03f, 0), 1f);
                StartCoroutine(waitForNa());
            }
            else if (isHaveNa && Na != null && Na.GetComponent<chm_zenvano_040_Na>().isQieGe && Na.transform.parent == transform)
            {
                isMove = true;
                ShowLine.UseObj = null;
                transform.position = Lab3D.GetChildGameObjectByName(gmeGuangKouPing, "yaoshui").transform.position;
                DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position - new Vector3(0, 0.03f, 0), 1f);
                StartCoroutine(PutDownNaForGuangKouPing());
            }
        }
        else if (other.name.StartsWith("Na") && !other.name.StartsWith("NaCube") && other.transform.parent == null)
        {
            other.transform.SetParent(this.transform);
            isHaveNa = true;
            smallNieZi.SetActive(true);
            bigNieZi.SetActive(false);
            other.transform.position = this.transform.position + new Vector3(0, -0.01f, 0);
        }
        else if (other.name.StartsWith("NaCube") && other.transform.parent == null)
        {
            // Unlike the Na branch above, a NaCube is refused when something is already held.
            if (isHaveNa)
            {
                return;
            }

            other.transform.SetParent(this.transform);
            isHaveNa = true;
            littleNieZi.SetActive(true);
            bigNieZi.SetActive(false);
            other.transform.position = this.transform.position + new Vector3(0, -0.01f, 0);
        }
    }

    IEnumerator waitForNa()
    {
        yield return new WaitForSeconds(1f);

        // Spawned 0.01 below this object, matching the offset used for Na picked up by trigger.
        Na = Instantiate(NaPrefab, transform.position + new Vector3(0, -0.01f, 0), Quaternion.identity);

        NaShape.SetActive(false);

        cubeNa = Lab3D.GetChildGameObjectByName(Na, "NaTop");
        shapeNa = Lab3D.GetChildGameObjectByName(Na, "NaCube");

        Na.transform.SetParent(this.transform);

        smallNieZi.SetActive(true);
        bigNieZi.SetActive(false);

        // Gives the Na component a reference back to this object.
        Na.GetComponent<chm_zenvano_040_Na>().NieZi = this.gameObject;

        DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position + new Vector3(0, 0.07f, 0), 1f);

        // Takes 2 from the container's "NaNum". PutDownNaForGuangKouPing adds 2 back, so a full
        // pick-and-return cycle leaves it unchanged.
        labGuangKouPing.chemContainer.AddYP_By_ml("NaNum", -2f);

        // Waits 1.2 s, slightly longer than the 1 s rise, before clearing isMove.
        yield return new WaitForSeconds(1.2f);

        isMove = false;

        _MessageTiShi_S._instance.ShowMessage("注意", "纳取下");
    }

    IEnumerator PutDownNaForGuangKouPing()
    {
        yield return new WaitForSeconds(1f);

        // The Na is parked at y = 1000 and unparented, which takes it out of view without
        // destroying it.
        Na.transform.position = new Vector3(0, 1000, 0);
        Na.transform.parent = null;

        NaShape2.SetActive(true);

        // When the rise finishes, otherNieZi is placed where this object ended up, so the swap
        // below does not jump visibly.
        DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position + new Vector3(0, 0.07f, 0), 1f).OnComplete(() =>
        {
            otherNieZi.transform.position = transform.position;
        });

        labGuangKouPing.chemContainer.AddYP_By_ml("NaNum", 2f);

        isHaveNa = false;

        smallNieZi.SetActive(false);
        bigNieZi.SetActive(true);

        yield return new WaitForSeconds(1.2f);

        otherNieZi.SetActive(true);
        // This object is parked at y = 200 while otherNieZi carries the path markers. The steps
        // take 1.5 + 0.5 + 0.5 + 1 + 1 + 1 s, and each wait equals its tween's duration.
        transform.position = new Vector3(0, 200, 0);
        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, path[0].position, 1.5f);

        yield return new WaitForSeconds(1.5f);

        // Zeroing localPosition makes each marker sit exactly at otherNieZi's origin while it is
        // carried.
        path[0].SetParent(otherNieZi.transform);
        path[0].localPosition = new Vector3(0f, 0f, 0f);
        path[3].SetParent(otherNieZi.transform);
        path[3].localPosition = new Vector3(0f, 0f, 0f);
        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, path[1].position, 0.5f);

        yield return new WaitForSeconds(0.5f);

        path[1].SetParent(otherNieZi.transform);
        path[1].localPosition = new Vector3(0f, 0f, 0f);
        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, path[2].position, 0.5f);

        yield return new WaitForSeconds(0.5f);

        path[2].SetParent(otherNieZi.transform);
        path[2].localPosition = new Vector3(0f, 0f, 0f);
        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, new Vector3(gmeGuangKouPing.transform.position.x, gmeGuangKouPing.transform.position.y + 0.1f, gmeGuangKouPing.transform.position.z), 1f);

        yield return new WaitForSeconds(1f);

        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, otherNieZi.transform.position - new Vector3(0, 0.065f, 0), 1f);

        yield return new WaitForSeconds(1f);

        // Leaves all four markers under gmeGuangKouPing after the 0.065 dip, before otherNieZi
        // rises 0.09.
        for (int i = 0; i < path.Length; i++)
        {
            path[i].SetParent(gmeGuangKouPing.transform);
        }

        DG.Tweening.ShortcutExtensions.DOMove(otherNieZi.transform, otherNieZi.transform.position + new Vector3(0, 0.09f, 0), 1f);

        yield return new WaitForSeconds(1f);

        transform.position = otherNieZi.transform.position;
        otherNieZi.SetActive(false);

        isMove = false;

        // Enables the ShiMianWang branch in Update.
        putback = true;

        _MessageTiShi_S._instance.ShowMessage("注意", "纳取下");
    }

    IEnumerator PutDownNaForPeiYangMin(float yOffset)
    {
        yield return new WaitForSeconds(1f);

        // isMove is cleared here, before the animation, rather than at the end as in the other
        // coroutines.
        isMove = false;

        transform.position = new Vector3(0, 1000, 0);
        gmeKnife.transform.position = new Vector3(0, 1000, 0);
        gmeNaAnima.SetActive(true);

        // Waits for the length of the clip currently playing on layer 0 of the NaAnima Animator.
        yield return new WaitForSeconds(gmeNaAnima.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0)[0].clip.length);

        // Setting isQieGe blocks the PeiYangMin branch from running again and allows the
        // GuangKouPing return case.
        Na.GetComponent<chm_zenvano_040_Na>().isQieGe = true;
        gmeNaAnima.SetActive(false);

        for (int i = 0; i < path.Length; i++)
        {
            path[i].gameObject.SetActive(true);
        }

        // The NaCube child is detached and set at a fixed offset from the dish, while NaTop is
        // hidden.
        GameObject naCube = Lab3D.GetChildGameObjectByName(Na, "NaCube");
        naCube.transform.parent = null;

        GameObject naTop = Lab3D.GetChildGameObjectByName(Na, "NaTop");
        naTop.SetActive(false);

        transform.position = gmePeiYangMin.transform.position + new Vector3(0, 0.016f, 0);
        naCube.transform.position = gmePeiYangMin.transform.position + new Vector3(0.0105f, 0.004899999f, 0);

        _MessageTiShi_S._instance.ShowMessage("注意", "纳取下");
    }

    IEnumerator PutDownNaForShiMianWang(float yOffset)
    {
        yield return new WaitForSeconds(1f);

        // shapeNa, the NaCube found in waitForNa, is laid on the ShiMianWang target at yOffset
        // (0.005 from the caller). Its BoxCollider doubles, for example from 0.01 to 0.02 per
        // side.
        shapeNa.transform.SetParent(NaParent.transform);
        shapeNa.transform.position = new Vector3(NaParent.transform.position.x, NaParent.transform.position.y + yOffset, NaParent.transform.position.z);
        shapeNa.GetComponent<BoxCollider>().size *= 2f;

        isHaveNa = false;

        littleNieZi.SetActive(false);
        bigNieZi.SetActive(true);

        DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position + new Vector3(0, 0.03f, 0), 1f);

        yield return new WaitForSeconds(1.2f);

        isMove = false;

        _MessageTiShi_S._instance.ShowMessage("注意", "未加入纳");
    }

    IEnumerator CaShiNa()
    {
        yield return new WaitForSeconds(1f);

        // The Na is parented to the LvZhi target and parked at y = 1000 until the animation ends.
        Na.transform.SetParent(NaParent.transform);
        Na.transform.position = new Vector3(0, 1000, 0);

        if (cube != null)
        {
            cube.SetActive(true);
        }

        isHaveNa = false;

        smallNieZi.SetActive(false);
        bigNieZi.SetActive(true);

        DG.Tweening.ShortcutExtensions.DOMove(transform, transform.position + new Vector3(0, 0.05f, 0), 1f);

        yield return new WaitForSeconds(1.2f);

        isMove = false;

        // Without an Animator on the target, isCaShi is not set here, so the PeiYangMin branch
        // stays closed for this Na.
        if (animator != null)
        {
            animator.SetFloat("Vector", 1f);
            changeColor = true;

            yield return new WaitForSeconds(2.2f);

            // After the 2.2 s animation, the Na becomes isCaShi and takes the cube's place, and
            // the cube is hidden.
            Na.GetComponent<chm_zenvano_040_Na>().isCaShi = true;
            Na.transform.position = cube.transform.position;
            cube.SetActive(false);
        }

        _MessageTiShi_S._instance.ShowMessage("提示", "请按住比重瓶目标物进行加入");
    }
}
