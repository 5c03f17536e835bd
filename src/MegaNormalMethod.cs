/// <summary>
/// A normal calculation choice: Unity is 0 and Mega is 1.
/// </summary>
public enum MegaNormalMethod
{
    Unity,
    Mega
}
