/*
 * Holds the state of a Unity component: buffers for a generated mesh, two materials, and two float
 * curve tables, each with a read position, scale, trail step and cycle count, plus scratch values
 * for interpolating between samples.
 */
using UnityEngine;

public partial class OscilloscopeAorta : MonoBehaviour {

	
	/// <summary>
	/// Public fields on a MonoBehaviour are serialized, so these flags and the blend alpha can be
	/// set in the Unity Inspector.
	/// </summary>
	public bool doStep = false;

	public bool alwaysRestartCourve = false;
	public bool curveBlendingStarted = false;
	public float curveBlendAlpha = 0;
	private float curveBlendingStartTime=0;

	private Mesh mesh;
	private Vector3[] vertices;
	private Vector2[] uvCoords;
	private Vector2[] uvCoords2;
	/// <summary>
	/// Unity reads mesh triangles as index triplets into the vertex array.
	/// </summary>
	private int[] triangles;

	private Material oscPlaneMaterial;
	private Material oscHighlighterMaterial;
	private float targetTextureWidth;

	private int curveTableSize;
	private int curveTableSize2;
	private float[] curve;
	private float[] curve2;
	private float curvePos;
	private float curvePos2;
	private float targetPos;
	private float lastTargetPos;

	private float xOld;
	private float yOld;
	private float zValue;

	private float time2TextureScale;
	private float time2CurveScale;
	private float time2CurveScale2;

	private GameObject oscHighlightInstance;

	private float curveCylcesInTable;
	private int[] heartBeat;
	private float curveCylcesInTable2;
	private int[] heartBeat2;

	/// <summary>
	/// Two sample points and a position between them, used as interpolation scratch values.
	/// </summary>
	private float x0;
	private float y0;
	private float x1;
	private float y1;
	private float x;
	private int xInt;
	private float ya;
	private float yb;

	private float curveScale;
	private float curveScale2;
	private float targetScale;
	private float curveTrailStep;
	private float curveTrailStep2;

	private int i;
	private int pos;
	private int count;
	private int p;
	private int idx;
	private float rx;
	private float ry;
	private float r;
}
