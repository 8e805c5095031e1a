/*
 * Runs a burnable object in a Unity lab scene. Awake registers a LabObjectChem with position and
 * rotation limits and a unique "PP" name, and Start puts 0.05 mol of "W" in its chemistry
 * container and caches the child effect objects. Each Update frame shrinks the body by the
 * remaining "W", copies wendu from a parent container, switches smoke and fire, and finds which
 * container holds the fire point. It then sizes or stops the flame by that container's "O2" share.
 * OnTriggerStay and Update both set iHeatingType to 3, and the flame logic in Update only acts
 * while it stays 3.
 */
using UnityEngine;
using UnityEngine.UI;
public class PingPangQiu_047 : MonoBehaviour
{
    public LabObjectChem labObj;
    public Material MatBody;
    public GameObject gmeBodyCube;
    public GameObject gmeFire;
    GameObject gmeSmoke;
    GameObject gmeSmokePingPang;
    GameObject gmeGanGuoQian;
    // 空气中燃烧，每0.05mol，火苗大小
    float _KongQiStartSize;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Awake()
    {
        // Awake builds a new labObj, replacing any value assigned in the inspector, so every later
        // step works on this instance.
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;

        //是否可用菜单
        labObj.isMenuEnable = false;

        //菜单
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(35, 0, 0);

        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "将反应温度升至500℃";

        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;

        labObj.labMenu.iCount = 2;

        //X轴约束
        labObj.limitPXType = 2;
        // The lower Y bound sits 0.017 above desktopMin.y, while the upper bound is the desktop
        // maximum unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.017f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        //Y轴约束
        labObj.limitPYType = 2;
        //Z轴约束
        labObj.limitPZType = 2;

        //欧拉角X轴约束
        labObj.limitEXType = 1;
        //欧拉角Y轴约束
        labObj.limitEYType = 1;
        //欧拉角Z轴约束
        labObj.limitEZType = 1;

        labObj.limitMinEulerAngles = new Vector3(0f, 0f, 0f);

        //实验对象名称
        labObj.name = gameObject.name;
        // The post-increment makes both names match: if ObjNameNO is 5, the object becomes "PP5",
        // the counter becomes 6, and showName rebuilds "PP" + (6 - 1) = "PP5". The name from
        // before the rename was already kept in labObj.name.
        gameObject.name = "PP" + (Lab3D.ObjNameNO++);
        labObj.showName = "PP" + (Lab3D.ObjNameNO - 1);

        //父物体
        labObj.parentName = string.Empty;

        // The starting scale, position and angles are stored before anything in the scene moves
        // the object.
        this.labObj.scale0 = this.transform.localScale;
        this.labObj.position0 = this.transform.position;
        this.labObj.eulerAngles0 = this.transform.eulerAngles;

        //是否是游离物体
        this.labObj.isFreeObject = true;

        Lab3D.AddTCBoxA(labObj, "PingPang");

        //是否有重力、运动学、阴影
        this.labObj.isUseGravity = false;
        this.labObj.isKinematic = false;
        this.labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        // Adding the object to Lab3D.labObjs makes it visible to scene-wide loops such as the one
        // in Update.
        Lab3D.labObjs.Add(labObj);
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Start()
    {
        labObj.chemContainer.isMiFeng = true;
        // 0.050 mol is the full amount: Update divides the current mol by 0.05, so the ratio is 1
        // at start and 0 when all of it is used.
        labObj.chemContainer.AddYP("W", 0.050f);
        labObj.chemContainer.fMaxV = 1.0f;

        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex("W")] = 1;

        labObj.chemContainer.iHeatingType = 0;

        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(gameObject, "pingpang_ganguoqian");
        gmeSmoke = Lab3D.GetChildGameObjectStartsWith(gameObject, "smoke");
        gmeSmokePingPang = Lab3D.GetChildGameObjectStartsWith(gameObject, "smoke_pingpang");
        // The smoke stays off until Update finds too little oxygen for the flame.
        gmeSmoke.GetComponent<ParticleSystem>().Stop();
        // The base flame size is read only once. Every later size is computed from this value, not
        // from the current size, so sizes do not compound from frame to frame.
        _KongQiStartSize = gmeFire.GetComponent<ParticleSystem>().startSize;
    }
    float smokeTime=0;
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void Update()
    {
        float fWMol = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex("W")];

        // 并逐渐缩小
        gmeBodyCube.transform.localScale = new Vector3((fWMol / 0.05f) * 0.02f, (fWMol / 0.05f) * 0.0001f, (fWMol / 0.05f) * 0.02f);

        if (transform.parent != null)
        {
            // The raycast near the end of Update creates this parenting. The matching
            // LabObjectChem is found by comparing its gmeObj with the grandparent.
            if (transform.parent.gameObject.name == "gmeRongqi")
            {
                foreach (LabObject lalabObj in Lab3D.labObjs)
                {
                    LabObjectChem gmeRongqi1 = lalabObj as LabObjectChem;
                    if (gmeRongqi1 == null)
                        continue;

                    if (gmeRongqi1.gmeObj == transform.parent.parent.gameObject)
                        labObj.chemContainer.wendu = gmeRongqi1.chemContainer.wendu;

                    // Smoke and heating start only for wendu strictly between 100 and 180, and
                    // fire only above 180. A value of exactly 100 or 180 changes nothing.
                    if (labObj.chemContainer.wendu > 100f && labObj.chemContainer.wendu < 180f)
                    {
                        gmeSmokePingPang.SetActive(true);
                        labObj.chemContainer.iHeatingType = 3;
                        labObj.chemContainer.isAutoFanYingNeedUpdate = true;
                    }
                    else if (labObj.chemContainer.wendu > 180f)
                    {
                        // The activeInHierarchy check makes the fire switch on and the smoke stop
                        // only once.
                        if (!gmeFire.activeInHierarchy)
                        {
                            gmeFire.SetActive(true);
                            gmeSmokePingPang.GetComponent<ParticleSystem>().Stop();
                        }
                    }
                }
            }
        }
        else if (gmeSmokePingPang.activeInHierarchy)
        {
            //烟伴随2秒后起火
            smokeTime += Time.deltaTime;
            if (smokeTime >= 2)
            {
                gmeSmokePingPang.GetComponent<ParticleSystem>().Stop();
                gmeFire.SetActive(true);
                smokeTime = 0;
            }
        }

        // The old parentName is kept so that a change of container can be detected after the
        // lookup below.
        string strParentName = labObj.parentName;

        float HRStep = 0;
        LabObjectChem liquid;
        // The container is located from the fire's world position, not the object's, and HRStep
        // comes back with it.
        liquid = LabRongQi.WorldPositionInWitchRongQiByHRStep(
            labObj,
            gmeFire.transform.position,
            out HRStep
            );

        if (liquid == null)
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }
        else
        {
            labObj.parentName = liquid.name;
            labObj.chemContainer.parentLabObj = liquid;

            // In the code, a positive HRStep counts as inside the container but outside its
            // liquid. Otherwise the object is in the liquid, so the flame stops and heating ends.
            if (HRStep > 0)
            {
                labObj.chemContainer.isInParentLiquid = false;
            }
            else
            {
                labObj.chemContainer.isInParentLiquid = true;
                gmeFire.GetComponent<ParticleSystem>().Stop();
                labObj.chemContainer.iHeatingType = 0;

                for (int i = 0; i < liquid.chemContainer.yp.Count; i++)
                {
                    if (liquid.chemContainer.yp[i].wutai == "液态" && liquid.chemContainer.yp_mol[i] > 0)
                    {
                        // Each liquid species present is added at 0.01 mol per second, but only
                        // while this container has no liquid volume. At 60 fps a frame adds about
                        // 0.000167 mol.
                        if (labObj.chemContainer.all_yeti_tiji <= 0)
                        {
                            // 并加液体
                            labObj.chemContainer.AddYP(liquid.chemContainer.yp[i].symbol, 0.01f * Time.deltaTime);
                            labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(liquid.chemContainer.yp[i].symbol)] = 1;
                        }
                    }
                }
            }

            for (int i = 0; i < liquid.chemContainer.yp.Count; i++)
            {
                if (liquid.chemContainer.yp[i].wutai == "液态" && liquid.chemContainer.yp_mol[i] == 0)
                {
                    // Liquid species with zero mol get their yp_tiji set to 60.
                    liquid.chemContainer.yp_tiji[i] = 60f;
                }
            }
        }

        // The reaction refresh is flagged only on a frame where the container changes.
        if (strParentName != labObj.parentName)
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;

        float kqmol = 0;
        if (liquid == null)
        {
            // 0.21 is used in open air. Inside a container, the value is computed from that
            // container's gases.
            kqmol = 0.21f;
        }
        else
        {
            float mann = 0;
            // The oxygen share is the mol of "O2" over all gas mol in the parent container. The
            // symbol must match the one the container stores exactly, or GetYPIndex gives -1 and
            // the share stays 0.
            int iIndexManGama = liquid.chemContainer.GetYPIndex("O2");
            if (iIndexManGama != -1)
                mann = liquid.chemContainer.yp_mol[iIndexManGama];

            // A total gas amount below 1e-10 is treated as no oxygen, which avoids dividing by
            // zero.
            if (liquid.chemContainer.all_qiti_mol < 1e-10)
                kqmol = 0;
            else
                kqmol = mann / liquid.chemContainer.all_qiti_mol;
        }

        if (labObj.chemContainer.iHeatingType == 3)
        {
            if (kqmol > 0.22)
            {
                // Example: kqmol 0.5 and a full 0.05 mol of "W" give (0.05 × 0.29 + 0.1) × 1 =
                // 0.1145 times the base size.
                gmeFire.GetComponent<ParticleSystem>().startSize = (0.05f * (kqmol - 0.21f) + 0.1f) * (fWMol / 0.05f) * _KongQiStartSize;
            }
            else if (kqmol > 0.03)
            {
                // This range includes the open-air value of 0.21. The flame is the base size times
                // the remaining fraction, so half the "W" gives half the size.
                gmeFire.GetComponent<ParticleSystem>().startSize = _KongQiStartSize * (fWMol / 0.05f);
            }
            else
            {
                // At 0.03 or less, the flame goes out: smoke plays and heating stops.
                gmeSmoke.GetComponent<ParticleSystem>().Play();
                labObj.chemContainer.iHeatingType = 0;
                gmeFire.GetComponent<ParticleSystem>().Stop();
            }
        }

        // This runs after the flame logic, so once "W" is used up it overrides it and turns every
        // effect off.
        if (fWMol <= 0)
        {
            labObj.chemContainer.iHeatingType = 0;
            gmeFire.SetActive(false);
            gmeSmokePingPang.SetActive(false);
        }

        // In the lossyObject layer with mouseState 1, the object is held at least at y = 0.0421
        // and shows gmeGanGuoQian. A 3-unit downward ray checks what lies below it.
        if (gameObject.layer == LayerMask.NameToLayer("lossyObject") && Lab3D.mouseState == 1)
        {
            // 直接放置状体下
            Vector3 pos = gameObject.transform.position;
            if (pos.y < 0.0421f)
            {
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, 0.0421f, gameObject.transform.position.z);
            }

            if (!gmeGanGuoQian.activeInHierarchy)
            {
                gmeGanGuoQian.SetActive(true);
            }

            Ray ray = new Ray(gameObject.transform.position, Vector3.down);
            RaycastHit hit;
            bool isHit = Physics.Raycast(ray, out hit, 3);
            if (isHit)
            {
                // A hit on a collider whose name starts with "gmeRongqi" parents the object there
                // at local offset (-0.4, -2, 0). From the next frame, the parent branch at the top
                // of Update reads that container's wendu.
                if (hit.collider.name.StartsWith("gmeRongqi"))
                {
                    transform.parent = hit.collider.gameObject.transform;
                    gameObject.transform.localPosition = new Vector3(-0.4f, -2f, 0f);
                }
            }
        }
        else if ((gmeFire.activeInHierarchy || gmeSmokePingPang.activeInHierarchy) && transform.parent == null)
        {
            if (!gmeGanGuoQian.activeInHierarchy)
            {
                gmeGanGuoQian.SetActive(true);
            }
        }
        else
        {
            gmeGanGuoQian.SetActive(false);
        }
    }
    /// <summary>
    /// 处于燃烧容器中时加热
    /// </summary>
    /// <param name="other"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    void OnTriggerStay( Collider other)
    {
        // Unity calls this on each physics step while the colliders overlap, so heating and smoke
        // are reasserted every step. Once the fire is active, the smoke particles are stopped.
        if (other.gameObject.name.Equals("yanhuorongqi"))
        {
            labObj.chemContainer.iHeatingType = 3;

            if (!gmeSmokePingPang.activeInHierarchy)
            {
                gmeSmokePingPang.SetActive(true);
            }

            if (gmeFire.activeInHierarchy)
            {
                gmeSmokePingPang.GetComponent<ParticleSystem>().Stop();
            }

            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public void UpdateTransFormForLink()
    {
        // In the placement state, links do not move the object.
        if (gameObject.layer == LayerMask.NameToLayer("lossyObject") && Lab3D.mouseState == 1)
        {
            // 直接放置状体下
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // Any link type other than "#FreeLink" snaps the object to the linked position plus
            // its stored offset and makes the object's Rigidbody kinematic.
            if (linkedTo.linkType != "#FreeLink")
            {
                this.labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                Vector3 linkPosition = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                this.labObj.gmeObj.transform.position = (linkPosition);
                this.labObj.gmeObj.transform.position = (linkPosition);
                continue;
            }

            // A free link is applied only in the lossyObject layer or when there is exactly one
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("lossyObject") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            GameObject linkGmeObj;
            // Links whose guid has no matching object are skipped.
            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) != null)
            {
                linkGmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            }
            else
            {
                continue;
            }
            // A free link copies only the linked object's z, so x and y stay where they are.
            this.labObj.gmeObj.transform.position = (new Vector3(this.labObj.gmeObj.transform.position.x, this.labObj.gmeObj.transform.position.y, linkGmeObj.transform.position.z));
        }
    }
}
