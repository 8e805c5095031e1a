using System.Runtime.CompilerServices;
using UnityEngine;

public class CharacterControl2D : MonoBehaviour
{
	public float speed;

	public float jumpPower;

	private Rigidbody rigidbody;

	private bool isJump;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
		rigidbody = GetComponent<Rigidbody>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// A press is seen once, in its frame, and kept until the next physics step takes it.
		isJump |= Input.GetButtonDown(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(3826));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void FixedUpdate()
	{
		// Applied each physics step, so held input keeps accelerating the body sideways.
		rigidbody.AddForce(new Vector3(Input.GetAxis(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(3802)) * speed, 0f, 0f));
		if (isJump)
		{
			isJump = false;
			// VelocityChange ignores mass: each jump adds jumpPower to upward velocity.
			rigidbody.AddForce(Vector3.up * jumpPower, ForceMode.VelocityChange);
		}
	}
}
