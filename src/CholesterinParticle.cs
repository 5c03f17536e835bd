/*
 * Moves one particle along x from a start point to a goal, then drifts it toward a dive point, and
 * writes the result into a Unity Particle each frame. Update adds distance scaled by one minus the
 * emitter's pumpingPercent, and eases y and z by the eased progress. It pulls y toward the center
 * as pumping rises and bends particles to the left of an x offset by the emitter's thickness.
 * Update returns false one second after the goal is reached.
 */
using UnityEngine;

public class CholesterinParticle  {
	
	public Particle particle;
	public Vector3 centerPos;
	public Vector3 startPos = Vector3.zero;
	public Vector3 goalPos = Vector3.one;
	public Vector3 divePos = Vector3.one;
	
	public float movingSpeed = 1f;
	public float movingDistance;
	public float actualMovingDistance;
	float movingPercent;
	float easedMovingPercent;
	float lastX;
	float divePercent;
	protected bool isCholesterin;
	
	public float rotation;
	public Vector3 position;
	public float size;
	public float age;

	public CholesterinParticle(Vector3 centerPos,Vector3 startPos, Vector3 goalPos, Vector3 divePos, bool isCholesterin){
		this.isCholesterin = isCholesterin;
		this.centerPos = centerPos;
		this.startPos = startPos;
		this.goalPos = goalPos;
		this.divePos = divePos;
		// Progress is measured on x only, so movingPercent is actualMovingDistance divided by this
		// span.
		movingDistance = Mathf.Abs(goalPos.x - startPos.x);
		
		Init( startPos, 0f, isCholesterin ? 0.03f : 0.05f, 0f, 0 );
		// The particle starts invisible, and Update grows it toward size at a tenth of the
		// movement rate.
		particle.size = 0f;
	}

	public void Init(Vector3 position, float rotation, float size, float age, int extraVarsCount)
	{
		particle = new Particle();
		
		this.position = position;
		this.rotation = rotation;
		this.size = size;
		this.age = age;
		
		particle.position = position;
		particle.rotation = rotation;
		particle.size = size;
		particle.startEnergy = 1.0f;
		
		particle.energy = 1 - age;
		particle.velocity = Vector3.zero;
		particle.angularVelocity = 0.0f;
		particle.color = Color.white;
	}
	
	public virtual bool Update(){
		
		// For example, speed 1, pumping 0.5 and a 0.02 s frame add 0.01.
		actualMovingDistance += Time.deltaTime * movingSpeed * (1f-CholesterinParticleEmitter.pumpingPercent) ;
		movingPercent = actualMovingDistance/movingDistance;
		easedMovingPercent = TransitionCS.Calc(7,1, movingPercent);
		bool retour = true;
		// Once x reaches the goal, divePercent counts seconds, so the dive lasts one second before
		// Update returns false.
		if(movingPercent >= 1f){
			divePercent += Time.deltaTime;
			if(divePercent >= 1f) retour = false;
			easedMovingPercent = 1;
			movingPercent = 1;
		}
		particle.size = Mathf.Min( size,particle.size + Time.deltaTime * movingSpeed * (1f-CholesterinParticleEmitter.pumpingPercent) * 0.1f );
		
		particle.position = new Vector3( Mathf.Lerp(startPos.x, goalPos.x, movingPercent), Mathf.Lerp(startPos.y, Mathf.Lerp(goalPos.y, divePos.y, divePercent), easedMovingPercent), Mathf.Lerp(startPos.z, Mathf.Lerp(goalPos.z, divePos.z, divePercent), easedMovingPercent) );
		// At full pumping, y is pulled all the way to the center's y.
		particle.position = new Vector3( particle.position.x, Mathf.Lerp(particle.position.y,centerPos.y,CholesterinParticleEmitter.pumpingPercent), particle.position.z);
		
		float vesselDistanceX = -5.7f;
		float thick = CholesterinParticleEmitter.thickness;
		// Non-cholesterin particles bend by the complement, so they react most when thickness is
		// low.
		if(!isCholesterin) thick = 1f - thick;
		if(thick > 0){
			float actualDistance = particle.position.x - centerPos.x;
			if(actualDistance < vesselDistanceX){
				float force = TransitionCS.Calc( 2,0, (actualDistance - vesselDistanceX) / ( -7.9f - vesselDistanceX), 2)*0.6f;
				particle.position = new Vector3( particle.position.x, Mathf.Lerp(particle.position.y, Mathf.Lerp(particle.position.y,particle.position.y + 0.2f, thick), force), Mathf.Lerp(particle.position.z, Mathf.Lerp(particle.position.z,centerPos.z - 0.06f, thick), force) );
			}
		}
		
		particle.startEnergy = 1f;
		particle.energy = 1f;
		return retour;
	}
}
