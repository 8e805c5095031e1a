// Stand-in for the Obi particle physics plugin's solver (Obi.ObiSolver): no particles are simulated,
// so it never reports a collision; the collision event and its contact list hold what a caller adds.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obi
{
    public class ObiSolver : MonoBehaviour
    {
        public class ObiCollisionEventArgs : EventArgs
        {
            public Oni.Contact[] contacts = new Oni.Contact[0];
        }

        public event EventHandler<ObiCollisionEventArgs> OnCollision;
    }

    public static class Oni
    {
        /// <summary>A particle touching a collider: how far apart, and the collider's id.</summary>
        public struct Contact
        {
            public float distance;
            public int other;
        }
    }

    public abstract class ObiColliderBase : MonoBehaviour
    {
        /// <summary>Colliders by the id that contacts name them with.</summary>
        public static Dictionary<int, Component> idToCollider = new Dictionary<int, Component>();
    }
}
