// Small replacement of the MegaFiers mesh-deformer plug-in (absent here): the melt effect, only what
// TextureChanger's "SetAmount" message needs: it keeps the melt amount 0..100.
using UnityEngine;

public class MegaMelt : MonoBehaviour {
	public float amount;

	public void SetAmount (float amount){
		this.amount = amount;
	}
}
