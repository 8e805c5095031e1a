/*
 * Drives a chemistry-lab scene in which a tool picks calcium carbonate out of a wide-mouth jar and
 * drops it into a test tube. One script plays two roles, chosen by the object's name: the tool
 * ("药品", role "出") and the single pellet it carries ("进", role "进"). The tool's trigger callbacks
 * step _NZstate: touching "barrebouchon" arms it (1), Update then clones the CaCO3_yp template
 * under NZYP and takes 0.005 from the jar (2), and releasing over the tube resets it (0). The
 * pellet then falls into the tube, snaps to GT, adds 0.005 CaCO3 there and destroys itself,
 * cracking the tube if the tube is upright.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class chm_chu_008_YP : MonoBehaviour
{
    /// <summary>
    /// Local rotation the pellet had when it was spawned, restored once it comes to rest at the
    /// tube bottom.
    /// </summary>
    Vector3 Yp_rotate;
    public GameObject gmeShiGuan;
    public GameObject gmeGuanKouPin;
    public GameObject gmePinGai;
    LabObjectChem LabGuanKouPin;
    LabObjectChem LabShiGuan;
    GameObject GT;
    GameObject CaCO3_yp;//碳酸钙药品预制件
    GameObject Shiguan_LieWen;//试管裂纹子物体
    GameObject TishiText;
    string type;
    GameObject P1, P2;
    GameObject NZyp;
    /// <summary>
    /// Pick-up state: 0 idle, 1 armed by touching "barrebouchon", 2 holding a pellet, 3 pellet
    /// restored at the tube bottom.
    /// </summary>
    int _NZstate = 0;
    GameObject nz_yp;
    bool _IsCaCO3 = false;
    /// <summary>
    /// Set when the tool tilts over the jar and cleared when it enters the tube while holding;
    /// while set and holding, moving 0.12 or more from the jar levels the tool again.
    /// </summary>
    bool _NZCanBeRotate = false;
    

    /// <summary>
    /// Sets the role from the object's name and creates a hidden hint text under
    /// "CameraController_Wheel", shown later when a pellet lands in an upright tube.
    /// </summary>
    private void Awake()
    {
        if (this.gameObject.name == "进")
        {
            type = "进";
        }
        else if (this.gameObject.name == "药品")
        {
            type = "出";
        }

        if(TishiText == null)
        {
            TishiText = Instantiate(Resources.Load("3DLabTishi"), new Vector3(0, 38.9f, 0), Quaternion.identity) as GameObject;
            TishiText.name = "tishiText";

            TishiText.transform.parent = GameObject.Find("CameraController_Wheel").transform;

            TishiText.GetComponent<RectTransform>().anchoredPosition = new Vector3(0, 38.9f, 0);
            TishiText.transform.localPosition = new Vector3(TishiText.transform.localPosition.x, TishiText.transform.localPosition.y, 0);
            TishiText.transform.localScale = new Vector3(1, 1, 1);
            TishiText.GetComponent<Text>().text = "点击管口义U从管口瞰锥E迸乱j物x";

            TishiText.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the tube's crack mesh and GT anchor and the jar's CaCO3_yp template; in the tool role
    /// it also finds the jaws and holder and sets the jaws to their open pose.
    /// </summary>
    void Start()
    {
        Shiguan_LieWen = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "caidieguanzi");
        GT = Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "GT");
        CaCO3_yp = Lab3D.GetChildGameObjectStartsWith(gmeGuanKouPin, "CaCO3_yp");

        if (type == "出")
        {
            this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);

            P1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "p1");
            P2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "p2");
            NZyp = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "NZYP");

            P1.transform.localEulerAngles = new Vector3(272, 90, 270);
            P1.transform.localPosition = new Vector3(0, -0.000498288f, 0);
            P2.transform.localEulerAngles = new Vector3(272, 270, 270);
        }

        // Links both scene objects to their lab records, which hold the chemical containers
        // changed below.
        foreach (var lab in Lab3D.labObjs)
        {
            if (lab.gmeObj == gmeGuanKouPin)
                LabGuanKouPin = lab as LabObjectChem;
            if (lab.gmeObj == gmeShiGuan)
                LabShiGuan = lab as LabObjectChem;
        }
    }

    /// <summary>
    /// Re-reads the role every frame because a spawned pellet is renamed "进" only after Instantiate
    /// returns, so its Awake sees the clone's default name and leaves type unset.
    /// </summary>
    void Update()
    {
        if (this.gameObject.name == "进")
        {
            type = "进";
        }
        else if (this.gameObject.name == "药品")
        {
            type = "出";
        }

        if (type == "进")
        {
            // Pellet role: once parented to the tube and at or below its pivot height, within 0.03
            // horizontally, it is pinned to GT and made kinematic.
            if (this.transform.parent == gmeShiGuan.transform)
            {
                if (this.transform.position.y <= gmeShiGuan.transform.position.y)
                {
                    //药品接触到试管底部
                    if (Mathf.Abs(this.transform.position.x - gmeShiGuan.transform.position.x) <= 0.03f)
                    {
                        // Snapping to GT exactly makes the Vector3 equality check below true in
                        // this same frame.
                        this.transform.position = GT.transform.position;

                        base.transform.GetComponent<BoxCollider>().isTrigger = true;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().isKinematic = true;

                        if (_NZstate == 2)
                        {
                            //还原药品
                            this.transform.localEulerAngles = Yp_rotate;
                            _NZstate = 3;
                        }
                    }
                }
            }

            // On reaching GT the pellet transfers 0.005 CaCO3 into the tube; if the tube's z angle
            // is exactly 0 (upright) the crack mesh replaces the ShiguanYP mesh and the hint
            // appears.
            if (this.transform.position == GT.transform.position)
            {
                LabShiGuan.chemContainer.AddYP("CaCO3", 0.005f);

                if (gmeShiGuan.transform.localEulerAngles.z == 0)
                {
                    Shiguan_LieWen.GetComponent<MeshRenderer>().enabled = true;
                    Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "ShiguanYP").gameObject.GetComponent<MeshRenderer>().enabled = false;

                    TishiText.SetActive(true);

                    Debug.Log("CaCO3 added");
                }

                // Destroyed in every case once at GT, so the amount is added just once per pellet.
                Destroy(this.gameObject);
            }
        }

        if (type == "出")
        {
            // Tool role: NZYP having no "进" child means the tool is empty.
            if (NZyp.transform.Find("进") == null)
            {
                // Spawns a pellet only when armed and the jar's linkedBys list is empty; moving to
                // state 2 stops a second spawn on later frames.
                if (_NZstate == 1 && LabGuanKouPin.linkedBys.Count == 0)
                {
                    // The clone gets a random rotation built from four random components, which is
                    // saved in Yp_rotate after parenting.
                    nz_yp = Instantiate(CaCO3_yp, NZyp.transform.position, new Quaternion(UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360), UnityEngine.Random.Range(0, 360)));
                    nz_yp.SetActive(true);
                    nz_yp.name = "进";

                    nz_yp.transform.parent = NZyp.transform;

                    Yp_rotate = nz_yp.transform.localEulerAngles;

                    //减少广口瓶内药品
                    for (int i = 0; i < LabGuanKouPin.chemContainer.yp.Count; i++)
                    {
                        if (LabGuanKouPin.chemContainer.yp[i].symbol == "CaCO3")
                        {
                            LabGuanKouPin.chemContainer.yp_mol[i] -= 0.005f;

                            LabRongQi.UpdateChemContainer(LabGuanKouPin.chemContainer, 0);
                        }
                    }

                    _NZstate = 2;
                }

                // Empty tool: jaws held in the open pose, pitch 272.
                P1.transform.localEulerAngles = new Vector3(272, 90, 270);
                P1.transform.localPosition = new Vector3(0, -0.000498288f, 0);
                P2.transform.localEulerAngles = new Vector3(272, 270, 270);
            }
            else
            {
                //还原胶头
                P1.transform.localEulerAngles = new Vector3(271, 90, 270);
                // Holding: jaws closed to pitch 271 and shifted up.
                P1.transform.localPosition = new Vector3(0, -0.0002f, 0);
                P2.transform.localEulerAngles = new Vector3(271, 270, 270);
            }

            // The jar's colliders are turned off while a pellet is held, so only the empty tool
            // can trigger against the jar.
            if (NZyp.transform.Find("进") == null)
            {
                gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = true;
                gmeGuanKouPin.GetComponent<SphereCollider>().enabled = true;
            }
            else
            {
                gmeGuanKouPin.GetComponent<CapsuleCollider>().enabled = false;
                gmeGuanKouPin.GetComponent<SphereCollider>().enabled = false;

                if (Vector3.Distance(NZyp.transform.position, gmeGuanKouPin.transform.position) >= 0.12f)
                {
                    if (_NZCanBeRotate)
                    {
                        this.transform.localEulerAngles = new Vector3(0, 0, 0);
                    }
                }
            }

            // While tilted to the pick-up angle the tool is kept from dropping below a fixed
            // height.
            if (this.transform.localEulerAngles == new Vector3(0, 0, 270))
            {
                if (this.transform.position.y < 0.05605631f)
                {
                    this.transform.position = new Vector3(this.transform.position.x, 0.05605631f, this.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Tool role only: touching the jar tilts an empty tool; touching "barrebouchon" closes the
    /// jaws and arms pick-up if the jar's linkedBys list is empty; entering the tube while holding
    /// aligns the tool 90 degrees off the tube's z angle.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (type == "出")
        {
            if (other.name == gmeGuanKouPin.name)
            {
                if (LabGuanKouPin.linkedBys.Count == 0 && NZyp.transform.Find("进") == null)
                {
                    base.transform.localEulerAngles = new Vector3(0, 0, 270);

                    _NZCanBeRotate = true;
                }
            }
            else if (other.name == "barrebouchon")
            {
                P1.transform.localEulerAngles = new Vector3(271, 90, 270);
                P1.transform.localPosition = new Vector3(0, -0.0002f, 0);
                P2.transform.localEulerAngles = new Vector3(271, 270, 270);

                if (LabGuanKouPin.linkedBys.Count == 0)
                {
                    _NZstate = 1;
                }
            }
            else if (other.name == gmeShiGuan.name)
            {
                if (NZyp.transform.Find("进") != null)
                {
                    _NZCanBeRotate = false;

                    base.transform.localEulerAngles = gmeShiGuan.transform.localEulerAngles - new Vector3(0, 0, 90);
                }
            }
        }
    }

    /// <summary>
    /// Levels the tool on leaving the jar while holding, or on leaving the tube while empty.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (type == "出")
        {
            if (other.name == gmeGuanKouPin.name)
            {
                if (NZyp.transform.Find("进") != null)
                {
                    base.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
            else if (other.name == gmeShiGuan.name)
            {
                if (NZyp.transform.Find("进") == null)
                {
                    base.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Pellet role: while the mouse state is 0 the pellet becomes solid with gravity and is
    /// parented to the tube, unless the tube is cracked or its ShiguanYP mesh is hidden, in which
    /// case it stays a kinematic trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (type == "进")
        {
            if (other.name == gmeShiGuan.name)
            {
                if (Lab3D.mouseState == 0)
                {
                    base.GetComponent<BoxCollider>().isTrigger = false;
                    GetComponent<Rigidbody>().useGravity = true;

                    if (!Shiguan_LieWen.GetComponent<MeshRenderer>().enabled && Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "ShiguanYP").gameObject.GetComponent<MeshRenderer>().enabled)
                    {
                        this.transform.SetParent(gmeShiGuan.transform);
                    }
                    else
                    {
                        base.transform.GetComponent<BoxCollider>().isTrigger = true;
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().isKinematic = true;
                    }
                }

                // A pellet within 0.01 horizontally and below the tube's pivot is pinned straight
                // to GT.
                if (Mathf.Abs(this.transform.position.x - gmeShiGuan.transform.position.x) <= 0.01f)
                {
                    if (this.transform.position.y < gmeShiGuan.transform.position.y)
                    {
                        this.transform.position = GT.transform.position;
                    }
                }

                // The pellet turns back into a trigger once aligned with the tube pivot, using
                // height when the tube is upright and horizontal offset when it is tilted.
                Vector3 angles = gmeShiGuan.transform.localEulerAngles;
                if (angles.z == 0)
                {
                    Vector3 pos = this.transform.position;
                    if (Mathf.Abs(pos.y - gmeShiGuan.transform.position.y) <= 0.01f)
                    {
                        base.transform.GetComponent<BoxCollider>().isTrigger = true;
                    }
                }
                else
                {
                    Vector3 pos = this.transform.position;
                    if (Mathf.Abs(pos.x - gmeShiGuan.transform.position.x) <= 0.01f)
                    {
                        base.transform.GetComponent<BoxCollider>().isTrigger = true;
                    }
                }
            }
        }

        if (type == "出")
        {
            // Releases the held pellet when the tool is holding (state 2) within 0.12547 of the
            // tube and the mouse state is 0; it is detached only if the tube is intact, but the
            // state resets either way.
            if (other.name == gmeShiGuan.name && _NZstate == 2 && NZyp.transform.Find("进") != null
                && Juli(gmeShiGuan.transform.position, NZyp.transform.position) < 0.12547f && Lab3D.mouseState == 0)
            {
                NZyp.transform.Find("进").GetComponent<BoxCollider>().isTrigger = false;

                if (!Shiguan_LieWen.GetComponent<MeshRenderer>().enabled && Lab3D.GetChildGameObjectStartsWith(gmeShiGuan, "ShiguanYP").gameObject.GetComponent<MeshRenderer>().enabled)
                {
                    NZyp.transform.Find("进").transform.parent = null;
                }

                _NZstate = 0;
            }

            // While the jar's linkedBys list is non-empty, a tool inside the jar's trigger is
            // pushed up to at least 0.1232.
            if (other.name == gmeGuanKouPin.name && LabGuanKouPin.linkedBys.Count != 0)
            {
                if (this.transform.position.y < 0.1231f)
                {
                    this.transform.position = new Vector3(this.transform.position.x, 0.1232f, this.transform.position.z);
                }
            }
        }
    }

    /// <summary>
    /// Straight-line distance between two points; for example (0,0,0) and (3,4,0) give sqrt(9+16+0)
    /// = 5.
    /// </summary>
    float Juli(Vector3 start, Vector3 end)
    {
        float distance = 0;

        Vector3 offset = start - end;

        distance = Mathf.Sqrt(Mathf.Pow(offset.x, 2) + Mathf.Pow(offset.y, 2) + Mathf.Pow(offset.z, 2));

        return distance;
    }
}
