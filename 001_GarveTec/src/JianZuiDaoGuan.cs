/*
 * Makes this object's collider a trigger while an object whose name starts with the prefix
 * returned by AiVF0Wc6T(19838) touches it, so that object can pass through, and makes it solid
 * again once contact ends.
 */
using System.Runtime.CompilerServices;
using JLSGUbWRWlHBPFk832;
using UnityEngine;

public class JianZuiDaoGuan : MonoBehaviour
{
	private Collider dgCollider;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		// Cached once, so every handler below needs a Collider on this same object.
		dgCollider = gameObject.GetComponent<Collider>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
		{
			// A trigger gets no collision events, so the contact's end arrives at OnTriggerExit,
			// not OnCollisionExit.
			dgCollider.isTrigger = true;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnCollisionExit(Collision collision)
	{
		if (collision.gameObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
		{
			dgCollider.isTrigger = false;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.name.StartsWith(sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(19838)))
		{
			dgCollider.isTrigger = false;
		}
	}
}
