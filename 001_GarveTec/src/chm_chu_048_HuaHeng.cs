/*
 * Keeps a graph child centred between two dot children and stretched and turned to span them,
 * while both dots sit near the parent's x position. Start looks up the children and the parent
 * once. Update then places the graph midway between the dots in x and z, scales its x with the dot
 * distance, and yaws it using Angle. A frame changes nothing on the graph when either dot falls
 * outside the window.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_chu_048_HuaHeng : MonoBehaviour {

    public GameObject Dot1;
    public GameObject Dot2;
    GameObject gmePatent;

    GameObject HuaHeng;
    float _ScaleX;

    // Use this for initialization
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Start ()
    {
        Dot1 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Dot_1");
        Dot2 = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Dot_2");
        HuaHeng = Lab3D.GetChildGameObjectStartsWith(this.gameObject, "Graph");
        // The parent is read here, so the object needs a parent when Start runs.
        gmePatent = this.gameObject.transform.parent.transform.gameObject;
        HuaHeng.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    // Update is called once per frame
    [MethodImpl(MethodImplOptions.NoInlining)]
    void Update () {
        
        if (this.gameObject.transform.parent != null)
        {
            // Resets the local rotation to 90° about x every frame while parented.
            this.gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        // Each bound is the parent's x plus or minus 0.1, then multiplied by the parent's local x
        // scale: parent x 2 and scale 1.5 give a window of 2.85 to 3.15 for both dots.
        if (Dot1.transform.position.x <= (gmePatent.transform.position.x + 0.1f) * this.transform.parent.localScale.x)
        {
            if (Dot1.transform.position.x >= (gmePatent.transform.position.x - 0.1f) * this.transform.parent.localScale.x)
            {
                if (Dot2.transform.position.x <= (gmePatent.transform.position.x + 0.1f) * this.transform.parent.localScale.x)
                {
                    if (Dot2.transform.position.x >= (gmePatent.transform.position.x - 0.1f) * this.transform.parent.localScale.x)
                    {
                        HuaHeng.transform.position = new Vector3((Dot1.transform.position.x + Dot2.transform.position.x)
                            * 0.5f, HuaHeng.transform.position.y, (Dot1.transform.position.z + Dot2.transform.position.z) * 0.5f);
                        // Scale is linear in dot distance: a distance of 0.02767228 gives
                        // 0.00276336, and twice that distance gives twice the scale.
                        _ScaleX = 0.00276336f * (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) / 0.02767228f);
                        HuaHeng.transform.localScale = new Vector3(_ScaleX, HuaHeng.transform.localScale.y,
                                                                       HuaHeng.transform.localScale.z);
                        // These checks keep Angle from getting a zero vector; when the dots share
                        // z, the previous yaw stays.
                        if (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) > 0)
                        {
                            if (Dot1.transform.position.z != Dot2.transform.position.z)
                            {
                                float fAngle = Angle(new Vector2(Dot1.transform.position.x - Dot2.transform.position.x,
                                    Dot1.transform.position.z - Dot2.transform.position.z));
                                if(fAngle != 0)
                                {
                                    HuaHeng.transform.localEulerAngles = new Vector3(0, fAngle, 0);
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns a signed angle in degrees from the +x axis: acos of x over the length gives 0 to
    /// 180, negated when y is positive. (1,-1) gives 45, (1,1) -45, (-1,1) -135; (0,1) takes the
    /// first branch and gives 90.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    float Angle(Vector2 XiangLiang)
    {
        float fAngle = 0;
        if ((XiangLiang.y <= 0 || XiangLiang.x == 0) && XiangLiang.x >= 0)
        {
            float _cos = XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y);
            fAngle = Mathf.Acos(_cos) * Mathf.Rad2Deg;
        }
        else
        {
            if (XiangLiang.y > 0 && XiangLiang.x > 0)
            {
                float _cos = XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y);
                fAngle = -Mathf.Acos(_cos) * Mathf.Rad2Deg;
            }
            else
            {
                if (XiangLiang.y <= 0 && XiangLiang.x < 0)
                {
                    float _cos = XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y);
                    fAngle = Mathf.Acos(_cos) * Mathf.Rad2Deg;
                }
                else
                {
                    if (XiangLiang.y > 0 && XiangLiang.x < 0)
                    {
                        float _cos = XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y);
                        fAngle = -Mathf.Acos(_cos) * Mathf.Rad2Deg;
                    }
                }
            }
        }
        return fAngle;
    }
}
