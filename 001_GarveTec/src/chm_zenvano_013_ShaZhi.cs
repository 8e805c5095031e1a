/*
 * A draggable desktop component that registers itself as a LabObject and, each frame, follows its
 * links and clamps its position. If its trigger touches a registered "点[" object while this
 * component is on the Default layer, it snaps onto that object and starts a looping up-and-down
 * tween. After more than four seconds it sets isCaShi on that object's chm_zenvano_013_LvBo and
 * stops. OnTriggerEnter and Update share three fields: MoCaToMeiTiao, timeToMoCa and meiTiao. A
 * nonzero timeToMoCa blocks new contacts until the run ends.
 */
using DG.Tweening;
using UnityEngine;


public class chm_zenvano_013_ShaZhi : MonoBehaviour
{
    LabObject labObj;//标准组件
    bool MoCaToMeiTiao;//是否在摩擦梅提奥？

    float timeToMoCa;//摩擦梅提奥的时间

    GameObject meiTiao;

    GameObject shapeMeiTiao;//梅提奥身上的外形

    LabObject labMeiTiao;//梅提奥的labobj

    void Awake()
    {
        labObj = new LabObjectChem();
        labObj.gmeObj = gameObject;//关联gameObject
        // The counter is post-incremented, so showName reuses the number just taken: if ObjNameNO
        // is 5, the name is "实验组件5", the counter becomes 6 and showName is "ShaZhi5".
        gameObject.name = "实验组件" + (Lab3D.ObjNameNO++);//重新命名gameObject
        labObj.name = gameObject.name;//自己用的名字
        labObj.showName = "ShaZhi" + (Lab3D.ObjNameNO - 1);
        labObj.prefabName = string.Empty;//关联的名字，初始为：string.Empty
        labObj.parentName = string.Empty;//关联的父名字，初始为：string.Empty

        labObj.isRigidbody = false;
        labObj.isKinematic = false;
        labObj.isFreeObject = true;
        labObj.isUseGravity = false;

        labObj.isCastShadows = true;//是否投射阴影


        // These are captured here so that Start can restore the same transform.
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;


        labObj.limitPXType = 2;//在桌面内
        labObj.limitPYType = 2;//桌面
        labObj.limitPZType = 2;//在桌面内
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.001f, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        labObj.limitEXType = 0;
        labObj.limitEYType = 1;
        labObj.limitEZType = 0;
        labObj.limitMinEulerAngles = new Vector3(0, 0, 0);


        Lab3D.AddTCBoxA(labObj, "拖动移动位置");
        Lab3D.labObjs.Add(labObj);//添加到List
    }
    // Use this for initialization
    void Start()
    {
        //恢复刚体位置、欧拉角、localScale
        labObj.gmeObj.transform.position = labObj.position0;
        // The rotation is reset to identity and then rotated by the captured angles, so earlier
        // rotation does not add up.
        labObj.gmeObj.transform.rotation = Quaternion.identity;
        labObj.gmeObj.transform.Rotate(labObj.eulerAngles0);
        labObj.gmeObj.transform.localScale = labObj.scale0;
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // Running Update here applies links and clamping before the first frame.
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        // This runs once, because it sets limitEXType to 1. The first time the object is on the
        // Default layer, the minimum height rises from 0.001 to 0.03 above the desktop.
        if (labObj.limitEXType == 0 && gameObject.layer == LayerMask.NameToLayer("Default"))
        {
            labObj.limitEXType = 1;
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.03f, Lab3D.labScene.desktopMin.z);
        }

        // timeToMoCa is zero only on the first contact frame, because the block below adds
        // deltaTime in the same frame, so the tween starts once per contact.
        if (MoCaToMeiTiao && timeToMoCa == 0)
        {
            Vector3[] thisPos;
            thisPos = new Vector3[2];

            // The end point is 0.045 below the current position, with x shifted by -0.03 times the
            // sine of the z euler value.
            thisPos[0] = transform.position + new Vector3(-0.03f * Mathf.Sin(transform.localEulerAngles.z), -0.045f, 0);

            thisPos[1] = transform.position;

            PingPong(thisPos[1], thisPos[0]);

            if (shapeMeiTiao != null)
            {
                // The colour fade lasts 4 seconds, the same length as the threshold below.
                shapeMeiTiao.GetComponent<SkinnedMeshRenderer>().material.DOColor(new Color(1, 1, 1, 1), 4);
            }
        }

        if (MoCaToMeiTiao)
        {
            meiTiao.layer = LayerMask.NameToLayer("HighLayer");
            gameObject.layer = LayerMask.NameToLayer("HighLayer");
            if (meiTiao.transform.parent != null)
            {
                meiTiao.transform.parent.gameObject.layer = LayerMask.NameToLayer("HighLayer");
            }

            timeToMoCa += Time.deltaTime;
            meiTiao.GetComponent<chm_zenvano_013_LvBo>().isMoCaing = true;

            // Resetting timeToMoCa to zero lets OnTriggerEnter accept a new contact. The looping
            // tween is paused because PingPong would otherwise keep restarting it.
            if (timeToMoCa > 4)
            {
                //摩擦梅提奥
                meiTiao.GetComponent<chm_zenvano_013_LvBo>().isCaShi = true;
                meiTiao.GetComponent<chm_zenvano_013_LvBo>().isMoCaing = false;
                MoCaToMeiTiao = false;
                meiTiao = null;
                if (DOTween.IsTweening(transform))
                {
                    transform.DOPause();
                }
                timeToMoCa = 0;
            }
        }

        // Positions are pushed to links both before and after clamping, so linked objects see the
        // final position.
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
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    //Update Transform
    public void UpdateTransFormForLink()
    {
        // Links are not followed while the object is on the Default layer and mouseState is 1.
        if (gameObject.layer == LayerMask.NameToLayer("Default") && Lab3D.mouseState == 1)
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            // This link type copies only the linked object's z value and keeps x and y. Any other
            // link type sets the position to the link's position plus its offset, so with several
            // such links the last one wins.
            if (linkedTo.linkType == "质点位置XZ")
            {
                if (labObj.gmeObj.layer == LayerMask.NameToLayer("Default") || labObj.linkedTos.Count == 1)
                {
                    GameObject linkedObject = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, linkedObject.transform.position.z);
                }
            }
            else
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!other.name.StartsWith("点["))
        {
            return;
        }

        if (gameObject.layer != LayerMask.NameToLayer("Default"))
        {
            return;
        }

        if (timeToMoCa != 0)
        {
            return;
        }

        meiTiao = other.gameObject;
        shapeMeiTiao = Lab3D.GetChildGameObjectByName(meiTiao, "梅提奥外形");

        // The LabObject whose gmeObj is the touched object is found here; if there is none, the
        // contact is ignored.
        foreach (LabObject child in Lab3D.labObjs)
        {
            if (child.gmeObj != meiTiao)
            {
                continue;
            }
            labMeiTiao = child;
        }
        if (labMeiTiao == null)
        {
            return;
        }

        Vector3 meiTiaoEuler = labMeiTiao.gmeObj.transform.localEulerAngles;
        // localEulerAngles lies between 0 and 360, so only an x tilt from 0 to just under 1 degree
        // passes; a value such as 359 is rejected.
        if (!(meiTiaoEuler.x < 1))
        {
            return;
        }

        if (other.GetComponent<chm_zenvano_013_LvBo>().isCaShi)
        {
            return;
        }

        if (other.GetComponent<chm_zenvano_013_LvBo>().hasRanShao)
        {
            return;
        }

        gameObject.layer = LayerMask.NameToLayer("HighLayer");
        transform.localEulerAngles = other.transform.localEulerAngles;
        // The component snaps to the touched object's rotation and sits 0.01 to the left of it and
        // 0.02 above it.
        transform.position = other.transform.position + new Vector3(-0.01f, 0.02f, 0);
        MoCaToMeiTiao = true;//是否在魔察
    }

    void PingPong(Vector3 from, Vector3 to)
    {
        // Each finished move starts the reverse move, so the motion loops until DOPause stops it.
        transform.DOMove(to, 1f).OnComplete(() => PingPong(to, from));
    }
}
