/*
 * Marks a hit on the particle target "LiquidTestTarget" for one frame and, for "Liquid4" objects,
 * deactivates a playing "LiquidInBottle_" child.
 */
using UnityEngine;

public class ParticleTestLiquid : MonoBehaviour {
	public GameObject gmeTarObj;
	// Use this for initialization
	void Start () {
		gmeTarObj = null;
	}

	// Update is called once per frame
	void Update () {
	}

	private void LateUpdate()
	{
		// Reset each frame after Update, so other scripts see gmeTarObj set only in the frame a
		// hit arrived.
		gmeTarObj = null;
	}
	private void OnParticleCollision(GameObject other)
	{
		if (other.name == "LiquidTestTarget")
		{
			gmeTarObj = gameObject;

			if (gameObject.name.StartsWith("Liquid4"))
			{
				var childObj = Lab3D.GetChildGameObjectStartsWith(gameObject, "LiquidInBottle_");

				if (childObj != null && childObj.GetComponent<ParticleSystem>().isPlaying == true)
				{
					childObj.SetActive(false);
				}
			}
		}
	}
}
