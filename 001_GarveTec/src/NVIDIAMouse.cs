/*
 * Puts a cursor prefab under the mouse each frame, on the collider that a ray from this object's
 * camera hits, and scales it with distance so it keeps the same apparent size. Start creates the
 * prefab and sets the reference pair d0 and s0. Update reuses that pair on every frame, falling
 * back to a fixed depth and scale when the ray hits nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Valve.VR;

public class NVIDIAMouse : MonoBehaviour
{

    private GameObject biaojil;   //必须有，用来指向raycast点（射线与碰撞体碰撞检测的点）。
    //算法原理：d1/d0=s1/s0，d0是射线到摄像机的距离，s0是预制体到摄像机的距离（二者也就是摄像机的里面裁切和外面裁切的距离）；d1是射线的碰撞点到摄像机的距离，s1是需要计算的虚拟鼠标的缩放后的长宽高。
    private float d0 = 0;
    /// <summary>
    /// Scale s0 at distance d0 is the reference, so scale grows linearly with distance.
    /// </summary>
    private float s0 = 0.05f;    //相机近面的裁切值。
    private float d1;
    private float s1;

    void Start()
    {
        //生成预制体，作为虚拟鼠标。
        biaojil = (GameObject)Instantiate(Resources.Load("Prefab/Mouse"), Vector3.zero, Quaternion.identity);
        //求得最开始的d0距离（相机到碰撞点的位置）
        d0 = 0.8316615f;
        s0 = 0.05f;
    }


    void Update()
    {
        Ray ray;
        RaycastHit hit;
        ray = gameObject.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition); //绘制射线
        //射线与碰撞体碰撞检测。如果没有射中，将预制体放在鼠标所在屏幕位置、深度0.82f的地方。
        if (Physics.Raycast(ray, out hit))
        {
            Vector3 hitScreenPoint;
            // hitScreenPoint.z is the hit point's depth along the camera's view, so the cursor lands
            // on the hit point under the mouse.
            hitScreenPoint = gameObject.GetComponent<Camera>().WorldToScreenPoint(hit.point);
            //虚拟鼠标三维位置赋值：x、y取鼠标屏幕坐标，z取碰撞点的屏幕深度。
            biaojil.transform.position = gameObject.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, hitScreenPoint.z));
            //每一帧计算当前碰撞点到摄像机的距离。
            d1 = Vector3.Distance(gameObject.transform.position, biaojil.transform.position);
            // Guards the division below; Start sets d0 nonzero, so this only matters if d0 is
            // reset.
            if (d0 == 0) return;
            //运用计算出来的d0和d1，以及s0，计算预制体的大小
            s1 = Mathf.Abs((d1 * s0) / d0);
            //当放预制体为d1的大小，大小恰好为这段距离内我们看到的与手柄预制体大小相同。得到射线到碰撞点的距离d1
            biaojil.transform.localScale = new Vector3(s1, s1, s1);
        }
        else
        {
            //当摄像机看不到物体的时候，让默认指向在最初始摄像机的前方，相机近面裁切的距离，再对大小进行变换，让其在这一特定比例下保持不变。
            biaojil.transform.position = gameObject.GetComponent<Camera>().ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.82f));
            // A miss uses the reference scale unchanged.
            biaojil.transform.localScale = new Vector3(s0, s0, s0);
        }
    }
}
