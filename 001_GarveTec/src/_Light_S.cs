/*
 * Sets fixed lighting at start: right and bottom lights are switched on, left dimmed to 0.5 and
 * top to 0.75 intensity.
 */
using UnityEngine;

public class _Light_S : MonoBehaviour {

    public Light lightLeft;
    public Light lightRight;
    public Light lightTop;
    public Light lightBottom;
    public Light lightBack;

    // Use this for initialization
    void Start () {
		
        lightRight.gameObject.SetActive(true);
        lightBottom.gameObject.SetActive(true);

        lightLeft.intensity = 0.5f;

        lightTop.intensity = 0.75f;
	}
}
