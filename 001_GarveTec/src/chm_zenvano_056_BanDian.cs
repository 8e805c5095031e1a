using UnityEngine;

public class chm_zenvano_056_BanDian : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Grows by 0.05 per second until x reaches 0.2; the last frame may overshoot slightly.
        if (transform.localScale.x < 0.2f)
        {
            transform.localScale += Vector3.one * 0.05f * Time.deltaTime;
        }

    }


}
