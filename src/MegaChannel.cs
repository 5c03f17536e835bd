/// <summary>
/// Four channels, Red, Green, Blue and Alpha, valued 0 to 3 in the same order as Unity's Color
/// indexer.
/// </summary>
public enum MegaChannel
{
    Red,
    Green,
    Blue,
    Alpha
}
