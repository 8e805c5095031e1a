using UnityEngine;

/// <summary>
/// Flashes its object when something touches it: ColliderHighlighter calls Blink for each close
/// particle contact, the renderer's colour jumps to the blink colour and fades back to its own
/// colour over fadeTime seconds.
/// </summary>
public class Blinker : MonoBehaviour
{
    public Color blinkColor = Color.white;
    public float fadeTime = 0.5f;

    private Renderer rend;
    private Color originalColor;
    private float blinkStart = -1f;

    void Awake()
    {
        rend = GetComponent<Renderer>();
        if (rend != null)
            originalColor = rend.material.color;
    }

    public void Blink()
    {
        if (rend == null)
            return;
        blinkStart = Time.time;
        rend.material.color = blinkColor;
    }

    void Update()
    {
        if (rend == null || blinkStart < 0f)
            return;
        float t = (Time.time - blinkStart) / fadeTime;
        rend.material.color = Color.Lerp(blinkColor, originalColor, t);
        if (t >= 1f)
            blinkStart = -1f;
    }
}
