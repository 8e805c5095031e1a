/*
 * Blends this object's material colour from one fixed colour toward another while it stays inside
 * a trigger named LiquidCuCl2.
 */
using UnityEngine;

public class ChangeColor_CuCl2 : MonoBehaviour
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

            // Lerp clamps its factor, so 2.5 s of total contact gives the midpoint and 5 s gives
            // the end colour.
            material.color = Color.Lerp(new Color(190 / 255f, 193 / 255f, 129 / 255f, 1), new Color(0 / 255f, 45 / 255f, 236 / 255f, 1), timer / 5.0f);
        }
    }
}
