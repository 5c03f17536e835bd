/*
 * Holds four coefficient arrays each for x and y, plus a point count.
 */
using UnityEngine;

public struct cAkima
{
    public float[] xD;
    public float[] xC;
    public float[] xB;
    public float[] xA;
    public float[] yD;
    public float[] yC;
    public float[] yB;
    public float[] yA;
    public int _numPoints;
}
