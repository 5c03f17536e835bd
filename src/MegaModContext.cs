/*
 * Bundles a bounding box, an offset, a modifiers object and a game object into one struct value.
 */
using UnityEngine;

public struct MegaModContext
{
    public MegaBox3 bbox;
    public Vector3 Offset;
    public MegaModifiers mod;
    public GameObject go;
}
