/*
 * Builds the same batched quad mesh as ParticleBillboards from Billboard2 items, with three
 * differences. The camera comes from a public field and falls back to the main camera. The mesh
 * object takes this object's layer. There is no alternate-frame mode, so every LateUpdate uploads.
 * Its sine and cosine tables are statics of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class Billboard2 {
	
	public Vector3 pos;
	/// <summary>
	/// The angle is in table units, 2048 per full turn, and is read by AddBillboard.
	/// AddBillboardFast reads angleIdx (0 to 15) instead.
	/// </summary>
	public float angle;
	public int angleIdx;
	/// <summary>
	/// Selects four consecutive entries of the UV template array: index 3 uses entries 12 to 15.
	/// </summary>
	public int billboardIndex;
	public float width;
	public float height;
	/// <summary>
	/// Width, height and the rotation center are read only by AddBillboard. The fast path takes one
	/// size for the whole batch from StartBillboardsFast.
	/// </summary>
	public float rotCenterX;
	public float rotCenterY;

}

[RequireComponent (typeof(MeshFilter))]
[Serializable]
public class ParticleBillboards2 : MonoBehaviour {
    #region Variables (Public)		
    public Camera myCamera;	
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
    public ParticleBillboards2 () {}
    #endregion
    #region Engine functions and Messages
	
    [NonSerialized]
    public static float[] sinusTab2048;
    
    [NonSerialized]
    public static float[] cosinTab2048;

    private Vector3[] precalculatedQuads;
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

    public virtual void Awake () {	     
    	myGameObject = new GameObject ();
    	myGameObject.name = "Billboard Mesh";
    	myGameObject.AddComponent (typeof(MeshFilter));
    	myGameObject.AddComponent (typeof(MeshRenderer));
    	// Uses the same layer as the owner, so camera culling masks treat the mesh like this
    	// object.
    	myGameObject.layer = gameObject.layer;
    	myGameObject.renderer.material = billboardMaterial;	     
    	myMesh = (myGameObject.GetComponent (typeof(MeshFilter)) as MeshFilter).mesh;
    	myMesh.Clear ();
    	// Vertex positions already include world positions, so the mesh object stays at the
    	// origin, unrotated.
    	myGameObject.transform.position = Vector3.zero;
	    myGameObject.transform.rotation = Quaternion.identity;
        precalculatedQuads = new Vector3[64];
    }
    public virtual void Start () {
    	int i;
    	if (myCamera == null)
            myCamera = Camera.mainCamera;
    	// The material is applied again here, so one assigned after Awake still reaches the
    	// renderer.
    	myGameObject.renderer.material = billboardMaterial;
    	if (ParticleBillboards2.sinusTab2048 == null && ParticleBillboards2.cosinTab2048 == null) {
    		ParticleBillboards2.sinusTab2048 = new float[2048];
    		ParticleBillboards2.cosinTab2048 = new float[2048];
    		float delta = 360f/2048 * Mathf.Deg2Rad;
    		for (i = 2047; i >= 0; i--) {
    			ParticleBillboards2.sinusTab2048[i] = Mathf.Sin (i * delta);
    			ParticleBillboards2.cosinTab2048[i] = Mathf.Cos (i * delta);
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
    			// Quad n owns vertices 4n to 4n+3. The add methods write its corners as top-left,
    			// top-right, bottom-right, bottom-left before rotation.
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
    #region Methods (internal)
	public virtual void StartBillboards() {
		// The matrix is read only when nothing has been added, so a batch uses one camera
		// rotation. For an unscaled camera, MultiplyVector with this transpose turns camera-plane
		// offsets into world directions.
		if (numBillboards == 0)
			matWorld = myCamera.transform.worldToLocalMatrix.transpose;
	}	
    #endregion
    #region Methods (internal)
	public virtual void AddBillboard(Billboard2 billboard, Vector2[] uVTemplates) {	
		intAngle = (int) billboard.angle;
		// Wraps any integer angle into the table: 4096 becomes 0 and -128 becomes 1920.
		intAngle &= 2047;
		sin_Ry = ParticleBillboards2.sinusTab2048[intAngle];
		cos_Ry = ParticleBillboards2.cosinTab2048[intAngle];					
		// Width 4, height 2 and center (0, 2) give x from 0 to 4 and y from 2 to 0, so pos is the
		// bottom-left corner and the quad turns about it.
		rx0 = -billboard.rotCenterX;
		ry0 = billboard.rotCenterY;
		rx2 = billboard.width + rx0;
		ry2 = ry0 - billboard.height;
		midPos = billboard.pos;
		// Quad n fills slots 4n to 4n+3, so no more than maxNumBillboards adds fit between
		// uploads.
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
    #region Methods (internal)
	public virtual void EndBillboards() {
	}
    #endregion
    #region Methods (internal)
	public virtual void StartBillboardsFast(float billboard_width, float billboard_height, float billboard_rotCenterX, float billboard_rotCenterY) {
		// Runs only on an empty batch. It precomputes 16 rotations of the given size, 128 table
		// units (22.5 degrees) apart, 64 offsets in all.
		if (numBillboards == 0) {
			matWorld = myCamera.transform.worldToLocalMatrix.transpose;
			dst = 0;
			for (intAngle = 0; intAngle < 2048; intAngle += (2048/16)) {
				sin_Ry = ParticleBillboards2.sinusTab2048[intAngle];
				cos_Ry = ParticleBillboards2.cosinTab2048[intAngle];		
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
    #region Methods (internal)
	public virtual void AddBillboardFast(Billboard2 billboard, Vector2[] uVTemplates) {
		// angleIdx 0 to 15 picks a precomputed rotation. For example, 3 reads offsets 12 to 15, at
		// 67.5 degrees.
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
    #region Methods (internal)
	public virtual void EndBillboardsFast() {
	}
    #endregion
	public virtual void LateUpdate () {
        // Only numBillboards*6 indices are passed, so vertices left in the full buffers from
        // busier frames are not drawn.
        int[] t = new int[numBillboards * 6];
		Array.Copy (triangles, t, numBillboards * 6);
        myMesh.vertices = vertices;
        myMesh.uv = uvCoords;
        myMesh.triangles = t;		
		// Bounds of -1e9 to 1e9 per axis stop the renderer being culled wherever the world-space
		// quads lie.
		Bounds bounds = myMesh.bounds;
		bounds.max = new Vector3 (1e9f, 1e9f, 1e9f);
		myMesh.bounds = bounds;
		bounds = myMesh.bounds;
		bounds.min = new Vector3 (-1e9f, -1e9f, -1e9f);		
		myMesh.bounds = bounds;
    	numBillboards = 0;						
	}
    public virtual void Main () {}
}
