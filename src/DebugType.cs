/// <summary>
/// Four message severities with implicit values from INFO (0) to FATAL (3).
/// </summary>
public enum DebugType
{
    INFO,
    WARNING,
    ERROR,
    FATAL
}
