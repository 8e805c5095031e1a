// Stand-in for _Message, the holder of the program's message texts, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class _Message
{
    public const string reBackLab = nameof(reBackLab);
}
