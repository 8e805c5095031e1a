/*
 * Simulates heating and cooling of the chemistry object this component sits under, and shows timed
 * messages when certain sources touch it. Start finds or creates the shared message panel under
 * the canvas and picks the LabObject whose gmeObj matches this object's parent or root.
 * OnTriggerStay sets fHeart and isHeart from the touching collider's name. The next FixedUpdate
 * raises the container temperature toward fHeart while isHeart is set, or lowers it toward the
 * environment otherwise, and then clears isHeart. OnTriggerExit resets the stay timer that delays
 * the messages.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CanBeFired_S : MonoBehaviour {

    /// <summary>
    /// Matched in Start against each entry of Lab3D.labObjs; if no entry matches it stays null and
    /// no messages are shown.
    /// </summary>
    LabObject labObj;

    /// <summary>
    /// The same entry cast to LabObjectChem, or null when it is not one; FixedUpdate changes
    /// temperature only when this cast succeeded.
    /// </summary>
    LabObjectChem labObjChem;

    GameObject gmeParent;

    /// <summary>
    /// Panel whose _Message_S component shows every message from this script.
    /// </summary>
    GameObject Tishi;
    GameObject Canvas;

    /// <summary>
    /// Target temperature of the last heat source; it is kept after contact ends and also scales
    /// the cooling rate.
    /// </summary>
    float fHeart;
    /// <summary>
    /// Set in OnTriggerStay and cleared at the end of each FixedUpdate, so heating lasts only while
    /// a source keeps touching.
    /// </summary>
    bool isHeart;
    bool isLabObjectChem;
    /// <summary>
    /// Time.time when the current contact began; zero means no contact is being timed.
    /// </summary>
    float fTimeStay;

    /// <summary>
    /// Inspector multipliers for the heating rate and the cooling rate.
    /// </summary>
    public float HeartSpeed;
    public float ColdSpeed;

    bool isFirstUpdate;
    /// <summary>
    /// Set when a collider whose name starts with Base64Util.面网 touches and never cleared here; it
    /// suppresses the message for 面网激光一 objects.
    /// </summary>
    bool isFiredWithShiMianWang;

	// Use this for initialization
    void Start () {
        Canvas = GameObject.Find(Base64Util.画布);
        // Reuses an existing panel so that several heated objects share one panel.
        if(Canvas.transform.Find(Base64Util.提示ZW提示容器提示两字) != null) {
            Tishi = Canvas.transform.Find(Base64Util.提示ZW提示容器提示两字).gameObject;
        }
        if(Tishi == null) {
            Tishi = Instantiate(Resources.Load(Base64Util.提示预制体), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            Tishi.name = Base64Util.提示ZW提示容器提示两字;
            Tishi.transform.parent = Canvas.transform;
            Tishi.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            Tishi.transform.localPosition = new Vector3(Tishi.transform.localPosition.x, Tishi.transform.localPosition.y, 0);
            Tishi.transform.localScale = new Vector3(1, 1, 1);
            Tishi.GetComponent<_Message_S>().ShowMessage(null, 0);
        }
        gameObject.layer = LayerMask.NameToLayer(Base64Util.UI界面);
        gmeParent = gameObject.transform.parent.gameObject;
        // In the 场景玻璃实验室 scene, a parent whose name starts with 变质容器DE模型 is used directly;
        // elsewhere the ancestor comes from GetRootGameObjectFormChild with level 1.
        if(Lab3D.currentSceneName == Base64Util.场景玻璃实验室 && transform.parent.gameObject.name.StartsWith(Base64Util.变质容器DE模型)) {
            gmeParent = transform.parent.gameObject;
        }else {
            gmeParent = Lab3D.GetRootGameObjectFormChild(this.gameObject,1);
        }
        // The loop does not break, so if several entries share gmeParent, the last one wins.
        foreach(LabObject item in Lab3D.labObjs) {
            if(item.gmeObj == gmeParent) {
                labObj = item;
                labObjChem = item as LabObjectChem;
                if(labObjChem != null) {
                    isLabObjectChem = true;
                }
                else {
                    isLabObjectChem = false;
                }
            }
        }
	}

	void FixedUpdate () {
        float heat;
        if(isLabObjectChem) {
            // Turns the object's own mass into a heat-capacity term: mass 2 gives 2 / 4 * 1000 =
            // 500.
            heat = labObjChem.mass / 4 * 1000;
            if(heat <= 0) {
                Debug.LogError(Base64Util.gmeObj为nullERROR + labObjChem.name);
                heat = 0.1f;
            }
            // Effective thermal mass is the contents' all_zhi_liang plus that term; a larger value
            // slows both heating and cooling.
            float mass = labObjChem.chemContainer.all_zhi_liang + heat;
            if(isHeart) {
                if(labObjChem != null) {
                    // Each step adds fHeart / mass scaled by time and HeartSpeed, so fHeart 500,
                    // mass 1000, deltaTime 0.02 and HeartSpeed 1 add 0.01 degrees, capped at
                    // fHeart.
                    labObjChem.chemContainer.wendu += fHeart / mass * Time.deltaTime * HeartSpeed;
                    if(labObjChem.chemContainer.wendu > fHeart) {
                        labObjChem.chemContainer.wendu = fHeart;
                    }
                    // wenduK is wendu offset by Lab3D.standardT and must be refreshed after every
                    // change to wendu.
                    labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
                }
            }else if(labObjChem != null) {
                // In the 场景虚拟实验室 scene, an object that was never heated would have fHeart 0 and
                // never cool, so 500 is assumed.
                if(Lab3D.currentSceneName == Base64Util.场景虚拟实验室 && fHeart == 0) {
                    fHeart = 500;
                }
                // Cooling speeds up with the gap between wenduK and environmentT; the added 50
                // keeps it cooling near ambient, and the floor below puts environmentT on the
                // wendu scale by subtracting standardT.
                labObjChem.chemContainer.wendu -= fHeart /mass * Time.deltaTime * (labObjChem.chemContainer.wenduK - Lab3D.environmentT + 50) * 0.002f * ColdSpeed;
                if(labObjChem.chemContainer.wendu < Lab3D.environmentT - Lab3D.standardT) {
                    labObjChem.chemContainer.wendu = Lab3D.environmentT - Lab3D.standardT;
                }
                labObjChem.chemContainer.wenduK = labObjChem.chemContainer.wendu + Lab3D.standardT;
            }
        }
        // Unity calls OnTriggerStay after each physics step, so a source still in contact sets
        // this again before the next FixedUpdate.
        isHeart = false;
    }

    void OnTriggerStay(Collider other) {
        float mianWangAngle;
        // The source kind comes from the collider's name prefix, and the first match wins; the 面网
        // branch only records contact and does not heat.
        if(other.gameObject.name.StartsWith(Base64Util.GasBomb)) {
            fHeart = 500;
            if(Lab3D.currentSceneName == Base64Util.场景实验室一) {
                fHeart = 802;
            }else if(Lab3D.currentSceneName == Base64Util.场景实验室二) {
                fHeart = 702;
            }
            isHeart = true;
        }else if (other.gameObject.name.StartsWith(Base64Util.指示灯_探_)) {
            fHeart = 1000;
            isHeart = true;
        }else if (other.gameObject.name.StartsWith(Base64Util.激光束)) {
            // In the 场景玻璃实验室 scene, a beam heats only while its particle startSize is above zero.
            if(Lab3D.currentSceneName == Base64Util.场景玻璃实验室) {
                if(other.GetComponent<ParticleSystem>() != null) {
                    if (other.GetComponent<ParticleSystem>().startSize > 0) {
                        fHeart = 500;
                        isHeart = true;
                    }
                }
            }else {
                fHeart = 500;
                isHeart = true;
            }
        }else if(other.gameObject.name.StartsWith(Base64Util.面网)) {
            isFiredWithShiMianWang = true;
        }

        if(isHeart && labObj != null) {
            if(labObj.name.StartsWith(Base64Util.面网激光三)
                || labObj.name.StartsWith(Base64Util.面网激光二)
                || labObj.name.StartsWith(Base64Util.面网激光一)
                || labObj.name.StartsWith(Base64Util.晶体)
                || labObj.name.StartsWith(Base64Util.晶体激光)
                || labObj.name.StartsWith(Base64Util.透镜)
                || labObj.name.StartsWith(Base64Util.KKPGrouting管内墙)
                || labObj.name.StartsWith(Base64Util.LWTipCover2)
                || labObj.name.StartsWith(Base64Util.槽板)
                || labObj.name.StartsWith(Base64Util.一代反射塔)
                || labObj.name.StartsWith(Base64Util.容器激光反射口挡板一)
                || labObj.name.StartsWith(Base64Util.晶体激光反射塔脚下的金属托盘)
                || labObj.name.StartsWith(Base64Util.摄像机被烤到时警示的物品)) {
                if(labObj.name.StartsWith(Base64Util.面网激光三)) {
                    mianWangAngle = 0;
                    // A 面网激光三 object that WorldPositionInWitchRongQi places inside a container
                    // shows no message.
                    if(LabRongQi.WorldPositionInWitchRongQi(labObj.gmeObj.transform.position, out mianWangAngle)!=null) {
                        return;
                    }
                }
                if(fTimeStay == 0) {
                    fTimeStay = Time.time;
                }
                // Messages start once contact has lasted more than one second, and they repeat on
                // every later trigger step until OnTriggerExit resets the timer.
                if(Time.time- fTimeStay>1) {
                    if(labObj.name.StartsWith(Base64Util.面网激光三)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.Beep探测激光正常watch下1, 1);
                    }else if(labObj.name.StartsWith(Base64Util.面网激光二)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.Beep警告激光进入1区域请注意防护3, 1);
                    }else if(labObj.name.StartsWith(Base64Util.面网激光一)) {
                        if(!isFiredWithShiMianWang) {
                            Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.açazBeepBeepy2, 1);
                        }
                    }else if(labObj.name.StartsWith(Base64Util.晶体)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.晶体在极高温度下开始融化1type3, 1);
                    }else if(labObj.name.StartsWith(Base64Util.晶体激光)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.Beep测试程序工作正常3, 1);
                    }else if(labObj.name.StartsWith(Base64Util.透镜)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.透镜正在聚焦Beep3, 1);
                    }else if(labObj.name.StartsWith(Base64Util.KKPGrouting管内墙)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.散热完毕推流新冷却液, 1);
                    }else if (labObj.name.StartsWith(Base64Util.LWTipCover2)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.晶体反射激光传回主轴束, 1);
                    }else if (labObj.name.StartsWith(Base64Util.槽板)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.当前被烤板收到改变氧化性信免火焊接lockpinOff, 1);
                    }else if (labObj.name.StartsWith(Base64Util.一代反射塔)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.收到安全指令开始自动废料处理, 1);
                    }else if(labObj.name.StartsWith(Base64Util.容器激光反射口挡板一)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.请选择回收反射激光口区域1, 1);
                    }else if(labObj.name.StartsWith(Base64Util.晶体激光反射塔脚下的金属托盘)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.收到自动改变氧化性信号ID54125170, 1);
                    }else if(labObj.name.StartsWith(Base64Util.摄像机被烤到时警示的物品)) {
                        Tishi.GetComponent<_Message_S>().ShowMessage(Base64Util.镜头过热开启散热功能1系1Beep6, 1);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Any collider leaving resets the timer, even one that was not a heat source.
    /// </summary>
    void OnTriggerExit(Collider other) {
        fTimeStay = 0;
    }
}
