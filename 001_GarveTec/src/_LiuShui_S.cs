/*
 * Scrolls this object's mesh texture every frame and tiles it ten times per unit of local scale.
 */
using UnityEngine;

public class _LiuShui_S : MonoBehaviour
{
    private Material material;
    private float fTextureOffsetX;
    private float fTextureOffsetY;

    public _LiuShui_S()
    {
    }

    private void Awake()
    {
        // Renderer.material gives this renderer its own material copy, so the scrolling leaves
        // other objects unchanged.
        material = gameObject.GetComponent<MeshRenderer>().material;
    }

    private void Start()
    {
        Update();
    }

    private void Update()
    {
        // Offsets grow without bound, by 0.2 texture widths and one texture height per second.
        fTextureOffsetX += 0.2f * Time.deltaTime;
        fTextureOffsetY += 1f * Time.deltaTime;
        material.SetTextureOffset("_MainTex", new Vector2(fTextureOffsetX, fTextureOffsetY));
        material.SetTextureScale("_MainTex", new Vector2(gameObject.transform.localScale.x * 10f, gameObject.transform.localScale.y * 10f));
    }
}
