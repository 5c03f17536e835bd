/// <summary>
/// An implementer returns an array of particle textures that makes up one preset.
/// </summary>
public interface IAtlasPreset
{
	PBBaseParticleTexture[] GetPreset();
}
