using UnityEngine;

/// <summary>
/// The lab's shared state and the operations on its lab objects and their links.
/// </summary>
public static partial class Lab3D
{
    public static void RemoveAllLinkeds()
    {
    }

    public static void Init1()
    {
    }
}
