// Stand-ins for the obfuscator's holders of named number constants that the program reads
// (limit types of a lab object, the camera mode of initCamrea). The values are the numbers that
// the twin files write at the same places: a computed limit is 2, a fixed one 1 (LabObject's
// limit comment: 1 = max equals min, 2 = computed), and every scene opens its camera with mode 1.
public static class ColliderLimitType
{
    public const int System = 1;
    public const int Custom = 2;
}

public static class LimitType
{
    public const int only_has_value_2 = 2;
}

public static class CameraType
{
    public const int ChangPin = 1;
}
