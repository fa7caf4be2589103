/*
 * Fills the pre-mission panel with the active mission's name, goal and description, shaped by
 * ArabicFixer. It refreshes them whenever LanguageManager reports a language change.
 */
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

public class BeforeGameInfoHud : MonoBehaviour {
	public Text SumText;
	public Text DescriptionText;
	public Text MainHeader;

	private LevelsManager LevelsMngr;

	void Start(){
		LevelsMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<LevelsManager> ();
		LanguageManager.Instance.LanguageChanged += UpdateText;
		UpdateText ();
	}

	private void UpdateText(){
		SumText.text = ArabicFixer.Fix (LevelsMngr.ActiveMission.Goal, true, true);
		DescriptionText.text = ArabicFixer.Fix (LevelsMngr.ActiveMission.Description,true,true);
		MainHeader.text = ArabicFixer.Fix(LevelsMngr.ActiveMission.Name,true,true);
	}

	void OnDestroy(){
		// Unsubscribing keeps LanguageManager from calling UpdateText after this component is
		// destroyed.
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
