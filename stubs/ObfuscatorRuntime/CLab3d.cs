// Stand-in for the obfuscator's CLab3d holder of hidden names that the program reads as named
// constants. No twin file names a key for these places, so each member answers with its own
// name as text.
public static class CLab3d
{
    public static string c_CHEMOBJ_TYPE_ShaoBeiTypeA => nameof(c_CHEMOBJ_TYPE_ShaoBeiTypeA);
    public static string c_CHEMOBJ_TYPE_ShaoBeiTypeB => nameof(c_CHEMOBJ_TYPE_ShaoBeiTypeB);
    public static string c_CHEMOBJ_TYPE_ShaoBeiTypeC => nameof(c_CHEMOBJ_TYPE_ShaoBeiTypeC);
    public static string c_CHEMOBJ_TYPE_ShaoBeiTypeD => nameof(c_CHEMOBJ_TYPE_ShaoBeiTypeD);
    public static string c_CHEMOBJ_TYPE_ShaoBeiTypeE => nameof(c_CHEMOBJ_TYPE_ShaoBeiTypeE);
    public static string c_LINKPropertyType_BOTTOM => nameof(c_LINKPropertyType_BOTTOM);
    public static string c_LINKPropertyType_COVER => nameof(c_LINKPropertyType_COVER);
    public static string c_LINKPropertyType_POINT => nameof(c_LINKPropertyType_POINT);
    public static string c_LINKPropertyType_POUR => nameof(c_LINKPropertyType_POUR);
    public static string c_LINKPropertyType_RELATIVEP => nameof(c_LINKPropertyType_RELATIVEP);
    public static string c_LINKPropertyType_STAND => nameof(c_LINKPropertyType_STAND);
    public static string c_LINKPropertyType_TOP => nameof(c_LINKPropertyType_TOP);
}
