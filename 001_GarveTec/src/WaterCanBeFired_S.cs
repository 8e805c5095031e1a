/*
 * Simulates heat moving into and out of a lab container's chemical contents in Unity. Start finds
 * the root lab object that this collider belongs to and a shared hint panel. FixedUpdate moves the
 * contents' temperature toward a bath or heat source. OnTriggerStay marks contact with heaters and
 * shows a hint after a delay. Both callbacks share fHeart and isHeart: a trigger can set them
 * between physics steps, and FixedUpdate uses them and clears isHeart at its end. Start must run
 * first, because both callbacks rely on labObj, labObjChem and Tishi, which it fills.
 */
using System;
using UnityEngine;


public class WaterCanBeFired_S : MonoBehaviour
{

    private LabObject labObj;

    private LabObjectChem labObjChem;

    private GameObject gmeParent;

    private GameObject Tishi;

    private GameObject Canvas;

    /// <summary>
    /// Amount of heat, and the temperature ceiling when it is positive; it keeps its last value
    /// across steps, so its sign still picks the clamp direction while cooling.
    /// </summary>
    private float fHeart = 0;

    /// <summary>
    /// Set by OnTriggerStay or by a bath in FixedUpdate, and cleared at the end of every
    /// FixedUpdate that passes the LabObjectChem check.
    /// </summary>
    private bool isHeart;

    private bool isLabObjectChem;

    /// <summary>
    /// Time the current contact began; 0 means no contact is being timed.
    /// </summary>
    private float fTimeStay;

    public float HeartSpeed = 1.0f;//传热加热系数
    public float coldSpeed = 1.0f;//传热降温系数

    private bool isFirstUpdate;

    private LabObjectChem otherLabobj;

    /// <summary>
    /// True while the contents are immersed in a container, so that leaving the container cancels
    /// bath heating once.
    /// </summary>
    private bool isShuiYu;

    // Use this for initialization
    void Start()
    {
        Canvas = GameObject.Find("Canvas/Camera_Right_Up/CanvasUI/Layer_Water");

        // Reuses one shared Tishi panel under the canvas, so several instances of this script
        // don't each create their own.
        if (Canvas.transform.Find("Tishi") != null)
        {
            Tishi = Canvas.transform.Find("Tishi").gameObject;
        }

        if (Tishi == null)
        {
            Tishi = Instantiate(Resources.Load("RecognizeGlass/prefab/UI/Canvas/Tishi"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = "Tishi";
            //小于Canvas深度
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1,1,1);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);//默认出现在右，有错误变红，放左边改成1.
        }

        gameObject.layer = LayerMask.NameToLayer("table");

        gmeParent = gameObject.transform.parent.gameObject;

        // In the ordinary lab, the "water" clone is itself the lab object; elsewhere the root
        // found from this object stands for it.
        if (Lab3D.currentSceneName == "LabPutong"    //普通实验室
            && transform.parent.gameObject.name.StartsWith("(Clone)" + "water"))/*此名不能随意变更，必须与Prefabs中的名称一致*/
        {
            gmeParent = transform.parent.gameObject;
        }
        else
        {
            gmeParent = Lab3D.GetRootGameObjectFormChild(gameObject, 1);
        }

        // Picks the registered lab object whose gmeObj is that root. With no match, labObj stays
        // null and all heating and hints are skipped; with duplicates, the last match wins.
        foreach (LabObject item in Lab3D.labObjs)
        {
            if (item.gmeObj == gmeParent)
            {
                labObj = item;
                labObjChem = item as LabObjectChem;
                if (labObjChem != null)
                {
                    isLabObjectChem = true;
                }
                else
                {
                    isLabObjectChem = false;
                }
            }
        }
    }

    void FixedUpdate()
    {
        //加热;
        if (!isLabObjectChem)
        {
            isHeart = false;
            return;
        }
        float a = 0;
        // Asks which container holds the root's position; a negative a is treated as immersion and
        // sets isInParentLiquid.
        otherLabobj = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObjChem, gmeParent.transform.position, out a);

        if (otherLabobj == null)
        {
            // Bath heating is dropped only when leaving a bath; heat set by a trigger since the
            // last step is kept.
            if (isShuiYu)
            {
                isHeart = false;
                isShuiYu = false;
            }
            labObjChem.chemContainer.parentLabObj = null;
        }
        else
        {
            labObjChem.chemContainer.parentLabObj = otherLabobj;

            if (a < 0)
            {
                isHeart = true;
                isShuiYu = true;

                // At 20 degrees or more, the bath temperature becomes the target, capped at 90.
                // Below 20 the value is the bath temperature when the bath is at least as warm,
                // otherwise a signed gap or a fixed -20, so the contents drift toward the bath. For
                // example, a 10 degree bath and 30 degree contents give -20.
                if (otherLabobj.chemContainer.wendu >= 20f)
                {
                    fHeart = otherLabobj.chemContainer.wendu;
                    if (fHeart > 90f)
                    {
                        fHeart = 90;
                    }
                }
                else if (otherLabobj.chemContainer.wendu < 20f)
                {
                    if (otherLabobj.chemContainer.wendu > 0)
                    {
                        fHeart = otherLabobj.chemContainer.wendu - labObjChem.chemContainer.wendu;
                        if (fHeart >= 0)
                        {
                            fHeart = otherLabobj.chemContainer.wendu;
                        }
                    }
                    else
                    {
                        fHeart = -20;
                    }
                }

                labObjChem.chemContainer.isInParentLiquid = true;
            }
            else
            {
                // Inside a container but not immersed, any trigger heat from the last physics
                // callback is discarded.
                isHeart = false;
                labObjChem.chemContainer.isInParentLiquid = false;
            }
        }

        // Turns vessel mass into an equivalent liquid mass, e.g. mass 0.2 gives 50. Non-positive
        // masses are logged and replaced by 0.1, so the vessel alone never makes the divisor zero.
        float f_SY = labObjChem.mass / 4.0f * 1000;
        if (f_SY <= 0)
        {
            Debug.LogError("mass error: " + labObjChem.name);
            f_SY = 0.1f;
        }

        float m = labObjChem.chemContainer.all_zhi_liang + f_SY;

        if (isHeart)
        {
            if (labObjChem != null)
            {
                // The heating rate falls as total mass rises: fHeart 500, m 100, a 0.02 s step and
                // HeartSpeed 1 add 0.1 degrees per step. A positive fHeart also caps the
                // temperature; a negative one stops it at 0.
                labObjChem.chemContainer.wendu += fHeart / m * Time.deltaTime * HeartSpeed;

                if (fHeart >= 0)
                {
                    if (labObjChem.chemContainer.wendu > fHeart)
                    {
                        labObjChem.chemContainer.wendu = fHeart;
                    }
                }
                else if (labObjChem.chemContainer.wendu < 0)
                {
                    labObjChem.chemContainer.wendu = 0;
                }

                // wenduK is kept equal to wendu plus standardT after every change.
                labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
            }
        }
        else if (labObjChem != null)
        {
            // Without heating, the change scales with fHeart and with how far wenduK is above
            // environmentT minus 50. For example, fHeart 500, m 100, a 0.02 s step and a factor of
            // 100 remove 0.02 degrees. The result is clamped at ambient, environmentT minus
            // standardT: from below when fHeart is non-negative, from above when it is negative,
            // so a cold fHeart left over from a bath warms the contents back to ambient.
            labObjChem.chemContainer.wendu -= fHeart / m * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50f) * 0.002f * coldSpeed;

            if (fHeart >= 0)
            {
                if (labObjChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT)
                {
                    labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
                }
            }
            else if (labObjChem.chemContainer.wendu > Lab3D.environmentT - Lab3D.standardT)
            {
                labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
            }

            labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
        }

        // Clearing here means trigger heat lasts only one physics step unless OnTriggerStay sets
        // it again.
        isHeart = false;
    }

    void OnTriggerStay(Collider other)
    {
        // Contact with a Water collider heats at 500 only when the contents are not inside a
        // container; c_huosai and c_diancilu heat at 1000 and 500 regardless.
        if (other.gameObject.name.StartsWith("Water"))
        {
            if (otherLabobj == null)
            {
                fHeart = 500;
                isHeart = true;
            }
        }
        else if (other.gameObject.name.StartsWith("c_huosai"))
        {
            fHeart = 1000;
            isHeart = true;
        }
        else if (other.gameObject.name.StartsWith("c_diancilu"))
        {
            fHeart = 500;
            isHeart = true;
        }

        if (!isHeart || labObj == null)
        {
            return;
        }

        // The rest only drives the hint, and only for these listed object names.
        if (!(labObj.name.StartsWith("c_nengliangkai")
            || labObj.name.StartsWith("c_jiujingdeng")
            || labObj.name.StartsWith("c_lengningguan")
            || labObj.name.StartsWith("c_jiayeloudou")
            || labObj.name.StartsWith("c_huoyanjiareqi")
            || labObj.name.StartsWith("c_shuire")
            || labObj.name.StartsWith("c_dianciguo")
            || labObj.name.StartsWith("c_huangshabeng")
            || labObj.name.StartsWith("c_hegebeng")
            || labObj.name.StartsWith("c_shuangkoubeng")
            || labObj.name.StartsWith("Plastic_watering_00")
            || labObj.name.StartsWith("c_niupi")
            || labObj.name.StartsWith("c_zhengfamin")))
        {
            return;
        }

        if (labObj.name.StartsWith("c_nengliangkai"))
        {
            float a = 0;
            // c_nengliangkai gets no hint while it sits inside a container.
            if (LabRongQi.WorldPositionInWitchRongQi(labObj.gmeObj.transform.position, out a) != null)
            {
                return;
            }
        }

        // Time.time marks the start of contact. A hint appears only after more than one second of
        // continuous stay, and is then shown again on every stay callback.
        if (fTimeStay == 0)
        {
            fTimeStay = Time.time;
        }

        if (Time.time - fTimeStay > 1f)
        {
            if (labObj.name.StartsWith("c_nengliangkai"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：能量开是否放置于电磁炉上且电源打开", 1);
            }
            else if (labObj.name.StartsWith("c_jiujingdeng"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：火焰加热器是否与酒精灯是配套使用。", 1);
            }
            else if (labObj.name.StartsWith("c_lengningguan"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：冷凝管接口需进出连接。", 1);
            }
            else if (labObj.name.StartsWith("c_jiayeloudou"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：冷凝管接口是否被加液漏斗遮挡，导致读数不准。", 1);
            }
            else if (labObj.name.StartsWith("c_huoyanjiareqi"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：火焰加热器是否在点燃状态。", 1);
            }
            else if (labObj.name.StartsWith("c_shuire"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：水浴锅下方是否有酒精灯这样的加热器。", 1);
            }
            else if (labObj.name.StartsWith("c_dianciguo"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：电磁炉是否处于开启状态。", 1);
            }
            else if (labObj.name.StartsWith("c_huangshabeng"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：砂浴上是否有容器盛放。", 1);
            }
            else if (labObj.name.StartsWith("c_hegebeng"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：合格箅是否放置于容器上方。", 1);
            }
            else if (labObj.name.StartsWith("c_shuangkoubeng"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：双口烧杯上是否只有温度计。", 1);
            }
            else if (labObj.name.StartsWith("Plastic_watering_00"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：数显搅拌器是否放置到桌面。", 1);
            }
            else if (labObj.name.StartsWith("c_niupi"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：牛皮纸是否放置于加热器上方。", 1);
            }
            else if (labObj.name.StartsWith("c_zhengfamin"))
            {
                Tishi.GetComponent<_Message_S>().ShowMessage("请检查：蒸发皿是否放置于加热器上方。", 1);
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any collider leaving restarts the one-second wait, even if another heater is still
        // touching.
        fTimeStay = 0;
    }
}
