/// <summary>
/// Three repeat behaviours, Loop, Clamp and PingPong, valued 0 to 2.
/// </summary>
public enum MegaRepeatMode
{
    Loop,
    Clamp,
    PingPong
}
