using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Refills the egg tray after a 10 second countdown once every egg has been used. It works the same
/// way as the cupcake tray.
/// </summary>
public class EggManager : MonoBehaviour {
	[Header("Manager")]
	public GameManager gameManager;
	[Header("Scripts")]
	public GameObject[] eggs;
	public GameObject clock;

	[Header("UI Stuff")]
	public Image greenBarOfClock;
	public ParticleSystem particles;

	/// <summary>
	/// Checks the if eggs finished. if all eggs are used the start clock animation
	/// </summary>
	public void checkIfEggsFinished(){
		for (int i = 0; i < eggs.Length; i++) {
			if (eggs [i].activeSelf) {
				return;
			} 
		}
		StartCoroutine (runClockAnimation (10f));

	}
	/// <summary>
	/// Runs the clock animation. after clock animation active all eggs again
	/// </summary>
	IEnumerator runClockAnimation(float time) {
		clock.SetActive (true);
		LeanTween.scale(clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
			LeanTween.scale(clock, new Vector3 (1f,1f,1f), 0.1f);
		});

		// Lets the 0.2 second pop-in finish before the bar drains.
		yield return new WaitForSeconds (0.3f);
		float constantTime = time;
		while (true) {
			// The fill goes 1.0, 0.99, and so on in 0.1 second ticks, which is about 100 ticks for
			// 10 seconds.
			float decreasingRatio = time / constantTime;
			greenBarOfClock.fillAmount = decreasingRatio;
			time = time - 0.1f;
			yield return new WaitForSeconds (0.1f);
			if (time <= 0) {
				break;
			}
		}

		// Eggs reappear only when the closing tween completes.
		LeanTween.scale(clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
			LeanTween.scale(clock, new Vector3 (1f,1f,1f), 0.1f).setOnComplete(() => {
				clock.SetActive (false);
				particles.transform.position = clock.transform.position;
				particles.gameObject.SetActive (true);
				activeAllEggs ();
			});
		});

		// Counts from the closing pop, so particles are visible for about 2.8 seconds.
		yield return new WaitForSeconds (3.0f);
		particles.gameObject.SetActive (false);

	}

	//This Function Active All Eggs And play animation while active each egg
	public void activeAllEggs(){

		for (int i = 0; i < eggs.Length; i++) {
			eggs[i].SetActive(true);
			// Resets isUsed so the egg can be picked again.
			eggs[i].GetComponent<Egg>().isUsed = false;
			LeanTween.scale(eggs[i], new Vector3(1.1f, 1.1f, 1.1f), 0.1f);
			StartCoroutine (rescaleEgg(i , 0.1f));
		}
	}

	IEnumerator rescaleEgg(int eggNumber ,float wait)
	{
		yield return new WaitForSeconds (wait);
		LeanTween.scale(eggs[eggNumber], Vector3.one, 0.1f);
	}
}
