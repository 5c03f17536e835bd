/// <summary>
/// State of a ParticleMitochondrienEmitter particle: flying to its attractor, or stopped by StopAll.
/// </summary>
public enum ParticleState_PME { Flying, Stopped }
