/*
 * Shows the active mission's fail message through ArabicFixer, filled in Awake and again on each
 * language change.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class FailHud : MonoBehaviour {
	public Text FailMessage;
	public Text FailReasonText;
	private LevelsManager LevelsMngr;

	void Awake(){
		LevelsMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<LevelsManager> ();
		// Running in Awake needs the MainScripts-tagged object and LanguageManager.Instance to
		// exist already.
		LanguageManager.Instance.LanguageChanged += UpdateText;
		UpdateText ();
	}

	private void UpdateText(){
		FailMessage.text = ArabicFixer.Fix (LevelsMngr.ActiveMission.FailMessage,true,true);
	}

	void OnDestroy(){
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
