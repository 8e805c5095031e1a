/*
 * Loads the "YPSet_Object" prefab from Resources and places it in a UI container that depends on
 * Lab3D.LabModel. It uses FloatBack under "ModelA" and SetYP_ObjectsP under "ModelB", and skips
 * creation for any other mode. The new object is given unit scale, moved left by half its parent's
 * rect width, and given a local z of zero. Under ModelB it is also inserted before the container's
 * previous last child and its rotation is zeroed. Afterwards the panel hosting the button is
 * hidden and Lab3D.isMouseCtrlButton is set.
 */
using UnityEngine;

public class PMBShowYP_S : MonoBehaviour {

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
            GameObject obj1 = Object.Instantiate(UnityEngine.Resources.Load("YPSet_Object"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            GameObject go = UnityEngine.GameObject.Find("FloatBack");
            // Parenting keeps the world transform, which is why the local scale and position are
            // set again below.
            obj1.transform.SetParent(go.transform);
            obj1.transform.localScale = new Vector3(1f, 1f, 1f);
            RectTransform rect1 = obj1.GetComponent<RectTransform>();
            Rect r = go.GetComponent<RectTransform>().rect;
            // A FloatBack rect 600 wide puts the anchored position at (-300, 0).
            rect1.anchoredPosition = new Vector2(-r.width / 2, 0f);
            obj1.transform.localPosition = new Vector3(obj1.transform.localPosition.x, obj1.transform.localPosition.y, 0f);
        }
        else if (Lab3D.LabModel == "ModelB")
        {
            GameObject obj = Object.Instantiate(UnityEngine.Resources.Load("YPSet_Object"), new Vector3(0f, 0f, 0f), Quaternion.identity) as GameObject;
            GameObject go2 = UnityEngine.GameObject.Find("SetYP_ObjectsP");
            obj.transform.SetParent(go2.transform);
            // After SetParent the new object is the last child, and childCount counts it, so
            // childCount - 2 moves it one place up, ahead of the former last child.
            obj.transform.SetSiblingIndex(go2.transform.childCount - 2);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);
            RectTransform rect = obj.GetComponent<RectTransform>();
            Rect r2 = go2.GetComponent<RectTransform>().rect;
            rect.anchoredPosition = new Vector2(-r2.width / 2, 0f);
            obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, 0f);
            // Rotation is reset only in the ModelB branch.
            obj.transform.localEulerAngles = Vector3.zero;
        }
        // The panel to hide is chosen by the name of the button's parent.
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
