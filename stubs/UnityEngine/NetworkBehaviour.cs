// Stands in for the Unity engine's networking behaviour base (UnityEngine.Networking.NetworkBehaviour):
// a behaviour that no network session ever joins.
namespace UnityEngine.Networking
{
    public class NetworkBehaviour : MonoBehaviour
    {
    }
}
