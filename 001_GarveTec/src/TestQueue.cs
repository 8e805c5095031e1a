/*
 * Sets this object's material render queue, once in Start, to the value of the public queue field.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class TestQueue : MonoBehaviour {

	public int queue;

	Material material;

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Start () {

		material = GetComponent<MeshRenderer>().material;
		material.renderQueue = queue;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	void Update () {

	}
}
