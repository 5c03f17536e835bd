/*
 * Draws a scrolling trace as a strip of quads in a Unity mesh. Looping integer waveform tables are
 * sampled at a speed read from HeartWidgetManager.bPMSlider, and one quad is written for each
 * texture column that a moving sweep position crosses. The tables are scaled by 1/32768 into two
 * float slots, curve and curve2, which Update mixes by curveBlendAlpha so a curve change
 * cross-fades instead of jumping. setStartCurve fills both slots and stops blending, while
 * setNewCurve and SetRhythmDefectLevel load the slot not being shown and reverse the fade; all
 * three call SetupCurveTables, which rebuilds both tables and restarts both read positions. The
 * same Update also drives a static tint fade started by FadeToColor and an optional highlighter
 * object placed on the newest point.
 */
using UnityEngine;

public partial class OscilloscopeAorta : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; it is the color each fade starts from, and it becomes
    /// the target color once a fade completes.
    /// </summary>
    private static Color oscColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Set by FadeToColor and cleared by whichever instance's Update first sees the fade end, so
    /// one call drives all instances.
    /// </summary>
    private static bool oscFadeToColorStarted = false;
    private static Color oscFadeToColor = new Color(1, 0, 0, 1);
    /// <summary>
    /// Time.time at the start of the fade; the end check in Update treats 0 as "not timing".
    /// </summary>
    private static float oscFadeToColorStartTime = 0;
    private static float oscFadeToColorDuration = 10;
		
    // External scene data
    public float curveSpeed;
    /// <summary>
    /// Divides curveSpeed when curveTrailStep is computed in Update, so it must be nonzero.
    /// </summary>
    public float targetSpeed;
    public bool useGradient;
    public float curveBlendingDuration; 
    /// <summary>
    /// +1 means the current or last blend moves alpha toward 1 (curve2 shown), -1 toward 0 (curve
    /// shown); the curve setters read it to choose which slot to load, then flip it.
    /// </summary>
    private int curveBlendingDirection;
    public float lineThickness;
    /// <summary>
    /// Number of columns, one quad each; the mesh arrays hold one extra quad beyond this count.
    /// </summary>
    public int targetWidth;
    public bool drawHighlighter;

    /// <summary>
    /// Applied after 0.3 is subtracted from a scaled sample: 13763/32768 ≈ 0.42 gives (0.42 - 0.3)
    /// * 120 ≈ 14.4, and 9830/32768 ≈ 0.30 gives about 0.
    /// </summary>
    public static float yScale = 120;
	
	
    // Curve parameters...
    private float gCurveCylces0 = 1;
    /// <summary>
    /// Holds the segN array itself, not a copy.
    /// </summary>
    private int[] gCurve0 = segN;
	
    // Curve parameters...
    private float gCurveCylces1 = 1;
    private int[] gCurve1 = {13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13764,13766,13769,13775,13786,13805,13837,13892,13979,14114,14317,14610,15020,15574,16294,17194,18277,19526,20901,22342,23767,25083,26192,27004,27451,27522,27489,27418,27311,27168,26991,26781,26540,26269,25971,25647,25301,24934,24550,24151,23740,23318,22890,22458,22023,21589,21158,20731,20311,19900,19499,19110,18734,18371,18024,17692,17376,17076,16794,16527,16277,16044,15827,15625,15439,15267,15109,14964,14832,14712,14603,14505,14416,14336,14265,14202,14145,14095,14050,14011,13977,13947,13920,13897,13877,13860,13845,13833,13822,13812,13804,13797,13792,13787,13783};
	
    // Curve parameters...
    private float gCurveCylces2 = 1;
    private int[] gCurve2 = {11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11796,11797,11797,11797,11797,11797,11798,11799,11801,11804,11810,11819,11833,11854,11886,11933,11998,12088,12208,12363,12557,12794,13073,13391,13739,14107,14478,14834,15153,15417,15608,15711,15727,15712,15681,15633,15571,15493,15402,15298,15182,15057,14923,14782,14635,14484,14330,14175,14020,13866,13715,13568,13424,13286,13154,13029,12910,12798,12694,12597,12508,12426,12351,12283,12222,12166,12117,12073,12034,11999,11969,11943,11920,11901,11884,11869,11857,11846,11838,11830,11824,11819,11815,11811,11808,11806,11804,11802,11801,11800,11799,11799,11798,11798,11798,11797,11797,11797,11797,11797,11797,11797};
	
    // Curve parameters...
    private float gCurveCylces4;
    private int[] gCurve4;
	
    // Curve parameters...
    private float gCurveCylces5 = 1;
    /// <summary>
    /// A constant table, so the trace is flat at about height 0 after the 0.3 offset.
    /// </summary>
    private int[] gCurve5 = {9830,9830,9830,9830,9830,9830,9830,9830};
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces0 = 1;
    /// <summary>
    /// Level 0 is a single normal beat with one cycle.
    /// </summary>
    private int[] gCurveArrhythmia0 = segN;
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces1 = 16;
    /// <summary>
    /// Sixteen beats with cycles 16 make each segment play at the rate of a one-beat table of the
    /// same segment length. The number of E and X segments rises across levels 1 to 5 as 1, 2, 4, 7
    /// and 12.
    /// </summary>
    private int[] gCurveArrhythmia1 = [..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN];
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces2 = 16;
    private int[] gCurveArrhythmia2 = [..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segN];
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces3 = 16;
    private int[] gCurveArrhythmia3 = [..segN, ..segN, ..segE, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN, ..segX, ..segN, ..segN, ..segN, ..segE, ..segN, ..segN];
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces4 = 16;
    private int[] gCurveArrhythmia4 = [..segN, ..segE, ..segN, ..segN, ..segX, ..segE, ..segN, ..segN, ..segE, ..segN, ..segX, ..segN, ..segN, ..segE, ..segN, ..segX];
	
    // Curve parameters...
    private float gCurveArrhythmiaCylces5 = 16;
    private int[] gCurveArrhythmia5 = [..segN, ..segE, ..segX, ..segX, ..segE, ..segN, ..segX, ..segX, ..segN, ..segE, ..segX, ..segX, ..segX, ..segE, ..segN, ..segX];
    // One beat each: N normal, E premature weak beat, X fibrillation (no beat); the arrhythmia tables chain 16 of them.
    private static readonly int[] segN = {13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13764,13765,13767,13772,13779,13790,13810,13841,13889,13961,14069,14222,14436,14726,15108,15595,16198,16923,17763,18705,19721,20773,21812,22782,23625,24287,24722,24900,24896,24868,24819,24750,24661,24551,24423,24277,24113,23933,23736,23525,23298,23046,22747,22359,21861,21322,20912,20782,20914,21147,21319,21359,21254,21007,20631,20157,19637,19123,18654,18246,17898,17599,17334,17093,16868,16655,16453,16261,16078,15905,15740,15585,15439,15302,15173,15053,14941,14836,14739,14649,14566,14489,14418,14353,14294,14239,14190,14145,14104,14066,14033,14002,13975,13950,13928};
    private static readonly int[] segE = {13763,13763,13763,13763,13763,13763,13763,13764,13765,13767,13772,13780,13796,13824,13870,13943,14055,14220,14449,14755,15143,15611,16146,16720,17296,17825,18259,18553,18675,18672,18652,18616,18566,18502,18424,18332,18229,18115,17990,17856,17714,17565,17410,17251,17088,16923,16757,16591,16426,16262,16101,15944,15791,15643,15501,15364,15233,15109,14991,14880,14777,14679,14589,14505,14428,14357,14291,14232,14178,14129,14085,14045,14009,13977,13949,13924,13902,13882,13865,13850,13837,13826,13816,13808,13801,13795,13789,13785,13781,13778,13775,13773,13771,13770,13768,13767,13766,13766,13765,13765,13764,13764,13764,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763,13763};
    private static readonly int[] segX = {13763,13877,13981,14067,14126,14154,14148,14109,14041,13948,13839,13724,13612,13513,13436,13386,13369,13386,13436,13513,13612,13724,13839,13948,14041,14109,14148,14154,14126,14067,13981,13877,13763,13648,13544,13459,13399,13371,13377,13416,13485,13577,13686,13801,13913,14012,14090,14139,14156,14139,14090,14012,13913,13801,13686,13577,13485,13416,13377,13371,13399,13459,13544,13648,13763,13877,13981,14067,14126,14154,14148,14109,14041,13948,13839,13724,13612,13513,13436,13386,13369,13386,13436,13513,13612,13724,13839,13948,14041,14109,14148,14154,14126,14067,13981,13877,13763,13648,13544,13459,13399,13371,13377,13416,13485,13577,13686,13801,13913,14012,14090,14139,14156,14139,14090,14012,13913,13801,13686,13577,13485,13416,13377,13371,13399,13459,13544,13648};
	
	
    #region Unity Messages
    /// <summary>
    /// Builds the mesh buffers and initial state before any Update reads them, and ends with
    /// SetupCurveTables; Start then replaces the curve through setStartCurve.
    /// </summary>
    public void Awake()
    {
        curveCylcesInTable = gCurveCylces0;
        heartBeat = gCurve0;
        curveCylcesInTable2 = gCurveCylces0;
        heartBeat2 = gCurve0;

        // Options
        curveBlendAlpha = 0;
        curveBlendingStartTime = 0;
        curveBlendingDirection = 1;
        targetPos = 0;
        lastTargetPos = 0;
        // A start x far past any column makes the x0 < x1 test in Update skip a first line from a
        // made-up earlier point.
        xOld = 1e6f;
        yOld = 0;
        targetTextureWidth = targetWidth;
        // targetPos advances by targetSpeed * time2TextureScale per second: with targetWidth 600
        // the scale is 5, so targetSpeed 120 sweeps all 600 columns in one second.
        time2TextureScale = targetTextureWidth / 120;

        
        // These are statics, so any instance waking cancels a running fade for all instances.
        oscFadeToColorStarted = false;
        oscColor = new Color(1, 1, 1, 1);
        oscPlaneMaterial = renderer.material;
        oscPlaneMaterial.SetColor("_Color", oscColor);
	

        // Mesh setup
        mesh = GetComponent<MeshFilter>().mesh;
        mesh.Clear();
        // Four corner vertices and six triangle indices per column; the extra quad gets no uv or
        // triangles here, so its indices stay 0.
        vertices = new Vector3[(targetWidth + 1) * 4];
        uvCoords = new Vector2[(targetWidth + 1) * 4];
        uvCoords2 = new Vector2[(targetWidth + 1) * 4];
        triangles = new int[(targetWidth + 1) * 6];
        for (int i = 0; i < targetWidth; i++)
        {
            int n = i * 4;

            uvCoords[n + 0] = new Vector2(0, 1);
            uvCoords[n + 1] = new Vector2(0, 0);
            uvCoords[n + 2] = new Vector2(1, 1);
            uvCoords[n + 3] = new Vector2(1, 0);
        }

        for (int i = 0; i < targetWidth; i++)
        {
            int n = i * 6;
            int m = i * 4;

            // Corners 0 and 1 are the upper and lower points at the segment start and 2 and 3 at
            // its end (see SetLineSegment), so triangles (0,2,1) and (1,2,3) cover the band.
            triangles[n + 0] = m + 0;
            triangles[n + 1] = m + 2;
            triangles[n + 2] = m + 1;
            triangles[n + 3] = m + 1;
            triangles[n + 4] = m + 2;
            triangles[n + 5] = m + 3;
        }

        if (useGradient)
        {
            float n = 0;
            float step = 1.0f / targetWidth;
		
            for (int i = 0; i < targetWidth; i++)
            {
                int m = i * 4;
			
                // uv2.x spans i/targetWidth to (i+1)/targetWidth, e.g. column 300 of 600 covers
                // 0.5 to about 0.5017; Update sets _FadeOutPos from the sweep fraction each frame.
                uvCoords2[m+0] = new Vector2(n*step, 0);
                uvCoords2[m+1] = new Vector2(n*step, 0);
                uvCoords2[m+2] = new Vector2((n+1)*step, 0);
                uvCoords2[m+3] = new Vector2((n+1)*step, 0);
                n++;
            }
        }
        else
        {
            // If not using a gradient, let's not render the previous generation from the oscilloscope display.
            oscPlaneMaterial.SetFloat("_FadeOutPos", 0);
            // Fills only the first targetWidth quads; the extra quad keeps its zero uv2.
            for (int i = (targetWidth * 4 - 1); i >= 0; i--)
            {
                uvCoords2[i] = new Vector2(1, 0);
            }
        }

        mesh.vertices = vertices;
        mesh.uv = uvCoords;
        mesh.uv2 = uvCoords2;
        mesh.triangles = triangles;

        // Every vertex gets this z, taken once here.
        zValue = transform.position.z;
		
        // Oscilloscope highlight setup
        if (drawHighlighter)
        {
            GameObject oscHighlighter;
            // Requires an active object of this name, since Find returns null otherwise; the
            // template is moved far off-screen and its copy spawns there until Update places it.
            oscHighlighter = GameObject.Find("PongHighLighter");
            oscHighlighter.transform.position = new Vector3(-1e6f, 0, 0);
            oscHighlightInstance = Instantiate(oscHighlighter, new Vector3(-1e6f, 0.0f, 0.0f), Quaternion.identity) as GameObject;
            oscHighlighterMaterial = oscHighlightInstance.renderer.material;
            oscHighlighterMaterial.SetColor("_TintColor", oscColor);
        }

        // Scale position by aspect ratio to make device independent.
        float devScale = (Screen.width * 768f) / (Screen.height * 1024f);
        transform.position = new Vector3(transform.position.x * devScale, transform.position.y, transform.position.z);
        transform.localScale = new Vector3(transform.localScale.x * devScale, transform.localScale.y, transform.localScale.z);
        SetupCurveTables();
    }
	
    // Use this for initialization
    public void Start()
    {
        // The start index is one less than the value that call returns.
        setStartCurve(SceneManager.GetActualScenePositionX() - 1);
    }
	
    /// <summary>
    /// Sets up the curve tables.
    /// </summary>
    public void SetupCurveTables()
    {
        // Generate curve arrays, adding 1 sample at the end, the same value as the first, to avoid table lookup wrap-around.		
        curveTableSize = heartBeat.Length;
        // Samples per second per unit of curveSpeed; for a 128-sample one-beat table this is
        // 128/60 ≈ 2.13, so curveSpeed 60 plays one beat per second, and a 16-beat table of 2048
        // samples gives the same rate. The table must be non-null and non-empty, or the wrap loops
        // in Update cannot finish.
        time2CurveScale = curveTableSize / (curveCylcesInTable * 60.0f);
        // Reset on every call, so each curve change restarts both slots from sample 0.
        curvePos = 0;
        curve = new float[curveTableSize + 1];
        for (int i = 0; i < curveTableSize; i++)
        {
            // Integer samples become fractions, e.g. 13763 becomes about 0.42.
            curve[i] = heartBeat[i] / 32768f;
        }
        // With 128 samples, x = 127.5 reads curve[127] and curve[128] (a copy of curve[0]),
        // blending halfway back to the start.
        curve[curveTableSize] = curve[0];

        curveTableSize2 = heartBeat2.Length;
        time2CurveScale2 = curveTableSize2 / (curveCylcesInTable2 * 60.0f);
        curvePos2 = 0;
        curve2 = new float[curveTableSize2 + 1];
        for (int i = 0; i < curveTableSize2; i++)
        {
            curve2[i] = heartBeat2[i] / 32768f;
        }
        curve2[curveTableSize2] = curve2[0];
    }	
	
    // Update is called once per frame
    public void Update()
    {
        // Overwritten from the slider every frame, so a value passed to setValue lasts only until
        // the next Update.
        curveSpeed = HeartWidgetManager.bPMSlider.sliderValue;
        // Calculate time offset scaling parameters
        float curvePosStep = time2CurveScale * Time.deltaTime;
        float curvePos2Step = time2CurveScale2 * Time.deltaTime;
        float targetPosStep = time2TextureScale * Time.deltaTime;

        // Only update three values that control animation speed if we're not paused, otherwise the animation will still draw.
        if (!GlobalControl.isPaused || doStep)
        {
            // Calculate positions in curve and texture
            curvePos += curveSpeed * curvePosStep;
            while (curvePos >= curveTableSize) curvePos -= curveTableSize;

            // Calculate positions in curve2 and texture
            curvePos2 += curveSpeed * curvePos2Step;
            while (curvePos2 >= curveTableSize2) curvePos2 -= curveTableSize2;

            // The previous sweep position lets count cover every column crossed this frame.
            lastTargetPos = targetPos;
            targetPos += targetSpeed * targetPosStep;
            // After a wrap, alwaysRestartCourve also resets both curve positions and the sweep to
            // 0.
            while (targetPos >= targetTextureWidth)
            {
                targetPos -= targetTextureWidth;
                // When we have gone around the beam once, let's set our curve drawing to start at t=0.
                if (alwaysRestartCourve)
                {
                    curvePos = 0;
                    curvePos2 = 0;
                    targetPos = 0;
                }
            }
			
            // Runs before progress is computed: once elapsed reaches the duration, alpha snaps to
            // the end of the current direction and the start time goes back to 0.
            if (Time.time - curveBlendingStartTime >= curveBlendingDuration && curveBlendingStartTime != 0)
            {
                curveBlendingStartTime = 0;
                curveBlendingStarted = false;
                curveBlendAlpha = (curveBlendingDirection == 1) ? 1 : 0;
            }
			
            // Calculate curve blend amount
            if (curveBlendingStarted)
            {
                // Setters leave the start time at 0, so timing begins on the first unpaused Update
                // after them. With duration 2, 0.5 s in and direction -1, alpha is 1 - 0.25 =
                // 0.75.
                if (curveBlendingStartTime == 0)
                    curveBlendingStartTime = Time.time;
				
                if (curveBlendingDirection == 1)
                {
                    curveBlendAlpha = Mathf.Min((Time.time - curveBlendingStartTime) / curveBlendingDuration, 1);
                }
                else
                {
                    curveBlendAlpha = 1 - Mathf.Min((Time.time - curveBlendingStartTime) / curveBlendingDuration, 1);
                }
            }
			
            // Calculate fade to color interpolation.
            if (oscFadeToColorStarted)
            {
                // Color32.Lerp clamps t to 0..1 and works at 8 bits per channel; elapsed time
                // comes from Time.time, so any pause that leaves Time.time running still uses up
                // the fade.
                oscPlaneMaterial.SetColor("_Color", Color32.Lerp(oscColor, oscFadeToColor, (Time.time - oscFadeToColorStartTime) / oscFadeToColorDuration));
                if (oscHighlighterMaterial != null)
                    oscHighlighterMaterial.SetColor("_TintColor", Color32.Lerp(oscColor, oscFadeToColor, (Time.time - oscFadeToColorStartTime) / oscFadeToColorDuration));
                if (Time.time - oscFadeToColorStartTime >= oscFadeToColorDuration && oscFadeToColorStartTime != 0)
                {
                    oscFadeToColorStartTime = 0;
                    oscFadeToColorStarted = false;
                    // The reached color becomes the start of any later fade.
                    oscColor = oscFadeToColor;
                }
            }
        }

        // Curve samples per column; deltaTime cancels. With time2CurveScale 128/60,
        // time2TextureScale 5, curveSpeed 60 and targetSpeed 120, this is (2.13/5) * 0.5 ≈ 0.213,
        // so one 128-sample beat spans 600 columns.
        curveTrailStep = (curvePosStep / targetPosStep) * (curveSpeed / targetSpeed);
        curveTrailStep2 = (curvePos2Step / targetPosStep) * (curveSpeed / targetSpeed);
		
		
        // Keeps the blend weights within 0..1 even if no blend branch ran.
        curveBlendAlpha = Mathf.Clamp01(curveBlendAlpha);

        // Calculate pixel shift count
        pos = Mathf.FloorToInt(targetPos);
        // Columns from the previous floored position up to the current one, inclusive:
        // lastTargetPos 10.4 and targetPos 12.7 give pos 12, count 3, columns 10, 11, 12. On a
        // wrap frame (599.3 to 2.1, width 600) count is -596 and nothing is drawn.
        count = pos - Mathf.FloorToInt(lastTargetPos) + 1;
		
        // Prime start coordinates for line
        x0 = xOld;
        y0 = yOld;

        // Create each pixel shift
        for (i = count - 1; i >= 0; i--)
        {
            // Set destination pixel
            x1 = pos - i * 1.0f;
            while (x1 < 0) x1 += targetTextureWidth;
            while (x1 >= targetTextureWidth) x1 -= targetTextureWidth;

            // Sample curve
            x = curvePos - i * curveTrailStep;
            while (x < 0) x += curveTableSize;
            while (x >= curveTableSize) x -= curveTableSize;

            // Approximate sampled value with linear interpolation
            xInt = Mathf.FloorToInt(x);
            // Column i steps back i*curveTrailStep samples from curvePos, wrapped into the table,
            // and is linearly interpolated; the guard sample keeps xInt + 1 in range.
            ya = (x - xInt) * (curve[xInt + 1] - curve[xInt]) + curve[xInt];

            x = curvePos2 - i * curveTrailStep2;
            while (x < 0) x += curveTableSize2;
            while (x >= curveTableSize2) x -= curveTableSize2;
            xInt = Mathf.FloorToInt(x);
            yb = (x - xInt) * (curve2[xInt + 1] - curve2[xInt]) + curve2[xInt];

            // alpha 0 shows only curve and 1 only curve2.
            y1 = ya * (1.0f - curveBlendAlpha) + yb * curveBlendAlpha;
            y1 = (y1 - 0.3f) * yScale;
			
            // Rejects a segment whose start lies right of its end, which happens after a wrap or
            // with the 1e6 start; the quad index pos - i is unwrapped while x1 is wrapped.
            if (x0 < x1)
                SetLineSegment(pos - i, x0, y0, x1, y1);  // Calculate vertex points and UV maps
			
            // Remember last position
            xOld = x0;
            // xOld ends as the start of the last segment, not its end, so the next frame's first
            // iteration redraws that column from fresh samples.
            yOld = y0;

            // Take new destination as new start point
            x0 = x1;
            y0 = y1;

        }
		
        // For example, targetPos 150 of width 600 gives 0.75.
        if (useGradient)
            oscPlaneMaterial.SetFloat("_FadeOutPos", 1.0f - targetPos / targetTextureWidth);
		
        // Assign geometry to mesh
        mesh.vertices = vertices;
        mesh.uv = uvCoords;
        mesh.uv2 = uvCoords2;
        mesh.triangles = triangles;
        Bounds meshBounds = mesh.bounds;
        // Huge bounds stop camera culling from dropping the mesh as its vertices move.
        meshBounds.SetMinMax(new Vector3(-100000, -100000, -100000), new Vector3(100000, 100000, 100000));
        mesh.bounds = meshBounds;

        if (drawHighlighter)
        {
            // Uses the i = 0 sample, the newest point, with the same math as the last loop pass,
            // scaled into the object's space.
            x1 = pos;
            while (x1 < 0)
            {
                x1 += targetTextureWidth;
            }
            while (x1 >= targetTextureWidth)
            {
                x1 -= targetTextureWidth;
            }
            x = curvePos;
            while (x < 0)
            {
                x += curveTableSize;
            }
            while (x >= curveTableSize)
            {
                x -= curveTableSize;
            }
            xInt = Mathf.FloorToInt(x);
            ya = (x - xInt) * (curve[xInt + 1] - curve[xInt]) + curve[xInt];
			
            x = curvePos2;
            while (x < 0)
            {
                x += curveTableSize2;
            }
            while (x >= curveTableSize2)
            {
                x -= curveTableSize2;
            }
            xInt = Mathf.FloorToInt(x);
            yb = (x - xInt) * (curve2[xInt + 1] - curve2[xInt]) + curve2[xInt];

            y1 = ya * (1.0f - curveBlendAlpha) + yb * curveBlendAlpha;
            y1 = (y1 - 0.3f) * yScale;
            oscHighlightInstance.transform.position = new Vector3(
                transform.position.x + (x1 * transform.localScale.x),
                transform.position.y + (y1 * transform.localScale.y),
                transform.position.z);
        }

        // Lets a paused scene advance exactly one frame per request.
        doStep = false;
    }

    /// <summary>
    /// Different way to call set new curve.
    /// </summary>
    public void SetRhythmDefectLevel(int _level)
    {
        int[] _nextcurve = null;
        float _nextCycles = 1;
        
        // Only 0 to 5 are valid; any other level logs twice and leaves _nextcurve null, and
        // SetupCurveTables then reads its Length.
        if (_level < 0 || _level > 5)
        {
            Debug.LogError("SetRhythmDefectLevel wrong level : " + _level);
        }
        
        switch (_level)
        {
            case 0:
                _nextCycles = gCurveArrhythmiaCylces0;
                _nextcurve = gCurveArrhythmia0;
                break;
            case 1:
                _nextCycles = gCurveArrhythmiaCylces1;
                _nextcurve = gCurveArrhythmia1;
                break;
            case 2:
                _nextCycles = gCurveArrhythmiaCylces2;
                _nextcurve = gCurveArrhythmia2;
                break;
            case 3:
                _nextCycles = gCurveArrhythmiaCylces3;
                _nextcurve = gCurveArrhythmia3;
                break;
            case 4:
                _nextCycles = gCurveArrhythmiaCylces4;
                _nextcurve = gCurveArrhythmia4;
                break;
            case 5:
                _nextCycles = gCurveArrhythmiaCylces5;
                _nextcurve = gCurveArrhythmia5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        // Loads the slot not being shown: with direction 1, curve2 is visible, so the new table
        // goes into the first slot and alpha runs from 1 down to 0, toward it.
        if(curveBlendingDirection == 1)
        {
            curveCylcesInTable = _nextCycles;
            heartBeat = _nextcurve;
            curveBlendAlpha = 1;
            curveBlendingDirection = -1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        else
        {
            curveCylcesInTable2 = _nextCycles;
            heartBeat2 = _nextcurve;
            curveBlendAlpha = 0;
            curveBlendingDirection = 1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        // Also restarts the slot being faded out from sample 0.
        SetupCurveTables();
    }

    /// <summary>
    /// Easier way to call set new curve.
    /// </summary>
    public void setStartCurve(int _index)
    {
        int[] _nextcurve = null;
        float _nextCycles = 1;
        // Indices 0 to 4 give gCurve0 and 5 the flat gCurve5; any other index leaves the table
        // null.
        switch (_index)
        {
            case 0:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 1:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 2:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 3:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 4:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 5:
                _nextCycles = gCurveCylces5;
                _nextcurve = gCurve5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        // Both slots get the same table with alpha 0 and direction 1, so the next setter fades
        // from a slot identical to this curve.
        curveCylcesInTable = _nextCycles;
        heartBeat = _nextcurve;
        curveCylcesInTable2 = _nextCycles;
        heartBeat2 = _nextcurve;
        curveBlendAlpha = 0;
        curveBlendingDirection = 1;
        curveBlendingStarted = false;
        curveBlendingStartTime = 0;
        SetupCurveTables();

        // With direction 1, level 4 goes into the first slot and fades in over the normal beat
        // left in curve2.
        if(_index == 4)
        {
            SetRhythmDefectLevel(4);
        }
    }

    /// <summary>
    /// Easier way to call set new curve.
    /// </summary>
    public void setNewCurve(int _index)
    {
        int[] _nextcurve = null;
        float _nextCycles = 1;
        // Indices 3 and 4 reuse gCurve0; others outside 0 to 5 leave the table null.
        switch (_index)
        {
            case 0:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 1:
                _nextCycles = gCurveCylces1;
                _nextcurve = gCurve1;
                break;
            case 2:
                _nextCycles = gCurveCylces2;
                _nextcurve = gCurve2;
                break;
            case 3:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 4:
                _nextCycles = gCurveCylces0;
                _nextcurve = gCurve0;
                break;
            case 5:
                _nextCycles = gCurveCylces5;
                _nextcurve = gCurve5;
                break;
            default:
                Debug.Log("Illegal curve index!!!");
                break;
        }

        // Same slot choice and flip as in SetRhythmDefectLevel.
        if(curveBlendingDirection == 1)
        {
            curveCylcesInTable = _nextCycles;
            heartBeat = _nextcurve;
            curveBlendAlpha = 1;
            curveBlendingDirection = -1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        else
        {
            curveCylcesInTable2 = _nextCycles;
            heartBeat2 = _nextcurve;
            curveBlendAlpha = 0;
            curveBlendingDirection = 1;
            curveBlendingStarted = true;
            curveBlendingStartTime = 0;
        }
        SetupCurveTables();

        // gCurve0 is loaded first and flips the direction; SetRhythmDefectLevel then flips it back
        // and loads level 4 into the other slot with alpha reset, so the fade runs from gCurve0 to
        // level 4 and the curve shown before disappears at once.
        if(_index == 4)
        {
            SetRhythmDefectLevel(4);
        }
    }

    public void SetLineSegment(int pos, float x0, float y0, float x1, float y1)
    {
        // Columns 0, 1 and targetTextureWidth - 1 onward are skipped and keep their old vertices;
        // this also keeps pos*4 + 3 inside the arrays.
        if (pos <= 1 || pos >= targetTextureWidth - 1f) return;
        // From http://answers.unity3d.com/questions/287979/how-to-build-a-trail-with-a-shader-not-trail-render.html
      
        ry = x0 - x1;
        // (rx, ry) is the segment direction turned 90 degrees: from (10,0) to (11,0) with
        // lineThickness 2, ry = -1, rx = 0, r = 1, giving corners (10,-1), (10,1), (11,-1),
        // (11,1).
        rx = y1 - y0;
        r = Mathf.Sqrt(rx * rx + ry * ry);
        // When both points coincide r is 0 and all four corners collapse onto one point.
        if (r > 0)
        {
            r = 0.5f * lineThickness / r;
            rx *= r;
            ry *= r;
        }

        p = pos * 4;
		
        vertices[p + 0] = new Vector3(x0 + rx, y0 + ry, zValue);
        vertices[p + 1] = new Vector3(x0 - rx, y0 - ry, zValue);
        vertices[p + 2] = new Vector3(x1 + rx, y1 + ry, zValue);
        vertices[p + 3] = new Vector3(x1 - rx, y1 - ry, zValue);           
    }

    /// <summary>
    /// Update replaces this on its next call with the slider value.
    /// </summary>
    public void setValue(float _speed)
    {
        curveSpeed = _speed;
    }
    #endregion
	
    #region P31 Methods
    /// <summary>
    /// Static, so it restarts the fade for every instance; elapsed time counts from this call, even
    /// before the next Update.
    /// </summary>
    public static void FadeToColor(Color32 fadeToColor, float duration)
    {
        oscFadeToColor = fadeToColor;
        oscFadeToColorDuration = duration;
        oscFadeToColorStartTime = Time.time;
        oscFadeToColorStarted = true;
    }
    #endregion
    
    #region Debug
    private void HideWarnings()
    {
        Debug.Log(gCurveCylces4 + "" + gCurve4);
    }
    #endregion
}
