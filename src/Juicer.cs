/*
 * Juicer fills a cup once per use and hands it back for dragging. startFillingDrinks locks the
 * buttons and starts startFilling, which animates the pour and makes the cup movable. When a
 * dragged cup tweens home, placeItemOnOriginalPosition either resets the juicer for the next fill
 * or only plays a wrong-move sound.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Juicer : JuiceAndCoffee {
	[Header("UI Stuff")]
	public Sprite[] animationSprites;
	public Image animationImage;

	//Start funnctons
	public void startFillingDrinks() {
		// The isFilled guard stops a second fill from starting while one is running or waiting to
		// be used.
		if (!isFilled) {
			isFilled = true;
			isMoveAble = false;
			for (int j = 0; j < buttons.Length; j++) {
				buttons[j].GetComponent<Image>().raycastTarget = false;
			}
			Tutorial.instance.offTutorial();
			// Dismisses the tutorial and saves the first level-3 tutorial step as done.
			PlayerPrefs.SetInt(GameConstants.level3Tutorial + 1, 1);
			fillingOfDrink.fillAmount = 0;
			pouring.enabled = true;
			StartCoroutine(startFilling(GameConstants.timeOffillingDrinks));
		}
	}

	IEnumerator startFilling(float time) {
		yield return new WaitForSeconds(0.5f);
		float timeOfFilling = time;
		float decreasingRatio = 0f;
		SoundManager.instance.coffeePouringSound (1);
		int randomNumber = 0;
		while (true) {
			// Fill rises by 0.1/time per 0.1 second tick. With a 2 second fill it reads 0, 0.05,
			// 0.10 and so on.
			decreasingRatio = time / timeOfFilling;
			float differenceFromOne = 1f - decreasingRatio;
			fillingOfDrink.fillAmount = differenceFromOne;
			// A single random index picks from both arrays, so animationSprites needs at least as
			// many entries as pouringImages.
			randomNumber = Random.Range(0, pouringImages.Length);
			pouring.sprite = pouringImages[randomNumber];
			animationImage.sprite = animationSprites[randomNumber];
			time -= 0.1f;
			yield return new WaitForSeconds(0.1f);
			if (time <= 0) {
				break;
			}
		}
		// The drag hint is shown only once, on level 3, and its flag is saved so later fills skip
		// it.
		if (PlayerPrefs.GetInt(GameConstants.level3Tutorial+2, 0) == 0 && tableManager.gameManager.levelNumber == 3) {
			PlayerPrefs.SetInt(GameConstants.level3Tutorial + 2, 1);
			Tutorial.instance.draggingHand (tableManager.gameManager.tutrialObjects [7], tableManager.gameManager.tutrialObjects [2]);
		}
		isMoveAble = true;
		objectToDrag.GetComponent<Image> ().raycastTarget = false;
		pouring.enabled = false;
		animationImage.sprite = animationSprites [animationSprites.Length - 1];
	}

	public override void placeItemOnOriginalPosition() {
		LeanTween.move(objectToDrag, basePosition.transform.position, 0.3f).setOnComplete(() => {
			objectToDrag.transform.SetParent(oldParent.transform);
			objectToDrag.transform.localScale = Vector3.one;
			if (!isUsed) {
				SoundManager.instance.wrongMoveSound(1);
			}else {
				// A used cup resets the juicer: it becomes empty and unmovable, and the buttons
				// accept clicks again.
				isFilled = false;
				isMoveAble = false;
				fillingOfDrink.fillAmount = 0;
				for (int j = 0; j < buttons.Length; j++) {
					buttons[j].GetComponent<Image>().raycastTarget = true;
				}
				objectToDrag.SetActive(true);
			}
			isUsed = false;
		});
	}
}
