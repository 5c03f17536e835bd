/// <summary>
/// Event for layout changes; UPDATE_SIZES names the size-update event.
/// </summary>
public class LayoutEvent : CoreEvent {

	public const string UPDATE_SIZES = "updateSizes";

	public LayoutEvent (string eventType) : base (eventType) {}

}
