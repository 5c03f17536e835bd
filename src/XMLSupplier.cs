using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Converts objects to and from XML text with the XmlSerializer.
/// </summary>
public class XMLSupplier {

	/// <summary>
	/// Null when the text is no XML of that type.
	/// </summary>
	public static object DeserializeObject (string xml, System.Type type){
		using (StringReader reader = new StringReader (xml)) {
			try {
				return new XmlSerializer (type).Deserialize (reader);
			} catch (System.InvalidOperationException) {
				return null;
			}
		}
	}

	public static string SerializeObject (object obj){
		using (StringWriter writer = new StringWriter ()) {
			new XmlSerializer (obj.GetType ()).Serialize (writer, obj);
			return writer.ToString ();
		}
	}
}
