/*
 * Loads the language list from the Languages JSON resource in Awake and picks the saved language.
 * ChangeLanguage switches the language, saves its id and raises LanguageChanged; LevelsManager
 * subscribes to that event in its Start, which runs after Awake has set Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

public class LanguageManager : MonoBehaviour {
	public static LanguageManager Instance;

	public delegate void LanguageDelegate ();
	public event LanguageDelegate LanguageChanged;

	public List<Language> Languages;
	public Language ActiveLanguage;

	void Awake () {
		Instance = this;
		Languages = JsonConvert.DeserializeObject<List<Language>> (Resources.Load<TextAsset> ("Languages").text);
		var id = PlayerPrefs.GetInt ("LanguageId", Languages [0].Id);
		// If the saved id matches no language in the list, the first language is used.
		ActiveLanguage = Languages.Find (language => language.Id == id) ?? Languages [0];
	}

	public int GetIndexOfLanguage () {
		return Languages.IndexOf (ActiveLanguage);
	}

	public void ChangeLanguage (int id) {
		ActiveLanguage = Languages.Find (language => language.Id == id);
		PlayerPrefs.SetInt ("LanguageId", id);
		if (LanguageChanged != null)
			LanguageChanged ();
	}
}
