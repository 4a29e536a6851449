/*
 * Gives the words of the interface in the current language from the Localization XML in Resources,
 * read through Parser as ActParser reads the acts; a word that the language lacks is taken in EN.
 */
using System.Xml;

namespace LocalizeSpace {

	public class Localizator : Parser {

		public static readonly Localizator Instance = new Localizator();
		public string CurrentLanguage { get; set; } = "EN";

		public string GetWord (string key) {
			string word = key;
			foreach (XmlNode node in ParseXml("Localization", "word")) {
				if (node.Attributes.GetNamedItem("key").Value != key)
					continue;
				foreach (XmlNode child in node.ChildNodes) {
					string id = child.Attributes.GetNamedItem("id").Value;
					if (id == CurrentLanguage)
						return child.InnerText;
					if (id == "EN")
						word = child.InnerText;
				}
			}
			return word;
		}
	}
}
