/*
 * Raises this object while it stays in a trigger with either glass pane, but only if that pane is
 * tagged Fire, has a local x within 0.031 of zero, and the Fire object is not above it. Start must
 * run first to find Fire and record the offset.
 */
using UnityEngine;

public partial class MuTiaoTCControl : MonoBehaviour
{
    Vector3 _offset;
    public GameObject BoLiPian;
    public GameObject BoLiPian2;
    private GameObject Fire;

    private bool _TcControler;

    void Start()
    {
        Fire = Lab3D.GetChildGameObjectStartsWith(gameObject,"YV_xp_12");

        // The offset stays fixed, so every placement keeps the same spacing between this object
        // and Fire.
        _offset = transform.position - Fire.transform.position;
    }

    void Update()
    {
    }

    void OnTriggerStay(Collider other)
    {
        if (Mathf.Abs(BoLiPian.transform.localPosition.x) <= 0.031f &&
            BoLiPian.transform.tag == ("Fire"))
        {
            if (other.transform.name == BoLiPian.transform.name)
            {
                if (Fire.transform.position.y <= BoLiPian.transform.position.y)
                {
                    // Puts this object 0.003 higher than the stored offset from Fire's current
                    // position would place it.
                    transform.position = _offset + Fire.transform.position + new Vector3(0, 0.003f, 0);

                }

            }
        }
        
        // The second pane uses the same three conditions as the first, only checked in a different
        // order.
        if (other.transform.name == BoLiPian2.transform.name )
        {
            if (Fire.transform.position.y <= BoLiPian2.transform.position.y)
            {


                if (Mathf.Abs(BoLiPian2.transform.localPosition.x) <= 0.031f &&
                    BoLiPian2.transform.tag == ("Fire"))
                {
                    transform.position = _offset + Fire.transform.position + new Vector3(0,0.003f,0);

               }
            }
            
        }
    }    
 }
