/*
 * Fills a Dropdown with one entry per LanguageManager language, in list order. Picking an entry
 * switches the language, so an option's index is also its index in Languages.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class LanguageDropdown : MonoBehaviour {
	Dropdown dropdown ;
	public delegate void ValueChanged();
	public event ValueChanged LanguageChanged;

	// Use this for initialization
	void Start () {
		dropdown = gameObject.GetComponent<Dropdown> ();
		var optionDatas = new System.Collections.Generic.List<Dropdown.OptionData> ();
		var maxIndex = LanguageManager.Instance.Languages.Count;

		for (int index = 0; index < maxIndex; index++) {
			if (LanguageManager.Instance.Languages [index].Id == 1) {
				optionDatas.Add (new Dropdown.OptionData (ArabicFixer.Fix (LanguageManager.Instance.Languages [index].Name, true, true)));
			} else {
				optionDatas.Add (new Dropdown.OptionData (LanguageManager.Instance.Languages [index].Name));
			}
		}
		// AddOptions appends, so the Dropdown must start empty for option indexes to match
		// Languages.
		dropdown.AddOptions (optionDatas);
		// Set before the listener is added, so selecting the current language here does not call
		// ChangeLanguage.
		dropdown.value = LanguageManager.Instance.GetIndexOfLanguage ();
		dropdown.onValueChanged.AddListener(
			delegate{
				myDropdownValueChangedHandler(dropdown);
			}
		);
	}

	void myDropdownValueChangedHandler(Dropdown target){
		LanguageManager.Instance.ChangeLanguage (LanguageManager.Instance.Languages [target.value].Id);
	}
}
