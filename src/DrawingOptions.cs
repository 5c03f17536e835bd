/// <summary>
/// The chosen tool's stroke: size is the dot radius in pixels; isBrush is false for the eraser.
/// </summary>
public class DrawingOptions {

	public static float size = 1.3f;
	public static bool isBrush = true;
}
