using UnityEngine;

public class JGSR : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Turns 25 degrees per second about local Y whatever the frame rate, one full turn every
        // 14.4 seconds.
        transform.Rotate(Vector3.up * 25 * Time.deltaTime, Space.Self);
    }
}
