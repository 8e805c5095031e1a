// Stand-in for the obfuscator's string holder Strings.Ins (named constants used by CameraMain_S.MouseMoveAndButtons.cs).
// No twin file names a key for these, so each member answers with its own name as text.
public sealed class Strings
{
    public static readonly Strings Ins = new Strings();

    public string S648 => nameof(S648);
    public string S746 => nameof(S746);
    public string S59498 => nameof(S59498);
    public string S59540 => nameof(S59540);
    public string S59588 => nameof(S59588);
    public string S59606 => nameof(S59606);
    public string S59656 => nameof(S59656);
    public string S59720 => nameof(S59720);
    public string S59768 => nameof(S59768);
    public string tagPoint1 => nameof(tagPoint1);
}
