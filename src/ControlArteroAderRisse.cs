/*
 * Each frame turns Provider.cholesterin into a stage and cross-fades the alpha of materials 1 and
 * 2: both are hidden at stage 0, the first fades in at stage 1, then it hands over to the second.
 */
using UnityEngine;

public class ControlArteroAderRisse : MonoBehaviour {

	public float floatState;
	public float diff;
	public int state;
	Material mat1, mat2;
	// Use this for initialization
	public void Start () {
		mat1 = renderer.materials[1];
		mat2 = renderer.materials[2];

		mat1.color= new Color(mat1.color.r, mat1.color.g, mat1.color.b,0);
		mat2.color= new Color(mat2.color.r, mat2.color.g, mat2.color.b,0);


	}
	
	// Update is called once per frame
	public void Update () {
		floatState = Provider.cholesterin/100*6+0.3f;
		state = Mathf.RoundToInt(floatState);


		if (state == 0) {
			mat1.color= new Color(mat1.color.r, mat1.color.g, mat1.color.b,0);
			mat2.color= new Color(mat2.color.r, mat2.color.g, mat2.color.b,0);
		}

		if (state == 1) {
			diff = floatState + 0.5f - state;

			if (floatState >= 2.5f)  diff = 1; 
			mat1.color= new Color(mat1.color.r, mat1.color.g, mat1.color.b, diff);
		}

		if (state >= 2) {
			// E.g. floatState 2.1 gives state 2 and diff 0.6, so the first material's alpha is 0.4
			// and the second's is 0.6; from floatState 2.5 on, the second is opaque.
			diff = Mathf.Clamp(floatState + 0.5f - state, 0, 1);
			if (floatState >= 2.5f)  diff = 1; 

			mat1.color= new Color(mat1.color.r, mat1.color.g, mat1.color.b,1-diff);
			mat2.color= new Color(mat2.color.r, mat2.color.g, mat2.color.b,diff);
		}


	}
}
