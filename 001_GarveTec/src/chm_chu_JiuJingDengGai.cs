/*
 * Pins this object at height _H above GmeShiGuanZhiJia while _Cant is set. Trigger or collision
 * contact with an object of that name sets _Cant if this object sits lower than that height, and
 * leaving the contact clears it.
 */
using UnityEngine;

public class chm_chu_JiuJingDengGai : MonoBehaviour {
    public GameObject GmeShiGuanZhiJia;
    public float _H;
    bool _Cant;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (_Cant)
        {
            transform.position = new Vector3(transform.position.x, GmeShiGuanZhiJia.transform.position.y + _H, transform.position.z);
        }
	}

    void OnTriggerEnter(Collider other)
    {
        
    }

    void OnTriggerStay(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            // Example: stand y=0.10 and _H=0.05 give a limit of 0.15. At y=0.12 _Cant becomes true
            // and Update snaps the object to 0.15, where it stays until contact ends.
            if (this.transform.position.y < GmeShiGuanZhiJia.transform.position.y + _H)
            {
                _Cant = true;
            }
        }        
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == GmeShiGuanZhiJia.name)
        {
            _Cant = false;
        }
    }

    void OnCollisionStay(Collision other)
    {
        if (other.transform.name == GmeShiGuanZhiJia.name)
        {
            if (this.transform.position.y < GmeShiGuanZhiJia.transform.position.y + _H)
            {
                _Cant = true;
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        if (other.transform.name == GmeShiGuanZhiJia.name)
        {
            _Cant = false;
        }
    }


}
