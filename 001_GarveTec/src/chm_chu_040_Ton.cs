/*
 * Registers this object with Lab3D as a free LabObject that is kept inside the desktop bounds and
 * has one absolute-position link point. Each frame it moves two child objects with it or detaches
 * them, refreshes its link, and snaps itself to whatever it is linked to. Awake builds and adds
 * the LabObject to Lab3D.labObjs before Start clamps it. Update then runs the link refresh,
 * Lab3D.UpdateLinkTos, the snap, and the position and velocity clamps, and refreshes the link
 * again so it matches the clamped transform.
 */
using UnityEngine;
public class chm_chu_040_Ton : MonoBehaviour
{
    LabObject labObj;
    public GameObject gmeObj_1;
    public GameObject gmeObj_2;
    void Awake()
    {
        this.gameObject.name = "消毒棉球"+Lab3D.ObjNameNO++;
        labObj = new LabObject();


        labObj.gmeObj = this.gameObject;
        labObj.name = gameObject.name;
        labObj.showName = "链接11"+ (Lab3D.ObjNameNO-1);

        labObj.parentName = string.Empty;
        labObj.isFreeObject = true;

        labObj.position0 = this.transform.position;
        labObj.eulerAngles0 = this.transform.eulerAngles;
        labObj.scale0 = this.transform.localScale;

        labObj.isCastShadows = true;
        labObj.isRigidbody = false;
        labObj.isUseGravity = false;
        labObj.isKinematic = false;
        labObj.isSeparateXZ = false;

        
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Position uses limit type 2 on all three axes, with the scene's desktop box as its
        // bounds.
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition= new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);
        /////////
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles=new Vector3(0,0,0);

        labObj.limitVXType = 1;
        // Only the Y velocity uses type 2, with the range -10 to 0; the X and Z axes use type 1,
        // like the angle limits.
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;
        labObj.limitMinVelocity = new Vector3(0, -10, 0);
        labObj.limitMaxVelocity=new Vector3(0,0,0);

        labObj.limitAVXType = 1;
        labObj.limitAVYType = 1;
        labObj.limitAVZType = 1;
        labObj.limitMinAngleVelocity=Vector3.zero;
        //link 0
        Lab3D.LinkToProperty linkToProperty = new Lab3D.LinkToProperty();
        linkToProperty.linkType = "绝对位置";
        linkToProperty.linkNameSW = "链接11";
        linkToProperty.position = new Vector3(0, 0, 0);
        linkToProperty.xRevType=2;
        //偏移
        linkToProperty.rangeMin.x = -0.03f;

        linkToProperty.rangeMax.x = 0.03f;

        linkToProperty.yRevType=1;
        linkToProperty.rangeMin.y = 0.001f;
        linkToProperty.zRevType=1;
        linkToProperty.rangeMin.z = 0f;


        labObj.linkToPropertys.Add(linkToProperty);


        //link to 0
        Lab3D.AddTCBoxA(labObj, "链接11");

        Lab3D.labObjs.Add(labObj);
    }

	// Use this for initialization
	void Start ()
    {
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
		// Calling Update here settles the object on its first frame.
		Update();
	}

    public void UpdateLinkByPropertys()
    {
    }
    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty link in labObj.linkToPropertys)
        {
            // The link point follows the object's current world position, so it has to be re-read
            // after every move or clamp.
            link.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("NoCollision") && Lab3D.mouseState == 1)//被吸附在手上
        {
            return;
        }
        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "基座向量")
            {
                if (labObj.gmeObj.GetComponent<Rigidbody>() != null)
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                // The object is placed 0.1248 above the linked point plus the stored offset; a
                // link at (0,1,0) with zero offset gives (0,1.1248,0).
                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition + new Vector3(0f, 0.1248f, 0f);
            }
            else if (labObj.gmeObj.layer == LayerMask.NameToLayer("NoCollision") || labObj.linkedTos.Count == 1)
            {
                GameObject gameObj = null;
                    // For a "基座向量" link, only the z coordinate is copied from the base object, and
                    // x and y are kept.
                    gameObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

                labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, gameObj.transform.position.z);
            }
        }
    }
	void Update ()
    {
        if (this.gameObject.layer == LayerMask.NameToLayer("NoCollision") && Lab3D.mouseState == 1)//被吸附在手上
        {
            this.gmeObj_1.transform.SetParent(this.transform);
            this.gmeObj_2.transform.SetParent(this.transform);
        }
        else if(this.gmeObj_1.transform.parent!=null)
        {
            this.gmeObj_1.transform.SetParent(null);
            this.gmeObj_2.transform.SetParent(null);
        }

        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        // The link data is refreshed before the snap so UpdateTransFormForLink reads the current
        // linkedTos.
        Lab3D.UpdateLinkTos(labObj);

        UpdateTransFormForLink();

        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);


        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }
}
