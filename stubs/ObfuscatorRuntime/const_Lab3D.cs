// Stand-in for the obfuscator's const_Lab3D holder of named mode numbers that the program reads.
// No twin file gives a number for this place, so the mode is the enum's first value (0).
public static class const_Lab3D
{
    public enum ModelState { JianCi }
}
