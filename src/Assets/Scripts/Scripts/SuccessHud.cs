/*
 * Shows the success message and the active mission's coin reward, plus a headshot bonus set later
 * through UpdateHeadshot. GetTotalReward returns the two added together.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class SuccessHud : MonoBehaviour {
	public Text SuccessMessage;
	public Text RewardText;
	public Text HeadShotRewardText;
	public Text TotalRewardText;
	private LevelsManager LevelsMngr;
	private int reward;
	private int headshot;

	void Awake(){
		Debug.Log ("awaked");
		LevelsMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<LevelsManager> ();
		LanguageManager.Instance.LanguageChanged += UpdateText;
		UpdateText ();
		// Chosen once here: a replay pays ReplayReward.Coin, a first clear FirstReward.Coin. With
		// 200 and 50, the first win shows 200.
		reward = LevelsMngr.ActiveMission.Completed ? LevelsMngr.ActiveMission.ReplayReward.Coin : LevelsMngr.ActiveMission.FirstReward.Coin;
		RewardText.text = reward.ToString();
		HeadShotRewardText.text = "0";
		TotalRewardText.text = reward.ToString ();
	}

	private void UpdateText(){
		SuccessMessage.text = ArabicFixer.Fix (LevelsMngr.ActiveMission.SuccessMessage,true,true);
	}

	public int GetTotalReward(){
		return (reward + headshot);
	}

	public void UpdateHeadshot(int point){
		// Replaces rather than adds: calling with 30 then 40 leaves a total of reward plus 40.
		headshot = point;
		HeadShotRewardText.text = point.ToString ();
		TotalRewardText.text = (reward + point).ToString ();
	}

	void OnDestroy(){
		LanguageManager.Instance.LanguageChanged -= UpdateText;
	}
}
