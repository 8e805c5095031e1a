/*
 * Toggles a power supply and shows its state each frame through lamp colour and switch angle. A
 * press toggles isON only when the switch object is on layer "StartCubes" and Lab3D.mouseState is
 * 1. CanbeUse is cleared on each toggle and set again only once mouseState returns to 0, so one
 * held press flips the state once.
 */
using UnityEngine;

public class chm_zenvano_XueShengDianYuan : MonoBehaviour
{
    GameObject DianYuanDeng;
    Material materialDeng;
    GameObject KaiGuan;

    bool CanbeUse;

    [HideInInspector]
    public bool isON;

    // Start is called before the first frame update
    void Start()
    {
        // The paths are relative to this object. If a child is missing, Find returns null and
        // reading .gameObject throws.
        DianYuanDeng = gameObject.transform.Find("Group11/DianYuanDeng").gameObject;

        materialDeng = DianYuanDeng.GetComponent<MeshRenderer>().material;

        KaiGuan = gameObject.transform.Find("Group11/Anjian").gameObject;

        materialDeng.color = new Color(0f, 0f, 0f);

        KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
    }

    // Update is called once per frame
    void Update()
    {
        // Use runs before re-arming. A frame with mouseState 0 arms the switch, and the next frame
        // with mouseState 1 toggles it.
        Use();

        if (Lab3D.mouseState == 0)
        {
            CanbeUse = true;
        }

        if (isON)
        {
            materialDeng.color = new Color(0f, 1f, 0f);
            // The switch tilts to -20 when on and +20 when off, which matches the off pose set in
            // Start.
            KaiGuan.transform.eulerAngles = new Vector3(0, -90, -20);
        }
        else
        {
            materialDeng.color = new Color(0f, 0f, 0f);
            KaiGuan.transform.eulerAngles = new Vector3(0, -90, 20);
        }
    }
    /// <summary>
    /// 开关红绿灯
    /// </summary>
    void Use()
    {
            if (CanbeUse)
            {
                if (KaiGuan.layer == LayerMask.NameToLayer("StartCubes"))
                {
                    if (Lab3D.mouseState == 1)
                    {
                        CanbeUse = false;
                        if (isON)
                        {
                            CanbeUse = false;
                            isON = false;
                        }
                        else
                        {
                            isON = true;
                        }
                    }
                }
            }
    }
}
