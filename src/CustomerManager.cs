/*
 * Matches an item dropped on the counter against the visible customer orders and forwards order
 * events to the GameManager. A drop is checked against each order flagged as touched by the item;
 * a cone must contain exactly the order's ingredients, while a drink, bottle or ice cream must
 * match the order's RTS by name. A successful serve tells that Customer it was served, marks the
 * item used, hides it and clears the order's touch flag. A failed serve sets GameManager trigger
 * counters to 1 instead. New orders get a character number that cycles from 0 to 5.
 */
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class CustomerManager : MonoBehaviour {
	public GameManager gameManager;
	public GameObject[] orders;
	public int characterNumber;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Returns on the first successful serve or the first cone mismatch. If the loop finishes
	/// without a return, all three trigger counters are set to 1.
	/// </summary>
	public void itemForServeOrderOM(GameObject dropedItemForServeOrder){
		// Declared outside the order loop, so matches are counted across every order checked in
		// one call.
		int count = 0;
		for (int i = 0; i < orders.Length; i++) {
			if (orders [i].GetComponent<Customer> ().isTriggerWithOtherObject == true) {
				if (dropedItemForServeOrder.GetComponent<Cone> () != null) {
					if (orders [i].GetComponent<Customer> ().coneDataInfo.Count > 0) {
						
						// Counts the cone slots whose content is not "Garbage". For example,
						// ["Chocolate","Garbage","Vanilla"] gives 2.
						int lengthOfConeReceivedArray = 0;
						for (int j = 0; j < dropedItemForServeOrder.GetComponent<Cone> ().itemPlaced.Length; j++) {
							if (dropedItemForServeOrder.GetComponent<Cone> ().coneInformations [j] != "Garbage") {
								lengthOfConeReceivedArray = lengthOfConeReceivedArray + 1;
							}
						}

						for (int j = 0; j < dropedItemForServeOrder.GetComponent<Cone> ().itemPlaced.Length; j++) {
							if (dropedItemForServeOrder.GetComponent<Cone> ().coneInformations [j] != "Garbage") {
								
								// A non-garbage ingredient that the order lacks fails the whole
								// serve at once.
								if (orders [i].GetComponent<Customer> ().coneDataInfo.Contains (dropedItemForServeOrder.GetComponent<Cone> ().coneInformations [j])) {
									
									count = count + 1;
									// Serving needs the match count to equal both the cone's real
									// ingredients and the order size. In the example above, an
									// order of {Chocolate, Vanilla} reaches 2 = 2 = 2; an order of
									// three items never reaches 3, and the search moves on to the
									// next order.
									if (count == lengthOfConeReceivedArray && count == orders [i].GetComponent<Customer> ().coneDataInfo.Count) {
										orders [i].GetComponent<Customer> ().coneRecievedRemoveit ();
										dropedItemForServeOrder.GetComponent<Cone> ().isUsed = true;
                                        // Concatenation gives the key "Level1Tutorial2", which
                                        // records this tutorial step as done.
                                        PlayerPrefs.SetInt(GameConstants.level1Tutorial + 2, 1);
                                        Tutorial.instance.offTutorial();
                                        // The cone stays in place but becomes fully transparent.
                                        // The loop below destroys every child except the first,
                                        // removing the placed ingredients.
                                        dropedItemForServeOrder.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0f);
                                        for (int k = 1; k < dropedItemForServeOrder.transform.childCount; k++) {
											Destroy (dropedItemForServeOrder.transform.GetChild (k).gameObject);
										}
										orders [i].GetComponent<Customer> ().isTriggerWithOtherObject = false;
										return;
									}
								} else {
									// Sets only the cone counter here. Drinks and bottles instead
									// set their own counter and keep searching other orders.
									gameManager.conTriggerCounter = 1;
									return;
								}
							}
						}
					} else {
						gameManager.conTriggerCounter = 1;
						return;
					}
				}
				else if (dropedItemForServeOrder.GetComponent<JuiceAndCoffee> () != null) {
					// Compares the dropped object's GameObject name with the order's RTS string.
					if (dropedItemForServeOrder.GetComponent<JuiceAndCoffee> ().name == orders[i].GetComponent<Customer>().RTS){
						orders [i].GetComponent<Customer> ().RTSRecievedRemoveIt ();
					
						dropedItemForServeOrder.GetComponent<JuiceAndCoffee> ().objectToDrag.SetActive (false);
						dropedItemForServeOrder.GetComponent<JuiceAndCoffee> ().isUsed = true;
						orders [i].GetComponent<Customer> ().isTriggerWithOtherObject = false;
						Tutorial.instance.offTutorial();
						return;
					}else{
						gameManager.coffeeAndJuicerTriggerCounter = 1;
					}
				}

				else if (dropedItemForServeOrder.GetComponent<BottlesAndIceCream> () != null) {
					if (dropedItemForServeOrder.GetComponent<BottlesAndIceCream> ().name == orders[i].GetComponent<Customer>().RTS){
						orders [i].GetComponent<Customer> ().RTSRecievedRemoveIt ();
						dropedItemForServeOrder.GetComponent<BottlesAndIceCream> ().isUsed = true;
                        dropedItemForServeOrder.GetComponent<Image>().color = new Color(1f,1f,1f,0f);
						orders [i].GetComponent<Customer> ().isTriggerWithOtherObject = false;
                        Tutorial.instance.offTutorial();
                        return;
					}else{
						gameManager.bottleAndIcecreamTriggerCounter = 1;
					}
				}
			}
		}
		gameManager.bottleAndIcecreamTriggerCounter = 1;
		gameManager.coffeeAndJuicerTriggerCounter = 1;
		gameManager.conTriggerCounter = 1;
	}

	public void terminateOrdersTimeOutOM(){
		for (int i = 0; i < orders.Length; i++) {
			orders [i].GetComponent<Customer> ().sendAllCustomersBackTimesUp ();
		}
	}

	public void orderTerminatedOM(int orderNumber){
		gameManager.customerServedSendNextIfAvailable (orderNumber);
	}

	public void orderHasBeenTerminatedDueToTimeOutOM(int orderNumber){
		gameManager.timesUpSendNextCustomer (orderNumber);
	}

	public void loadOrderOM( int orderNumber , JsonData orderArray){
		// Wraps before use, so characterNumber passed on is always 0–5. After 5 it is incremented
		// to 6, and the next call resets it to 0.
		if(characterNumber == 6)
		{
			characterNumber = 0;
		}
		orders [orderNumber].SetActive (true);
		orders [orderNumber].GetComponent<Customer>().assignOrder(orderArray , characterNumber);
		characterNumber++;
	}

	public bool isTimesUpOfLevel(){
		return gameManager.isTimeOut;
	}

	// Update is called once per frame
	void Update () {

	}
}
