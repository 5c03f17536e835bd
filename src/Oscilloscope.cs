/*
 * Holds the state for one part of a partial Unity component: Inspector-visible flags and a blend
 * value, a mesh with its vertex, UV and triangle arrays, two materials, two float curve tables
 * with their positions, scales and trail steps, and scratch fields for interpolation.
 */
using UnityEngine;

public partial class Oscilloscope : MonoBehaviour
{
	/// <summary>
	/// Unity serializes public fields, so these false initializers are only defaults that a value
	/// set in the Inspector replaces.
	/// </summary>
	public	bool						doStep				= false;
	public	bool						alwaysRestartCourve	= false;
		
	/// <summary>
	/// Without initializers these start as false and 0, and being public they are also serialized
	/// and editable in the Inspector.
	/// </summary>
	public	bool						curveBlendingStarted;
	
	public	float						curveBlendAlpha;
	
	private	float						curveBlendingStartTime;
	
	private	Mesh						mesh;
	private	Vector3[]					vertices;
	private	Vector2[]					uvCoords;
	private	Vector2[]					uvCoords2;
	private	int[]						triangles;

	private	Material					oscPlaneMaterial;
	private	Material					oscHighlighterMaterial;

	private	float						targetTextureWidth;
	private	int							curveTableSize;
	private	int							curveTableSize2;
	
	private	float[]						curve;
	private	float[]						curve2;

	private	float						curvePos;
	private	float						curvePos2;	
	private	float						targetPos;
	private	float						lastTargetPos;
	
	private	float						xOld;
	private	float						yOld;
	
	private	float						zValue;
	
	private	float						time2TextureScale;
	private	float						time2CurveScale;
	private	float						time2CurveScale2;

	private	GameObject					oscHighlightInstance;
	
#region Heart Beat
	private	float						curveCylcesInTable;
	private	int[]						heartBeat;
		
	private	float						curveCylcesInTable2;
	private	int[]						heartBeat2;
#endregion	
	
#region Interpolations
	/// <summary>
	/// These working values are fields rather than locals, so they keep their last values between
	/// calls.
	/// </summary>
	private	float						x0;
	private	float						y0;
	private	float						x1;
	private	float						y1;
	private	float 						x;
	private	int 						xInt;
	private	float						ya;
	private	float						yb;
	
	private	float						curveScale;
	private	float						curveScale2;
	private	float						targetScale;
	
	private	float						curveTrailStep;
	private	float						curveTrailStep2;
	
	private	int 						i;
	private	int 						pos;
	private	int 						count;
	private	int 						p;
	private	int 						idx;
	private	float						rx;
	private	float						ry;
	private	float 						r;
	
	private	float						xGet;
	private	float						yGet;
	private	float						y2Get;
	private	int							xIntGet;
#endregion
}
