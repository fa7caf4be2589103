/*
 * Counts down EnergyManager.RemainingTime once per real-time second. It shows the value as minutes
 * and seconds, or blank at zero or below.
 */
using UnityEngine;
using UnityEngine.UI;
using ArabicSupport;

public class EnergyTimerController : MonoBehaviour {

	int prevSec;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Mathf.FloorToInt(Time.realtimeSinceStartup) != prevSec) {
			gameObject.GetComponent<Text> ().text = EnergyManager.RemainingTime <= 0 ? string.Empty : GetTimeText (EnergyManager.RemainingTime);
			EnergyManager.RemainingTime--;
			prevSec = Mathf.FloorToInt(Time.realtimeSinceStartup);
		}
	}

	/// <summary>
	/// 125 becomes "2:05"; seconds are padded to two digits, minutes are not.
	/// </summary>
	private string GetTimeText(int time){
		return Mathf.Floor (time / 60).ToString () + ":" + (time % 60).ToString ("D2");
	}
}
