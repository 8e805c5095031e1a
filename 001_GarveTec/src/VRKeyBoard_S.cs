/*
 * Drives an in-scene keyboard that types into an InputField and mirrors its text in a Text label.
 * It keeps the parent object facing ShowLine.VR_Head, and hides the parent when no input is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class VRKeyBoard_S : MonoBehaviour {
    public InputField input;
    public Text TEXT;

    public void ClickKey(string character) {
        input.text += character;
        TEXT.text = input.text;
        input.ActivateInputField();
        input.text = TEXT.text;
    }

    public void Backspace() {
        if (input.text.Length > 0) {
            input.text = input.text.Substring(0, input.text.Length - 1);
            // TEXT is trimmed on its own, so it must be non-empty whenever input is.
            TEXT.text = TEXT.text.Substring(0, TEXT.text.Length - 1);
        }
    }

    public void ClearAll() {
        input.text = string.Empty;
        TEXT.text = string.Empty;
    }

    private void Update() {
        if (input == null) {
            transform.parent.gameObject.SetActive(false);
        }

        transform.parent.LookAt(ShowLine.VR_Head.transform);
    }

    public void PointDown() {
        transform.parent.gameObject.SetActive(false);
    }
}
