/// <summary>
/// Material presets Ice, Glass, Jelly and Plastic, plus a Custom choice.
/// </summary>
public enum MegaMeltMat
{
    Ice,
    Glass,
    Jelly,
    Plastic,
    Custom
}
