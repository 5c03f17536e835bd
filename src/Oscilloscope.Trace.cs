/*
 * Draws a scrolling trace of a looping waveform on a mesh strip with one quad per horizontal
 * column. Awake builds the mesh buffers and UVs, then SetupCurveTables turns the two active
 * integer tables (slot 1 in heartBeat, slot 2 in heartBeat2) into float arrays. While not paused,
 * or when doStep is set, Update advances two read positions and the write position targetPos by
 * frame time; it then samples both curves with linear interpolation, cross-fades them by
 * curveBlendAlpha, and writes segments into the quads through SetLineSegment. setNewCurve and
 * SetRhythmDefectLevel load a table into whichever slot is faded out and start a blend toward it,
 * so the two slots alternate. The colour-fade fields are static, so FadeToColor and the fade state
 * are shared by every instance.
 */
using System.Linq;

using UnityEngine;

public partial class Oscilloscope : MonoBehaviour {
	// =========================================
	// Parameters
	// =========================================
	public float		curveSpeed = 1f;
	/// <summary>
	/// Scales how fast targetPos sweeps the strip; curveTrailStep is divided by it, so the curve
	/// spacing per column follows the sweep speed.
	/// </summary>
	public float		targetSpeed = 1f;
	public bool			useGradient = false;
	public float		curveBlendingDuration = 3.0f;
	/// <summary>
	/// 1 means curveBlendAlpha rises toward 1, which shows slot 2; -1 means it falls toward 0,
	/// which shows slot 1.
	/// </summary>
	private int			curveBlendingDirection = 1;
	
	/// <summary>
	/// Static and reset to white in Awake; it is the start colour of each fade and becomes the
	/// target colour when a fade ends.
	/// </summary>
	private static  Color	oscColor = new Color(1f, 1f, 1f, 1f); 
	private static bool		oscFadeToColorStarted = false;	
	private static Color	oscFadeToColor = new Color(1f, 0f, 0f, 1f); 
	/// <summary>
	/// A start time of 0 acts as a marker in Update's end check, so FadeToColor stamps Time.time
	/// here.
	/// </summary>
	private static	float  	oscFadeToColorStartTime = 0f;	
	private static	float  	oscFadeToColorDuration = 10f; 	
	
	/// <summary>
	/// Static, so one value scales the trace height of every instance.
	/// </summary>
	public static	float  yScale = 120f;
	/// <summary>
	/// Full width of each segment quad; SetLineSegment offsets each side by half of it.
	/// </summary>
	public float  lineThickness = 1f;
	/// <summary>
	/// Read only in Awake, to size the buffers and set targetTextureWidth; later changes do not
	/// resize the mesh.
	/// </summary>
	public int  targetWidth = 1024;
	/// <summary>
	/// When set, Awake clones a scene object and Update moves it to the newest trace point each
	/// frame.
	/// </summary>
	public bool  drawHighlighter = false;

	// ============ Curves ================
	private float	gCurveCylces0 = 1; 
	/// <summary>
	/// Each table pairs with a cycle count, the number of beats it holds, so one beat lasts
	/// 60/curveSpeed seconds whatever the table length.
	/// </summary>
	private int[]	gCurve0 = segN;
	private	float	gCurveCylces1 = 1; 
	private int[]	gCurve1 = {9830,9830,9830,9830,9831,9831,9833,9838,9852,9884,9953,10083,10304,10634,11068,11559,12020,12346,12451,12307,11953,11480,10993,10574,10262,10057,9939,9877,9849,9836,9821,9666,8935,8040,9263,14161,22710,28660,24324,14168,6246,3247,4806,7536,8831,8999,8850,8661,8485,8342,8246,8210,8240,8336,8493,8700,8946,9219,9508,9807,10111,10417,10722,11020,11304,11563,11786,11960,12074,12120,12096,12004,11854,11658,11432,11193,10954,10730,10529,10357,10216,10104,10019,9956,9912,9882,9862,9849,9841,9836,9834,9832,9831,9831,9831,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830};
	private float	gCurveCylces2 = 1; 
	private int[]	gCurve2 = {9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9831,9831,9831,9832,9833,9835,9838,9844,9854,9864,9793,9397,9144,10946,15598,21681,25368,23516,18400,14499,13198,13423,14166,15052,15979,16897,17756,18506,19097,19490,19656,19637,19542,19375,19140,18843,18491,18089,17647,17173,16676,16165,15648,15133,14627,14137,13668,13225,12810,12426,12075,11756,11471,11217,10994,10799,10631,10487,10365,10262,10177,10106,10048,10001,9963,9933,9909,9890,9876,9864,9856,9849,9844,9840,9838,9836,9834,9833,9832,9832,9831,9831,9831,9831,9831,9831,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830};
	private float	gCurveCylces4; 
	private int[]	gCurve4;
	private float	gCurveCylces5 = 1; 
	/// <summary>
	/// A constant table, so this curve draws a flat line.
	/// </summary>
	private int[]	gCurve5 = {9830,9830,9830,9830,9830,9830,9830,9830};
	
	/// <summary>
	/// Level 0 is one normal beat; levels 1 to 5 replace 1, 2, 4, 7 and 12 of the 16 normal beats
	/// with segE or segX.
	/// </summary>
	private float	gCurveArrhythmiaCylces0 = 1; 
	private int[]	gCurveArrhythmia0 = segN;
	/// <summary>
	/// SetupCurveTables divides the table length by this count, so it must equal the number of
	/// spliced segments for the beat timing to hold.
	/// </summary>
	private	float	gCurveArrhythmiaCylces1 = 16; 
	private int[]	gCurveArrhythmia1 = [..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN];
	private float	gCurveArrhythmiaCylces2 = 16; 
	private int[]	gCurveArrhythmia2 = [..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN];
	private float	gCurveArrhythmiaCylces3 = 16; 
	private int[]	gCurveArrhythmia3 = [..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segX, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN];
	private float	gCurveArrhythmiaCylces4 = 16; 
	private int[]	gCurveArrhythmia4 = [..segN, ..segE, ..segN, ..segN, ..segX, ..segE, ..segN, ..segN, ..segE, ..segN, ..segX, ..segN, ..segN, ..segE, ..segN, ..segX];
	private	float	gCurveArrhythmiaCylces5 = 16; 
	private int[]	gCurveArrhythmia5 = [..segN, ..segE, ..segX, ..segX, ..segE, ..segN, ..segX, ..segX, ..segN, ..segE, ..segX, ..segX, ..segX, ..segE, ..segN, ..segX];
	// One beat each: N normal, E premature weak beat, X fibrillation (no beat); the arrhythmia tables chain 16 of them.
	private static readonly int[] segN = {9830,9830,9830,9830,9831,9831,9833,9838,9852,9884,9953,10083,10304,10634,11068,11559,12020,12346,12451,12307,11953,11480,10993,10574,10262,10057,9939,9877,9849,9837,9821,9666,8937,8051,9336,14505,23623,30000,25418,14710,6500,3486,5134,7992,9443,9791,9838,9849,9863,9887,9925,9984,10072,10200,10378,10618,10929,11318,11785,12323,12914,13532,14142,14703,15174,15516,15701,15711,15547,15222,14765,14213,13606,12987,12392,11846,11370,10972,10651,10403,10218,10085,9993,9931,9891,9865,9850,9841,9836,9833,9832,9831,9831,9831,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830};
	private static readonly int[] segE = {9830,9830,9830,9830,9830,9831,9831,9833,9839,9853,9887,9963,10119,10421,10958,11843,13186,15058,17438,20173,22963,25397,27043,27558,26789,24811,21900,18446,14850,11438,8431,5949,4042,2721,1974,1767,2036,2684,3588,4611,5628,6535,7268,7796,8121,8265,8259,8140,7939,7684,7399,7103,6812,6542,6307,6117,5983,5910,5904,5963,6086,6265,6493,6759,7052,7359,7668,7971,8258,8524,8762,8972,9152,9304,9428,9528,9607,9669,9715,9749,9775,9792,9805,9814,9820,9824,9826,9828,9829,9829,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830,9830};
	private static readonly int[] segX = {9830,10570,11232,11733,12015,12058,11882,11539,11093,10611,10144,9722,9357,9051,8808,8641,8578,8652,8885,9276,9786,10338,10823,11125,11152,10859,10270,9480,8641,7923,7483,7419,7754,8422,9292,10196,10976,11519,11779,11785,11619,11387,11178,11037,10950,10852,10656,10283,9707,8969,8181,7502,7099,7096,7539,8371,9439,10527,11408,11899,11904,11445,10648,9714,8865,8292,8104,8310,8824,9494,10152,10661,10946,11013,10934,10813,10750,10801,10952,11129,11215,11089,10675,9966,9043,8058,7203,6661,6559,6936,7730,8793,9925,10924,11630,11957,11907,11557,11035,10478,10002,9673,9504,9464,9500,9557,9605,9643,9697,9802,9987,10250,10560,10851,11042,11058,10853,10423,9814,9112,8424,7857,7497,7389,7541,7921,8473,9131};
	// ============ Curves ================


	public void Awake()
	{
		// Both slots start on the same table, so the trace looks the same whatever curveBlendAlpha
		// is.
		curveCylcesInTable = gCurveCylces0;
		heartBeat = gCurve0;
		
		curveCylcesInTable2 = gCurveCylces0;
		heartBeat2 = gCurve0;
		
		// Alpha 0 shows slot 1; with direction 1 the first setNewCurve loads slot 1 and snaps
		// alpha to 1, which shows the identical slot 2, so nothing jumps.
		curveBlendAlpha = 0f;
		curveBlendingStartTime = 0f;
		curveBlendingDirection = 1;
		
		targetPos = 0;
		lastTargetPos = 0;
		// A large start value makes the first x0 < x1 test in Update fail, so no segment is drawn
		// from a point that was never set.
		xOld = 1000000;
		yOld = 0;		
		targetTextureWidth = targetWidth;
		// targetPos crosses the whole strip in 120/targetSpeed seconds; for example 1024/120 gives
		// about 8.53 columns per second.
		time2TextureScale = targetTextureWidth / 120f;
		
		oscFadeToColorStarted = false;	
		oscColor = new Color(1f, 1f, 1f, 1f); 
		
		// Get materials
		oscPlaneMaterial = this.renderer.material;
		
		oscPlaneMaterial.SetColor("_Color", oscColor);
		
	    // Create instances
    	mesh = GetComponent<MeshFilter>().mesh;

    	mesh.Clear();
    	
		// Four vertices and six triangle indices per column; the loops below fill only the first
		// targetWidth columns.
		vertices = new Vector3[(targetWidth+1)*4];
		uvCoords = new Vector2[(targetWidth+1)*4];
		uvCoords2 = new Vector2[(targetWidth+1)*4];
    	triangles = new int[(targetWidth+1)*6];
    	
    	for (int i = 0; i < targetWidth; i++) 
    	{
    		int p = i*4;
    		
    		// Corner order is top-left, bottom-left, top-right, bottom-right, which matches the
    		// +offset and -offset vertices SetLineSegment writes at p+0 to p+3.
    		uvCoords[p+0] = new Vector2(0,1);
    		uvCoords[p+1] = new Vector2(0,0);
    		uvCoords[p+2] = new Vector2(1,1);
    		uvCoords[p+3] = new Vector2(1,0);
    	}
		for (int i = 0; i < targetWidth; i++) 
    	{
    		int p = i*6;
    		int n = i*4;
    		
    		// The two triangles (0,2,1) and (1,2,3) split the quad along the diagonal from vertex
    		// 1 to vertex 2.
    		triangles[p+0] = n+0;
    		triangles[p+1] = n+0+2;
    		triangles[p+2] = n+1;

    		triangles[p+3] = n+1;
    		triangles[p+4] = n+0+2;
    		triangles[p+5] = n+0+3;
    	}
    
		// In gradient mode uv2.x runs from 0 to 1 across the strip, for example column 512 of 1024
		// spans 0.5 to about 0.501, and Update drives _FadeOutPos against it.
		if (useGradient)
		{
    		float fi = 0;
    		float texDelta = 1.0f/targetWidth;
		    for (int i = 0; i < targetWidth; i++) 
    		{
    			int p = i*4;
    			
    			uvCoords2[p+0] = new Vector2(fi*texDelta, 0);
    			uvCoords2[p+1] = new Vector2(fi*texDelta, 0);
    			uvCoords2[p+2] = new Vector2((fi+1)*texDelta, 0);
    			uvCoords2[p+3] = new Vector2((fi+1)*texDelta, 0);
    			
    			fi += 1;
    		}
		}
		else
		{
			// Without the gradient every uv2 is (1,0) and _FadeOutPos stays at 0, since Update
			// only sets it when useGradient is true.
			oscPlaneMaterial.SetFloat("_FadeOutPos", 0);
    		for (int i = targetWidth*4-1; i >= 0; i--) 
    		{
    			uvCoords2[i] = new Vector2(1, 0);
    		}
		}
    	// Vertices are assigned before triangles, because Unity rejects triangle indices that
    	// point past the current vertex array.
    	mesh.vertices = vertices;
    	mesh.uv = uvCoords;
    	mesh.uv2 = uvCoords2;
    	mesh.triangles = triangles;
    	
    	// Save z pos
  		zValue = transform.position.z;

	    if (drawHighlighter)
		{
    		// The template is found by name and moved far off screen, and the clone is placed
    		// there too, so it stays out of view until Update positions it.
    		var hlprefab = GameObject.Find("PongHighLighter"); 
    		hlprefab.transform.position = new Vector3(-1000000f, 0, 0);
    		oscHighlightInstance = Instantiate(hlprefab, 
					new Vector3(-1000000, 0, 0), Quaternion.identity) as GameObject;
			oscHighlighterMaterial = oscHighlightInstance.renderer.material;
    		oscHighlighterMaterial.SetColor("_TintColor", oscColor);
		}
  		
    	// The ratio of the screen aspect to 4:3; on 1920x1080 it is 1920*768/(1080*1024) = 1.333,
    	// so x position and x scale are stretched by a third.
    	float sAspect = Screen.width * 768f / (Screen.height * 1024f);		// 768/1024
    	transform.position = new Vector3(transform.position.x * sAspect, transform.position.y, transform.position.z);
    	transform.localScale = new Vector3(transform.localScale.x * sAspect, transform.localScale.y, transform.localScale.z);
    	
		// Create curve tables
		SetupCurveTables();
	}

	public void  Start(){
		// The returned value minus one is the curve index; values outside 0 to 5 reach the default
		// branch.
		setStartCurve(SceneManager.GetActualScenePositionX()-1);
	}


	/// <summary>
	/// Rebuilds both float tables from heartBeat and heartBeat2 and resets both read positions to
	/// 0, so each curve change restarts both curves from their first sample.
	/// </summary>
	public void SetupCurveTables()
	{
		// Update curve table
		curveTableSize = heartBeat.Length;
    	// Samples per second per unit of curveSpeed; for example a 2048-sample, 16-cycle table
    	// gives 2048/960 = 2.133, so at curveSpeed 60 it reads 128 samples, one beat, per second.
    	time2CurveScale = curveTableSize / (curveCylcesInTable*(60));
		
		curvePos = 0;
		curve = new float[curveTableSize+1];
		for (int i = 0; i < curveTableSize; i++) 
		{
			// Dividing by 32768 maps the stored integers to floats, and values below 32768 give
			// results below 1.
			curve[i] = heartBeat[i]/(32768f);
		}
		// A copy of the first sample is appended, so interpolation at the last index can read
		// [xInt+1] without wrapping.
		curve[curveTableSize] = curve[0];
		
		// -----
		curveTableSize2 = heartBeat2.Length;
    	time2CurveScale2 = curveTableSize2 / (curveCylcesInTable2*(60));

		curvePos2 = 0;
		curve2 = new float[curveTableSize2+1];
		for (int i = 0; i < curveTableSize2; i++) 
		{
			curve2[i] = heartBeat2[i]/(32768f);
		}
		curve2[curveTableSize2] = curve2[0];
	}

	/// <summary>
	/// Sampling and mesh writing run every frame, paused or not; only the advance of positions,
	/// blends and colour fades waits for unpause or doStep.
	/// </summary>
	public void Update()
	{
		// curveSpeed is overwritten from the slider each frame, so values set by setValue or the
		// inspector last at most one frame.
		curveSpeed = HeartWidgetManager.bPMSlider.sliderValue;
		
		float	curvePosStep = time2CurveScale * Time.deltaTime;
		float	curvePos2Step = time2CurveScale2 * Time.deltaTime;
		float	targetPosStep = time2TextureScale * Time.deltaTime;

	    if (
	    	(!GlobalControl.isPaused) || 
	    	(doStep)
	    )
	    {

			// No matter what. Move both curvePos's and targetPos
			curvePos += curveSpeed * curvePosStep;
			// Subtracting instead of resetting keeps the fractional position, so the phase stays
			// continuous across the wrap.
			while (curvePos >= curveTableSize)
				curvePos -= curveTableSize;
			
			curvePos2 += curveSpeed * curvePos2Step;
			while (curvePos2 >= curveTableSize2)
				curvePos2 -= curveTableSize2;

	    	// The span from lastTargetPos to targetPos sets how many columns this frame draws.
	    	lastTargetPos = targetPos;
			targetPos += targetSpeed * targetPosStep;
			while (targetPos >= targetTextureWidth)
			{
				// If alwaysRestartCourve is set, both curves and the write head go back to 0
				// together on each wrap, so every sweep starts from the same phase.
				targetPos -= targetTextureWidth;
				
				// Restart curve
				if (alwaysRestartCourve)
				{
					curvePos = 0f;
					curvePos2 = 0f;
					targetPos = 0f;
				}
			}
			
			// Fade in/out system
				// Blending handling:
				
		    	if ((Time.time - curveBlendingStartTime >= curveBlendingDuration)  && (curveBlendingStartTime != 0f))
	    		{
	    			// When the duration has passed, alpha snaps to the end value for the current
	    			// direction and the blend stops.
	    			curveBlendingStartTime = 0f;
	    			curveBlendingStarted = false;
	    			curveBlendAlpha = (curveBlendingDirection == 1) ? 1f : 0f;
	    		}
				if (curveBlendingStarted)
				{
					// setNewCurve leaves the start time at 0, so the blend clock starts on the
					// first running frame after the call.
					if  (curveBlendingStartTime == 0f)
						curveBlendingStartTime = Time.time;

					// For example, with a duration of 3 and 1.5 s elapsed, alpha is 0.5 when
					// rising and 0.5 when falling.
					if(curveBlendingDirection == 1)
	    				curveBlendAlpha =  Mathf.Min((Time.time - curveBlendingStartTime) / curveBlendingDuration, 1f);
	    			else
	    				curveBlendAlpha =  1f - Mathf.Min((Time.time - curveBlendingStartTime) / curveBlendingDuration, 1f);
	    		}
	    		
			// OscilloscopeColoring
	    	if(oscFadeToColorStarted)
	    	{
	    		// The Color values convert to Color32, so the fade moves in byte steps; Lerp
	    		// clamps t, so the colour holds at the target once t passes 1.
	    		oscPlaneMaterial.SetColor("_Color", Color32.Lerp(oscColor, oscFadeToColor, (Time.time - oscFadeToColorStartTime) / oscFadeToColorDuration));
	    		if (oscHighlighterMaterial != null)
	    			oscHighlighterMaterial.SetColor("_TintColor", Color32.Lerp(oscColor, oscFadeToColor, (Time.time - oscFadeToColorStartTime) / oscFadeToColorDuration));
	    		// At the end oscColor becomes the target, so the next FadeToColor starts from the
	    		// colour now shown.
	    		if ((Time.time - oscFadeToColorStartTime >= oscFadeToColorDuration)  && (oscFadeToColorStartTime != 0f))
	    		{
	    			oscFadeToColorStartTime = 0f;
	    			oscFadeToColorStarted = false;
	    			oscColor = oscFadeToColor;
	    		}
	    	}
	    }

		
		// Curve samples per drawn column; deltaTime cancels. For example 2.133/8.533 = 0.25, times
		// curveSpeed 60 over targetSpeed 1, gives 15 samples per column.
		curveTrailStep = ((curvePosStep / targetPosStep) * (curveSpeed/targetSpeed));
		curveTrailStep2 = ((curvePos2Step / targetPosStep) * (curveSpeed/targetSpeed));
		curveBlendAlpha = Mathf.Clamp01(curveBlendAlpha);
		
		// Add oscilloscope lines
		pos = Mathf.FloorToInt(targetPos);
		// The number of columns crossed since the last advance, counting the current column.
		count = pos - Mathf.FloorToInt(lastTargetPos)+1;
		
		x0 = xOld;
		y0 = yOld;
		
		// Walks from the oldest column to the newest; each column samples the curve i trail steps
		// behind the read head, which is where the curve was when the write head passed that
		// column.
		for (i = count - 1; i >= 0; i--)
		{
			// Vertical coordinate
			x1 = pos-i*1;
			while (x1 < 0)
				x1 += targetTextureWidth;
			while (x1 >= targetTextureWidth)
				x1 -= targetTextureWidth;
			
			// Heart beat 1
			x = curvePos - i * curveTrailStep;
			while (x < 0)
				x += curveTableSize;
			while (x >= curveTableSize)
				x -= curveTableSize;
			xInt = Mathf.FloorToInt(x);
			// Linear interpolation; for example x = 10.25 gives 0.75*curve[10] + 0.25*curve[11],
			// and xInt = size-1 reads the padded copy.
			ya = ( x-xInt ) *  (curve[xInt+1] - curve[xInt]) + curve[xInt];	
			
			// -----
			x = curvePos2 - i * curveTrailStep2;
			while (x < 0)
				x += curveTableSize2;
			while (x >= curveTableSize2)
				x -= curveTableSize2;
			xInt = Mathf.FloorToInt(x);
			yb = ( x-xInt ) *  (curve2[xInt+1] - curve2[xInt]) + curve2[xInt];	
			
			// The mixed sample is shifted down by 0.3 and then scaled to mesh units by yScale.
			y1 = ya*(1f-curveBlendAlpha) + yb*curveBlendAlpha;
			y1 = (y1-0.3f) * yScale;
					
			// A segment is drawn only when x moves right, which skips the start value from Awake,
			// the step across the wrap, and repeats of the same column.
			if (x0 < x1)
			{
				// pos-i is not wrapped; the range check in SetLineSegment drops negative or edge
				// indices.
				SetLineSegment(pos-i, x0, y0, x1, y1);
			}
			
			// xOld and yOld end holding the point before the newest, and the next frame's first
			// column is this frame's newest, so that last segment is rebuilt from the same start.
			xOld = x0;
			yOld = y0;
			x0 = x1;
			y0 = y1;
		}
		
		// Update shader params
		if (useGradient)
		{
			// For example targetPos 256 of 1024 gives 0.75.
			oscPlaneMaterial.SetFloat("_FadeOutPos", 1f - targetPos/targetTextureWidth);
		}
		
		mesh.vertices = vertices;
    	mesh.uv = uvCoords;
    	mesh.uv2 = uvCoords2;
    	mesh.triangles = triangles;
    	Bounds meshBounds = mesh.bounds;
    	// A huge box replaces the computed bounds, so the mesh is never culled wherever the trace
    	// points lie.
    	meshBounds.SetMinMax( new Vector3(-100000.0f, -100000.0f, -100000.0f), new Vector3(100000.0f, 100000.0f, 100000.0f) ); 
    	mesh.bounds = meshBounds;
    	
    	// Draw highlighter
    	 
    	if (drawHighlighter)
		{
			// Uses the same sampling as the newest column (i = 0), then maps to world space by the
			// transform's position and scale only.
			x1 = pos;
			while (x1 < 0)
				x1 += targetTextureWidth;
			while (x1 >= targetTextureWidth)
				x1 -= targetTextureWidth;
			
			// Heart beat 1
			x = curvePos;
			while (x < 0)
				x += curveTableSize;
			while (x >= curveTableSize)
				x -= curveTableSize;
			xInt = Mathf.FloorToInt(x);
			ya = ( x-xInt ) *  (curve[xInt+1] - curve[xInt]) + curve[xInt];	
			
			// -----
			x = curvePos2;
			while (x < 0)
				x += curveTableSize2;
			while (x >= curveTableSize2)
				x -= curveTableSize2;
			xInt = Mathf.FloorToInt(x);
			yb = ( x-xInt ) *  (curve2[xInt+1] - curve2[xInt]) + curve2[xInt];	
			
			y1 = ya*(1f-curveBlendAlpha) + yb*curveBlendAlpha;
			y1 = (y1-0.3f) * yScale;
			
			oscHighlightInstance.transform.position = new Vector3(transform.position.x + x1 * transform.localScale.x, transform.position.y + y1 * transform.localScale.y, transform.position.z);		
		}

		// Clearing doStep means a single step taken while paused lasts exactly one frame.
		doStep = false;
	}

	/// <summary>
	/// The quad's offset (rx, ry) = (y1-y0, x0-x1) is perpendicular to the segment and scaled to
	/// half the thickness; for (0,0) to (1,0) it is (0, -0.5*lineThickness). A zero-length segment
	/// gets no offset and draws a flat quad.
	/// </summary>
	public void SetLineSegment(int pos, float x0, float y0, float x1, float y1)
	{
		// Columns 0, 1 and the last column are never written, and neither are indices outside the
		// strip.
		if (pos <= 1 || pos >= (targetTextureWidth - 1))
			return;
		
		ry = x0 - x1;
		rx = y1 - y0;
		r = Mathf.Sqrt(rx * rx + ry * ry);
		if (r > 0)
		{
			r = 0.5f * lineThickness / r;
			rx *= r;
			ry *= r;
		}
		
		p = pos * 4;
		vertices[p+0] = new Vector3(x0 + rx, y0 + ry, zValue);
		vertices[p+1] = new Vector3(x0 - rx, y0 - ry, zValue);
		vertices[p+2] = new Vector3(x1 + rx, y1 + ry, zValue);
		vertices[p+3] = new Vector3(x1 - rx, y1 - ry, zValue);
	}

	/// <summary>
	/// Overwritten by the slider value in the next Update.
	/// </summary>
	public void  setValue(float _speed){
		curveSpeed = _speed;
	}

	/// <summary>
	/// Same interpolation and blend as the newest trace column but without the 0.3 offset or
	/// yScale; it uses its own scratch fields, so it does not disturb Update's.
	/// </summary>
	public float GetHeartValue()
	{
		xGet = curvePos;
		while (xGet < 0)
			xGet += curveTableSize;
		while (xGet >= curveTableSize)
			xGet -= curveTableSize;
		xIntGet = Mathf.FloorToInt(xGet);
		yGet = (xGet-xIntGet) * (curve[xIntGet+1] - curve[xIntGet]) + curve[xIntGet];
		
		xGet = curvePos2;
		while (xGet < 0)
			xGet += curveTableSize2;
		while (xGet >= curveTableSize2)
			xGet -= curveTableSize2;
		xIntGet = Mathf.FloorToInt(xGet);
		y2Get = (xGet-xIntGet) * (curve2[xIntGet+1] - curve2[xIntGet]) + curve2[xIntGet];
		
		
		yGet = yGet*(1f-curveBlendAlpha) + y2Get*curveBlendAlpha;
		return yGet;
	}

	/// <summary>
	/// The phase within the current beat of slot 1 only; for example curvePos 200 in a 2048-sample,
	/// 16-cycle table gives 200*16/2048 = 1.5625, which returns 0.5625.
	/// </summary>
	public float GetHeartPeriod()
	{
		xGet = curvePos * curveCylcesInTable / heartBeat.Length;
		
		return xGet % 1;
	}


	/// <summary>
	/// Puts one table in both slots with alpha 0 and no blend, so the switch is immediate; index 4
	/// then starts a blend toward defect level 4.
	/// </summary>
	public void setStartCurve(int _index)
	{
		int[] _curve = null;
		float _curveCyclesInTable = 1.0f;


		switch(_index)
 		{
 			case 0:
				_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
 			break;

			case 1:
				_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
 			break;
 			
 			case 2:
				_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
 			break;
			
			case 3:
	        		_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
	 		break;
	 		
		 	case 4:
				_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
				break;
 			
 			case 5:
        			_curveCyclesInTable = gCurveCylces5;
				_curve = gCurve5;									
 			break;
 			
 			default:
 				Debug.Log("Illegal curve index!!!");
 			break;
 		}

		curveCylcesInTable = _curveCyclesInTable;
		heartBeat = _curve;
		
		curveCylcesInTable2 = _curveCyclesInTable;
		heartBeat2 = _curve;
		
		curveBlendAlpha = 0f;
		curveBlendingDirection = 1;
		curveBlendingStarted = false;
		curveBlendingStartTime = 0;		// Time.time counter
		SetupCurveTables();
		
		if (_index == 4)
			SetRhythmDefectLevel(4);
	}
	/// <summary>
	/// Chooses the table and, unlike setStartCurve, blends to it over curveBlendingDuration.
	/// </summary>
	public void  setNewCurve(int _index)
	{
		int[] _curve = null;
		float _curveCyclesInTable = 1.0f;


		switch(_index)
 	{
 		case 0:
				_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
 		break;

		case 1:
				_curveCyclesInTable = gCurveCylces1;
				_curve = gCurve1;
 		break;
 		
 		case 2:
				_curveCyclesInTable = gCurveCylces2;
				_curve = gCurve2;
 		break;
		
		case 3:
        		_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
 		break;
 		
	 	case 4:
	 	
	 			_curveCyclesInTable = gCurveCylces0;
				_curve = gCurve0;
		break;
 		case 5:
        		_curveCyclesInTable = gCurveCylces5;
				_curve = gCurve5;
									
 		break;
 		
 		default:
 			Debug.Log("Illegal curve index!!!");
 		break;
 	}
 	
 		// Direction 1 means slot 2 is shown or heading there, so slot 1 gets the new table and
 		// alpha starts at 1 and falls; the else branch is the mirror case.
 		if(curveBlendingDirection == 1)
 		{
			curveCylcesInTable = _curveCyclesInTable;
	    		heartBeat = _curve;
			curveBlendAlpha = 1f;
			curveBlendingDirection = -1;    		
			curveBlendingStarted = true;
			curveBlendingStartTime = 0;
		}
		else
		{
			curveCylcesInTable2 = _curveCyclesInTable;
	    		heartBeat2 = _curve;
			curveBlendAlpha = 0f;
			curveBlendingDirection = 1;    		
			curveBlendingStarted = true;
			curveBlendingStartTime = 0;
 		}
 		// Rebuilds both tables and restarts both read positions at 0.
 		SetupCurveTables();
 		
 		// Index 4 at once starts a second blend, which loads arrhythmia level 4 into the other
 		// slot and reverses direction.
 		if (_index == 4)
 			SetRhythmDefectLevel(4);
	}
	
    /// <summary>
    /// Uses the same slot alternation as setNewCurve, but with the arrhythmia tables; levels
    /// outside 0 to 5 are logged as errors.
    /// </summary>
    public void SetRhythmDefectLevel(int _level) 
    {
		if (_level < 0 || _level > 5)
		{
			Debug.LogError("SetRhythmDefectLevel wrong level : " + _level);
		}
		
		 	int[] _curve = null;
			float _curveCyclesInTable = 1.0f;


 		switch(_level)
 		{
 			case 0:
				_curveCyclesInTable = gCurveArrhythmiaCylces0;
				_curve = gCurveArrhythmia0;
 			break;

			case 1:
				_curveCyclesInTable = gCurveArrhythmiaCylces1;
				_curve = gCurveArrhythmia1;
 			break;
 		
 			case 2:
				_curveCyclesInTable = gCurveArrhythmiaCylces2;
				_curve = gCurveArrhythmia2;
 			break;
			
			case 3:
	        	_curveCyclesInTable = gCurveArrhythmiaCylces3;
				_curve = gCurveArrhythmia3;
	 		break;
 		
		 	case 4:
				_curveCyclesInTable = gCurveArrhythmiaCylces4;
				_curve = gCurveArrhythmia4;
			break;
 			
 			case 5:
        		_curveCyclesInTable = gCurveArrhythmiaCylces5;
				_curve = gCurveArrhythmia5;									
 			break;
 			
 			default:
 				Debug.Log("Illegal curve index!!!");
 			break;
 		}
 		
 		if(curveBlendingDirection == 1)
 		{
			curveCylcesInTable = _curveCyclesInTable;
	    	heartBeat = _curve;
			curveBlendAlpha = 1f;
			curveBlendingDirection = -1;    		
			curveBlendingStarted = true;
			curveBlendingStartTime = 0;
		}
		else
		{
			curveCylcesInTable2 = _curveCyclesInTable;
	    	heartBeat2 = _curve;
			curveBlendAlpha = 0f;
			curveBlendingDirection = 1;    		
			curveBlendingStarted = true;
			curveBlendingStartTime = 0;
 		}
 		
 		SetupCurveTables();
  	}
		

	/// <summary>
	/// Static, so every instance's Update fades from its oscColor toward this colour over the given
	/// duration, starting now.
	/// </summary>
	public static void FadeToColor(Color32 fadeToColor, float duration)
	{
		oscFadeToColor = fadeToColor;
		oscFadeToColorDuration = duration;
		oscFadeToColorStartTime = Time.time;
		oscFadeToColorStarted = true;
	}
	
	private void HideWarnings()
	{
		Debug.Log(gCurveCylces4 + string.Empty + gCurve4);
	}
}
