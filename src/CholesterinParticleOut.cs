/*
 * A particle variant that ignores goal and dive and slides left at the movement rate, pulled
 * toward the center's y by pumping.
 */
using UnityEngine;

public class CholesterinParticleOut : CholesterinParticle {

	public float endPosition;
	public CholesterinParticleOut(Vector3 centerPos,Vector3 startPos, Vector3 goalPos, Vector3 divePos, bool isCholesterin):base(centerPos,startPos,goalPos,divePos,isCholesterin){
		endPosition = Random.Range(-8.5f,-9.5f);
	}

	public override bool Update(){
		particle.position = new Vector3( particle.position.x-Time.deltaTime * movingSpeed * (1f-CholesterinParticleEmitter.pumpingPercent), startPos.y, particle.position.z );
		particle.position = new Vector3( particle.position.x, Mathf.Lerp(particle.position.y,centerPos.y,CholesterinParticleEmitter.pumpingPercent), particle.position.z);
		
		float actualDistance = particle.position.x - centerPos.x;
		// Within one unit of endPosition, size shrinks linearly, so endPosition+0.5 gives half
		// size, and Update returns false past it.
		particle.size = actualDistance>endPosition+1 ? size : size * (actualDistance - endPosition);
		
		return actualDistance > endPosition;
		
	}
}
