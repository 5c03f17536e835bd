/// <summary>
/// Two blend modes: Replace is 0 and Additive is 1.
/// </summary>
public enum MegaBlendAnimMode
{
    Replace,
    Additive
}
