/*
 * Shows a lock button that covers an item until the item is unlocked. A click selects this lock in
 * the UnlockingItemManager and asks it to show an unlock dialog with this item's price. Unlocking
 * reveals the item and makes it clickable, re-enables any linked juice or coffee station, and
 * hides the lock. unlockItem additionally saves the unlock, plays a sound and plays a particle
 * pop, at most once per saved key.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlokingItem : MonoBehaviour {
	[Header("Manager")]
	public UnlockingItemManager unlockingItemManager;

	[Header("GameObjects")]
	public GameObject objectToUnlock;
	public GameObject objectNecessaryForRunScript;
	public GameObject particles;

	[Header("Other Variables")]
	public int itemOfPrice;
	public bool isUnlockAutometically;
	public bool isAlreadyAvaliable;

	// Use this for initialization
	void Start () {
		transform.GetComponent<Button> ().onClick.AddListener (clickOnLockToUnlockItem);
	}

	public void unlockItem(){
		// The key is the object's name plus "ItemUnlocked", for example "Lock1ItemUnlocked". An
		// absent key reads as 0, so the body runs only until the first unlock is saved.
		if (PlayerPrefs.GetInt (transform.name + "ItemUnlocked", 0) == 0) {
			commonThings ();
			// Turns the particles off before the tween and back on in its callback, so the effect
			// restarts at the item after the 0.3 s grow.
			particles.SetActive (false);
			SoundManager.instance.itemUnlockSound (1f);
			PlayerPrefs.SetInt (transform.name + "ItemUnlocked", 1);
			particles.transform.position = objectToUnlock.transform.position;
			LeanTween.scale (objectToUnlock, new Vector3 (1.2f, 1.2f, 1.2f), 0.3f).setOnComplete (() => {
				LeanTween.scale (objectToUnlock, Vector3.one, 0.3f);
				particles.SetActive(true);
			});

		}
	}

	public void clickOnLockToUnlockItem(){
		Tutorial.instance.offTutorial();
		SoundManager.instance.buttonSound (1f);
		// Stores this lock's GameObject so the manager knows which item the dialog is buying.
		unlockingItemManager.selectedItemName = gameObject;
		unlockingItemManager.popInDialogueOfUnlockItem (itemOfPrice);
	}

	/// <summary>
	/// Reveals the item without the sound, particles or saved key that unlockItem adds.
	/// </summary>
	public void itemHasBeenUnlocked(){
		commonThings ();
	}

	public void commonThings ()
    {
        // Only a linked object that has JuiceAndCoffee becomes clickable again, with its first
        // child made fully opaque. A Juicer also gets its second child made clickable.
        if (objectNecessaryForRunScript != null && objectNecessaryForRunScript.GetComponent<JuiceAndCoffee>() != null)
        {
            objectNecessaryForRunScript.GetComponent<Image>().raycastTarget = true;
            objectNecessaryForRunScript.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1, 1);
            if (objectNecessaryForRunScript.GetComponent<Juicer>() != null)
            {
                objectNecessaryForRunScript.transform.GetChild(1).GetComponent<Image>().raycastTarget = true;
            }
        }

        objectToUnlock.GetComponent<Image>().color = new Color(1, 1, 1);
		objectToUnlock.SetActive (true);
		objectToUnlock.GetComponent<Image>().raycastTarget = true;
		// Hides the lock last, after the item behind it is shown and can receive clicks.
		transform.gameObject.SetActive (false);
	}



	// Update is called once per frame
	void Update () {

	}
}
