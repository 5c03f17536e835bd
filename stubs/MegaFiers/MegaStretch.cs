// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): the stretch modifier; amount is
// the relative stretch along y (negative squashes), applied by the object's MegaModifyObject.
using UnityEngine;

public class MegaStretch : MonoBehaviour {
	public float amount;
}
