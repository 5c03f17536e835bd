using System;
using UnityEngine;

/// <summary>
/// One camera-facing quad for ParticleBillboards: angle in table steps (2048 per turn), angleIdx
/// 0..15 for the fast path, billboardIndex picks the UV template.
/// </summary>
[Serializable]
public class Billboard {

    public Vector3 pos;
    public float angle;
    public int angleIdx;
    public int billboardIndex;
    public float width;
    public float height;
    public float rotCenterX;
    public float rotCenterY;

}
