/// <summary>
/// Plain record of a module's name and version, filled by CoreModules.
/// </summary>
public class CoreModuleInfo {
	public string name;
	public string version;
}
