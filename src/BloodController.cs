/*
 * Drives groups of blood and cholesterin emitter components from one place. Start caches one
 * emitter per assigned GameObject, and each Update pushes pause state, offset scale and a
 * sine-pulsed speed scale to them. UpdateCholesterinValues and SetWanne compare a summed actual
 * count against a target and switch spawn counts on or off. The other public setters pass a value
 * to all emitters of a group or to fixed indices.
 */
using UnityEngine;
 
[System.Serializable]
 public class BloodController : MonoBehaviour
 {
     public float frequency = 10.1f;
     public float scale = 1;
     
     public GameObject[] blutbahnen;
     /// <summary>
     /// Parallel to blutbahnen by index. Every loop bounds this array by blutbahnen.Length, so the
     /// GameObject arrays must not change length after Start.
     /// </summary>
     private BlutEmitter[] blutEmitterClass;
 
     public GameObject[] cholesterinbahnen;
     private ParticleCholesterinEmitter[] particleCholesterinEmitterClass;
     
     public GameObject[] cholesterinbahnenOff;
     private ParticleCholesterinEmitterOff[] particleCholesterinEmitterOffClass;
    
     private int i = 0;
     private float t = 0;
     private float val = 0;
 
     private bool enableStau = false;
     private bool lastenableStau;
     
     public bool doPause = false;
     private bool lastdoPause;
      
     /// <summary>
     /// Clock that only advances while not paused, so the pulse freezes in phase during a pause and
     /// resumes where it stopped.
     /// </summary>
     private float pausableTime = 0;
     private float pausableTimeOld;
     private float timeDeltaTime;
     
     public Vector3 globalOffsetScale = new Vector3(1,1,1);
     private Vector3 lastGlobalOffsetScale = new Vector3(1,1,1);
    
     /// <summary>
     /// Only the left value is written to emitters in the shown code (EnableStau, index 0).
     /// </summary>
     public float stauMauerLeft = 0.5f;
     public float stauMauerRight = 0.51f;
     public int maxCholesterinSpawnCount = 32;
     public int cholesterinSollwert = 0;
     public int cholesterinIstwert = 0;
     
     public void Awake()
     {
 
     }
      
     public void Start() 
     {
         // Each loop fills the cache from the component on the matching GameObject; a GameObject
         // without the component leaves a null slot that later loops will dereference.
         blutEmitterClass = new BlutEmitter[blutbahnen.Length ];
         for (int i=blutbahnen.Length -1; i>=0; i--) 
         {
             blutEmitterClass[i] = blutbahnen[i].GetComponent(typeof(BlutEmitter)) as BlutEmitter;
         }
         particleCholesterinEmitterClass = new ParticleCholesterinEmitter[cholesterinbahnen.Length ];
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i] = cholesterinbahnen[i].GetComponent(typeof(ParticleCholesterinEmitter)) as ParticleCholesterinEmitter;
         }
         particleCholesterinEmitterOffClass = new ParticleCholesterinEmitterOff[cholesterinbahnenOff.Length ];
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i] = cholesterinbahnenOff[i].GetComponent(typeof(ParticleCholesterinEmitterOff)) as ParticleCholesterinEmitterOff;
         }
         
         // Off-emitters start idle until SetWanne or another setter raises their spawn count.
         SetCholesterinOffCount(0);
         
         pausableTime = 0;
         timeDeltaTime = 0;
     }
 
     public void Update()
     {
         // Runs EnableStau(true) once per change of the private flag, then records the new value
         // so it does not repeat every frame.
         if(enableStau != lastenableStau)
         {
             EnableStau(true);   
             lastenableStau = enableStau;
         }
         
         // Pause is forwarded only on a change, so setting doPause from the Inspector or SetPause
         // reaches all emitters exactly once.
         if(doPause != lastdoPause)
         {
             lastdoPause = doPause;
             for (int i=blutbahnen.Length -1; i>=0; i--) 
             {
                 blutEmitterClass[i].SetPause(doPause);
             }
             for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
             {
                 particleCholesterinEmitterClass[i].SetPause(doPause);                
             }
             for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
             {
                 particleCholesterinEmitterOffClass[i].SetPause(doPause);                
             }
         }
         
         // Unity's Vector3 inequality is approximate, so changes smaller than its tolerance are
         // not propagated.
         if(globalOffsetScale != lastGlobalOffsetScale)
         {
             lastGlobalOffsetScale = globalOffsetScale;
             SetOffsetScale(globalOffsetScale);   
         }
         
         pausableTimeOld = pausableTime;
         if(!doPause) pausableTime = pausableTime + Time.deltaTime;
         
         // Time advanced this frame: Time.deltaTime while running, 0 while paused.
         timeDeltaTime = pausableTime-pausableTimeOld;
         
         // Maps the clock into a 0..1 pulse with period 2/frequency seconds; at the default 10.1
         // that is about 0.198 s.
         t = Mathf.Sin( pausableTime*Mathf.PI*frequency ) * 0.5f + 0.5f;
         // Blends the pulse toward 1 by scale: scale 1 gives 0..1, scale 0.5 gives 0.5..1, scale 0
         // gives a constant 1.
         val = t * scale + (1-scale);
         
         for (int i=blutbahnen.Length -1; i>=0; i--) 
         {
             blutEmitterClass[i].globalSpeedScale = val;
         }
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i].globalSpeedScale = val;
         }
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].globalSpeedScale = val;
         }
     }
     
     /// <summary>
     /// Actual level is the sum of inCount over the cholesterin emitters minus the sum of offCount
     /// over the off-emitters. SetWanne reads this value, so call this first.
     /// </summary>
     public void UpdateCholesterinValues()
     {
         cholesterinIstwert = 0;
         
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             cholesterinIstwert += particleCholesterinEmitterClass[i].inCount;     
         }
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             cholesterinIstwert -= particleCholesterinEmitterOffClass[i].offCount;     
         }
         
         // Inside a band of 33 around the target, both spawn paths stop. Example: target 100 and
         // actual 70 differ by 30, so both counts become 0.
         if(Mathf.Abs(cholesterinSollwert-cholesterinIstwert) <= 33)
         {
             SetCholesterinCount(0);    
             SetCholesterinOffCount(0);    
         }
         
         // Keeps the off-emitters from removing more once the actual level has reached zero.
         if(cholesterinIstwert <= 0)
             SetCholesterinOffCount(0);
     }
 
     public void SetPause(bool pause)
     {
         doPause = pause;
     }
     
     public void SetMicronutrientsCount(int count)
     {
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i].numSimultanousSpawnsMicronutrients = count;
         }
     }
     
     public void SetCholesterinCount(int count)
     {
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i].numSimultanousSpawnsCholesterin = count;
         }
     }
     
     public void SetCholesterinOffCount(int count)
     {
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].numSimultanousSpawns = count;
         }
     }
     
     public void SetOffsetScale(Vector3 scale)
     {
         for (int i=blutbahnen.Length -1; i>=0; i--) 
         {
             blutEmitterClass[i].globalOffsetScale = scale;
         }
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i].globalOffsetScale = scale;
         }
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].globalOffsetScale = scale;
         }
     }
     
     /// <summary>
     /// Phase is pausableTime times frequency, so changing it mid-run makes the pulse jump to a new
     /// phase.
     /// </summary>
     public void SetFlowFrequency(float val)
     {
         frequency = val;
     }
     
     /// <summary>
     /// Assumes at least three blood and three cholesterin emitters: index 0 gets the wall at
     /// stauMauerLeft, index 2 is stopped, and every off-emitter is stopped.
     /// </summary>
     public void EnableStau(bool isStau)
     {
         blutEmitterClass[0].stauMauerEnabled = isStau;
         blutEmitterClass[0].stauMauer = stauMauerLeft;
         
         particleCholesterinEmitterClass[0].stauMauerEnabled = isStau;
         particleCholesterinEmitterClass[0].stauMauer = stauMauerLeft;
         
         blutEmitterClass[2].SetStop(isStau);
         particleCholesterinEmitterClass[2].SetStop(isStau);
         
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].SetStop(isStau);
         }
     }
     
     /// <summary>
     /// Index 0 is the left side here and index 1 the right side in SetVerengungRightSide.
     /// </summary>
     public void SetVerengungLeftSide(float val)
     {
         blutEmitterClass[0].verengungsScale = val;
         particleCholesterinEmitterClass[0].verengungsScale = val;
     }
     
     public void SetVerengungRightSide(float val)
     {
         blutEmitterClass[1].verengungsScale = val;
         particleCholesterinEmitterClass[1].verengungsScale = val;
     }
     
     public void StopAll(bool flag)
     {
         for (int i=blutbahnen.Length -1; i>=0; i--) 
         {
             blutEmitterClass[i].SetStop(flag);
         }
         for (int i=cholesterinbahnen.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterClass[i].SetStop(flag);
         }
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].SetStop(flag);
         }
     }
     
     public void StopCholesterinOff(bool flag)
     {
         for (int i=cholesterinbahnenOff.Length -1; i>=0; i--) 
         {
             particleCholesterinEmitterOffClass[i].SetStop(flag);
         }
     }
     
     /// <summary>
     /// Uses the actual level from the last UpdateCholesterinValues call. Example: target 50,
     /// actual 80, max 32 gives off count 32. If the target is above the actual level, or equal to
     /// it, the off count is 0.
     /// </summary>
     public void SetWanne(int sollWert)
     {
         cholesterinSollwert = sollWert;
         int offCount = 0;
         if(cholesterinSollwert > cholesterinIstwert) 
             offCount = 0;
         else if(cholesterinSollwert < cholesterinIstwert) 
             offCount = maxCholesterinSpawnCount;
         
         // With no cholesterin present, off spawning is forced to 0 whatever the target.
         if(cholesterinIstwert <= 0)
            offCount = 0;
         
         SetCholesterinOffCount(offCount);
     }
     
     /// <summary>
     /// Takes effect only at the next SetWanne call; it does not change the spawn count of running
     /// off-emitters.
     /// </summary>
     public void SetMaxCholesterinSpawnCount(int count)
     {
         maxCholesterinSpawnCount = count;
     }
 }
