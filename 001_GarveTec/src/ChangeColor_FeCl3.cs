/*
 * Blends this object's material colour toward a second fixed colour for as long as it stays inside
 * a trigger named LiquidCuCl2.
 */
using UnityEngine;

/// <summary>
/// 物体碰撞到溶液,改变溶液的颜色
/// </summary>
public class ChangeColor_FeCl3 : MonoBehaviour
{
    // 材质
    private Material material;
    
    // 记时器
    private float timer;

    // Use this for initialization
    void Start()
    {
        material = GetComponent<MeshRenderer>().material;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name == "LiquidCuCl2")
        {
            timer += Time.deltaTime;

            // Seconds of contact add up across visits, and Lerp clamps the factor. After 5 s in
            // total the end colour holds, and 1 s gives one fifth of the way.
            material.color = Color.Lerp(new Color(190 / 255f, 193 / 255f, 129 / 255f, 1), new Color(248 / 255f, 165 / 255f, 53 / 255f, 1), timer / 5.0f);
        }
    }
}
