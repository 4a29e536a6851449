/*
 * Builds acts from XML. ParseXml, inherited from Parser, supplies the matching nodes, and ReadXml
 * turns each one into an Act whose days come from its daydata children. Each answer text is chosen
 * by the current Localizator language, with EN as the fallback.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Globalization;
using LocalizeSpace;

public class ActParser:Parser {

	private int _actId;
	private float _dayId;
	private string _answer;
	private string lang;
	public ActParser() {}

	public List<Act> Init(string _path, string _tagName) {
		return ReadXml (ParseXml (_path, _tagName));
	}
	private List<Act> ReadXml(XmlNodeList _list) {

		List<Act> _acts = new List<Act> ();
		lang = Localizator.Instance.CurrentLanguage;
		foreach (XmlNode node in _list) {
			// actId must be an integer string, or int.Parse throws.
			_actId = int.Parse (node.Attributes.GetNamedItem ("actId").Value);
			List <Day> _days = new List<Day> ();
			foreach (XmlNode data in node.ChildNodes) {

				if (data.Name == "daydata") {

					_dayId = float.Parse (data.Attributes.GetNamedItem ("day").Value, CultureInfo.InvariantCulture);

					foreach(XmlNode child in data.ChildNodes) {
						// A lone child is taken as is, with no id check. Otherwise each child is
						// matched on its id attribute, and the first in the current language wins.
						if (data.ChildNodes.Count == 1) {
							_answer = child.InnerText;
						} else {
							if (child.Attributes.GetNamedItem ("id").Value == lang) {
								_answer = child.InnerText;
								break;
							} else {
								for (int i = 0;i<data.ChildNodes.Count;i++) {		
								if (data.ChildNodes [i].Attributes.GetNamedItem ("id").Value == "EN") {								
										_answer = data.ChildNodes [i].InnerText;
									}
								}
							}
						}
					}

					_days.Add (new Day (_dayId, _answer));
				}
			}

			_acts.Add (new Act (_actId, _days));
		}
		return _acts;
	}
}
