/*
 * Ties three UI toggles to the first three entries of the menu LabObject's intDates. Awake loads
 * each stored flag into its toggle, and OnOk writes the toggle states back as 1 or 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class _TieJiaTai_Setting_S : MonoBehaviour
{
    private LabObject labObj;
    public GameObject gmeToggle1;
    public GameObject gmeToggle2;
    public GameObject gmeToggle3;
    private UnityEngine.UI.Toggle toggle1;
    private UnityEngine.UI.Toggle toggle2;
    private UnityEngine.UI.Toggle toggle3;
    void Awake()
    {
        // Awake runs before the first frame, so the toggles already show the stored values when
        // the panel appears.
        labObj = Lab3D.menuLabObject;
        toggle1 = gmeToggle1.GetComponent<UnityEngine.UI.Toggle>();
        toggle2 = gmeToggle2.GetComponent<UnityEngine.UI.Toggle>();
        toggle3 = gmeToggle3.GetComponent<UnityEngine.UI.Toggle>();
        // With no menu object, the toggles keep their default state.
        if (labObj == null)
        {
            return;
        }
        // Only the value 1 turns a toggle on; any other stored number shows as off.
        if (labObj.intDates[0] == 1)
        {
            toggle1.isOn = true;
        }
        else
        {
            toggle1.isOn = false;
        }
        if (labObj.intDates[1] == 1)
        {
            toggle2.isOn = true;
        }
        else
        {
            toggle2.isOn = false;
        }
        if (labObj.intDates[2] == 1)
        {
            toggle3.isOn = true;
        }
        else
        {
            toggle3.isOn = false;
        }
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
        // OnOk writes only 1 or 0, so a stored 2 shows as off and is saved back as 0.
        if (toggle1.isOn)
        {
            labObj.intDates[0] = 1;
        }
        else
        {
            labObj.intDates[0] = 0;
        }
        if (toggle2.isOn)
        {
            labObj.intDates[1] = 1;
        }
        else
        {
            labObj.intDates[1] = 0;
        }
        if (toggle3.isOn)
        {
            labObj.intDates[2] = 1;
        }
        else
        {
            labObj.intDates[2] = 0;
        }
    }
}
