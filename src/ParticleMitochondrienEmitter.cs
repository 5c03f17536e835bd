using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Micronutrient particles that fly from this start point to the mitochondria (attractors) in the
/// XZ plane. SetNum sets how many fly at once (AnimateHeart sends 0..6); a particle that reaches
/// its attractor or outlives lifeTime ends and is replaced. StopAll(time) stops spawning and
/// freezes the particles, which end within that many seconds. Drawn through billboards.
/// </summary>
public class ParticleMitochondrienEmitter : MonoBehaviour
{
    public Transform[] attractors;
    public float speed = 1f;
    public float lifeTime = 10f;
    public float size = 0.2f;
    public int num = 0;
    public ParticleBillboards billboards;
    public Vector2[] uvTemplates = { new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0), new Vector2(0, 0) };

    private List<ParticleStateX_PME> particles = new List<ParticleStateX_PME>();

    public void SetNum(float n)
    {
        num = Mathf.RoundToInt(n);
    }

    public void StopAll(float time)
    {
        num = 0;
        foreach (ParticleStateX_PME p in particles)
        {
            p.state = ParticleState_PME.Stopped;
            p.lifeTime = Mathf.Min(p.lifeTime, time);
        }
    }

    public void Update()
    {
        for (int i = particles.Count - 1; i >= 0; i--)
        {
            ParticleStateX_PME p = particles[i];
            p.lifeTime -= Time.deltaTime;
            if (p.state == ParticleState_PME.Flying)
                p.billboard.pos = Vector3.MoveTowards(p.billboard.pos, p.attractorXZ, p.vSpeed.magnitude * Time.deltaTime);
            if (p.lifeTime <= 0 || (p.vSpeed != Vector3.zero && p.billboard.pos == p.attractorXZ))
                particles.RemoveAt(i);
        }
        for (int n = particles.Count; n < num; n++)
            Spawn();
        if (billboards == null)
            return;
        billboards.StartBillboards();
        foreach (ParticleStateX_PME p in particles)
            billboards.AddBillboard(p.billboard, uvTemplates);
    }

    private void Spawn()
    {
        ParticleStateX_PME p = new ParticleStateX_PME();
        p.state = ParticleState_PME.Flying;
        p.billboard = new Billboard();
        p.billboard.pos = transform.position;
        p.billboard.angle = Random.Range(0, 2048);
        p.billboard.width = p.billboard.height = size;
        p.billboard.rotCenterX = p.billboard.rotCenterY = size / 2;
        p.attractorXZ = transform.position;
        if (attractors != null && attractors.Length > 0)
        {
            p.attractorIdx = Random.Range(0, attractors.Length);
            Vector3 a = attractors[p.attractorIdx].position;
            p.attractorXZ = new Vector3(a.x, transform.position.y, a.z);
        }
        p.vSpeed = (p.attractorXZ - p.billboard.pos).normalized * speed;
        p.lifeTime = lifeTime;
        particles.Add(p);
    }
}
