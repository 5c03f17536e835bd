using UnityEngine;

/// <summary>
/// Base of the GUI elements that show a language term: the term comes from xmlID (an empty id means
/// no lookup), and the element registers itself as a text object and as a GUI object with its bounds
/// and depth. Awake may run more than once.
/// </summary>
public class GUITextObject : MonoBehaviour, IGUIObject, ITextObject {

	public string xmlID = string.Empty;
	public Rect bounds;
	public int depth;

	public LanguageTerm languageTerm { get; set; }

	public virtual void Awake (){
		RefreshText ();
		TextObject.Register (this);
		GUIObject.Register (this);
	}

	public virtual void Start (){
		UpdateBounds ();
	}

	public virtual void UpdateBounds (){
	}

	public Rect GetBounds (){
		return bounds;
	}

	public int GetDepth (){
		return depth;
	}

	public void RefreshText (){
		if (!string.IsNullOrEmpty (xmlID)) {
			languageTerm = Language.actualCoreLanguage.GetTerm (xmlID);
		}
	}
}
