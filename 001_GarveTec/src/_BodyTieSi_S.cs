/*
 * A behaviour whose Start runs an Update that does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using static Lab3D;
using DG.Tweening;
using static Lab3D;

public class _BodyTieSi_S : MonoBehaviour {
	public _BodyTieSi_S () {
	}
	void Start () {
		Update();
	}
	void Update () {
	}
}
