using UnityEngine;

/// <summary>
/// The tweezers of scene chm_zenvano_037 that carry the potassium piece. The piece clears
/// isHaveK when it leaves them for a container.
/// </summary>
public class chm_zenvano_037_NieZi : MonoBehaviour
{
    public bool isHaveK;
}
