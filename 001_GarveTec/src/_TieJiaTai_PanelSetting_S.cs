using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a LabObject and three toggles but assigns none of them; OnOk does nothing.
/// </summary>
public class _TieJiaTai_PanelSetting_S : MonoBehaviour
{
    private LabObject labObj;
    private GameObject gmeToggle1;
    private GameObject gmeToggle2;
    private GameObject gmeToggle3;
    private UnityEngine.UI.Toggle toggle1;
    private UnityEngine.UI.Toggle toggle2;
    private UnityEngine.UI.Toggle toggle3;
    void Awake()
    {
    }
    // Start is called before the first frame update

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
    public void OnOk()
    {

    }
}
