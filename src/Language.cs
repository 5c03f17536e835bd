/*
 * Reads one language's terms from an XML text asset into a dictionary keyed by term key, and
 * serves them by key. LoadLanguages sets actualCoreLanguage to the start language, which
 * GUITextObject.RefreshText reads, so it must have run before a text object with an xmlID
 * refreshes. Each term element gives a title, a list of content blocks and one scene-related
 * block, each made of paragraphs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The terms of one language, read from Resources/languages/NAME.xml. LoadLanguages loads the start
/// language at once, so terms can be read right after it.
/// </summary>
public class Language {

	public static Language actualCoreLanguage;
	public static bool languagesLoaded;

	public string name;
	private Dictionary<string, LanguageTerm> terms = new Dictionary<string, LanguageTerm>();

	public static void LoadLanguages (){
		actualCoreLanguage = Load (DioramaInfo.startLanguage);
		languagesLoaded = true;
	}

	private static Language Load (string name){
		Language language = new Language ();
		language.name = name;

		TextAsset asset = Resources.Load ("languages/" + name) as TextAsset;
		XmlDocument document = new XmlDocument ();
		document.LoadXml (asset.text);

		foreach (XmlElement element in document.DocumentElement.GetElementsByTagName ("term")) {
			LanguageTerm term = new LanguageTerm ();
			term.key = element.GetAttribute ("key");
			foreach (XmlNode node in element.ChildNodes) {
				if (node.Name == "title") {
					term.title = node.InnerText.Trim ();
				} else if (node.Name == "content") {
					// Each content element adds one block, while a later sceneRelatedContent
					// element replaces an earlier one.
					term.contents.Add (ReadContent (node));
				} else if (node.Name == "sceneRelatedContent") {
					term.sceneRelatedContent = ReadContent (node);
				}
			}
			// A duplicate key keeps the last term read, since the indexer overwrites.
			language.terms [term.key] = term;
		}
		return language;
	}

	private static LanguageContent ReadContent (XmlNode node){
		List<LanguageParagraph> paragraphs = new List<LanguageParagraph>();
		foreach (XmlNode child in node.ChildNodes) {
			if (child.Name == "paragraph") {
				XmlElement element = (XmlElement)child;
				LanguageParagraph paragraph = new LanguageParagraph ();
				paragraph.text = element.InnerText.Trim ();
				paragraph.url = element.GetAttribute ("url");
				if (element.HasAttribute ("type")) {
					// The attribute must spell a ParagraphType name exactly, for example
					// type="HEADLINE", or Enum.Parse throws; without it the paragraph stays TEXT.
					paragraph.type = (ParagraphType)System.Enum.Parse (typeof(ParagraphType), element.GetAttribute ("type"));
				}
				paragraphs.Add (paragraph);
			}
		}
		LanguageContent content = new LanguageContent ();
		content.paragraphs = paragraphs.ToArray ();
		return content;
	}

	/// <summary>
	/// A missing key is logged and gives a term titled with the key, without paragraphs.
	/// </summary>
	public LanguageTerm GetTerm (string key){
		LanguageTerm term;
		if (!terms.TryGetValue (key, out term)) {
			Debugger.LogMedium ("Missing term '" + key + "' in language " + name);
			term = new LanguageTerm ();
			term.key = key;
			term.title = key;
		}
		return term;
	}
}
