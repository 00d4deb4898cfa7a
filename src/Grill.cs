/*
 * Grill is a Stove that cooks bacon and sausage items. grillItemsPlaceOnGrill locks an item onto
 * the grill's fadeImage and starts startCooking. That coroutine cross-fades the raw item into its
 * cooked sprite, then calls itemHasBeenCooked. itemHasBeenCooked makes the item draggable and
 * stores the burnItem coroutine in burntCoroutine. If burnItem is not stopped first, it swaps in
 * burnt sprites after burntTime and darkens the smoke. isFree, fadeImage, smoke, isItemBurnt and
 * burntCoroutine are declared by Stove.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Grill : Stove {
	[Header("UI Stuff")]
	public Sprite sausagesCook;
	public Sprite sausagesBurnt;
	public Sprite baconCook;
	public Sprite baconBurnt;
	[Header("Other Variables")]
	public bool isTriggerWithOtherItem = false;

	//colldier on triggers
	void OnTriggerEnter2D(Collider2D other) {
		// Tracks whether any collider overlaps the grill; placing an item clears it.
		isTriggerWithOtherItem = true;
	}

	void OnTriggerExit2D(Collider2D other) {
		isTriggerWithOtherItem = false;
	}
	
	//place item on the grill and start cooking
	public void grillItemsPlaceOnGrill(GameObject item) {
		isFree = false;
		isTriggerWithOtherItem = false;
		// The item records this grill and fadeImage as its home, so a failed drop tweens it back
		// here.
		item.GetComponent<GrillItems> ().stoveOccupied = gameObject;
		item.GetComponent<GrillItems> ().originalPosition = fadeImage.gameObject;
		item.transform.SetParent(gameObject.transform);
		item.transform.localScale = Vector3.one;
		item.GetComponent<Image> ().SetNativeSize ();
		// The item cannot be dragged until itemHasBeenCooked sets isMovalbe again.
		item.GetComponent<GrillItems> ().isMovalbe = false;
		item.GetComponent<GrillItems> ().oldParent = gameObject;
		item.transform.position = fadeImage.transform.position;
		if (item.GetComponent<Bacon> () != null) {
			StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item.gameObject, baconCook));
		}else if (item.GetComponent<Sausages> () != null) {
			StartCoroutine(startCooking(GameConstants.cookingTimeOfLargeImages, item.gameObject, sausagesCook));
		}
		// Smoke is reparented under the item so it follows the item, tinted at 0.2 alpha.
		smoke.gameObject.SetActive (true);
		ParticleSystem.MainModule main = smoke.main;
		main.startColor = new ParticleSystem.MinMaxGradient (new Color (1, 1, 1, 0.2f));
		smoke.transform.SetParent (item.transform);
		smoke.transform.localScale = Vector3.one;
	}

	//this item has cooked
	public void itemHasBeenCooked(GameObject item) {
		item.GetComponent<GrillItems> ().isCooked = true;
		item.GetComponent<GrillItems> ().isMovalbe = true;
		item.GetComponent<Animation> ().Play ();
		if (item.GetComponent<Bacon> () != null) {
			// The dragged sprite becomes the cooked one, and name is set to "BC" for bacon or "SS"
			// for sausage until burning clears it.
			item.GetComponent<Bacon> ().dragImage = baconCook;
			item.GetComponent<Bacon>().name = "BC";
			burntCoroutine =StartCoroutine(burnItem(GameConstants.burntTime, item.gameObject, baconBurnt));
		} else if (item.GetComponent<Sausages> () != null) {
			item.GetComponent<Sausages> ().name = "SS";
			item.GetComponent<Sausages> ().dragImage = sausagesCook;
			burntCoroutine =StartCoroutine(burnItem(GameConstants.burntTime, item.gameObject, sausagesBurnt));
		}
	}

	//start cooking image
	IEnumerator startCooking(float time, GameObject item, Sprite fryItem) {
		float constantTime = time;
		fadeImage.sprite = fryItem;
		fadeImage.SetNativeSize ();
		float increaseFading = 0;
		float decreaseFading = 0;
		SoundManager.instance.grillSound (1);
		while (true) {
			// Alphas are driven by the remaining fraction of time. With a 4 second cook and 1
			// second left, the item shows at 0.25 and the cooked sprite at 0.75.
			decreaseFading = time / constantTime;
			increaseFading = 1 - decreaseFading;
			item.GetComponent <Image> ().color = new Color (1, 1, 1, decreaseFading);
			fadeImage.color = new Color (1, 1, 1, increaseFading);
			yield return null;
			time -= Time.deltaTime;
			if (time <= 0) {
				break;
			}
		}
		// Once the fade ends, the item itself takes the cooked sprite and full alpha, and
		// fadeImage is hidden again.
		item.GetComponent<Image> ().sprite = fryItem;
		item.GetComponent<Image> ().SetNativeSize ();
		fadeImage.color = new Color (1, 1, 1, 0);
		item.GetComponent<Image> ().color = new Color (1, 1, 1, 1);
		itemHasBeenCooked (item);
		SoundManager.instance.cookSound (1);
	}

	IEnumerator burnItem(float wait, GameObject item, Sprite burntForm) {
		isItemBurnt = false;
		yield return new WaitForSeconds (wait);
		isItemBurnt = true;
		SoundManager.instance.burntSound (1);
		ParticleSystem.MainModule em = smoke.main;
		em.startColor = new ParticleSystem.MinMaxGradient (new Color (0.1f, 0.1f, 0.1f, 0.2f));
		// The item may have been destroyed while waiting, so sprite changes are skipped for null;
		// isItemBurnt and the smoke colour still change.
		if (item != null) {
			item.GetComponent<Image> ().sprite = burntForm;
			item.GetComponent<GrillItems> ().isCooked = false;
			item.GetComponent<GrillItems> ().isBurnt = true;
			if (item.GetComponent<Bacon> () != null) {
				item.GetComponent<Bacon>().name = string.Empty;
				item.GetComponent <Bacon> ().dragImage = baconBurnt;
			}else if (item.GetComponent<Sausages> () != null) {
				item.GetComponent<Sausages>().name = string.Empty;
				item.GetComponent <Sausages> ().dragImage = sausagesBurnt;
			}
		}
	}
	
	public override void doOffSmoke() {
		smoke.gameObject.SetActive (false);
	}
}
