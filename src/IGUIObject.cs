/*
 * A GUI element updates and reports its screen rectangle and gives an integer depth.
 */
using UnityEngine;

public interface IGUIObject
{
    void UpdateBounds();
    Rect GetBounds();
    int GetDepth();
}
