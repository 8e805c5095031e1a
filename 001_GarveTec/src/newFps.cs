/*
 * Creates a frame-rate counter on Start, then each frame advances it and shows its latest value in
 * the assigned text.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class newFps : MonoBehaviour
{
	public Text ceshi;

	private DeltaFps fps;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public newFps()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		fps = new DeltaFps();
		fps.Init();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		fps.UpDate();
		fps.OnGui(ceshi);
	}
}
