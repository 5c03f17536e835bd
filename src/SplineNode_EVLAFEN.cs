/*
 * Spline node record with a position, a length and precomputed reciprocals.
 */
using System;
using UnityEngine;

[Serializable]
public class SplineNode_EVLAFEN
{
	public Vector3 position;

	public float length;

	public float oneOverMagnitude;

	public float oneOverSqrMagitude;

	public SplineNode_EVLAFEN()
	{
	}
}
