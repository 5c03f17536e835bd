/// <summary>
/// Three falloff shapes, Gauss, Linear and Point, valued 0 to 2.
/// </summary>
public enum MegaFallOff
{
    Gauss,
    Linear,
    Point
}
