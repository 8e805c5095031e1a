/*
 * Loads the "YQSetFCS_Object" prefab from Resources and attaches it to a UI container that depends
 * on Lab3D.LabModel. It uses FloatBack for "ModelA" and SetYP_ObjectsP for "ModelB", and creates
 * nothing for any other value. The new object gets unit scale, is shifted left by half the
 * parent's rect width, and has its local z zeroed. Under ModelB it is also placed second to last
 * among its siblings and its rotation is cleared. The handler then hides the panel holding the
 * button and restores mouse control.
 */
using UnityEngine;

public class PMBShowFCS_S : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnPointDown()
    {
        if (Lab3D.LabModel == "ModelA")
        {
            GameObject go1 = Object.Instantiate(UnityEngine.Resources.Load("YQSetFCS_Object"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            GameObject obj = UnityEngine.GameObject.Find("FloatBack");
            // SetParent keeps the world position by default, so scale and position are reset in
            // local terms afterwards.
            go1.transform.SetParent(obj.transform);
            go1.transform.localScale = new Vector3(1f, 1f, 1f);
            RectTransform component = go1.GetComponent<RectTransform>();
            Rect r2 = obj.GetComponent<RectTransform>().rect;
            // For a parent rect 800 wide, this gives an anchoredPosition of (-400, 0).
            component.anchoredPosition = new Vector2(-r2.width / 2, 0f);
            // Keeps the local x and y and forces the local z to zero.
            go1.transform.localPosition = new Vector3(go1.transform.localPosition.x, go1.transform.localPosition.y, 0f);
        }
        else if (Lab3D.LabModel == "ModelB")
        {
            GameObject p = Object.Instantiate(UnityEngine.Resources.Load("YQSetFCS_Object"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            GameObject o = UnityEngine.GameObject.Find("SetYP_ObjectsP");
            p.transform.SetParent(o.transform);
            // childCount already includes the new child, so with five children the new one moves
            // to index 3, just before the child that was last.
            p.transform.SetSiblingIndex(o.transform.childCount - 2);
            p.transform.localScale = new Vector3(1f, 1f, 1f);
            RectTransform rect = p.GetComponent<RectTransform>();
            Rect r = o.GetComponent<RectTransform>().rect;
            rect.anchoredPosition = new Vector2(-r.width / 2, 0f);
            p.transform.localPosition = new Vector3(p.transform.localPosition.x, p.transform.localPosition.y, 0f);
            p.transform.localEulerAngles = Vector3.zero;
        }
        // The button's parent name chooses whether Panel_Canvas or Panel_Menu is hidden.
        if (this.gameObject.transform.parent.name == "Panel_Canvas")
        {
            UnityEngine.GameObject.Find("Panel_Canvas").SetActive(false);
        }
        else
        {
            UnityEngine.GameObject.Find("Panel_Menu").SetActive(false);
        }
        Lab3D.isMouseCtrlButton = true;
    }
}
