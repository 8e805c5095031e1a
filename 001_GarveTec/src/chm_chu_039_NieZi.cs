/*
 * Lets this tool pick up one clone of a template object and pass it into a container. The number
 * of children under yp is its only "holding" flag: 1 means only the template is there, and 2 means
 * a clone is held. Start caches child objects and lab records. The trigger callbacks then pose the
 * tool, create the clone at the object named "铁架", and hand it to gmeShiGuan. Update keeps the
 * pose right and destroys the tool once chm_chu.State goes past 1.
 */
using UnityEngine;

public class chm_chu_039_NieZi : MonoBehaviour
{
    public GameObject gmeShiGuan;
    public GameObject gmeGuangKouPing;
    public GameObject gmeGuangKouPingPingGai;
    /// <summary>
    /// Filled in by Start from Lab3D.labObjs. If no record matches, it stays null and the trigger
    /// code will throw.
    /// </summary>
    LabObjectChem labShiGuan;
    LabObjectChem labGuangKouPing;

    GameObject shape1;
    GameObject shape2;
    GameObject yp;
    /// <summary>
    /// yp's child 0. Every clone is copied from it, and it is never moved, so the child at index 1
    /// is always the held clone.
    /// </summary>
    GameObject yp_Prefab;

    public chm_chu_039_S chm_chu;

    // Use this for initialization
    void Start()
    {
        shape1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape1");
        shape2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Shape2");
        yp = Lab3D.GetChildGameObjectStartsWith(gameObject, "yp");
        // yp must already have a child, or GetChild(0) throws.
        yp_Prefab = yp.transform.GetChild(0).gameObject;
        foreach (LabObject i in Lab3D.labObjs)
        {
            if (i.gmeObj == gmeShiGuan)
            {
                labShiGuan = i as LabObjectChem;
            }
            if (i.gmeObj == gmeGuangKouPing)
            {
                labGuangKouPing = i as LabObjectChem;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.layer == LayerMask.NameToLayer("HeightLightEffect"))
        {
            if (Lab3D.mouseState == 1)
            {
                Vector3 angel = transform.localEulerAngles;
                // Only snaps into the pose while nothing is held and the tool is turned about y.
                if (angel.y != 0 && yp.transform.childCount == 1)
                {
                    transform.localEulerAngles = new Vector3(0, 0, 270);
                    transform.position = new Vector3(transform.position.x, 0.07f, 0);
                }
            }
        }

        if (yp.transform.childCount == 1)
        {
            // Exact float test so the pose is set only once. OnTriggerEnter sets y to -0.0003
            // while adding a clone, and the count of 2 then keeps this block from undoing it.
            if (shape1.transform.localPosition.y != -0.0005f)
            {
                shape1.transform.localEulerAngles = new Vector3(272, 90, 270);
                shape1.transform.localPosition = new Vector3(0, -0.0005f, 0);
                shape2.transform.localEulerAngles = new Vector3(272, 270, 270);
            }
        }

        // Any State of 2 or higher removes the tool.
        if (chm_chu.State > 1)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // While anything is linked to labGuangKouPing, every contact is ignored.
        if (labGuangKouPing.linkedBys.Count != 0)
        {
            return;
        }

        if (other.name == gmeGuangKouPing.name)
        {
            if (yp.transform.childCount == 1)
            {
                transform.localEulerAngles = new Vector3(0, 0, 270);
            }
        }
        else if (other.name == "铁架")
        {
            if (yp.transform.childCount == 1)
            {
                shape1.transform.localEulerAngles = new Vector3(270, 90, 270);
                shape1.transform.localPosition = new Vector3(0, -0.0003f, 0);
                shape2.transform.localEulerAngles = new Vector3(272, 270, 270);
                GameObject yp1 = Instantiate(yp_Prefab);
                yp1.transform.position = yp_Prefab.transform.position;
                // Gives the clone a random orientation.
                yp1.transform.localRotation = new Quaternion(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360));
                yp1.transform.localScale = 7 * yp_Prefab.transform.localScale;
                yp1.transform.SetParent(this.yp.transform);
                yp1.name = "氢气";
                yp1.SetActive(true);
                // Each O2 entry loses 0.005 mol, and the container is refreshed after each change.
                // With no O2 entry nothing is taken away, but the clone is still made.
                for (int i = 0; i < labGuangKouPing.chemContainer.yp.Count; i++)
                {
                    if (labGuangKouPing.chemContainer.yp[i].symbol == "O2")
                    {
                        labGuangKouPing.chemContainer.yp_mol[i] -= 0.005f;
                        LabRongQi.UpdateChemContainer(labGuangKouPing.chemContainer, 0f);
                    }
                }
            }
        }
        else if (other.name == gmeShiGuan.name)
        {
            // Tilts to the pose of gmeShiGuan turned -90 degrees about z, only while holding a
            // clone.
            if (yp.transform.childCount == 2)
            {
                transform.localEulerAngles = gmeShiGuan.transform.localEulerAngles - new Vector3(0, 0, 90);
            }
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject == gmeShiGuan)
        {
            // Acts only while holding a clone and with mouseState at 0.
            if (yp.transform.childCount != 1 && Lab3D.mouseState == 0)
            {
                // The clone's position must lie inside some container. The out value is not used.
                if (LabRongQi.WorldPositionInWitchRongQi(yp.transform.GetChild(1).position, out float swd) != null)
                {
                    if (chm_chu.State == 1)
                    {
                        Vector3 angel = gmeShiGuan.transform.localEulerAngles;
                        // At exactly z == 0 the SG_Lod renderer is only switched back on. Once it
                        // is off again at a tilt, the clone is reparented to gmeShiGuan and
                        // becomes a falling solid body. yp's count drops back to 1, so the tool
                        // counts as empty.
                        if (angel.z == 0)
                        {
                            Debug.Log("重设手柄");
                            gmeShiGuan.transform.Find("SG_Lod").GetComponent<MeshRenderer>().enabled = true;
                        }
                        else if (!gmeShiGuan.transform.Find("SG_Lod").GetComponent<MeshRenderer>().enabled)
                        {
                            GameObject child = yp.transform.GetChild(1).gameObject;
                            child.transform.SetParent(gmeShiGuan.transform);
                            child.GetComponent<BoxCollider>().isTrigger = false;
                            child.GetComponent<Rigidbody>().useGravity = true;
                        }
                    }
                }
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        Vector3 angel = transform.localEulerAngles;
        if (other.gameObject == gmeShiGuan)
        {
            if (yp.transform.childCount == 1)
            {
                transform.localEulerAngles = Vector3.zero;
            }
        }
        if (other.gameObject == gmeGuangKouPing)
        {
            angel = transform.localEulerAngles;
            // Resets only while the tool is tilted about z and still holds a clone.
            if ((angel.z != 0) && (yp.transform.childCount == 2))
            {
                transform.localEulerAngles = Vector3.zero;
            }
        }
    }
}
