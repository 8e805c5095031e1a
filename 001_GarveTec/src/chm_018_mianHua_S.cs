/*
 * Lets this object snap onto a named child of ShiGuan when it touches ShiGuan, then keeps it
 * there. Start caches that child and the LabObjectChem whose gmeObj is ShiGuan. OnTriggerEnter
 * parents this object to the child. From then on, Update copies the child's world position every
 * frame.
 */
using System.Runtime.CompilerServices;

using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public partial class chm_018_mianHua_S : MonoBehaviour
{
    Vector3 startPosition;
    public GameObject ShiGuan;

    private GameObject _mianhua;

    private LabObjectChem labObjShiGuan;

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start()
    {
        // Transform.Find returns null if no child has this name, and reading .gameObject on that
        // null throws.
        _mianhua = ShiGuan.transform.Find("猧猤猰猺猹猼猿").gameObject;
        startPosition = base.transform.position;
        foreach (LabObject current in Lab3D.labObjs)
        {
            if (current.gmeObj == ShiGuan)
            {
                labObjShiGuan = (current as LabObjectChem);
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update()
    {
        // The parent check keeps the position copy off until OnTriggerEnter has attached the
        // object.
        if (base.transform.parent == _mianhua.transform)
        {
            base.transform.position = _mianhua.transform.position;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    void OnTriggerEnter(Collider Other)
    {
        if (Other.transform.name != ShiGuan.name)
        {
            return;
        }
        // Any object that already has a parent, including one attached earlier, ignores further
        // contacts.
        if (base.transform.parent != null)
        {
            return;
        }
        // The position is set before parenting, so after parenting the object sits at the child's
        // origin with a fixed 270° X rotation.
        base.transform.position = _mianhua.transform.position;
        base.transform.parent = _mianhua.transform;
        base.transform.localEulerAngles = new Vector3(270f, 0f, 0f);
    }
}
