/// <summary>
/// Four paint operations, Add, Subtract, Set and Multiply, valued 0 to 3.
/// </summary>
public enum MegaPaintMode
{
    Add,
    Subtract,
    Set,
    Multiply
}
