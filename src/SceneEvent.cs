/// <summary>
/// Event whose type names either a scene restart or a scene load.
/// </summary>
public class SceneEvent : CoreEvent {

	public const string RESTART_SCENE = "restartScene";
	public const string LOAD_SCENE = "loadScene";

	public SceneEvent (string eventType) : base (eventType) {}

}
