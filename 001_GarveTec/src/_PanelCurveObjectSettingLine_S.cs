/*
 * Passes a pointer-down on this row to the assigned settings panel's SelectGme, with this row's
 * GameObject as the argument.
 */
using UnityEngine;

public class _PanelCurveObjectSettingLine_S : MonoBehaviour
{
    /// <summary>
    /// Must be assigned and carry a _PanelCurveObjectSetting_S, or OnPointDown fails.
    /// </summary>
    public GameObject gmePanelCurveObjectSetting;

    private void Start()
    {
        
    }

    private void Update()
    {
        
    }

    public void OnPointDown()
    {
        gmePanelCurveObjectSetting.GetComponent<_PanelCurveObjectSetting_S>().SelectGme(gameObject);
    }
}
