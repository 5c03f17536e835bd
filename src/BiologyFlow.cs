/// <summary>
/// Curve indices of OscilloscopeFlow.setNewCurve.
/// </summary>
public class BiologyFlow {
	public const int NORMAL = 0;
}
