/*
 * Slides this panel between its starting position and 92 units below it, and scrolls a Content
 * list from a Scrollbar. A triangle's rotation marks which way the next click slides the panel.
 * Clicking a step highlights it and starts an upward slide. Pointer down and up events set
 * Lab3D.isMouseCtrlButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// 用于物理公式备忘录系统。
/// </summary>
public class _FenBu_S : MonoBehaviour {

    private GameObject[] Obj_BuZhou;

    private Vector2 oldPos;
    private GameObject nowStep;
    /// <summary> 记录需要滚动的矩形。 </summary>
    private RectTransform rectTransform;
	/// <summary> 包含分布的Content。 </summary>
	public RectTransform Content;
	/// <summary> 按钮?的三角形标识。 </summary>
	public RectTransform SanJiaoXing;
	/// <summary> 进度条。 </summary>
	public Scrollbar gmeScrollbar;
	/// <summary> 判断是上滚还是下滚，初始为0，上滚为1，下滚为2。 </summary>
	private int UpOrDown;

	void Start () {
		rectTransform = GetComponent<RectTransform> ();
		//记录初始位置
		oldPos = rectTransform.anchoredPosition;
		//根据物体数量决定滚动条见的复选框有无；
		if (Content.childCount <= 3)
			gmeScrollbar.gameObject.SetActive (false);
		else {
			//根据物体数量改变滚动条尺寸
			gmeScrollbar.size = 3f / Content.childCount;
		}

	}

	// Update is called once per frame
	void Update () {

		/*------------  按钮旋转  ------------*/
		//鼠标按钮时改变按钮和三角形的状态
		if(UpOrDown == 1) {
			//上滚
			rectTransform.anchoredPosition += new Vector2(0,92) * Time.deltaTime * 2;
			Vector2 nowPos = rectTransform.anchoredPosition;
			// The panel moves at 184 units per second. Any overshoot is clamped back to oldPos,
			// and the triangle is turned to 180°.
			if (nowPos.y > oldPos.y) {
				rectTransform.anchoredPosition = oldPos;
				UpOrDown = 0;
				SanJiaoXing.eulerAngles = new Vector3 (0, 0, 180);
			}
		}
		else if (UpOrDown == 2) {
			//下滚
			rectTransform.anchoredPosition -= new Vector2(0,92) * Time.deltaTime * 2;
			Vector2 nowPos = rectTransform.anchoredPosition;
			// The panel is clamped to exactly 92 units below its start, and the triangle is reset
			// to 0° so the next click slides it back up.
			if (nowPos.y < oldPos.y - 92) {
				rectTransform.anchoredPosition = oldPos + new Vector2 (0, -92);
				UpOrDown = 0;
				SanJiaoXing.eulerAngles = new Vector3 (0, 0, 0);
			}
		}
	}

	/// <summary>
	/// 判断是上滚还是下滚并设置三角形的状态。
	/// </summary>
	public void OnClick_UpOrDown() {
		Quaternion sanjiaoxing = SanJiaoXing.rotation;
		// A 180° turn about z gives a quaternion z of 1, and 0° gives 0, so the triangle's angle
		// picks the direction. Any angle in between sets neither.
		if (sanjiaoxing.z == 1) {
			UpOrDown = 2;
		}
		else if(sanjiaoxing.z == 0){
			UpOrDown = 1;
		}
	}

	/// <summary>
	/// 步骤按钮的点击监听器。
	/// </summary>
	public void OnClick_Step() {
		//获取点击项的GameObject。
		GameObject click = EventSystem.current.currentSelectedGameObject;

		if (click.name == "物理备忘录") {
			return;
		}
		//如果当前点击项不为空，则设置相关组件状态。
		if (nowStep != null) {
			// The old step loses the image on child 1 and shows the image on its grandchild, and
			// the new step gets the reverse, so only the latest step appears selected.
			nowStep.transform.GetChild (1).gameObject.GetComponent<Image> ().enabled = false;
			nowStep.transform.GetChild (1).GetChild (0).gameObject.GetComponent<Image> ().enabled = true;
		}
		//设置点击的点为当前项。
		nowStep = click.gameObject;
		nowStep.transform.GetChild (1).gameObject.GetComponent<Image> ().enabled = true;
		nowStep.transform.GetChild (1).GetChild (0).gameObject.GetComponent<Image> ().enabled = false;
		UpOrDown = 1;
	}

	/// <summary>
	/// 设置可滚动容器偏移。
	/// </summary>
	public void ScrollbarValueChange() {
		// Each row is 60 units, and three rows stay visible. For example, with 5 children the
		// offset runs from 0 to 120 as value goes from 0 to 1.
		Content.anchoredPosition = new Vector2(Content.anchoredPosition.x,((Content.childCount * 60 - 180) * gmeScrollbar.value));
	}

	public void OnPointDown() {
		Lab3D.isMouseCtrlButton = true;
	}
	public void OnPointUp() {
		Lab3D.isMouseCtrlButton = false;
	}
}
