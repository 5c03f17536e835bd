/*
 * Plain per-particle record that pairs a particle's state and billboard with its motion, timing
 * and stuck-animation values.
 */
using System;
using UnityEngine;

[Serializable]
internal class ParticleStateX_EVLAFEN
{
	public ParticleState_EVLAFEN state;

	public Billboard billboard;

	public int startBillboardIdx;

	public Vector3 offsetPos;

	public float waveOffset;

	public Vector3 vSpeed;

	public float lifeTime;

	public float elapsedTime;

	public float splineSpeed;

	public float stuckedSpriteAnimTime;

	public bool doStuckedSpriteAnim;

	public ParticleStateX_EVLAFEN()
	{
	}
}
