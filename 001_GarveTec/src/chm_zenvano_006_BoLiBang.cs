/*
 * Registers its GameObject as a LabObjectChem in Lab3D.labObjs during Awake, with desk-bounded
 * position limits, a three-entry menu and one int slot. Start then configures the container and
 * reapplies the stored transform. Each Update marks a container as stirred when the object moves
 * inside its liquid while held, recomputes liquid volume, draws from the container it sits in when
 * nearly empty, and reconciles the Rigidbody with the held state before link and position fixes.
 * Trigger callbacks snap the object and tilt child 1 against openings and cylinders, and send
 * liquid to one beaker clone. Start depends on Awake having created labObj.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class chm_zenvano_006_BoLiBang : MonoBehaviour
{

    /// <summary>
    /// Created in Awake and added to Lab3D.labObjs; every other method dereferences it.
    /// </summary>
    LabObjectChem labObj;
    GameObject gmeBody;
    /// <summary>
    /// Assigned outside this code; Update only deactivates it, once liquid volume falls below
    /// 0.0501.
    /// </summary>
    public GameObject gmeLiuShui;
    /// <summary>
    /// Mouse coordinates from the previous frame, used to detect a move of more than 0.1 on either
    /// axis.
    /// </summary>
    float oldMouseX;
    float oldMouseY;


    void Awake()
    {
        gmeBody = Lab3D.GetChildGameObjectStartsWith(gameObject, "Glass_model");
        // ObjNameNO is post-incremented, so showName subtracts 1 to reuse the number: a counter of
        // 4 gives "BoLiBang4", leaves the counter at 5 and shows 4.
        gameObject.name = "BoLiBang" + Lab3D.ObjNameNO++;

        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "玻璃棒" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;
        labObj.prefabName = "chm_zenvano_006_BoLiBang";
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
        // X and z are inset 0.005 from the desktop edges; the y maximum is raised by 1001, leaving
        // height effectively unbounded above the desk.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x + 0.005f, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z + 0.005f);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x - 0.005f, Lab3D.labScene.desktopMax.y + 1001, Lab3D.labScene.desktopMax.z - 0.005f);
        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);

        Lab3D.AddTCBoxA(labObj, "chm_zenvano_006_BoLiBang");

        // Creates slot 0, the same index OnTriggerEnter writes on the beaker's record.
        labObj.intDates.Add(0);

        labObj.isMenuEnable = true;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.menuPosition = new Vector3(30, 30, 0);
        // iCount has to match the length of both arrays below.
        labObj.labMenu.iCount = 3;
        labObj.labMenu.strMenu = new string[3];
        labObj.labMenu.iMenuState = new int[3];
        labObj.labMenu.strMenu[0] = "调节";
        labObj.labMenu.iMenuState[0] = -1;
        labObj.labMenu.strMenu[1] = "旋转";
        labObj.labMenu.iMenuState[1] = -1;
        labObj.labMenu.strMenu[2] = "管理";
        labObj.labMenu.iMenuState[2] = 2;
        labObj.settingDialogName = "xjd_define_BoLiBang";

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Assumes chemContainer and labRongQi already exist on labObj once Awake has finished.
        labObj.chemContainer.isMiFeng = false;
        labObj.labRongQi.isQingDao = true;
        labObj.labRongQi.speedXiShuQD = 10000;
        labObj.labRongQi.qingDaoPoint = Vector3.zero;
        // Update multiplies this by 1,000,000, so the volume formula divides by 10000.
        labObj.chemContainer.fMaxV = 0.01f;

        // Seeding from the current mouse position stops the first Update from reading a jump as a
        // stir.
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.gmeObj.transform.position = labObj.position0;
        // Resetting to identity first makes Rotate apply the stored Euler angles absolutely rather
        // than on top of the current rotation.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        if (labObj.isRigidbody)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
        }
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();

        // Running Update here settles volume, physics and links before the first rendered frame.
        Update();
    }


    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("HandInvalid") && Lab3D.mouseState == 1)
        {
            // A move of more than 0.1 on either axis while held flags the container whose liquid
            // holds the object's position.
            if (Mathf.Abs(oldMouseX - Lab3D.mouseX) > 0.1f || Mathf.Abs(oldMouseY - Lab3D.mouseY) > 0.1f)
            {
                LabObjectChem hit = LabRongQi.WorldPositionInWitchRongQiInWater(gameObject.transform.position);
                if (hit != null)
                {
                    hit.labRongQi.isJiaoBan = true;
                }
            }
        }
        oldMouseX = Lab3D.mouseX;
        oldMouseY = Lab3D.mouseY;

        labObj.labRongQi.MixYeTi(labObj.chemContainer);

        // Example with fMaxV 0.01, 2 solid and 0.04 liquid: 2 * (0.04 / 10000) + 0.04 = 0.040008.
        labObj.labRongQi.liquidV =
            (
                (labObj.chemContainer.all_guti_tiji) *
                (
                (labObj.chemContainer.all_yeti_tiji) / (labObj.chemContainer.fMaxV * 1000000)
                )
            ) + labObj.chemContainer.all_yeti_tiji;

        labObj.chemContainer.liquidV = labObj.labRongQi.liquidV;

        if (labObj.labRongQi.liquidV < 0.0501)
        {
            gmeLiuShui.SetActive(false);
        }
        labObj.labRongQi.DealQingDao(labObj, 0.05f);

        // Below 0.05 of liquid, a transfer runs with the surrounding container first and this
        // object second, the reverse of the order OnTriggerEnter uses.
        if (labObj.chemContainer.all_yeti_tiji < 0.05f)
        {
            LabObjectChem inWater = LabRongQi.WorldPositionInWitchRongQiInWater(transform.position);
            if (inWater != null)
            {
                LabRongQi.SendYaoPin("khui_zheng_004_YaoPin", inWater.chemContainer, labObj.chemContainer, 0.05f);
            }
        }

        // While held, physics is frozen and rotation is forced to zero. Otherwise the Rigidbody
        // flags are restored from labObj.
        if (gameObject.layer == LayerMask.NameToLayer("HandInvalid") && Lab3D.mouseState == 1)
        {
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false;
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
            }

            if (transform.eulerAngles != Vector3.zero)
            {
                transform.eulerAngles = Vector3.zero;
            }
        }
        else if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
        {
            labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
            labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = labObj.isKinematic;
            labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
            // Keeps only vertical velocity, so the object can fall but not slide.
            labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0);
        }

        // Links are refreshed, propagated and applied, then the position is clamped, and links are
        // refreshed again so linked objects read the clamped position.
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
        // This check needs the exact clone name and only fires when more than 1e-05 liquid is
        // carried.
        if (other.name == "chm_zenvano_008_Beaker_wenzi(Clone)")
        {
            if (labObj.chemContainer.all_yeti_tiji > 1e-05)
            {
                // The record is looked up from the collider's parent; the cast yields null if it
                // is not a LabObjectChem.
                var portsMix = Lab3D.FindLabObjectByGameObject(other.transform.parent.gameObject) as LabObjectChem;
                if (portsMix != null)
                {
                    LabRongQi.SendYaoPin("khui_zheng_004_YaoPin", labObj.chemContainer, portsMix.chemContainer, 0.05f);
                    // Writes slot 0 of the beaker's intDates, so that record needs at least one
                    // element.
                    portsMix.intDates[0] = 1;
                }
            }
        }

        if (other.gameObject.name.StartsWith("ChaiPingKou"))
        {
            var hit = Lab3D.FindLabObjectByGameObject(other.gameObject) as LabObjectChem;
            // A sealed opening (isMiFeng) leaves child 1 untilted.
            if (hit.chemContainer.isMiFeng)
            {
                return;
            }

            transform.GetChild(1).eulerAngles = new Vector3(-86.5f, -90f, 90f);
            return;
        }

        if (other.gameObject.name.StartsWith("cylinder"))
        {
            transform.GetChild(1).eulerAngles = new Vector3(-77f, -90f, 90f);
            // The flag lives on the cylinder's parent and is cleared again in OnTriggerExit.
            other.transform.parent.GetComponent<_LvZhi_S>().isHaveBoLiBang = true;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("HandInvalid"))
        {
            return;
        }

        // This exact-name check has to stay before the prefix check below, because that name also
        // starts with "chm_zenvano_008_Beaker".
        if (other.name == "chm_zenvano_008_Beaker_wenzi(Clone)")
        {
            Vector3 realP = transform.position;
            if (realP.y < other.transform.position.y)
            {
                // Keeps the object 0.0001 above the collider's origin so it cannot sink below it.
                transform.position = new Vector3(transform.position.x, other.transform.position.y + 0.0001f, transform.position.z);
            }
            return;
        }

        if (other.name.StartsWith("chm_zenvano_008_Beaker"))
        {
            // The parent's "pos" child sets the lowest allowed height.
            Transform p = other.transform.parent.Find("pos");
            Vector3 realP = transform.position;

            if (realP.y < p.position.y)
            {
                transform.position = new Vector3(transform.position.x, p.position.y + 0.0001f, transform.position.z);
            }
            return;
        }

        if (other.gameObject.name.StartsWith("ChaiPingKou"))
        {
            // While held, snapping is skipped so the object can be pulled away.
            if (Lab3D.mouseState == 1)
            {
                if (this.gameObject.layer == LayerMask.NameToLayer("HandInvalid"))
                {
                    return;
                }
            }

            LabObjectChem hit = Lab3D.FindLabObjectByGameObject(other.gameObject) as LabObjectChem;

            if (hit.chemContainer.isMiFeng)
            {
                return;
            }

            // A world-space offset, so the opening's rotation does not affect where the object
            // lands.
            transform.position = other.transform.position + new Vector3(0.002f, 0.077f, 0);
            transform.GetChild(1).eulerAngles = new Vector3(-86.5f, -90f, 90f);
            return;
        }

        if (other.gameObject.name.StartsWith("cylinder"))
        {
            if (Lab3D.mouseState == 1)
            {
                if (this.gameObject.layer == LayerMask.NameToLayer("HandInvalid"))
                {
                    return;
                }
            }

            // TransformPoint puts the offset in the parent's local space, so it follows that
            // object's rotation and scale.
            transform.position = other.transform.parent.TransformPoint(new Vector3(0.0233f, 0.039f, 0) );
            transform.GetChild(1).eulerAngles = new Vector3(-77f, -90f, 90f);

            other.transform.parent.GetComponent<_LvZhi_S>().isHaveBoLiBang = true;
        }

    }
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.StartsWith("ChaiPingKou"))
        {
            // Restores the untilted angle that both OnTriggerEnter and OnTriggerStay replace.
            transform.GetChild(1).eulerAngles = new Vector3(-90f, -90f, 90f);
            return;
        }
        if (other.gameObject.name.StartsWith("cylinder"))
        {
            transform.GetChild(1).eulerAngles = new Vector3(-90f, -90f, 90f);
            other.transform.parent.GetComponent<_LvZhi_S>().isHaveBoLiBang = false;
        }
    }

    /// <summary>
    /// Called from Start and twice per Update, but has no body.
    /// </summary>
    public void UpdateLinkByPropertys()
    {

    }
    /// <summary>
    /// Publishes the current position to every outgoing link property for linked objects to read.
    /// </summary>
    public void UpdateLinkToPropertys()
    {
        foreach (var lp in labObj.linkToPropertys)
        {
            lp.position = labObj.gmeObj.transform.position;
        }
    }
    public void UpdateTransFormForLink()
    {
        // Skipped while held, so the HandInvalid test below only passes when mouseState is not 1.
        if (gameObject.layer == LayerMask.NameToLayer("HandInvalid") && Lab3D.mouseState == 1)
        {
            return;
        }

        foreach (var s in labObj.linkedTos)
        {
            if (s.linkType == "transform")
            {
                // "transform" links copy only z, and only on the HandInvalid layer or when this is
                // the sole link.
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("HandInvalid") || labObj.linkedTos.Count == 1)
                {
                    GameObject linkedGmeObj = Lab3D.FindLabObjectByGuid(s.guid).gmeObj;

                    labObj.gmeObj.transform.position = new Vector3( labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedGmeObj.transform.position.z);
                }
                continue;
            }

            // Other links make the body kinematic and pin it to the link position plus offset;
            // with several links the last one wins.
            if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
            labObj.gmeObj.transform.position = s.linkByProperty.position + s.relativePosition;
        }

    }


}
