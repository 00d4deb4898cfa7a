/*
 * Relays customer-served, UI refresh and coin reward calls straight to the GameManager; it keeps
 * the CoinsAnimation references but adds no logic of its own.
 */
using UnityEngine;

public class CoinsAnimationManager : MonoBehaviour {
	[Header("Manager")]
	public GameManager gameManager;
	[Header("Scripts")]
	public CoinsAnimation[] coinsAnimation;

	public void customerServedSendNextIfAvailable(int customerNumber){
		gameManager.customerServedSendNextIfAvailable (customerNumber);
	}

	public void updateUI(){
		gameManager.updateUI ();
	}

	public void addCoins(int customerReward){
		gameManager.addCoins (customerReward);
	}
}
