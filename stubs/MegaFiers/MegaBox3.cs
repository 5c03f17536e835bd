// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): a bounding box, as MegaModContext holds it.
using UnityEngine;

public class MegaBox3 {
	public Vector3 min, max;
}
