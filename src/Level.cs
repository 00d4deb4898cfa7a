/*
 * One button on the level-select screen. wrappUp runs from Start and reads PlayerPrefs to decide
 * how the button looks. Level 1 is always marked unlocked. An unlocked level shows its number and
 * stars, and is animated if the next level is still locked. A locked level shows a starfish.
 * Clicking calls selectLevel, which saves this level's settings to PlayerPrefs and asks
 * levelManager to show the loading screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class Level : MonoBehaviour {
	[Header("Managers")]
	public LevelManager levelManager;
	[Header("GameObjects")]
	public GameObject starParent;
	public GameObject text;
	[Header("Variables")]
	public int levelNumber;
	public int levelTime;
	public int stars;
	public int totalCustomers;
	public int targetCustomers;
	public int numberForGiveData;
	public float valueOfScroll;
	public int numberOfItemsToUnlockByThisLevel;
	public int[] indexesOfUnlockingItem;
	[Header("UI Stuff")]
	public Image starsImage;
	public Sprite completeLevelSprite;
	public Sprite unlockLevelSprite;
	public Image unmbrellaImage;
	public Image starFishImage;

	//Starting functions
	public void Start() {
		wrappUp();
	}

	//Initiation of level
	public void wrappUp() {
		PlayerPrefs.SetInt (GameConstants.levelNumber + 1, 1);
		Debug.Log(PlayerPrefs.GetInt(GameConstants.levelNumber + levelNumber, 0) + "LEvel number is " + levelNumber);
		// Keys are GameConstants.levelNumber concatenated with a number, so level 5 reads a key
		// ending in "5".
		if (PlayerPrefs.GetInt (GameConstants.levelNumber + levelNumber, 0) == 1) {
			text.SetActive(true);
			int star = PlayerPrefs.GetInt (GameConstants.levelStar + levelNumber, 0);
			starParent.SetActive (true);
			// Saved stars map to fills of 0, 0.3, 0.7 and 1. Any other value leaves the fill as it
			// was.
			if (star == 0) {
				starsImage.fillAmount = 0f;
			}else if (star == 1) {
				starsImage.fillAmount = 0.3f;
			}else if (star == 2) {
				starsImage.fillAmount = 0.7f;
			}else if (star == 3) {
				starsImage.fillAmount = 1f;
			}
			starFishImage.gameObject.SetActive(false);
			// When the next level is still locked, this level is the newest playable one and gets
			// the animated unlock look. Otherwise it gets the completed look.
			if (PlayerPrefs.GetInt(GameConstants.levelNumber + (levelNumber+1), 0) != 1) {
				transform.GetComponent<Animation>().Play();
				text.GetComponent<Text>().color = Color.white;
				// Child index 1 holds the level's background image, so the button needs at least
				// two children.
				transform.GetChild(1).GetComponent<Image>().sprite = unlockLevelSprite;
				unmbrellaImage.gameObject.SetActive(true);
			}else {
				transform.GetComponent<Animation>().Stop();
				text.GetComponent<Text>().color = Color.white;
				transform.GetChild(1).GetComponent<Image>().sprite = completeLevelSprite;
			}
			transform.GetComponent<Button>().enabled = true;
		}else {
			unmbrellaImage.gameObject.SetActive(false);
			starFishImage.gameObject.SetActive(true);
			text.SetActive(false);
			starParent.SetActive (false);
		}
		text.GetComponent<Text>().text = levelNumber.ToString();
		// The click listener is added for every level, locked or not.
		transform.GetComponent<Button>().onClick.AddListener(selectLevel);
	}

	//Select levels from Lavel Screen
	public void selectLevel() {
		ConsoliGSSUtills.hideBanner ();
		SoundManager.instance.buttonSound (1);
		// The level is stored zero-based, so level 1 is saved as 0.
		PlayerPrefs.SetInt (GameConstants.selectedLevelNumber, levelNumber-1);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTime, levelTime);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTargetCustomers, targetCustomers);
		PlayerPrefs.SetInt (GameConstants.selectedLevelTotalCustomers, totalCustomers);
		PlayerPrefs.SetInt (GameConstants.numberForGiveDataToGP, numberForGiveData);
		PlayerPrefs.SetInt (GameConstants.levelNumberItemUnlock + levelNumber, numberOfItemsToUnlockByThisLevel);
		for (int i = 0; i < numberOfItemsToUnlockByThisLevel; i++) {
			// Each key concatenates the level and item index, so level 5 item 2 ends in "52".
			// indexesOfUnlockingItem needs at least numberOfItemsToUnlockByThisLevel entries.
			PlayerPrefs.SetInt (GameConstants.levelNumberItemUnlockIndex + levelNumber + i, indexesOfUnlockingItem[i]);
		}
		SoundManager.instance.soundSource.Stop ();
		levelManager.LoadingScreen ();
	}
}
