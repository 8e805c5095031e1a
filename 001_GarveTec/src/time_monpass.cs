/*
 * Drives a two-digit display. Start launches an iTween value tween on this object with 0, num and
 * 5f among its settings. fun writes an integer's tens and units into t1 and t2, and comp hides the
 * parent object one second later through compadd.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class time_monpass : MonoBehaviour
{
	public Text t1;

	public Text t2;

	public int num;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public time_monpass()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
		iTween.ValueTo(base.gameObject, iTween.Hash(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72568), 0, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72580), num, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72302), 5f, JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(72548), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(97918), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(74428), JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(100008)));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	/// <summary>
	/// A value of 47 gives t1 "4" and t2 "7". A value of 123 gives "12" and "3", because t1 holds
	/// everything above the units digit.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void fun(int value)
	{
		t1.text = (value / 10).ToString();
		t2.text = (value % 10).ToString();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void comp()
	{
		// Invoke finds compadd by its name as a string, so renaming that method stops the delayed
		// call from running.
		Invoke("compadd", 1f);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void compadd()
	{
		base.transform.parent.gameObject.SetActive(value: false);
	}
}
