/*
 * Changes the attached particle system when a collider enters or leaves its trigger. Entering,
 * unless the collider is named "Oil", gives shorter-lived particles with stronger upward drift.
 * Leaving restores a longer, randomized lifetime.
 */
using UnityEngine;

public class Flare_JJD_S : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
    void OnTriggerEnter(Collider other) {
        if (other.name == "Oil") return;
        this.gameObject.GetComponent<ParticleSystem>().gravityModifier = -0.08f;
        this.gameObject.GetComponent<ParticleSystem>().startLifetime = 0.3f;
    }

    void OnTriggerExit(Collider other) {
        this.gameObject.GetComponent<ParticleSystem>().startLifetime = UnityEngine.Random.Range(0.61f, 0.66f);
        this.gameObject.GetComponent<ParticleSystem>().gravityModifier = -0.032F;
    }
}
