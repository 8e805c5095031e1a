/*
 * Confirmation panel for quitting. While the panel is shown, the WorldCanvasRaycast on Canvasm is
 * disabled. Change(0) quits the application; any other value hides the panel and re-enables that
 * raycaster.
 */
using UnityEngine;

public class SureExit : MonoBehaviour {
    public GameObject Canvasm;

    private void OnEnable() {
        if (Canvasm != null) {
            Canvasm.GetComponent<WorldCanvasRaycast>().enabled = false;
        }
    }

    public void Change(int i) {
        if (i == 0) {
            Application.Quit();
        }
        else {
            gameObject.SetActive(false);

            if (Canvasm != null) {
                Canvasm.GetComponent<WorldCanvasRaycast>().enabled = true;
            }
        }
    }
}
