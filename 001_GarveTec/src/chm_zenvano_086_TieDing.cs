using UnityEngine;

public class chm_zenvano_086_TieDing : MonoBehaviour
{
    /// <summary>
    /// Set only by chm_zenvano_095_S.LateUpdate once the nail sits below a container's liquid surface;
    /// it is never reset here, so it stays true until the scene reloads.
    /// </summary>
    [HideInInspector]
    public bool canFuShi = false;
    /// <summary>
    /// Set true by chm_zenvano_095_S only while the nail is parented to the measuring cylinder after
    /// the check has started.
    /// </summary>
    [HideInInspector]
    public bool isReady = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
