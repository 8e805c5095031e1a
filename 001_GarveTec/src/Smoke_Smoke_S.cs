using UnityEngine;

public class Smoke_Smoke_S : MonoBehaviour
{
    public ParticleSystem psSmoke_Smoke;

    // Start is called before the first frame update
    void Start()
    {
        // Sets the stretch length on the renderer once at start, so the smoke particles render
        // elongated.
        psSmoke_Smoke.GetComponent<ParticleSystemRenderer>().lengthScale = 30f;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
