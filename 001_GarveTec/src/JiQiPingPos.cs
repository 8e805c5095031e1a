/*
 * Keeps this object and the JiQiPing object from overlapping along x, and keeps this object at or
 * above a fixed height while its container is flagged isDaoZhi. Start finds this object's lab
 * entry, and Update applies one of the two rules each frame.
 */
using UnityEngine;

public class JiQiPingPos : MonoBehaviour
{
    public GameObject JiQiPing;

    LabObjectChem Labobj;
    // Start is called before the first frame update
    void Start()
    {
        // There is no break, so if several entries share this GameObject the last one wins; Update
        // assumes one was found.
        foreach (LabObject i in Lab3D.labObjs)
        {
            

            if (i.gmeObj == this.gameObject)
            {
                Labobj = i as LabObjectChem;

            }
            
        }
    }
    Vector3 _my;
    // Update is called once per frame
    void Update()
    {
        _my = transform.position;
        Vector3 jiQiPingPosition = JiQiPing.transform.position;
        if (Labobj.labRongQi.isDaoZhi)
        {
            if (transform.position.y <= 0.1341905f)
            {
                transform.position = new Vector3(transform.position.x, 0.1341905f, transform.position.z);

            }
        }
        else if (Mathf.Abs(_my.x - jiQiPingPosition.x) < 0.0751 && Mathf.Abs(_my.y - jiQiPingPosition.y) < 0.127f)
        {
            // For example, if this x is 0.5 and JiQiPing x is 0.46, they are within 0.0751, so
            // JiQiPing moves to 0.4249; equal x values move nothing.
            if (_my.x > jiQiPingPosition.x)
            {
                JiQiPing.transform.position = new Vector3(transform.position.x - 0.0751f
                    , JiQiPing.transform.position.y
                    , JiQiPing.transform.position.z);
            }
            else if (_my.x < jiQiPingPosition.x)
            {
                JiQiPing.transform.position = new Vector3(transform.position.x + 0.0751f
                , JiQiPing.transform.position.y
                , JiQiPing.transform.position.z);

            }

        }
    }
}
