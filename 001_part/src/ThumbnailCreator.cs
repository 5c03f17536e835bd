using UnityEngine;

/// <summary>
/// Added to every grid scene; holds the format scene thumbnails are saved in. Nothing asks it for a
/// thumbnail in this program, so it does no work.
/// </summary>
public class ThumbnailCreator : MonoBehaviour {

	public IMGFormat format = IMGFormat.Jpg;
}
