using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Hover tint for an equipment tile: orange on pointer enter, back to neutral grey on exit.
/// </summary>
public class Items : MonoBehaviour
{

    public GameObject GmeCanvasHomeTongBu;
    public _CanvasHomeTongBu_S otherScript;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnEnter()
    {
        GetComponent<RawImage>().color = Lab3D.colorOrange;
    }
    public void OnExit()
    {
        GetComponent<RawImage>().color = new Color(0.5803922f, 0.5803922f, 0.5803922f);
    }
}
