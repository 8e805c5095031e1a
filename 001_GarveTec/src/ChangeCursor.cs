/*
 * Swaps the mouse cursor image each frame according to what the pointer is over, but only while
 * Lab3D.showModel is "other". Start loads three textures from Resources. Update casts a ray from
 * the main camera through the mouse position and picks a cursor from the name of what it hits: the
 * Cursor_32px texture for objects whose name starts with "Rotate", the hand texture for
 * plane_base001, and the point texture or the default cursor otherwise. In 2D mode the system
 * cursor is changed with Cursor.SetCursor. When CameraMain_S.Is3D is set, the texture is written
 * instead onto the materials of the first two children of the VRTextureGameObject scene object.
 * Nothing changes while Lab3D.mouseState is 1.
 */
using UnityEngine;

public class ChangeCursor : MonoBehaviour
{
    private Texture2D _cursorTexture;
    private Texture2D Mouse3DTexture;
    private Texture2D _cursorTextureShou;
    /// <summary>
    /// ForceSoftware makes Unity draw the cursor image itself instead of using the hardware cursor,
    /// and it is passed to every SetCursor call below.
    /// </summary>
    private CursorMode cursorMode = CursorMode.ForceSoftware;

    private GameObject Mouse3D;
    private GameObject VRTextureShou;
    private GameObject VRTextureRotate;
    private Ray _myray;
    private RaycastHit hit;


    private void Start()
    {
        _cursorTexture = Resources.Load(H3Data.ResourcesPath + "UI/Cursor_32px") as Texture2D;
        Mouse3DTexture = Resources.Load(H3Data.ResourcesPath + "UI/Cursor_Point") as Texture2D;
        _cursorTextureShou = Resources.Load(H3Data.ResourcesPath + "UI/Cursor_Hand_Down") as Texture2D;
    }

    void Update()
    {
        if (Lab3D.showModel == "other" || CameraMain_S.Is3D)
        {
            // The object is looked up by name only while the field is still unset, so the scene
            // search runs once and the result is reused in later frames. The 3D texture branches
            // below rely on it having been found here.
            if (Mouse3D == null)
            {
                Mouse3D = GameObject.Find("VRTextureGameObject");
            }
        }

        _myray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // While mouseState is 1 the frame ends here, so whatever cursor or texture was set last
        // stays in place.
        if (Lab3D.mouseState == 1)
        {
            return;
        }

        // Runs before the hover logic each frame, setting the default cursor or point texture,
        // which the hover logic below then overrides.
        if (CameraMain_S.Is3D)
        {
            if (Lab3D.showModel == "other")
            {
                Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
                Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
            }
        }
        else if (Lab3D.showModel == "other")
        {
            Cursor.SetCursor(null, Vector2.zero, cursorMode);
        }

        LayerMask layerMask = 1 << LayerMask.NameToLayer("Bao");
        // The nearest collider within 100 units along the ray decides the cursor by its name.
        if (Physics.Raycast(_myray, out hit, 100f))
        {
            if (hit.transform.name.StartsWith("Rotate"))
            {
                if (!CameraMain_S.Is3D && Lab3D.showModel == "other")
                {
                    Cursor.SetCursor(_cursorTexture, Vector2.zero, cursorMode);
                }
                else if (Lab3D.showModel == "other")
                {
                    Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _cursorTexture);
                    Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _cursorTexture);
                }
            }
            else if (hit.transform.name == "plane_base001")
            {
                // 鼠标手型
                if (!CameraMain_S.Is3D && Lab3D.showModel == "other")
                {
                    Cursor.SetCursor(_cursorTextureShou, Vector2.zero, cursorMode);
                }
                else if (Lab3D.showModel == "other")
                {
                    Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _cursorTextureShou);
                    Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", _cursorTextureShou);
                }
            }
            else
            {
                // Hits on any other object fall back to the same result as the no-hit case below:
                // the default system cursor in 2D, or the point texture in 3D.
                if (!CameraMain_S.Is3D && Lab3D.showModel == "other")
                {
                    Cursor.SetCursor(null, Vector2.zero, cursorMode);
                }
                else if (Lab3D.showModel == "other")
                {
                    Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
                    Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
                }
            }
        }
        else
        {
            if (!CameraMain_S.Is3D && Lab3D.showModel == "other")
            {
                Cursor.SetCursor(null, Vector2.zero, cursorMode);
            }
            else if (Lab3D.showModel == "other")
            {
                Mouse3D.transform.GetChild(0).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
                Mouse3D.transform.GetChild(1).GetComponent<MeshRenderer>().material.SetTexture("_MainTex", Mouse3DTexture);
            }
        }

    }
}
