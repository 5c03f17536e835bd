/// <summary>
/// State of a ParticleStateX_EVLAFEN record: moving along its spline, stuck (sprite animation), or dead.
/// </summary>
public enum ParticleState_EVLAFEN { Moving, Stucked, Dead }
