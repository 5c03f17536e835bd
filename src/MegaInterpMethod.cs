/// <summary>
/// An interpolation choice, None, Linear or Bez, valued 0 to 2.
/// </summary>
public enum MegaInterpMethod
{
    None,
    Linear,
    Bez
}
