/*
 * Pushes this object back up when it touches certain listed objects. While a trigger collider
 * named like any entry in CantBeAcross overlaps it, the object is lifted to y = 0.083 if it has
 * dropped below 0.0826, keeping x and z.
 */
using UnityEngine;

public class DiGuanW60ml : MonoBehaviour
{

    /// <summary>
    /// Entries are matched by name, not by reference, so any collider with a matching name counts;
    /// an empty array disables the correction.
    /// </summary>
    public GameObject[] CantBeAcross;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        int i = 0;
        while (true)
        {
            if (i > CantBeAcross.Length - 1)
            {
                break;
            }
            else
            {
                if (other.name == CantBeAcross[i].name)
                {
                    if (base.transform.position.y < 0.0826f)
                    {
                        transform.position = new Vector3(transform.position.x, 0.083f, transform.position.z);
                    }
                }

            }
            i++;
        }
    }


    /// <summary>
    /// Same check as OnTriggerEnter, repeated every physics step while overlapping, so the object
    /// is held up for the whole contact; e.g. y = 0.080 becomes 0.083, while 0.0827 is left alone.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        int i = 0;
        while (true)
        {
            if (i > CantBeAcross.Length - 1)
            {
                break;
            }
            else
            {
                if (other.name == CantBeAcross[i].name)
                {
                    if (base.transform.position.y < 0.0826f)
                    {
                        transform.position = new Vector3(transform.position.x, 0.083f, transform.position.z);
                    }
                }

            }
            i++;
        }
    }

}
