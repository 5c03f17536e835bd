/*
 * Supplies the fixed particle texture list for the micronutrient atlas.
 */
using UnityEngine;

public class MicroNutrientAtlasPreset : IAtlasPreset {
	
	public MicroNutrientAtlasPreset () {
	}
	
	/// <summary>
	/// Builds a new 11-entry array on each call, in the index order listed below. Entry 0 uses the
	/// longer constructor; entries 1 to 7 pass 1 to 7 with 8, and entries 8 to 10 pass 0 to 2 with
	/// 9.
	/// </summary>
	public PBBaseParticleTexture[] GetPreset () {
		//0:particle_microNutrient_body_no_effect
		//1:particle_microNutrient_strike_360360_1stframe
		//2:particle_microNutrient_strike_360360_2ndframe
		//3:particle_microNutrient_strike_360360_3rdframe
		//4:particle_microNutrient_strike_360360_4thframe
		//5:particle_microNutrient_strike_360360_5thframe
		//6:particle_microNutrient_strike_360360_6thframe
		//7:particle_microNutrient_strike_360360_7thframe
		//8:particle_microNutrient_strike_osmotic_360360_1stframe
		//9:particle_microNutrient_strike_osmotic_360360_2ndframe
		//10:particle_microNutrient_strike_osmotic_360360_3rdframe
		
		return new PBBaseParticleTexture[] {
			new PBBaseParticleTexture (new Vector2 (10, 10), 0, 0, 7, 7, 20, 60),
			
			new PBBaseParticleTexture (new Vector2 (1, 1), 1, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 2, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 3, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 4, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 5, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 6, 8),
			new PBBaseParticleTexture (new Vector2 (1, 1), 7, 8),
			
			new PBBaseParticleTexture (new Vector2 (1, 1), 0, 9),
			new PBBaseParticleTexture (new Vector2 (1, 1), 1, 9),
			new PBBaseParticleTexture (new Vector2 (1, 1), 2, 9)
		};
	}
	
}
