using UnityEngine;
using System;

public class EnergyManager : MonoBehaviour
{
	public delegate void EnergyDelegate (int energy);

	public event EnergyDelegate EnergyChanged;

	public int MaxEnergy = 5;
	private int _energy;
	public int Energy {
		get {
			return _energy;
		}
		set {
			_energy = value;
			// At or above max, the value is clamped, the refill timer stops, and the stored start
			// time is reset to "nope".
			if (_energy >= MaxEnergy) {
				CancelInvoke ();
				RemainingTime = 0;
				PlayerPrefs.SetString ("PrevDatee", "nope");
				_energy = MaxEnergy;
			}
			PlayerPrefs.SetInt ("UserEnergy", _energy);
			OnEnergyChanged ();
		}
	}

	private int TimeDifInvoke;

	void Awake ()
	{
		// Assigning through the setter clamps a stored value that is above MaxEnergy.
		Energy = PlayerPrefs.GetInt ("UserEnergy",MaxEnergy);
		CheckEnergyAddByTime ();
	}

	private void CheckEnergyAddByTime ()
	{
		if (Energy >= MaxEnergy){
			PlayerPrefs.DeleteKey ("PrevDatee");
			return;
		}
		var strPrevDate = PlayerPrefs.GetString ("PrevDatee","nope");
		// No refill period is recorded, so one starts now.
		if(strPrevDate == "nope"){
			PlayerPrefs.SetString ("PrevDatee", System.DateTime.Now.ToString ());
		}
		string sString = PlayerPrefs.GetString ("PrevDatee", System.DateTime.Now.ToString());
		DateTime prevDateTime = DateTime.Parse (sString);
		// Whole refill intervals since the stored time. Example: 25 minutes with interval 10 gives
		// diff 2 and a leftover of 5.
		var diff = (Math.Floor ((DateTime.Now - prevDateTime).TotalMinutes / EnergyAddInterval));
		Energy += Convert.ToInt32 (diff);
		var lastTime = ((DateTime.Now - prevDateTime).TotalMinutes) - (diff * EnergyAddInterval);
		if (diff > 0 && Energy < MaxEnergy) {
			Debug.Log ("last " + lastTime);
			// Moves the stored start back by the leftover, so partial progress toward the next
			// point is kept.
			var pDate = DateTime.Now.AddMinutes (lastTime * -1);
			PlayerPrefs.SetString ("PrevDatee", pDate.ToString ());
			Debug.Log ("new last "+ (DateTime.Now - pDate).TotalMinutes);
		}

		if (Energy < MaxEnergy) {
			CancelInvoke ();
			// Seconds until the next point. Example: (10 - 5) * 60 = 300.
			var timeInvoke = Convert.ToSingle((EnergyAddInterval - lastTime)*60);
			EnergyManager.RemainingTime = Convert.ToInt32 (timeInvoke);
			Invoke ("AddEnergyByTime",timeInvoke);
		}
	}

	void OnApplicationPause (bool pause)
	{
		if (pause == false) {
			CheckEnergyAddByTime ();
		}
		Debug.Log (pause);
	}

	private float EnergyAddInterval = 10;
	public static int RemainingTime;
	private void AddEnergyByTime ()
	{
		Energy++;
		Debug.Log ("added on: " + System.DateTime.Now.ToString ());
		PlayerPrefs.SetString ("PrevDatee", System.DateTime.Now.ToString ());
		if (Energy < MaxEnergy) {
			// Later points arrive every 600 s until max is reached.
			RemainingTime = Convert.ToInt32(60f * EnergyAddInterval);
			Invoke ("AddEnergyByTime", 60f * EnergyAddInterval);
		} else {
			PlayerPrefs.DeleteKey ("PrevDatee");
		}
	}

	private void OnEnergyChanged ()
	{
		if (EnergyChanged != null)
			EnergyChanged (_energy);
	}

	public void PlayGame ()
	{
		// Spending energy starts or reschedules the refill timer.
		Energy--;
		CheckEnergyAddByTime ();
	}
}
