/*
 * Flashes colliders that Obi particles touch: while enabled, it follows the solver's collision
 * event and calls Blink on the Blinker of each collider whose contact distance is under 0.01.
 * Awake must find the solver before OnEnable subscribes to it.
 */
using System.Runtime.CompilerServices;
using Obi;
using UnityEngine;

[RequireComponent(typeof(ObiSolver))]
public class ColliderHighlighter : MonoBehaviour
{
	private ObiSolver solver;

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Awake()
	{
		solver = GetComponent<ObiSolver>();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnEnable()
	{
		solver.OnCollision += Solver_OnCollision;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void OnDisable()
	{
		solver.OnCollision -= Solver_OnCollision;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private void Solver_OnCollision(object sender, ObiSolver.ObiCollisionEventArgs e)
	{
		Oni.Contact[] contacts = e.contacts;
		for (int i = 0; i < contacts.Length; i++)
		{
			Oni.Contact contact = contacts[i];
			// Only contacts nearer than 0.01 count as touching. Others are skipped.
			if (contact.distance < 0.01f)
			{
				// contact.other is a collider id, which this table maps back to its collider.
				Collider collider = ObiColliderBase.idToCollider[contact.other] as Collider;
				Blinker blinker = collider.GetComponent<Blinker>();
				if (blinker)
				{
					blinker.Blink();
				}
			}
		}
	}
}
