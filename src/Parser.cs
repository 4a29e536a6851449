using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class Parser
{
    public Parser()
    {
    }

    protected virtual XmlNodeList ParseXml(string _paths, string _tagName)
    {
		XmlDocument xmldoc = new XmlDocument();
		xmldoc.XmlResolver = null;
		string filePath = getPath(_paths);
		if (File.Exists(filePath)){

			xmldoc.LoadXml(File.ReadAllText(filePath));
		}else {
			TextAsset xmldata = Resources.Load<TextAsset>(_paths);
			xmldoc.LoadXml(xmldata.text);
		}

        return xmldoc.GetElementsByTagName(_tagName);
    }

    string getPath(string _paths)
    {
        return Application.dataPath + "/" + _paths;
    }

}
