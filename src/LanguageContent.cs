/// <summary>
/// A block of paragraphs of a term.
/// </summary>
public class LanguageContent {
	public LanguageParagraph[] paragraphs = new LanguageParagraph[0];
}
