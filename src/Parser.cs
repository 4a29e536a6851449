/*
 * Loads an XML document and returns the elements with a given tag. A file at Application.dataPath
 * plus the path is used first, and a Resources TextAsset with the same path is the fallback.
 */
using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class Parser
{
    public Parser()
    {
    }

    protected virtual XmlNodeList ParseXml(string _path, string _tagName)
    {
		XmlDocument xmldoc = new XmlDocument();
		// A null resolver stops the document from fetching external resources.
		xmldoc.XmlResolver = null;
		string filePath = getPath(_path);
		if (File.Exists(filePath)){

			xmldoc.LoadXml(File.ReadAllText(filePath));
		}else {
			TextAsset xmldata = Resources.Load<TextAsset>(_path);
			// A missing asset makes Resources.Load return null, so reading text throws here.
			xmldoc.LoadXml(xmldata.text);
		}

        return xmldoc.GetElementsByTagName(_tagName);
    }

    string getPath(string _path)
    {
        return Application.dataPath + "/" + _path;
    }

}
