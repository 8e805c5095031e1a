// Stand-in for the engine's editor gizmos (UnityEngine.Gizmos): nothing is drawn.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
