/*
 * Four mesh shape kinds, Fill, Tube, Line and Lathe, valued 0 to 3.
 */
using UnityEngine;

public enum MeshShapeType
{
    Fill,
    Tube,
    Line,
    Lathe
}
