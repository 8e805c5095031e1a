using UnityEngine;
using UnityEngine.UI;

public class chm_zenvano_019_HuoYan : MonoBehaviour
{

    public GameObject gmeCube;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors this object's active state onto the cube every frame, so the cube shows only
        // while this object is active.
        if (gameObject.activeInHierarchy)
            gmeCube.SetActive(true);
        else
            gmeCube.SetActive(false);
    }
}
