using UnityEngine;

/// <summary>
/// Component with empty Start and Update; it does nothing at runtime.
/// </summary>
public class chm_zenvano_058_QianZiAndMeiTiao : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
