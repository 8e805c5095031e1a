using UnityEngine;


// 碰撞
public class _ShiGuanJC : MonoBehaviour {

    public bool InFire;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only a collider named exactly "Jiu" counts as flame contact; InFire is read elsewhere to
    /// decide whether capping puts the flame out.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Jiu")
        {
            InFire = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name == "Jiu")
        {
            InFire = false;
        }
    }
}
