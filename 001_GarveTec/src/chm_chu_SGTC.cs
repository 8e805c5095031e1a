/*
 * Lets the user turn this object about its local z axis by dragging with the mouse, and holds its
 * x position to child points of ShiGuanZhiJia while it is inside that object's trigger. Update
 * runs the mouse logic only when _CanXuanZhuan is set. A press on the object farther than _H from
 * its pivot switches its tag to a rotate tag, and Angle then turns, clamps and snaps the angle,
 * shows a label and writes a tilt value into the matching LabObjectChem. The trigger callbacks set
 * _tc and _InZhiJia, which Update reads. While _tc is false, Update locks x to a slot and Compare
 * pulls it to the nearest child; _tc starts false until the first trigger exit.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class chm_chu_SGTC : MonoBehaviour
{
	private void Start()
	{
		// ShapeShiGuan is found by name prefix, and Update makes its Rigidbody kinematic while
		// rotation is enabled.
		this.ShapeShiGuan = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47154));
		// n counts children in order, so a child is kept only if its name is the fixed prefix plus
		// its zero-based position: the third child (n = 3) must end in 2. LinkByCenter therefore
		// follows child order.
		foreach (Transform child in this.ShiGuanZhiJia.transform)
		{
			this.n++;
			if (child.transform.name == string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014), this.n - 1))
			{
				this.LinkByCenter.Add(child.transform.position);
			}
		}
		this._camera = Camera.main;
		// _my is the position whose x the object is held to inside the trigger.
		this._my = base.transform.position;
		this._cursorTexture = (Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(85952)) as Texture2D);
		// _hitPoint is optional here, but Angle reads its position on every rotate.
		if (Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47230)) != null)
		{
			this._hitPoint = Lab3D.GetChildGameObjectStartsWith(base.gameObject, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(47230)).gameObject;
		}
	}

	private void Update()
	{
		if (this._CanXuanZhuan)
		{
			if (this.ShapeShiGuan.GetComponent<Rigidbody>() != null)
			{
				this.ShapeShiGuan.GetComponent<Rigidbody>().isKinematic = true;
			}
			Vector3 mousePosition = Input.mousePosition;
			// The delta is skipped while _oldMousePosition is still zero, so the first frame never
			// yields the whole screen position. For example, (100,200) then (105,190) gives
			// (5,-10), which FanXiang reads.
			if (this._oldMousePosition != Vector3.zero)
			{
				this._chaMousePosition = mousePosition - this._oldMousePosition;
			}
			this._oldMousePosition = mousePosition;
			// isPress is true only on the frame mouseState first becomes 1, which lets a held drag
			// keep rotating even when the ray hits another collider.
			bool isPress = Lab3D.mouseState == 1 && !this._wasMouseDown;
			this._wasMouseDown = Lab3D.mouseState == 1;
			if (base.gameObject.layer == LayerMask.NameToLayer(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(482)) && Lab3D.mouseState == 1)
			{
				Ray dragRay = this._camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(dragRay, out this.hit) && !this._InZhiJia)
				{
					// Pressing on the tube farther than _H from its pivot starts a rotate, which
					// goes on while the drag slides onto other colliders. Pressing nearer than _H
					// restores the normal tag so the tube can be moved instead.
					if (Vector3.Distance(this.hit.point, base.transform.position) > this._H && (this.hit.transform.name == base.name || (!isPress && base.transform.tag == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86016))))
					{
						base.transform.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86016);
						Lab3D.UpdatePlayerAndPlayerControl();
						Lab3D.isMouseCtrlButton = true;
					}
					else
					{
						base.transform.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(596);
						Lab3D.UpdatePlayerAndPlayerControl();
					}
				}
			}
			// On release over empty space the normal tag is restored, ending any rotate.
			if (Lab3D.mouseState == 0)
			{
				Ray releaseRay = this._camera.ScreenPointToRay(Input.mousePosition);
				if (!Physics.Raycast(releaseRay, out this.hit))
				{
					base.transform.tag = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(596);
					Lab3D.UpdatePlayerAndPlayerControl();
				}
			}
			// If the object is not rotating but its label exists, the label text is blanked.
			if (base.transform.tag == JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86016) && Lab3D.mouseState == 1 && this._CanXuanZhuan)
			{
				this.Angle(this._hit, base.transform.position, Input.mousePosition);
				UnityEngine.Cursor.SetCursor(this._cursorTexture, this.hotSpot, this.cursorMode);
			}
			else if (GameObject.Find(base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036)) != null)
			{
				this._Text.GetComponent<Text>().text = string.Empty;
			}
			if (!this._CanXuanZhuan)
			{
				UnityEngine.Cursor.SetCursor(null, this.hotSpot, this.cursorMode);
			}
			else
			{
				// The hover cursor repeats the press test without the held-drag clause, so the
				// cursor only shows which presses would start a rotate.
				Ray hoverRay = this._camera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(hoverRay, out this.hit) && !this._InZhiJia)
				{
					if (Vector3.Distance(this.hit.point, base.transform.position) > this._H && this.hit.transform.name == base.name)
					{
						UnityEngine.Cursor.SetCursor(this._cursorTexture, this.hotSpot, this.cursorMode);
					}
					else
					{
						UnityEngine.Cursor.SetCursor(null, this.hotSpot, this.cursorMode);
					}
				}
				if (!Physics.Raycast(hoverRay, out this.hit))
				{
					UnityEngine.Cursor.SetCursor(null, this.hotSpot, this.cursorMode);
				}
			}
		}
		// _cha is the per-frame movement of ShiGuanZhiJia. Any change in x rebuilds LinkByCenter
		// from the same name rule as Start, so the slots follow when it moves.
		Vector3 rackPosition = this.ShiGuanZhiJia.transform.position;
		if (this._old != Vector3.zero)
		{
			this._cha = rackPosition - this._old;
		}
		this._old = rackPosition;
		if (this._cha.x != 0f)
		{
			this.LinkByCenter.Clear();
			int index = 0;
			foreach (Transform child in this.ShiGuanZhiJia.transform)
			{
				index++;
				if (child.transform.name == string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014), index - 1))
				{
					this.LinkByCenter.Add(child.transform.position);
				}
			}
		}
		// Outside the trigger, _my just tracks the object and no slot lock applies.
		if (this._tc)
		{
			this._my = base.transform.position;
			return;
		}
		// If x exactly equals a slot's x, that slot becomes _my. Then x is forced to _my.x, so
		// inside the trigger sideways moves fall back to the last matched slot before Compare
		// runs.
		for (int i = 0; i <= 5; i++)
		{
			if (base.transform.position.x == this.LinkByCenter[i].x)
			{
				this._my = this.LinkByCenter[i];
			}
		}
		base.transform.position = new Vector3(this._my.x, base.transform.position.y, base.transform.position.z);
		this.Compare();
	}

	private void OnTriggerStay(Collider other)
	{
		// The trigger is matched by name, so any collider named like ShiGuanZhiJia counts.
		if (other.transform.name == this.ShiGuanZhiJia.transform.name)
		{
			this._tc = false;
			this._InZhiJia = true;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.transform.name == this.ShiGuanZhiJia.transform.name)
		{
			this._tc = true;
			this._InZhiJia = false;
		}
	}

	/// <summary>
	/// Reads six children named prefix plus 1 to 6 and moves x to the nearest one's x. The 0.01
	/// guard skips the move when it is already there. On ties the later index wins: with distances
	/// 0.5, 0.2, 0.2 the third child is chosen.
	/// </summary>
	private void Compare()
	{
		Vector3 position = base.transform.position;
		for (int i = 0; i < 6; i++)
		{
			this._LinkByCenter[i] = Lab3D.GetChildGameObjectStartsWith(this.ShiGuanZhiJia, string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(17014), i + 1)).transform.position;
			this._Distance[i] = Vector3.Distance(position, this._LinkByCenter[i]);
		}
		float nearest = this._Distance[0];
		for (int i = 0; i < 6; i++)
		{
			if (nearest >= this._Distance[i])
			{
				nearest = this._Distance[i];
			}
		}
		for (int i = 0; i < 6; i++)
		{
			if (nearest == this._Distance[i] && this._Distance[i] > 0.01f)
			{
				base.transform.position = new Vector3(this._LinkByCenter[i].x, base.transform.position.y, base.transform.position.z);
			}
		}
	}

	/// <summary>
	/// Combines the screen quadrant with the sign of the mouse delta. Quadrant 1 with delta (+3,-2)
	/// gives 1, and (-3,+2) gives 2. Any zero component, a move not along those diagonals, or
	/// quadrant 0 gives 0.
	/// </summary>
	private int FanXiang()
	{
		int direction = 0;
		int quadrant = this.MouseXiangXian();
		if (quadrant == 1)
		{
			if (this._chaMousePosition.x > 0f && this._chaMousePosition.y < 0f)
			{
				direction = 1;
			}
			if (this._chaMousePosition.x < 0f && this._chaMousePosition.y > 0f)
			{
				direction = 2;
			}
		}
		if (quadrant == 2)
		{
			if (this._chaMousePosition.x > 0f && this._chaMousePosition.y > 0f)
			{
				direction = 1;
			}
			if (this._chaMousePosition.x < 0f && this._chaMousePosition.y < 0f)
			{
				direction = 2;
			}
		}
		if (quadrant == 3)
		{
			if (this._chaMousePosition.x < 0f && this._chaMousePosition.y > 0f)
			{
				direction = 1;
			}
			if (this._chaMousePosition.x > 0f && this._chaMousePosition.y < 0f)
			{
				direction = 2;
			}
		}
		if (quadrant == 4)
		{
			if (this._chaMousePosition.x < 0f && this._chaMousePosition.y < 0f)
			{
				direction = 1;
			}
			if (this._chaMousePosition.x > 0f && this._chaMousePosition.y > 0f)
			{
				direction = 2;
			}
		}
		return direction;
	}

	/// <summary>
	/// Compares the mouse with the object's screen position: 1 is upper right, 2 upper left, 3
	/// lower left, 4 lower right. It returns 0 when the mouse lies exactly on either axis line.
	/// </summary>
	private int MouseXiangXian()
	{
		int result = 0;
		Vector3 mousePosition = Input.mousePosition;
		Vector3 center = this._camera.WorldToScreenPoint(base.transform.position);
		if (mousePosition.x > center.x && mousePosition.y > center.y)
		{
			result = 1;
		}
		if (mousePosition.x < center.x && mousePosition.y > center.y)
		{
			result = 2;
		}
		if (mousePosition.x < center.x && mousePosition.y < center.y)
		{
			result = 3;
		}
		if (mousePosition.x > center.x && mousePosition.y < center.y)
		{
			result = 4;
		}
		return result;
	}

	private void Angle(Vector3 hit, Vector3 ShiGuan, Vector3 MousePosition)
	{
		if (GameObject.Find(base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036)) == null)
		{
			// The label is created once per object name and parented under a fixed named object;
			// later calls find it by name.
			this._Text = (UnityEngine.Object.Instantiate(Resources.Load(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86058)), Vector3.zero, Quaternion.identity) as GameObject);
			this._Text.name = base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036);
			this._Text.transform.parent = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(28412)).transform;
		}
		// The hit argument is replaced by _hitPoint's position, so delta is the unsigned screen
		// angle between object-to-hit-point and object-to-mouse.
		hit = this._hitPoint.transform.position;
		Vector3 hitScreen = this._camera.WorldToScreenPoint(hit);
		Vector3 tubeScreen = this._camera.WorldToScreenPoint(ShiGuan);
		Vector3 toHit = hitScreen - tubeScreen;
		Vector3 toMouse = MousePosition - new Vector3(tubeScreen.x, tubeScreen.y, 0f);
		float delta = Vector3.Angle(toMouse, toHit);
		MonoBehaviour.print(string.Concat(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97654), delta));
		// Direction 1 maps to _Xstate 2 (subtract delta) and 2 maps to 1 (add delta). A result of
		// 0 leaves the angle unchanged.
		if (this.FanXiang() == 0)
		{
			this._Xstate = 0;
		}
		if (this.FanXiang() == 1)
		{
			this._Xstate = 2;
		}
		if (this.FanXiang() == 2)
		{
			this._Xstate = 1;
		}
		if (this._Xstate == 1)
		{
			float rotation = base.transform.localEulerAngles.z + delta;
			// Mode 1 clamps the angle to the range from minRotation to maxRotation.
			if (this.IsLianXu == 1)
			{
				if (rotation <= this.minRotation)
				{
					rotation = this.minRotation;
				}
				else if (rotation >= this.maxRotation)
				{
					rotation = this.maxRotation;
				}
			}
			// Mode 2 sends angles inside the range to the nearer end. With 0 and 90 the middle is
			// 45, so 30 becomes 0 and 60 becomes 90.
			if (this.IsLianXu == 2)
			{
				float middle = (this.minRotation + this.maxRotation) * 0.5f;
				if (rotation >= 0f && rotation <= middle && rotation >= this.minRotation)
				{
					rotation = this.minRotation;
				}
				if (rotation > middle && rotation <= 360f && rotation <= this.maxRotation)
				{
					rotation = this.maxRotation;
				}
			}
			// Snaps within 3 degrees of a right angle: 88.5 becomes 90 and 358 becomes 0.
			if (Mathf.Abs(rotation) < 3f)
			{
				rotation = 0f;
			}
			else if (Mathf.Abs(rotation - 90f) < 3f)
			{
				rotation = 90f;
			}
			else if (Mathf.Abs(rotation - 180f) < 3f)
			{
				rotation = 180f;
			}
			else if (Mathf.Abs(rotation - 270f) < 3f)
			{
				rotation = 270f;
			}
			else if (Mathf.Abs(rotation - 360f) < 3f)
			{
				rotation = 0f;
			}
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, rotation);
		}
		else if (this._Xstate == 2)
		{
			float rotation = base.transform.localEulerAngles.z - delta;
			if (this.IsLianXu == 1)
			{
				if (rotation <= this.minRotation)
				{
					rotation = this.minRotation;
				}
				else if (rotation >= this.maxRotation)
				{
					rotation = this.maxRotation;
				}
			}
			if (this.IsLianXu == 2)
			{
				float middle = (this.minRotation + this.maxRotation) * 0.5f;
				if (rotation >= 0f && rotation <= middle && rotation >= this.minRotation)
				{
					rotation = this.minRotation;
				}
				if (rotation > middle && rotation <= 360f && rotation <= this.maxRotation)
				{
					rotation = this.maxRotation;
				}
			}
			if (Mathf.Abs(rotation) < 3f)
			{
				rotation = 0f;
			}
			else if (Mathf.Abs(rotation - 90f) < 3f)
			{
				rotation = 90f;
			}
			else if (Mathf.Abs(rotation - 180f) < 3f)
			{
				rotation = 180f;
			}
			else if (Mathf.Abs(rotation - 270f) < 3f)
			{
				rotation = 270f;
			}
			else if (Mathf.Abs(rotation - 360f) < 3f)
			{
				rotation = 0f;
			}
			base.transform.localEulerAngles = new Vector3(base.transform.localEulerAngles.x, base.transform.localEulerAngles.y, rotation);
		}
		// shown is 90 - z for z up to 90 and 450 - z above it, with 360 wrapped to 0. So z = 30
		// shows 60, z = 300 shows 150 and z = 90 shows 0.
		Vector3 euler = base.transform.localEulerAngles;
		float shown = 0f;
		if (euler.z >= 0f && euler.z <= 90f)
		{
			shown = 90f - euler.z;
		}
		if (euler.z > 90f && euler.z <= 360f)
		{
			shown = 450f - euler.z;
		}
		if (shown == 360f)
		{
			shown = 0f;
		}
		if (GameObject.Find(base.transform.name + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86036)) != null)
		{
			this._Text.GetComponent<Text>().text = shown.ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86164)) + JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(86172);
			Vector3 labelScreen = this._camera.WorldToScreenPoint(hit);
			// The label sits 60 pixels to the right of the hit point on screen.
			this._Text.transform.position = new Vector3(labelScreen.x + 60f, labelScreen.y, 0f);
		}
		// If several entries share this game object, the last one is used.
		foreach (LabObject labObject in Lab3D.labObjs)
		{
			if (labObject.gmeObj == base.gameObject)
			{
				this.LabShiGuan = (labObject as LabObjectChem);
			}
		}
		LabRongQi labRongQi = this.LabShiGuan.labRongQi;
		labRongQi.isQingDao = false;
		// Tilt is z rounded for 0 to 90 (45.4 gives 45), z - 360 above 270 (300 gives -60), and 0
		// otherwise.
		int tilt = 0;
		if (euler.z >= 0f && euler.z <= 90.00001f)
		{
			tilt = (int)Mathf.Round(euler.z);
		}
		if (euler.z > 270f && euler.z <= 360f)
		{
			tilt = (int)Mathf.Round(euler.z - 360f);
		}
		if ((euler.z < 271f && euler.z > 270f) || euler.z == 90.00001f)
		{
			this.LabShiGuan.chemContainer.ClearLiquid();
		}
		// Tilt goes into intDates[0], and the redraw flag is set after every rotate step.
		this.LabShiGuan.intDates[0] = tilt;
		this.LabShiGuan.labRongQi.isReDrawAll = true;
	}

	public GameObject ShiGuanZhiJia;

	private LabObjectChem LabShiGuan;

	private Camera _camera;

	private GameObject _Text;

	private GameObject _hitPoint;

	private GameObject ShapeShiGuan;

	public bool _CanXuanZhuan;

	/// <summary>
	/// _H is the distance from the pivot beyond which a press rotates instead of moving.
	/// </summary>
	public float _H;

	private int n;

	private Texture2D _cursorTexture;

	private CursorMode cursorMode;

	private Vector2 hotSpot;

	private bool _tc;

	private bool _wasMouseDown;

	/// <summary>
	/// While true, presses and hover never start a rotate.
	/// </summary>
	public bool _InZhiJia;

	private RaycastHit hit;

	private int _CanRotation;

	private int _Xstate;

	private System.Collections.Generic.List<Vector3> LinkByCenter = new System.Collections.Generic.List<Vector3>();
	private Vector3 _my, _oldMousePosition, _chaMousePosition, _old, _cha, _hit;
	private Vector3[] _LinkByCenter = new Vector3[6];
	private float[] _Distance = new float[6];

	/// <summary>
	/// minRotation and maxRotation are used only by modes 1 and 2 of IsLianXu; other values leave
	/// the angle unbounded.
	/// </summary>
	public int minRotation;

	public int maxRotation;

	public int IsLianXu;
}
