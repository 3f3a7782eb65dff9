using UnityEngine.UI;

/// <summary>
/// Sets the UI Text on this object from a localization key when the component starts.
/// </summary>
public class HELocalizationText : UnityEngine.MonoBehaviour {

	[UnityEngine.SerializeField]
	private string m_LocalizationKey = string.Empty;

	private Text m_Text;

	// Use this for initialization
	void Start () {
		// A Text is required on the same object; without it a warning is logged and the text is
		// never set.
		m_Text = GetComponent<Text> ();

		SetLocalizatronKey (m_LocalizationKey);
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// 
	/// --sample
	/// FlashText.SetLocalizatronKey("CSKEY", "TIMES", "3");
	/// 
	/// --localization string
	/// I'm {player}, you just prees me {TIMES} time(s).
	/// 
	/// --after translate
	/// I'm 3, you just press me 3 times
	/// 
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="replaceStrKey">Replace string key.</param>
	/// <param name="newStr">New string.</param>
	public void SetLocalizatronKey(string key, string replaceStrKey = null, string newStr = null)
	{
		if (m_Text == null) {
			UnityEngine.Debug.LogWarning ("Miss Component for Text!!");
			return;
		}

		// An empty key keeps both the current key and the current text.
		if (key.Length <= 0) {
			return;
		}

		m_LocalizationKey = key;
		m_Text.text = ElneDor<HELocalization>.Instance.Translate (m_LocalizationKey, replaceStrKey, newStr);
	}

	/// <summary>
	/// Re-translates the stored key and fills one placeholder. For example, TIMES with "3" turns
	/// "{TIMES} time(s)" into "3 time(s)". A null newStr removes the placeholder.
	/// </summary>
	public void ReplaceKeyInString(string replaceStrKey, string newStr = null)
	{
		string localizatedStr = ElneDor<HELocalization>.Instance.Translate (m_LocalizationKey, null, null);

		if (replaceStrKey != null && replaceStrKey.Length > 0) {
			if (newStr == null) {
				newStr = string.Empty;
			}
			localizatedStr = localizatedStr.Replace("{"+ replaceStrKey +"}", newStr);
		}
		m_Text.text = localizatedStr;
	}

}
