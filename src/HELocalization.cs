using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The English texts of Resources "Localization", one "key=text" a line.
/// </summary>
public class HELocalization : ElneDor<HELocalization> {
	private Dictionary<string, string> m_Texts = new Dictionary<string, string> ();

	void Awake () {
		foreach (string line in Resources.Load<TextAsset> ("Localization").text.Split ('\n')) {
			int split = line.IndexOf ('=');
			if (split > 0) {
				m_Texts [line.Substring (0, split)] = line.Substring (split + 1).TrimEnd ('\r');
			}
		}
	}

	/// <summary>
	/// The key's text, or the key itself when it has none; {replaceStrKey} becomes newStr.
	/// </summary>
	public string Translate (string key, string replaceStrKey = null, string newStr = null) {
		string text;
		if (!m_Texts.TryGetValue (key, out text)) {
			text = key;
		}
		if (!string.IsNullOrEmpty (replaceStrKey)) {
			text = text.Replace ("{" + replaceStrKey + "}", newStr);
		}
		return text;
	}
}
