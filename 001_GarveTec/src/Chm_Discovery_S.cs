/*
 * Resets shared Lab3D scene state in Awake and sets LabModel from a looked-up string; on the first
 * Update it deactivates every child of one GameObject found by name, and later Updates do nothing.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Chm_Discovery_S : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		Lab3D.isCanvasHomeTongBu = false;
		Lab3D.currentSceneNotesName = string.Empty;
		Lab3D.LabModel = JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(11474);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
		// Only the first Update gets past this check, because isFirstUpdate is cleared below.
		if (!this.isFirstUpdate)
		{
			return;
		}
		GameObject gameObject = GameObject.Find(JLSGUbWRWlHBPFk832.sIUofD4GjFdvBpIyHZ.AiVF0Wc6T(57992));
		if (gameObject != null)
		{
			for (int i = 0; i < gameObject.transform.childCount; i++)
			{
				gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		// Cleared even when the object was not found, so the lookup is never retried.
		this.isFirstUpdate = false;
	}

	private bool isFirstUpdate = true;
}
