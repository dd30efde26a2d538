// Stand-in for the Localizatron localisation plug-in: the texts of Resources/Localization/<language>.txt
// (key=value lines; English when the language has no file), with {name} replaced by a value.
using System.Collections.Generic;
using UnityEngine;

public class Localizatron : MonoBehaviour
{
    private Dictionary<string, string> m_Texts;

    public string Translate(string key)
    {
        if (m_Texts == null)
        {
            m_Texts = new Dictionary<string, string>();
            TextAsset file = Resources.Load<TextAsset>("Localization/" + Application.systemLanguage)
                ?? Resources.Load<TextAsset>("Localization/English");
            foreach (string line in file.text.Split('\n'))
            {
                int at = line.IndexOf('=');
                if (at > 0)
                {
                    m_Texts[line.Substring(0, at)] = line.Substring(at + 1).TrimEnd('\r');
                }
            }
        }
        string text;
        return m_Texts.TryGetValue(key, out text) ? text : key;
    }

    public string Translate(string key, string name, string value)
    {
        return Translate(key).Replace("{" + name + "}", value);
    }
}
