/*
 * Shows diamonds, coins and energy from the managers on the MainScripts-tagged object, and opens
 * the energy and store popups. Start reads the current values once and then subscribes. Later
 * changes arrive through the manager events until OnDestroy unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopBarController : MonoBehaviour {
	public Text DiamondText;
	public Text CoinText;
	public Slider Energy;
	public GameObject EnergyPopup;
	public GameObject StorePopup;

	private ScreenManager ScreenMngr;
	private CoinManager CoinMngr;
	private EnergyManager EnergyMngr;
	private DiamondManager DiamondMngr;
	// Use this for initialization
	void Start () {
		ScreenMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<ScreenManager> ();
		CoinMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<CoinManager> ();
		EnergyMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<EnergyManager> ();
		DiamondMngr = GameObject.FindGameObjectWithTag ("MainScripts").GetComponent<DiamondManager> ();
		DiamondText.text = DiamondMngr.Diamond.ToString();
		CoinText.text = CoinMngr.Coin.ToString ();
		Energy.value = EnergyMngr.Energy;
		CoinMngr.CoinChanged += CoinChanged;
		DiamondMngr.DiamondChanged += DiamondChanged;
		EnergyMngr.EnergyChanged += EnergyChanged;
	}

	public void OpenEnergyBuyPopup(){
		// The energy popup opens only while energy is below MaxEnergy.
		if (EnergyMngr.Energy >= EnergyMngr.MaxEnergy)
			return;
		// Instantiated without a parent, so the popup appears at the scene root.
		Instantiate (EnergyPopup);
	}

	public void OpenStorePopup(){
		Instantiate (StorePopup);
	}

	private void CoinChanged(int coin){
		CoinText.text = coin.ToString();
	}

	private void DiamondChanged(int diamond){
		DiamondText.text = diamond.ToString ();
	}

	private void EnergyChanged(int energy){
		Energy.value = energy;
	}

	void OnDestroy(){
		CoinMngr.CoinChanged -= CoinChanged;
		DiamondMngr.DiamondChanged -= DiamondChanged;
		EnergyMngr.EnergyChanged -= EnergyChanged;
	}
}
