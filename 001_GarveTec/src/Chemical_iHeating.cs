/// <summary>
/// Codes a container's heating state (ChemContainer.iHeatingType) and a substance's role
/// (ChemContainer.iType) take: 0 is not heated, 3 is an open flame (the value burning apparatus
/// test for), and a substance marked 1 is the fuel that burns.
/// </summary>
public static class Chemical_iHeating
{
    public const int Type_None = 0;
    public const int Type_Lamp = 3;
    public const int Type_Fuel = 1;
}
