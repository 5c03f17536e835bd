/// <summary>
/// An effect axis choice: X, Y, or both together as XY.
/// </summary>
public enum MegaEffectAxis
{
    X,
    Y,
    XY
}
