/*
 * Follows the CoinManager pattern for diamonds: loaded in Awake, defaulting to 10. Each assignment
 * saves to PlayerPrefs and raises DiamondChanged, even when the value is unchanged.
 */
using UnityEngine;

public class DiamondManager : MonoBehaviour
{
	public delegate void DiamondDelegate (int diamond);
	public event DiamondDelegate DiamondChanged;

	private int _diamond;
	public int Diamond {
		get { 
			return _diamond;
		}
		set {
			_diamond = value;
			PlayerPrefs.SetInt ("UserDiamond", _diamond);
			OnDiamondChanged ();
		}
	}

	void Awake ()
	{
		_diamond = PlayerPrefs.GetInt ("UserDiamond", 10);
	}

	private void OnDiamondChanged ()
	{
		if (DiamondChanged != null)
			DiamondChanged (_diamond);
	}
}
