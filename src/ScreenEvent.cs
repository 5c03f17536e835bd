/// <summary>
/// Event for a resolution change, carrying the new screen width and height in its fields.
/// </summary>
public class ScreenEvent : CoreEvent {

	public const string RESOLUTION_CHANGE = "resolutionChange";

	public int screenWidth = 0;
	public int screenHeight = 0;

	public ScreenEvent (string eventType, int screenWidth, int screenHeight) : base (eventType) {
		this.screenWidth = screenWidth;
		this.screenHeight = screenHeight;
	}
	
}
