// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): the base of an object's modifier
// stack, named by MegaModContext.
using UnityEngine;

public class MegaModifiers : MonoBehaviour {
}
