/// <summary>
/// Cholesterol lane of the aorta, driven by BloodController_Aorta; it works as ParticleCholesterinEmitter.
/// </summary>
public class ParticleCholesterinEmitter_Aorta : ParticleCholesterinEmitter
{
}
