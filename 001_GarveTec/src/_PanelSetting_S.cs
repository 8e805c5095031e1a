using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drag handle for a plain settings panel; it only records the pressed panel in Lab3D globals and
/// destroys itself on close.
/// </summary>
public class _PanelSetting_S : MonoBehaviour
{
    // Start is called before the first frame update

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnMouseDown()
    {
        Lab3D.gmePanelControlDown = gameObject;
        Lab3D.isPanelControlDown = true;
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnMouseUp()
    {
        Lab3D.isPanelControlDown = false;
        // Unlike the other panels, release also clears the pressed panel, so no panel keeps focus
        // after a drag.
        Lab3D.gmePanelControlDown = null;
    }

    public void NoMove()
    {
        Lab3D.isMouseCtrlButton = true;
    }
    public void OnClose()
    {
        Destroy(gameObject);
    }
    public void OnCancel()
    {
        Destroy(gameObject);
    }
}
