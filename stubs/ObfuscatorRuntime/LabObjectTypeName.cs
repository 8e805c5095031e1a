// Stand-in for the obfuscator's table of built-in lab object names (LabObjectTypeName.x[i]). It
// holds no table: entry i answers with the table's own name and the index as text.
public static class LabObjectTypeName
{
    public sealed class NameTable
    {
        readonly string name;
        public NameTable(string name) { this.name = name; }
        public string this[int index] => name + index.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public static readonly NameTable BuiltinLabobjNames = new NameTable(nameof(BuiltinLabobjNames));
}
