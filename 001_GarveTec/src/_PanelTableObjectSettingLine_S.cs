/*
 * Forwards a pointer press on this line to the settings panel referenced by
 * gmePanelTableObjectSetting, passing this line's GameObject to its SelectGme method.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class _PanelTableObjectSettingLine_S : MonoBehaviour
{
	public GameObject gmePanelTableObjectSetting;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Start()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Update()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnPointDown()
	{
		gmePanelTableObjectSetting.GetComponent<_PanelTableObjectSetting_S>().SelectGme(base.gameObject);
	}
}
