/*
 * Drives a rod-shaped lab object in the Lab3D scene. Awake builds and registers its LabObjectChem
 * record with its menu, position limits and initial transform. Start reapplies that transform and
 * the container settings, then runs one Update. Each frame, Update treats layer "Tran" together
 * with Lab3D.mouseState 1 as "being dragged", flags stirring, recomputes liquid volume, poses
 * child parts by the isYinLiu and isZhengFa flags, and then syncs links and limits. Trigger
 * callbacks set those flags and snap or clamp the rod against colliders named XX, ZhuangZhi5, DiSi
 * and Boli.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using DG.Tweening;
using System;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using static Lab3D;

public class _BoLiBangC_S : MonoBehaviour
{
    /// <summary>
    /// Copied into the rod's position every frame while isYinLiu holds.
    /// </summary>
    Vector3 yinLiuPos;
    LabObjectChem labObj;
    GameObject gmeBody;
    GameObject gmeQDBottom;
    public GameObject gmeLiuShui;
    GameObject gmeGuiTiPs;
    float oldMouseX;
    float oldMouseY;
    /// <summary>
    /// Set false when a collider named "dizuo" is left; selects the first pose branch in Update.
    /// </summary>
    bool isYinLiu;
    /// <summary>
    /// Held true while inside a ZhuangZhi5 trigger and cleared on exit; selects the second pose
    /// branch.
    /// </summary>
    bool isZhengFa;
    Transform traLvZhiMain;
    ParticleSystem psGuiTi;
    public LabObjectChem labFromChem;
    public GameObject gLvZhiBody;
    /// <summary>
    /// Stays true until the first frame the rod is dragged, and until then Update leaves the body
    /// pose alone.
    /// </summary>
    bool isFirstMove;
    #region 生命周期函数
    void Awake()
    {
        labObj = new LabObjectChem();
        base.gameObject.name = "BoLiBangC_S" + Lab3D.ObjNameNO++;
        labObj.name = base.gameObject.name;
        labObj.gmeObj = base.gameObject;
        labObj.showName = "玻璃棒" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "BoLiBang_S";
        gmeBody = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "Body");
        gmeQDBottom = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "QDBottom");
        gmeGuiTiPs = Lab3D.GetChildGameObjectStartsWith(base.gameObject, "GuiTiPs");
        labObj.settingDialogName = "Chem_DialogBoLiBangC_S";
        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        // Both menu entries get state 2, and iCount must match the two-element arrays.
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "详细设置";
        labObj.labMenu.strMenu[1] = " 删 除 ";
        labObj.labMenu.iCount = 2;
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 2;
        labObj.labMenu.iMenuState[1] = 2;

        Lab3D.AddTCBoxA(labObj, "【%T个%TF多%T玉%T米%】");

        // Slot 0 of intDates starts at 0; OnTriggerEnter writes 1 into slot 0 of another object's
        // list.
        labObj.intDates.Add(0);
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;

        labObj.isCastShadows = true;

        labObj.limitPXType = 2;
        labObj.limitEXType = 1;
        labObj.limitPYType = 2;
        labObj.limitEYType = 1;
        labObj.limitPZType = 2;
        labObj.limitEZType = 0;

        // The rod stays 0.005 inside the desktop edges on x and z; y may rise up to 1001 above the
        // desktop top but not below its bottom.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y + 1001, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);

        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        // The Awake transform is stored here and reapplied in Start.
        labObj.scale0 = transform.localScale;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // The rotation is rebuilt from identity plus the stored Euler angles rather than copied,
        // so the stored eulerAngles0 is the source of truth.
        labObj.gmeObj.transform.position = labObj.position0;
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }

        labObj.labRongQi.speedXiShuQD = 10000;

        Lab3D.FixPosition(labObj);

        Lab3D.FixVelocity(labObj);

        labObj.labRongQi.isQingDao = false;
        labObj.labRongQi.qingDaoPoint = Vector3.zero;

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;
        isFirstMove = true;
        // fMaxV feeds the liquid volume formula in Update and is set before the direct Update call
        // below, so the first computation already uses it.
        labObj.chemContainer.fMaxV = 0.01f;
        labObj.chemContainer.isMiFeng = false;
        psGuiTi = gmeGuiTiPs.GetComponent<ParticleSystem>();
        psGuiTi.Stop();
        // Calling Update here applies pose, limits and links before the first rendered frame.
        Update();
    }

    void Update()
    {
        // On the first drag frame the body is stood upright (-90 on x) and the pose branches below
        // are enabled.
        if (isFirstMove && base.gameObject.layer == LayerMask.NameToLayer("Tran") && Lab3D.mouseState == 1)
        {
            gmeBody.transform.localEulerAngles = new Vector3(-90, 0, 0);
            isFirstMove = false;
        }

        if (base.gameObject.layer == LayerMask.NameToLayer("Tran") && Lab3D.mouseState == 1)
        {
            // The stored mouse values are refreshed each frame, so this is a per-frame movement of
            // more than 0.1 on either axis; only then is the container whose liquid holds the rod
            // marked as stirred.
            if (Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f)
            {
                LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiInWater(base.gameObject.transform.position);
                if (rongQi != null)
                {
                    rongQi.labRongQi.isJiaoBan = true;
                }
            }
        }
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.labRongQi.MixYeTi(labObj.chemContainer);
        // Solid volume is scaled by liquid volume over fMaxV·1e6. With fMaxV 0.01 the divisor is
        // 10000, so 100 liquid and 20 solid give 100 + 20·0.01 = 100.2.
        labObj.labRongQi.liquidV = labObj.chemContainer.all_yeti_tiji + labObj.chemContainer.all_guti_tiji * (labObj.chemContainer.all_yeti_tiji / (labObj.chemContainer.fMaxV * 1000 * 1000));
        labObj.chemContainer.liquidV = labObj.labRongQi.liquidV;
        // Below this volume the gmeLiuShui object is hidden; nothing here reactivates it.
        if (labObj.labRongQi.liquidV < 0.0501)
        {
            gmeLiuShui.SetActive(false);
        }

        if (!isFirstMove)
        {
            if (isYinLiu)
            {
                gmeQDBottom.GetComponent<Collider>().isTrigger = false;
                gmeBody.transform.localRotation = Quaternion.Euler(-77, 90 - 180, 90);
                base.gameObject.transform.position = yinLiuPos;
                gmeQDBottom.transform.localRotation = Quaternion.Euler(0, 0, 13);
                gmeQDBottom.SetActive(true);
                labObj.labRongQi.isQingDao = true;
                // The particle system plays only while Item1 is active and labFromChem holds
                // solid; otherwise it stops, and any gZaZhis entry with no parent is reattached
                // under gLvZhiBody.
                if (Lab3D.GetChildGameObjectByName(base.gameObject, "Item1").activeInHierarchy)
                {
                    if (labFromChem != null && labFromChem.chemContainer.all_guti_tiji > 0)
                    {
                        psGuiTi.Play();
                    }
                }
                else
                {
                    psGuiTi.Stop();
                    for (int i = 0; i < gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis.Count; i++)
                    {
                        if (gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis[i].transform.parent == null)
                        {
                            gLvZhiBody.GetComponent<ParticleTestSolid>().gZaZhis[i].transform.parent = gLvZhiBody.transform;
                        }
                    }
                }
                labObj.labRongQi.DealQingDao(labObj, 0);
            }
            else if (isZhengFa)
            {
                gmeBody.transform.localRotation = Quaternion.Euler(-103, 90 - 180, 90);
                gmeQDBottom.GetComponent<Collider>().isTrigger = false;
            }
            else
            {
                gmeBody.transform.localRotation = Quaternion.Euler(-90, 0, 0);
                gmeQDBottom.SetActive(false);
                labObj.labRongQi.isQingDao = false;
                gmeQDBottom.GetComponent<Collider>().isTrigger = true;
            }
        }

        // While the rod holds under 0.05 liquid and sits in a container's liquid, SendYaoPin is
        // called with that container first and the rod's container second, the reverse of the
        // order in OnTriggerEnter.
        if (labObj.chemContainer.all_yeti_tiji < 0.05f)
        {
            LabObjectChem rongQi = LabRongQi.WorldPositionInWitchRongQiInWater(base.transform.position);
            if (rongQi != null)
            {
                LabRongQi.SendYaoPin("T棉球", rongQi.chemContainer, labObj.chemContainer, 0.05f);
            }
        }

        // While dragged, gravity is off and velocity is zeroed so physics does not fight the
        // mouse. Otherwise the flags stored in labObj come back, and only vertical velocity is
        // kept, so the rod can fall but not slide.
        if (base.gameObject.layer == LayerMask.NameToLayer("Tran") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Link properties are refreshed before the link and limit fixes and again after them, so
        // linked objects read the final clamped position of this frame.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "XX")
        {
            // Only a rod holding more than 0.00001 liquid acts on an XX collider. The target
            // record is looked up from the collider's parent object.
            if (labObj.chemContainer.all_yeti_tiji > 0.00001)
            {
                LabObjectChem otherLabObj = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
                if (otherLabObj != null)
                {
                    LabRongQi.SendYaoPin("T棉球", labObj.chemContainer, otherLabObj.chemContainer, 0.05f);
                    otherLabObj.intDates[0] = 1;
                }
            }
        }

        // Entering DiSi or Boli tilts child 1 to that support's angle at once; OnTriggerStay
        // repeats this while the rod is not being dragged.
        if (other.gameObject.name.StartsWith("DiSi"))
        {
            base.transform.GetChild(1).eulerAngles = new Vector3(-86.5f, 90 - 180, 90);
        }
        else if (other.gameObject.name.StartsWith("Boli"))
        {
            base.transform.GetChild(1).eulerAngles = new Vector3(-77, 90 - 180, 90);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == "XX")
        {
            // The rod is kept 0.0001 above the XX collider's y and is never pushed down.
            if (base.transform.position.y < other.transform.position.y)
            {
                Transform t = base.transform;
                t.position = new Vector3(t.position.x, other.transform.position.y + 0.0001f, t.position.z);
            }
        }
        else if (other.name.StartsWith("ZhuangZhi5"))
        {
            isZhengFa = true;
            // The clamp uses the height of the sibling named "Gongti" under the trigger's parent,
            // not the trigger itself; a missing child would make traFairKu null.
            Transform traFairKu = other.transform.parent.Find("Gongti");
            if (base.transform.position.y < traFairKu.position.y)
            {
                Transform t = base.transform;
                t.position = new Vector3(t.position.x, traFairKu.position.y + 0.0001f, t.position.z);
            }
        }
        else if (other.gameObject.name.StartsWith("DiSi"))
        {
            if (Lab3D.mouseState != 1 || base.gameObject.layer != LayerMask.NameToLayer("Tran"))
            {
                // When the rod is released, it snaps to a fixed world-space offset from the DiSi
                // collider.
                base.transform.position = other.transform.position + new Vector3(0.002f, 0.077f, 0);
                base.transform.GetChild(1).eulerAngles = new Vector3(-86.5f, 90 - 180, 90);
            }
        }
        else if (other.gameObject.name.StartsWith("Boli"))
        {
            if (Lab3D.mouseState != 1 || base.gameObject.layer != LayerMask.NameToLayer("Tran"))
            {
                // The Boli offset goes through the parent's TransformPoint, so it follows that
                // parent's rotation and scale, unlike the DiSi offset.
                base.transform.position = other.transform.parent.TransformPoint(new Vector3(0.0233f, 0.039f, 0));
                base.transform.GetChild(1).eulerAngles = new Vector3(-77, 90 - 180, 90);//弯曲-77
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "dizuo")
        {
            isYinLiu = false;
        }
        else if (other.name.StartsWith("ZhuangZhi5"))
        {
            isZhengFa = false;
        }

        // Leaving either support restores child 1 to the upright -90 angle.
        if (other.gameObject.name.StartsWith("DiSi"))
        {
            base.transform.GetChild(1).eulerAngles = new Vector3(-90, 90 - 180, 90);
        }
        else if (other.gameObject.name.StartsWith("Boli"))
        {
            base.transform.GetChild(1).eulerAngles = new Vector3(-90, 90 - 180, 90);
        }
    }
    #endregion
    #region 基本公共函数
    public void UpdateLinkByPropertys()
    {
    }

    /// <summary>
    /// Publishes this object's current world position to every link-to entry so objects linked to
    /// it can read it.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty labLinkToProperty in labObj.linkToPropertys)
        {
            labLinkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While dragged, links do not move the rod, so the mouse keeps control.
        if (base.gameObject.layer == LayerMask.NameToLayer("Tran") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo labLinkedTo in labObj.linkedTos)
        {
            // Any link type other than "-" pins the rod to the linked position at its stored
            // offset and makes the rigidbody kinematic when there is one.
            if (labLinkedTo.linkType != "-")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labLinkedTo.linkByProperty.position + labLinkedTo.relativePosition;
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("Tran") || labObj.linkedTos.Count == 1)
            {
                GameObject gmeObj = Lab3D.FindLabObjectByGuid(labLinkedTo.guid).gmeObj;
                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gmeObj.transform.position.z);
            }
        }
    }
    #endregion
}
