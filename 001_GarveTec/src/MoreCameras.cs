/*
 * Drives a pair of stereo eye cameras from a third camera. Each frame both eyes copy its field of
 * view, and they sit at a key-adjusted offset. A button swaps the third camera's depth and turns
 * on a second display on the first press.
 */
using UnityEngine;

public class MoreCameras : MonoBehaviour {
	public UnityEngine.UI.Text Dou;//中间大屏幕卡顿提醒显示
	public Camera ThirdC;
	public Camera left_C;//左眼3D
	public Camera Right_C;//右眼3D

	private int i;

    private void Start()
    {
		left_C.aspect = Lab3D.widthOf3D / Lab3D.heightOf3D;
		Right_C.aspect = Lab3D.widthOf3D / Lab3D.heightOf3D;
	}

	private float dis;
	private void Update()
    {
		left_C.fieldOfView = ThirdC.fieldOfView;
		if (Input.GetKey(KeyCode.LeftAlt)) {
			if (Input.GetKey(KeyCode.RightArrow)) {
				dis += 0.001f;
			}
			else if (Input.GetKey(KeyCode.LeftArrow)) {
				dis -= 0.001f;
			}
		}
		else {
			if (Input.GetKeyDown(KeyCode.E)) {
				dis += 0.001f;
			}
			else if (Input.GetKeyDown(KeyCode.Q)) {
				dis -= 0.001f;
			}
		}

		// Half the eye gap stays between 0.01 and 0.05. Alt plus an arrow changes it on every
		// frame the keys are held, while Q and E change it once per press.
		dis = Mathf.Clamp(dis, 0.01f, 0.05f);

		// The eyes sit mirrored about the parent, so the full gap is twice dis: 0.02 to 0.1.
		left_C.transform.localPosition = new Vector3(-dis,0,0);
		Right_C.transform.localPosition = new Vector3(dis, 0, 0);
		Right_C.fieldOfView = ThirdC.fieldOfView;
	}

	/// <summary>
	///同时出现两个轮转显示器（可以附带一个可以与你远程功放音效的 
	/// 功能）注意：第3个显示器只能显示轮转屏的画面，不能1控制转动的。
	/// </summary>
	public void MoreButton()
    {
		i++;
		if (ThirdC.depth == -1) {
			ThirdC.depth = 1;
		}
		else {
			ThirdC.depth = -1;
		}
		ThirdC.GetComponent<Camera>().enabled = true;
		// Because i counts presses, the second display is activated only on the first press.
		if (Display.displays.Length > 1 && i == 1) {
			Display.displays[1].Activate();
		}
	}
}
