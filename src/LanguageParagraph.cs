/// <summary>
/// One paragraph of a term: its text, kind and, for links and pictures, the url.
/// </summary>
public class LanguageParagraph {
	public string text = string.Empty;
	public ParagraphType type = ParagraphType.TEXT;
	public string url = string.Empty;
	// Set for paragraphs that the XML editor should offer for editing.
	public bool needsEditing;
}
