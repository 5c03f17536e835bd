// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): deforms its object's own mesh;
// while enabled it applies the object's MegaStretch.
using UnityEngine;

public class MegaModifyObject : MegaModifiers {

	Vector3[] baseVertices;

	public void LateUpdate (){
		MegaStretch stretch = GetComponent<MegaStretch>();
		MeshFilter mf = GetComponent<MeshFilter>();
		if (stretch == null || mf == null) return;
		if (baseVertices == null) baseVertices = mf.mesh.vertices;
		// Stretches along y and keeps the volume: amount 1 doubles the height, -1 halves it.
		float sy = Mathf.Pow(2f, stretch.amount), sxz = 1f / Mathf.Sqrt(sy);
		Vector3[] v = new Vector3[baseVertices.Length];
		for (int i = 0; i < v.Length; i++) v[i] = new Vector3(baseVertices[i].x * sxz, baseVertices[i].y * sy, baseVertices[i].z * sxz);
		mf.mesh.vertices = v;
	}
}
