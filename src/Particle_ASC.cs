/*
 * Holds one particle's state, billboard, triangle index with bary value, and elapsed, life and
 * soft-kill times.
 */
using UnityEngine;

[System.Serializable]
class Particle_ASC
{
	public ParticleState_ASC state;
	public Billboard2 billboard;

	public int triangleIdx;
	public Vector2 bary;

	public float elapsedTime;
	public float lifeTime;

	public float softkillTime;
	public float softkillTimeEnd;
}
