/*
 * Each frame, nudges two assigned objects sideways out of a small box around this object, snapping
 * their x to 0.0605 from this object's x on whichever side they already sit.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public partial class XiKouPingPos : MonoBehaviour
{
	/// <summary>
	/// Holds this object's position, reread on every FixPosition call.
	/// </summary>
	Vector3 _my;
	public GameObject JiQiPing1;

	public GameObject JiQiPing2;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	// Update is called once per frame
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		FixPosition(JiQiPing1);
		FixPosition(JiQiPing2);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FixPosition(GameObject gameObj)
	{
		_my = transform.position;
		Vector3 objPos = gameObj.transform.position;
		// Both gaps must be strictly inside the limits, so an object exactly 0.0605 away is left
		// alone.
		if (!(Mathf.Abs(_my.x - objPos.x) < 0.0605f))
		{
			return;
		}
		if (!(Mathf.Abs(_my.y - objPos.y) < 0.1115f))
		{
			return;
		}
		// Equal x values match neither branch, so the object stays put.
		if (_my.x > objPos.x)
		{
			gameObj.transform.position = new Vector3(transform.position.x - 0.0605f, gameObj.transform.position.y, gameObj.transform.position.z);
		}
		else if (_my.x < objPos.x)
		{
			gameObj.transform.position = new Vector3(transform.position.x + 0.0605f, gameObj.transform.position.y, gameObj.transform.position.z);
		}
	}
}
