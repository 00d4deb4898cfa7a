/*
 * Shows the end-of-level dialog for a win or a loss, saves progress and counters to PlayerPrefs,
 * and handles the dialog's buttons. levelCompleted or levelFailed fills in the customer count,
 * saves the star result and slides the dialog in with LeanTween. When that tween finishes,
 * countTotalCoins flickers random values before showing the real total and calling callAd. On a
 * loss, countTotalScore also runs, and stopGame then freezes time. Rewarded-video completion
 * reaches giveRewardOnVideo through an event subscribed in Start. The button handlers call
 * commonThings to restore time before loading scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameComplete : MonoBehaviour {
	[Header("Managers")]
	public GameManager gameManager;
	[Header("GameObjects")]
	public GameObject levelCompleteDialogue;
	public GameObject levelFailDialogue;
	public GameObject newPosition;
	public GameObject WatchVedioButton;
	[Header("UI Stuff")]
	public Image[] starsImages;
	public Text[] totalCoinsText;
	public Text[] customersText;
	public Animation levelCompleteAnim;
	[Header("Particles")]
	public ParticleSystem starsParticles;
	[Header("Other Variables")]
	public int isLevelFailed = 0;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDestroy keeps a destroyed dialog from receiving
	/// reward callbacks.
	/// </summary>
	void Start(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += giveRewardOnVideo;
	}

	void OnDestroy() {
		ConsoliAds.onRewardedVideoAdCompletedEvent -= giveRewardOnVideo;
	}

	public void levelCompleted(int stars) {
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelCompleteSound (1);
		customersText [0].text = gameManager.serveCustomers.ToString () + "/" + gameManager.totalCustomersOfLevel.ToString ();
		// The key is levelStar concatenated with the level number, so level 4 writes a key ending
		// in "4"; levelFailed writes 0 to the same key.
		PlayerPrefs.SetInt (GameConstants.levelStar + gameManager.levelNumber, stars);
		customersText [0].text = gameManager.serveCustomers.ToString () + "/" + gameManager.totalCustomersOfLevel.ToString ();
		levelCompleteDialogue.transform.parent.gameObject.SetActive (true);
		// Stars, animation and coin counting start only after the 0.3 second slide ends; stars
		// must not exceed starsImages.Length.
		LeanTween.moveY (levelCompleteDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (() => {
			for (int i = 0; i < stars; i++) {
				starsImages[i].gameObject.SetActive(true);
			}
			levelCompleteAnim.Play();
			StartCoroutine(playStarsAnimation());
			StartCoroutine(countTotalCoins());
			starsParticles.gameObject.SetActive(true);
		});
		ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " Completed");
		// Clears the consecutive-failure flag that levelFailed reads.
		PlayerPrefs.SetInt ("LevelFailedConsegtive", 0);
	}

	IEnumerator playStarsAnimation() {
		// After 1.2 seconds every star image's Animation plays, so each star needs that component.
		yield return new WaitForSeconds (1.2f);
		for (int i = 0; i < starsImages.Length; i++) {
			starsImages[i].GetComponent<Animation>().Play();
		}
	}

	public void levelFailed() {
		SoundManager.instance.stopMusic ();
		SoundManager.instance.levelFailSound (1);
		customersText [1].text = gameManager.serveCustomers.ToString () + "/" + gameManager.totalCustomersOfLevel.ToString ();
		PlayerPrefs.SetInt (GameConstants.levelStar + gameManager.levelNumber, 0);
		customersText [1].text = gameManager.serveCustomers.ToString () + "/" + gameManager.totalCustomersOfLevel.ToString ();
		levelFailDialogue.transform.parent.gameObject.SetActive (true);
		LeanTween.moveY (levelFailDialogue, newPosition.transform.position.y, 0.3f).setOnComplete (() => {
			StartCoroutine(countTotalCoins());
			StartCoroutine(countTotalScore());
		});
		// The flag is 0 on a first run or after a completed level, so the button is hidden and the
		// flag becomes 1; a second failure in a row reads 1 and shows the button.
		int levelFailedConsecutive = PlayerPrefs.GetInt ("LevelFailedConsegtive", 0);
		if (levelFailedConsecutive == 1) {
			WatchVedioButton.SetActive (true);
		} else {
			WatchVedioButton.SetActive (false);
		}
		PlayerPrefs.SetInt ("LevelFailedConsegtive", 1);
		ConsoliGSSUtills.logScreen("Level " + gameManager.levelNumber + " failed");
	}

	IEnumerator countTotalCoins() {
		int coins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
		Debug.Log (coins);
		// counter drops by 0.05 per 0.05 second tick, so the flicker lasts roughly 20 ticks, about
		// one second, before the saved total is shown.
		float counter = 1;
		while(true) {
			SoundManager.instance.coinsCountSound(0.5f);
			int randomNumber = Random.Range(0, coins);
			totalCoinsText[0].text = randomNumber.ToString();
			totalCoinsText[1].text = randomNumber.ToString();
			counter -= 0.05f;
			if (counter <= 0) {
				break;
			}
			yield return new WaitForSeconds(0.05f);
		}
		callAd ();
		totalCoinsText[0].text = coins.ToString();
		totalCoinsText[1].text = coins.ToString();
	}

	IEnumerator countTotalScore() {
		int score = PlayerPrefs.GetInt (GameConstants.totalScore, 0);
		Debug.Log ("Total Score" + score);
		float counter = 1;
		// With a score of 0 the loop is skipped and stopGame starts at once.
		if (score > 0) {
			while (true) {
				SoundManager.instance.coinsCountSound (0.3f);
				int randomNumber = Random.Range (0, score);
				counter -= 0.05f;
				if (counter <= 0) {
					break;
				}
				yield return new WaitForSeconds (0.05f);
			}
		}
		// The game freezes 7 seconds later; any button restores time through commonThings.
		StartCoroutine (stopGame (7));
	}

	public bool callRatingDialogue() {
		// The counter defaults to 0 and climbs 0 to 1 to 2; a read of 2 shows the dialog and
		// stores 1. The first dialog therefore appears on the third call, then on every second
		// call after that.
		int dialogueCounter = PlayerPrefs.GetInt (GameConstants.dialogueCounter, 0);
		if (dialogueCounter == 2) {
			gameManager.callRateDialogue();
			dialogueCounter = 0;
			dialogueCounter ++;
			PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter);
			return true;
		}
		dialogueCounter ++;
		PlayerPrefs.SetInt(GameConstants.dialogueCounter, dialogueCounter);
		return false;
	}
	
	IEnumerator stopGame(int wait) {
		// WaitForSeconds counts scaled time, so this wait only ends while timeScale is above 0.
		yield return new WaitForSeconds (wait);
		Time.timeScale = 0;
	}

	public void callAd() {
		// The counter defaults to 1; a read of 1 stores 2, and a read of 2 shows the ad and stores
		// 1, so an ad appears on every second call.
		int ad = PlayerPrefs.GetInt (GameConstants.adsCounter, 1);
		if (ad == 2) {
			ConsoliGSSUtills.showAd(2);
			ad = 0;
		}
		ad++;
		PlayerPrefs.SetInt (GameConstants.adsCounter, ad);
	}

	public void clickOnReplay() {
		commonThings ("Replay Button Clicked From Game Complete");
		// Scene 0 is loaded with shouldLevelScreenActive set to 1 here; clickOnHome sets it to 0.
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
		Application.LoadLevel(0);
	}

	public void clickOnHome() {
		commonThings ("Home Button Clicked From Game Complete");
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 0);
		ConsoliGSSUtills.showAd(1);
		Application.LoadLevel(0);
	}

	public void clickOnNext() {
		commonThings ("Next Button Clicked From Game Complete");
		// Level 30 skips the unlock write, but the scroll value is always set to the next level
		// number.
		if (gameManager.levelNumber != 30) {
			PlayerPrefs.SetInt (GameConstants.levelNumber + (gameManager.levelNumber + 1), 1);
		}
		PlayerPrefs.SetInt (GameConstants.scrolValueConstant, gameManager.levelNumber + 1);
		PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
		Application.LoadLevel(0);
	}

	public void clickOnWatch() {
		// This tag lets giveRewardOnVideo ignore rewarded videos requested from other screens.
		GameConstants.checkForWatchVideo = "GameComplete";
		ConsoliGSSUtills.logScreen ("Rewarded Video Button Pressed from Game Complete Dialogue");
		SoundManager.instance.buttonSound (1);
		ConsoliGSSUtills.showRewardedVideo ();
	}

	public void calickOnSkipLevelWatchVedio() {
		GameConstants.checkForWatchVideo = "GameComplete";
		ConsoliGSSUtills.logScreen ("Level Skiped WatchVideo Button Clicked");
		SoundManager.instance.buttonSound (1);
		ConsoliGSSUtills.showRewardedVideo ();
		isLevelFailed = 1;
	}
	
	public void commonThings(string text) {
		// Time must run again because stopGame may have set timeScale to 0.
		Time.timeScale = 1;
		SoundManager.instance.buttonSound (1);
	}
	
	public void giveRewardOnVideo() {
		Debug.Log ("In Game Complete giveRewardOnVideo");
		// Acts only when this dialog requested the video; isLevelFailed then picks between adding
		// coins and skipping the level.
		if (GameConstants.checkForWatchVideo == "GameComplete") {
			Debug.Log("In Game Complete Watch Video");
			if (isLevelFailed == 0) {
				int coins = PlayerPrefs.GetInt (GameConstants.totalCoins, 0);
				coins += 20;
				totalCoinsText [0].text = coins.ToString ();
				totalCoinsText [1].text = coins.ToString ();
				SoundManager.instance.coinsCountSound (1);
				Debug.Log (coins + " are total coins");
				PlayerPrefs.SetInt (GameConstants.totalCoins, coins);
			}else {
				ConsoliGSSUtills.logScreen("Level Skiped");
				// Writes the same next-level keys as clickOnNext, resets time, and reloads scene
				// 0.
				PlayerPrefs.SetInt (GameConstants.levelNumber + (gameManager.levelNumber+1), 1);
				PlayerPrefs.SetInt (GameConstants.scrolValueConstant, gameManager.levelNumber + 1);
				PlayerPrefs.SetInt (GameConstants.shouldLevelScreenActive, 1);
				Time.timeScale = 1;
				Application.LoadLevel(0);
			}
		}
	}
}
