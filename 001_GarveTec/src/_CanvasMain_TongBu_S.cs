using UnityEngine;

/// <summary>
/// The main canvas of the synchronised (TongBu) lessons; other behaviours reach its blackboard
/// panel through it.
/// </summary>
public class _CanvasMain_TongBu_S : MonoBehaviour
{
    public GameObject gmeBlackBoard;
}
