using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lane emitter for blood cells. Every spawnInterval of pulse-scaled time it spawns
/// numSimultanousSpawns particles at the lane start; they travel along the lane points (relative
/// to this object) at speed x globalSpeedScale and end at the lane's end. The lateral offset of
/// each particle is scaled by globalOffsetScale and shrunk by verengungsScale (narrowing); with
/// stauMauerEnabled, particles before the wall (lane fraction stauMauer) stop there. Pause and
/// stop freeze spawning and movement. Particles are drawn through billboards each frame.
/// </summary>
public class BlutEmitter : MonoBehaviour
{
    protected class LaneParticle
    {
        public Billboard billboard = new Billboard();
        public float t;
        public Vector3 offset;
    }

    public Vector3[] lane = { Vector3.zero, new Vector3(10, 0, 0) };
    public float radius = 0.5f;
    public float speed = 0.25f;
    public float spawnInterval = 0.25f;
    public int numSimultanousSpawns = 2;
    public float size = 0.2f;
    public int billboardIndex = 0;
    public ParticleBillboards billboards;
    public Vector2[] uvTemplates = { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };

    public float globalSpeedScale = 1;
    public Vector3 globalOffsetScale = Vector3.one;
    public float verengungsScale = 0;
    public bool stauMauerEnabled = false;
    public float stauMauer = 0.5f;

    protected bool isPaused;
    protected bool isStopped;
    protected List<LaneParticle> particles = new List<LaneParticle>();
    private float spawnTime;

    public void SetPause(bool pause)
    {
        isPaused = pause;
    }

    public void SetStop(bool stop)
    {
        isStopped = stop;
    }

    public virtual void Update()
    {
        if (!isPaused && !isStopped)
        {
            spawnTime += Time.deltaTime * globalSpeedScale;
            while (spawnTime >= spawnInterval)
            {
                spawnTime -= spawnInterval;
                Spawn();
            }
            float step = Time.deltaTime * speed * globalSpeedScale;
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                LaneParticle p = particles[i];
                float t = p.t + step;
                // Particles that have not passed the wall yet queue up at it.
                if (stauMauerEnabled && p.t <= stauMauer && t > stauMauer)
                    t = stauMauer;
                p.t = t;
                if (p.t >= 1)
                    particles.RemoveAt(i);
            }
        }
        if (billboards == null)
            return;
        billboards.StartBillboards();
        for (int i = 0; i < particles.Count; i++)
        {
            LaneParticle p = particles[i];
            Vector3 o = Vector3.Scale(p.offset, globalOffsetScale) * (1 - verengungsScale);
            p.billboard.pos = LanePoint(p.t) + o;
            billboards.AddBillboard(p.billboard, uvTemplates);
        }
    }

    /// <summary>Spawns one spawn event's particles; the cholesterol lanes count theirs.</summary>
    protected virtual void Spawn()
    {
        AddParticles(numSimultanousSpawns, billboardIndex);
    }

    protected void AddParticles(int count, int index)
    {
        for (int n = 0; n < count; n++)
        {
            LaneParticle p = new LaneParticle();
            p.offset = new Vector3(Random.Range(-radius, radius), Random.Range(-radius, radius), Random.Range(-radius, radius));
            p.billboard.billboardIndex = index;
            p.billboard.angle = Random.Range(0, 2048);
            p.billboard.width = p.billboard.height = size;
            p.billboard.rotCenterX = p.billboard.rotCenterY = size / 2;
            particles.Add(p);
        }
    }

    /// <summary>Tells the blood controller above this lane that the in/out counts changed.</summary>
    protected void CountsChanged()
    {
        if (transform.parent != null)
            transform.parent.gameObject.SendMessage("UpdateCholesterinValues");
    }

    private Vector3 LanePoint(float t)
    {
        float f = Mathf.Clamp01(t) * (lane.Length - 1);
        int i = Mathf.Min(Mathf.FloorToInt(f), lane.Length - 2);
        return transform.position + Vector3.Lerp(lane[i], lane[i + 1], f - i);
    }
}
