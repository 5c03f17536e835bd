using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Converts objects to and from XML text with the XmlSerializer.
/// </summary>
public class XMLSupplier {

	public static object DeserializeObject (string xml, System.Type type){
		using (StringReader reader = new StringReader (xml)) {
			return new XmlSerializer (type).Deserialize (reader);
		}
	}

	public static string SerializeObject (object obj){
		using (StringWriter writer = new StringWriter ()) {
			new XmlSerializer (obj.GetType ()).Serialize (writer, obj);
			return writer.ToString ();
		}
	}
}
