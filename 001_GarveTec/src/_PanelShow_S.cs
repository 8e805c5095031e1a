/*
 * Handles focus like the modal panel but keeps no modal level. Start saves the panel that had
 * focus in Lab3D.gmePanelControlDown and takes focus, and OnDisable gives it back. Each frame,
 * Update fades the title while the panel is not focused and rescales it after a resize.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelShow_S : MonoBehaviour
{
    public GameObject gmePanelTitle;
    public GameObject gmeParent;
    // Start is called before the first frame update

    void Start()
    {
        gmePanelTitle = Lab3D.GetChildGameObjectStartsWith(gameObject, "SBT-Top-Title");
        gmeParent = Lab3D.gmePanelControlDown;
        Lab3D.gmePanelControlDown = gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        if (gmePanelTitle != null)
        {
            if (Lab3D.gmePanelControlDown == gameObject)
            {
                gmePanelTitle.GetComponent<Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 1);
            }
            else
            {
                gmePanelTitle.GetComponent<Image>().color = new Color(0.945f, 0.55686f, 0.215686f, 0.2f);
            }
        }
        if (Lab3D.isReSized)
        {
            // The scale is base over current, so when PanelFormScale is twice PanelFormScaleBase
            // the panel shrinks to 0.5 on every axis.
            gameObject.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
        }
    }
    void OnDisable()
    {
        Lab3D.gmePanelControlDown = gmeParent;
    }
    public void OnMouseDown()
    {
        Lab3D.gmePanelControlDown = gameObject;
        Lab3D.isPanelControlDown = true;
        Lab3D.isMouseCtrlButton = true;
    }

    public void OnMouseUp()
    {
        // Releasing the mouse clears the press flag but leaves this panel focused.
        Lab3D.isPanelControlDown = false;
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
