// Stand-ins for the obfuscator's holders of named number constants that the program reads
// (a lab object's limit types, a container's heating state). The values are the numbers that the
// twin files write at the same places and that LabObject and ChemContainer document: limit 0 = none,
// 1 = max equals min (fixed), 3 = given range; heating 0 = off, 3 = an open flame.
public static class EnmLimitType
{
    public const int none = 0;
    public const int valueEqual = 1;
    public const int valueRange = 3;
}

public enum eLimitPXType { rulerLength = 3 }
public enum eLimitPYType { rulerLength = 3 }
public enum eLimitPZType { rulerLength = 3 }
public enum eLimitEXType { free = 0, @fixed = 1 }
public enum eLimitEYType { free = 0, @fixed = 1 }
public enum eLimitEZType { free = 0, @fixed = 1 }

public enum eHeatingType { None = 0, HuoDing = 3 }

public static class LabChemContainer
{
    public static class HeatingType
    {
        public const int OffFire = 0;
        public const int HighWen = 3;
    }
}
