/*
 * Measures frame rate by counting frames between samples of unscaled real time, then writing the
 * latest average to a UI text. Init must run before UpDate, which must run once per frame.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class DeltaFps
{
	private float updateInterval = 1f;
	private float lastInterval;
	private int frames;
	private float _FPS;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Init()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void UpDate()
	{
		frames++;
		if (Time.realtimeSinceStartup > lastInterval + updateInterval)
		{
			// Divides by the real elapsed time, not the one-second interval: 61 frames over 1.02 s
			// gives about 59.8.
			_FPS = frames / (Time.realtimeSinceStartup - lastInterval);
			frames = 0;
			lastInterval = Time.realtimeSinceStartup;
		}
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnGui(Text text)
	{
		text.text = _FPS.ToString(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(128778));
	}
}
