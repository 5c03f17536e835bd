using UnityEngine;

/// <summary>
/// Cholesterol lane: each spawn event brings numSimultanousSpawnsCholesterin cholesterol and
/// numSimultanousSpawnsMicronutrients micronutrient particles into the lane. inCount counts the
/// cholesterol brought in; after each change the blood controller above is told to recount.
/// </summary>
public class ParticleCholesterinEmitter : BlutEmitter
{
    public int numSimultanousSpawnsCholesterin = 0;
    public int numSimultanousSpawnsMicronutrients = 0;
    public int micronutrientBillboardIndex = 0;
    public int inCount = 0;

    protected override void Spawn()
    {
        AddParticles(numSimultanousSpawnsMicronutrients, micronutrientBillboardIndex);
        if (numSimultanousSpawnsCholesterin <= 0)
            return;
        AddParticles(numSimultanousSpawnsCholesterin, billboardIndex);
        inCount += numSimultanousSpawnsCholesterin;
        CountsChanged();
    }
}
