/*
 * Once canChangeColor is set, fades the first child mesh's material from its starting color toward
 * a fixed color over eight seconds.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class chm_zenvano_012_Na2O2 : MonoBehaviour
{
	public GameObject Na2O2;

	public bool canChangeColor;

	private float timer;

	private Material material;

	private Color color;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		material = GetComponentInChildren<MeshRenderer>().material;
		color = material.color;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		if (canChangeColor)
		{
			timer += Time.deltaTime;
			// Color.Lerp clamps timer/8 at one, so the fade finishes after eight seconds and then
			// holds; at four seconds it is halfway.
			material.color = Color.Lerp(color, new Color(0.99215686f, 0.9607843f, 0.3764706f, 1f), timer / 8f);
		}
	}
}
