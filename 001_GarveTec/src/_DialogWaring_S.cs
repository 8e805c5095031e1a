using UnityEngine;

public class _DialogWaring_S : MonoBehaviour {

    /// <summary>
    /// Size and text of a dialog with an OKCancel or YesNo type; this script only holds the values.
    /// </summary>
    public float width;
    public float height;
    public string dialogType; //对话类型OKCancel、YesNo
    public string text;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
