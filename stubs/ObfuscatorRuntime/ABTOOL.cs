// Stand-in for the obfuscator's encoded-literal call ABTOOL.Setting.nTEYUIVN.wPmPkia("..."):
// it decodes nothing and returns its argument unchanged.
namespace ABTOOL
{
    public static class Setting
    {
        public static class nTEYUIVN
        {
            public static string wPmPkia(string encoded)
            {
                return encoded;
            }
        }
    }
}
