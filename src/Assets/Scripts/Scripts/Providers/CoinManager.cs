/*
 * Holds the coin count, loaded in Awake with 1000 when nothing is saved. Every assignment saves it
 * to PlayerPrefs and raises CoinChanged, with no range check.
 */
using UnityEngine;

public class CoinManager : MonoBehaviour {
	public delegate void CoinDelegate (int coin);
	public event CoinDelegate CoinChanged;

	private int _coin;
	public int Coin {
		get{ 
			return _coin;
		}
		set {
			_coin = value;
			PlayerPrefs.SetInt ("UserCoin", _coin);
			OnCoinChanged ();
		}
	}

	void Awake(){
		_coin = PlayerPrefs.GetInt ("UserCoin",1000);
	}

	private void OnCoinChanged(){
		if (CoinChanged != null)
			CoinChanged (_coin);
	}
}
