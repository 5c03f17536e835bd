using UnityEngine;

/// <summary>
/// One texture of a particle atlas (see MicroNutrientAtlasPreset): its size, and the atlas cells
/// it covers, from (column, row) counted from the top left to (lastColumn, lastRow). The long
/// form gives a larger region and two more values (20 and 60 for the micronutrient body), which
/// no code reads, so they are not kept.
/// </summary>
public class PBBaseParticleTexture {
	public Vector2 size;
	public int column;
	public int row;
	public int lastColumn;
	public int lastRow;

	public PBBaseParticleTexture (Vector2 size, int column, int row) : this (size, column, row, column, row, 0, 0){
	}

	public PBBaseParticleTexture (Vector2 size, int column, int row, int lastColumn, int lastRow, int extra1, int extra2){
		this.size = size;
		this.column = column;
		this.row = row;
		this.lastColumn = lastColumn;
		this.lastRow = lastRow;
	}
}
