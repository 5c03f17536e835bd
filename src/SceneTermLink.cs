using UnityEngine;

/// <summary>
/// One cell of the scene grid: a scene and the key of its title term. The term is looked up on
/// each read, because the grid is built before the languages are loaded.
/// </summary>
public class SceneTermLink {

	public string sceneName;
	public string termKey;

	public SceneTermLink (string sceneName, string termKey){
		this.sceneName = sceneName;
		this.termKey = termKey;
	}

	public LanguageTerm term {
		get { return Language.actualCoreLanguage.GetTerm (termKey); }
	}
}
