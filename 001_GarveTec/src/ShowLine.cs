/*
 * Static shared state for a VR controller, plus helpers that act on it: button and touchpad flags,
 * ray hit points, the object in use and the object inside the hand trigger. Any script can read
 * and write these fields, and the helpers work only through them. CtrOBJ only reads UseObj,
 * HitPos, VRcontroller_pos and the touch and button flags, so those must be filled before it runs.
 * The trigger callbacks are meant to run in Enter, Stay, Exit order: Enter resolves the held
 * object, Stay reuses that result, and Exit clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ShowLine : MonoBehaviour
{
    public static Vector3 VRcontroller_pos;
    public static int ProModel;
    public static int HandState;
    public static int MoveState;
    public static int QJXState=0;

    public static bool isFirstMove = true;
    public static bool isTriggerPressed;
    public static bool isAxisPressed;
    public static bool isAxisTouch;
    public static bool isApplication;
    public static bool TriggerPressedThisFrame;
    public static bool TriggerReleasedThisFrame;
    public static bool AxisPressedThisFrame;
    public static bool AxisReleasedThisFrame;
    public static bool Btn2Pressed;
    public static bool Btn2PressThisFrame;
    public static bool Btn2ReleaseThisFrame;
    public static bool Btn3Pressed;
    public static bool Btn3PressThisFrame;
    public static bool Btn3ReleaseThisFrame;
    public static GameObject NormalTr;

    public static GameObject ObjInHandforTrigger;
    public static GameObject ObjInHandforRay;

    public static GameObject ShotObj;
    public static GameObject lastUseObj;
    public static GameObject UseObj;
    public static GameObject ObjInSelecting;

    public static GameObject HandRay;
    public static GameObject HitPos;
    public static GameObject HitParnet;

    public static int ChildIndex;
    public static int TriggerByVR;

    public static GameObject VRKeyBoard;
    public static Transform KeyBoard;

    public static Quaternion VRcontroller_rot;
    public static GameObject VRcontroller_obj;
    public static string VRcontroller_name = "";

    public static GameObject Obj_trigger;
    public static GameObject Obj_trackpad;
    public static GameObject Obj_button;
    public static GameObject VR_Head;

    public static Vector2 TouchPos;
    /// <summary>
    /// Picks the CtrOBJ action while the touchpad is touched: 1 and 2 turn UseObj, 3 pushes it
    /// along the ray and 4 pulls it back; any other value does nothing.
    /// </summary>
    public static int TouchInt;
    public static float Touch_angel;
    public static float Touch_dif_angel;
    public static int Sliding_Dir;
    /// <summary>
    /// Picks the CtrOBJ action while the touchpad is not touched: 0 needs the trigger plus Btn2 or
    /// Btn3, 1 pushes while the trigger is held, and 2 pulls with no button check.
    /// </summary>
    public static int Move_State;
    public static float Move_Angle;

    public static float fTimeTriggleExit;
    public static GameObject TriggerObjStay;

    public static bool UsedByRay;
    public static bool UsedByTrigger;
    public static bool IsResUse;

    public static bool IsTriggerStay;
    public static bool IsTriggerEnter;
    public static bool IsTriggerExit;

    public static int ViewScale = 1;

    public static bool IsVRUI;
    public static bool IsCreating;
    public static GameObject isCreatingObj;
    public static GameObject UIHitObj;

    public static bool Droping;
    /// <summary>
    /// CheckParent's recursive calls write their answer here and the outer call returns it, so the
    /// innermost write decides the result.
    /// </summary>
    public static GameObject JL;
    /// <summary>
    /// Climbs the parents to the nearest object tagged JHSW, self included; if none is found, it
    /// returns the root when the root is tagged JHTZ, else null. A JHTZ tag below the root is
    /// ignored. For example, with JHTZ child, untagged parent and JHTZ root, the result is the
    /// root.
    /// </summary>
    public static GameObject CheckParent(Transform obj)
    {
        if (obj.tag == "JHSW")
        {
            JL = obj.gameObject;
        }
        else if (obj.parent != null)
        {
            JL = obj.parent.gameObject;
            CheckParent(obj.parent);
        }
        else if (obj.tag == "JHTZ")
        {
            JL = obj.gameObject;
        }
        else
        {
            JL = null;
        }
        return JL;
    }
    /// <summary>
    /// With i == 1, JHTZ objects get layer and JHSW objects get layer2. Any other i changes only
    /// JHTZ objects, and layer2 is unused.
    /// </summary>
    public static void CheckChild(GameObject obj,string layer,string layer2,int i=1)
    {
        if (i==1)
        {
            if (obj.tag == "JHTZ")
            {
                obj.layer = LayerMask.NameToLayer(layer);
            }
            else if (obj.tag == "JHSW")
            {
                obj.layer = LayerMask.NameToLayer(layer2);
            }
            foreach(Transform _item in obj.transform)   
            {
                if (_item.gameObject.tag == "JHTZ")
                {
                    _item.gameObject.layer = LayerMask.NameToLayer(layer);
                    // The walk goes down only through children with one of the two tags, so an
                    // untagged child hides its whole subtree.
                    CheckChild(_item.gameObject, layer, layer2, 1);
                }
                else if (_item.gameObject .tag =="JHSW")
                {
                    _item.gameObject.layer = LayerMask.NameToLayer(layer2);
                    CheckChild(_item.gameObject, layer, layer2, 1);
                }
            }
        }
        //选择物体整体变化
        else
        {
            if (obj.tag=="JHTZ")
            {
                obj.layer = LayerMask.NameToLayer(layer);
            }
            foreach (Transform _item in obj.transform)
            {
                if (_item.gameObject.tag == "JHTZ")
                {
                    _item.gameObject.layer = LayerMask.NameToLayer(layer);
                    // Here the walk goes down only through JHTZ children, so a JHSW or untagged
                    // child stops it.
                    CheckChild(_item.gameObject, layer, layer2, 2);
                }
            }
        }
    }
    /// <summary>
    /// Turns the unsigned angle into a counterclockwise angle from a to b using the sign of the z
    /// of the cross product. For a = (1,0): b = (0,1) gives z = 1 and 90; b = (0,-1) gives z = -1
    /// and 360 - 90 = 270.
    /// </summary>
    public static float Angle(Vector2 a, Vector2 b)
    {
        float _angle = Vector2.Angle(a, b);
        Vector3 _cross = Vector3.Cross(a, b);
        if (_cross.z > 0)
        {
            return _angle;
        }
        else
        {
            if (360 - _angle == 0)
            {
                return 0;
            }
            return 360 - _angle;
        }
    }
    /// <summary>
    /// Moves or turns UseObj each call. Pushing adds the controller-to-hit vector scaled by
    /// deltaTime, so speed grows with ray length. For example, a hit 3 m away, deltaTime 0.02 and
    /// factor 2 give a step of 0.12 m.
    /// </summary>
    public static void CtrOBJ()
    {
        if (isAxisTouch)
        {
                if (TouchInt == 1)
                {
                    // Turns 2 degrees about world up at UseObj's own position on each call, not
                    // scaled by deltaTime, so turn speed follows frame rate.
                    UseObj.transform.RotateAround(UseObj.transform.position, Vector3.up, 2);
                }
                else if (TouchInt == 2)
                {
                    UseObj.transform.RotateAround(UseObj.transform.position, Vector3.up, -2);
                }
                else if (TouchInt == 3)
                {
                    UseObj.transform.position += (HitPos.transform.position - VRcontroller_pos) * Time.deltaTime * 2;
                }
                else if (TouchInt == 4)
                {
                    UseObj.transform.position += (VRcontroller_pos - HitPos.transform.position) * Time.deltaTime * 2;
                }
       
        }
        else
        {
                if (Move_State == 0)
                {
                    if (isTriggerPressed)
                    {
                        if (Btn2Pressed)
                        {
                            // Btn2 takes priority over Btn3 when both are held; the factor 5 moves
                            // faster than the touchpad path.
                            UseObj.transform.position += (HitPos.transform.position - VRcontroller_pos) * Time.deltaTime * 5;
                        }
                        else if (Btn3Pressed)
                        {
                            UseObj.transform.position += (VRcontroller_pos - HitPos.transform.position) * Time.deltaTime * 5;
                        }
                    }
                    
                }
                else if (Move_State==1)
                {
                    if (isTriggerPressed)
                    {

                        UseObj.transform.position += (HitPos.transform.position - VRcontroller_pos) * Time.deltaTime * 2;
                    }
                }
                else if(Move_State==2)
                {

                      // Unlike state 1, this pulls on every call without checking the trigger.
                      UseObj.transform.position += (VRcontroller_pos - HitPos.transform.position) * Time.deltaTime * 2;
                }        
        }
    }
    /// <summary>
    /// Finds where a line meets a plane. planeVector is the plane normal, and the result is
    /// linePoint + lineVector * t. Example: normal (0,1,0), planePoint (0,2,0), lineVector (0,-1,0)
    /// and linePoint (1,5,1) give v = -1, t = 3 and the point (1,2,1).
    /// </summary>
    public static Vector3 Plane_Line_Point(Vector3 planeVector, Vector3 planePoint, Vector3 lineVector, Vector3 linePoint)
    {
        float[] coefficient = new float[3];
        float v1x = planeVector.x;
        float v1y = planeVector.y;
        float v1z = planeVector.z;

        float v2x = planePoint.x;
        float v2y = planePoint.y;
        float v2z = planePoint.z;

        float v3x = lineVector.x;
        float v3y = lineVector.y;
        float v3z = lineVector.z;

        float v4x = linePoint.x;
        float v4y = linePoint.y;
        float v4z = linePoint.z;

        // v is zero when the line is parallel to the plane; the float division then gives infinite
        // or NaN components.
        float v = v1x * v3x + v1y * v3y + v1z * v3z;
        float t = ((v2x - v4x) * v1x + (v2y - v4y) * v1y + (v2z - v4z) * v1z) / v;
        coefficient[0] = v4x + v3x * t;
        coefficient[1] = v4y + v3y * t;
        coefficient[2] = v4z + v3z * t;
        return new Vector3(coefficient[0], coefficient[1], coefficient[2]);
    }
    public static void HandEnterObj(Collider other)
    {
        if ((other.tag == "JHTZ") || (other.tag == "JHSW"))
        {
            // TriggerObjStay keeps this resolved result so that HandStayObj can skip the parent
            // climb. The result can be null.
            ObjInHandforTrigger = (CheckParent(other.gameObject.transform));    //连接物体的父对象
            TriggerObjStay = ObjInHandforTrigger;
        }
        // Only colliders outside UILayer, UILayer2 and SceneLayer, and not named canvas, update
        // the time stamp.
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer2")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("SceneLayer")
            && other.transform.gameObject.name != "canvas")
        {
            fTimeTriggleExit = Time.time;
        }
    }
    public static void HandStayObj(Collider other)
    {
        if ((other.tag == "JHTZ") || (other.tag == "JHSW"))
        {
            // Reuses the value cached by HandEnterObj, so a Stay without a prior Enter gives
            // whatever TriggerObjStay last held.
            ObjInHandforTrigger = TriggerObjStay;     //连接物体
        }
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer2")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("SceneLayer")
            && other.transform.gameObject.name != "canvas")
        {
            fTimeTriggleExit = Time.time;
        }
    }
    public static void HandExitObj(Collider other)
    {
        if ((other.tag == "JHTZ") || (other.tag == "JHSW"))
        {
            // TriggerObjStay is left as it was, so a later Stay still restores the last resolved
            // object.
            ObjInHandforTrigger = null;
        }
        if (other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("UILayer2")
            && other.transform.gameObject.layer != LayerMask.NameToLayer("SceneLayer")
            && other.transform.gameObject.name != "canvas")
        {
            fTimeTriggleExit = Time.time;
        }
    }

    // The VR hand's pointing direction, its position last frame, where the UI ray and the world ray
    // hit, the teleport target, the hand's move this frame, and where a moved object started.
    public static Vector3 VRcontroller_dir;
    public static Vector3 VRcontroller_Lastpos;
    public static Vector3 UIPoint;
    public static Vector3 RayCastPoint;
    public static Vector3 Drop_point;
    public static Vector3 Move_Dir;
    public static Vector3 oldPositionUsedByMove;
}
