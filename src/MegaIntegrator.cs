/// <summary>
/// Four integration schemes, valued from Euler (0) to MidPoint (3).
/// </summary>
public enum MegaIntegrator
{
    Euler,
    Verlet,
    VerletTimeCorrected,
    MidPoint
}
