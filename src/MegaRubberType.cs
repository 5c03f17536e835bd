/// <summary>
/// Rubber presets SoftRubber, HardRubber, Jelly and SoftLatex, with Custom at value 0.
/// </summary>
public enum MegaRubberType
{
    Custom,
    SoftRubber,
    HardRubber,
    Jelly,
    SoftLatex
}
