using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public partial class CameraMain_S : MonoBehaviour {

    void _zspace()
    {
        GameObject _gl = null;
        isMengTaiQi = false;
        _gl = GameObject.Find( "UNREADABLE_STRING_1" );
																			
 // 禁用默认的输入模块 
        if (_gl != null) {
            // Turn off the standalone module so the VR input module added next handles input.
            _gl.GetComponent<StandaloneInputModule>().enabled = false;
            _gl.AddComponent<VRInputModule>();
            _gl.AddComponent<VRPointer>();
																		}
    }
    
    void LateUpdate() {
        
        foreach ( LabObject l in Lab3D.labObjs )
        {
            // Clear every flag before the position pass so each object starts the frame
            // un-updated; the link pass that follows can then tell which objects it has already
            // repositioned this frame.
            l.isUpdatedLinkTosPosition = false;
        }
        foreach ( LabObject l in Lab3D.labObjs )
        {
            if( Lab3D.mouseState == 1 )
            {
												// While mouseState is 1, objects on this layer keep
												// their position; any other mouseState value skips
												// the update for every object.
												if( l.gmeObj.layer == LayerMask.NameToLayer( "UNREADABLE_STRING_2" ) ) continue;
												Lab3D.LateFixedPositionForLink(l);
											}
											else if( Lab3D.mouseState == 0 )
											{
												Lab3D.LateFixedPositionForLink(l);
											}
        }
        
     // 创建并显示弹出菜单
        ShowPopMenu();
    }
    
    void ReSize() {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        
    }
}
