using UnityEngine;

/// <summary>
/// The scene script of chm_zenvano_017. Its step counter iState is read and advanced by the
/// burning splint (state 2 becomes 3 once the splint flares up in oxygen).
/// </summary>
public class chm_zenvano_017_S : MonoBehaviour
{
    public static chm_zenvano_017_S _instance;

    public int iState;

    void Awake()
    {
        _instance = this;
    }
}
