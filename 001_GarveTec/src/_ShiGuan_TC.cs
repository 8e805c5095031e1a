using UnityEngine;
using UnityEngine.UI;

public partial class _ShiGuan_TC : MonoBehaviour {
	Camera _camera;
	LabObjectChem labObj, LabShiGuan;
	/// <summary>
	/// ShiGuanZhiJia's children named LowPos0, LowPos1 and so on supply the slot positions, and its
	/// name is how the trigger callbacks recognise it.
	/// </summary>
	public GameObject ShiGuanZhiJia;
	public bool _CanXuanZhuan;
	GameObject _Text, _hitPoint;
	int n;
	Texture2D _cursorTexture;
	CursorMode cursorMode;
	Vector2 hotSpot;
	public float _H;
	/// <summary>
	/// When _tc is false, Update pins the x position to a slot. When it is true, x follows the
	/// object freely. It starts false, so pinning applies from the first frame.
	/// </summary>
	bool _tc;
	public bool _InZhiJia;
	RaycastHit hit;
	int _CanRotation, _Xstate;
	/// <summary>
	/// minRotation and maxRotation bound the z angle. IsLianXu 1 clamps the angle into that range,
	/// and IsLianXu 2 pushes values inside the range out to the nearer end.
	/// </summary>
	public int minRotation, maxRotation, IsLianXu;
// Use this for initialization
	void Start () {
		// A child is kept only if its name is LowPos followed by its own zero-based child index.
		// For example, the third child must be named LowPos2, so a child out of order is skipped.
		foreach (Transform child in ShiGuanZhiJia.transform) {
			n++;
			if (child.transform.name=="LowPos"+(n-1)) {
				LinkByCenter.Add (child.transform.position);
			}
		}
		_camera = Camera.main;
		labObj = new LabObjectChem ();
		labObj.gmeObj = gameObject;

	
		labObj.chemContainer.labObj = labObj;

		// Slot 0 holds the rounded tilt angle, which Angle writes through the matching entry in
		// Lab3D.labObjs.
		labObj.intDates.Add (0);
		_cursorTexture = Resources.Load ("Hole") as Texture2D;

		// _hitPoint is this object's first child whose name starts with LowPos. Angle reads its
		// position, so it must exist before any rotation happens.
		if (Lab3D.GetChildGameObjectStartsWith (gameObject, "LowPos") != null) {
			_hitPoint=Lab3D.GetChildGameObjectStartsWith (gameObject, "LowPos").gameObject;
		}
		_my = transform.position;
	}


	void Update ()
	{
		Vector3 mousePosition = Input.mousePosition;
		// On the first frame the stored position is still zero, so the delta stays zero. FanXiang
		// then returns 0 and nothing rotates.
		if (_oldMousePosition != Vector3.zero) {
			_chaMousePosition = mousePosition - _oldMousePosition;
		}
		_oldMousePosition = mousePosition;

		// In the "2d" layer with mouseState 1, a ray hit farther than _H from the pivot tags the
		// object Right, which enables rotation below. A nearer hit tags it Left. No tagging
		// happens while _InZhiJia is set.
		if (base.gameObject.layer == LayerMask.NameToLayer("2d") && Lab3D.mouseState == 1) {
			transform.GetComponent<CapsuleCollider> ().isTrigger = false;
			Ray ray = _camera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit) && !_InZhiJia) {
				if (Vector3.Distance (hit.point, transform.position) > _H) {
					transform.tag = "Right";
					Lab3D.UpdatePlayerAndPlayerControl ();
					labObj.isMenuEnable = false;
					Lab3D.isMouseCtrlButton = true;
				} else {
					transform.tag = "Left";
					Lab3D.UpdatePlayerAndPlayerControl ();
				}
			}
		}
		if (Lab3D.mouseState == 0) {
			Ray ray2 = _camera.ScreenPointToRay (Input.mousePosition);
			if (!Physics.Raycast (ray2, out hit)) {
				transform.tag = "Left";
				Lab3D.UpdatePlayerAndPlayerControl ();
			}
		}
		if (transform.tag == "Right" && Lab3D.mouseState == 1 && _CanXuanZhuan) {
			Angle (_hit, transform.position, Input.mousePosition);
		}

		Vector3 ShiGuan=ShiGuanZhiJia.transform.position;
		if(_old!=Vector3.zero){
			_cha=ShiGuan-_old;
		}
		_old=ShiGuan;
		// The slot list is rebuilt only when ShiGuanZhiJia's x changed since the last frame.
		// Moving it only in y or z keeps the old slot positions.
		if(_cha.x!=0){
			LinkByCenter.Clear();
			int index = 0;
			foreach (Transform child in ShiGuanZhiJia.transform) {
				index++;
				if (child.transform.name=="LowPos"+(index-1)) {
					LinkByCenter.Add (child.transform.position);
				}
			}
		}
		if (_tc) {
			_my = transform.position;
		} else {
			// This loop reads indices 0 to 5, so LinkByCenter must hold at least six positions.
			// _my changes only when x exactly equals a slot's x. Otherwise x is pulled back to the
			// last remembered slot.
			for (int i=0; i <= 5; i++) {
				if (transform.position.x == LinkByCenter [i].x) {
					_my = LinkByCenter [i];
				}
			}
			transform.position = new Vector3 (_my.x, transform.position.y, transform.position.z);
		}
	}

	/// <summary>
	/// While overlapping a collider that has the same name as ShiGuanZhiJia, the object counts as
	/// seated. This turns off free x tracking and ray tagging.
	/// </summary>
	void OnTriggerStay(Collider other){
		if((other.transform).name==ShiGuanZhiJia.transform.name){
			_tc = false;

			_InZhiJia = true;

		}
	}

	void OnTriggerExit(Collider other){
		if((other.transform).name==ShiGuanZhiJia.transform.name){
			if(!_tc){
				_tc = true;

			}
			_InZhiJia = false;
		}
	}
	Vector3 _old,_oldMousePosition,_chaMousePosition,_cha;
	// Slot positions read from the stand, the remembered slot and the (unused) hit point.
	System.Collections.Generic.List<Vector3> LinkByCenter = new System.Collections.Generic.List<Vector3>();
	Vector3 _my, _hit;
	/// <summary>
	/// The hit argument is overwritten by _hitPoint's position. The angle is the unsigned 0–180
	/// degree angle, in screen space, between the pivot-to-mouse vector and the pivot-to-_hitPoint
	/// vector. FanXiang decides whether it is added to z or subtracted from it.
	/// </summary>
	void Angle(Vector3 hit ,Vector3 ShiGuan,Vector3 MousePosition){
		if (GameObject.Find (transform.name + "_text") == null) {
			_Text = Instantiate (Resources.Load ("NumberControllerSG"), Vector3.zero, Quaternion.identity) as GameObject;
			_Text.name = transform.name + "_text";
			_Text.transform.parent = GameObject.Find ("Angle_TC").transform;
		}
		hit = _hitPoint.transform.position;
		float final;
		Vector3 hit_v,zero2_v;
		hit_v = _camera.WorldToScreenPoint(hit);
		Vector3 zero2 = _camera.WorldToScreenPoint(ShiGuan);
		Vector3 hitDir = hit_v - zero2;
		zero2_v = MousePosition - new Vector3(zero2.x,zero2.y,0);
		final = Vector3.Angle (zero2_v, hitDir);
		// FanXiang result 1 maps to subtraction (_Xstate 2) and result 2 maps to addition (_Xstate
		// 1). A result of 0 sets _Xstate 0, so this frame rotates nothing.
		if (FanXiang () == 0) {
			_Xstate = 0;
		}
		if (FanXiang () == 1) {
			_Xstate = 2;
		}
		if (FanXiang () == 2) {
			_Xstate = 1;
		}
		float _computeRotation;
		if (_Xstate == 1) {
			// Example: z = 10 and final = 5 gives 15. After any clamping, a value within 3 degrees
			// of 0, 90, 180, 270 or 360 snaps to it, so 88.5 becomes 90 and 358 becomes 0.
			_computeRotation = transform.localEulerAngles.z + final;
			if (IsLianXu == 1) {
				if (_computeRotation <= minRotation) {
					_computeRotation = minRotation;
				} else if (_computeRotation >= maxRotation) {
					_computeRotation = maxRotation;
				}
			}
			if (IsLianXu == 2) {
				// Example with min 0 and max 90, so middle is 45: a value of 30 becomes 0 and 60
				// becomes 90. Values outside the range pass through unchanged.
				float middle = (minRotation + maxRotation) * 0.5f;
				if (_computeRotation >= 0 && _computeRotation <= middle && _computeRotation >= minRotation) {
					_computeRotation = minRotation;
				}
				if (_computeRotation > middle && _computeRotation <= 360f && _computeRotation <= maxRotation) {
					_computeRotation = maxRotation;
				}
			}
			if (Mathf.Abs (_computeRotation) < 3f) {
				_computeRotation = 0f;
			} else if (Mathf.Abs (_computeRotation - 90f) < 3f) {
				_computeRotation = 90f;
			} else if (Mathf.Abs (_computeRotation - 180f) < 3f) {
				_computeRotation = 180f;
			} else if (Mathf.Abs (_computeRotation - 270f) < 3f) {
				_computeRotation = 270f;
			} else if (Mathf.Abs (_computeRotation - 360f) < 3f) {
				_computeRotation = 0f;
			}
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, _computeRotation);
		} else if (_Xstate == 2) {
			_computeRotation = transform.localEulerAngles.z - final;
			if (IsLianXu == 1) {
				if (_computeRotation <= minRotation) {
					_computeRotation = minRotation;
				} else if (_computeRotation >= maxRotation) {
					_computeRotation = maxRotation;
				}
			}
			if (IsLianXu == 2) {
				float middle = (minRotation + maxRotation) * 0.5f;
				if (_computeRotation >= 0 && _computeRotation <= middle && _computeRotation >= minRotation) {
					_computeRotation = minRotation;
				}
				if (_computeRotation > middle && _computeRotation <= 360f && _computeRotation <= maxRotation) {
					_computeRotation = maxRotation;
				}
			}
			if (Mathf.Abs (_computeRotation) < 3f) {
				_computeRotation = 0f;
			} else if (Mathf.Abs (_computeRotation - 90f) < 3f) {
				_computeRotation = 90f;
			} else if (Mathf.Abs (_computeRotation - 180f) < 3f) {
				_computeRotation = 180f;
			} else if (Mathf.Abs (_computeRotation - 270f) < 3f) {
				_computeRotation = 270f;
			} else if (Mathf.Abs (_computeRotation - 360f) < 3f) {
				_computeRotation = 0f;
			}
			transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, _computeRotation);
		}
		labObj.labRongQi.isQingDao = false;
		labObj.labRongQi.isForceDeg = true;
		labObj.labRongQi.isReDrawAll = true;

		float showAngle = 0f;
		Vector3 euler = transform.localEulerAngles;
		// The label angle is 90 − z for z from 0 to 90, so z = 30 shows 60°. It is 450 − z above
		// 90, so z = 300 shows 150°.
		if (euler.z >= 0f && euler.z <= 90f) {
			showAngle = 90f - euler.z;
		} else if (euler.z > 90f && euler.z <= 360f) {
			showAngle = 450f - euler.z;
		}
		if (showAngle == 360f) {
			showAngle = 0f;
		}
		if (GameObject.Find (transform.name + "_text") != null) {
			_Text.GetComponent<Text> ().text = showAngle.ToString ("0") + "°";
			Vector3 textPos = _camera.WorldToScreenPoint (hit);
			// The label is placed 60 pixels to the right of _hitPoint's screen position.
			_Text.transform.position = new Vector3 (textPos.x + 60f, textPos.y, 0f);
		}
		foreach (LabObject obj in Lab3D.labObjs) {
			if (obj.gmeObj == gameObject) {
				LabShiGuan = obj as LabObjectChem;
			}
		}
		int angle;
		angle = 0;
		LabRongQi _LabRongQi = LabShiGuan.labRongQi;
		_LabRongQi.isQingDao = false;
		// The stored angle is the rounded z for 0–90, and z − 360 for angles just below a full
		// turn, so 300 becomes −60. Anything between 90 and 270 stores 0.
		if (euler.z >= 0f && euler.z <= 90.00001f) {
			angle = (int)Mathf.Round(euler.z);
		}
		if (euler.z > 270f && euler.z <= 360f) {
			angle = (int)Mathf.Round(euler.z-360);
		}
		if ((euler.z > 270f && euler.z < 271f) || euler.z == 90.00001f) {
			LabShiGuan.chemContainer.ClearLiquid();
		}
		LabShiGuan.intDates [0] = angle;
		LabShiGuan.labRongQi.isReDrawAll = true;
	}
		/// <summary>
		/// The mouse quadrant around the object is combined with the signs of last frame's mouse
		/// delta. Each quadrant accepts two opposite diagonal motions as 1 or 2. For example, in
		/// quadrant 1, moving right and down gives 1. Any other motion, no motion, or a mouse
		/// exactly on an axis (quadrant 0) gives 0.
		/// </summary>
		int FanXiang(){
			int x = 0;
			int _x = MouseXiangXian ();
			if (_x == 1) {
				if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
					x = 1;
				else if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
					x = 2;
			} else if (_x == 2) {
				if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
					x = 1;
				else if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
					x = 2;
			} else if (_x == 3) {
				if (_chaMousePosition.x < 0 && _chaMousePosition.y > 0)
					x = 1;
				else if (_chaMousePosition.x > 0 && _chaMousePosition.y < 0)
					x = 2;
			} else if (_x == 4) {
				if (_chaMousePosition.x < 0 && _chaMousePosition.y < 0)
					x = 1;
				else if (_chaMousePosition.x > 0 && _chaMousePosition.y > 0)
					x = 2;
			}
			if (_chaMousePosition.x == 0 && _chaMousePosition.y == 0)
				return 0;
		return x;
	}
		/// <summary>
		/// 鼠标相对试管所在的象限
		/// 右上1 左上2 左下3 右下4 其他0
		/// </summary>
		/// <returns>The xiang xian.</returns>
		int MouseXiangXian(){
			int x = 0;
			Vector3 _pos = Input.mousePosition;
			// Quadrants are measured against the object's pivot projected to screen space, not
			// against _hitPoint.
			Vector3 _shiGuanPos = _camera.WorldToScreenPoint (transform.position);
			if (_pos.x > _shiGuanPos.x && _pos.y > _shiGuanPos.y) {
				x = 1;
			} else if (_pos.x < _shiGuanPos.x && _pos.y > _shiGuanPos.y) {
				x = 2;
			} else if (_pos.x < _shiGuanPos.x && _pos.y < _shiGuanPos.y) {
				x = 3;
			} else if (_pos.x > _shiGuanPos.x && _pos.y < _shiGuanPos.y) {
				x = 4;
			}
			return x;
		}
}
