// Stand-in for the SteamVR plugin's input actions (Valve.VR): the controllers are a device and none
// is connected here, so no button goes down or up and every axis rests at zero.
using UnityEngine;

namespace Valve.VR
{
    /// <summary>Which controller (or any) an action is read from.</summary>
    public enum SteamVR_Input_Sources { Any, LeftHand, RightHand }

    /// <summary>A button action: pressed this frame, released this frame.</summary>
    public class SteamVR_Action_Boolean
    {
        public bool GetStateDown(SteamVR_Input_Sources inputSource) { return false; }
        public bool GetStateUp(SteamVR_Input_Sources inputSource) { return false; }
    }

    /// <summary>A two-axis action such as a touchpad position.</summary>
    public class SteamVR_Action_Vector2
    {
        public Vector2 GetAxis(SteamVR_Input_Sources inputSource) { return Vector2.zero; }
    }
}
