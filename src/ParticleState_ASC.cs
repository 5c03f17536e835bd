/// <summary>
/// State of a Particle_ASC record: alive, fading out between softkillTime and softkillTimeEnd, or dead.
/// </summary>
public enum ParticleState_ASC { Alive, SoftKill, Dead }
