/*
 * Bundles one particle's state, billboard, speed vector, attractor data and lifetime.
 */
using System;
using UnityEngine;

[Serializable]
class ParticleStateX_PME {
	public ParticleState_PME state;
	public Billboard billboard;
	public Vector3 vSpeed;
	public Vector3 attractorXZ;
	public int attractorIdx;
	public float lifeTime;		
}
