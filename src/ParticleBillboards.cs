/*
 * Gathers many camera-facing quads into one dynamic mesh. Awake makes a separate renderer object.
 * Start fills shared sine and cosine tables and preallocated vertex, UV and index buffers. Each
 * batch opens with StartBillboards or StartBillboardsFast, which read the main camera while the
 * count is zero. The add methods then write four corners and four UVs per quad, and LateUpdate
 * uploads them and zeroes the count. With everySecondFrame set, the parity of jk limits adds and
 * uploads to alternate frames.
 */
using System;
using UnityEngine;

[RequireComponent (typeof(MeshFilter))]
[Serializable]
public class ParticleBillboards : MonoBehaviour {
    #region Variables (Public)
    public string meshName = "Billboard Mesh";
    public int maxNumBillboards = 5000;
    public Material billboardMaterial;
    #endregion
    #region Variables (Private)
    private GameObject myGameObject;
    private Mesh myMesh;
    private Vector3[] vertices;
    private Vector2[] uvCoords;
    private int[] triangles;
    private int numBillboards;
    private Matrix4x4 matWorld;
    #endregion
    #region Constructor
    public ParticleBillboards () {}
    #endregion
    #region Engine functions and Messages

    [NonSerialized]
    public static float[] sinusTab2048;
    
    [NonSerialized]
    public static float[] cosinTab2048;

    private Vector3[] precalculatedQuads;
    public int jk;    
    private int src;
    private int dst;
    private int intAngle;
    private float sin_Ry;
    private float cos_Ry;    
    private float width;
    private float height;
    private float rotCenterX;
    private float rotCenterY;
    private float rx0;
    private float ry0;
    private float rx2;
    private float ry2;
    private Vector3 midPos;
    public bool everySecondFrame = false;

    /// <summary>
    /// Vertices are written in world coordinates, so the mesh object sits at the origin with no
    /// rotation and leaves them where they are.
    /// </summary>
    public virtual void Awake () {	     
    	myGameObject = new GameObject ();
    	myGameObject.name = meshName;
    	myGameObject.AddComponent (typeof(MeshFilter));
    	myGameObject.AddComponent (typeof(MeshRenderer));
    	myGameObject.renderer.material = billboardMaterial;	     
    	myMesh = (myGameObject.GetComponent (typeof(MeshFilter)) as MeshFilter).mesh;
    	myMesh.Clear ();
    	myGameObject.transform.position = Vector3.zero;
	    myGameObject.transform.rotation = Quaternion.identity;
        precalculatedQuads = new Vector3[64];

    }
    public virtual void Start () {
        // Sets the starting parity for everySecondFrame. A material named "Erythrozyt" starts jk
        // at 0 and any other material at 1, so two such components upload on alternate frames.
        if (billboardMaterial.name.Equals("Erythrozyt"))
            jk = 0;
        else
        jk = 1;
    	int i;
    	// Only the first instance to start fills the static tables. Entry i holds the sine or
    	// cosine of i/2048 of a turn, so entry 512 is 90 degrees.
    	if (ParticleBillboards.sinusTab2048 == null && ParticleBillboards.cosinTab2048 == null) {
    		ParticleBillboards.sinusTab2048 = new float[2048];
    		ParticleBillboards.cosinTab2048 = new float[2048];
    		float delta = 360f/2048 * Mathf.Deg2Rad;
    		for (i = 2047; i >= 0; i--) {
    			ParticleBillboards.sinusTab2048[i] = Mathf.Sin (i * delta);
    			ParticleBillboards.cosinTab2048[i] = Mathf.Cos (i * delta);
    		}
    	}
    	if (vertices == null && uvCoords == null && triangles == null) {
    		vertices = new Vector3[maxNumBillboards * 4];
    		uvCoords = new Vector2[maxNumBillboards * 4];
    		triangles = new int[maxNumBillboards * 6];    			
    		numBillboards = 0;
    		int v = 0;
    		int t = 0;
    		for (i = 0; i < maxNumBillboards; i++) {
    			// Quad n owns vertices 4n to 4n+3 and indices 6n to 6n+5. Its two triangles, (v,
    			// v+1, v+3) and (v+3, v+1, v+2), share the diagonal from corner 1 to corner 3.
    			triangles[t] = v;
    			triangles[t + 1] = v + 1;
    			triangles[t + 2] = v + 3;
    			triangles[t + 3] = v + 3;
    			triangles[t + 4] = v + 1;
    			triangles[t + 5] = v + 2;
    			v +=  4;
    			t += 6;
    		}		    
    	} 			    	
    }
    #endregion
    #region Methods
	public virtual void StartBillboards() {
		// The matrix is read only while the batch is empty, so all quads of a frame share it. For
		// an unscaled camera this transpose is its local-to-world rotation. MultiplyVector ignores
		// translation and turns offsets in the camera's x/y plane into world directions.
		if (numBillboards == 0)
			matWorld = Camera.mainCamera.transform.worldToLocalMatrix.transpose;
	}	
    #endregion
    #region Methods
	public virtual void AddBillboard(Billboard billboard, Vector2[] uVTemplates) {	
        // As with the fast adds, frames whose LateUpdate does not upload add nothing.
        if (everySecondFrame && jk % 2 != 0)
            return;
        // Angles are in table units, 2048 per turn: 2100.7 truncates to 2100 and masks to 52, and
        // -1 masks to 2047.
        intAngle = (int)billboard.angle;
        intAngle &= 2047;
		sin_Ry = ParticleBillboards.sinusTab2048[intAngle];
		cos_Ry = ParticleBillboards.cosinTab2048[intAngle];					
		// Corner offsets are taken around the rotation center. Width 2, height 2 and center (1, 1)
		// give corners from (-1, 1) to (1, -1), centred on pos.
		rx0 = -billboard.rotCenterX;
		ry0 = billboard.rotCenterY;
		rx2 = billboard.width + rx0;
		ry2 = ry0 - billboard.height;
		midPos = billboard.pos;
		dst = numBillboards << 2;
		vertices[dst] = matWorld.MultiplyVector (new Vector3 ( rx0 * cos_Ry + ry0 * sin_Ry,  ry0 * cos_Ry - rx0 * sin_Ry, 0)) + midPos;
		vertices[dst + 1] = matWorld.MultiplyVector (new Vector3 ( rx2 * cos_Ry + ry0 * sin_Ry,  ry0 * cos_Ry - rx2 * sin_Ry, 0)) + midPos;
		vertices[dst + 2] = matWorld.MultiplyVector (new Vector3 ( rx2 * cos_Ry + ry2 * sin_Ry,  ry2 * cos_Ry - rx2 * sin_Ry, 0)) + midPos;
		vertices[dst + 3] = matWorld.MultiplyVector (new Vector3 ( rx0 * cos_Ry + ry2 * sin_Ry,  ry2 * cos_Ry - rx0 * sin_Ry, 0)) + midPos;
		src = billboard.billboardIndex << 2;
		uvCoords[dst] = uVTemplates[src];
		uvCoords[dst + 1] = uVTemplates[src + 1];
		uvCoords[dst + 2] = uVTemplates[src + 2];
		uvCoords[dst + 3] = uVTemplates[src + 3];
		numBillboards++;
	}
    #endregion
    #region Methods
	public virtual void EndBillboards() {
	}
    #endregion
    #region Methods
	public virtual void StartBillboardsFast(float billboard_width, float billboard_height, float billboard_rotCenterX, float billboard_rotCenterY) {
        if (everySecondFrame && jk % 2 != 0)
            return;
		// Once per batch, sixteen rotations of one quad size are computed, 128 table units (22.5
		// degrees) apart, filling all 64 slots. Sizes passed after the first add are ignored.
		if (numBillboards == 0) {
			matWorld = Camera.mainCamera.transform.worldToLocalMatrix.transpose;
			dst = 0;
			for (intAngle = 0; intAngle < 2048; intAngle += (2048/16)) {
				sin_Ry = ParticleBillboards.sinusTab2048[intAngle];
				cos_Ry = ParticleBillboards.cosinTab2048[intAngle];		
				rx0 = -(billboard_rotCenterX);
				ry0 = billboard_rotCenterY;
				rx2 = billboard_width + rx0;
				ry2 = ry0 - (billboard_height);				
				precalculatedQuads[dst] = matWorld.MultiplyVector (new Vector3 ( rx0 * cos_Ry + ry0 * sin_Ry,  ry0 * cos_Ry - rx0 * sin_Ry, 0));
				precalculatedQuads[dst + 1] = matWorld.MultiplyVector (new Vector3 ( rx2 * cos_Ry + ry0 * sin_Ry,  ry0 * cos_Ry - rx2 * sin_Ry, 0));
				precalculatedQuads[dst + 2] = matWorld.MultiplyVector (new Vector3 ( rx2 * cos_Ry + ry2 * sin_Ry,  ry2 * cos_Ry - rx2 * sin_Ry, 0));				
				precalculatedQuads[dst + 3] = matWorld.MultiplyVector (new Vector3 ( rx0 * cos_Ry + ry2 * sin_Ry,  ry2 * cos_Ry - rx0 * sin_Ry, 0));
				dst += 4;
			}	
		}	
	}
    #endregion
    #region Methods
	public virtual void AddBillboardFast(Billboard billboard, Vector2[] uVTemplates) {
        if (everySecondFrame && jk % 2 != 0)
            return;
		// angleIdx must be 0 to 15. For example, 5 reads slots 20 to 23, a rotation of 112.5
		// degrees.
		src = billboard.angleIdx << 2;
		midPos = billboard.pos;
		dst = numBillboards << 2;
		vertices[dst] = precalculatedQuads[src] + midPos;
		vertices[dst + 1] = precalculatedQuads[src + 1] + midPos;
		vertices[dst + 2] = precalculatedQuads[src + 2] + midPos;
		vertices[dst + 3] = precalculatedQuads[src + 3]  + midPos;
		src = billboard.billboardIndex << 2;
		uvCoords[dst] = uVTemplates[src];
		uvCoords[dst + 1] = uVTemplates[src + 1];
		uvCoords[dst + 2] = uVTemplates[src + 2];
		uvCoords[dst + 3] = uVTemplates[src + 3];
		numBillboards++;
	}
    #endregion
    #region Methods
	public virtual void EndBillboardsFast() {
	}
    #endregion

	public virtual void LateUpdate () {
        jk++;		
        // When the increment makes jk even, this frame's adds have already returned early. The
        // upload is skipped, and the mesh keeps last frame's quads.
        if (everySecondFrame && jk % 2 == 0)
            return;
        // Every vertex is uploaded but only the first numBillboards*6 indices, so quads left over
        // from earlier frames stay undrawn.
        int[] t = new int[numBillboards * 6];
		Array.Copy (triangles, t, numBillboards * 6);
        myMesh.vertices = vertices;
        myMesh.uv = uvCoords;
        myMesh.triangles = t;		
		Bounds bounds = myMesh.bounds;
		// Bounds from -1e9 to 1e9 on every axis keep the renderer from being frustum-culled, since
		// quads may lie anywhere in the world.
		bounds.max = new Vector3 (1e9f, 1e9f, 1e9f);
		myMesh.bounds = bounds;
		bounds = myMesh.bounds;
		bounds.min = new Vector3 (-1e9f, -1e9f, -1e9f);		
		myMesh.bounds = bounds;
    	numBillboards = 0;				
	}

    public virtual void Main () {}
}
