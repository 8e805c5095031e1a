/*
 * On Awake, enables the StandaloneInputModule on the assigned event object and stores a looked-up
 * string in Lab3D.currentSceneName.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class chm_zenvano_000_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public chm_zenvano_000_S()
	{
		mVjiDBJbRPt2wl7USA.UNrqlvEiaD5r6WCLZt.Hi9OMtYz1wC8b();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		// Needs _event to be assigned and to carry a StandaloneInputModule.
		this._event.GetComponent<StandaloneInputModule>().enabled = true;
		Lab3D.currentSceneName = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(414);
	}

	public GameObject _canvas_tongbu;

	public GameObject _event;
}
