// Stand-in for LayerN, the holder of the program's layer names, which is not shipped.
// No twin file names a hidden-strings key for these places, so each constant is its own name as text.
public static class LayerN
{
    public const string layerN_LabObject = nameof(layerN_LabObject);
    public const string layerN_ParticlesInCollider = nameof(layerN_ParticlesInCollider);
}
