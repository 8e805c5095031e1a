// Stand-in for HC999.Constant, the holder of the program's menu label keys, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
namespace HC999
{
    public static class Constant
    {
        public const string label_Shanchun = nameof(label_Shanchun);
        public const string label_daojishi = nameof(label_daojishi);
        public const string label_fangsong = nameof(label_fangsong);
    }
}
