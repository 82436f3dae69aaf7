using System.Collections.Generic;
using System.Linq;
using System.Xml;
using UnityEngine;

public static class Localization
{
    private static Dictionary<string, Dictionary<string, string>> _languages = new Dictionary<string, Dictionary<string, string>>();
    private static Dictionary<string, string> _strings;

    /// <summary>
    /// Loads the Resources XML: a language element per language, holding its strings by key.
    /// </summary>
    public static void setDictionary(string path)
    {
        var asset = Resources.Load(path) as TextAsset;
        var xml = new XmlDocument();
        xml.LoadXml(asset.text);
        _languages.Clear();
        foreach (XmlElement language in xml.DocumentElement.GetElementsByTagName("language"))
        {
            var strings = new Dictionary<string, string>();
            foreach (XmlElement text in language.GetElementsByTagName("string"))
                strings[text.GetAttribute("key")] = text.InnerText;
            _languages[language.GetAttribute("name")] = strings;
        }
    }

    /// <summary>
    /// Makes the named language current; a name the file does not hold keeps the first language.
    /// </summary>
    public static void setLanguage(string name)
    {
        _strings = _languages.TryGetValue(name, out var strings) ? strings : _languages.Values.FirstOrDefault();
    }
}
