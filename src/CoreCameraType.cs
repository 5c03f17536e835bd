/// <summary>
/// Three camera modes: around a center, limited or free, or free with no center.
/// </summary>
public enum CoreCameraType
{
	AROUND_CENTER_LIMITED,
	AROUND_CENTER_FREE,
	NO_CENTER_FREE,
}
