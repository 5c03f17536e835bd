/*
 * Drives a set of blood and cholesterol particle emitters from one place. Start gathers the
 * emitter component from each assigned object. Each Update then pushes a shared pulsing speed
 * factor to all of them, taken from a clock that stops advancing while paused. Changes to the
 * pause flag and the global offset scale are caught by comparing with the last seen value, so they
 * are forwarded once per change. The public setters pass spawn counts, narrowing, stop and
 * blockage settings on to the emitters, and the target and measured cholesterol counts decide
 * whether the removal emitters spawn.
 */
using System;
using UnityEngine;

[Serializable]
public class BloodController_Aorta : MonoBehaviour
{
	public float frequency;

	public float scale;

	/// <summary>
	/// Start stores each entry's BlutEmitter at the same index in blutEmitterClass. EnableStau
	/// reaches index 2 here and in cholesterinbahnen, so both arrays need at least three entries
	/// for that call.
	/// </summary>
	public GameObject[] blutbahnen;

	BlutEmitter[] blutEmitterClass;

	public GameObject[] cholesterinbahnen;

	ParticleCholesterinEmitter_Aorta[] particleCholesterinEmitterClass;

	public GameObject[] cholesterinbahnenOff;

	ParticleCholesterinEmitterOff[] particleCholesterinEmitterOffClass;

	/// <summary>
	/// Loop counter shared by every method instead of a local.
	/// </summary>
	int i;

	float t;

	float val;

	bool enableStau;

	bool lastenableStau;

	public bool doPause;

	bool lastdoPause;

	/// <summary>
	/// Advances only while doPause is false and feeds the sine pulse, so a pause freezes the pulse
	/// phase.
	/// </summary>
	float pausableTime;

	float pausableTimeOld;

	float timeDeltaTime;

	public Vector3 globalOffsetScale;

	Vector3 lastGlobalOffsetScale;

	public float stauMauerLeft;

	public float stauMauerRight;

	public int maxCholesterinSpawnCount;

	public int cholesterinSollwert;

	/// <summary>
	/// Measured count: the sum of inCount over the inflow emitters minus the sum of offCount over
	/// the removal emitters, refreshed by UpdateCholesterinValues.
	/// </summary>
	public int cholesterinIstwert;

	public BloodController_Aorta()
	{
		frequency = 10.1f;
		scale = 1f;
		globalOffsetScale = Vector3.one;
		lastGlobalOffsetScale = Vector3.one;
		stauMauerLeft = 0.5f;
		stauMauerRight = 0.51f;
		maxCholesterinSpawnCount = 32;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		// Every later loop indexes these arrays by the matching GameObject array lengths, so Start
		// must run before any other method uses them.
		blutEmitterClass = new BlutEmitter[blutbahnen.Length];
		for (i = blutbahnen.Length - 1; i >= 0; i--) blutEmitterClass[i] = blutbahnen[i].GetComponent(typeof(BlutEmitter)) as BlutEmitter;
		particleCholesterinEmitterClass = new ParticleCholesterinEmitter_Aorta[cholesterinbahnen.Length];
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i] = cholesterinbahnen[i].GetComponent(typeof(ParticleCholesterinEmitter_Aorta)) as ParticleCholesterinEmitter_Aorta;
		particleCholesterinEmitterOffClass = new ParticleCholesterinEmitterOff[cholesterinbahnenOff.Length];
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i] = cholesterinbahnenOff[i].GetComponent(typeof(ParticleCholesterinEmitterOff)) as ParticleCholesterinEmitterOff;
		// Removal emitters begin with no spawns until SetWanne asks for some.
		SetCholesterinOffCount(0);
		pausableTime = 0f;
		timeDeltaTime = 0f;
	}

	public virtual void Update()
	{
		if (enableStau != lastenableStau)
		{
			EnableStau(true);
			lastenableStau = enableStau;
		}
		// Forwarded only when the flag changes, so the emitters get SetPause once per toggle and
		// not every frame.
		if (doPause != lastdoPause)
		{
			lastdoPause = doPause;
			for (i = blutbahnen.Length - 1; i >= 0; i--) blutEmitterClass[i].SetPause(doPause);
			for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].SetPause(doPause);
			for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].SetPause(doPause);
		}
		if (globalOffsetScale != lastGlobalOffsetScale)
		{
			lastGlobalOffsetScale = globalOffsetScale;
			SetOffsetScale(globalOffsetScale);
		}
		pausableTimeOld = pausableTime;
		if (!doPause)
		{
			pausableTime += Time.deltaTime;
		}
		timeDeltaTime = pausableTime - pausableTimeOld;
		// Maps the sine from -1..1 to 0..1. With frequency 10.1, one pulse lasts 2/10.1, about 0.2
		// seconds of unpaused time.
		t = Mathf.Sin(pausableTime * Mathf.PI * frequency) * 0.5f + 0.5f;
		// Blends the pulse toward 1: scale 1 gives 0..1, scale 0.5 gives 0.5..1, and scale 0 holds
		// a constant 1.
		val = t * scale + (1f - scale);
		for (i = blutbahnen.Length - 1; i >= 0; i--) blutEmitterClass[i].globalSpeedScale = val;
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].globalSpeedScale = val;
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].globalSpeedScale = val;
	}

	public virtual void UpdateCholesterinValues()
	{
		cholesterinIstwert = 0;
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) cholesterinIstwert = cholesterinIstwert + particleCholesterinEmitterClass[i].inCount;
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) cholesterinIstwert = cholesterinIstwert - particleCholesterinEmitterOffClass[i].offCount;
		// Within 33 of the target, both spawners stop. For example, target 100 with measured 80 is
		// a gap of 20, so inflow and removal spawns both drop to zero.
		if (Mathf.Abs(cholesterinSollwert - cholesterinIstwert) <= 33)
		{
			SetCholesterinCount(0);
			SetCholesterinOffCount(0);
		}
		// With nothing left to remove, removal spawning is switched off whatever the target is.
		if (cholesterinIstwert <= 0)
		{
			SetCholesterinOffCount(0);
		}
	}

	public virtual void SetPause(bool pause)
	{
		doPause = pause;
	}

	public virtual void SetMicronutrientsCount(int count)
	{
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].numSimultanousSpawnsMicronutrients = count;
	}

	public virtual void SetCholesterinCount(int count)
	{
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].numSimultanousSpawnsCholesterin = count;
	}

	public virtual void SetCholesterinOffCount(int count)
	{
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].numSimultanousSpawns = count;
	}

	public virtual void SetOffsetScale(Vector3 scale)
	{
		for (i = blutbahnen.Length - 1; i >= 0; i--) blutEmitterClass[i].globalOffsetScale = scale;
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].globalOffsetScale = scale;
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].globalOffsetScale = scale;
	}

	public virtual void SetFlowFrequency(float val)
	{
		frequency = val;
	}

	/// <summary>
	/// Only path 0 gets the blockage wall at stauMauerLeft. Path 2 of blood and cholesterol is
	/// stopped, and every removal emitter follows isStau.
	/// </summary>
	public virtual void EnableStau(bool isStau)
	{
		blutEmitterClass[0].stauMauerEnabled = isStau;
		blutEmitterClass[0].stauMauer = stauMauerLeft;
		particleCholesterinEmitterClass[0].stauMauerEnabled = isStau;
		particleCholesterinEmitterClass[0].stauMauer = stauMauerLeft;
		blutEmitterClass[2].SetStop(isStau);
		particleCholesterinEmitterClass[2].SetStop(isStau);
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].SetStop(isStau);
	}

	public virtual void SetVerengungLeftSide(float val)
	{
		blutEmitterClass[0].verengungsScale = val;
		particleCholesterinEmitterClass[0].verengungsScale = val;
	}

	public virtual void SetVerengungRightSide(float val)
	{
		blutEmitterClass[1].verengungsScale = val;
		particleCholesterinEmitterClass[1].verengungsScale = val;
	}

	public virtual void StopAll(bool flag)
	{
		for (i = blutbahnen.Length - 1; i >= 0; i--) blutEmitterClass[i].SetStop(flag);
		for (i = cholesterinbahnen.Length - 1; i >= 0; i--) particleCholesterinEmitterClass[i].SetStop(flag);
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].SetStop(flag);
	}

	public virtual void StopCholesterinOff(bool flag)
	{
		for (i = cholesterinbahnenOff.Length - 1; i >= 0; i--) particleCholesterinEmitterOffClass[i].SetStop(flag);
	}

	/// <summary>
	/// Target 50 with measured 120 gives maxCholesterinSpawnCount (32 by default). A target at or
	/// above the measured count gives 0, and a measured count of 0 or less gives 0 whatever the
	/// target.
	/// </summary>
	public virtual void SetWanne(int sollWert)
	{
		cholesterinSollwert = sollWert;
		int offCount = 0;
		if (cholesterinSollwert > cholesterinIstwert)
		{
			offCount = 0;
		}
		else if (cholesterinSollwert < cholesterinIstwert)
		{
			offCount = maxCholesterinSpawnCount;
		}
		if (cholesterinIstwert <= 0)
		{
			offCount = 0;
		}
		SetCholesterinOffCount(offCount);
	}

	public virtual void SetMaxCholesterinSpawnCount(int count)
	{
		maxCholesterinSpawnCount = count;
	}

	public virtual void Main()
	{
	}
}
