/*
 * Refills a set of cupcakes after all of them are used up. When every cupcake object is inactive,
 * a clock pops in, its green bar drains over 10 seconds, and then the clock pops out and hides.
 * Particles then fire at the clock's position and every cupcake is reactivated with a small
 * bounce. Nothing else is triggered while any cupcake is still active.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CupCakeManager : MonoBehaviour {
	[Header("Managers")]
	public GameManager gameManager;

	[Header("Scripts")]
	public GameObject[] cupCakes;
	public GameObject clock;

	[Header("UI Stuff")]
	public Image greenBarOfClock;
	public ParticleSystem particles;
    
	/// <summary>
	/// Returns at the first active cupcake, so the refill starts only when all are inactive; an
	/// empty array starts it at once.
	/// </summary>
	public void checkIfcupCakeFinished(){
		for (int i = 0; i < cupCakes.Length; i++) {
			if (cupCakes [i].activeSelf) {
				return;
			} 
		}
		StartCoroutine (runClockAnimation (10f));
	}
		
	IEnumerator runClockAnimation(float time) {
		clock.SetActive (true);
		LeanTween.scale(clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
			LeanTween.scale(clock, new Vector3 (1f,1f,1f), 0.1f);
		});

		// Waits 0.3 s, which outlasts the 0.1 s + 0.1 s pop-in tween, so the bar starts draining
		// after the clock has settled.
		yield return new WaitForSeconds (0.3f);
		float constantTime = time;
		// With time = 10 the fill goes 1.0, 0.99, 0.98 … one step per 0.1 s, so it drains in about
		// 100 ticks (about 10 s).
		while (true) {
			float decreasingRatio = time / constantTime;
			greenBarOfClock.fillAmount = decreasingRatio;
			time = time - 0.1f;
			yield return new WaitForSeconds (0.1f);
			if (time <= 0) {
				break;
			}
		}
			
		LeanTween.scale(clock, new Vector3 (1.1f, 1.1f, 1.1f), 0.1f).setOnComplete(() => {
			LeanTween.scale(clock, new Vector3 (1f,1f,1f), 0.1f).setOnComplete(() => {
				clock.SetActive (false);
				particles.transform.position = clock.transform.position;
				particles.gameObject.SetActive (true);
				activeAllcupCakes ();
			});
		});

		// The 3 s starts when the closing pop begins, so the particles show for about 2.8 s after
		// the 0.2 s of tweens.
		yield return new WaitForSeconds (3.0f);
		particles.gameObject.SetActive (false);

	}

	/// <summary>
	/// Clearing isUsed makes each cupcake usable again. Each one grows to 1.1 and is scaled back to
	/// 1 after 0.1 s.
	/// </summary>
	public void activeAllcupCakes(){
		
		for (int i = 0; i < cupCakes.Length; i++) {
			cupCakes[i].SetActive(true);
			cupCakes[i].GetComponent<CupCake>().isUsed = false;
			LeanTween.scale(cupCakes[i], new Vector3(1.1f, 1.1f, 1.1f), 0.1f);
			StartCoroutine (rescaleCake(i , 0.1f));
		}
	}

	IEnumerator rescaleCake(int cakeNumber ,float wait)
	{
		yield return new WaitForSeconds (wait);
		LeanTween.scale(cupCakes[cakeNumber], Vector3.one, 0.1f);
	}
}
