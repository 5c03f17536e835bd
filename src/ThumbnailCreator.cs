using UnityEngine;

/// <summary>
/// Added to every grid scene. Nothing asks it for a thumbnail in this program, so it does no work.
/// </summary>
public class ThumbnailCreator : MonoBehaviour {
}
