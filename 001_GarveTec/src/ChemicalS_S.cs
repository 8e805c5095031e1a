/*
 * Models a small sealed body of fuel gas that can catch fire once it gets hot enough. Awake
 * registers a lab object whose movement is bounded by the desktop. Start fills its container with
 * 0.1 mol of CH4 and marks that gas as fuel. Each Update shrinks the visible body as fuel is used,
 * finds which container the inlet child sits in, and sets the flame and heating type from that
 * container's oxygen share. Later checks in Update override earlier ones, so a frame that runs out
 * of fuel or is submerged ends with the flame stopped.
 */
using UnityEngine;

public class ChemicalS_S : MonoBehaviour
{

    public GameObject gmeFire;    
    public GameObject gmeBodyS;
    /// <summary>
    /// Flame particle system, taken from gmeFire in Start; Update starts, stops and restyles it.
    /// </summary>
    ParticleSystem psFireS;
    
    LabObjectChem labObj;
    /// <summary>
    /// Child found in Awake by name prefix; each frame its world position decides which container
    /// this object belongs to.
    /// </summary>
    GameObject gmeIn;


    // Awake is called when the script instance is being loaded.
    void Awake()
    {
        labObj = new LabObjectChem();
        
        labObj.isKinematic = false;  // 有 realControl_L 就可以 true ， 如果是 false 物理特性又生效 

        labObj.isFreeObject = true;
        labObj.isRigidbody = false;

        labObj.isUseGravity = false;


        // Limit types as LabObject numbers them: 2 is worked out from the desktop, 3 is a given value.
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitEXType = 3;
        labObj.limitEYType = 3;
        labObj.limitEZType = 3;

        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        // The lowest allowed position sits 0.0155 above the desktop minimum, while x and z use the
        // desktop bounds unchanged.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.0155f, Lab3D.labScene.desktopMin.z); ;
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);


        // The post-increment gives each instance its own number: with ObjNameNO at 5 the name
        // becomes STR_Top plus 5 and the counter moves to 6, so the ObjNameNO - 1 used for
        // showName yields the same 5.
        gameObject.name = Lab3D.STR_Top + (Lab3D.ObjNameNO++);
        labObj.name = this.gameObject.name;      // 只用于 info 幻灯片显示
        labObj.showName = Lab3D.STR_Top + (Lab3D.ObjNameNO - 1);
        labObj.position0 = this.transform.position;
        labObj.scale0 = this.transform.localScale;
        labObj.eulerAngles0 = this.transform.eulerAngles;


        labObj.gmeObj = this.gameObject;

        labObj.parentName = string.Empty ;


        labObj.isCastShadows = true;

        gmeIn = Lab3D.GetChildGameObjectStartsWith(gameObject, Lab3D.STR_RuKou);

        Lab3D.AddTCBoxA(labObj, Lab3D.STR_Top);
        Lab3D.labObjs.Add(labObj);
    }

    // Start is called before the first frame update
    void Start()
    {
        // The flame is stopped at once, so it only shows after Update detects ignition.
        psFireS = gmeFire.GetComponent<ParticleSystem>();
        psFireS.Stop();

        labObj.chemContainer.AddYP(Lab3D.STR_CH4, 0.1f);    //  0.1 摩尔可燃气
        labObj.chemContainer.isMiFeng = true;
        labObj.chemContainer.fanYingSpeed = 0.1f;
        
        labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_None;
        // Marking CH4 as fuel depends on the AddYP call above having already created its index.
        labObj.chemContainer.iType[labObj.chemContainer.GetYPIndex(Lab3D.STR_CH4)] = Chemical_iHeating.Type_Fuel;   // 是可燃物



    }

    // Update is called once per frame
    void Update()
    {

        float molCH4 = labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.STR_CH4)];


        // Scale is the share of the starting 0.1 mol that is left: 0.05 mol gives a half-size
        // body, and 0 mol shrinks it to nothing.
        float vCH4 = molCH4 / 0.1f;

        gmeBodyS.transform.localScale = new Vector3(vCH4, vCH4, vCH4);



        float sFire = 0.0f ;
        float waterDistance;



        // Above 350 the flame starts, but Play is only called while the heating type is still None
        // and nothing is playing; the type is set to Lamp either way.
        if ( labObj.chemContainer.wendu > 350.0f)
        {
            if (labObj.chemContainer.iHeatingType == Chemical_iHeating.Type_None && !psFireS.isPlaying)
            {
                psFireS.Play();
            }
            labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_Lamp;
        }


        LabObjectChem labBelongRQ = null;
        string oldParentName = labObj.parentName;
        // waterDistance is the height of the inlet relative to the container's liquid; zero or
        // below means the inlet is submerged.
        labBelongRQ = LabRongQi.WorldPositionInWitchRongQiByHRStep(labObj, gmeIn.transform.position, out waterDistance);
        if (labBelongRQ != null)
        {
            labObj.parentName = labBelongRQ.name;
            labObj.chemContainer.parentLabObj = labBelongRQ;
            // Zero counts as submerged, so a waterDistance of exactly 0 sets isInParentLiquid.
            labObj.chemContainer.isInParentLiquid = !(waterDistance > 0.0f);
        }
        else
        {
            labObj.parentName = string.Empty;
            labObj.chemContainer.parentLabObj = null;
            labObj.chemContainer.isInParentLiquid = false;
        }

        // Only a change of parent, which includes moving into or out of any container, flags the
        // reactions for recalculation.
        if (oldParentName != labObj.parentName)
        {
            labObj.chemContainer.isAutoFanYingNeedUpdate = true;
        }


        if (labBelongRQ != null)
        {
            float molO2 = 0.0f;
            int indexO2 = labBelongRQ.chemContainer.GetYPIndex(Lab3D.STR_O2);
            if (indexO2 != -1)
            {
                molO2 = labBelongRQ.chemContainer.yp_mol[indexO2];
            }

            // A near-empty gas space gives an oxygen share of zero instead of dividing by almost
            // zero.
            if (labBelongRQ.chemContainer.all_qiti_mol < 1e-10)
            {
                sFire = 0.0f;
            }
            else
            {
                // Example: 0.3 mol O2 in 1.0 mol of gas gives sFire 0.3.
                sFire = molO2 / labBelongRQ.chemContainer.all_qiti_mol;
            }
        }
        else
        {
            // Outside any container the air counts as 0.21 oxygen, which falls into the dim-flame
            // band below.
            sFire = 0.21f;
        }


        if (psFireS.isPlaying)
        {
            // Rich oxygen: with sFire 0.3 the start size is 0.033 and the color channels scale by
            // 0.3; only this band keeps the heating type at Lamp.
            if (sFire > 0.22f)
            {
                psFireS.startSize = 0.03f + sFire * 0.01f;
                psFireS.startColor = new Color(00 / 255.0f, 46 / 255.0f * sFire, 137 / 255.0f * sFire, 163 / 255.0f * sFire);
                labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_Lamp;
            }
            else if (sFire > 0.1f)
            {
                // Between 0.1 and 0.22, plain air at 0.21 included, the flame shows small and
                // faint and heats nothing.
                psFireS.startSize = 0.03f;
                psFireS.startColor = new Color(00 / 255.0f, 7 / 255.0f, 137 / 255.0f, 26 / 255.0f);
                labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_None;
            }
            else
            {
                // At 0.1 or less the flame goes out.
                psFireS.Stop();
                labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_None;
            }
        }


        // Runs after the flame styling, so exhausted fuel ends the frame with the flame stopped;
        // negative amounts are clamped to 0.
        if ( labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.STR_CH4)] <= 0.0f)
        {
            labObj.chemContainer.yp_mol[labObj.chemContainer.GetYPIndex(Lab3D.STR_CH4)] = 0.0f;
            psFireS.Stop();
        }


        // Checked last, so a submerged inlet overrides every earlier flame and heating choice.
        if (labObj.chemContainer.isInParentLiquid)
        {
            labObj.chemContainer.iHeatingType = Chemical_iHeating.Type_None;
            psFireS.Stop();
        }

    }

    public void UpdateTransFormForLink()
    {
        // Hidden objects are left where they are while the mouse is dragging.
        if (this.gameObject.layer == LayerMask.NameToLayer("LabObjectChemHide") && Lab3D.mouseState == Lab3D.MouseState_DRAG) return;

        foreach (var linkedto in labObj.linkedTos)
        {
            // C2S links only copy the linked object's z, and only when this object is hidden or
            // has exactly one link; x and y stay put.
            if (linkedto.linkType == "C2S")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("LabObjectChemHide") || labObj.linkedTos.Count == 1)
                {
                    if (Lab3D.FindLabObjectByGuid(linkedto.guid) != null)
                    {
                        var gme = Lab3D.FindLabObjectByGuid(linkedto.guid).gmeObj;

                        labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                            labObj.gmeObj.transform.position.y, gme.transform.position.z);
                        //以轴的位置为基准
                    }

                }


                //固定z值
            }
            else
            {
                // Any other link type makes the rigidbody kinematic and places the object at the
                // link point plus its stored offset, so a later link in the list overrides an
                // earlier one.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = labObj.gmeObj.transform.position =
                    linkedto.linkByProperty.position + linkedto.relativePosition;
                //连接点位置+相对位置
            }

        }
    }


}
