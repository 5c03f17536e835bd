/// <summary>
/// The four color channels in order, with None added last as value 4.
/// </summary>
public enum MegaWeightChannel
{
    Red,
    Green,
    Blue,
    Alpha,
    None
}
