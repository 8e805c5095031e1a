/// <summary>
/// How the knowledge-point tags of a scene are shown (Lab3D.labView): their scale and layout, as a
/// scene script sets them before its canvas is built.
/// </summary>
public class UIViewControl
{
    public float Tag_Scale1 = 1f;
    public int Tag_Layout = TagLayout.HorizonalLeft;

    /// <summary>The tag layouts; no file gives a number for any but the first, which is 0.</summary>
    public static class TagLayout
    {
        public const int HorizonalLeft = 0;
    }
}
