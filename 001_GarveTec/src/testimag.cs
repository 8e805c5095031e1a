/*
 * Moves this object to follow the mouse. In ShiGuan mode it uses raw screen pixels; otherwise it
 * scales the pointer into the world-space size of Canvas3 at a fixed depth.
 */
using UnityEngine;

public partial class testimag : MonoBehaviour
{
	private GameObject gmeCanvas;
	private GameObject Cameramain;
	private float _CanvasX;
	private float _CanvasY;
	private float _3DCanvasX;
	private float _3DCanvasY;
	private GameObject Camera1;
	private GameObject Camera2;
	private Vector3 oldCanvas;
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	public testimag ()
	{
	}
	// Use this for initialization
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Start ()
	{
		gmeCanvas = GameObject.Find ("Canvas3");
		Cameramain = GameObject.Find ("Main Camera");
	}

	// Update is called once per frame
	[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	void Update ()
	{
		// The early return skips the canvas-scaled placement below, and in this mode oldCanvas
		// records Canvas3's position.
		if (Lab3D.showModel == "ShiGuan") {
			this.transform.position = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f);
			oldCanvas = gmeCanvas.transform.position;
			Debug.Log (Input.mousePosition + "位置" + base.gameObject.transform.position);
			return;
		}
		Camera1 = GameObject.Find ("ShiGuan(Clone)");
		_CanvasX = Screen.width;
		_CanvasY = Screen.height;
		_3DCanvasX = gmeCanvas.GetComponent<RectTransform> ().rect.width * 0.0035f;
		_3DCanvasY = gmeCanvas.GetComponent<RectTransform> ().rect.height * 0.0035f;
		// Pixels map linearly to canvas units: with a rect 1000 wide (3.5 units) on a screen 1920
		// pixels wide, mouse x 960 gives 1.75.
		float x = Input.mousePosition.x * _3DCanvasX / _CanvasX;
		float y = Input.mousePosition.y * _3DCanvasY / _CanvasY;
		Vector3 vector2 = Camera1.transform.position - Cameramain.transform.position;
		this.transform.position = new Vector3 (x, y, 0.584f);
	}
}
