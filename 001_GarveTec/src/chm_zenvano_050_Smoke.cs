/*
 * Swaps a smoke effect for a fire effect when a playing particle system on a collider named "Hit…"
 * stays in this trigger.
 */
using UnityEngine;

public class chm_zenvano_050_Smoke : MonoBehaviour
{    
    ParticleSystem psSmoke;
    ParticleSystem psFire;

    void Start()
    {
        // Child order matters: index 0 must hold smoke and index 1 fire.
        psSmoke = transform.GetChild(0).GetComponent<ParticleSystem>();
        psFire = transform.GetChild(1).GetComponent<ParticleSystem>();
    }

    void Update()
    {
        // Keeps smoke off whenever fire plays.
        if (psFire.isPlaying && psSmoke.isPlaying)
        {
            psSmoke.Stop();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.name.StartsWith("Hit"))
        {
            var psOther = other.GetComponent<ParticleSystem>();
            // Requiring playing smoke makes the swap fire only once per smoke run.
            if (psOther != null && psOther.isPlaying == true && psSmoke.isPlaying)
            {
                psSmoke.Stop();
                psFire.gameObject.SetActive(true);
                psFire.Play();
            }
        }                
    }
}
