/*
 * Keeps a stack of modal panels. Start raises the shared Lab3D.iShowModalLevel, saves the panel
 * that had focus in Lab3D.gmePanelControlDown and takes focus. OnDisable undoes both steps.
 * Closing or cancelling destroys the object, which runs OnDisable and gives focus back.
 */
using UnityEngine;
using UnityEngine.UI;

public class _PanelShowModal_S : MonoBehaviour
{
    public int iShowModalLevel;
    public GameObject gmePanelTitle;
    public GameObject gmeParent;
    public GameObject gmePanelLayer;
    // Start is called before the first frame update

    void Start()
    {
        gmePanelTitle = Lab3D.GetChildGameObjectStartsWith(gameObject, "SBT-Top-Title");
        // Each new modal takes the next level, so a modal opened over another one gets level 2.
        iShowModalLevel = Lab3D.iShowModalLevel + 1;
        Lab3D.iShowModalLevel = iShowModalLevel;
        if (gmePanelLayer != null)
        {
            gmePanelLayer.SetActive(true);
        }
        // OnDisable hands focus back to this saved panel.
        gmeParent = Lab3D.gmePanelControlDown;
        Lab3D.gmePanelControlDown = gameObject;
    }
    // Update is called once per frame
    void Update()
    {
        if (gmePanelTitle != null)
        {
            // The focused panel's title has full alpha, and every other panel's title drops to 0.2
            // alpha.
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
            gameObject.transform.localScale = new Vector3(Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale, Lab3D.PanelFormScaleBase / Lab3D.PanelFormScale);
        }
    }
    void OnDisable()
    {
        Lab3D.iShowModalLevel--;
        // The clamp at zero keeps extra disables from making the shared count negative.
        if (Lab3D.iShowModalLevel < 0)
        {
            Lab3D.iShowModalLevel = 0;
        }
        // Focus goes back to the panel that was open underneath.
        Lab3D.gmePanelControlDown = gmeParent;
    }

    public void OnMouseDown()
    {
        Lab3D.gmePanelControlDown = gameObject;
        Lab3D.isPanelControlDown = true;
    }

    public void OnMouseUp()
    {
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
