/*
 * Registers this apparatus with Lab3D on Awake, keeping it within the desktop bounds (up to 3
 * units above the top) and limiting its rotation. Each frame it freezes its physics while it is a
 * clone being dragged, or restores normal physics otherwise, then adds the mass of objects linked
 * to it and darkens the body material once heating has started. Heating begins when its trigger
 * touches an object whose name starts with "DiMian", and only Start clears it. Link positions are
 * published before and after Lab3D moves linked objects, so each step reads the current position.
 */
using UnityEngine;

public class TongChem_052 : MonoBehaviour
{
    LabObject labObj;
    public Material MatBody;
    public GameObject gmeBodyCube;
    GameObject gmeGanGuoQian;

    private bool isHeating = false;

    void Awake()
    {
        // The counter is read and then incremented, so showName subtracts 1 to reuse the same
        // number: with the counter at 5, both names end in 5 and the counter becomes 6.
        gameObject.name = "TongChem_052" + (Lab3D.ObjNameNO++);
        labObj = new LabObject();
        labObj.gmeObj = this.gameObject;
        labObj.name = this.gameObject.name;
        labObj.position0 = transform.position;
        labObj.eulerAngles0 = transform.eulerAngles;
        labObj.scale0 = transform.localScale;
        // Awake needs a Rigidbody on this object to read its mass.
        labObj.mass = gameObject.GetComponent<Rigidbody>().mass;
        labObj.showName = "TongChem_052" + (Lab3D.ObjNameNO - 1);
        labObj.parentName = string.Empty;

        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;
        // Only the upper Y limit is raised, which lets the object be lifted up to 3 units above
        // the desktop while X and Z stay within it.
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y + 3.0f, Lab3D.labScene.desktopMax.z);
        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;
        labObj.limitMinEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
        labObj.limitMaxEulerAngles = new Vector3(45.0f, 90.0f, 90.0f);

        Lab3D.AddTCBoxA(labObj, "TongChem_052"); // add some special properties in there functions.

        labObj.isRigidbody = true;
        labObj.isKinematic = false;
        labObj.isUseGravity = true;
        labObj.isCastShadows = true;
        labObj.isMenuEnable = false;
        labObj.labMenu = new LabMenu();
        labObj.labMenu.iMenuState = new int[2];
        labObj.labMenu.iMenuState[0] = 1;
        labObj.labMenu.iCount = 2;
        labObj.labMenu.strMenu = new string[2];
        labObj.labMenu.strMenu[0] = "复位状态";
        labObj.labMenu.menuPosition = new Vector3(35.0f, 0.0f, 0.0f);
        Lab3D.labObjs.Add(labObj);
    }

    // Use this for initialization
    void Start()
    {
        // The rotation is reset to identity before applying the stored Euler angles, which
        // reproduces the orientation captured in Awake.
        labObj.gmeObj.transform.position = labObj.position0;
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

        gmeGanGuoQian = Lab3D.GetChildGameObjectStartsWith(gameObject, "GanGuoQian");
        // All channels start at 150/255 ≈ 0.588, the value the heating fade counts down from.
        MatBody.color = new Color(150f / 255f, 150f / 255f, 150f / 255f);
        isHeating = false;
    }

    // Update is called once per frame
    void Update()
    {
        Rigidbody rb = labObj.gmeObj.GetComponent<Rigidbody>();
        // mouseState 1 on a CloneObj layer means the clone is being dragged, so it is held still.
        if (gameObject.layer == LayerMask.NameToLayer("CloneObj") && Lab3D.mouseState == 1)
        {
            gmeGanGuoQian.SetActive(true);

            // 防止克隆物体跑动
            if (rb != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = false; // 防止物体掉下，影响操作，操作完成再打开
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = false;
                labObj.gmeObj.GetComponent<Rigidbody>().Sleep();
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, 0.0f, 0.0f);
            }
        }
        else
        {
            gmeGanGuoQian.SetActive(false);

            if (rb != null)
            {
                labObj.gmeObj.GetComponent<Rigidbody>().useGravity = labObj.isUseGravity;
                labObj.gmeObj.GetComponent<Rigidbody>().WakeUp();
                // On release, horizontal velocity is cleared but vertical velocity is kept, so the
                // object can fall without sliding sideways.
                labObj.gmeObj.GetComponent<Rigidbody>().velocity = new Vector3(0.0f, labObj.gmeObj.GetComponent<Rigidbody>().velocity.y, 0.0f);
            }
        }

        // Mass is rebuilt every frame as its own mass plus that of each object linked to it, e.g.
        // 1.0 + 0.5 = 1.5. Clones being dragged are skipped, so they add nothing while moving.
        labObj.mass = 0.0f;
        if (rb != null)
        {
            labObj.mass = rb.mass;
        }

        foreach (Lab3D.LinkedBy linkedBy in labObj.linkedBys)
        {
            LabObject tmpObj = Lab3D.FindLabObjectByGuid(linkedBy.linkByGuid);
            if (Lab3D.mouseState == 1 && tmpObj.gmeObj.layer == LayerMask.NameToLayer("CloneObj"))
            {
                continue;
            }

            labObj.mass += tmpObj.mass;
        }

        if (isHeating)
        {
            // Each channel drops 0.1 per second, so it falls from 0.588 to 0 in about 5.9 seconds.
            MatBody.color = new Color(MatBody.color.r - Time.deltaTime * 0.1f, MatBody.color.g - Time.deltaTime * 0.1f, MatBody.color.b - Time.deltaTime * 0.1f);
        }

        // Properties are published, Lab3D updates the links, this object is moved and clamped,
        // then the properties are published again so they hold the final position.
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
        Lab3D.UpdateLinkTos(labObj);
        UpdateTransFormForLink();
        Lab3D.FixPosition(labObj);
        Lab3D.FixVelocity(labObj);
        UpdateLinkByPropertys();
        UpdateLinkToPropertys();
    }

    void OnTriggerStay(Collider other)
    {
        // Heating stays on once set; nothing here turns it off when contact ends.
        if (other.gameObject.name.StartsWith("DiMian"))
        {
            isHeating = true;
        }
    }

    public void UpdateLinkByPropertys()
    {
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            // Objects that reference this one read its position through these entries.
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // A dragged clone is a reference for other objects and must not be moved by its own links.
        if (gameObject.layer == LayerMask.NameToLayer("CloneObj") && Lab3D.mouseState == 1)
        {
            // 如果是克隆体，有别的物体要参考克隆体的位置，但是克隆体本身的位置不应该受别人控制
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            switch (linkedTo.linkType)
            {
                case "绑定":
                    // A "绑定" link applies only to a clone or to an object with exactly one link,
                    // and it copies only the target's Z coordinate.
                    if (labObj.gmeObj.layer != LayerMask.NameToLayer("CloneObj") && labObj.linkedTos.Count != 1)
                    {
                        continue;
                    }

                    if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
                    {
                        continue;
                    }

                    GameObject linkTogmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;
                    labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x,
                        labObj.gmeObj.transform.position.y, linkTogmeObj.transform.position.z);
                    break;
                default:
                    // Any other link type makes the body kinematic so physics doesn't fight the
                    // placement, then sets it at the linked position plus the stored offset.
                    labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;
                    labObj.gmeObj.transform.position = labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                    break;
            }
        }
    }
}
