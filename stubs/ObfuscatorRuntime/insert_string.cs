// Stand-in for the obfuscator's holder of named string constants (insert_string.x). It holds no
// table: each member answers with its own name as text.
public static class insert_string
{
    public static string a661af04cx => nameof(a661af04cx);
}
