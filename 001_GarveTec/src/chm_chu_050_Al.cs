/*
 * Keeps a bar, found as a child whose name starts with "Hua", stretched between two child dots.
 * Each frame the bar sits at the dots' midpoint. While this object has no parent, the bar also
 * turns about z to follow the line between the dots and scales its y with their distance. When the
 * object is parented, it is instead held at a local rotation of 90 degrees about x.
 */
using UnityEngine;

public class chm_chu_050_Al : MonoBehaviour
{
    public GameObject Dot1;
    public GameObject Dot2;

    GameObject HuaHeng;
    /// <summary>
    /// This value is computed at the end of Update and applied on the next frame. It starts at 0,
    /// so the first frame with no parent and separated dots sets the bar's y scale to 0.
    /// </summary>
    float _ScaleY;
    void Start()
    {
        // Lookups by name prefix replace any dots assigned in the Inspector.
        Dot2 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot2");
        Dot1 = Lab3D.GetChildGameObjectStartsWith(gameObject, "Dot1");
        HuaHeng = Lab3D.GetChildGameObjectStartsWith(gameObject, "Hua");
        HuaHeng.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void Update()
    {
        HuaHeng.transform.position = new Vector3((Dot1.transform.position.x + Dot2.transform.position.x) / 2, (Dot1.transform.position.y + Dot2.transform.position.y) / 2, (Dot1.transform.position.z + Dot2.transform.position.z) / 2);
        if (gameObject.transform.parent != null)
        {
            gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
        }
        else
        {
            if (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) > 0)
            {
                Vector3 _Position = Dot1.transform.position;
                // The angle is recomputed only when the dots differ in height. This also keeps the
                // vector passed to Angle at non-zero length. Level dots keep the previous
                // rotation.
                if (_Position.y != Dot2.transform.position.y)
                {
                    float Angle1 = Dot1.transform.position.x - Dot2.transform.position.x;
                    float Angle2 = Dot1.transform.position.y - Dot2.transform.position.y;
                    Angle1 = Angle(new Vector2(Angle1, Angle2));
                    HuaHeng.transform.localEulerAngles = new Vector3(0, 0, 90 - Angle1);
                }
                HuaHeng.transform.localScale = new Vector3(HuaHeng.transform.localScale.x, _ScaleY, HuaHeng.transform.localScale.z);
            }
        }
        // A distance of 0.05479 gives 0.02739945, and twice that distance gives twice the scale.
        _ScaleY = 0.02739945f * (Vector3.Distance(Dot1.transform.position, Dot2.transform.position) / 0.05479f);
    }

    /// <summary>
    /// Acos gives 0 to 180 degrees, negated when y &gt; 0 and x ≠ 0. For example, (1,1) gives -45,
    /// so the bar's z becomes 90 - (-45) = 135.
    /// </summary>
    private float Angle(Vector2 XiangLiang)
    {
        float _Angle = 0;
        float _Cos = XiangLiang.x / Mathf.Sqrt(XiangLiang.x * XiangLiang.x + XiangLiang.y * XiangLiang.y);
        _Angle = Mathf.Acos(_Cos) * Mathf.Rad2Deg;
        if (XiangLiang.x > 0)
        {
            if (XiangLiang.y > 0)
            {
                _Angle = -_Angle;
            }
        }

        else if (XiangLiang.x < 0)
        {
            if (XiangLiang.y > 0)
            {
                _Angle = -_Angle;
            }
        }
        return _Angle;
    }


}
