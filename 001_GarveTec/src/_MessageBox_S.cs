/*
 * Holds inspector-set references for a message box and, when the box is destroyed, reactivates the
 * linked input field so it takes focus again.
 */
using UnityEngine;
using UnityEngine.UI;

public class _MessageBox_S : MonoBehaviour
{   
    public GameObject gmeTitle;
    public GameObject gmeMessage;
    public GameObject gmeImageTiShi;
    public GameObject gmeImageJingZenvano;
    public InputField inputField;

    public int iType;

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    void OnDestroy()
    {
        // The input field is optional; when none is assigned, destroying the box does nothing.
        if (this.inputField != null)
        {
            this.inputField.ActivateInputField();
        }
    }
}
