/*
 * Simulates a towel in a 3D chemistry lab scene. Awake registers it with Lab3D as a LabObject with
 * one link point and desktop position limits, and Update does the per-frame work. Its temperature,
 * maoJinWenDu, is held relative to Lab3D.standardT. It rises or falls while the towel stays in
 * named trigger volumes, and otherwise drifts back to the environment value. When the towel has
 * more than one link and one of them is named "BaoGuoGeZi", it switches to the wrapped mesh and
 * passes heat into that object's chem container. Each frame then refreshes link positions, follows
 * linked objects and applies the Lab3D position and velocity fixes.
 */
using UnityEngine;
using DG.Tweening;

public class chm_zenvano_035_MaoJin : MonoBehaviour
{
    GameObject gmeObjMain;
    LabObject labObj = null;
    /// <summary>
    /// While true, the drift in Update is skipped, so the trigger heating or cooling is not pulled
    /// back toward the environment in the same frame.
    /// </summary>
    bool isZhanShui = false;
    /// <summary>
    /// The value 20 is the threshold for both the particle effect and the white tint in Update.
    /// </summary>
    public float maoJinWenDu;
    GameObject pingPuMaoJin = null;
    GameObject baoGuoMaoJin = null;
    Material pingPuMaterial = null;
    Material baoGuoMaterial = null;
    /// <summary>
    /// Set by Update from the link count just before ChangeWenDu runs, and used there to choose
    /// heating or cooling.
    /// </summary>
    bool isHeart = false;
    ParticleSystem heartPs;

    void Awake()
    {
        Lab3D.LinkToProperty linkToProperty;
        gmeObjMain = gameObject;
        heartPs = Lab3D.GetChildGameObjectByName(gmeObjMain, "fencengTexiao").GetComponent<ParticleSystem>();

        labObj = new LabObject();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;

        // Flat and wrapped looks of the towel; Update keeps one active and the other hidden,
        // depending on the links.
        pingPuMaoJin = Lab3D.GetChildGameObjectByName(gmeObjMain, "PingPuMaoJin");
        baoGuoMaoJin = Lab3D.GetChildGameObjectByName(gmeObjMain, "BaoGuoMaoJin");
        pingPuMaterial = pingPuMaoJin.GetComponent<MeshRenderer>().material;
        baoGuoMaterial = baoGuoMaoJin.GetComponent<MeshRenderer>().material;

        labObj.parentName = string.Empty;
        labObj.type = "MaoJin";

        labObj.position0 = transform.position;
        labObj.scale0 = transform.localScale;
        labObj.eulerAngles0 = transform.eulerAngles;
        // 水槽环境温度 - 标况温度
        maoJinWenDu = Lab3D.environmentT - Lab3D.standardT;
        // Link point registered under "MaoJin"; its position is overwritten with the towel's world
        // position on every frame by UpdateLinkToPropertys.
        linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkNameSW = "MaoJin";
        linkToProperty.linkType = "Ling-Open";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.rangeMin.y = -0.08f;
        linkToProperty._rangeMin.y = -0.1f;
        linkToProperty.rangeMin.x = 0.08f;
        linkToProperty._rangeMin.x = -0.1f;
        linkToProperty.rangeMin.z = 0.0f;
        linkToProperty._rangeMax.x = 0.1f;
        linkToProperty._rangeMax.y = 0.1f;
        linkToProperty.xRevType = 1;
        linkToProperty.yRevType = 1;
        linkToProperty.zRevType = 1;
        labObj.linkToPropertys.Add(linkToProperty);

        Lab3D.AddTCBoxA(labObj, "MaoJin");

        labObj.isSeparateXZ = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isCastShadows = true;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        //最小最大位置
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.1f, Lab3D.labScene.desktopMin.y + 0.01f, Lab3D.labScene.desktopMin.z + 0.08f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.1f, Lab3D.labScene.desktopMax.y + 0.01f, Lab3D.labScene.desktopMax.z - 0.08f);

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        // Added to the shared list only after every field above has been set.
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int i;
        if (heartPs != null)
        {
            // Strictly above 20, so a towel at exactly 20 stops the effect.
            if (maoJinWenDu > 20f)
            {
                if (!heartPs.isPlaying)
                {
                    heartPs.Play();
                }
            }
            else if (heartPs.isPlaying)
            {
                heartPs.Stop();
            }
        }

        // A single link does not count as wrapped; the flat mesh is restored as soon as the count
        // drops back to one or zero.
        if (labObj.linkedTos.Count > 1)
        {
            isHeart = true;
            for (i = 0; i < labObj.linkedTos.Count; i++)
            {
                if (labObj.linkedTos[i].linkNameSW == "BaoGuoGeZi")
                {
                    // The cast yields null for a non-chem object, and ChangeWenDu then returns
                    // without effect.
                    LabObjectChem lbObjCh = Lab3D.FindLabObjectByGuid(labObj.linkedTos[i].guid) as LabObjectChem;
                    ChangeWenDu(lbObjCh);
                    pingPuMaoJin.SetActive(false);
                    baoGuoMaoJin.SetActive(true);
                }
            }
        }
        else if (labObj.linkedTos.Count <= 1)
        {
            baoGuoMaoJin.SetActive(false);
            pingPuMaoJin.SetActive(true);
            isHeart = false;
        }

        // Passive drift only runs while isZhanShui is false; trigger contact sets it true and it
        // is cleared on leaving "MaoJinGeZi", "ZhanShui" or an object whose name starts with "BaoGuoGeZi_".
        if (!isZhanShui)
        {
            // The left side is the gap from the environment. For example, with environmentT −
            // standardT = 5 and maoJinWenDu = 7, the gap is 2, and it closes at 0.05 per second.
            // It takes about 38 s to reach the ±0.1 band and snap to 5.
            if (maoJinWenDu + Lab3D.standardT - Lab3D.environmentT > 0.1f)
            {
                maoJinWenDu -= 0.05f * Time.deltaTime;
            }
            else if (maoJinWenDu + Lab3D.standardT - Lab3D.environmentT < -0.1f)
            {
                maoJinWenDu += 0.05f * Time.deltaTime;
            }
            else
            {
                maoJinWenDu = Lab3D.environmentT - Lab3D.standardT;
            }
        }

        if (pingPuMaterial != null)
        {
            // Exact equality, so only a value of exactly 20 gives white; any other value shows
            // grey.
            if (maoJinWenDu == 20f)
            {
                pingPuMaterial.color = Color.white;
            }
            else
            {
                pingPuMaterial.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            }
        }
        if (baoGuoMaterial != null)
        {
            if (maoJinWenDu == 20f)
            {
                baoGuoMaterial.color = Color.white;
            }
            else
            {
                baoGuoMaterial.color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
            }
        }

        // Link positions are refreshed before Lab3D.UpdateLinkTos reads them.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        //更新Rigidbody
        Lab3D.FixVelocity(labObj);

        // Run again after the towel may have moved and been fixed, so the link point matches this
        // frame's final position.
        UpdateLinkByPropertys();

        UpdateLinkToPropertys();
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.name == "MaoJinGeZi")
        {
            isZhanShui = true;
            // The check comes before the step, so the value can end slightly above 30, by up to
            // one frame's 2 * deltaTime.
            if (maoJinWenDu < 30)
            {
                maoJinWenDu += 2 * Time.deltaTime;
            }
        }
        else if (other.gameObject.name == "ZhanShui")
        {
            isZhanShui = true;
            // Cools at 2 per second toward a floor of 10, which can likewise be undershot by one
            // step.
            if (maoJinWenDu > 10)
            {
                maoJinWenDu -= 2 * Time.deltaTime;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith("BaoGuoGeZi_") || other.gameObject.name == "MaoJinGeZi" || other.gameObject.name == "ZhanShui")
        {
            isZhanShui = false;
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Keeps every link point on the towel's current world position.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // No snapping while the object is on the UnSnapObject layer and Lab3D.mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("UnSnapObject") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "ActiveObject")
            {
                Vector3 vector3;
                // For any non-active link, the towel jumps to the linked point plus the stored
                // offset; a later link in the list overrides an earlier one.
                labObj.gmeObj.transform.position = vector3 = linkedTo.linkByProperty.position +
                                                             linkedTo.relativePosition;
                continue;
            }

            // Active-object alignment applies only on the UnSnapObject layer or with exactly one
            // link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("UnSnapObject") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject obj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
            // Only z is copied from the linked object, while x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                                                           labObj.gmeObj.transform.position.y,
                                                           obj.transform.position.z);
        }
    }

    void ChangeWenDu(LabObjectChem labObjectChem)
    {
        if (labObjectChem == null) { return; }
        float shiJian;
        float tli;
        //方法一， 时间
        shiJian = labObjectChem.mass / 4.0f * 1000f;
        if (shiJian <= 0)
        {
            Debug.LogError("Invalid mass: " + labObjectChem.name);
            shiJian = 0.1f;
        }
        // The heat divisor grows with both the container's all_zhi_liang and the mass term, so
        // larger loads change temperature more slowly.
        tli = labObjectChem.chemContainer.all_zhi_liang + shiJian;

        if (isHeart)
        {
            // Rises by maoJinWenDu / tli per second and is capped at the towel's temperature. For
            // example, with 25 / 100 it gains 0.25 per second until it reaches 25.
            labObjectChem.chemContainer.wendu += maoJinWenDu / tli * Time.deltaTime;
            if (labObjectChem.chemContainer.wendu > maoJinWenDu)
            {
                labObjectChem.chemContainer.wendu = maoJinWenDu;
            }
            labObjectChem.chemContainer.wenduK = labObjectChem.chemContainer.wendu + Lab3D.standardT;
        }
        else
        {
            // Cooling rate is scaled by (wenduK − environmentT + 50) * 0.002, so hotter contents
            // cool faster, and wendu is floored at the environment's relative temperature.
            labObjectChem.chemContainer.wendu -= maoJinWenDu / tli * Time.deltaTime * (labObjectChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.002f;
            if (labObjectChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
            {
                labObjectChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
            }
            labObjectChem.chemContainer.wenduK = labObjectChem.chemContainer.wendu + Lab3D.standardT;
        }
    }
}
