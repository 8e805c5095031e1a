/*
 * Drives a lab sample that the user holds and tilts onto another sample to draw a scratch mark on
 * it. Awake registers the object with Lab3D along with its position, velocity and angle limits.
 * Each Update either puts it in held mode or drops it back to upright physics, clamps it to the
 * desktop, and syncs its link data. While held, a downward ray from the Dot child picks the
 * surface below. OnTriggerEnter, the Update state field and OnTriggerExit together start, stretch
 * and finish one Huaheng mark at a time.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class chm_chu_048_JinShu : MonoBehaviour
{
    private GameObject gmeObjMain;
    private LabObjectChem labObj;
    /// <summary>
    /// Set only from the name prefix in Awake; the specific prefixes are tested before the bare
    /// one, so a name such as "细口瓶_2..." gets "细口瓶2" and not "细口瓶". It stays null when no prefix
    /// matches, and then no scratch rule in Update applies.
    /// </summary>
    private string mlType;

    /// <summary>
    /// The Huaheng copy being stretched; it is set in state 1 and dropped when the stroke ends,
    /// while the copy itself stays parented to the scratched object.
    /// </summary>
    public GameObject gmehh;
    private GameObject Dot;
    private GameObject gmehit;
    private Vector3 StartDot;
    private Vector3 EndDot1;
    private Vector3 EndDot2;
    /// <summary>
    /// Previous hit x, used to tell which way the ray is moving; 0 is read as no earlier sample.
    /// </summary>
    private float _Oldx;
    private float _Offset;
    private bool _CanBeHuaheng;
    /// <summary>
    /// 0 idle, 1 armed by OnTriggerEnter, 2 stretching the mark in Update.
    /// </summary>
    private int state = 0;

    private void Awake()
    {
        gmeObjMain = gameObject;

        if (gmeObjMain.name.StartsWith("细口瓶_1"))
        {
            mlType = "细口瓶1";
        }
        else if (gmeObjMain.name.StartsWith("细口瓶_2"))
        {
            mlType = "细口瓶2";
        }
        else if (gmeObjMain.name.StartsWith("细口瓶_3"))
        {
            mlType = "细口瓶3";
        }
        else if (gmeObjMain.name.StartsWith("细口瓶"))
        {
            mlType = "细口瓶";
        }

        labObj = new LabObjectChem();
        labObj.gmeObj = gmeObjMain;
        labObj.name = gmeObjMain.name;
        // Post-increment, so each instance takes the current counter and leaves the next number
        // for the following one.
        labObj.showName = "细口瓶" + Lab3D.ObjNameNO++;
        labObj.parentName = "";
        labObj.chemContainer.labObj = this.labObj;

        labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);
        labObj.limitMaxPosition = new Vector3(Lab3D.labScene.desktopMax.x, Lab3D.labScene.desktopMax.y, Lab3D.labScene.desktopMax.z);

        //限制速度(在任何保持静止的方向都给0)
        labObj.limitMaxVelocity = new Vector3(0, 0, 0);
        // With the max at 0, only the y range allows motion, from -10 up to 0.
        labObj.limitMinVelocity = new Vector3(0, -10.000f, 0);

        //限制角度
        labObj.limitMinEulerAngles = new Vector3(-90.000f, 0f, 0);

        //X Y Z A B C
        labObj.limitPXType = 2;
        labObj.limitPYType = 2;
        labObj.limitPZType = 2;

        labObj.limitVXType = 1;
        labObj.limitVYType = 2;
        labObj.limitVZType = 1;

        labObj.limitEXType = 1;
        labObj.limitEYType = 1;
        labObj.limitEZType = 1;

        // The collider box is registered before the object joins labObjs.
        Lab3D.AddTCBoxA(labObj, "TCBoxA");

        Lab3D.labObjs.Add(labObj);
    }

    void Start()
    {
        // Update reads Dot.transform on every held frame, so the prefab needs a child whose name
        // starts with "Dot".
        Dot = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot");
    }

    void Update()
    {
        // Held mode: the object is dragged with the left button and sits on the LabShou layer.
        if (Lab3D.mouseState == Lab3D.MouseState.LEFT_MOUSE && gameObject.layer == LayerMask.NameToLayer("LabShou"))
        {
            labObj.limitMinEulerAngles = new Vector3(0f, 180f, 148f);
            // Raises the lowest allowed height by 0.142 while held, so the tilted sample hovers
            // above the desktop.
            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y + 0.142f, Lab3D.labScene.desktopMin.z);

            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            // It is a trigger while held, so touching another sample fires OnTriggerEnter instead
            // of a collision.
            gameObject.GetComponent<BoxCollider>().isTrigger = true;

            Ray ray = new Ray(Dot.transform.position, Vector3.down);

            RaycastHit hit;
            // Looks 0.5 units straight down from Dot; on a miss _CanBeHuaheng keeps its value from
            // the last hit frame.
            if (Physics.Raycast(ray, out hit, 0.500f))
            {
                if (mlType == "细口瓶1")
                {
                    // Type 1 accepts any name with the bare prefix, which also covers the _2 and
                    // _3 names.
                    if (hit.transform.name.StartsWith("细口瓶_2") || hit.transform.name.StartsWith("细口瓶_3") || hit.transform.name.StartsWith("细口瓶"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
                else if (mlType == "细口瓶2")
                {
                    if (hit.transform.name.StartsWith("细口瓶_3"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
                else if (mlType == "细口瓶3")
                {
                    _CanBeHuaheng = false;
                }
                else if (mlType == "细口瓶")
                {
                    if (hit.transform.name.StartsWith("细口瓶_2") || hit.transform.name.StartsWith("细口瓶_3"))
                    {
                        _CanBeHuaheng = true;
                    }
                    else
                    {
                        _CanBeHuaheng = false;
                    }
                }
            }

            // Scratching needs both a harder metal below and the sample tilted to the 148 degree z
            // angle set while held; within 1 degree counts. A frame whose ray misses leaves the
            // scratch as it is.
            if (_CanBeHuaheng == true && hit.transform != null && Mathf.Abs(transform.localEulerAngles.z - 148f) < 1)
            {
                if (hit.transform.gameObject != null)
                {
                    gmehit = hit.transform.gameObject;
                }

                if (state == 1)
                {
                    // StartDot marks where the stroke began, and the later extension tests compare
                    // against it.
                    StartDot = hit.point;

                    GameObject gmeHuaheng = Lab3D.GetChildGameObjectStartsWith(hit.transform.gameObject, "Huaheng");

                    // Clones the target's own Huaheng child at the hit point and parents it to the
                    // target, so the mark moves with that object.
                    gmehh = Instantiate(gmeHuaheng, new Vector3(hit.point.x, 0.0055f, hit.point.z), new Quaternion(0, 0, 0, 0));
                    gmehh.transform.SetParent(hit.transform);

                    Lab3D.GetChildGameObjectStartsWith(gmehh, "Dot1").transform.position = new Vector3(hit.point.x, 0.0026f, hit.point.z);
                    EndDot1 = new Vector3(hit.point.x, 0.0026f, hit.point.z);
                    // Both end records start at the first contact point.
                    EndDot2 = EndDot1;

                    if (gmehh != null)
                    {
                        state = 2;
                    }
                }
                else if (state == 2)
                {
                    if (gmehh != null)
                    {
                        GameObject gmeDot2 = Lab3D.GetChildGameObjectStartsWith(gmehh, "Dot2");
                        GameObject gmeDot1 = Lab3D.GetChildGameObjectStartsWith(gmehh, "Dot1");

                        if (gmeDot2 != null)
                        {
                            if (_Oldx != 0)
                            {
                                // Signed step since the last frame, e.g. _Oldx 0.10 and hit 0.12
                                // give 0.02, a move to the right.
                                _Offset = hit.point.x - _Oldx;
                            }
                            _Oldx = hit.point.x;

                            // Right of Dot1: when moving right past StartDot, Dot1 and Dot2, Dot2
                            // follows the hit and EndDot1 records it, so the mark only grows. When
                            // moving back left, Dot2 is held at EndDot1.
                            if (hit.point.x >= gmeDot1.transform.position.x)
                            {
                                if (_Offset > 0)
                                {
                                    if (hit.point.x > StartDot.x && hit.point.x > gmeDot1.transform.position.x && hit.point.x >= gmeDot2.transform.position.x)
                                    {
                                        gmeDot2.transform.position = hit.point;
                                        EndDot1 = gmeDot2.transform.position;
                                    }
                                }
                                else
                                {
                                    if (hit.point.x > StartDot.x && hit.point.x > gmeDot1.transform.position.x)
                                    {
                                        gmeDot2.transform.position = EndDot1;
                                    }
                                }
                            }

                            // Mirror case on the left: when moving left past StartDot and Dot2,
                            // Dot1 follows the hit and EndDot2 records it. A step back to the
                            // right pins Dot1 at EndDot2.
                            if (hit.point.x < gmeDot1.transform.position.x)
                            {
                                if (_Offset > 0)
                                {
                                    if (hit.point.x < StartDot.x && hit.point.x < gmeDot2.transform.position.x)
                                    {
                                        gmeDot1.transform.position = EndDot2;
                                    }
                                }
                                else
                                {
                                    if (hit.point.x < StartDot.x && hit.point.x <= gmeDot1.transform.position.x && hit.point.x < gmeDot2.transform.position.x)
                                    {
                                        gmeDot1.transform.position = hit.point;
                                        EndDot2 = gmeDot1.transform.position;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (state == 3)
                {
                    gmehh = null;
                    state = 0;
                }
            }
        }
        else
        {
            // Not held: the angle limit and the actual angle return to upright (-90, 0, 0), and
            // gravity with solid collision comes back.
            labObj.limitMinEulerAngles = new Vector3(-90f, 0f, 0);

            transform.localEulerAngles = new Vector3(-90f, 0f, 0);

            labObj.limitMinPosition = new Vector3(Lab3D.labScene.desktopMin.x, Lab3D.labScene.desktopMin.y, Lab3D.labScene.desktopMin.z);

            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().useGravity = true;
            gameObject.GetComponent<BoxCollider>().isTrigger = false;
        }

        // Desktop floor: at or below desktopMin.y the body is frozen and snapped to that height so
        // it cannot sink through.
        if (transform.position.y <= Lab3D.labScene.desktopMin.y)
        {
            gameObject.GetComponent<Rigidbody>().useGravity = false;
            gameObject.GetComponent<Rigidbody>().isKinematic = true;

            transform.position = new Vector3(transform.position.x, Lab3D.labScene.desktopMin.y, transform.position.z);
        }

        // Link records are refreshed before the link properties take this frame's position, and
        // the position from links is applied last.
        Lab3D.UpdateLinkTos(labObj);

        UpdateLinkByPropertys();

        UpdateLinkToPropertys();

        UpdateTransFormForLink();
    }

    void OnTriggerEnter(Collider other)
    {
        // Ignores its own collider and anything on the "tuo" layer, and arms only when the last
        // ray hit allowed scratching.
        if (other.gameObject == gameObject)
        {
            return;
        }
        if (other.transform.gameObject.layer == LayerMask.NameToLayer("tuo"))
        {
            return;
        }
        if (_CanBeHuaheng == false)
        {
            return;
        }
        // Arming only from 0 stops a new contact from restarting a stroke that is already under
        // way.
        if (state == 0)
        {
            state = 1;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Leaving any non-"tuo" collider in state 2 ends the stroke; the drawn mark stays and the
        // next contact starts a new one.
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("tuo"))
        {
            if (gmehh != null)
            {
                if (state == 2)
                {
                    gmehh = null;
                    state = 0;
                }
            }
        }
    }
    public void UpdateLinkByPropertys()
    {
        foreach (Lab3D.LinkByProperty linkByProperty in labObj.linkByPropertys)
        {
            // Each link property the object owns follows its current world position.
            linkByProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateLinkToPropertys()
    {
        foreach (Lab3D.LinkToProperty linkToProperty in labObj.linkToPropertys)
        {
            linkToProperty.position = labObj.gmeObj.transform.position;
        }
    }

    public void UpdateTransFormForLink()
    {
        // While held, the drag alone sets the position and links are not applied.
        if (gmeObjMain.layer == LayerMask.NameToLayer("LabShou") && Lab3D.mouseState == Lab3D.MouseState.LEFT_MOUSE)
        {
            return;
        }

        foreach (Lab3D.LinkedTo linkedTo in labObj.linkedTos)
        {
            if (linkedTo.linkType != "六角空心螺帽")
            {
                // Any other link type pins the object kinematic at the linked position plus its
                // stored offset.
                labObj.gmeObj.GetComponent<Rigidbody>().isKinematic = true;

                labObj.gmeObj.transform.position = linkedTo.linkByProperty.position + linkedTo.relativePosition;
                continue;
            }

            // For the "六角空心螺帽" link type, it goes on only when the object is on the LabShou layer
            // or has exactly one link.
            if (labObj.gmeObj.layer != LayerMask.NameToLayer("LabShou") && labObj.linkedTos.Count != 1)
            {
                continue;
            }

            if (Lab3D.FindLabObjectByGuid(linkedTo.guid) == null)
            {
                continue;
            }

            GameObject othergmeObj = Lab3D.FindLabObjectByGuid(linkedTo.guid).gmeObj;

            // Only z is copied from the linked object; x and y stay as they are.
            labObj.gmeObj.transform.position = new Vector3(labObj.gmeObj.transform.position.x, labObj.gmeObj.transform.position.y, othergmeObj.transform.position.z);
        }
    }
}
