/*
 * While the mouse state is 0 and this object is on the UsingTool layer, it snaps onto the first
 * lab object named with the PH0003 prefix whose x lies within 0.02 of its own.
 */
using UnityEngine;

public class MoveToPHPaper : MonoBehaviour
{
    bool isMove = false;

    void Update()
    {
        if (Lab3D.mouseState != 0)
        {
            return;
        }

        if (gameObject.layer == LayerMask.NameToLayer("UsingTool"))
        {
            Vector3 pos = gameObject.transform.position;
            for (int i = 0; i < Lab3D.labObjs.Count; i++)
            {
                if (Mathf.Abs(pos.x-Lab3D.labObjs[i].gmeObj.transform.position.x)<0.02f)
                {
                    if (Lab3D.labObjs[i].name.StartsWith("PH0003"))
                    {
                        // The object is placed 0.03 above that object's origin, and the loop stops
                        // at the first match.
                        transform.position = Lab3D.labObjs[i].gmeObj.transform.position+new Vector3(0,0.03f,0);
                        break;
                    }
                }
            }
        }
    }
}
