using System.Collections.Generic;

/// <summary>
/// A text of the language file: a title, its contents and the text shown in a scene's info box.
/// The paragraph getters read the first content; a paragraph that does not exist reads as empty text.
/// </summary>
public class LanguageTerm {
	public string key = string.Empty;
	public string title = string.Empty;
	public List<LanguageContent> contents = new List<LanguageContent>();
	public LanguageContent sceneRelatedContent = new LanguageContent();

	private LanguageParagraph GetParagraph (int index){
		if (contents.Count == 0 || index >= contents [0].paragraphs.Length) {
			return new LanguageParagraph ();
		}
		return contents [0].paragraphs [index];
	}

	public string GetParagraphText (int index){
		return GetParagraph (index).text;
	}

	public ParagraphType GetParagraphType (int index){
		return GetParagraph (index).type;
	}

	public string GetParagraphUrl (int index){
		return GetParagraph (index).url;
	}
}
