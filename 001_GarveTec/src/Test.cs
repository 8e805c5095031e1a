/*
 * An empty NetworkBehaviour subclass that adds no members or behaviour.
 */
using UnityEngine;
using UnityEngine.Networking;

public class Test : NetworkBehaviour {
}
