/*
 * Loads logos for three networks. When Facebook use is on, it also adds a share entry, starts
 * Facebook, logs graph request results and begins downloading share text as XML. Choosing the
 * entry calls CreateFacebookShareDialog, which takes a title and first paragraph from the main
 * info box's current language term. It replaces either one with a non-empty value from the XML if
 * the download finished without error, then opens the share dialog. The download handle is static
 * and shared between the coroutine and that method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using Prime31;

/// <summary>
/// Fields map to XML attributes of the same names, which CreateFacebookShareDialog reads.
/// </summary>
public class FacebookData
{
	[XmlAttribute("name")]
	public string name;
	[XmlAttribute("description")]
	public string description;
	[XmlAttribute("caption")]
	public string caption;
}

public class SocialLinkControl : MonoBehaviour
{
    public static SocialLinkControl instance;
	public static string moduleName = "Social Link";
	public static string moduleVersion = "2.0";
	public static string resourcesPath = "core/modules/socialLink/";

	/// <summary>
	/// Indexed by casting SocialNetworkType to int; the three slots match its three members.
	/// </summary>
	public Texture2D[] logos;

	private static bool useFacebook = true;

	/// <summary>
	/// StartCoroutine runs LoadFacebookDataFromURL at once up to its first yield, so whenever
	/// useFacebook is true this is assigned before Awake returns.
	/// </summary>
	private static WWW facebookXmlData;
	private static Action<object> bk;

	public void Awake()
	{
        instance = this;

		logos = new Texture2D[3];
		logos[(int)SocialNetworkType.FACEBOOK] = ResourceSupplier.LoadTexture2D(resourcesPath + "graphics/FacebookImage");
		logos[(int)SocialNetworkType.TWITTER] = ResourceSupplier.LoadTexture2D(resourcesPath + "graphics/TwitterImage");
		logos[(int)SocialNetworkType.GOOGLE_PLUS] = ResourceSupplier.LoadTexture2D(resourcesPath + "graphics/GooglePlusImage");

		if (useFacebook)
		{
			// The key concatenates the enum's name, giving socialLink_FACEBOOK.
			OptionsEntry hotentry = new OptionsEntry("socialLink_" + SocialNetworkType.FACEBOOK, "share");
			hotentry.text = GetPlatformName(SocialNetworkType.FACEBOOK);
			hotentry.icon = logos[(int)SocialNetworkType.FACEBOOK];
			hotentry.callFunction = CreateFacebookShareDialog;

			FacebookCombo.init();

			FacebookManager.graphRequestCompletedEvent += (result) => {
				Utils.logObject( result );
			};

			// A random query value from 0 to 99999 makes the URL vary between runs, so a cache is
			// unlikely to return an old copy.
			StartCoroutine(LoadFacebookDataFromURL("http://intranet.studio.example/data/facebook_data.xml?r=" + UnityEngine.Random.Range(0, 100000)));
		}
	}

	private static string GetPlatformName(SocialNetworkType networkType)
	{
		// Any value outside the three cases returns _missing_.
		string returnString = "_missing_";

		switch (networkType)
		{
			case (SocialNetworkType.FACEBOOK):
				returnString = "Facebook";
			break;
			case (SocialNetworkType.TWITTER):
				returnString = "Twitter";
			break;
			case (SocialNetworkType.GOOGLE_PLUS):
				returnString = "Google+";
			break;
		}

		return returnString;
	}

	private static Texture2D GetLogo(SocialNetworkType networkType)
	{
		// Null when no instance exists or the instance has been destroyed.
		if (instance)
		{
			return instance.logos[(int)networkType];
		}
		return null;
	}

	private static void CreateFacebookShareDialog(object obj)
	{
		string data = string.Empty;

		string name = GetInfoBoxTitle();
		string description = GetInfoBoxFirstParagraph();

		// This runs when the user chooses share; a download started in Awake that has not finished
		// yet leaves the defaults.
		if (facebookXmlData.isDone && facebookXmlData.error == null)
		{
			data = facebookXmlData.text;
		}
		else
		{
			data = null;
		}

		if (data != null)
		{
			// A failed or mistyped deserialization falls back to an empty FacebookData, so both
			// overrides below are skipped.
			FacebookData facebookData = XMLSupplier.DeserializeObject(data, typeof(FacebookData)) as FacebookData ?? new FacebookData();

			// create it with xml data

			if (!String.IsNullOrEmpty(facebookData.name))
			{
				name = facebookData.name;
			}

			if (!String.IsNullOrEmpty(facebookData.description))
			{
				description = facebookData.description;
			}
		}

		// Applies when neither the first paragraph nor the XML gave a description.
		if (description.Equals(String.Empty))
		{
			description = "BodyXQ is the world's first interactive education program that enables you to travel inside the organs of the body and explore their functions.";
		}

		print(name);
		print(description);

		Dictionary<string,object> shareParams = new Dictionary<string,object>(){
									{"link", "http://www.anatomy-app.example"},
									{"name", name},
									{"picture", "http://intranet.studio.example/data/pics/facebook_heart.png"},
									{"caption", " "},
									{"description", description} 
		};
	
		FacebookCombo.showFacebookShareDialog(shareParams);
	}

	private static void CreateFacebookData()
	{
		FacebookData myData = new FacebookData();
		myData.name = "Title";
		myData.description = "Description";
		myData.caption = "Caption";

		string xml = XMLSupplier.SerializeObject(myData);
	}

	private static string GetInfoBoxTitle()
	{
		string title = string.Empty;
		LanguageTerm term = MainInfoBox.instance.languageTerm;

		// Returns an empty string rather than null when the term has no title.
		if (term.title != null)
		{
			title = term.title;
		}

		return title;
	}

	private static string GetInfoBoxFirstParagraph()
	{
		LanguageTerm term = MainInfoBox.instance.languageTerm;

		string firstText = string.Empty;
		// Takes only the first paragraph's text; with null or zero paragraphs the result is empty.
		if (term.sceneRelatedContent.paragraphs != null && term.sceneRelatedContent.paragraphs.Length > 0)
		{
			firstText = term.sceneRelatedContent.paragraphs[0].text;
		}

		return firstText;
	}

	private static string GetInfoBoxContent()
	{
		LanguageTerm term = MainInfoBox.instance.languageTerm;

		string content = string.Empty;
		if (term.sceneRelatedContent.paragraphs != null)
		{
			// Each rendered paragraph begins with a newline, so the result starts with one, and
			// event paragraphs add nothing. Example: a headline Heart followed by a list element
			// Valves gives \nHeart\n- Valves.
			for (int i = 0; i < term.sceneRelatedContent.paragraphs.Length; i++)
			{
				switch (term.GetParagraphType(i))
				{
					case ParagraphType.TEXT:
					case ParagraphType.HEADLINE:
						
						content += "\n" + term.GetParagraphText(i);
						break;
				
					
					case ParagraphType.LIST_ELEMENT:
						content += "\n- " + term.GetParagraphText(i);
						break;
				
					case ParagraphType.PICTURE:
						content += "\n- (pic) " + term.GetParagraphText(i);
						break;
				
					case ParagraphType.WEB_LINK:
						content += "\n   " + term.GetParagraphUrl(i) + " (" + term.GetParagraphText(i) + ")";
						break;
					
				}
			}
		}

		return content;
	}

	private static IEnumerator LoadFacebookDataFromURL(string url)
	{
		facebookXmlData = new WWW(url);
		// Yielding the WWW suspends the coroutine until the download completes or fails.
		yield return facebookXmlData;
	}
}
