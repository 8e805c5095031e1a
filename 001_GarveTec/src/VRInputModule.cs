/*
 * An input module that runs each VRPointer on its own GameObject, in component order, whenever the
 * EventSystem calls Process.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VRInputModule : BaseInputModule
{
    private VRPointer[] _Controllers;
    private VRPointer[] m_Controllers
    {
        get
        {
            if (_Controllers == null)
            {
                // This is cached on first use, so VRPointer components added later are not picked
                // up.
                _Controllers = GetComponents<VRPointer>();
            }
            return _Controllers;
        }
    }

    public override void Process()
    {
        VRPointer[] controllers = m_Controllers;
        for (int i = 0; i < controllers.Length; i++)
        {
            controllers[i].Process();
        }
    }
}
