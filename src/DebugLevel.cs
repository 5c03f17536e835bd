/// <summary>
/// Four debug detail levels with implicit values from LOW (0) to EXTREME (3).
/// </summary>
public enum DebugLevel
{
    LOW,
    MEDIUM,
    HIGH,
    EXTREME
}
