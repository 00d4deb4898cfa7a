/*
 * Shows a loading screen and loads scene index 1 asynchronously, lighting one random child of the
 * loading bar at a time until the load finishes. isPressed makes repeated presses start only one
 * load.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    [Header("GameObjects")]
    public GameObject truck;
    public GameObject scrollView;
    public GameObject[] animationPositionsOfTruck;
    public GameObject loadingScreen;
    public GameObject loadingBar;
    [Header("Scripts")]
    public Level[] level;
    public Sprite[] ship;
    [Header("Other Variables")]
    public float previosValueOfScroll;
    /// <summary>
    /// Never cleared in this class, so LoadingScreen works once per instance.
    /// </summary>
    public bool isPressed;

    void Start()
    {
    }

    public void LoadingScreen()
    {
        if (!isPressed)
        {
            isPressed = true;
            loadingScreen.SetActive(true);
            StartCoroutine(startLoading());
        }
    }

    System.Collections.IEnumerator startLoading()
    {
        AsyncOperation async = Application.LoadLevelAsync(1);
        while (!async.isDone)
        {
            // Each pass lights one random child for 0.01 seconds and then hides it again, so at
            // most one child is visible at a time.
            int randomNumber = Random.Range(0, loadingBar.transform.childCount);
            loadingBar.transform.GetChild(randomNumber).gameObject.SetActive(true);
            yield return new WaitForSeconds(0.01f);
            loadingBar.transform.GetChild(randomNumber).gameObject.SetActive(false);
        }
    }
}
