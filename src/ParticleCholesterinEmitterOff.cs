/// <summary>
/// Removal lane: each spawn event carries numSimultanousSpawns cholesterol particles out of the
/// vessel; offCount counts them, and the blood controller above is told to recount after each.
/// </summary>
public class ParticleCholesterinEmitterOff : BlutEmitter
{
    public int offCount = 0;

    protected override void Spawn()
    {
        if (numSimultanousSpawns <= 0)
            return;
        base.Spawn();
        offCount += numSimultanousSpawns;
        CountsChanged();
    }
}
