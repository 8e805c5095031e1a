/*
 * Logs the name of each object that this particle system's particles hit.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class ParticleSystemWorld_S : MonoBehaviour
{
    [MethodImpl(MethodImplOptions.NoInlining)]
	void OnParticleCollision(GameObject other)
	{
		Debug.Log(other.name);
	}
}
