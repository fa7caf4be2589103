/*
 * Sets this object's Text to the word stored under Id in the active language, and repeats on each
 * language change. When the language Id is 1, it applies ArabicFixer with this item's tashkeel and
 * hinduNumbers flags.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguageItem : MonoBehaviour {
	public string Id;
	public bool tashkeel = true;
	public bool hinduNumbers = true;
	// Use this for initialization
	void Start () {
		UpdateText ();
		LanguageManager.Instance.LanguageChanged += UpdateText;
	}

	void UpdateText(){
		// A missing Id key throws KeyNotFoundException.
		gameObject.GetComponent<Text> ().text = LanguageManager.Instance.ActiveLanguage.Words [Id];

		if (LanguageManager.Instance != null && LanguageManager.Instance.ActiveLanguage.Id == 1) {
			gameObject.GetComponent<Text> ().text = ArabicFixer.Fix (LanguageManager.Instance.ActiveLanguage.Words [Id],tashkeel,hinduNumbers);
		}
	}

	void OnDestroy(){
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
