/*
 * A behaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class VR_Player_S : MonoBehaviour {
    private string path;

    private void Start() {
    }

    private void Update() {
    }
}
